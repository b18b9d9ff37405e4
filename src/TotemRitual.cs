/*
 * Pauses at the end of a level: 1.5 s after starting it removes itself, unfreezes movement and
 * loads the next level, or level 0 after level 4.
 */
using UnityEngine;

public class TotemRitual : MonoBehaviour {
    void Start () {
        Destroy(this, 1.5f);
    }
    void OnDestroy () {
        GameManager.Singleton.freezeGlobalMovement = false;
        if (Application.loadedLevel < 4) {
            Application.LoadLevel(Application.loadedLevel+1);
            
        } else {
            Application.LoadLevel(0);
        }

    }
    
}
