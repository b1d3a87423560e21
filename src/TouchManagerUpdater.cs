/*
 * Hosts a persistent component whose per-frame Update drives TouchManager; TouchManager.Instance
 * creates it on demand, and it survives scene loads.
 */
using UnityEngine;

public class TouchManagerUpdater : MonoBehaviour {
    static TouchManagerUpdater _instance = null;
    /// <summary>
    /// Cleared on quit so Init creates no new GameObject during shutdown.
    /// </summary>
    static bool running = true;
	
    public static TouchManagerUpdater Instance() {
        return _instance;
    }
	
    void OnApplicationQuit () {
        running = false;
    }
	
    public static void Init() {
        if (running && Application.isPlaying) {
            GameObject g = new GameObject("TouchManager");
            _instance = g.AddComponent<TouchManagerUpdater>();
            _instance.Update();
            DontDestroyOnLoad(g);
        }
    }
	
    // Update is called once per frame
    void Update () {
        TouchManager.Instance().Update();
    }
}
