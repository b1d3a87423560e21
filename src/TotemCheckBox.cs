/*
 * Names the ECharacters value its checkbox adds to the totem list.
 */
using UnityEngine;

public class TotemCheckBox : MonoBehaviour {

	public ECharacters totem;
}
