using UnityEngine;

public class TrapActivator : MonoBehaviour {
	public GameObject stone;
	// Use this for initialization
	void Start () {
	}
	
	public void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.layer == 10){
			ActivateTrap();
		}
	}
	
	public void ActivateTrap(){
		// Making the stone non-kinematic lets physics, including gravity, drop it.
		stone.GetComponent<Rigidbody2D>().isKinematic = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
