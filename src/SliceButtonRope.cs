/*
 * Runs a swinging rope that the player cuts by holding a finger on it. Start sets up a ping-pong
 * swing and subscribes to TouchManager's hold event. A hold on a child tagged corda calls Corta,
 * which acts once per rope: it lets the rope end fall under gravity and reparents the segments
 * above the cut onto that end. When the end's RopeButton reports a collision, Update destroys
 * those carried segments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SliceButtonRope : MonoBehaviour
{
	public float time;
	public GameObject drawLine;
	public GameObject localGrudar;
	public SliceButtonRope cordaDeBaixo;
	public List<GameObject> gomoCorda;
	
	private int cordaN;
	private int cordaDesgrudar;
	
	private bool cortou;
	private bool apagouCorda;
	
	private string cordaCortadaNome = string.Empty;
	
	private List<GameObject> cordaSobrando;
	
	public float initZ = 5f;
	
	void Start ()
	{
		cordaSobrando = new List<GameObject>();
		
		// Starts the rope tilted at initZ so that the ping-pong rotation to -initZ swings evenly
		// around zero.
		gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, initZ);
		
		Hashtable h = new Hashtable();
		h["z"] = -initZ;
		h["time"] = time;
		h["looptype"] = iTween.LoopType.pingPong;
		h["easetype"] =iTween.EaseType.easeInOutSine;
		iTween.RotateTo(gameObject, h);
		
		TouchManager.Instance().OnHold += OnHold;
	}
	
	void OnHold(int fingerID, RaycastHit[] hits)
	{
		if(PauseManager.Instance().isPaused) return;
	
		for(int i=0;i<hits.Length;i++)
		{
			if(hits[i].collider.transform.parent == this.transform)
			{
				if(hits[i].collider.gameObject.tag == "corda")
				{
					// Cutting this rope also cuts the rope below at its Corda5 segment, without
					// destroying that segment.
					if(cordaDeBaixo != null)
						if(cordaDeBaixo.transform.Find("Corda5") != null)
							cordaDeBaixo.Corta(cordaDeBaixo.transform.Find("Corda5").gameObject, false);
					
					Corta(hits[i].collider.gameObject);
				}
			}
		}
	}
	
	void Update ()
	{
		// After the cut, the end's x is forced to 0 every frame, so it falls straight down.
		if(cortou) localGrudar.transform.position = new Vector3(0,localGrudar.transform.position.y,localGrudar.transform.position.z);
		
		if(localGrudar.GetComponent<RopeButton>().colidiu)
		{
			if(!apagouCorda)
			{
				ApagaCorda();
				apagouCorda = true;
			}
		}
	}
	
	public void ApagaCorda()
	{
		for(int i=0;i<cordaSobrando.Count;i++)
		{
			Destroy(cordaSobrando[i]);
		}
		
		cordaSobrando.Clear();
	}
	
	public void Corta(GameObject other)
	{
		Corta(other, true);
	}
	
	public void Corta(GameObject other, bool destroy)
	{
		// The cortou guard turns repeated holds, and the chained cut from an upper rope, into
		// no-ops after the first cut.
		if(cortou) return;
		
		cortou = true;
		cordaCortadaNome = other.gameObject.name;
		
		if(destroy) Destroy(other.gameObject);
		
		CortaCorda();
		
		// Stops the swing tween so the rope no longer rotates after the cut.
		iTween.Stop(gameObject);
		
		if(cordaDeBaixo != null)
		{
			// Stops the looping swing sound that TweenMenuButtons starts; this only happens on a
			// rope that has another rope below it.
			SoundManager.StopBGM("BalancaCorda05");
		}
	}
	
	public void CortaCorda()
	{
		localGrudar.rigidbody.useGravity = true;
		drawLine.GetComponent<BoxCollider>().enabled = false;
		
		if(cordaCortadaNome != string.Empty)
		{
			// The segment number comes from the name after the Corda prefix. For example, cutting
			// Corda3 gives cordaN = 3, so gomoCorda entries 2, 1 and 0 are moved, in that order,
			// onto the falling end.
			cordaN = MathUtils.ParseInt(cordaCortadaNome.Substring("Corda".Length));
			cordaDesgrudar = cordaN;
			for(int i=0;i<cordaN;i++)
			{
				cordaDesgrudar--;
				GameObject g = gomoCorda[cordaDesgrudar].gameObject;
				
				if(g != null)
				{
					SoundManager.PlaySFX("CorteCorda02");
					
					g.transform.parent = localGrudar.transform;
					cordaSobrando.Add(g);
					
					if(g.GetComponent<BoxCollider>() != null)
						g.GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		
		// Cleared so that a later CortaCorda call without a new cut name moves no segments.
		cordaCortadaNome = string.Empty;
	}
	
	void OnDestroy()
	{
		// Unsubscribes so that TouchManager no longer calls into this rope once it is destroyed.
		TouchManager.Instance().OnHold -= OnHold;
	}
}
