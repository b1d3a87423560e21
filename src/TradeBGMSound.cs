/*
 * Starts MainMenu music and sets bgmAtual to 0, unless bgmAtual already is 0.
 */
using UnityEngine;

public class TradeBGMSound : MonoBehaviour {

	void Start () {
		if(SoundManager.Instance().bgmAtual != 0){
			SoundManager.PlayBGM("MainMenu",true,true);
			SoundManager.Instance().bgmAtual = 0;
        }
	}
}
