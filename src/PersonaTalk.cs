/*
 * Runs a level's intro: a character prefab chosen by LevelManager slides in, then a speech balloon
 * with localized, word-wrapped text appears. Releasing the balloon's exit button slides the
 * character away. When that exit tween completes, ActiveObjects enables the gameplay objects and
 * Points, starts the construction if needed, and switches the game to RUNNING. Wrapping measures
 * each growing line by briefly adding a BoxCollider to the TextMesh.
 */
using UnityEngine;
using System.Collections;

public class PersonaTalk : MonoBehaviour {

	public GameObject termometro;
	public GameObject ropeCreator;
	public GameObject duplicator;
	public GameObject nchances;
	public GameObject chances;
	public GameObject pontos;

	public Font arialFont;
	public Font impactFont;
	public Font eraBoldFont;

	private GameObject texticulo;
	private GameObject persona;
	private GameObject ballon;
	private GameObject btnExit;

	private TextMesh texto;
	/// <summary>
	/// Maximum line width in the units reported by the measuring BoxCollider.
	/// </summary>
	private float maxWidth = 100f;
	/// <summary>
	/// When true, an overflowing line is cut back to its last space or punctuation instead of
	/// breaking mid-word.
	/// </summary>
	public bool breakOnlyAtSpace = true;

	private static PersonaTalk instance = null;
	
	public static PersonaTalk Instance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {

		// Hidden during the intro; ActiveObjects re-enables it for line constructions.
		if(ropeCreator){
			ropeCreator.SetActive(false);
		}

		TouchManager.Instance().OnRelease += OnRelease;
		CreatePersona();

	}

	void OnDestroy(){
		TouchManager.Instance().OnRelease -= OnRelease;
	}

	private void CreatePersona(){
		
		// Prefab path is chars/ followed by the level's character name.
		persona = (GameObject)Instantiate(Resources.Load("chars/" + LevelManager.Instance().nome));
		persona.transform.position = new Vector3(persona.transform.position.x,persona.transform.position.y,persona.transform.position.z);


		ballon = (GameObject)Instantiate(Resources.Load("Balloon"));

		ballon.transform.position = new Vector3(0,ballon.transform.position.y,-52);
		ballon.renderer.enabled = false;

		btnExit = (GameObject)Instantiate(Resources.Load("BtnExit"));
		// Parented to the balloon, so destroying the balloon also removes the button.
		btnExit.transform.parent = ballon.transform;
		btnExit.transform.position = new Vector3(50,-102.5f,-55);
		btnExit.renderer.enabled = false;
		// The button stays hidden and unclickable until CreateBalloon runs.
		btnExit.collider.enabled = false;

		ItweenPersona();
	}

	private void ItweenPersona(){
		Hashtable hash = new Hashtable();
		hash["position"] = new Vector3(18,persona.transform.position.y,persona.transform.position.z);
		hash["islocal"] = true;
		hash["easetype"] = iTween.EaseType.easeInOutBounce;
		hash["time"] = 1.8f;
		iTween.MoveTo(persona,hash);

		// The balloon appears at 1.6 s, just before the 1.8 s slide-in ends.
		Invoke("CreateBalloon",1.6f);
	}

	void CreateBalloon(){

		string text = MyDic.Instance().GetText(LevelManager.Instance().fraseAtual);
		int fontSize = MyDic.Instance().GetFont(LevelManager.Instance().fraseAtual);

		ballon.renderer.enabled = true;
		btnExit.renderer.enabled = true;
		btnExit.collider.enabled = true;

		texticulo = (GameObject)Instantiate(Resources.Load("Texticulo"));
		texticulo.transform.parent = ballon.transform;
		texticulo.transform.localPosition = new Vector3(42,13,-1);

		texto = texticulo.GetComponent<TextMesh>();
		texto.fontSize = fontSize;

		// The font is set before CorrectText because wrapping measures the rendered width.
		CorrectFontAccordingLanguage(texto);
		CorrectText(text);
		ChangeAnimation();

	}

	//muda a fonte a depender do idioma atual.
	private void CorrectFontAccordingLanguage(TextMesh texto){

		texto.fontStyle = FontStyle.Normal;

		// Languages not listed keep the prefab's font. The material is swapped with the font so
		// the glyph texture matches.
		if(MyDic.Instance().language == "RUSSIAN"){
		
			texto.font = impactFont;
			texticulo.GetComponent<MeshRenderer>().material = impactFont.material;

		}else if(MyDic.Instance().language == "JAPANESE" || 
		         MyDic.Instance().language == "ARABIC" ||
		         MyDic.Instance().language == "THAI" || 
		         MyDic.Instance().language == "HINDI"){
			
			texto.font = arialFont;
			texticulo.GetComponent<MeshRenderer>().material = arialFont.material;
			
		}else if(MyDic.Instance().language == "PORTUGUESE" || 
		         MyDic.Instance().language == "INDONESIAN" || 
		         MyDic.Instance().language == "GERMAN" || 
		         MyDic.Instance().language == "SPANISH" || 
		         MyDic.Instance().language == "FRENCH" || 
		         MyDic.Instance().language == "ITALIAN"){
			
			texto.font = eraBoldFont;
			texticulo.GetComponent<MeshRenderer>().material = eraBoldFont.material;
			
		}

	}

	/// <summary>
	/// Builds the wrapped text one character at a time. After each append the current line is
	/// measured. Once it exceeds maxWidth, the line is closed with a newline, after being cut back
	/// to the last break character when breakOnlyAtSpace applies.
	/// </summary>
	private void CorrectText(string wText) {

		string text = wText;
		texto.text = string.Empty;
		int cursor = 0;
		string txt = string.Empty;
		for (; cursor < text.Length; cursor++) {

			texto.text += text [cursor];
			float textWidth = measureWidth();
			if (textWidth > maxWidth) {


				// If the overflowing character is itself a space or punctuation, the line is
				// closed as is, including that character.
				if (breakOnlyAtSpace && !isSpecialChar(text [cursor])) {
					int newCursor = cursor;
					while (newCursor > 0 && !isSpecialChar(text[newCursor])) {
						newCursor--;
					}
					// Proceeds only if the break character lies after the line's first character.
					// Example: the line "hi there" (length 8) overflows at cursor 7 and finds the
					// space at 2. It keeps "hi" and resets cursor to 2, so "there" restarts the
					// next line. A word with no earlier break splits where it overflows.
					if (texto.text.Length - 1 - cursor + newCursor > 0) {
						// A space at the break is dropped; a punctuation mark stays at the line's end.
						texto.text = texto.text.Substring (0, texto.text.Length - cursor + newCursor - (text[newCursor] == ' ' ? 1 : 0));
						cursor = newCursor;
					}
				}
				
				txt = txt + texto.text + "\n";
				texto.text = string.Empty;
			}
		}
		// Appends the unfinished last line; an empty input leaves the text empty.
		txt = txt + texto.text;
		texto.text = txt;
	}
	
	private bool isSpecialChar(char c)
	{
		return (c == '?' || c == ' ' || c == '.' || c == ',' || c == ';' || c == ':' || c == '!');
	}
	
	private float measureWidth() {
		// A newly added BoxCollider takes its size from the rendered bounds, so its x size is the
		// current line width. It is destroyed at once so each measurement starts fresh.
		BoxCollider b = texto.gameObject.AddComponent<BoxCollider> ();
		float width = b.size.x;
		DestroyImmediate (b);
		
		return width ;
	}


	void ChangeAnimation(){
		persona.GetComponent<PackedSprite>().defaultAnim = 1;
		persona.GetComponent<PackedSprite>().PlayAnim("Falando");
	}

	private void OnRelease( int fingerID, RaycastHit[] hits ) {

		// Only the first two hits are compared. If the first is farther in z they are swapped and
		// the loop repeats once more, leaving the nearer one first.
		bool realocate = false;

		do{
			realocate = false;

			int i = 0;
			if(hits.Length > 1){
				if(hits[i].collider.gameObject.transform.position.z > hits[i+1].collider.gameObject.transform.position.z){

					RaycastHit temp = hits[i];
					hits[i] = hits[i+1];
					hits[i+1] = temp;

					realocate = true;
					break;
				}
			}

		}while(realocate);

		for( int i = 0 ; i < hits.Length ; i++ ) {
			if ( hits[i].collider.gameObject == btnExit) {

				SoundManager.PlaySFX("Botao02");
				persona.GetComponent<PackedSprite>().defaultAnim = 0;
				persona.GetComponent<PackedSprite>().PlayAnim("Parado");
				// The delay removes the balloon, with its child exit button and text, 0.1 s later.
				Destroy(ballon, .1f);

				ItweenPersonaBack();

			}
		}
	}

	private void ItweenPersonaBack(){
		Hashtable hash = new Hashtable();
		hash["position"] = new Vector3(270,persona.transform.position.y,persona.transform.position.z);
		hash["islocal"] = true;
		hash["easetype"] = iTween.EaseType.easeOutBounce;
		hash["oncomplete"] = "ActiveObjects";
		hash["oncompletetarget"] = gameObject;
		
		hash["time"] = 1.8f;
		iTween.MoveTo(persona,hash);
	}

	public void ActiveObjects(){

		// Cancels any CreateBalloon still scheduled.
		CancelInvoke("CreateBalloon");
		if(LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE || LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL){
			ropeCreator.SetActive(true);
			termometro.SetActive(true);
		}
		duplicator.SetActive(true);
		duplicator.renderer.enabled = false;
		nchances.SetActive(true);
		chances.SetActive(true);
		pontos.SetActive(true);

		GetComponent<Points>().enabled = true;

		// GameRun removes the character 0.1 s later and sets RUNNING again.
		Invoke("GameRun",.1f);

		enabled = false;

		if(LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.CONSTRUCTION){
			ObjectsCreator.Instance().CreateConstruction();
		}

		LevelManager.Instance().ChangeGameState(GAME_STATE.RUNNING);
	}

	private void GameRun(){
		Destroy(persona);
		LevelManager.Instance().ChangeGameState(GAME_STATE.RUNNING);
	}
}
