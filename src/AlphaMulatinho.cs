using UnityEngine;

public class AlphaMulatinho : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// renderer.material gives this renderer its own copy, so only this object becomes 40%
		// opaque.
		Color c = renderer.material.color;
		c.a = .4f;
		renderer.material.color = c;
	}

}
