using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings of the level being played, kept across scene loads: set by Init from a level row
/// (campaign) or from the survival choices, read by the InGame scene. Ends the game, saves the
/// results and shows the end screen over the game.
/// </summary>
public class LevelManager
{
	#region Settings
	public CONSTRUCTION_TYPE constructionType;
	/// <summary>1 single tower, 2 construction, 3 two towers.</summary>
	public int tipo;
	public bool isSurvival;
	/// <summary>Characters whose pieces come on the rope (the chosen totems in survival).</summary>
	public List<ECharacters> personagem;
	public int numberOfPersonagem;
	public int survivalCharAtual;
	/// <summary>Name of the character: prefab chars/nome and music nome + "Theme".</summary>
	public string nome;
	public int level;
	public int fraseAtual;
	/// <summary>Floors to build before the cap; -1 means no limit.</summary>
	public int maxNumberOfFloors;
	public int numberOfChances;
	public bool canCreateWinds;
	public bool canCreateBombs;
	public int idconstrucao;
	/// <summary>Survival music number of the stage, numbered as SoundManager.bgmAtual.</summary>
	public int backgroundFase;
	public string bgToLoad;
	public string bgLoopToLoad;
	public string floorToLoad;
	public string firstFloorToLoad;
	public GAME_STATE gameState;
	/// <summary>Stars earned by the last won level.</summary>
	public int stars;
	#endregion

	public const string WIN_SCREEN = "EndScreens/Win";
	public const string LOST_SCREEN = "EndScreens/Lost";
	public const string SURVIVAL_SCREEN = "EndScreens/Survival";

	private static LevelManager instance;

	public static LevelManager Instance()
	{
		if (instance == null)
			instance = new LevelManager();
		return instance;
	}

	#region Init
	/// <summary>
	/// Campaign level: the settings come from the character's row for this level.
	/// </summary>
	public void Init(ECharacters character, int level, int frase)
	{
		Fase fase = Fase.GetFases(character).Find(f => f.level == level);

		isSurvival = false;
		tipo = fase.tipo;
		constructionType = tipo == 2 ? CONSTRUCTION_TYPE.CONSTRUCTION : (tipo == 3 ? CONSTRUCTION_TYPE.LINE_DUAL : CONSTRUCTION_TYPE.LINE);
		personagem = new List<ECharacters> { character };
		this.level = level;
		fraseAtual = frase;
		maxNumberOfFloors = fase.andares;
		numberOfChances = fase.chances;
		canCreateWinds = fase.vento != 0;
		canCreateBombs = fase.bomba != 0;
		idconstrucao = fase.idconstrucao;
		SetScenery((int)character);
	}

	/// <summary>
	/// Survival run: an endless single tower of the chosen totems' pieces, in the scenery of the
	/// stage, with the sounds of the altar's character. Symbol STAR + k stands for character k.
	/// </summary>
	public void Init(List<ECharacters> totems, ECharacters stage, ECharacters altar)
	{
		isSurvival = true;
		tipo = 1;
		constructionType = CONSTRUCTION_TYPE.LINE;
		personagem = new List<ECharacters>();
		for (int i = 0; i < totems.Count; i++)
			personagem.Add((ECharacters)((int)totems[i] - (int)ECharacters.STAR));
		level = 0;
		fraseAtual = 0;
		maxNumberOfFloors = -1;
		numberOfChances = 3;
		canCreateWinds = true;
		canCreateBombs = true;
		idconstrucao = 0;
		SetScenery((int)stage - (int)ECharacters.STAR);
		backgroundFase = (int)stage - (int)ECharacters.STAR + 1;
		numberOfPersonagem = (int)altar - (int)ECharacters.STAR;
		survivalCharAtual = numberOfPersonagem;
		nome = ((ECharacters)numberOfPersonagem).ToString();
	}

	/// <summary>
	/// Character k's name, prefab paths and music; the state waits for the intro to end. The floor
	/// prefab sits at the top so that ColisaoTrigger finds it as floor_k(Clone).
	/// </summary>
	private void SetScenery(int k)
	{
		numberOfPersonagem = k;
		survivalCharAtual = k;
		nome = ((ECharacters)k).ToString();
		backgroundFase = k + 1;
		bgToLoad = "backgrounds/bg_" + k;
		bgLoopToLoad = "backgrounds/bgloop_" + k;
		floorToLoad = "floor_" + k;
		firstFloorToLoad = "firstfloors/firstfloor_" + k;
		gameState = GAME_STATE.STARTING;
		stars = 0;
	}
	#endregion

	#region Game
	public void ChangeGameState(GAME_STATE state)
	{
		gameState = state;
	}

	/// <summary>
	/// Ends a running game: lost once no chance is left or a tower collapses (no rope comes after
	/// that); a construction level is won once every slot holds a piece.
	/// </summary>
	public void CheckEndGame()
	{
		if (gameState != GAME_STATE.RUNNING)
			return;

		if (Points.Instance().chances <= 0 || FirstFloor.parar)
			EndGame(false);
		else if (constructionType == CONSTRUCTION_TYPE.CONSTRUCTION && ConstructionManager.numberOfFloors >= Object.FindObjectsOfType(typeof(ColliderTrigger)).Length)
			EndGame(true);
	}

	/// <summary>
	/// The cap landed: a tower level is won.
	/// </summary>
	public void OnAddFinalPeca()
	{
		if (gameState == GAME_STATE.RUNNING)
			EndGame(true);
	}

	private void EndGame(bool won)
	{
		gameState = won ? GAME_STATE.WON : GAME_STATE.LOST;
		Points points = Points.Instance();

		if (isSurvival)
		{
			points.numberOfBlocks = Termometro.numBlocksToSave;
			Save.Instance().SaveHighScore((int)points.realpoints, Termometro.numBlocksToSave);
			ShowEndScreen(SURVIVAL_SCREEN);
		}
		else if (won)
		{
			// 3 stars with no chance lost, 2 with one lost, else 1.
			float lost = points.inicialchances - points.chances;
			stars = lost <= 0 ? 3 : (lost <= 1 ? 2 : 1);

			ECharacters character = personagem[0];
			if ((int)points.realpoints > Save.Instance().GetPontos(character, level))
				Save.Instance().SetPontos(character, level, (int)points.realpoints);
			if (stars > Save.Instance().GetNumStars(character, level))
				Save.Instance().SetNumStars(character, level, stars);
			if (level > Save.Instance().GetCompleteLevel(character))
				Save.Instance().SetCompleteLevel(character, level);
			ShowEndScreen(WIN_SCREEN);
		}
		else
		{
			ShowEndScreen(LOST_SCREEN);
		}
	}

	/// <summary>
	/// The end screen follows the camera, in front of the game.
	/// </summary>
	private void ShowEndScreen(string path)
	{
		GameObject screen = (GameObject)Object.Instantiate(Resources.Load(path));
		screen.transform.parent = Camera.main.transform;
		screen.transform.localPosition = new Vector3(0, 0, 10);
	}
	#endregion
}
