/*
 * Builds the level-select column for the chosen character and lets the player scroll it by
 * dragging, flicking or tapping the arrows. Start creates one block per level, stacks them upward
 * and stores each block's y in posChar; moving this object to -posChar[i] brings block i into
 * place. OnTouch records the grab, OnHold drags the column, and OnRelease opens what was tapped or
 * snaps to a block. canSwipe stays false during each move until VoltaSeta runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwipeLevel : MonoBehaviour
{
	#region Touch
	/// <summary>
	/// velToqueMax is a hold-time limit in seconds, compared with velToque, which OnHold adds up. A
	/// release only steps to a neighbouring block if the hold was shorter than this limit.
	/// </summary>
	private float velToqueMax = 10f;
	/// <summary>
	/// These are world-unit distances along y. A release within half of distanciaDoToque from its
	/// start counts as a tap; at least distanciaDoToque steps one block; at least
	/// maxDistanciaDoToque snaps straight to a visible block.
	/// </summary>
	private float distanciaDoToque = 0.3f;
	private float maxDistanciaDoToque = 4;
	/// <summary>
	/// The column position minus the touch point at grab time; adding the current touch point keeps
	/// the grabbed spot under the finger.
	/// </summary>
	private Vector3 offSet;
	private Vector3 cameraPos;
	private Vector3 initTouchPosition;
	private Vector3 atualTouchPosition;
	private Vector3 finalTouchPosition;
	#endregion
	
	/// <summary>
	/// Todos os levels do character
	/// </summary>
	public List<Fase> charLevels;
	/// <summary>
	/// Os objetos instanciados dos niveis
	/// </summary>
	public List<GameObject> levels;
	
	public float[] posChar;
	
	public float distObjectsLevel;
	
	/// <summary>
	/// A seta para cima
	/// </summary>
	public GameObject setaCima;
	/// <summary>
	/// A seta para baixo
	/// </summary>
	public GameObject setaBaixo;
	
	public GameObject backButton;
	
	private bool canSwipe = true;
	private bool setaClicada;
	/// <summary>
	/// Os que estão bloqueados
	/// </summary>
	private bool[] levelBloqueado;
	/// <summary>
	/// Kept parallel to levels and charLevels: index i in each of them refers to the same level.
	/// </summary>
	private List<Blocos> blocosFase;
	
	private float velToque;
	
	private static SwipeLevel instance;
	
	public static SwipeLevel Instance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Qual o atual level 
	/// </summary>
	public static int atualLevel;
	public static ECharacters charEscolhido;
	
	public static bool ingame = false;
	
	void Start()
	{
		
		charEscolhido = SelectLevelControler.characterEscolhido;
		
		PegaLevelsPersonagem();
		
		VerificaLevelBloqueado();
		
		TouchManager.Instance().OnTouch += OnTouch;
		TouchManager.Instance().OnHold += OnHold;
		TouchManager.Instance().OnRelease += OnRelease;
		
		Invoke("PosicionaLevelAtual",0.1f);
	}
	
	void PosicionaLevelAtual()
	{
		// On return from a game, the column restores atualLevel only when it is below 8;
		// otherwise, and whenever the player did not come from a game, it starts at block 0. A
		// time of 0 makes the move immediate.
		if(ingame)
		{
			if(atualLevel<8)
			{
				SwipeLevels(-posChar[atualLevel], 0);
			}
			else
			{
				atualLevel = 0;
				SwipeLevels(-posChar[atualLevel], 0);
			}
		}
		else
		{
			atualLevel = 0;
			SwipeLevels(-posChar[atualLevel], 0);
		}
	}
	
	void PegaLevelsPersonagem()
	{
		int fraseCount = 0;
		
		charLevels = Fase.GetFases(charEscolhido);
		levels = new List<GameObject>();
		blocosFase = new List<Blocos>();
		
		float posY = 0;
		
		posChar = new float[charLevels.Count];
		
		// fraseCount starts at this character's phrase offset, 8 per character, and rises by one
		// for each block. For example, HASKEN's first block gets 16, its second 17, and TOTO's
		// blocks start at 0.
		if(charEscolhido == ECharacters.ZATHAR || charEscolhido == ECharacters.ZATHAR) fraseCount = 8;
		else if(charEscolhido == ECharacters.HASKEN || charEscolhido == ECharacters.HASKEN) fraseCount = 8+8;
		else if(charEscolhido == ECharacters.SGT || charEscolhido == ECharacters.SGT) fraseCount = 8+8+8;
		else if(charEscolhido == ECharacters.TTX || charEscolhido == ECharacters.TTX) fraseCount = 8+8+8+8;
		
		for(int i=0; i<charLevels.Count; i++)
		{
			GameObject g = (GameObject)Instantiate(Resources.Load("SelectLevel/char_"+(int)charEscolhido+"/bloco"));
			Blocos b = g.GetComponent<Blocos>();
			
			blocosFase.Add(b);
			
			
			b.fraseOfFase = fraseCount;
			fraseCount++;
			
			// The first block sits at y = 0, and each later block goes above the previous one by
			// that block's rendered height plus distObjectsLevel. With 2-unit blocks and a gap of
			// 0.5, the blocks sit at 0, 2.5 and 5.
			if(levels.Count == 0)
			{
				
				g.transform.position = new Vector3(0.42f, 0, g.transform.position.z);
			}
			else
			{
				posY += (levels[i-1].renderer.bounds.size.y + distObjectsLevel);
				
				g.transform.position = new Vector3(0.42f, posY, g.transform.position.z);
			}
			
			g.transform.parent = gameObject.transform;
			
			// tipo is reduced by one to give the animation index.
			b.imgFase.PlayAnim(charLevels[i].tipo-1);
			
			b.stars.PlayAnim(Save.Instance().GetNumStars(charEscolhido,charLevels[i].level));
			
			b.pontos.Text = Save.Instance().GetPontos(charEscolhido,charLevels[i].level).ToString();
			b.numFase.Text = charLevels[i].level.ToString();
			
			bool vento = (charLevels[i].vento == 0 ? false : true);
			bool bomba = (charLevels[i].bomba == 0 ? false : true);
			
			b.iconeBomba.gameObject.SetActive(false);
			b.iconeVento.gameObject.SetActive(false);
			
			// A bomb level shows the bomb icon, plus the wind icon if it also has wind. A
			// wind-only level reuses the bomb icon, switched to animation 1.
			if(bomba)
			{
				b.iconeBomba.gameObject.SetActive(bomba);
				b.iconeVento.gameObject.SetActive(vento);
			}
			else if (vento)
			{
				b.iconeBomba.gameObject.SetActive(vento);
				b.iconeBomba.PlayAnim(1);
			}
			
			levels.Add(g);
			
			posChar[i] = g.transform.position.y;
		}
	}
	
	void VerificaLevelBloqueado()
	{
		levelBloqueado = new bool[levels.Count];
		
		for(int i=0; i<levelBloqueado.Length; i++)
		{
			Blocos b = levels[i].GetComponent<Blocos>();
			
			// A level is open if its number is at most one past the last completed level. For
			// example, with level 3 completed, levels 1 to 4 are open and the rest show the
			// padlock.
			if(charLevels[i].level <= Save.Instance().GetCompleteLevel(charEscolhido)+1)
			{
				levelBloqueado[i] = false;
				b.cadeado.gameObject.SetActive(levelBloqueado[i]);
			}
			else
			{
				levelBloqueado[i] = true;
				b.cadeado.gameObject.SetActive(levelBloqueado[i]);
			}
		}
	}
	
	/// <summary>
	/// Finds the block the column rests on by exact equality with -y, then moves one entry forward
	/// (baixo false) or back (baixo true). VoltaSeta hides whichever arrow would step past either
	/// end of the list.
	/// </summary>
	void NextLevel(bool baixo)
	{
		for(int i=0; i<levels.Count; i++)
		{
			if(posChar[i] == -transform.position.y && !baixo)
			{
				SwipeLevels(-posChar[i+1],0);
			}
			else if(posChar[i] == -transform.position.y && baixo)
			{
				SwipeLevels(-posChar[i-1],0);
			}
		}
	}
	
	void SwipeLevels(float posY)
	{
		SwipeLevels(posY,0.5f);
	}
	
	/// <summary>
	/// Disables swiping and hides both arrows until the iTween move ends and calls VoltaSeta on
	/// this object.
	/// </summary>
	void SwipeLevels(float posY, float time)
	{
		canSwipe = false;
		setaCima.SetActive(false);
		setaBaixo.SetActive(false);
		
		Hashtable h = new Hashtable();
		h["y"] = posY;
		h["time"] = time;
		h["oncomplete"] = "VoltaSeta";
		h["oncompletetarget"] = gameObject;
		
		iTween.MoveTo(gameObject,h);
	}
	
	void VoltaSeta()
	{
		canSwipe = true;
		
		// At the first block (y = 0) only setaCima shows; at or past the last block only setaBaixo
		// shows; in between, both show.
		if(posChar[0] == gameObject.transform.position.y)
		{
			setaBaixo.SetActive(false);
			setaCima.SetActive(true);
		}
		else if(-posChar[posChar.Length-1] >= gameObject.transform.position.y)
		{
			setaBaixo.SetActive(true);
			setaCima.SetActive(false);
		}
		else
		{
			setaBaixo.SetActive(true);
			setaCima.SetActive(true);
		}
	}
	
	void OnRelease(int fingerID, RaycastHit[] hits)
	{
		// While ChartControl reports an interstitial, the release is ignored completely.
		if(ChartControl.CheckInterstitial()) return;
		
		bool changed = false;
		do {
			changed = false;
			int i = 0;
			// Puts the lower-z hit of the first two hits first; the break ends the loop after at
			// most one swap.
			if (hits.Length > 1) {
				if (hits[i].collider.gameObject.transform.position.z > hits[i + 1].collider.gameObject.transform.position.z) {
					RaycastHit aux = hits[i];
					hits[i] = hits[i + 1];
					hits[i + 1] = aux;
					changed = true;
					break;
				}
			}
		} while (changed);
		
		finalTouchPosition = atualTouchPosition;
	
		// deltaTouch is positive when the finger ended lower than where it started.
		float deltaTouch = initTouchPosition.y - finalTouchPosition.y;
		
		if(PauseManager.Instance().isPaused) return;
		
		// A tap is movement under 0.15 units, with no arrow pressed and no move running. Tapping
		// the back button returns to character selection; tapping an unlocked block starts that
		// level with the block's phrase index.
		if(deltaTouch > -distanciaDoToque/2 && deltaTouch < distanciaDoToque/2 && !setaClicada && canSwipe)
		{
			for(int i=0; i<hits.Length; i++)
			{
				if(hits[i].collider.gameObject == backButton)
				{
					ingame = false;
					NewConfirmationMenu.nTo = 1;
					SoundManager.PlaySFX("Botao02");
					Loading.LoadScene ("SelecaoPersonagem");
				}
				
				for(int j=0; j<levels.Count; j++)
				{
					if(hits[i].collider.gameObject == levels[j].gameObject && !levelBloqueado[j])
					{
						ingame = true;
						NewConfirmationMenu.nTo = 3;
						SoundManager.PlaySFX("Botao01");
						ResetStaticsValues.Resets();
						LevelManager.Instance().Init(charEscolhido,charLevels[j].level,blocosFase[j].fraseOfFase);
						
						Loading.LoadScene("InGame");
					}
				}
			}
		}
		
		// Only blocks whose viewport y lies between -0.1 and 1.1 take part. A long drag snaps to
		// such a block. A short, quick release steps to its neighbour, or settles back on it; for
		// example, a deltaTouch of 0.5 with block 2 visible moves to posChar[3]. Several visible
		// blocks can each trigger a move.
		if(!setaClicada)
		{
			for(int i=0; i<levels.Count; i++)
			{
				Vector3 posCameraRelative = Camera.main.WorldToViewportPoint(levels[i].transform.position);
				
				if((posCameraRelative.y<1.1f && posCameraRelative.y > -0.1f))
				{
					if(Mathf.Abs(deltaTouch) >= maxDistanciaDoToque)
					{
						SwipeLevels(-posChar[i]);
					}
				}
				
				if(velToque <velToqueMax && Mathf.Abs(deltaTouch) < maxDistanciaDoToque && (posCameraRelative.y<1.1f && posCameraRelative.y > -0.1f))
				{
					if(deltaTouch >= distanciaDoToque)
					{
						if(i+1 <= (posChar.Length-1))
						{
							SwipeLevels(-posChar[i+1]);
						}
					}
					else if(deltaTouch <= -distanciaDoToque)
					{
						if(i-1 >= 0)
						{
							SwipeLevels(-posChar[i-1]);
						}
					}
					else if(deltaTouch >= -distanciaDoToque && deltaTouch< distanciaDoToque)
					{
						SwipeLevels(-posChar[i]);
					}
				}
			}
		}
		
		// Resets the hold time for the next gesture.
		velToque = 0;
		
		//clicou nas setas?
		for(int i=0; i<hits.Length; i++)
		{
			if(hits[i].collider.gameObject == setaCima && setaCima.activeSelf)
			{	
				SoundManager.PlaySFX("Botao03");
				NextLevel(false);
			}
			else if(hits[i].collider.gameObject == setaBaixo && setaBaixo.activeSelf)
			{
				SoundManager.PlaySFX("Botao03");
				NextLevel(true);
			}
		}
		
		setaClicada = false;
	}
	
	void OnHold(int fingerID, RaycastHit[] hits)
	{
		if(ChartControl.CheckInterstitial()) return;
		
		bool changed = false;
		do {
			changed = false;
			int i = 0;
			if (hits.Length > 1) {
				// Same first-two reordering as in OnRelease.
				if (hits[i].collider.gameObject.transform.position.z > hits[i + 1].collider.gameObject.transform.position.z) {
					RaycastHit aux = hits[i];
					hits[i] = hits[i + 1];
					hits[i + 1] = aux;
					changed = true;
					break;
				}
			}
		} while (changed);
		
		if(PauseManager.Instance().isPaused) return;
		
		if(!setaClicada && canSwipe)
		{
			atualTouchPosition = Camera.main.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
			
			// Adds up the hold time that OnRelease compares with velToqueMax.
			velToque += Time.deltaTime;
			
			// Keeps the column's y between -69.39 and 0, so the drag cannot go below the first
			// block.
			float posY = Mathf.Clamp((offSet.y + atualTouchPosition.y), -69.39f, 0f);
			
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, posY, gameObject.transform.position.z);
		}
	}
	
	void OnTouch(int fingerID, RaycastHit[] hits)
	{
		if(ChartControl.CheckInterstitial()) return;
		
		bool changed = false;
		do {
			changed = false;
			int i = 0;
			if (hits.Length > 1) {
				if (hits[i].collider.gameObject.transform.position.z > hits[i + 1].collider.gameObject.transform.position.z) {
					RaycastHit aux = hits[i];
					hits[i] = hits[i + 1];
					hits[i + 1] = aux;
					changed = true;
					break;
				}
			}
		} while (changed);
		
		if(PauseManager.Instance().isPaused) return;
		
		initTouchPosition = Camera.main.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
		// A gesture with no hold frame (or an arrow tap) ends where it began, not where the
		// last gesture did.
		atualTouchPosition = initTouchPosition;
		offSet = gameObject.transform.position - initTouchPosition;
		
		// Tweens are only stopped when no SwipeLevels move is running, so a snap in progress
		// finishes and still calls VoltaSeta.
		if(canSwipe)
			iTween.Stop(gameObject);
		
		// Touching either arrow marks the gesture as an arrow tap, which stops OnHold from
		// dragging and skips the tap and snap logic in OnRelease.
		for(int i=0; i<hits.Length; i++)
		{
			if(hits[i].collider.gameObject == setaCima)
			{
				setaClicada = true;
			}
			else if(hits[i].collider.gameObject == setaBaixo)
			{
				setaClicada = true;
			}
		}		
	}
	
	void OnDestroy()
	{
		// Unsubscribes so that TouchManager no longer calls into this destroyed column.
		TouchManager.Instance().OnTouch -= OnTouch;
		TouchManager.Instance().OnHold -= OnHold;
		TouchManager.Instance().OnRelease -= OnRelease;
	}
}
