/*
 * Gives global access to the last instance to wake and plays a one-off pulse on it.
 * PulseDuplicator scales up to 0.25 over a quarter second, and its completion callback scales back
 * to 0.15.
 */
using UnityEngine;
using System.Collections;

public class ItweenDuplicator : MonoBehaviour {

	private static ItweenDuplicator instance = null;

	public static ItweenDuplicator Instance() {
		return instance;
	}
	
	void Awake(){
		instance = this;
	}


	public void PulseDuplicator(){
		Hashtable hash = new Hashtable();
		hash["scale"] = new Vector3(.25f,.25f,1f);
		hash["islocal"] = true;
		hash["easetype"] = iTween.EaseType.linear;
		// iTween calls this callback by name, so renaming PulseBackDuplicator stops the
		// scale-back.
		hash["oncomplete"] = "PulseBackDuplicator";
		hash["oncompletetarget"] = gameObject;
		hash["time"] = .25f;
		iTween.ScaleTo(gameObject,hash);
	}

	void PulseBackDuplicator(){
		Hashtable hash = new Hashtable();
		hash["scale"] = new Vector3(.15f,.15f,1f);
		hash["islocal"] = true;
		hash["easetype"] = iTween.EaseType.linear;
		hash["time"] = .25f;
		iTween.ScaleTo(gameObject,hash);
	}

}
