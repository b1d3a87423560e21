/// <summary>
/// Static settings of the game.
/// </summary>
public static class GameConfig
{
	/// <summary>Debug switch: gives every level 3 stars and 2000 points.</summary>
	public static bool DESBLOQUEIA_FASES = false;
	/// <summary>Debug switch: erases the saved progress.</summary>
	public static bool RESETA_FASES = false;
	public static bool showAnuncios = true;
	/// <summary>Stars needed to open each of the five characters, stages, altars and totems.</summary>
	public static float[] starQuantDesbloquear = { 0, 5, 12, 24, 40 };
	/// <summary>Levels of each character, TOTO to TTX.</summary>
	public static int[] totalLevels = { 8, 8, 8, 8, 8 };
}
