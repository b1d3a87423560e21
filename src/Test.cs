using UnityEngine;

/// <summary>
/// Stand-alone copy of the wrap logic that wraps the TextMesh's existing text.
/// </summary>
public class Test : MonoBehaviour
{
    public TextMesh text;
	
	private string wantedText;
	/// <summary>
	/// Compared against the unscaled collider width here, so units are whole world units, unlike
	/// GetCorrectText.
	/// </summary>
	public int maxWidth = 5;
	public bool breakOnlyAtSpace = true;
	
	// Use this for initialization
	void Start ()
	{
		wantedText = text.text;
		
		text.text = string.Empty;
	
		int i = 0;
		string fullText = string.Empty;
		while(i<wantedText.Length){
			text.text += wantedText[i];
			int width = measureWidth();
			if(width>maxWidth){
				if(breakOnlyAtSpace && !isSpecialChar(wantedText[i])){
					int j = i;
					while(j > 0 && !isSpecialChar(wantedText[j])) j--;
					// Counted back from the line's end; a space at the break is dropped, a
					// punctuation mark ends the line, and a line with neither stays whole.
					if(text.text.Length-1-i+j > 0){
						text.text = text.text.Substring(0,text.text.Length-i+j-(wantedText[j]==' ' ? 1 : 0)) ;
						i = j;
					}
				}
				
				fullText = fullText + text.text + "\n";
				text.text = string.Empty;
			}
			
			i++;
		}
		
		fullText += text.text;
		text.text = fullText;
		
		// Left and upper-left anchoring keeps the wrapped lines aligned to the same starting edge.
		text.alignment = TextAlignment.Left;
		text.anchor = TextAnchor.UpperLeft;
		}
	
	
	bool isSpecialChar(char c){
		return c=='?' || c==' ' || c=='.' || c==',' || c==';' || c==':' || c=='!';
	}
	
	int measureWidth(){
		BoxCollider b = gameObject.AddComponent<BoxCollider>();
		int width = Mathf.FloorToInt(b.size.x);
		DestroyImmediate(b);
		return width;
	}
}
