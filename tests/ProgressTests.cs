using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Level list, survival set-up and run, end screens, saved progress and the rules they rest on.</summary>
public class ProgressTests
{
	const string Toto = "tap botaoCampanha\nwait 1\ntap characters0\nwait 1";
	const string Survival = "tap botaoSurvivor\nwait 1\ntap nextButton\nwait 1\ntap altares0\ntap nextButton\nwait 1";

	static string Do(string commands) { return Play.Do(commands.Split('\n')); }

	static Save Saved { get { return Save.Instance(); } }

	/// <summary>Level 1 of TOTO won by landing every piece: the end screen is over the game.</summary>
	static void WinLevelOne()
	{
		Play.SkipIntro();
		Do(Toto + "\ntap bloco(Clone) 0\nwait 3\ntap BtnExit(Clone)\nwait 2");
		for (int i = 0; i < 6; i++) Do("swipe CordaJoint14\nwait 2.8");
	}

	/// <summary>A level of TOTO started as the level list does, running once the character is dismissed.</summary>
	static void Running(int level)
	{
		Play.Start();
		ResetStaticsValues.Resets();
		LevelManager.Instance().Init(ECharacters.TOTO, level, 0);
		Engine.LoadScene("InGame");
		Do("wait 3\ntap BtnExit(Clone)\nwait 2");
		Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
	}

	static Blocos Tile(int index) { return SwipeLevel.Instance().levels[index].GetComponent<Blocos>(); }

	static void SetStars(int total)
	{
		for (int level = 1; total > 0; level++, total -= 3) Saved.SetNumStars(ECharacters.TOTO, level, Mathf.Min(3, total));
	}

	// Saved stars and points on the tiles, padlocks past completed + 1, an open level starts with its row, back returns.
	[Fact]
	public void Level_list_shows_progress_and_starts_the_tapped_level()
	{
		Play.Start();
		Saved.SetNumStars(ECharacters.TOTO, 1, 2);
		Saved.SetPontos(ECharacters.TOTO, 1, 480);
		Saved.SetCompleteLevel(ECharacters.TOTO, 1);
		Play.SkipIntro();
		string shown = Do(Toto + "\nshow");
		Assert.Contains("stars: anim 2", shown);
		Assert.Contains("pontos: \"480\"", shown);
		Assert.False(Tile(1).cadeado.gameObject.activeSelf);
		Assert.True(Tile(2).cadeado.gameObject.activeSelf);
		shown = Do("tap setaCima\nwait 1\nshow");
		Assert.Contains("numFase: \"2\"", shown);
		Assert.Contains("scene InGame", Do("tap bloco(Clone) 1\nwait 3\nshow"));
		LevelManager game = LevelManager.Instance();
		Assert.Equal(new object[] { 2, 6, 3, false }, new object[] { game.level, game.maxNumberOfFloors, game.numberOfChances, game.isSurvival });
		Assert.Equal(CONSTRUCTION_TYPE.LINE, game.constructionType);

		Play.Start();
		Play.SkipIntro();
		Do(Toto);
		Assert.Contains("scene SelecaoPersonagem", Do("tap backButton\nwait 1\nshow"));
	}

	// Altars and totems locked by stars; a totem checks and unchecks; next starts survival with the checked totems.
	[Fact]
	public void Survival_setup_locks_by_stars_and_starts_with_the_checked_totems()
	{
		Play.Start();
		Play.SkipIntro();
		Assert.Contains("stages0: anim", Do("tap botaoSurvivor\nwait 1\nshow"));
		Assert.NotNull(Play.Find("blocked1"));
		Assert.Contains("altares1: anim 2", Do("tap nextButton\nwait 1\nshow"));
		Do("tap altares0\ntap nextButton\nwait 1");
		Assert.Null(Play.Find("checkBox1"));
		Assert.Contains("checkBox0: anim 1", Do("tap checkBox0\nshow"));
		string shown = Do("tap checkBox0\nshow");
		Assert.Contains("checkBox0: anim 0", shown);
		Assert.DoesNotContain("nextButton", shown);
		Do("tap checkBox0\ntap nextButton\nwait 0.5");
		LevelManager game = LevelManager.Instance();
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.True(game.isSurvival);
		Assert.Equal(-1, game.maxNumberOfFloors);
		Assert.Equal(new List<ECharacters> { ECharacters.TOTO }, game.personagem);
	}

	// A survival run ends at 0 chances, keeps its bests and leaves for MenuSecond.
	[Fact]
	public void Survival_run_ends_at_no_chances_and_keeps_the_bests()
	{
		Play.Start();
		UnityEngine.Random.seed = 9;
		Play.SkipIntro();
		Do(Survival + "\ntap checkBox0\ntap nextButton\nwait 0.1\nswipe CordaJoint14");
		for (int i = 0; i < 5; i++) Do("wait 2.8\nswipe CordaJoint14");
		Do("tilt 3");
		for (int i = 0; i < 8 && LevelManager.Instance().gameState == GAME_STATE.RUNNING; i++)
			if (Do("wait 6") != null && LevelManager.Instance().gameState == GAME_STATE.RUNNING) Do("swipe CordaJoint14");
		Assert.Equal(GAME_STATE.LOST, LevelManager.Instance().gameState);
		Assert.Equal(0, Points.Instance().chances);
		int score = (int)Points.Instance().realpoints;
		Assert.True(score > 0);
		Assert.Equal(score, Saved.LoadHighScore());
		Assert.Equal(Termometro.numBlocksToSave, Saved.LoadHighHeight());
		string shown = Do("show");
		Assert.Contains("hightScore: \"" + score + "\"", shown);
		Assert.Contains("post", Do("tap facebook"));
		Assert.Contains("scene MenuSecond", Do("tap next\nwait 2"));
	}

	// The won level's screen shows its stars and points, shares them, and next returns to the list with the level saved and the next one open.
	[Fact]
	public void Win_screen_shares_saves_and_returns_to_the_played_level()
	{
		Play.Start();
		UnityEngine.Random.seed = 10;
		WinLevelOne();
		Assert.Equal(GAME_STATE.WON, LevelManager.Instance().gameState);
		int points = (int)Points.Instance().realpoints;
		string shown = Do("show");
		Assert.Contains("star2: anim", shown);
		Assert.Contains("pontos: \"" + points + "\"", shown);
		Assert.Contains("post I got 3 stars and " + points + " points on level 1!", Do("tap facebook"));
		shown = Do("tap next\nwait 2\nshow");
		Assert.Contains("scene SelecaoLevel", shown);
		Assert.Contains("numFase: \"1\"", shown);
		Assert.Contains("stars: anim 3", shown);
		Assert.Equal(1, Saved.GetCompleteLevel(ECharacters.TOTO));
		Assert.False(Tile(1).cadeado.gameObject.activeSelf);
		Assert.True(Tile(2).cadeado.gameObject.activeSelf);
	}

	// A level won in one run shows its stars in the next run on the same prefs file; the debug flags unlock or
	// reset all, the reset winning.
	[Fact]
	public void Progress_lasts_between_runs_and_debug_flags_unlock_or_reset_all()
	{
		string file = Path.GetTempFileName();
		try
		{
			Play.Start();
			Engine.PrefsPath = file;
			UnityEngine.Random.seed = 10;
			WinLevelOne();
			Assert.Equal(GAME_STATE.WON, LevelManager.Instance().gameState);
			Play.Start();
			Engine.PrefsPath = file;
			Play.SkipIntro();
			Assert.Contains("stars: anim 3", Do(Toto + "\nshow"));
			Assert.False(Tile(1).cadeado.gameObject.activeSelf);

			GameConfig.DESBLOQUEIA_FASES = true;
			Engine.LoadScene(Scenes.First);
			GameConfig.DESBLOQUEIA_FASES = false;
			Play.Start();
			Engine.PrefsPath = file;
			Play.SkipIntro();
			string shown = Do("tap botaoCampanha\nwait 1\nshow");
			Assert.Contains("totoStar: \"24\"", shown);
			Assert.Equal(8, Saved.GetCompleteLevel(ECharacters.TTX));
			Assert.Equal(2000, Saved.GetPontos(ECharacters.HASKEN, 8));

			GameConfig.DESBLOQUEIA_FASES = GameConfig.RESETA_FASES = true;
			Engine.LoadScene(Scenes.First);
			Engine.PrefsPath = file;
			Assert.Equal(new[] { 0, 0, 0 }, new[] { Saved.GetTotalNumStars(), Saved.GetCompleteLevel(ECharacters.TTX), Saved.LoadHighScore() });
		}
		finally
		{
			GameConfig.DESBLOQUEIA_FASES = GameConfig.RESETA_FASES = false;
			File.Delete(file);
		}
	}

	// Star count: 3 with no chance lost, 2 with one, 1 with more.
	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 2)]
	[InlineData(2, 1)]
	public void Stars_follow_the_chances_lost(int lost, int stars)
	{
		Running(1);
		Points.Instance().chances -= lost;
		LevelManager.Instance().OnAddFinalPeca();
		Do("wait 0.1");
		Assert.Equal(stars, Saved.GetNumStars(ECharacters.TOTO, 1));
		Assert.Equal(stars, ((WinController)Object.FindObjectsOfType(typeof(WinController))[0]).star.Length);
	}

	// Best points, stars, completed level and survival bests are kept only when better.
	[Fact]
	public void Bests_are_kept_only_when_better()
	{
		Running(1);
		Saved.SetNumStars(ECharacters.TOTO, 1, 3);
		Saved.SetPontos(ECharacters.TOTO, 1, 900);
		Saved.SetCompleteLevel(ECharacters.TOTO, 4);
		Points.Instance().chances = 1;
		Points.Instance().realpoints = 1200;
		LevelManager.Instance().OnAddFinalPeca();
		Assert.Equal(new[] { 1200, 3, 4 }, new[] { Saved.GetPontos(ECharacters.TOTO, 1), Saved.GetNumStars(ECharacters.TOTO, 1), Saved.GetCompleteLevel(ECharacters.TOTO) });

		Saved.SaveHighScore(500, 4);
		InfinityLevelManager.stage = InfinityLevelManager.altar = ECharacters.STAR;
		InfinityLevelManager.totem = new List<ECharacters> { ECharacters.STAR };
		InfinityLevelManager.Start();
		Do("wait 0.5");
		Assert.Equal("InGame", Application.loadedLevelName);
		Points.Instance().realpoints = 300;
		Termometro.numBlocksToSave = 6;
		Points.Instance().chances = 0;
		LevelManager.Instance().CheckEndGame();
		Assert.Equal(new[] { 500, 6 }, new[] { Saved.LoadHighScore(), Saved.LoadHighHeight() });
		Assert.Equal(6, Points.Instance().numberOfBlocks);
	}

	// Unlock by stars: stage, altar and totem 1 open at 5 stars.
	[Fact]
	public void Survival_choices_unlock_by_stars()
	{
		Play.Start();
		SetStars(5);
		Play.SkipIntro();
		Do("tap botaoSurvivor\nwait 1");
		Assert.Null(Play.Find("blocked1"));
		Do("tap nextButton\nwait 1");
		Assert.Equal(0, Play.Find("altares1").GetComponent<PackedSprite>().CurAnimIndex);
		Do("tap altares0\ntap nextButton\nwait 1");
		Assert.NotNull(Play.Find("checkBox1"));
	}
}
