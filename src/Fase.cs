using System.Collections.Generic;
using TORVORO;

/// <summary>
/// One row of the level table (Resources/Fases.txt). tipo: 1 single tower, 2 construction, 3 two
/// towers. andares is the floors to build before the cap (per tower), idconstrucao picks the
/// construction prefab, vento and bomba are 0 or 1.
/// </summary>
public class Fase
{
	public int personagem;
	public int level;
	public int tipo;
	public int andares;
	public int chances;
	public int idconstrucao;
	public int vento;
	public int bomba;

	/// <summary>The character's levels in level order.</summary>
	public static List<Fase> GetFases(ECharacters character)
	{
		List<Fase> fases = FactoryData<Fase>.Init("Fases").GetAllItensBy("personagem", (int)character);
		fases.Sort((a, b) => a.level.CompareTo(b.level));
		return fases;
	}
}
