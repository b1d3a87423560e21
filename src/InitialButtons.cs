/*
 * Listens to TouchManager releases on the title screen. When a release hits the campaign or
 * survivor button, no interstitial is showing and the game isn't paused, it plays a click, stops
 * the menu music and loads the matching scene. The handler is added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;

public class InitialButtons : MonoBehaviour {
	public GameObject botaoCampanha;
	public GameObject botaoSurvivor;

	void Start () 
	{
		TouchManager.Instance().OnRelease += OnRelease;
	}


	
	void OnRelease( int fingerID, RaycastHit[] hits ) {
		if (!ChartControl.CheckInterstitial ()) {
			if (!PauseManager.Instance().isPaused) {
				for (int i = 0; i < hits.Length; i++) {
					if (hits[i].collider.gameObject == botaoCampanha ) 
					{

						SoundManager.PlaySFX("Botao01");
						PressCampaignButton();
					}
					else if(hits[i].collider.gameObject == botaoSurvivor)
					{
						SoundManager.PlaySFX("Botao01");
						PressSurvivorButton();
					}
				}
			}
		}
	}


	void PressCampaignButton()
	{
		NewConfirmationMenu.nTo = 1;
		SoundManager.StopBGM("BalancaCorda05");
		Loading.LoadScene("SelecaoPersonagem");
	}

	void PressSurvivorButton()
	{
		NewConfirmationMenu.nTo = 1;
		SoundManager.StopBGM("BalancaCorda05");
		Loading.LoadScene("SurvivorSelecaoStage");
	}
	
	void OnDestroy() {
		TouchManager.Instance().OnRelease -= OnRelease;
	}


}
