/*
 * Zaps one totem: Attack picks a collider within radius on mask 512, damages its TotemStats and
 * starts a timer, then Update redraws a jittery, randomly coloured line to that target each frame
 * until cleanDelay passes and Clean drops it.
 */
using UnityEngine;

public class ChocBehavior : MonoBehaviour
{
    [SerializeField] private LineRenderer laser;
    [SerializeField] private Material mat;
    
    public GameObject target;
    public int radius = 15;
    public int maxLaserPoints = 5;
    public float cleanDelay;
    public float nextClean;

    public IndioAutoController myOwner;

    void Update()
    {
        if (!target) return;
               
        laser.SetColors(new Color(Random.Range(0, 1f), Random.Range(0, 1f), Random.Range(0, 1f)),
            new Color(Random.Range(0, 1f), Random.Range(0, 1f), Random.Range(0, 1f)));

        laser.SetPosition(0, transform.position);

        // Inner points sit at i / (maxLaserPoints - 1) along the line, each jittered up to one unit;
        // with 5 points they sit at 0.25, 0.5 and 0.75.
        for (int i = 1; i < maxLaserPoints - 1; i++)
        {
            laser.SetPosition(i, Vector3.Lerp(transform.position, target.transform.position, 
                (float)i / (maxLaserPoints - 1))+(Vector3)Random.insideUnitCircle);
        }

        laser.SetPosition(maxLaserPoints - 1, target.transform.position);

        if (Time.time > nextClean) Clean();
    }

    public void Attack()
    {
        Collider2D c = Physics2D.OverlapCircle(transform.position, radius, 512);
        if (c)
        {
            target = c.gameObject;

            // Each successful Attack pushes the clear time forward, so repeated hits keep the
            // laser drawn.
            nextClean = Time.time + cleanDelay;

            TotemStats ts = c.GetComponent<TotemStats>();

            if (ts)
            {
                // The owner's type indexes its damage array; with no owner a flat 5 is dealt.
                if (myOwner) ts.takeDmg(myOwner.damage[(int)myOwner.myType]);
                else ts.takeDmg(5);
            }
        }

    }

    public void Clean()
    {
        target = null;

        // Collapses every point to the origin; Update stops redrawing because target is now null.
        for (int i = 0; i < maxLaserPoints; i++) laser.SetPosition(i, Vector3.zero);

    }
}
