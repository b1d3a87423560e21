/*
 * Keeps a more-games button only when GameConfig.showAnuncios is true, destroying itself in Awake
 * otherwise. Releasing the button while unpaused opens a web page whose address includes
 * Application.platform.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {

	public GameObject BtnMoreGames;

	public void Awake()
	{
		if (!GameConfig.showAnuncios)
		{	
			Destroy(gameObject);
		}
	}

	void Start () 
	{
		TouchManager.Instance().OnRelease += OnRelease;
	}

	void OnDestroy() {
		TouchManager.Instance().OnRelease -= OnRelease;
	}

	private void OnRelease( int fingerID, RaycastHit[] hits ) {
		
		if(!PauseManager.Instance().isPaused){
			
			for(int i = 0;i < hits.Length;i++){
				
				if(hits[i].collider.gameObject == BtnMoreGames){
					string myUrl = "https://www.gamestudio.example/moregames/?bundleid=com.gamestudio.joggleblocks&device="+Application.platform;
					Application.OpenURL(myUrl);
				}
			}
		}
	}
}
