/*
 * Holds one phrase as plain public fields: a text and a font size for each of thirteen languages,
 * plus an id. Each override returns its field unchanged, with no fallback to another language and
 * no checks, so the result is whatever was assigned. MyDic names this type as the generic argument
 * when it asks Dic for a text or a font size by id.
 */
using UnityEngine;

public class JoggleBlocksFactory : Translatable
{
	/// <summary>
	/// Text fields start null, and the getters hand that null back when no text is assigned.
	/// </summary>
	public string textPortuguese;
	public string textJapanese;
	public string textItalian;
	public string textSpanish;
	public string textEnglish;
	public string textRussian;
	/// <summary>
	/// Spelled Germany, not German. MyDic maps the GERMAN system language to Dic.LANGUAGE.GERMANIC.
	/// </summary>
	public string textGermany;
	/// <summary>
	/// MyDic.Start has no branch that picks Korean; a Korean system language falls through to
	/// ENGLISH.
	/// </summary>
	public string textKorean;
	public string textArabic;
	public string textFrench;
	public string textHindi;
	public string textThai;
	/// <summary>
	/// Indonesian text. MyDic maps INDONESIAN to Dic.LANGUAGE.INDO.
	/// </summary>
	public string textIndo;
	/// <summary>
	/// Font sizes left unassigned stay 0.
	/// </summary>
	public int textPortugueseFontSize;
	public int textJapaneseFontSize;
	public int textItalianFontSize;
	public int textSpanishFontSize;
	public int textEnglishFontSize;
	public int textRussianFontSize;
	public int textGermanyFontSize;
	public int textKoreanFontSize;
	public int textArabicFontSize;
	public int textFrenchFontSize;
	public int textHindiFontSize;
	public int textThaiFontSize;
	public int textIndoFontSize;
	/// <summary>
	/// Returned by getID; it stays 0 unless set.
	/// </summary>
	public int id;
	
	
	public override int getID()
	{
		return id;
	}

	public override string getTextPortuguese()
	{
		return textPortuguese;
	}

	public override string getTextEnglish()
	{
		return textEnglish;
	}

	public override string getTextGermany()
	{
		return textGermany;
	}

	public override string getTextRussian()
	{
		return textRussian;
	}

	public override string getTextJapanese()
	{
		return textJapanese;
	}

	public override string getTextKorean()
	{
		return textKorean;
	}

	public override string getTextArabic()
	{
		return textArabic;
	}

	public override string getTextSpanish()
	{
		return textSpanish;
	}

	public override string getTextThai()
	{
		return textThai;
	}
	
	public override string getTextIndo()
	{
		return textIndo;
	}

	public override string getTextFrench()
	{
		return textFrench;
	}

	public override string getTextItalian()
	{
		return textItalian;
	}
	
	public override string getTextHindi()
	{
		return textHindi;
	}

	/// <summary>
	/// The size getters mirror the text getters: a plain field read, 0 if never assigned.
	/// </summary>
	public override int getTextPortugueseFontSize()
	{
		return textPortugueseFontSize;
	}

	public override int getTextJapaneseFontSize()
	{
		return textJapaneseFontSize;
	}

	public override int getTextItalianFontSize()
	{
		return textItalianFontSize;
	}

	public override int getTextSpanishFontSize()
	{
		return textSpanishFontSize;
	}

	public override int getTextEnglishFontSize()
	{
		return textEnglishFontSize;
	}

	public override int getTextRussianFontSize()
	{
		return textRussianFontSize;
	}

	public override int getTextGermanyFontSize()
	{
		return textGermanyFontSize;
	}

	public override int getTextKoreanFontSize()
	{
		return textKoreanFontSize;
	}

	public override int getTextArabicFontSize()
	{
		return textArabicFontSize;
	}

	public override int getTextFrenchFontSize()
	{
		return textFrenchFontSize;
	}

	public override int getTextThaiFontSize()
	{
		return textThaiFontSize;
	}
	
	public override int getTextIndoFontSize()
	{
		return textIndoFontSize;
	}

	public override int getTextHindiFontSize()
	{
		return textHindiFontSize;
	}
}
