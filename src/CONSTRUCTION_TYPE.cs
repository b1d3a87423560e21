/// <summary>
/// How a level is built. The single tower is 0 and goes by three names in the callers.
/// </summary>
public enum CONSTRUCTION_TYPE
{
	LINE = 0,
	TOWER = 0,
	LINE_SINGLE = 0,
	LINE_DUAL = 1,
	CONSTRUCTION = 2
}
