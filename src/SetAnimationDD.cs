/*
 * Fires an Animator trigger, Drag by default, on its own GameObject whenever OnEvent is called.
 * The Animator must be on the same object.
 */
using UnityEngine;

public class SetAnimationDD : MonoBehaviour {

    [SerializeField]
    string nameAnimationTrigger="Drag";

    public string NameAnimationTrigger
    {
        get
        {
            return nameAnimationTrigger;
        }
        set
        {
            nameAnimationTrigger = value;
        }
    }

    public void OnEvent()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger(nameAnimationTrigger);
    }
}
