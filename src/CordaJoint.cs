/*
 * Exposes the children CordaJoint1 and CordaJoint14, found by name on every read.
 */
using UnityEngine;

public class CordaJoint : MonoBehaviour {

	public Transform prendedorCima{
		get{
			return transform.Find ("CordaJoint1");
		}
	}
	
	public Transform prendedorBaixo{
		get{
			return transform.Find ("CordaJoint14");
		}
	}
}
