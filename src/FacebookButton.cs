/*
 * Handles touch releases on the win screen, subscribing in Awake and unsubscribing in OnDestroy,
 * so TouchManager must exist at both points. On each release it swaps the first two raycast hits
 * when the first has the larger z, then checks every hit. A hit on the Facebook object checks the
 * login and posts a result. A hit on the next object asks the WinController to change scene.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
{

    public WinController winController;
    public GameObject next;
    public GameObject facebook;
    static FacebookButton s_instance = null;
    public static FacebookButton Instance()
    {
        return s_instance;
    }
	// Use this for initialization
    void Awake()
    {
        s_instance = this;
        TouchManager.Instance().OnRelease += OnRelease;
    }

    void OnRelease(int fingerID, RaycastHit[] hits)
    {
        bool loop;
        do
        {
            loop = false;
            int cont = 0;
            if (hits.Length > 1)
            {
                if (hits[cont].collider.gameObject.transform.position.z > hits[cont + 1].collider.gameObject.transform.position.z)
                {
                    RaycastHit temp = hits[cont];
                    hits[cont] = hits[cont + 1];
                    hits[cont + 1] = temp;
                    loop = true;
                    break;
                }
            }
        } while (loop);
        for (int c = 0; c < hits.Length; c++)
        {
            if (hits[c].collider.gameObject == facebook)
            {
                FacebookUseExample.Instance().CheckAtualLogin();
                // Survival posts block count and points with level 0; otherwise star count,
                // truncated points and the current level are posted.
                if (LevelManager.Instance().isSurvival)
				{

                    FacebookUseExample.Instance().PostInFace(Points.Instance().numberOfBlocks, Points.Instance().atualPoints, 0, true);
					
				}else{
					FacebookUseExample.Instance().PostInFace(winController.star.Length, (int)Points.Instance().realpoints, LevelManager.Instance().level, false);
				}
            }
            else if (hits[c].collider.gameObject == next)
            {
                winController.Invoke("TrocaCena", 0f);
            }
        }
    }

    void OnDestroy()
    {
        TouchManager.Instance().OnRelease -= OnRelease;
    }

}
