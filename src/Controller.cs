/*
 * Links a totem to its neighbours in a stack and, on validation, fills a missing arrow helper from
 * its own object.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public TotemMatcherMaker.Totems identifier;

    public Controller topTotem;
    public Controller bottomTotem;

    public ArrowTotemHelper arrowTotemHelper;

    private void OnValidate()
    {
        if (!arrowTotemHelper) arrowTotemHelper = GetComponent<ArrowTotemHelper>();
    }
}
