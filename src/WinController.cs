using UnityEngine;

/// <summary>
/// End screen of a level or survival run: keeps the earned stars in star (the other star objects
/// are hidden), shows the points, and TrocaCena leaves the screen.
/// </summary>
public class WinController : MonoBehaviour
{
	/// <summary>One object per star earned; the screen holds three.</summary>
	public GameObject[] star;
	public SpriteText pontos;

	void Start()
	{
		int earned = Mathf.Min(LevelManager.Instance().stars, star.Length);
		GameObject[] kept = new GameObject[earned];
		for (int i = 0; i < star.Length; i++)
		{
			if (i < earned)
				kept[i] = star[i];
			else
				star[i].SetActive(false);
		}
		star = kept;

		if (pontos != null)
			pontos.Text = ((int)Points.Instance().realpoints).ToString();
	}

	/// <summary>
	/// Back to the level list on the played level after a campaign level, to the menu after a
	/// survival run.
	/// </summary>
	void TrocaCena()
	{
		if (LevelManager.Instance().isSurvival)
		{
			Loading.LoadScene("MenuSecond");
		}
		else
		{
			SwipeLevel.atualLevel = LevelManager.Instance().level - 1;
			Loading.LoadScene("SelecaoLevel");
		}
	}
}
