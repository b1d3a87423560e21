/*
 * Drops the object to posYFinal with a bouncing one-second tween after delay. When the tween
 * completes, it shows the facebook object and starts the looping rope-swing sound.
 */
using UnityEngine;
using System.Collections;

public class TweenMenuButtons : MonoBehaviour {
	public float posYFinal;
	public float delay;
	public GameObject facebook;
	
	void Start () {
		Hashtable h = new Hashtable();
		
		h["y"] = posYFinal;
		h["time"] = 1f;
		h["delay"] = delay;
		h["oncomplete"] = "SoundCorda";
		h["oncompletetarget"] = gameObject;
		h["easetype"] = iTween.EaseType.easeInOutBounce;
		
		iTween.MoveTo(gameObject,h);
	}
	
	void SoundCorda() {
		facebook.SetActive(true);
		SoundManager.PlayBGM("BalancaCorda05", false, true);
	}
}
