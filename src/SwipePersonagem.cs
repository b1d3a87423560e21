/*
 * Drives a horizontal character carousel from TouchManager events: OnTouch records the start point
 * and grab offset, OnHold drags the carousel under the finger, and OnRelease measures the travel.
 * A tap on an unlocked character loads SelecaoLevel with it, a short quick swipe steps one slot, a
 * long swipe snaps to a visible slot, and arrow taps jump one slot at once. Each move is an iTween
 * glide whose completion calls VoltaSeta to show the arrows again.
 */
using UnityEngine;
using System.Collections;

public class SwipePersonagem : MonoBehaviour {

	private Vector3 offSet;
	private Vector3 cameraPos;

	private Vector3 initTouchPosition;
	private Vector3 atualTouchPosition;
	private Vector3 finalTouchPosition;
	/// <summary>
	/// True where the star requirement is above the player's total; indexed like characters,
	/// blocked and quantForUnlock.
	/// </summary>
	private bool[] charBloqueado;
	/// <summary>
	/// Sum of Time.deltaTime over the gesture's hold events; a step swipe only happens while it
	/// stays below velToqueMax.
	/// </summary>
	private float velToque;
	private float velToqueMax = 50f;
	/// <summary>
	/// World-unit travel thresholds: under half of distanciaDoToque is a tap, from distanciaDoToque
	/// up to maxDistanciaDoToque a one-slot step, from maxDistanciaDoToque on a snap.
	/// </summary>
	private float distanciaDoToque = 0.3f;
	private float maxDistanciaDoToque = 2f;

	private float[] starQuatDesbloquear;

	public GameObject setaEsq;
	public GameObject setaDir;
	public GameObject backButton;
	public GameObject[] characters;
	public GameObject[] blocked;
	/// <summary>
	/// Carousel x that centres each character; OnHold clamps between the last entry and 0, so the
	/// entries must fall from 0 to the last.
	/// </summary>
	public float[] posChar;

	/// <summary>
	/// Set when a touch starts on an arrow; it blocks dragging and the tap test until the release
	/// clears it.
	/// </summary>
	private bool setaClicada;

	public SpriteText[] quantForUnlock;
	
	private void Awake(){
		starQuatDesbloquear = GameConfig.starQuantDesbloquear;
	}

	private void Start () {
		SwipeLevel.ingame = false;
		VerificaPersonagemBloqueado();
		TouchManager.Instance().OnHold += OnHold;
        TouchManager.Instance().OnTouch += OnTouch;
        TouchManager.Instance().OnRelease += OnRelease;
	}

	private void VerificaPersonagemBloqueado(){

		charBloqueado = new bool[characters.Length];

		for(int i = 0; i < charBloqueado.Length; i++)
		{
			// Example: with 7 stars and a requirement of 10, the character is locked and its label
			// reads 7/10.
			if(starQuatDesbloquear[i] <= Save.Instance().GetTotalNumStars()){
				charBloqueado[i] = false;
				blocked[i].SetActive(false);
			}else{
				charBloqueado[i] = true;
                quantForUnlock[i].Text = Save.Instance().GetTotalNumStars().ToString() + "/" + starQuatDesbloquear[i].ToString();
				blocked[i].SetActive(true);
			}
        }
	}

	/// <summary>
	/// Acts only if the carousel x equals a slot exactly, so a jump needs the carousel at rest on a
	/// slot; time 0 moves at once.
	/// </summary>
	private void NextPersonagem(bool esq){
		for(int i = 0; i < characters.Length; i++){
			if(posChar[i] == this.transform.position.x)
			{

				if(esq){
					SwipePersonagens(posChar[i-1],0);
				}
				else{
					SwipePersonagens(posChar[i+1],0);
				}
			}
		}
	}

	private void SwipePersonagens(float posX){
		
		SwipePersonagens(posX, 0.5f);
		
	}

	/// <summary>
	/// Both arrows hide during the glide; iTween calls VoltaSeta on this object when it completes.
	/// </summary>
	private void SwipePersonagens(float posX, float time){
		
		setaEsq.SetActive(false);
		setaDir.SetActive(false);
		
		Hashtable args = new Hashtable();
		args["x"] = posX;
		args["time"] = time;
		args["oncomplete"] = "VoltaSeta";
		args["oncompletetarget"] = this.gameObject;
		
		iTween.MoveTo(this.gameObject, args);
	}

	/// <summary>
	/// First slot shows only the right arrow, last slot only the left, anywhere else both.
	/// </summary>
	void VoltaSeta(){
		if(posChar[0] == this.gameObject.transform.position.x){
			setaEsq.SetActive(false);
			setaDir.SetActive(true);
		}
		
		else if(posChar[posChar.Length - 1] == this.gameObject.transform.position.x){
			setaEsq.SetActive(true);
			setaDir.SetActive(false);
		}
		
		else{
			 setaEsq.SetActive(true);
			setaDir.SetActive(true);
		}
	}

	private void Load(ECharacters personagem){
		
		SoundManager.PlaySFX("Botao01");
		
		SelectLevelControler.characterEscolhido = personagem;
		
		Loading.LoadScene("SelecaoLevel");
	}

	void OnRelease(int fingerID, RaycastHit[] hits)
	{
		if(ChartControl.CheckInterstitial())
			return;

		// Only hits[0] and hits[1] are compared: if the first has the larger z they swap, and
		// break leaves the loop, so at most one swap is made.
		bool swap = false;
		
		do
		{
			swap = false;
			
			int i = 0;
			
			if(hits.Length > 1)
			{
				if(hits[i].collider.gameObject.transform.position.z > hits[i+1].collider.gameObject.transform.position.z){
					RaycastHit temp = hits[i];
					hits[i] = hits[i+1];
					hits[i+1] = temp;
					swap = true;
					break;
				}
			}
			
		} while(swap);
		
		// atualTouchPosition starts at the touch and follows the finger in OnHold, so difX
		// measures from the last held position.
		finalTouchPosition = atualTouchPosition;
		// Positive when the finger moved left. Example: touch at x 1.0, last hold at 0.4 gives
		// 0.6, a step to the next slot.
		float difX = initTouchPosition.x - finalTouchPosition.x;

		//Play Personagem
		if(!PauseManager.Instance().isPaused){
			if(difX > -(distanciaDoToque/2) && difX < (distanciaDoToque/2) && !setaClicada){
				// Any character hit sets NewConfirmationMenu.nTo to 2, but only an unlocked one
				// loads.
				for(int i = 0; i < hits.Length; i++){
					for(int j = 0; j < characters.Length; j++) {
						if(hits[i].collider.gameObject == characters[j].gameObject) {
							PersonagemEscolha persona = characters[j].gameObject.GetComponent<PersonagemEscolha>();
							NewConfirmationMenu.nTo = 2;
							if(!charBloqueado[j])
								Load(persona.character);
						}
					}
				}
			}
		
			for(int i = 0; i < characters.Length; i++) {
				
				Vector3 viewportPos = Camera.main.WorldToViewportPoint(characters[i].transform.position);
				
				// A character is on screen when its viewport x lies between -0.1 and 1.1; there is
				// no break, so MoveTo is issued for every one on screen.
				if(viewportPos.x < 1.1f && viewportPos.x > -0.1f && Mathf.Abs(difX) >= maxDistanciaDoToque){
					SwipePersonagens(posChar[i]);
				}
				
				// This branch breaks at the first on-screen character, taking it as the current
				// slot; travel under 0.3 either way resnaps to that slot.
				if((velToque < velToqueMax) 
					   && Mathf.Abs(difX) < maxDistanciaDoToque 
					&& viewportPos.x < 1.1f && viewportPos.x > -0.1f){
					//Direita
					if(difX >= distanciaDoToque){
						if(i+1 <= posChar.Length - 1)
						{
							SwipePersonagens(posChar[i+1]);
							break;
						}
					}
					//Esquerda
					else if(difX <= -distanciaDoToque){
						if(i-1 >= 0)
						{
							SwipePersonagens(posChar[i-1]);
							break;
						}
					}

					else if(difX > -distanciaDoToque && difX < distanciaDoToque){
						SwipePersonagens(posChar[i]);
					}
				}
			}
			
			velToque = 0;

	        for (int i = 0; i < hits.Length; i++)
	        {
				if(hits[i].collider.gameObject == backButton) 
				{
					SoundManager.PlaySFX("Botao02");
					NewConfirmationMenu.nTo = 0;
	                Loading.LoadScene("MenuSecond");
				}
	            if (hits[i].collider.gameObject == setaDir)
	            {
					SoundManager.PlaySFX("Botao03");
	                NextPersonagem(false);
	            }
	            else if (hits[i].collider.gameObject == setaEsq)
	            {
	                SoundManager.PlaySFX("Botao03");
	                NextPersonagem(true);
	            }
	            
	        }       

			// Cleared only when not paused; a release during pause leaves it set.
			setaClicada = false;
		}
    }

    void OnHold(int fingerID, RaycastHit[] hits)
	{   
		if(ChartControl.CheckInterstitial())
			return;

		bool swap = false;
		
		do
		{
			swap = false;
			
			int i = 0;
			
			if(hits.Length > 1)
			{
				if(hits[i].collider.gameObject.transform.position.z > hits[i+1].collider.gameObject.transform.position.z){
					RaycastHit temp = hits[i];
					hits[i] = hits[i+1];
					hits[i+1] = temp;
					swap = true;
					break;
				}
			}
			
		} while(swap);

        if (!PauseManager.Instance().isPaused && !setaClicada)
        {
			atualTouchPosition = Camera.main.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
			
			velToque += Time.deltaTime;
           
            // offSet keeps the grabbed point under the finger. Example: carousel at -4, touch at x
            // 1 gives offSet -5; finger at 0 gives -5 before clamping.
            float posX = Mathf.Clamp(offSet.x + atualTouchPosition.x, posChar[posChar.Length - 1], 0);
            
            gameObject.transform.position = new Vector3(posX, gameObject.transform.position.y, gameObject.transform.position.z);
        }
    }
    
	void OnTouch(int fingerID, RaycastHit[] hits)
	{
		if(ChartControl.CheckInterstitial())
			return;

		bool swap = false;
		
		do
		{
			swap = false;
			
			int i = 0;
			
			if(hits.Length > 1)
			{
				if(hits[i].collider.gameObject.transform.position.z > hits[i+1].collider.gameObject.transform.position.z){
					RaycastHit temp = hits[i];
					hits[i] = hits[i+1];
					hits[i+1] = temp;
					swap = true;
					break;
				}
			}
			
		} while(swap);

        if (!PauseManager.Instance().isPaused)
        {
            // Stops a running glide so the drag starts from the carousel's current x.
            iTween.Stop(this.gameObject);
            initTouchPosition = Camera.main.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
			// A gesture with no hold frame (or an arrow tap) ends where it began, not where the
			// last gesture did.
			atualTouchPosition = initTouchPosition;
			offSet = gameObject.transform.position - initTouchPosition;
			
			for(int i = 0; i < hits.Length; i++) {			
				if(hits[i].collider.gameObject == setaDir) {
					setaClicada = true;
				}
				else if(hits[i].collider.gameObject == setaEsq) {
					setaClicada = true;
				}
			}

        }
    }

    void OnDestroy()
    {
        TouchManager.Instance().OnTouch -= OnTouch;
        TouchManager.Instance().OnHold -= OnHold;
        TouchManager.Instance().OnRelease -= OnRelease;
    }
}
