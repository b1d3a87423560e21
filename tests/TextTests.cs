using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TORVORO;
using UnityEngine;
using Xunit;

/// <summary>Texts in the player's language, and the phrase table's loader (FactoryData) they rest on.</summary>
public class TextTests
{
	const string TotoPt = "Oi, eu sou o Toto! Me ajude a empilhar as pedras do meu forte.";
	const string TotoEn = "Hi, I'm Toto! Help me stack the stones of my fort.";

	/// <summary>Width of a line of the text mesh, as the stand-in measures it (fixed width a character).</summary>
	static float Width(TextMesh text, string line)
	{
		return line.Length * TextMesh.CharacterWidth * text.characterSize * text.fontSize / 10f;
	}

	// A menu label and the level intro phrase in the system language, its font and size; wrapped; unknown id.
	[Theory]
	[InlineData(SystemLanguage.Portuguese, "Campanha", "eraBold", 48, TotoPt, 38)]
	[InlineData(SystemLanguage.English, "Campaign", "arial", 50, TotoEn, 40)]
	public void LabelsAndIntroPhraseInTheSystemLanguage(SystemLanguage language, string label, string font, int labelSize, string phrase, int phraseSize)
	{
		Play.Start(language: language);
		Play.SkipIntro();
		TextMesh campaign = Play.Find("botaoCampanha").GetComponent<TextMesh>();
		Assert.Equal(label, campaign.text);
		Assert.Equal(font, campaign.font.name);
		Assert.Equal(font, campaign.renderer.material.name);
		Assert.Equal(labelSize, campaign.fontSize);
		Play.Do("tap botaoCampanha", "wait 1", "tap characters0", "wait 1", "tap bloco(Clone) 0", "wait 3");
		TextMesh balloon = Play.Find("Texticulo(Clone)").GetComponent<TextMesh>();
		Assert.Equal(phraseSize, balloon.fontSize);
		Assert.Equal(font, balloon.font.name);
		string[] lines = balloon.text.Split('\n');
		Assert.True(lines.Length > 1, balloon.text);
		Assert.Equal(phrase, string.Join(" ", lines.Select(l => l.Trim())));
		Assert.All(lines, l => Assert.True(Width(balloon, l.TrimEnd()) <= 100, l));
		Assert.Equal("undefined", MyDic.Instance().GetText(999));
		Assert.Equal(0, MyDic.Instance().GetFont(999));
		Assert.Empty(Play.Errors);
	}

	/// <summary>A label of phrase 9 wrapped to maxWidth by GetCorrectText; its lines.</summary>
	static string[] WrappedLabel(int maxWidth)
	{
		GameObject g = new GameObject("label");
		g.AddComponent<MeshRenderer>();
		TextMesh text = g.AddComponent<TextMesh>();
		text.characterSize = 0.1f;
		GetCorrectText label = g.AddComponent<GetCorrectText>();
		label.numOfFrase = 9; label.texto = text; label.maxWidth = maxWidth; label.ajustText = true;
		label.eraBoldFont = new Font { name = "eraBold", material = new Material { name = "eraBold" } };
		Play.Do("wait 0.1");
		return text.text.Split('\n');
	}

	// GetCorrectText's wrap: a phrase over three lines keeps every letter, even after a line broken on a space; on a label
	// narrower than a word, that word stays whole on its line.
	[Fact]
	public void LabelWrapKeepsEveryLetter()
	{
		const string phrase = "A areia do deserto é macia. Solte os blocos com cuidado.";
		Play.Start(language: SystemLanguage.Portuguese);
		Play.Do("wait 0.1");
		string[] lines = WrappedLabel(50);
		Assert.Equal(3, lines.Length);
		Assert.Equal(phrase, string.Join(" ", lines.Select(l => l.Trim())));
		Assert.Equal(phrase.Replace(" ", ""), string.Concat(WrappedLabel(10)).Replace(" ", ""));
		Assert.Empty(Play.Errors);
	}

	// PersonaTalk's wrap: the intro phrase keeps every letter after a line broken on a special character.
	[Fact]
	public void IntroPhraseWrapKeepsEveryLetter()
	{
		Play.Start(language: SystemLanguage.Portuguese);
		Save.Instance().SetNumStars(ECharacters.TOTO, 1, 3);
		Save.Instance().SetNumStars(ECharacters.TOTO, 2, 3);
		Save.Instance().SetCompleteLevel(ECharacters.ZATHAR, 1);
		Play.SkipIntro();
		Play.Do("tap botaoCampanha", "wait 1", "tap setaDir", "wait 1", "tap characters1", "wait 1", "tap bloco(Clone) 1", "wait 3");
		string[] lines = Play.Find("Texticulo(Clone)").GetComponent<TextMesh>().text.Split('\n');
		Assert.Equal("A areia do deserto é macia. Solte os blocos com cuidado.", string.Join(" ", lines.Select(l => l.Trim())));
	}

	#region FactoryData
	public class Row
	{
		public int id;
		public string name;
		public float weight;
		public bool active;
		public bool flag;
		public string note = "kept";
		public int skipped;
	}

	public class MissingRow
	{
		public int id;
	}

	public class WindowsRow
	{
		public int id;
		public float weight;
	}

	/// <summary>Writes the table into a temporary resources folder, runs the check, restores the folder.</summary>
	static void WithTable(string name, string table, Action check)
	{
		string saved = Engine.ResourcesPath, folder = Path.Combine(Path.GetTempPath(), "texttests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, name + ".txt"), table);
		Engine.ResourcesPath = folder;
		try { check(); }
		finally { Engine.ResourcesPath = saved; Directory.Delete(folder, true); }
	}

	const string Table =
		"id\tname\tweight\tactive\tflag\tnote\tskipped\tcomment\n" +
		"INT\tSTRING\tFLOAT\tBOOL\tboolean\tHELPER\tOUT\tSTRING\n" +
		"1\tStone \t1.5\t0\tfalse\thelp\t7\tno field\n" +
		"2\tStone\t2.25\t1\t\thelp\tx\t\n" +
		"3\tWood\t-0.5\tno\t 0 \t\t\t";

	// Column types: INT, FLOAT, trimmed STRING, BOOL/boolean where only "0" is false; HELPER/OUT and unknown columns skipped.
	[Fact]
	public void FactoryDataReadsEachColumnType()
	{
		WithTable("rows", Table, () => FactoryData<Row>.Init("rows"));
		FactoryData<Row> data = FactoryData<Row>.GetInstance();
		Assert.Equal(3, data.GetItemCount());
		Row first = data.GetItemAt(0), second = data.GetItemAt(1), third = data.GetItemAt(2);
		Assert.Equal(new[] { 1, 2, 3 }, new[] { first.id, second.id, third.id });
		Assert.Equal(new[] { "Stone", "Stone", "Wood" }, new[] { first.name, second.name, third.name });
		Assert.Equal(new[] { 1.5f, 2.25f, -0.5f }, new[] { first.weight, second.weight, third.weight });
		Assert.Equal(new[] { false, true, true }, new[] { first.active, second.active, third.active });
		Assert.Equal(new[] { true, true, false }, new[] { first.flag, second.flag, third.flag });
		Assert.All(new[] { first, second, third }, r => { Assert.Equal("kept", r.note); Assert.Equal(0, r.skipped); });
		Assert.Null(data.GetItemAt(3));
		Assert.Null(data.GetItemAt(-1));
		Assert.Same(data, FactoryData<Row>.Init("other"));
	}

	// Lookups by field: GetItemBy gives the first match in file order, GetAllItensBy every match; the value must match the field's type.
	[Fact]
	public void FactoryDataFindsRowsByField()
	{
		WithTable("rows", Table, () => FactoryData<Row>.Init("rows"));
		FactoryData<Row> data = FactoryData<Row>.GetInstance();
		Assert.Equal(1, data.GetItemBy("name", "Stone").id);
		Assert.Equal(new[] { 1, 2 }, data.GetAllItensBy("name", "Stone").Select(r => r.id));
		Assert.Equal(new[] { 2, 3 }, data.GetAllItensBy("active", true).Select(r => r.id));
		Assert.Equal("Wood", data.GetItemBy("id", 3).name);
		Assert.Null(data.GetItemBy("id", 3L));
		Assert.Null(data.GetItemBy("name", "Iron"));
		Assert.Null(data.GetItemBy("color", "red"));
		Assert.Empty(data.GetAllItensBy("name", "Iron"));
		Assert.Empty(data.GetAllItensBy("color", "red"));
	}

	// A missing table stores nothing, so a later Init with a table that exists still loads it.
	[Fact]
	public void FactoryDataMissingTableStoresNothing()
	{
		WithTable("present", "id\nINT\n4", () =>
		{
			Assert.Null(FactoryData<MissingRow>.Init("absent"));
			Assert.Null(FactoryData<MissingRow>.GetInstance());
			Assert.Equal(4, FactoryData<MissingRow>.Init("present").GetItemBy("id", 4).id);
		});
	}
	// A table saved with Windows line endings and a trailing newline, read where the decimal separator is a comma.
	[Fact]
	public void FactoryDataReadsWindowsLinesAndDottedFloatsInAnyCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
		try { WithTable("windows", "id\tweight\r\nINT\tFLOAT\r\n1\t1.5\r\n2\t2.25\r\n", () => FactoryData<WindowsRow>.Init("windows")); }
		finally { CultureInfo.CurrentCulture = culture; }
		FactoryData<WindowsRow> data = FactoryData<WindowsRow>.GetInstance();
		Assert.Equal(2, data.GetItemCount());
		Assert.Equal(new[] { 1.5f, 2.25f }, new[] { data.GetItemAt(0).weight, data.GetItemAt(1).weight });
	}
	#endregion
}
