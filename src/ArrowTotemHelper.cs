/*
 * Each physics step, finds colliders within two units on mask 512 and shows the arrow on every one
 * that has no top totem and isn't already linked to this totem above or below.
 */
using UnityEngine;

public class ArrowTotemHelper : MonoBehaviour
{
    public GameObject arrow;

    public Controller myController;

    private void OnValidate()
    {
        if (!arrow)
        {
            Transform arrowTransform = transform.Find("Arrow");

            if (arrowTransform) arrow = arrowTransform.gameObject;
        }
        
        if (!myController) myController = GetComponent<Controller>();
    }

    private void FixedUpdate()
    {
        Collider2D[] cs = Physics2D.OverlapCircleAll(transform.position, 2, 512);

        bool isThereCandidate = false;

        foreach (Collider2D c in cs)
        {
            if (c.gameObject == gameObject) continue;

            Controller cc = c.GetComponent<Controller>();

            if (cc.topTotem) continue;

            if (myController.bottomTotem == cc) continue;

            if (myController.topTotem == cc) continue;

            cc.arrowTotemHelper.arrow.SetActive(true);

            isThereCandidate = true;
        }

        // Arrows are switched on by whichever totem scans them, but a totem only hides its own
        // arrow here.
        if (!isThereCandidate)
        {
            arrow.SetActive(false);
        }
    }
}
