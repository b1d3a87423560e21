/*
 * A two-step scene switch: LoadScene stores the target in static fields and loads "LoadingScene".
 * When that scene's camera starts, this component picks its clear flags from the additive flag and
 * begins an asynchronous load of the stored target.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public static string sceneToGo = null;
    public static bool additiveIn;

    private Camera cam;

    void Start()
    {    
        cam = this.GetComponent<Camera>(); //sets cam to the camera you apply this script to
 
        // Additive loading clears only depth, so scenes already loaded stay visible behind this
        // camera. Otherwise the skybox is drawn over everything.
        if(!additiveIn)
        {
          cam.clearFlags = CameraClearFlags.Skybox;
        }
        else
        {
          cam.clearFlags = CameraClearFlags.Depth;
        }

        ChangeScene();
    }

    void ChangeScene()
    {
        Application.LoadLevelAsync(sceneToGo);
    }

    public static void LoadScene(string scene)
    {
        System.GC.Collect();

        // Set before LoadingScene loads, because Start reads it there. This overload leaves
        // additiveIn as the last two-argument call set it.
        sceneToGo = scene;
        Application.LoadLevel("LoadingScene");
    }

    public static void LoadScene(string scene, bool additive)
    {
        sceneToGo = scene;

        additiveIn = additive;

        if(!additive)
        {
          Application.LoadLevel("LoadingScene");
        }
        else
        {
          Application.LoadLevelAdditive("LoadingScene");
        }
    }
}
