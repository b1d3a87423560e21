// The host's game screen (InGame) and the prefabs the code loads by path. World units of the game
// screen: the camera shows 320 high; the rope hangs from y 110, the first floor stands at -65.5.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Z depth shared by the box colliders of the limits, floors, first floors, pieces and
	/// construction slots, so all of them are equally thick; the rope joints and the blade take
	/// their own depths.
	/// </summary>
	const float Deep = 30;

	/// <summary>
	/// Each object is made and handed its components through Add, whose lambdas fill fields right
	/// after AddComponent; objects built earlier are passed to components built later, so the order
	/// of creation follows who needs whom.
	/// </summary>
	static void InGame()
	{
		// With y 160 and an orthographic size (half-height) of 160, the camera starts out seeing y
		// 0 to 320; the HUD items below are its children, so they ride along when it moves.
		GameObject cam = MainCamera(0, 160, -500);
		Add<MoveCamera>(cam);
		Add<MoveCameraNew>(cam);
		// Gravity set for this screen's units; the menus, whose camera is 10 high, use -9.81.
		Add<GravityChange>(cam, g => g.gravityY = -400);
		// A second camera at x 2000, far from the play area, so its size-160 view (y -160 to 160
		// around its centre) holds the thermometer and not the towers.
		GameObject hud = Obj("CameraTermometro", null, 2000, 0, -500);
		Add<Camera>(hud, c => c.orthographicSize = 160);
		// The thermometer starts at local y 200, above that camera's -160 to 160 view; BTNTween on
		// it is given positionY 0.
		GameObject termometro = Pic("termometro", hud, -90, 200, 500);
		// The fill, the arrow and the number label all sit at local y -100 under the thermometer;
		// the fill's height is set to 200 before Termometro receives it.
		PackedSprite fill = Pic("spriteFill", termometro, 0, -100, -1).GetComponent<PackedSprite>();
		fill.height = 200;
		Add<Termometro>(termometro, t =>
		{
			t.spriteTermometro = termometro.GetComponent<PackedSprite>(); t.spriteFill = fill;
			t.spriteBG = Pic("spriteBG", termometro, 0, 0, 1).GetComponent<PackedSprite>();
			t.seta = Pic("seta", termometro, 6.5f, -100, -1); t.txtNumber = Label("txtNumber", termometro, 9, -100);
		});
		Add<BTNTween>(termometro, b => b.positionY = 0);
		// Hidden once wired; its components keep their fields, and PersonaTalk is handed the
		// object further down.
		termometro.SetActive(false);

		GameObject ropeCreator = Obj("RopeCreator", null, 0, 110);
		// Both creators share one object at y 110; per BaseRopeCreator, ObjectsCreator picks one
		// and registers it. Only RopeCreator is kept, for the limits' Limiter.
		RopeCreator rope = Add<RopeCreator>(ropeCreator);
		Add<RopeCreator2>(ropeCreator);
		// The limits are walls on either side of the towers, following the rope: a tower that leans into one collapses.
		GameObject[] limits = Array(2, i => Box(Plain("limite" + (i + 1), null, i == 0 ? -130 : 130, -11), 100, 240, Deep));
		// Triggers report overlaps without pushing back, and Unity needs a rigidbody on one side
		// for trigger events; kinematic and without gravity, the walls stay where they are put.
		foreach (GameObject l in limits) { l.collider.isTrigger = true; Add<Rigidbody>(l, b => { b.isKinematic = true; b.useGravity = false; }); Add<Limiter>(l, m => m.ropeCreator = rope); Add<AlphaMulatinho>(l); }
		Add<ObjectsCreator>(Obj("ObjectsCreator"), o => { o.limite1 = limits[0]; o.limite2 = limits[1]; o.moveCamera = cam; o.ropeCreator = ropeCreator; });

		// Score, chances and duplicator are children of the main camera at local z 100, so they
		// sit in front of it (world z -400) and keep their place on screen as it moves; y 140 is
		// inside its ±160 view.
		SpriteText pontos = Label("pontos", cam, -70, 140, 100, "0");
		GameObject chances = Pic("chances", cam, 55, 140, 100), nchances = Pic("nchances", cam, 80, 140, 100), duplicator = Pic("duplicator", cam, 0, 140, 100);
		duplicator.transform.localScale = new Vector3(0.15f, 0.15f, 1);
		Add<ItweenDuplicator>(duplicator);
		Add<ImageAdjustments>(pontos.gameObject, a => { a.viewPort = new Vector3(0.15f, 0.94f, 0); a.xPos = a.yPos = true; });
		// All four start hidden; PersonaTalk gets each of them, and Points, added disabled, gets
		// the label and the duplicator's and nchances' sprites.
		foreach (GameObject g in new[] { pontos.gameObject, chances, nchances, duplicator }) g.SetActive(false);
		GameObject talk = Obj("PersonaTalk");
		Add<PersonaTalk>(talk, p =>
		{
			p.termometro = termometro; p.ropeCreator = ropeCreator; p.duplicator = duplicator; p.nchances = nchances; p.chances = chances;
			p.pontos = pontos.gameObject; p.arialFont = arial; p.impactFont = impact; p.eraBoldFont = eraBold;
		});
		Add<Points>(talk, p =>
		{
			p.enabled = false; p.texto = pontos; p.duplicatorRenderer = duplicator;
			p.duplicatorpacked = duplicator.GetComponent<PackedSprite>(); p.chancepacked = nchances.GetComponent<PackedSprite>();
		});

		GameObject pool = Obj("ObjectPool", null, 0, 0, -30);
		// One template per effect name under the pool, each with AutoDestroy time 1.
		foreach (string effect in new[] { "Dust", "Stars", "Explosion", "Explosion2" }) Add<AutoDestroy>(Pic(effect, pool), a => a.time = 1);
		Add<ObjectPool>(pool);
		// The blade starts at y -300, below the camera's 0 to 320 view, at z -70.
		GameObject blade = Box(Obj("drawLine", null, 0, -300, -70), 8, 8, 10);
		Add<Rigidbody>(blade, r => r.useGravity = false);
		Add<DrawLine>(blade, d => d.inGame = true);
		GameObject linhas = Obj("LinhasScore");
		// The last-score and high-score lines are plain objects under LinhasScore, handed to it as
		// transforms.
		Add<LinhasScore>(linhas, l => { l.linhaLast = Plain("linhaLast", linhas).transform; l.linhaHighScore = Plain("linhaHighScore", linhas).transform; });
		GameObject blink = Pic("BlinkPoints", cam, 0, -60, 100);
		Add<BlinkPoints>(blink, b => b.slice = Pic("slice", blink, 0, 20));
	}

	#region prefabs
	/// <summary>
	/// Registers a builder per path, not a built object; each prefab is made by calling its lambda.
	/// </summary>
	static void RegisterPrefabs()
	{
		Prefab("Nuvem", () => Add<Nuvem>(Pic("Nuvem")).gameObject);
		Prefab("Wind", () => Pic("Wind"));
		Prefab("Balloon", () => { return Plain("Balloon", null, 0, 40); });
		Prefab("BtnExit", () => Button("BtnExit", null, 0, 0, 40, 20));
		Prefab("Texticulo", () => Add<TextMesh>(Plain("Texticulo"), t => { t.characterSize = 2; t.font = arial; }).gameObject);
		Prefab("CordaInGame", CordaInGame);
		Prefab("Bomba", () => Piece<Bomb>("Bomba", 30, 30));
		Prefab("Bomba2", () => Piece<Bomba>("Bomba2", 30, 30));
		for (int k = 0; k < 5; k++)
		{
			// A for variable is one variable shared by every pass, so lambdas capturing k would
			// all see 5 after the loop; c, p and i are per-pass copies. name is declared inside
			// the body, so it is fresh each pass already.
			int c = k;
			// Character k's enum name (TOTO to TTX) names its chars/ prefab and picture.
			string name = ((ECharacters)k).ToString();
			Prefab("chars/" + name, () => Pic(name, null, -160, -60, -50));
			Prefab("backgrounds/bg_" + k, () => Plain("bg_" + c));
			Prefab("backgrounds/bgloop_" + k, () => Plain("bgloop_" + c));
			Prefab("floor_" + k, () => Add<Floor>(Box(Plain("floor_" + c), 600, 40, Deep)).gameObject);
			Prefab("firstfloors/firstfloor_" + k, () => Add<FirstFloor>(Box(Plain("firstfloor_" + c), 44, 40, Deep)).gameObject);
			for (int part = 1; part <= 6; part++)
			{
				int p = part;
				// Part p's box is 40 wide and 18 + 2p high: part1 is 20, part6 is 30.
				Prefab("totens/char_" + k + "/part" + p, () => Piece<Colisao>("part" + p, 40, 18 + 2 * p));
			}
			Prefab("totens/char_" + k + "/end", () => Piece<FinalPeca>("end", 40, 24));
			Prefab("SelectLevel/char_" + k + "/bloco", Bloco);
			for (int id = 1; id <= 2; id++) { int i = id; Prefab("constructions/construction_" + k + "_" + i, () => Construction(c, i)); }
		}
		// The five folders share the same two piece builders; only the path differs.
		foreach (string folder in new[] { "Forte", "Piramide", "EvilTower", "Foguete", "Burj" })
			for (int type = 1; type <= 2; type++) { int t = type; Prefab(folder + "/piece_" + t, () => ConstructionPiece(t)); }
		// Title -1 makes EndScreen skip the title, so the survival screen has none.
		Prefab(LevelManager.WIN_SCREEN, () => EndScreen("Win", 41));
		Prefab(LevelManager.LOST_SCREEN, () => EndScreen("Lost", 42));
		Prefab(LevelManager.SURVIVAL_SCREEN, () => EndScreen("Survival", -1));
	}

	static void Prefab(string path, Func<GameObject> build) { Engine.RegisterPrefab(path, build); }

	/// <summary>A piece the rope brings: its body, and where its dust or stars come out (under it).</summary>
	static GameObject Piece<T>(string name, float w, float h) where T : Component
	{
		// T is added after the collider, so the box already exists when T is created.
		GameObject g = Box(Pic(name), w, h, Deep);
		T piece = Add<T>(g);
		// The dust point is at -h/2, the collider's bottom edge: for end (h 24) it is 12 below the
		// centre.
		Transform dust = Obj("starDustPosition", g, 0, -h / 2).transform;
		// For a T that is neither BasePiece nor BasePiece2, the point is made but no field holds
		// it.
		if (piece is BasePiece) (piece as BasePiece).starDustPosition = dust;
		if (piece is BasePiece2) (piece as BasePiece2).dustPosition = dust;
		return g;
	}

	/// <summary>The rope of the game: 14 joints, CordaJoint1 at the top, the piece hangs under CordaJoint14.</summary>
	static GameObject CordaInGame()
	{
		GameObject g = Obj("CordaInGame");
		Add<CordaInGame>(g);
		// Joint i sits at (14 - i) × 6, so CordaJoint1 is at 78 and CordaJoint14 at 0, each 6 high
		// and touching. Depth 200 means a rope at z 0 spans z -100 to 100, which holds the blade's
		// -75 to -65.
		for (int i = 1; i <= 14; i++) Box(Plain("CordaJoint" + i, g, 0, (14 - i) * 6), 4, 6, 200).tag = "corda";
		return g;
	}

	/// <summary>A level tile of the level list.</summary>
	static GameObject Bloco()
	{
		GameObject g = Box(Plain("bloco"), 5, 8);
		Add<Blocos>(g, b =>
		{
			b.imgFase = Pic("imgFase", g, 0, 1, -0.1f).GetComponent<PackedSprite>();
			b.stars = Pic("stars", g, 0, -2, -0.1f).GetComponent<PackedSprite>();
			b.iconeBomba = Pic("iconeBomba", g, -1.8f, 3, -0.1f).GetComponent<PackedSprite>();
			b.iconeVento = Pic("iconeVento", g, -1.1f, 3, -0.1f).GetComponent<PackedSprite>();
			b.numFase = Label("numFase", g, 1.8f, 3);
			b.pontos = Label("pontos", g, 0, -3.2f);
			b.cadeado = Pic("cadeado", g, 0, 0, -0.2f).GetComponent<PackedSprite>();
		});
		return g;
	}

	/// <summary>A wall of slots, two a line, named slot_TYPE; construction 2 has a third line of type 2.</summary>
	static GameObject Construction(int character, int id)
	{
		GameObject g = Obj("construction_" + character + "_" + id);
		// Construction 1 has 2 lines and construction 2 has 3, two slots each, so
		// numberMaxOfFloors is 4 or 6.
		int lines = id == 1 ? 2 : 3, n = 0;
		Add<Constructions>(g, c => { c.numberOfColumns = 2; c.totalOfLines = lines; c.numberMaxOfFloors = lines * 2; });
		for (int line = 1; line <= lines; line++)
			for (int column = 0; column < 2; column++)
			{
				int type = line == 3 ? 2 : 1, number = ++n, l = line;
				// Columns at x ±26, 50 wide, span -51 to -1 and 1 to 51 with a 2-unit gap; lines
				// at y -72.5, -52.5, -32.5 are 20 apart and 20 high, so they stack touching.
				GameObject slot = Box(Obj("slot_" + type, g, column == 0 ? -26 : 26, -72.5f + 20 * (line - 1)), 50, 20, Deep);
				slot.collider.isTrigger = true;
				Add<ColliderTrigger>(slot, t => { t.numberInhHierarchy = number; t.typeOfCollider = type; t.line = l; });
				Add<PecasAlpha>(Pic("pecasAlpha", slot, 0, 0, -1));
			}
		return g;
	}

	static GameObject ConstructionPiece(int type)
	{
		// Pieces are 48 wide, 2 less than a slot; typeOfFloor is 1 or 2, the same numbers the slot
		// names use.
		GameObject g = Piece<ColisaoTrigger>("piece_" + type, 48, 20);
		g.GetComponent<ColisaoTrigger>().typeOfFloor = type;
		return g;
	}

	/// <summary>An end screen: stars, points, next and share; the survival one also shows the best score and height.</summary>
	static GameObject EndScreen(string name, int title)
	{
		GameObject g = Obj(name);
		if (title >= 0) Phrase(Obj("title", g, 0, 80, -1), title);
		SpriteText pontos = Label("pontos", g, 0, 0, -1);
		// Stars at x -40, 0 and 40, named star0 to star2.
		GameObject[] stars = Array(3, i => Pic("star" + i, g, -40 + 40 * i, 40, -1));
		GameObject next = Phrase(Button("next", g, 45, -70, 60, 25, -2), 53), facebook = Phrase(Button("facebook", g, -45, -70, 60, 25, -2), 54);
		WinController win = Add<WinController>(g, w => { w.star = stars; w.pontos = pontos; });
		Add<FacebookButton>(g, f => { f.winController = win; f.next = next; f.facebook = facebook; });
		// The name argument picks the high-score component: Lost and Survival get their own, Win
		// gets neither.
		if (name == "Lost") Add<HightScoreTextLost>(g, h => h.hightScore = Label("hightScore", g, 0, -30, -1));
		if (name == "Survival")
			Add<HightScoreText>(g, h =>
			{
				h.hightScore = Label("hightScore", g, 40, -20, -1); h.hightBlocks = Label("hightBlocks", g, 40, -40, -1);
				h.hightScoreText = Add<TextMesh>(Plain("hightScoreText", g, -40, -20, -1)); h.hightBlocksText = Add<TextMesh>(Plain("hightBlocksText", g, -40, -40, -1));
				h.arialFont = arial; h.impactFont = impact; h.eraBoldFont = eraBold;
			});
		return g;
	}
	#endregion
}
