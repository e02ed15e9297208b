/*
 * On touch, calls the method named Function on Target's components through SendMessage.
 */
using UnityEngine;

public class CallBackOnTouch : Touchable
{

    public GameObject Target;
    public string Function;


    public override void OnTouch()
    {
        Target.SendMessage(Function);
    }

}
