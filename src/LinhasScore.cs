/*
 * In survival mode, places one marker at the height the last run reached and one at the saved
 * best, hiding each once _position reaches it; the position setter records each new height in
 * _lastHigh and raises the best in PlayerPrefs. Outside survival the markers and this object are
 * destroyed at start.
 */
using UnityEngine;

public class LinhasScore : MonoBehaviour
{

    public Transform linhaLast;
    public Transform linhaHighScore;
    public static float _lastHigh = -1000;
    /// <summary>
    /// Read from PlayerPrefs on each access, so it reflects the setter at once; -1000 is returned
    /// while nothing is saved.
    /// </summary>
    private static float highScore { get { return PlayerPrefs.GetFloat("LinhaHighScore", -1000); } }

    public static float lastHigh;

    public static float _position;
    /// <summary>
    /// Only _lastHigh and the stored best change here; _position is left untouched.
    /// </summary>
    public static float position { set {
            if (LevelManager.Instance().isSurvival)
            {
                _lastHigh = value;
                if (value > highScore)
                {                    
                    PlayerPrefs.SetFloat("LinhaHighScore", value);
                }
            }            
        } }

    private void Start()
    {        
        if (!LevelManager.Instance().isSurvival)
        {
            Destroy(this.linhaLast.gameObject);
            Destroy(this.linhaHighScore.gameObject);
            Destroy(this.gameObject);
        }
        else
        {
            // The last run's height, kept before this run's landings overwrite _lastHigh; this
            // run starts from the empty tower's top, not from where the last run ended.
            lastHigh = _lastHigh;
            _position = FirstFloor.Instance().topY;
            // When the last run made the best, both markers would sit at one height, so only the
            // best one is shown.
            if (highScore == _lastHigh)
            {
                this.linhaLast.renderer.enabled = false;
            }
            else
            {
                this.linhaLast.renderer.enabled = true;
            }

            this.linhaLast.transform.position = new Vector3(0, _lastHigh, 100);
            this.linhaHighScore.transform.position = new Vector3(0, highScore, 100);
        }        
    }

    private void Update()
    {
        if (LevelManager.Instance().isSurvival)
        {
            if (LinhasScore._position >= highScore)
            {
                this.linhaHighScore.renderer.enabled = false;
            }
            if (LinhasScore._position >= lastHigh)
            {
                this.linhaLast.renderer.enabled = false;
            }
        }        
    }
}
