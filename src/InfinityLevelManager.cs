/*
 * Keeps the picks from the selection screens; Start resets statics, passes them to LevelManager
 * and loads InGame.
 */
using System.Collections.Generic;

public class InfinityLevelManager {
	public static ECharacters stage;
	public static ECharacters altar;
	public static List<ECharacters> totem;

	public static void Start() {
		ResetStaticsValues.Resets();
		LevelManager.Instance().Init(totem,stage,altar);
		Loading.LoadScene("InGame");
	}
}
