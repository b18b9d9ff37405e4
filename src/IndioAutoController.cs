/*
 * Holds an Indio's type and damage values; death removes its whole object.
 */
using UnityEngine;

public class IndioAutoController : MonoBehaviour {
	public enum IndioType { Choc, Zarabatana };

	public IndioType myType;
	public int[] damage;

	public void death(){
		Destroy(gameObject);
	}
}
