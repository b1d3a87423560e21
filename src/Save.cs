using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs: points and stars per character and level, the last completed
/// level per character and the survival bests. Star totals are summed from the levels.
/// </summary>
public class Save
{
	private static Save instance;

	public static Save Instance()
	{
		if (instance == null)
			instance = new Save();
		return instance;
	}

	#region Levels
	public int GetPontos(ECharacters character, int level)
	{
		return PlayerPrefs.GetInt("pontos_" + (int)character + "_" + level, 0);
	}

	public void SetPontos(ECharacters character, int level, int pontos)
	{
		PlayerPrefs.SetInt("pontos_" + (int)character + "_" + level, pontos);
		PlayerPrefs.Save();
	}

	public int GetNumStars(ECharacters character, int level)
	{
		return PlayerPrefs.GetInt("stars_" + (int)character + "_" + level, 0);
	}

	public void SetNumStars(ECharacters character, int level, int stars)
	{
		PlayerPrefs.SetInt("stars_" + (int)character + "_" + level, stars);
		PlayerPrefs.Save();
	}

	/// <summary>The highest level completed by the character, 0 when none.</summary>
	public int GetCompleteLevel(ECharacters character)
	{
		return PlayerPrefs.GetInt("completeLevel_" + (int)character, 0);
	}

	public void SetCompleteLevel(ECharacters character, int level)
	{
		PlayerPrefs.SetInt("completeLevel_" + (int)character, level);
		PlayerPrefs.Save();
	}

	public int GetTotalNumStars(ECharacters character)
	{
		int total = 0;
		for (int level = 1; level <= GameConfig.totalLevels[(int)character]; level++)
			total += GetNumStars(character, level);
		return total;
	}

	public int GetTotalNumStars()
	{
		int total = 0;
		for (int i = 0; i < GameConfig.totalLevels.Length; i++)
			total += GetTotalNumStars((ECharacters)i);
		return total;
	}

	public void ResetAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
	#endregion

	#region Survival
	public int LoadHighScore()
	{
		return PlayerPrefs.GetInt("highScore", 0);
	}

	public int LoadHighHeight()
	{
		return PlayerPrefs.GetInt("highHeight", 0);
	}

	/// <summary>Keeps the score and the height of a survival run, each only when better.</summary>
	public void SaveHighScore(int score, int height)
	{
		if (score > LoadHighScore())
			PlayerPrefs.SetInt("highScore", score);
		if (height > LoadHighHeight())
			PlayerPrefs.SetInt("highHeight", height);
		PlayerPrefs.Save();
	}
	#endregion
}
