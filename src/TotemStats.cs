/*
 * Tracks a totem's life and energy, regenerating them each frame at rates chosen by the sibling
 * Controller's identifier. It mirrors both onto UI fill bars and reloads the current level once
 * life reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotemStats : MonoBehaviour, ITakeDamage {
	public Image hb;
	public Image eb;
	public AudioSource audioSrc;
	public AudioClip dead;

	private Controller control;

	public float life = 100;
	public float dmgFactor = 1;
	public float energy = 100;

	// Use this for initialization
	void Start () {
		control = gameObject.GetComponent<Controller>();
		audioSrc = gameObject.GetComponent<AudioSource>();
	}
	
	public void takeDmg(int dmg){
		Debug.Log(dmg);
		// Damage is scaled by dmgFactor and truncated to an int before subtracting, so 7 damage at
		// factor 1.5 removes 10.
		life -= (int)(dmg * dmgFactor); 
	}

	public void Death(){
		audioSrc.PlayOneShot(dead);
		Application.LoadLevel(Application.loadedLevel);
	}

	void setBars(){
		hb.fillAmount = life/100;
		eb.fillAmount = energy/100;
	}
	
	// Update is called once per frame
	void Update () {
		setBars();
		if (control.identifier == TotemMatcherMaker.Totems.Cobra){
			energy += 12 * Time.deltaTime;
		} else if (control.identifier == TotemMatcherMaker.Totems.Tartaruga){
			life += 1*Time.deltaTime;
			energy += 6 * Time.deltaTime;
		}else {
			energy += 4 * Time.deltaTime;
		}

		if (life <= 0){
			Death();
		}
	}
}
