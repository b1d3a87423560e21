/*
 * Holds the score, remaining chances and duplicator multiplier, and redraws them every frame.
 * Chances are capped at 9 and shown as a sprite animation. The duplicator sprite appears from 2
 * upward. Score changes count up on the text over one second through iTween. realpoints holds the
 * target score, and atualPoints the value currently displayed.
 */
using UnityEngine;
using System.Collections;

public class Points : MonoBehaviour {

	public float points;
	public float realpoints;
	public float inicialchances;
	public int numberOfBlocks;

	public GameObject duplicatorRenderer;
	public PackedSprite duplicatorpacked;
	public PackedSprite chancepacked;

	public SpriteText texto;
	public int atualPoints;
	public int chances = 3;
	public int duplicator = 1;

	private static Points instance = null;
	
	public static Points Instance() {
		return instance;
	}
	
	void Awake() {

		// Starting chances come from the level; Start copies them to inicialchances.
		chances = LevelManager.Instance().numberOfChances;

		instance = this;
	}

	// Use this for initialization
	void Start () {
		texto.Text = realpoints.ToString();
		inicialchances = chances;
	}
	
	// Update is called once per frame
	void Update () {

		if(realpoints < 0){
			realpoints = 0;
		}

		if(chances > 9){
			chances = 9;
		}

		UpdateChances();

		if(duplicator >= 2){
			duplicatorRenderer.renderer.enabled = true;
			// The animation index is duplicator minus 2: a multiplier of 2 plays animation 0, 3
			// plays 1.
			duplicatorpacked.PlayAnim(duplicator-2);
		}else{
			duplicatorRenderer.renderer.enabled = false;
		}

	}

	public void ItweenUpdatePoints(){

		Hashtable hash = new Hashtable();
		hash["from"] = realpoints;
		// Counts from the old total to the new one, e.g. 120 plus 30 runs 120 to 150. realpoints
		// updates at once, so a further call adds on top of the target.
		hash["to"] = realpoints + points;
		hash["time"] = 1f;
		hash["onupdate"] = "OnUpdateRealPos";
		hash["onupdatetarget"] = gameObject;
		iTween.ValueTo(gameObject,hash);

		realpoints += points;

	}

	void OnUpdateRealPos(float val){
		atualPoints = (int)val;

		if(atualPoints < 0){
			atualPoints = 0;
		}
		texto.Text = atualPoints.ToString();

	}

	void UpdateChances(){
		int chance =  Mathf.Clamp(chances,0,9);

		// The animation is picked by its digit name, e.g. 3 chances play "3".
		chancepacked.PlayAnim(chance.ToString());

	}

}
