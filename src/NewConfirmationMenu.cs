/// <summary>
/// Holds where the select screens say they are going (nTo).
/// </summary>
public class NewConfirmationMenu
{
	public static int nTo;
}
