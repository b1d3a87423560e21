/*
 * Runs the altar pick screen: altars lacking enough stars are locked, a tap highlights one
 * clickable altar and clears the others, and next stores that altar's character in
 * InfinityLevelManager.altar before loading the totem screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class AltarButtonsController : MonoBehaviour {

	public PackedSprite[] altares;
	public GameObject backButton;
	public GameObject nextButton;
	float[] starUnlock;
	bool[] selected;
	bool[] canClick;

	List<ECharacters> characters;

	void Awake() {
		starUnlock = GameConfig.starQuantDesbloquear;
		characters = new List<ECharacters>();
		characters.Add(ECharacters.STAR);
		characters.Add(ECharacters.MOON);
		characters.Add(ECharacters.HEART);
		characters.Add(ECharacters.SUN);
		characters.Add(ECharacters.ARROW);
	}

	void Start() {
		nextButton.SetActive(false);
		selected = new bool[5];
		canClick = new bool[]{true,true,true,true,true};
		TouchManager.Instance().OnRelease += OnRelease;
		// Example: with 4 stars, an altar needing 6 plays frame 2 and ignores taps; altar 0 is
		// then forced back to frame 0 and made clickable whatever its requirement.
		for(int i = 0; i < starUnlock.Length; i++) {
			if(starUnlock[i] > Save.Instance().GetTotalNumStars()) {
				altares[i].PlayAnim(2);
				canClick[i] = false;
			}
			if(i == 0) {
				altares[i].PlayAnim(0);
				canClick[i] = true;
			}
		}
	}

	void OnRelease(int fingerID, RaycastHit[] hits) {

		if(ChartControl.CheckInterstitial())
			return;

		if(!PauseManager.Instance().isPaused){
			for(int i = 0; i < hits.Length;i++) {
				if(hits[i].collider.gameObject == backButton) {
					SoundManager.PlaySFX("Botao02");
					Loading.LoadScene("SurvivorSelecaoStage");
				}
				else if(hits[i].collider.gameObject == nextButton) {
					// Altar j maps to characters[j], so altares must be ordered STAR, MOON, HEART,
					// SUN, ARROW.
					for(int j = 0; j < selected.Length; j++) {
						if(selected[j]) {
							SoundManager.PlaySFX("Botao01");
							InfinityLevelManager.altar = characters[j];
							Loading.LoadScene("SurvivorSelecaoTotem");
						}
					}
				}

				// Each hit is compared with every clickable altar, so a hit that is not an altar,
				// such as the back button, returns all of them to frame 0 and clears selected.
				for(int j = 0; j < altares.Length; j++) {
					if(canClick[j]) {
						if(hits[i].collider.gameObject == altares[j].gameObject) {
							SoundManager.PlaySFX("Botao04");
							altares[j].PlayAnim(1);
							selected[j] = true;
							nextButton.SetActive(true);
						}
						else {
							altares[j].PlayAnim(0);
							selected[j] = false;
						}
					}
				}
			}
		}
	}

	void OnDestroy() {
		TouchManager.Instance().OnRelease -= OnRelease;
	}
}
