/*
 * Drives an Animator on touch. Awake caches the Animator of animationTarget, or of this object
 * when none is set. Each OnTouch flips isOpen and then either fires the trigger or sets a bool
 * parameter of the same name to the new isOpen.
 */
using TouchScript.Gestures;
using UnityEngine;

public class SetAnimationTouch : Touchable
{

    [SerializeField]
    private string nameAnimationTrigger="Click";

    Animator pAnim;

    [SerializeField]
    private GameObject animationTarget;

    private bool isOpen;

    /// <summary>
    /// When true, the trigger fires on every touch. When false, the parameter is treated as a bool
    /// that follows isOpen.
    /// </summary>
    public bool isTrigger = true;

    public string NameAnimationTrigger
    {
        get { return (nameAnimationTrigger); }
        set { nameAnimationTrigger = value; }
    }

    public GameObject AnimationTarget
    {
        get { return animationTarget; }
        set { animationTarget = value; }
    }

    public bool IsOpen
    {
        get
        {
            return (isOpen);
        }
    }

    public override void OnTouch()
    {
        // Flipped in trigger mode too, so IsOpen alternates with each touch either way.
        isOpen = !isOpen;
        if (isTrigger)
        {
            pAnim.SetTrigger(nameAnimationTrigger);
        }
        else
        {
            pAnim.SetBool(nameAnimationTrigger,isOpen);
        }
    }

    void Awake()
    {
        if (animationTarget == null)
            animationTarget = this.gameObject;
        pAnim = animationTarget.GetComponent<Animator>();
    }

    void OnEnable()
    {
        base.OnEnable();
        // Taken in Awake, so a touch from OuverturePorte's first OnEnable finds it. It reapplies the
        // bool, because the Animator loses parameter state when disabled.
        if (pAnim != null)
        {
            if (!isTrigger)
            {
                pAnim.SetBool(nameAnimationTrigger, isOpen);
            }
        }
    }
}
