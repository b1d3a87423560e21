/*
 * At start, replaces global Physics.gravity with (0, gravityY, 0).
 */
using UnityEngine;

public class GravityChange : MonoBehaviour {

	public float gravityY;

	void Start () {
		Physics.gravity = new Vector3(0,gravityY,0);
	}
}
