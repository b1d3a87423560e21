/*
 * Fills a high-score panel when the scene starts. The two labels get localized strings from MyDic
 * (ids 43 and 44), and the two numbers come from the saved best score and best height. Before
 * that, the label fonts are swapped to suit the current language.
 */
using UnityEngine;

public class HightScoreText : MonoBehaviour
{
	public Font arialFont;
	public Font impactFont;
	public Font eraBoldFont;
	
	
	public SpriteText hightScore;
	public SpriteText hightBlocks;
	public TextMesh hightScoreText;
	public TextMesh hightBlocksText;
	
	void Start() 
	{
		CorrectFontAccordingLanguage();
		
		hightBlocksText.text = MyDic.Instance().GetText(44);
		hightScoreText.text = MyDic.Instance().GetText(43);
		
		hightScore.Text = Save.Instance().LoadHighScore().ToString();
		hightBlocks.Text = Save.Instance().LoadHighHeight().ToString();
	}
	
	/// <summary>
	/// Sets both the TextMesh font and its renderer material, because a TextMesh draws its glyphs
	/// through that material. Languages not named below keep the fonts set in the scene, with only
	/// the style reset to Normal.
	/// </summary>
	private void CorrectFontAccordingLanguage()
	{
		hightScoreText.fontStyle = FontStyle.Normal;
		hightBlocksText.fontStyle = FontStyle.Normal;
		
		if(MyDic.Instance().language == "RUSSIAN")
		{
			hightScoreText.font = impactFont;
			hightBlocksText.font = impactFont;
			
			hightScoreText.GetComponent<MeshRenderer>().material = impactFont.material;
			hightBlocksText.GetComponent<MeshRenderer>().material = impactFont.material;
		}
		
		else if(MyDic.Instance().language == "JAPANESE" || MyDic.Instance().language == "ARABIC" || MyDic.Instance().language == "THAI" || MyDic.Instance().language == "HINDI")
		{
			hightScoreText.font = arialFont;
			hightBlocksText.font = arialFont;
			
			hightScoreText.GetComponent<MeshRenderer>().material = arialFont.material;
			hightBlocksText.GetComponent<MeshRenderer>().material = arialFont.material;
			
		}
		else if(MyDic.Instance().language == "PORTUGUESE" || MyDic.Instance().language == "INDONESIAN" || MyDic.Instance().language == "GERMAN" || MyDic.Instance().language == "SPANISH" || MyDic.Instance().language == "FRENCH" || MyDic.Instance().language == "ITALIAN")
		{
			hightScoreText.font = eraBoldFont;
			hightBlocksText.font = eraBoldFont;
			
			hightScoreText.GetComponent<MeshRenderer>().material = eraBoldFont.material;
			hightBlocksText.GetComponent<MeshRenderer>().material = eraBoldFont.material;
		}
	}
}
