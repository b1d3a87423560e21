/*
 * A singleton kept across scene loads. It stores the system language as an upper-case name and
 * maps that name to a Dic language. It then passes text and font-size requests by id on to Dic
 * with the JoggleBlocksFactory type. GetCorrectText compares the same language string to choose a
 * font.
 */
using UnityEngine;

public class MyDic : MonoBehaviour
{
	public string language;
	
	private string dataFactoryPath = "JoggleBlocksFactory";
	
	private static MyDic instance = null;
    public static MyDic Instance()
    {
        return instance;
    }
	
	
	void Awake()
	{
		// Upper-cases the SystemLanguage name, so Portuguese becomes PORTUGUESE, the form that the
		// Start chain and GetCorrectText compare against.
		language = Application.systemLanguage.ToString().ToUpper();
		
		DontDestroyOnLoad(gameObject);
		
		// Until Awake runs, Instance() returns null. A later MyDic overwrites this reference.
		instance = this;
	}
	
	void Start(){
		// Any name not listed, such as KOREAN, ends in the final else and selects ENGLISH.
		if(language == "RUSSIAN")
			Dic.SetLanguage(Dic.LANGUAGE.RUSSIAN);
		else if(language == "PORTUGUESE")
			Dic.SetLanguage(Dic.LANGUAGE.PORTUGUESE);
		else if(language == "JAPANESE")
			Dic.SetLanguage(Dic.LANGUAGE.JAPANESE);
		else if(language == "GERMAN")
			Dic.SetLanguage(Dic.LANGUAGE.GERMANIC);
		else if(language == "SPANISH")
			Dic.SetLanguage(Dic.LANGUAGE.SPANISH);
		else if(language == "ARABIC")
			Dic.SetLanguage(Dic.LANGUAGE.ARABIC);
		else if(language == "THAI")
			Dic.SetLanguage(Dic.LANGUAGE.THAI);
		else if(language == "INDONESIAN")
			Dic.SetLanguage(Dic.LANGUAGE.INDO);
		else if(language == "FRENCH")
			Dic.SetLanguage(Dic.LANGUAGE.FRENCH);
		else if(language == "ITALIAN")
			Dic.SetLanguage(Dic.LANGUAGE.ITALIAN);
		else if(language == "HINDI")
			Dic.SetLanguage(Dic.LANGUAGE.HINDI);
		else
			Dic.SetLanguage(Dic.LANGUAGE.ENGLISH);
	}
	
	public string GetText(int id){
		// The path string is the fixed JoggleBlocksFactory value set in this class.
		return Dic.GetText<JoggleBlocksFactory>(id, dataFactoryPath);
	}
	
	public int GetFont(int id){
		return Dic.GetFont<JoggleBlocksFactory>(id, dataFactoryPath);
	}
}
