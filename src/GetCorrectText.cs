using UnityEngine;

/// <summary>
/// Sets one TextMesh label from the translation table entry numOfFrase, using the current
/// language's font and, if enabled, its font size.
/// </summary>
public class GetCorrectText : MonoBehaviour
{
	public int numOfFrase;
	public int maxWidth;
	public bool breakOnlyAtSpace = true;
	public bool getFontSize = true;
	public bool ajustText = false;
	public TextMesh texto;
	public GameObject ColliderObject;
	
	public Font arialFont;
	public Font impactFont;
	public Font eraBoldFont;
	
	private string wantedText;

	// Use this for initialization
	void Start ()
	{
		// The font must be set before the text is wrapped, because the wrap measures rendered
		// width and that depends on the font.
		CorrectFontAccordingLanguage();
		
		if(getFontSize)
			texto.fontSize = MyDic.Instance().GetFont(numOfFrase);
		
		if(ajustText){
			AjustText(MyDic.Instance().GetText(numOfFrase));
		}
		else
			texto.text = MyDic.Instance().GetText(numOfFrase);
	}
	
	 /// <summary>
	 /// Each branch swaps both the font and the renderer material; changing only the font would
	 /// leave the mesh drawn with the old font's texture.
	 /// </summary>
	 private void CorrectFontAccordingLanguage(){
        texto.fontStyle = FontStyle.Normal;
		
		if (MyDic.Instance().language == "RUSSIAN") {
            texto.font = impactFont;
            GetComponent<MeshRenderer>().material = impactFont.material;
        } else if (MyDic.Instance().language == "JAPANESE" || MyDic.Instance().language == "ARABIC" 
						   || MyDic.Instance().language == "THAI" || MyDic.Instance().language == "HINDI") {
            texto.font = arialFont;
            GetComponent<MeshRenderer>().material = arialFont.material;
        } else if (MyDic.Instance().language == "PORTUGUESE" || MyDic.Instance().language == "INDONESIAN" || MyDic.Instance().language == "GERMAN"
						   || MyDic.Instance().language == "SPANISH" || MyDic.Instance().language == "FRENCH" || MyDic.Instance().language == "ITALIAN") {
            texto.font = eraBoldFont;
            GetComponent<MeshRenderer>().material = eraBoldFont.material;
        }
        else
        {
            texto.font = arialFont;
            GetComponent<MeshRenderer>().material = arialFont.material;
        }
	}
	
	
	/// <summary>
	/// Greedy wrap: appends one character at a time and starts a new line once the measured width
	/// exceeds maxWidth.
	/// </summary>
	void AjustText(string textinho){
		wantedText = textinho;
		
		texto.text = string.Empty;
	
		int i = 0;
		string fullText = string.Empty;
		while(i<wantedText.Length){
			texto.text += wantedText[i];
			int width = measureWidth();
			if(width>maxWidth){
				// Backs up to the line's last punctuation mark or space so words stay whole; a space
				// there is dropped, a punctuation mark ends the line. A line with neither stays whole.
				if(breakOnlyAtSpace && !isSpecialChar(wantedText[i])){
					int j = i;
					while(j > 0 && !isSpecialChar(wantedText[j])) j--;
					if(texto.text.Length-1-i+j > 0){
						texto.text = texto.text.Substring(0,texto.text.Length-i+j-(wantedText[j]==' ' ? 1 : 0)) ;
						i = j;
					}
				}
				
				// The cut point is counted back from the current line's end (i - j characters
				// past the break), since a line broken on a special character keeps it.
				fullText = fullText + texto.text + "\n";
				texto.text = string.Empty;
			}
			
			i++;
		}
		
		fullText += texto.text;
		texto.text = fullText;
	}
	
	bool isSpecialChar(char c){
		return c=='?' || c=='!' || c=='.' || c==',' || c==';' || c==':' || c==' ';
	}
	
	/// <summary>
	/// Width is read by adding a BoxCollider, which sizes itself to the current mesh bounds, then
	/// removed at once so none accumulate.
	/// </summary>
	int measureWidth(){
		BoxCollider b = gameObject.AddComponent<BoxCollider>();
		// Scaled by ten so maxWidth counts tenths of a unit; a 1.37 wide label measures 13.
		int width = Mathf.FloorToInt(b.size.x * 10f);
		DestroyImmediate(b);
		return width;
	}
}
