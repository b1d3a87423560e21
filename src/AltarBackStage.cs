/*
 * Turns on the backdrop whose array index equals the chosen stage's enum value.
 */
using UnityEngine;

public class AltarBackStage : MonoBehaviour {

	public GameObject[] backStages;

	void Start () {
		backStages[(int)InfinityLevelManager.stage].SetActive(true);
	}
}
