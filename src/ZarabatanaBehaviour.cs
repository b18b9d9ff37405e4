/*
 * Spawns the projectile at the tip and launches it along this object's negative right axis.
 */
using UnityEngine;

public class ZarabatanaBehaviour : MonoBehaviour {
	public GameObject projectile;
	public Transform tip;


	public void Attack(){
		GameObject _projectile = Instantiate(projectile, tip.position, transform.rotation);
		_projectile.GetComponent<Rigidbody2D>().velocity = transform.right * -50;

	}


}
