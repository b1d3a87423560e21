/*
 * Wraps the Chartboost binding in a Unity component. When the component is enabled, it initializes
 * the binding with the Android credentials and forces portrait orientation. It forwards
 * application pause state, lets an ad consume the back key, and destroys the binding when
 * disabled. The last instance to wake is exposed statically.
 */
using UnityEngine;

public class ChartControl : MonoBehaviour {

    static ChartControl s_instance = null;
    public static ChartControl Instance()
    {
        return s_instance;
    }
    string androidId = "YOUR_ANDROID_APP_ID";
    string androidSignature = "YOUR_ANDROID_APP_SIGNATURE";
    string iosId = "YOUR_IOS_APP_ID";
    string iosSignature = "YOUR_IOS_APP_SIGNATURE";


	// Use this for initialization
    void Awake()
    {
        s_instance = this;
        
    }
	void OnEnable () {
        Chartboost.CBBinding.init(androidId, androidSignature);
        Chartboost.CBBinding.forceOrientation(ScreenOrientation.Portrait);
	}
	
	// Update is called once per frame
	public void Update () {
	    // Escape maps to Android's back key; because && short-circuits, onBackPressed is called
	    // only on frames where Escape was released.
	    if (Input.GetKeyUp(KeyCode.Escape) && Chartboost.CBBinding.onBackPressed())
        {
            return;
        }
	}

    public void OnApplicationPause(bool paused)
    {
        Chartboost.CBBinding.pause(paused);
    }

    public void OnDisable()
    {
        Chartboost.CBBinding.destroy();
    }

	public static bool CheckInterstitial()
	{
		if(Chartboost.CBBinding.isImpressionVisible())
		{
			return true;
		}else{
			return false;
		}
	}


}
