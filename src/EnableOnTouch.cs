/*
 * Touching activates target. With OnlyOnceActivation set, this component removes itself after the
 * first touch and target stays active.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;
using TouchScript.Layers;
using TouchScript.Gestures;

public class EnableOnTouch : Touchable
{
    public GameObject target;

    [SerializeField]
    private bool OnlyOnceActivation;

    public override void OnTouch()
    {
        target.SetActive(true);

        if (OnlyOnceActivation == true)
            Destroy(this);
    }
}
