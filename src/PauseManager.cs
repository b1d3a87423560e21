/// <summary>
/// Pause flag read by the input and rope code; nothing in the game pauses it.
/// </summary>
public class PauseManager
{
	public bool _isPaused;

	public bool isPaused
	{
		get { return _isPaused; }
	}

	private static PauseManager instance;

	public static PauseManager Instance()
	{
		if (instance == null)
			instance = new PauseManager();
		return instance;
	}
}
