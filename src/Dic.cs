/*
 * Looks up a translated string or a font size for an entry by its numeric id, using a per-type
 * data set and the current language. Both lookups load FactoryData<T> on first use, scan its items
 * for the first matching id, and then pick the per-language getter by switching on s_idioma.
 * s_idioma is static state shared by every lookup for every T. SetLanguage changes which getter
 * later calls read, and the default is English.
 */
using UnityEngine;
using TORVORO;

public class Dic
{
    /// <summary>
    /// This is one global setting, not one per type or per caller. Text fetched before a change
    /// keeps its old language until it is looked up again.
    /// </summary>
    public static LANGUAGE s_idioma = LANGUAGE.ENGLISH;
    public static void SetLanguage(LANGUAGE language)
    {
        // No data is reloaded here. Each entry holds every language, so switching only changes
        // which getter the next GetText or GetFont call reads.
        s_idioma = language;
    }

    /// <summary>
    /// Each of these twelve members has its own case in both switches. GERMANIC reads the
    /// getTextGermany getters.
    /// </summary>
    public enum LANGUAGE
    {
        PORTUGUESE,
        ENGLISH,
        RUSSIAN,
        JAPANESE,
        GERMANIC,
        ARABIC,
        SPANISH,
        THAI,
        INDO,
        FRENCH,
        ITALIAN,
        HINDI
    };

    /// <summary>
    /// The short overloads pass an empty path to FactoryData&lt;T&gt;.Init.
    /// </summary>
    public static string GetText<T>(int id) where T : Translatable, new()
    {
        return GetText<T>(id, string.Empty);
    }

    public static int GetFont<T>(int id) where T : Translatable, new()
    {
        return GetFont<T>(id, string.Empty);
    }
    public static string GetText<T>(int id, string factoryDataPath) where T : Translatable, new()
    {
        // The data is loaded only on the first lookup for T, so a later call cannot change
        // factoryDataPath.
        if (FactoryData<T>.GetInstance() == null)
            FactoryData<T>.Init(factoryDataPath);

        // The count is read once before the scan, so the loop runs over exactly that many items.
        int size = FactoryData<T>.GetInstance().GetItemCount();

        // This is a linear search by id, and the first matching entry is used.
        for (int i = 0; i < size; i++)
        {
            Translatable value = FactoryData<T>.GetInstance().GetItemAt(i);

            if (value.getID() == id)
            {
                string text = string.Empty;
                // The default branch is reached only for a value outside the enum, such as a cast
                // integer like (LANGUAGE)20, and it falls back to the English text.
                switch (s_idioma)
                {
                    case LANGUAGE.ENGLISH:
                        text = value.getTextEnglish();
                        break;
                    case LANGUAGE.PORTUGUESE:
                        text = value.getTextPortuguese();
                        break;
                    case LANGUAGE.GERMANIC:
                        text = value.getTextGermany();
                        break;
                    case LANGUAGE.JAPANESE:
                        text = value.getTextJapanese();
                        break;
                    case LANGUAGE.RUSSIAN:
                        text = value.getTextRussian();
                        break;
                    case LANGUAGE.ARABIC:
                        text = value.getTextArabic();
                        break;
                    case LANGUAGE.SPANISH:
                        text = value.getTextSpanish();
                        break;
                    case LANGUAGE.THAI:
                        text = value.getTextThai();
                        break;
                    case LANGUAGE.INDO:
                        text = value.getTextIndo();
                        break;
                    case LANGUAGE.FRENCH:
                        text = value.getTextFrench();
                        break;
                    case LANGUAGE.ITALIAN:
                        text = value.getTextItalian();
                        break;
                    case LANGUAGE.HINDI:
                        text = value.getTextHindi();
                        break;

                    default:
                        text = value.getTextEnglish();
                        break;
                }

                // The getter's value is returned as is, so a matched entry with an empty
                // translation comes back empty rather than as "undefined".
                return text;
            }
        }

        // An unknown id returns "undefined" instead of null.
        return "undefined";
    }

    /// <summary>
    /// This works like GetText. It loads the data with factoryDataPath only on the first call for
    /// T, scans for the first entry with a matching id, and reads the font size for s_idioma
    /// instead of the text.
    /// </summary>
    public static int GetFont<T>(int id, string factoryDataPath) where T : Translatable, new()
    {
        if (FactoryData<T>.GetInstance() == null)
            FactoryData<T>.Init(factoryDataPath);

        int size = FactoryData<T>.GetInstance().GetItemCount();

        for (int i = 0; i < size; i++)
        {
            Translatable value = FactoryData<T>.GetInstance().GetItemAt(i);

            if (value.getID() == id)
            {
                int fontSize = 0;
                // Like the text switch, a value outside the enum falls back to the English font
                // size.
                switch (s_idioma)
                {
                    case LANGUAGE.ENGLISH:
                        fontSize = value.getTextEnglishFontSize();
                        break;
                    case LANGUAGE.PORTUGUESE:
                        fontSize = value.getTextPortugueseFontSize();
                        break;
                    case LANGUAGE.GERMANIC:
                        fontSize = value.getTextGermanyFontSize();
                        break;
                    case LANGUAGE.JAPANESE:
                        fontSize = value.getTextJapaneseFontSize();
                        break;
                    case LANGUAGE.RUSSIAN:
                        fontSize = value.getTextRussianFontSize();
                        break;
                    case LANGUAGE.ARABIC:
                        fontSize = value.getTextArabicFontSize();
                        break;
                    case LANGUAGE.SPANISH:
                        fontSize = value.getTextSpanishFontSize();
                        break;
                    case LANGUAGE.THAI:
                        fontSize = value.getTextThaiFontSize();
                        break;
                    case LANGUAGE.INDO:
                        fontSize = value.getTextIndoFontSize();
                        break;
                    case LANGUAGE.FRENCH:
                        fontSize = value.getTextFrenchFontSize();
                        break;
                    case LANGUAGE.ITALIAN:
                        fontSize = value.getTextItalianFontSize();
                        break;
                    case LANGUAGE.HINDI:
                        fontSize = value.getTextHindiFontSize();
                        break;
                    default:
                        fontSize = value.getTextEnglishFontSize();
                        break;
                }

                // The stored size is returned unchanged. An entry whose size is 0 cannot be told
                // apart from an unknown id by the result alone.
                return fontSize;
            }
        }

        // An unknown id returns a font size of 0.
        return 0;
    }
}
