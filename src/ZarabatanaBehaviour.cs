using UnityEngine;

public class ZarabatanaBehaviour : MonoBehaviour {
	public GameObject projectile;
	public Transform tip;


	public void Attack(){
		GameObject _projectile = (GameObject)Instantiate(projectile, tip.position, transform.rotation);
		Rigidbody2D _projectileRb = _projectile.GetComponent<Rigidbody2D>();
		// Darts travel at 50 units per second toward the blowgun's local left.
		_projectileRb.velocity = transform.right * -50;

	}


}
