using Xunit;
public class SmokeTests
{
	[Fact]
	public void Menu_intro()
	{
		Play.Start();
		Play.SkipIntro();
		string shown = Play.Do("show");
		Assert.Contains("botaoCampanha", shown);
	}
}
