/*
 * Sets a target stack of three totems with facings, shows it through markers, and ends the level
 * when a matching stack touches this object. Start may shuffle the target before ShowMatch draws
 * it. OnTriggerStay2D checks a stack with checkTotem and, on a match, hands off to TotemRitual and
 * removes itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class TotemMatcherMaker : MonoBehaviour {
    public bool randomize;
    public enum Direction { Esquerda = -1, Direita = 1 };
    public enum Totems { Aguia, Tartaruga, Cobra };

    public Totems[] names;
    public Direction[] directions;
    public GameObject[] markers;
    public GameObject particle;
    public AudioClip clip;

    void OnValidate() {
        ShowMatch();
    }
    void Start() {
        if (randomize) {
	        var names = new Totems[] {Totems.Aguia, Totems.Cobra, Totems.Tartaruga};
	        var dirs = new Direction[] {Direction.Esquerda, Direction.Direita};
	
	        // Each pass picks a facing for slot i and swaps two random slots, which may be the
	        // same one, so names stays a permutation of the three totems.
	        for (int i=0; i<3; i++) {
	            directions[i] = dirs[UnityEngine.Random.Range(0,2)];
	            var rnd = UnityEngine.Random.Range(0,3);
	            var rnd1 = UnityEngine.Random.Range(0,3);
	            var tmp = names[rnd1];
	            names[rnd1] = names[rnd];
	            names[rnd] = tmp;
	        }
	        this.names = names;
	    }
        ShowMatch();
    }
    void OnTriggerStay2D(Collider2D collider) {
        if (collider.gameObject.layer == 9) {
            var controller = collider.GetComponent<Controller>();
            if (controller 
                && !controller.bottomTotem 
                && checkTotem(controller, 0)
               ) {
                GameManager.Singleton.freezeGlobalMovement = true;
                controller.gameObject.AddComponent<TotemRitual>();
                Instantiate(particle, transform.position, Quaternion.identity);
                gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
                Destroy(this);
            }
        }
    }
    /// <summary>
    /// Walks up the stack through topTotem. Slot idx must hold the named totem, and lossyScale.x
    /// cast to int must equal that slot's Direction of -1 or 1. Reaching idx 3 means all three
    /// matched.
    /// </summary>
    bool checkTotem(Controller controller, int idx) {
        if (idx==3) {
            return true;
        } 
        if (! controller) {
            return false;
        }
        if (controller.identifier == names[idx]) {
            if (! (directions[idx] - (int)controller.transform.lossyScale.x == 0)) {
                return false;
            }
            return checkTotem(controller.topTotem, idx+1);
        }
        return false;
    }

    void ShowMatch() {
        var cnt = -1;
        foreach (var name in names) {
            // Markers are indexed by totem enum value, and cnt runs -1, 0, 1, so the slots sit at
            // heights -1.5, 0 and 1.5.
            markers[(int)name].transform.localPosition = Vector3.up * cnt * 1.5f;
            markers[(int)name].transform.localScale = new Vector3((int)directions[cnt+1], 1, 1) / 2;
            cnt++;
        }
    }
}
