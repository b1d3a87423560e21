/*
 * Shows the points of the run just played, read from Points.realpoints, once at start.
 */
using UnityEngine;

public class HightScoreTextLost : MonoBehaviour {
	public SpriteText hightScore;
	
	void Start () {
		hightScore.Text = Points.Instance().realpoints.ToString();
	}
}
