/// <summary>
/// Small number helpers.
/// </summary>
public class MathUtils
{
	/// <summary>
	/// The number at the end of a text, e.g. 12 for "Corda12" or "12"; 0 when it ends in no digit.
	/// </summary>
	public static int ParseInt(string text)
	{
		int start = text.Length;
		while (start > 0 && char.IsDigit(text[start - 1]))
		{
			start--;
		}

		return start < text.Length ? int.Parse(text.Substring(start)) : 0;
	}
}
