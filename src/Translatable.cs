/// <summary>
/// Describes one translatable phrase: an int id, plus a text getter and a font-size getter for each
/// of thirteen languages. JoggleBlocksFactory implements it by returning its fields, and MyDic
/// names that subclass when it calls Dic. Every member is abstract, so a new language needs both a
/// text method and a size method added here and in each subclass.
/// </summary>
public abstract class Translatable
{
	/// <summary>
	/// Each subclass must supply its own id; JoggleBlocksFactory returns its public id field, which
	/// is 0 unless set.
	/// </summary>
	public abstract int getID();
	
	// Portuguese
	public abstract string getTextPortuguese();
	// English
	public abstract string getTextEnglish();
	// Germany
	public abstract string getTextGermany();
	// Russian
	public abstract string getTextRussian();
	// Japanese
	public abstract string getTextJapanese();
	// Korean
	public abstract string getTextKorean();
	// Arabic
	public abstract string getTextArabic();
	// Spanish
	public abstract string getTextSpanish();
	// Thai
	public abstract string getTextThai();
	// Indonesian
	public abstract string getTextIndo();
	// French
	public abstract string getTextFrench();
	// Italian
	public abstract string getTextItalian();
	//Hindi
	public abstract string getTextHindi();
	
	// Portuguese
	public abstract int getTextPortugueseFontSize();
	// Japanese
	public abstract int getTextJapaneseFontSize();
	// Italian
	public abstract int getTextItalianFontSize();
	// Spanish
	public abstract int getTextSpanishFontSize();
	// English
	public abstract int getTextEnglishFontSize();
	// Russian
	public abstract int getTextRussianFontSize();
	// Germany
	public abstract int getTextGermanyFontSize();
	// Korean
	public abstract int getTextKoreanFontSize();
	// Arabic
	public abstract int getTextArabicFontSize();
	// French
	public abstract int getTextFrenchFontSize();
	//Hindi
	public abstract int getTextHindiFontSize();
	// Thai
	public abstract int getTextThaiFontSize();
	// Indonesian
	public abstract int getTextIndoFontSize();
}
