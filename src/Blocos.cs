using UnityEngine;

/// <summary>
/// References for one level tile in the select list; fraseOfFase is a running index across all
/// characters.
/// </summary>
public class Blocos : MonoBehaviour {
	public PackedSprite imgFase; //tipo do level
	public PackedSprite stars; //estrelas do level
	public PackedSprite iconeBomba; //icone para bomba ou vento
	public PackedSprite iconeVento;
	public SpriteText pontos; //pontos do level
	public SpriteText numFase; //number do level
	
	public PackedSprite cadeado; //cadeado do level
	
	public int fraseOfFase;
}
