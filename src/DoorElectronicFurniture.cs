/*
 * A touch-driven door that acts like an appliance when it closes with something stored in slot 0
 * of its Rangement. It plays an animation and a looping sound, waits delay seconds, then flips an
 * animator bool or fires a matching SetAnimationTouch. After that it swaps the stored object
 * through FoodTransformer and attaches an effect to the result. The collider is enabled exactly
 * when IsOpen is true, and the PressGesture is off for the whole closing cycle. Opening does not
 * use delay.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;

public class DoorElectronicFurniture : DoorOpen
{
    public AudioClip soundDuringAction;
    public string AnimationDuringAction;
    public bool hideObjectWhenDoorIsClosed;
    public AudioClip soundDuringAfterDelay;
    public GameObject FxToSet;
    public Rangement rangement;
    public GameObject AnimationsTarget;
    public string SwapBoolAfterAnimation;
    public bool doorOpenAfterDelay;
    public Collider2D pCollider;
    /// <summary>
    /// Taken from AnimationsTarget, which Start sets to this GameObject when it is left empty.
    /// </summary>
    Animator animator;
    Rangement pRangement;

    PressGesture pGesture;

    private AudioBank pbank;

    void Start()
    {
        if (AnimationsTarget == null)
            AnimationsTarget = gameObject;
        animator = AnimationsTarget.GetComponent<Animator>();
        if (!IsOpen)
        {
            if (hideObjectWhenDoorIsClosed)
                foreach (GameObject go in ObjectToHide)
                {
                    go.SetActive(false);
                }
            IsOpen = false;
        }
        pCollider.enabled = IsOpen;
        pGesture = GetComponent<PressGesture>();
        // Sound comes from an AudioBank on the parent, so this door expects a parent that carries
        // one.
        pbank = transform.parent.GetComponent<AudioBank>();

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each enable resets the door to closed without running Close, so no cycle starts.
        IsOpen = false;
        pCollider.enabled = IsOpen;
    }

    protected override IEnumerator Open()
    {
        LockDoor = true;

        // A zero wait still moves the rest of the opening to a later frame.
        yield return new WaitForSeconds(0);

        if (hideObjectWhenDoorIsClosed)
            foreach (GameObject go in ObjectToHide)
            {
                go.SetActive(true);
            }
        IsOpen = true;
        pCollider.enabled = IsOpen;
        LockDoor = false;
    }

    protected override IEnumerator Close()
    {
        LockDoor = true;
        IsOpen = false;
        pCollider.enabled = IsOpen;
        pGesture.enabled = false;
        // With slot 0 empty the door just closes: no sound, animation or transformation, and the
        // lock and gesture are restored at the end.
        if (rangement.GetObject(0) != null)
        {
            if (AnimationDuringAction != null && AnimationDuringAction != string.Empty)
            {
                animator.Play(AnimationDuringAction);
            }
            pbank.PlayAudioClipLooping(soundDuringAction);
            if (hideObjectWhenDoorIsClosed)
                foreach (GameObject go in ObjectToHide)
                {
                    go.SetActive(false);
                }

            yield return new WaitForSeconds(delay);
            if (SwapBoolAfterAnimation != null && SwapBoolAfterAnimation != string.Empty)
            {
                SetAnimationTouch pAnimTouch = GetComponent<SetAnimationTouch>();
                // If a SetAnimationTouch on this object uses the same parameter name, its OnTouch
                // is used instead of toggling the bool directly.
                if (pAnimTouch != null && pAnimTouch.NameAnimationTrigger == SwapBoolAfterAnimation)
                    pAnimTouch.OnTouch();
                else
                    animator.SetBool(SwapBoolAfterAnimation, !animator.GetBool(SwapBoolAfterAnimation));
            }
            
            pbank.StopAudioLoop();
            pbank.PlayAudioClip(soundDuringAfterDelay);

            // Slot 0 is read again after the wait, so the object processed is whatever is stored
            // at that moment.
            GameObject pObj = rangement.GetObject(0);

            if (pObj != null && FxToSet != null)
            {
                // MagicFoodTransformer destroys pObj and hands back its replacement through ref,
                // so the effect below is parented to the new object. It needs a FoodTransformer on
                // this GameObject and runs only when FxToSet is set.
                gameObject.GetComponent<FoodTransformer>().MagicFoodTransformer( ref pObj);

                GameObject pFx = Instantiate(FxToSet) as GameObject;
                pFx.transform.parent = pObj.transform;
                if (pObj.tag == "Player")
                {
                    // Player-tagged objects get the effect at their FX_Hit child. Other objects
                    // get it slightly in front, at local z -0.1.
                    pFx.transform.position = pObj.transform.FindChild("FX_Hit").transform.position;
                }
                else
                {
                    pFx.transform.localPosition = Vector3.forward * -0.1f;
                }
            }

            //On ouvre la porte au bout d'un moment
            if (doorOpenAfterDelay)
            {
                // The door reopens itself here, but ObjectToHide stays hidden.
                IsOpen = true;
                pCollider.enabled = IsOpen;

            }
        }
        LockDoor = false;
        pGesture.enabled = true;
    }

}
