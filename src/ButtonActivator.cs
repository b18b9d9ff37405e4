/*
 * Toggles a platform's movement when an object on layer 10 collides with the button, playing a
 * click and swapping the button sprite.
 */
using UnityEngine;

public class ButtonActivator : MonoBehaviour
{
    public Sprite buttonAct, buttonDeact;
    public AudioSource src;
    public AudioClip buttonSound;

    public GameObject platform;

    private void OnCollisionEnter2D(Collision2D col)
    {
       if (col.gameObject.layer == 10)
        {
            platform.GetComponent<PlatMover>().activated = !platform.GetComponent<PlatMover>().activated;
            src.PlayOneShot(buttonSound);
            // Read after the toggle, so the sprite shows the platform's new state.
            if(platform.GetComponent<PlatMover>().activated == true)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = buttonAct;
            } else
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = buttonDeact;
            }
            
        }
                
    }
}
