using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Menu intro, menu buttons, character select, touch input, ambient and effects.</summary>
public class MenuTests
{
	static float X(string name, int n = 0) { return Play.Find(name, n).transform.position.x; }
	static float Y(string name, int n = 0) { return Play.Find(name, n).transform.position.y; }

	static int Count(string printed, string line) { return printed.Split('\n').Count(l => l == line); }

	/// <summary>From the first menu past the intro to a screen, as a player gets there (the phrase table lives in the first menu).</summary>
	static string Reach(string scene)
	{
		Play.Start();
		Play.SkipIntro();
		if (scene == "SelecaoPersonagem") return Play.Do("tap botaoCampanha", "wait 1");
		if (scene == "MenuSecond") return Play.Do("tap botaoSurvivor", "wait 1", "tap backButton", "wait 1");
		return "";
	}

	// Cutting the rope drops the logo onto the ground, the camera settles and the buttons drop in, with the sounds.
	[Fact]
	public void Menu_intro_cut_drops_logo_and_brings_menu()
	{
		Play.Start();
		string before = Play.Do("wait 1", "show");
		Assert.Contains("sfx BalancaCorda05", before);
		Assert.DoesNotContain("botaoCampanha", before);
		string cut = Play.Do("swipe Corda5", "wait 4", "show");
		Assert.Equal(4, Count(cut, "sfx CorteCorda01"));
		Assert.Contains("stop BalancaCorda05", cut);
		Assert.Contains("sfx Encaixe03", cut);
		Assert.Contains("bgm MainMenu", cut);
		foreach (string shown in new[] { "botaoCampanha: \"Campaign\"", "botaoSurvivor: \"Survival\"", "BtnMoreGames: \"More games\"", "facebook: anim 0" })
			Assert.Contains(shown, cut);
		Assert.InRange(Y("logo"), -2.1f, -1.9f);
		Assert.Equal(0, Y("Main Camera"), 2);
		Assert.Equal(2.5f, Y("botaoCampanha"), 2);
		Assert.Equal(1, Y("botaoSurvivor"), 2);
		Assert.Empty(Play.Errors);
	}

	// Each menu button leads to its scene (campaign and survival through LoadingScene).
	[Theory]
	[InlineData("botaoCampanha", "sfx Botao01\nstop BalancaCorda05\nscene LoadingScene\nscene SelecaoPersonagem")]
	[InlineData("botaoSurvivor", "scene LoadingScene\nscene SurvivorSelecaoStage")]
	[InlineData("BtnMoreGames", "url https://www.gamestudio.example/moregames/?bundleid=com.gamestudio.joggleblocks&device=")]
	public void Menu_buttons_lead_to_their_scenes(string button, string expected)
	{
		Reach(Scenes.First);
		Assert.Contains(expected, Play.Do("tap " + button, "wait 1"));
		Assert.Empty(Play.Errors);
	}

	// A character needing more stars than saved shows stars/needed and stays shut; an open one opens SelecaoLevel.
	[Fact]
	public void Character_select_opens_only_unlocked_characters()
	{
		Play.Start();
		Play.SkipIntro();
		Save.Instance().SetNumStars(ECharacters.TOTO, 1, 3);
		Save.Instance().SetNumStars(ECharacters.TOTO, 2, 3);
		string first = Play.Do("tap botaoCampanha", "wait 1", "show");
		Assert.Contains("totoStar: \"6\"", first);
		string third = Play.Do("tap setaDir", "wait 1", "tap setaDir", "wait 1", "show");
		Assert.Contains("quantForUnlock2: \"6/12\"", third);
		Assert.Contains("setaEsq", third);
		Assert.DoesNotContain("scene", Play.Do("tap characters2", "wait 1").Replace("scene SelecaoPersonagem", ""));
		string second = Play.Do("tap setaEsq", "wait 1", "show");
		Assert.DoesNotContain("quantForUnlock1", second);
		Assert.Contains("scene LoadingScene\nscene SelecaoLevel", Play.Do("tap characters1", "wait 2"));
		Assert.Equal(ECharacters.ZATHAR, SelectLevelControler.characterEscolhido);
		Assert.Equal(-2.2f, X("zathar"), 2);
		Assert.Empty(Play.Errors);
	}

	// Touch, hold and release reach every listener with the objects under the finger then; a tap is touch then release.
	[Fact]
	public void Touch_hold_release_reach_listeners_with_objects_under_finger()
	{
		Play.Start();
		Play.SkipIntro();
		List<string> events = new List<string>();
		TouchManager.FingerEvent touch = (id, hits) => events.Add("touch " + Names(hits));
		TouchManager.FingerEvent hold = (id, hits) => events.Add("hold " + Names(hits));
		TouchManager.FingerEvent release = (id, hits) => events.Add("release " + Names(hits));
		TouchManager.Instance().OnTouch += touch;
		TouchManager.Instance().OnHold += hold;
		TouchManager.Instance().OnRelease += release;
		try
		{
			Play.Do("tap BtnMoreGames");
			Assert.Equal(new[] { "touch BtnMoreGames", "hold BtnMoreGames", "release BtnMoreGames" }, events);
			events.Clear();
			Assert.Contains("scene SurvivorSelecaoStage", Play.Do("drag 0 2.5 0 1", "wait 1"));
		}
		finally
		{
			TouchManager.Instance().OnTouch -= touch;
			TouchManager.Instance().OnHold -= hold;
			TouchManager.Instance().OnRelease -= release;
		}
		Assert.Equal("touch botaoCampanha", events[0]);
		Assert.Equal(10, events.Count(e => e.StartsWith("hold ")));
		Assert.Contains("hold ", events);
		Assert.Contains("hold botaoSurvivor", events);
		Assert.Equal("release botaoSurvivor", events[11]);
		Assert.Equal(12, events.Count);
	}

	static string Names(RaycastHit[] hits) { return string.Join(",", hits.Select(h => h.collider.gameObject.name).OrderBy(n => n)); }

	// Clouds drift and come back; no ad covers the menu (while one would, taps are
	// ignored); a windy level's gusts blow in with their sound and leave; a landing's dust shows and goes back to the pool.
	[Fact]
	public void Clouds_wind_effects_and_ads()
	{
		Play.Start();
		Random.seed = 1;
		Play.Do("wait 5.5");
		List<Transform> clouds = Engine.SceneObjects().Where(g => g.name == "Nuvem(Clone)").Select(g => g.transform).ToList();
		Assert.Equal(new[] { 1, 0, 1 }, clouds.Select(c => c.GetComponent<Nuvem>().direction));
		Dictionary<Transform, float> at = clouds.ToDictionary(c => c, c => c.position.x);
		Play.Do("wait 1");
		foreach (Transform c in clouds) Assert.True(c.GetComponent<Nuvem>().direction == 0 ? c.position.x > at[c] : c.position.x < at[c]);
		// Within its lifetime each cloud is put back where it started: one step goes against its drift.
		HashSet<Transform> back = new HashSet<Transform>();
		for (int step = 0; step < 200; step++)
		{
			Dictionary<Transform, float> was = clouds.ToDictionary(c => c, c => c.position.x);
			Play.Do("wait 0.1");
			foreach (Transform c in clouds)
				if (c.GetComponent<Nuvem>().direction == 0 ? c.position.x < was[c] : c.position.x > was[c]) back.Add(c);
		}
		Assert.Equal(clouds.Count, back.Count);

		Play.SkipIntro();
		Save.Instance().SetCompleteLevel(ECharacters.TOTO, 4);
		Chartboost.CBBinding.impressionVisible = true;
		try { Assert.DoesNotContain("scene", Play.Do("tap botaoCampanha", "wait 1")); }
		finally { Chartboost.CBBinding.impressionVisible = false; }
		Assert.False(ChartControl.CheckInterstitial());
		Play.Do("tap botaoCampanha", "wait 1", "tap characters0", "wait 1");
		Random.seed = 1;
		string level = Play.Do("tap bloco(Clone) 4", "wait 2");
		Assert.Equal(3, Count(level, "sfx Vento01"));
		List<GameObject> winds = Engine.SceneObjects().Where(g => g.name == "Wind(Clone)").ToList();
		Assert.Equal(3, winds.Count);
		Assert.Equal(3, Count(Play.Do("show"), "  Wind(Clone): anim 0"));
		Play.Do("wait 12");
		Assert.DoesNotContain("Wind(Clone)", Play.Do("show"));

		// The landing shows dust (or stars on a perfect fit) from the pool; it goes back after its time and is used again.
		Play.Do("tap BtnExit(Clone)", "wait 2", "swipe CordaJoint14");
		GameObject effect = null;
		for (int i = 0; i < 40 && (effect = Play.Find("Dust") ?? Play.Find("Stars")) == null; i++) Play.Do("wait 0.1");
		Assert.NotNull(effect);
		Assert.NotEqual(Vector3.zero, effect.transform.localPosition);
		Play.Do("wait 1.1");
		Assert.False(effect.activeSelf);
		Assert.Equal("ObjectPool", effect.transform.parent.name);
		Assert.Equal(Vector3.zero, effect.transform.localPosition);
		Assert.Same(effect, ObjectPool.Load(effect.name));
		Assert.Single(Engine.SceneObjects(), g => g.name == effect.name);
		Assert.Empty(Play.Errors);
	}

	// The clouds' random floats (RandomManager) spread over their whole range, none piled on a fractional minimum.
	[Fact]
	public void Random_floats_spread_over_their_range()
	{
		List<float> draws = new List<float>();
		for (int i = 0; i < 10; i++) { draws.Add(RandomManager.Rnd(0.5f, 0.6f)); System.Threading.Thread.Sleep(2); }
		Assert.All(draws, r => Assert.InRange(r, 0.5f, 0.6f));
		Assert.True(draws.Count(r => r > 0.5f) >= 8, string.Join(" ", draws));
	}

	// SliceRope cuts the held segment only, and only of its own rope: the ones below fall with the logo and go once it lands,
	// the ones above stay.
	// MenuSecond is the menu without the intro; SliceButtonRope: cutting the lower rope drops only its button; cutting the
	// upper one drops both.
	[Fact]
	public void Rope_cut_takes_only_the_touched_segment()
	{
		Play.Start();
		Transform logo = Play.Find("logo").transform;
		logo.parent = null;
		GameObject other = (GameObject)Object.Instantiate(Play.Find("Corda"));
		logo.parent = Play.Find("Corda").transform;
		other.transform.position += new Vector3(-3, 0, 0);
		other.GetComponent<SliceRope>().nomeCorda = other.name;
		string cut = Play.Do("wait 1", "tap Corda7");
		Assert.NotNull(other.transform.Find("Corda6"));
		Object.DestroyImmediate(other);
		Assert.Equal(6, Count(cut, "sfx CorteCorda01"));
		Assert.Null(Play.Find("Corda7"));
		Assert.Equal("logo", Play.Find("Corda6").transform.parent.name);
		Play.Do("wait 4");
		for (int i = 1; i <= 10; i++)
			if (i < 8) Assert.Null(Play.Find("Corda" + i));
			else Assert.Equal("Corda", Play.Find("Corda" + i).transform.parent.name);

		Assert.Contains("scene MenuSecond", Reach("MenuSecond"));
		string shown = Play.Do("wait 1", "show");
		Assert.DoesNotContain("logo", shown);
		Assert.DoesNotContain("BalancaCorda05", shown);
		Assert.Contains("botaoCampanha: \"Campaign\"", shown);
		float campaign = Y("botaoCampanha");
		cut = Play.Do("swipe Corda3 1", "wait 3");
		Assert.Equal(3, Count(cut, "sfx CorteCorda02"));
		Assert.Equal(1, Count(cut, "sfx Encaixe02"));
		Assert.InRange(Y("botaoSurvivor"), -3.6f, -3.3f);
		Assert.Equal(campaign, Y("botaoCampanha"), 1);
		Reach("MenuSecond");
		cut = Play.Do("wait 1", "swipe Corda3", "wait 3");
		Assert.Equal(3 + 5, Count(cut, "sfx CorteCorda02"));
		Assert.Equal(2, Count(cut, "sfx Encaixe02"));
		Assert.InRange(Y("botaoSurvivor"), -3.6f, -3.3f);
		Assert.InRange(Y("botaoCampanha") - Y("botaoSurvivor"), 0.9f, 1.3f);
		Assert.Equal(0, X("botaoCampanha"), 2);
		Assert.Equal("Corda", Play.Find("Corda5").transform.parent.name);
		Assert.Null(Play.Find("Corda5", 1));
		Assert.Null(Play.Find("Corda1"));
		Assert.Empty(Play.Errors);
	}

	// The carousel: a short drag steps one slot either way; the arrows show only where there is a neighbour.
	[Fact]
	public void Carousel_drag_steps_one_slot_and_arrows_follow()
	{
		Reach("SelecaoPersonagem");
		Play.Do("drag 0.5 0 0 0", "wait 1");
		Assert.Equal(-6, X("SwipePersonagem"), 2);
		Assert.NotNull(Play.Find("setaEsq"));
		Play.Do("drag 0 0 0.5 0", "wait 1");
		Assert.Equal(0, X("SwipePersonagem"), 2);
		Assert.Null(Play.Find("setaEsq"));
		for (int i = 0; i < 4; i++) Play.Do("tap setaDir", "wait 1");
		Assert.Equal(-24, X("SwipePersonagem"), 2);
		Assert.Null(Play.Find("setaDir"));
		Assert.NotNull(Play.Find("setaEsq"));
		Assert.Empty(Play.Errors);
	}
}
