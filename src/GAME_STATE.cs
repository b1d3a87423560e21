/// <summary>
/// STARTING while the character talks, RUNNING while playing, WON or LOST once the level ended.
/// </summary>
public enum GAME_STATE
{
	STARTING,
	RUNNING,
	WON,
	LOST
}
