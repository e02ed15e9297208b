/*
 * AtelierEnter subclass whose Start just calls the base Start and adds nothing.
 */
using UnityEngine;
using TouchScript.Gestures;

public class sinkAtelier : AtelierEnter
{
    public override void Start()
    {
        base.Start();
    }
}
