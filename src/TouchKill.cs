using UnityEngine;

public class TouchKill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D(Collision2D col){
		// Layer 9 must carry TotemStats, layer 12 an IndioAutoController; others are ignored.
		if (col.gameObject.layer == 9){
			col.gameObject.GetComponent<TotemStats>().Death();
		} else if (col.gameObject.layer == 12){
			col.gameObject.GetComponent<IndioAutoController>().death();
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

}
