/*
 * Spawns wind effects just outside the screen edge the wind blows from, each one after a delay and
 * with a sound. The singleton is created on demand as a new object.
 */
using UnityEngine;

public class VisualWindManager : MonoBehaviour
{
    private float windForce;

    private static VisualWindManager _instance = null;
    public static VisualWindManager Instance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("WIND_MANAGER").AddComponent<VisualWindManager>();
        }

        return _instance;
    }

    public void CreateWind(float delay, float windForce)
    {
        // The force is a single field read when the delayed call fires. A later CreateWind made
        // before the delay ends therefore changes the force of every pending gust.
        this.windForce = windForce;
        Invoke("_CreateWind", delay);
    }

    public void CreateWinds(float windForce)
    {
        // Three gusts start at 0, 0.6 and 1.2 seconds.
        for (int i = 0; i < 3; i++)
            CreateWind(i * 0.6f, windForce);
    }

    private void _CreateWind()
    {
        SoundManager.PlaySFX("Vento01");

        Wind wind = Wind.Create(windForce);

        Camera cam = Camera.main;

        float y = Random.Range(0f, 1f);
        // A positive force enters just left of the view (viewport x -0.05) and a negative one just
        // right (1.05), at a random height.
        float x = windForce > 0 ? -0.05f : 1.05f;

        Vector3 winnd_position = cam.ViewportToWorldPoint(new Vector3(x, y, cam.transform.position.z));
        winnd_position.z = cam.transform.position.z + 20f;

        wind.gameObject.transform.position = winnd_position;
    }
}
