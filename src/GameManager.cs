/*
 * Holds the global freeze flag; the last instance to awake becomes Singleton.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager Singleton;

	public bool freezeGlobalMovement;

	void Awake () {
		Singleton = this;
	}
}
