/// <summary>
/// The five characters (0 to 4, in the order the select screens list them), then the survival
/// symbols used for stages, altars and totems; symbol STAR + k stands for character k.
/// </summary>
public enum ECharacters
{
	TOTO,
	ZATHAR,
	HASKEN,
	SGT,
	TTX,
	STAR,
	MOON,
	HEART,
	SUN,
	ARROW
}
