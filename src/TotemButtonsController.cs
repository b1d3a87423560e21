/*
 * Runs the totem pick screen: totems the player has enough stars for show their checkbox, each
 * checkbox tap adds or removes its TotemCheckBox.totem in InfinityLevelManager.totem, and next
 * starts the run through InfinityLevelManager.Start with the stage, altar and totems chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotemButtonsController : MonoBehaviour {

	public PackedSprite[] checkBox;
	public PackedSprite[] totens;
	float[] starQuantDesbloquear;
	public GameObject backButton;
	public GameObject nextButton;
	
	void Start() {
		starQuantDesbloquear = GameConfig.starQuantDesbloquear;
		nextButton.SetActive(false);
        // A new list on each visit, so picks from an earlier visit are dropped.
        InfinityLevelManager.totem = new List<ECharacters>();
		TouchManager.Instance().OnRelease += OnRelease;
		VerificaAtivos();
	}

	void VerificaAtivos() {
		for(int i = 0; i < checkBox.Length; i++) {
			if(starQuantDesbloquear[i] <= Save.Instance().GetTotalNumStars()) {
				checkBox[i].gameObject.SetActive(true);
				totens[i].PlayAnim(0);
			}
			else {
				// A deactivated checkbox cannot be hit, which keeps locked totems out of the list.
				checkBox[i].gameObject.SetActive(false);
				totens[i].PlayAnim(1);
			}
		}
	}

    void OnRelease(int fingerID, RaycastHit[] hits)
    {
		if(ChartControl.CheckInterstitial())
			return;

		if(!PauseManager.Instance().isPaused){
			for(int i = 0; i < hits.Length;i++) {
				if(hits[i].collider.gameObject == backButton) {
					SoundManager.PlaySFX("Botao02");
					Loading.LoadScene("SurvivorSelecaoAltar");
				}
				else if(hits[i].collider.gameObject == nextButton) {
					NewConfirmationMenu.nTo = 3;
					SoundManager.PlaySFX("Botao01");
					InfinityLevelManager.Start();
					// Returns at once; later hits in this release are not handled.
					return;
				}

				for(int j = 0; j < checkBox.Length;j++) {
					if(hits[i].collider.gameObject == checkBox[j].gameObject) {
						TotemCheckBox totem = checkBox[j].gameObject.GetComponent<TotemCheckBox>();
						// The checkbox's current frame is its state: 0 unchecked, 1 checked.
						if(checkBox[j].CurAnimIndex == 0) {
                            SoundManager.PlaySFX("Botao04");
                            checkBox[j].PlayAnim(1);
                            InfinityLevelManager.totem.Add(totem.totem);
                            nextButton.SetActive(true);
						}
						else {
							checkBox[j].PlayAnim(0);
							InfinityLevelManager.totem.Remove(totem.totem);
                        }
					}
				}
			}
		}
    }

    public void Update() {
        // Next is shown on any check but hidden only here, once the list is empty again.
        if(InfinityLevelManager.totem.Count == 0) {
            nextButton.SetActive(false);
        }
    }

	void OnDestroy() {
		TouchManager.Instance().OnRelease -= OnRelease;
	}
}
