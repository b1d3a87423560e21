/*
 * Drives the stage carousel from TouchManager events: OnTouch records start and grab offset,
 * OnHold drags it, OnRelease snaps or steps by the travel. A tap on next looks up the centred
 * stage and, if unlocked, stores its character as InfinityLevelManager.stage and loads
 * SurvivorSelecaoAltar, where AltarBackStage shows the matching backdrop; a tap on back loads
 * MenuSecond.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwipeStage : MonoBehaviour {

	private Vector3 offSet;
	private Vector3 cameraPos;
	
	private Vector3 initTouchPosition;
	private Vector3 atualTouchPosition;
	private Vector3 finalTouchPosition;
	public GameObject[] stages;
	public GameObject[] blocked;
	public float[] posStage;
	float[] starQuantDesbloquear;
	bool[] stageBloqueado;
	private float velToque;
	/// <summary>
	/// Summed hold seconds under which a short swipe steps one slot.
	/// </summary>
	private float velToqueMax = 10f;
	/// <summary>
	/// Under half of distanciaDoToque a release is a tap; from it to maxDistanciaDoToque a step; at
	/// maxDistanciaDoToque or more a snap to a visible stage.
	/// </summary>
	private float distanciaDoToque = 0.3f;
	private float maxDistanciaDoToque = 2f;

	public GameObject setaEsq;
	public GameObject setaDir;

	private bool setaClicada;

	public GameObject backButton;
	public GameObject nextButton;

	/// <summary>
	/// Enum values in stage order; stage j maps to characters[j].
	/// </summary>
	List<ECharacters> characters;

	void Awake(){
		starQuantDesbloquear = GameConfig.starQuantDesbloquear;
		characters = new List<ECharacters>();
		characters.Add(ECharacters.STAR);
		characters.Add(ECharacters.MOON);
		characters.Add(ECharacters.HEART);
		characters.Add(ECharacters.SUN);
		characters.Add(ECharacters.ARROW);
	}
	
	private void Start () {
		VerificaPersonagemBloqueado();
		TouchManager.Instance().OnTouch += OnTouch;
		TouchManager.Instance().OnHold += OnHold;
        TouchManager.Instance().OnRelease += OnRelease;
	}

	private void VerificaPersonagemBloqueado(){
		
		stageBloqueado = new bool[stages.Length];
		
		// Runs over the config array, so blocked and stageBloqueado need at least as many entries
		// as GameConfig.starQuantDesbloquear.
		for(int i = 0; i < starQuantDesbloquear.Length; i++)
		{
			if(starQuantDesbloquear[i] <= Save.Instance().GetTotalNumStars()){
				stageBloqueado[i] = false;
				blocked[i].SetActive(false);
			}else{
				stageBloqueado[i] = true;
				blocked[i].SetActive(true);
			}
        }
	}
	
	/// <summary>
	/// Jumps with time 0 to the neighbouring slot, but only when the carousel x equals a slot
	/// exactly.
	/// </summary>
	private void NextPersonagem(bool esq){
		for(int i = 0; i < stages.Length; i++){
			if(posStage[i] == this.transform.position.x)
			{
				
				if(esq){
					SwipePersonagens(posStage[i-1],0);
				}
				else{
					SwipePersonagens(posStage[i+1],0);
				}
			}
		}
	}
	
	private void SwipePersonagens(float posX){
		
		SwipePersonagens(posX, 0.5f);
		
	}
	
	/// <summary>
	/// Arrows are hidden for the glide; iTween calls VoltaSeta when it ends.
	/// </summary>
	private void SwipePersonagens(float posX, float time){
		
		setaDir.SetActive(false);
		setaEsq.SetActive(false);
		
		Hashtable args = new Hashtable();
		args["x"] = posX;
		args["time"] = time;
		args["oncomplete"] = "VoltaSeta";
		args["oncompletetarget"] = this.gameObject;
		
		iTween.MoveTo(this.gameObject, args);
	}
	
	/// <summary>
	/// First slot: right arrow only; last slot: left only; otherwise both.
	/// </summary>
	void VoltaSeta(){
		if(posStage[0] == this.gameObject.transform.position.x){
			setaEsq.SetActive(false);
			setaDir.SetActive(true);
		}
		
		else if(posStage[posStage.Length - 1] == this.gameObject.transform.position.x){
			setaEsq.SetActive(true);
			setaDir.SetActive(false);
		}
		
		else{
			 setaEsq.SetActive(true);
			setaDir.SetActive(true);
		}
	}
	
	void OnRelease(int fingerID, RaycastHit[] hits)
	{
		if(ChartControl.CheckInterstitial())
			return;
		
		// Compares only hits[0] and hits[1], swapping them if the first is farther in z; break
		// ends the loop after that one swap.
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
		
		finalTouchPosition = atualTouchPosition;
		// Positive when the finger moved left. Example: touch at 2.0, last hold at 1.5 gives 0.5,
		// a step to the next stage.
		float difX = initTouchPosition.x - finalTouchPosition.x;
		
		if(!PauseManager.Instance().isPaused){
			// Back and next only react to a tap: under 0.15 units of travel, not started on an
			// arrow.
			if(difX > -(distanciaDoToque/2) && difX < (distanciaDoToque/2) && !setaClicada){
				for(int i = 0; i < hits.Length; i++){
					if(hits[i].collider.gameObject == backButton) {
						SoundManager.PlaySFX("Botao02");
						Loading.LoadScene("MenuSecond");
					}
					if(hits[i].collider.gameObject == nextButton) {						
						for(int j = 0; j < stages.Length;j++) {
							// Stage j is centred when the carousel x is minus its local x;
							// example: local x 8 centres at -8. Equality is exact, so next only
							// works at rest on a slot.
							if(gameObject.transform.position.x == -stages[j].transform.localPosition.x) {
								if(!stageBloqueado[j]){
									SoundManager.PlaySFX("Botao01");
									InfinityLevelManager.stage = characters[j];
									Loading.LoadScene("SurvivorSelecaoAltar");
								}
								// Stops at the centred stage whether or not it loaded, so a locked
								// stage does nothing.
								break;
							}
						}
					}
				}
			}
		
			for(int i = 0; i < stages.Length; i++) {
				
				Vector3 viewportPos = Camera.main.WorldToViewportPoint(stages[i].transform.position);
				
				// No break, so every stage on screen (viewport x between -0.1 and 1.1) issues its
				// own MoveTo.
				if(viewportPos.x < 1.1f && viewportPos.x > -0.1f && Mathf.Abs(difX) >= maxDistanciaDoToque){
					SwipePersonagens(posStage[i]);
				}
				
				// Breaks at the first on-screen stage, treating it as the current slot; travel
				// under 0.3 either way resnaps to it.
				if((velToque < velToqueMax) 
				   && Mathf.Abs(difX) < maxDistanciaDoToque 
				   && viewportPos.x < 1.1f && viewportPos.x > -0.1f){
					//Direita
					if(difX >= distanciaDoToque){
						if(i+1 <= posStage.Length - 1)
						{
							SwipePersonagens(posStage[i+1]);
							break;
						}
					}
					//Esquerda
					else if(difX <= -distanciaDoToque){
						if(i-1 >= 0)
						{
							SwipePersonagens(posStage[i-1]);
							break;
						}
					}
					
					else if(difX > -distanciaDoToque && difX < distanciaDoToque){
						SwipePersonagens(posStage[i]);
					}
				}
			}
			
			velToque = 0;
			
			for (int i = 0; i < hits.Length; i++)
			{
				// Arrow sounds play in OnTouch; here only the jump happens.
				if (hits[i].collider.gameObject == setaDir)
				{
					NextPersonagem(false);
				}
				else if (hits[i].collider.gameObject == setaEsq)
				{
					NextPersonagem(true);
				}
			}       
			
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
			
			// offSet keeps the grabbed point under the finger. Example: carousel at -8, touch at x
			// 1 gives offSet -9; finger at 0 gives -9 before clamping.
			float posX = Mathf.Clamp(offSet.x + atualTouchPosition.x, posStage[posStage.Length - 1], 0);
			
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
			// Stops a running glide so the drag starts from where the carousel is.
			iTween.Stop(this.gameObject);
			initTouchPosition = Camera.main.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
			// A gesture with no hold frame (or an arrow tap) ends where it began, not where the
			// last gesture did.
			atualTouchPosition = initTouchPosition;
			offSet = gameObject.transform.position - initTouchPosition;
			
			for(int i = 0; i < hits.Length; i++) {			
				if(hits[i].collider.gameObject == setaDir) {
					SoundManager.PlaySFX("Botao03");
					setaClicada = true;
				}
				else if(hits[i].collider.gameObject == setaEsq) {
					SoundManager.PlaySFX("Botao03");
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
