/*
 * Keeps the chosen character in a static field that persists across scene loads, and at start
 * activates the one object that represents that character. SwipeLevel reads the same static to
 * choose which levels to build.
 */
using UnityEngine;

public class SelectLevelControler : MonoBehaviour {
	public static ECharacters characterEscolhido;
	
	public GameObject toto;
	public GameObject zathar;
	public GameObject hasken;
	public GameObject sgt;
	public GameObject ttx;
	
	void Start () {
		
		if(characterEscolhido == ECharacters.TOTO) {
			toto.SetActive(true);
		}
		else if(characterEscolhido == ECharacters.ZATHAR) {
			zathar.SetActive(true);
		}
		else if(characterEscolhido == ECharacters.HASKEN) {
			hasken.SetActive(true);
		}
		else if(characterEscolhido == ECharacters.SGT) {
			sgt.SetActive(true);
		}
		else if(characterEscolhido == ECharacters.TTX) {
			ttx.SetActive(true);
		}
	}
}
