using UnityEngine;
using Xunit;

/// <summary>Tower levels and the rules of the tower pieces they rest on.</summary>
public class TowerTests
{
	#region helpers
	/// <summary>Through the menus, as a player: campaign, Toto, the level's tile (levels past 1 unlocked by saved progress).</summary>
	static string PlayToLevel(int level)
	{
		Play.Start();
		Save.Instance().SetCompleteLevel(ECharacters.TOTO, level - 1);
		Play.SkipIntro();
		return Play.Do("tap botaoCampanha", "wait 1", "tap characters0", "wait 1", "tap bloco(Clone) " + (level - 1), "wait 3", "show");
	}

	/// <summary>Into Toto's level, past the intro, a piece on the rope.</summary>
	static void StartLevel(int level)
	{
		PlayToLevel(level);
		Play.Do("tap BtnExit(Clone)", "wait 2");
		Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
	}

	/// <summary>A player's cut: waits for the hanging piece to swing within 6 of x, then swipes the rope.</summary>
	static void SwipeAt(float x)
	{
		for (int i = 0; i < 300 && Mathf.Abs(HeightManager.objectOnRope.transform.position.x - x) > 6; i++) Play.Do("wait 0.034");
		Play.Do("swipe CordaJoint14", "wait 2.8");
	}

	/// <summary>Cuts the rope and drops its piece straight down from x; waits until the next rope is there. (A piece dropped
	/// at the very x of the same-width piece below is a knife edge: its upright bounds are a hair wider on both sides.)</summary>
	static BasePiece Drop(float x)
	{
		BasePiece piece = HeightManager.objectOnRope;
		BaseRopeCreator.Instance().CutTheRope(Play.Find("CordaJoint14"));
		Vector3 at = piece.transform.position;
		piece.transform.position = new Vector3(x, at.y, at.z);
		Play.Do("wait 2.8");
		return piece;
	}

	/// <summary>A piece of the prefab at path let fall from just above the top of the tower (index) at x.</summary>
	static T DropOnTower<T>(string path, int tower, float x) where T : BasePiece
	{
		T piece = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(path))).GetComponent<T>();
		Play.Do("wait 0.034");
		piece.transform.position = new Vector3(x, HeightManager.lastAdded[tower].topY + 20, 0);
		piece.rigidbody.isKinematic = false;
		piece.rigidbody.useGravity = true;
		Play.Do("wait 1");
		return piece;
	}

	static Points Points { get { return global::Points.Instance(); } }
	#endregion

	// Intro phrase, BtnExit starts play, ropes bring pieces, cuts land them for points, gauge fills, the cap wins.
	[Fact]
	public void Single_tower_level_is_played_from_the_intro_to_a_win()
	{
		string intro = PlayToLevel(1);
		Assert.Contains("Texticulo(Clone): \"Hi, I'm Toto!", intro);
		Assert.Equal(GAME_STATE.STARTING, LevelManager.Instance().gameState);
		Play.Do("tap BtnExit(Clone)", "wait 2");
		Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
		float points = 0, fill = 0;
		for (int piece = 1; piece <= 5; piece++)
		{
			Assert.IsType<Colisao>(HeightManager.objectOnRope);
			SwipeAt(0);
			Assert.Equal(piece, HeightManager.numOfPieces[0]);
			Assert.True(Points.realpoints > points);
			points = Points.realpoints;
			float newFill = Play.Find("spriteFill").transform.localScale.y;
			Assert.True(newFill > fill);
			fill = newFill;
		}
		Assert.InRange(Points.chances, 3, 4);
		Assert.IsType<FinalPeca>(HeightManager.objectOnRope);
		SwipeAt(0);
		string end = Play.Do("show");
		Assert.Equal(GAME_STATE.WON, LevelManager.Instance().gameState);
		Assert.Contains("Level complete!", end);
		Assert.Equal(1, Save.Instance().GetCompleteLevel(ECharacters.TOTO));
	}

	// The phrase of two towers; two towers at x ±25, built in turn to their height; each tower takes a cap, the second wins.
	[Fact]
	public void Two_tower_level_is_played_to_a_win()
	{
		Assert.Contains("Texticulo(Clone): \"Two towers", PlayToLevel(4));
		Play.Do("tap BtnExit(Clone)", "wait 2");
		Assert.Equal(CONSTRUCTION_TYPE.LINE_DUAL, LevelManager.Instance().constructionType);
		for (int piece = 0; piece < 8; piece++)
		{
			SwipeAt(piece % 2 == 0 ? 25 : -25);
			Assert.Equal((piece + 2) / 2, HeightManager.numOfPieces[0]);
			Assert.Equal((piece + 1) / 2, HeightManager.numOfPieces[1]);
		}
		Assert.IsType<FinalPeca>(HeightManager.objectOnRope);
		SwipeAt(25);
		Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
		Assert.IsType<FinalPeca>(HeightManager.objectOnRope);
		SwipeAt(-25);
		Assert.Equal(GAME_STATE.WON, LevelManager.Instance().gameState);
		Assert.Equal(new[] { 5, 5 }, HeightManager.numOfPieces.ToArray());
	}

	// The fit of a piece on the piece below: under 0.45 a miss costing a chance and the multiplier; from 0.45 it lands
	// for fit x 100 x multiplier points, under 0.85 the multiplier falls back to 1, from 0.85 it rises (both sides).
	[Theory]
	[InlineData(-22.4f, false, 1, 0)]
	[InlineData(21.6f, true, 1, 92)]
	[InlineData(-6.4f, true, 1, 168)]
	public void Fit_decides_miss_landing_and_multiplier(float x, bool lands, int multiplier, int gained)
	{
		StartLevel(1);
		Drop(0);
		Assert.Equal(2, Points.duplicator);
		Assert.Equal(100, Points.realpoints);
		Drop(x);
		Assert.Equal(lands ? 2 : 1, HeightManager.numOfPieces[0]);
		Assert.Equal(lands ? 3 : 2, Points.chances);
		Assert.Equal(multiplier, Points.duplicator);
		Assert.InRange(Points.realpoints - 100, gained - 1, gained);
	}

	// A miss on an empty tower is free; later misses cost a chance each, and at 0 chances the level is lost.
	[Fact]
	public void Misses_spend_the_chances_and_lose_the_level()
	{
		StartLevel(1);
		Drop(60);
		Assert.Equal(3, Points.chances);
		Drop(0);
		for (int miss = 2; miss >= 0; miss--)
		{
			Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
			Drop(60);
			Assert.Equal(miss, Points.chances);
		}
		Assert.Equal(GAME_STATE.LOST, LevelManager.Instance().gameState);
		Assert.NotNull(Play.Find("Lost(Clone)"));
		Assert.Equal(0, Save.Instance().GetCompleteLevel(ECharacters.TOTO));
	}

	// The first piece's overhang on the floor starts the lean; a tower leaning into a limit collapses: its pieces fall and
	// the level is lost.
	[Fact]
	public void Tower_leaning_into_a_limit_collapses_and_loses_the_level()
	{
		StartLevel(1);
		Drop(3);
		Assert.True(FirstFloor.Instance(0).accumulatedPrecision > 0);
		Drop(-3);
		HeightManager.lastAdded[0].transform.position += new Vector3(70, 0, 0);
		Play.Do("wait 1");
		Assert.True(FirstFloor.Instance(0).canCollapse);
		Assert.Equal(GAME_STATE.LOST, LevelManager.Instance().gameState);
		Assert.NotNull(Play.Find("Lost(Clone)"));
	}

	// Perfect fits raise the multiplier one step a piece up to 4; the first perfect at 4 gives one extra chance, the next none.
	[Fact]
	public void Multiplier_steps_to_4_and_gives_one_extra_chance()
	{
		StartLevel(1);
		int[] multiplier = { 2, 3, 4, 4, 4 }, chances = { 3, 3, 3, 4, 4 }, points = { 100, 293, 583, 970, 1357 };
		for (int i = 0; i < 5; i++)
		{
			Drop(i % 2 * 1.25f);
			Assert.Equal(multiplier[i], Points.duplicator);
			Assert.Equal(chances[i], Points.chances);
			Assert.InRange(Points.realpoints, points[i] - 4, points[i]);
		}
	}

	// The cap dropped on a tower below the level's height falls off, and a new rope comes.
	[Fact]
	public void Cap_fits_only_at_the_levels_height()
	{
		StartLevel(1);
		Drop(0);
		Drop(1);
		BasePiece hanging = HeightManager.objectOnRope;
		FinalPeca cap = DropOnTower<FinalPeca>("totens/char_0/end", 0, 0);
		Assert.Null(cap.transform.parent);
		Play.Do("wait 1");
		Assert.NotSame(hanging, HeightManager.objectOnRope);
		Assert.Equal(2, HeightManager.numOfPieces[0]);
		Assert.Equal(GAME_STATE.RUNNING, LevelManager.Instance().gameState);
	}

	// Two towers: a piece may not land on the tower already a piece taller; it falls off without costing a chance.
	[Fact]
	public void Two_towers_refuse_a_piece_on_the_taller()
	{
		StartLevel(4);
		float[] at = { 25, 26, -25, -26, -25, 32 };
		int[,] towers = { { 1, 0 }, { 1, 0 }, { 1, 1 }, { 1, 2 }, { 1, 2 }, { 2, 2 } };
		for (int i = 0; i < at.Length; i++)
		{
			int chances = Points.chances;
			Drop(at[i]);
			Assert.Equal(towers[i, 0], HeightManager.numOfPieces[0]);
			Assert.Equal(towers[i, 1], HeightManager.numOfPieces[1]);
			Assert.Equal(chances, Points.chances);
		}
	}

	// A bomb landing on a tower takes three pieces off each tower with their points, a chance and the multiplier; on a block
	// already hit it drops away.
	[Fact]
	public void Bomb_takes_three_pieces_off_each_tower()
	{
		StartLevel(4);
		for (int i = 0; i < 7; i++) Drop((i % 2 == 0 ? 25 : -25) + i % 4 / 2);
		Assert.Equal(new[] { 4, 3 }, HeightManager.numOfPieces.ToArray());
		int chances = Points.chances;
		// On a block already hit the bomb drops away with its clock stopped, and takes nothing off.
		HeightManager.lastAdded[1].colidido = true;
		int printed = Play.Printed.Count;
		DropOnTower<Bomb>("Bomba", 1, -25);
		Assert.Contains("stop RelogioBomba01", Play.Printed.GetRange(printed, Play.Printed.Count - printed));
		HeightManager.lastAdded[1].colidido = false;
		Assert.Equal(new[] { 4, 3 }, HeightManager.numOfPieces.ToArray());
		Assert.Equal(chances, Points.chances);
		DropOnTower<Bomb>("Bomba", 1, -25);
		Play.Do("wait 1.5");
		Assert.Equal(new[] { 1, 0 }, HeightManager.numOfPieces.ToArray());
		Assert.Equal(chances - 1, Points.chances);
		Assert.Equal(1, Points.duplicator);
		Assert.Equal(HeightManager.lastAdded[0].pontosGanhosNoAcerto, Points.realpoints);
	}

	// Survival's score lines: a record below 0 (a run of one piece) shows its line from the next run's start until the
	// new tower reaches it; the best line stays above.
	[Fact]
	public void Survival_score_lines_hide_when_the_tower_reaches_them()
	{
		Play.Start();
		Play.SkipIntro();
		PlayerPrefs.SetFloat("LinhaHighScore", 300);
		InfinityLevelManager.stage = InfinityLevelManager.altar = ECharacters.STAR;
		InfinityLevelManager.totem = new System.Collections.Generic.List<ECharacters> { ECharacters.STAR };
		float record = 0;
		for (int run = 0; run < 2; run++)
		{
			InfinityLevelManager.Start();
			LevelManager.Instance().canCreateBombs = LevelManager.Instance().canCreateWinds = false;
			Play.Do("wait 3");
			if (run == 0) { Drop(0); record = LinhasScore._lastHigh; }
		}
		Renderer last = Play.Find("linhaLast").renderer, best = Play.Find("linhaHighScore").renderer;
		Assert.True(record < 0 && last.enabled && best.enabled);
		Drop(0);
		Drop(1);
		Assert.True(HeightManager.GetTopHigh() > record);
		Assert.False(last.enabled);
		Assert.True(best.enabled);
	}
}
