/*
 * While activated and not frozen, Update moves the object by velocity times the frame's time.
 */
using UnityEngine;

public class PlatMover : MonoBehaviour {
	public bool activated;
	public Vector3 velocity;

	void Update () {
		if (activated && !GameManager.Singleton.freezeGlobalMovement) {
			transform.position += velocity * Time.deltaTime;
		}
	}
}
