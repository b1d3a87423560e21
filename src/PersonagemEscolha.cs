/*
 * Tags a selectable object with the character it stands for; it holds data only.
 */
using UnityEngine;

public class PersonagemEscolha : MonoBehaviour {
	public ECharacters character;
}
