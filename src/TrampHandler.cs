using UnityEngine;

public class TrampHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.layer == 9){
		
			// A single upward impulse of 50, applied on contact with layer 9.
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,50),ForceMode2D.Impulse);

		} 
	}

	// Update is called once per frame
	void Update () {

	}

}
