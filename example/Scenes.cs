// The host's scenes: blank placeholder objects carrying the game's components, wired as the code
// expects and named after the field that holds them (array items with their index). Sizes are
// collider sizes; every transform keeps scale 1. The first menu is Scenes.First.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Program loads this scene first, after Register.
	/// </summary>
	public const string First = "Menu";
	/// <summary>
	/// Built once, when Scenes is first used, and shared by every Phrase, end screen and
	/// PersonaTalk; each font gets a material of the same name.
	/// </summary>
	static Font arial = NewFont("arial"), impact = NewFont("impact"), eraBold = NewFont("eraBold");

	/// <summary>
	/// Must run before any scene loads: it maps each name to its builder, then registers the
	/// prefabs. InGame and RegisterPrefabs are in the other part of this partial class.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(First, Menu);
		Engine.RegisterScene("MenuSecond", MenuSecond);
		Engine.RegisterScene("LoadingScene", () => Add<Loading>(MainCamera(0, 5)));
		Engine.RegisterScene("SelecaoPersonagem", SelecaoPersonagem);
		Engine.RegisterScene("SelecaoLevel", SelecaoLevel);
		Engine.RegisterScene("SurvivorSelecaoStage", SurvivorSelecaoStage);
		Engine.RegisterScene("SurvivorSelecaoAltar", SurvivorSelecaoAltar);
		Engine.RegisterScene("SurvivorSelecaoTotem", SurvivorSelecaoTotem);
		Engine.RegisterScene("InGame", InGame);
		RegisterPrefabs();
	}

	#region helpers
	static Font NewFont(string name) { return new Font { name = name, material = new Material { name = name } }; }

	/// <summary>An empty object under parent at a local position.</summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// Parent is set before localPosition because setting a Unity parent keeps the world
		// position; the local coordinates written after it are then relative to the parent, or
		// world ones when there is none.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		// set runs at once, so fields are filled before the component is returned; returning it
		// lets callers chain .gameObject.
		if (set != null) set(c);
		return c;
	}

	/// <summary>A plain picture: an object with a renderer.</summary>
	static GameObject Plain(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, parent, x, y, z);
		// Program's Show skips objects without an enabled renderer, so every picture gets one.
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>An animated picture (EZGUI sprite).</summary>
	static GameObject Pic(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Plain(name, parent, x, y, z);
		// The PackedSprite is what Show prints as anim when there is no text.
		g.AddComponent<PackedSprite>();
		return g;
	}

	/// <summary>Gives an object a box collider of the given size.</summary>
	static GameObject Box(GameObject g, float w, float h, float d = 1)
	{
		// Depth defaults to 1, so menu buttons and tiles are 1 deep unless given d.
		Add<BoxCollider>(g, b => b.size = new Vector3(w, h, d));
		return g;
	}

	/// <summary>A picture that can be touched.</summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float w = 1, float h = 1, float z = 0)
	{
		// Program's Touch finds a button by name and presses its collider's centre; z comes last
		// so callers can pass w and h without it.
		return Box(Pic(name, parent, x, y, z), w, h);
	}

	/// <summary>An EZGUI label.</summary>
	static SpriteText Label(string name, GameObject parent, float x, float y, float z = -0.1f, string text = "")
	{
		GameObject g = Obj(name, parent, x, y, z);
		g.AddComponent<MeshRenderer>();
		// Text defaults to empty; InGame passes "0" for the score.
		return Add<SpriteText>(g, t => t.Text = text);
	}

	/// <summary>A text mesh on the object, filled from the phrase table in the player's language.</summary>
	static GameObject Phrase(GameObject g, int id, int maxWidth = 0)
	{
		// Buttons already have a renderer from Pic while bare Obj titles have none, so one is
		// added only when missing.
		if (g.renderer == null) g.AddComponent<MeshRenderer>();
		TextMesh text = Add<TextMesh>(g, t => t.characterSize = 0.1f);
		Add<GetCorrectText>(g, c =>
		{
			// Text adjusting is on only when maxWidth is positive: SelectionScreen passes 40, the
			// other callers leave 0.
			c.numOfFrase = id; c.texto = text; c.maxWidth = maxWidth; c.ajustText = maxWidth > 0;
			c.arialFont = arial; c.impactFont = impact; c.eraBoldFont = eraBold;
		});
		return g;
	}

	static GameObject MainCamera(float y, float size, float z = -10)
	{
		GameObject g = Obj("Main Camera", null, 0, y, z);
		// Unity's Camera.main finds the camera by this tag; Program's Press and Touch use
		// Camera.main to turn world points into screen points.
		g.tag = "MainCamera";
		Add<Camera>(g, c => c.orthographicSize = size);
		return g;
	}

	static T[] Array<T>(int n, Func<int, T> make) { T[] a = new T[n]; for (int i = 0; i < n; i++) a[i] = make(i); return a; }

	/// <summary>A rope of segments named Corda1 (bottom) to CordaN (top), tagged corda, hanging from the rope's origin.</summary>
	static List<GameObject> Segments(GameObject rope, int n, float bottom, float step)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 1; i <= n; i++)
		{
			// Segment i's centre is at bottom + (i - 0.5) × step, so the rope runs from bottom up
			// to bottom + n × step; each box is 0.9 step high, leaving 0.1 step gaps. Menu: bottom
			// -9.5, step 0.95, n 10 gives centres -9.025 to -0.475 and a top at 0, the rope's
			// origin.
			GameObject s = Box(Plain("Corda" + i, rope, 0, bottom + (i - 0.5f) * step), 0.3f, step * 0.9f, 20);
			s.tag = "corda";
			list.Add(s);
		}
		return list;
	}
	#endregion

	#region menus
	/// <summary>The first menu: the logo hangs on a rope; cut, it falls, the camera settles and the buttons drop in.</summary>
	static void Menu()
	{
		// Size 5 at y 0: the camera sees y -5 to 5.
		GameObject cam = MainCamera(0, 5);
		Add<GravityChange>(cam, g => g.gravityY = -9.81f);
		Add<MyDic>(Obj("MyDic"));
		Add<ChartControl>(Obj("ChartControl"));
		Add<DesbloqLevels>(Obj("DesbloqLevels"));
		Add<NuvemControl>(Obj("NuvemControl"), n =>
		{
			n.quantNuvemGenerate = 3; n.timeToDestroy = 20; n.velDelayMin = 0.5f; n.velDelayMax = 4;
			n.velMin = 0.01f; n.velMax = 0.03f; n.posYMin = 1; n.posYMax = 4.5f; n.posX = 5;
		});
		// The ground at y -3, 8 wide and 1 high, is what Joggle on the logo is given to collide
		// with.
		GameObject ground = Box(Plain("objToCollider", null, 0, -3), 8, 1);
		GameObject rope = Obj("Corda", null, 0, 12);
		Segments(rope, 10, -9.5f, 0.95f);
		// The rope hangs from y 12, so its segments span world y 2.5 to 12; the logo at local
		// -10.5 is at world 1.5, its box spanning 1 to 2, half a unit under the rope's end.
		GameObject logo = Box(Pic("logo", rope, 0, -10.5f), 3, 1);
		Add<Rigidbody>(logo, r => r.useGravity = false);
		Add<Joggle>(logo, j => j.objToCollider = ground);
		// At z -2 its 1-deep box spans -2.5 to -1.5, inside the segments' 20-deep boxes (-10 to 10
		// at z 0).
		GameObject blade = Box(Obj("drawLine", null, 0, 0, -2), 0.5f, 0.5f);
		Add<Rigidbody>(blade, r => r.useGravity = false);
		// SliceRope gets the blade and the logo, and DrawLine gets the slice, so the slice is made
		// first.
		SliceRope slice = Add<SliceRope>(rope, s => { s.time = 1.5f; s.localGrudar = logo; s.drawLine = blade; s.nomeCorda = "Corda"; });
		Add<DrawLine>(blade, d => d.corda = slice);
		// Built at y 9, above the view, and hidden; CameraTween is given them with the logo and
		// heights 6 and 0.
		GameObject buttons = MenuButtons(cam, 9, true);
		buttons.SetActive(false);
		Add<CameraTween>(cam, c => { c.startYPos = 6; c.finalYPos = 0; c.vel = 0.1f; c.logo = logo; c.buttons = buttons; });
	}

	/// <summary>The campaign, survival and more-games buttons (and the share button the drop reveals).</summary>
	static GameObject MenuButtons(GameObject cam, float y, bool drop)
	{
		GameObject buttons = Obj("buttons");
		// The survival button is 1.5 under the campaign one; more games sits at a fixed (2.2,
		// -4.3) whatever y is.
		GameObject campaign = Phrase(Button("botaoCampanha", buttons, 0, y, 3, 1), 45);
		GameObject survivor = Phrase(Button("botaoSurvivor", buttons, 0, y - 1.5f, 3, 1), 46);
		Add<InitialButtons>(cam, b => { b.botaoCampanha = campaign; b.botaoSurvivor = survivor; });
		GameObject more = Phrase(Button("BtnMoreGames", buttons, 2.2f, -4.3f, 2, 0.6f), 47);
		Add<MoreGames>(more, m => m.BtnMoreGames = more);
		// Only the first menu drops its buttons: TweenMenuButtons get final heights 2.5 and 1,
		// delays 0.2 and 0.5, and the hidden share button.
		if (drop)
		{
			GameObject facebook = Pic("facebook", buttons, -2.2f, -4.3f);
			facebook.SetActive(false);
			Add<TweenMenuButtons>(campaign, t => { t.posYFinal = 2.5f; t.delay = 0.2f; t.facebook = facebook; });
			Add<TweenMenuButtons>(survivor, t => { t.posYFinal = 1; t.delay = 0.5f; t.facebook = facebook; });
		}
		return buttons;
	}

	/// <summary>The menu without the intro: the buttons hang on two ropes, the survival one just under the campaign one.</summary>
	static void MenuSecond()
	{
		GameObject cam = MainCamera(0, 5);
		Add<GravityChange>(cam, g => g.gravityY = -9.81f);
		Add<TradeBGMSound>(cam);
		GameObject ground = Box(Plain("objToCollider", null, 0, -4.5f), 8, 1);
		// Blade at y -20, well under the -5 to 5 view.
		GameObject blade = Box(Obj("drawLine", null, 0, -20), 0.5f, 0.5f);
		GameObject buttons = MenuButtons(cam, 0, false);
		// Found by the names MenuButtons gave them, then moved onto the two ropes; localPosition
		// is set after the new parent, as in Obj.
		GameObject campaign = buttons.transform.Find("botaoCampanha").gameObject, survivor = buttons.transform.Find("botaoSurvivor").gameObject;
		GameObject upper = Obj("Corda", null, 0, 5.5f), lower = Obj("cordaDeBaixo", null, 0, 1);
		campaign.transform.parent = upper.transform;
		// Worked: campaign ends at world y 1.5 (5.5 - 4) and survivor at -2.5 (1 - 3.5).
		campaign.transform.localPosition = new Vector3(0, -4, 0);
		survivor.transform.parent = lower.transform;
		survivor.transform.localPosition = new Vector3(0, -3.5f, 0);
		// Upper rope: 6 segments over local -3 to 0, world 2.5 to 5.5, half a unit above
		// campaign's top at 2; lower rope: 5 over -2.5 to 0, world -1.5 to 1, half a unit above
		// survivor's top at -2.
		List<GameObject> upperSegments = Segments(upper, 6, -3, 0.5f), lowerSegments = Segments(lower, 5, -2.5f, 0.5f);
		foreach (GameObject button in new[] { campaign, survivor }) Add<Rigidbody>(button, r => r.useGravity = false);
		// The drop chain: campaign's objToCollider is the survival button, and the survival
		// button's is the ground at -4.5.
		Add<RopeButton>(campaign, r => r.objToCollider = survivor);
		Add<RopeButton>(survivor, r => r.objToCollider = ground);
		// The lower slice is made first because the upper one's cordaDeBaixo points at it.
		SliceButtonRope below = Add<SliceButtonRope>(lower, s => { s.time = 1.7f; s.drawLine = blade; s.localGrudar = survivor; s.gomoCorda = lowerSegments; });
		Add<SliceButtonRope>(upper, s => { s.time = 1.5f; s.drawLine = blade; s.localGrudar = campaign; s.gomoCorda = upperSegments; s.cordaDeBaixo = below; });
	}
	#endregion

	#region selection screens
	/// <summary>The screen's camera, with the menu music carried on, and its title, wrapped to 4 units.</summary>
	static GameObject SelectionScreen(int title)
	{
		GameObject cam = MainCamera(0, 5);
		Add<TradeBGMSound>(cam);
		// Title at y 4.5 with maxWidth 40, so Phrase turns text adjusting on.
		Phrase(Obj("title", null, 0, 4.5f, -1), title, 40);
		return cam;
	}

	/// <summary>Left/right (or up/down) arrows and the back button, fixed on screen.</summary>
	static GameObject[] Arrows(string first, string second, bool vertical)
	{
		// Horizontal arrows sit at x ±2.8 on y 0, vertical ones at y ±4.2 on x 0; the back button
		// is at (-2.8, 4.4) either way, all at z -1.
		GameObject a = Button(first, null, vertical ? 0 : -2.8f, vertical ? 4.2f : 0, 0.6f, 0.6f, -1);
		GameObject b = Button(second, null, vertical ? 0 : 2.8f, vertical ? -4.2f : 0, 0.6f, 0.6f, -1);
		return new[] { a, b, Button("backButton", null, -2.8f, 4.4f, 0.8f, 0.6f, -1) };
	}

	/// <summary>
	/// In ECharacters order; the labels take these names and fill StarQuantCharController's fields
	/// in the same order.
	/// </summary>
	static readonly string[] starNames = { "totoStar", "faraoStar", "evilStar", "sgtStar", "ttxStar" };

	static void SelecaoPersonagem()
	{
		GameObject cam = SelectionScreen(48);
		GameObject strip = Obj("SwipePersonagem");
		// Character i sits at strip x 6i, and posChar holds -6i, the strip x that brings character
		// i to 0: for i 2, -12 + 12 = 0.
		GameObject[] characters = Array(5, i => Button("characters" + i, strip, 6 * i, 0, 3, 4));
		SpriteText[] stars = Array(5, i => Label(starNames[i], characters[i], 0, -2.6f));
		GameObject[] blocked = Array(5, i => Pic("blocked" + i, characters[i], 0, 0, -0.5f));
		SpriteText[] quant = Array(5, i => Label("quantForUnlock" + i, blocked[i], 0, 0.6f));
		for (int i = 0; i < 5; i++) { ECharacters c = (ECharacters)i; Add<PersonagemEscolha>(characters[i], p => p.character = c); }
		GameObject[] arrows = Arrows("setaEsq", "setaDir", false);
		arrows[0].SetActive(false);
		Add<SwipePersonagem>(strip, s =>
		{
			s.setaEsq = arrows[0]; s.setaDir = arrows[1]; s.backButton = arrows[2];
			s.characters = characters; s.blocked = blocked; s.quantForUnlock = quant; s.posChar = Array(5, i => -6f * i);
		});
		Add<StarQuantCharController>(cam, s => { s.totoStar = stars[0]; s.faraoStar = stars[1]; s.evilStar = stars[2]; s.sgtStar = stars[3]; s.ttxStar = stars[4]; });
	}

	/// <summary>
	/// In ECharacters order, matching SelectLevelControler's fields; the pictures take these names.
	/// </summary>
	static readonly string[] characterFields = { "toto", "zathar", "hasken", "sgt", "ttx" };

	static void SelecaoLevel()
	{
		GameObject cam = SelectionScreen(49);
		GameObject[] pictures = Array(5, i => Pic(characterFields[i], null, -2, -3.6f, -0.5f));
		// Each picture is given a slide from x -6 to -2.2 and starts hidden.
		foreach (GameObject p in pictures) { Add<EntracePersonagemScene>(p, e => { e.iniXPos = -6; e.finalXPos = -2.2f; }); p.SetActive(false); }
		Add<SelectLevelControler>(cam, s => { s.toto = pictures[0]; s.zathar = pictures[1]; s.hasken = pictures[2]; s.sgt = pictures[3]; s.ttx = pictures[4]; });
		Add<MovimentoBackGround>(Plain("background", null, 0, 0, 5));
		GameObject[] arrows = Arrows("setaCima", "setaBaixo", true);
		Add<SwipeLevel>(Obj("SwipeLevel"), s => { s.setaCima = arrows[0]; s.setaBaixo = arrows[1]; s.backButton = arrows[2]; s.distObjectsLevel = 8.913f; });
	}

	static void SurvivorSelecaoStage()
	{
		SelectionScreen(50);
		GameObject strip = Obj("SwipeStage");
		// Same layout as the character strip: stage i at x 6i, posStage -6i.
		GameObject[] stages = Array(5, i => Pic("stages" + i, strip, 6 * i, 0));
		GameObject[] blocked = Array(5, i => Pic("blocked" + i, stages[i], 0, 0, -0.5f));
		GameObject[] arrows = Arrows("setaEsq", "setaDir", false);
		arrows[0].SetActive(false);
		// At x 2.5 a tap leaves the strip exactly on its slot (2.5 survives the float sums SwipeStage makes).
		GameObject next = Phrase(Button("nextButton", null, 2.5f, -4.3f, 1.6f, 0.6f, -1), 53);
		Add<SwipeStage>(strip, s =>
		{
			s.setaEsq = arrows[0]; s.setaDir = arrows[1]; s.backButton = arrows[2]; s.nextButton = next;
			s.stages = stages; s.blocked = blocked; s.posStage = Array(5, i => -6f * i);
		});
	}

	static void SurvivorSelecaoAltar()
	{
		GameObject cam = SelectionScreen(51);
		// Indexed by the stage's ECharacters value: only the survival symbols (STAR to ARROW) have one.
		GameObject[] backStages = Array(10, i => i < (int)ECharacters.STAR ? null : Pic("backStages" + i, null, 0, 0, 5));
		foreach (GameObject b in backStages) if (b != null) b.SetActive(false);
		Add<AltarBackStage>(cam, a => a.backStages = backStages);
		// Five altars 1.2 apart, from x -2.4 to 2.4, each 1 wide.
		PackedSprite[] altares = Array(5, i => Button("altares" + i, null, -2.4f + 1.2f * i, 0, 1, 1.5f).GetComponent<PackedSprite>());
		GameObject back = Button("backButton", null, -2.8f, 4.4f, 0.8f, 0.6f, -1);
		GameObject next = Phrase(Button("nextButton", null, 2.5f, -4.3f, 1.6f, 0.6f, -1), 53);
		Add<AltarButtonsController>(cam, a => { a.altares = altares; a.backButton = back; a.nextButton = next; });
	}

	static void SurvivorSelecaoTotem()
	{
		GameObject cam = SelectionScreen(52);
		// Totems at y 1 sit above their check boxes at y -1, in the same five columns.
		PackedSprite[] totens = Array(5, i => Pic("totens" + i, null, -2.4f + 1.2f * i, 1).GetComponent<PackedSprite>());
		PackedSprite[] boxes = Array(5, i => Button("checkBox" + i, null, -2.4f + 1.2f * i, -1, 0.8f, 0.8f).GetComponent<PackedSprite>());
		// Enum arithmetic: STAR + i runs STAR, MOON, HEART, SUN, ARROW for i 0 to 4; t is a
		// per-pass copy for the lambda.
		for (int i = 0; i < 5; i++) { ECharacters t = ECharacters.STAR + i; Add<TotemCheckBox>(boxes[i].gameObject, c => c.totem = t); }
		GameObject back = Button("backButton", null, -2.8f, 4.4f, 0.8f, 0.6f, -1);
		GameObject next = Phrase(Button("nextButton", null, 2.5f, -4.3f, 1.6f, 0.6f, -1), 53);
		Add<TotemButtonsController>(cam, t => { t.checkBox = boxes; t.totens = totens; t.backButton = back; t.nextButton = next; });
	}
	#endregion
}
