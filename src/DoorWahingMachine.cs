/*
 * A door that works like a washing machine. Closing it with an object in slot 0 of its Rangement
 * locks touches, plays an animation and a looping sound on the parent's AudioSource, and spins
 * that object for three seconds. It then plays a second sound, attaches an effect to the object
 * and can reopen. The startRotation flag and pObj are the state shared between the Close coroutine
 * and Update, and the collider is enabled exactly when IsOpen is true.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;

public class DoorWahingMachine : DoorOpen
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
    Animator animator;
    Rangement pRangement;

    AudioSource pAudioSource;

    PressGesture pGesture;

    GameObject pObj;

    bool startRotation;
    /// <summary>
    /// Spin rate in degrees per second. Update scales it by Time.deltaTime, so at 60 fps each frame
    /// turns the object about 9.2 degrees around its own Z axis.
    /// </summary>
    float rotSpeed = 550;

    void Start()
    {
        if (AnimationsTarget == null)
            AnimationsTarget = gameObject;
        animator = AnimationsTarget.GetComponent<Animator>();
        // When the parent has no AudioSource, the cycle runs without sound.
        pAudioSource = transform.parent.GetComponent<AudioSource>();

        if (!IsOpen)
        {
            if (hideObjectWhenDoorIsClosed)
                foreach (GameObject go in ObjectToHide)
                {
                    go.SetActive(false);
                }
            IsOpen = false;
        }
        pGesture = GetComponent<PressGesture>();
        pCollider.enabled = IsOpen;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // A re-enabled machine always starts closed with its collider off, and a cycle cut short
        // by the disable no longer spins or locks it.
        IsOpen = false;
        pCollider.enabled = IsOpen;
        LockDoor = startRotation = false;
        // Close turns the gesture off, so it is switched back on here. The null check covers the
        // first enable, which runs before Start has fetched the gesture.
        if (pGesture != null) pGesture.enabled = true;
    }

    protected override IEnumerator Open()
    {
        LockDoor = true;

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
        // With slot 0 empty the door simply closes, with no spin or sound.
        if (rangement.GetObject(0) != null)
        {
            pObj = rangement.GetObject(0);
            startRotation = true;
            if (AnimationDuringAction != null && AnimationDuringAction != string.Empty)
            {
                animator.Play(AnimationDuringAction);
            }
            if (pAudioSource != null)
            {
                pAudioSource.clip = soundDuringAction;
                pAudioSource.loop = true;
                pAudioSource.Play();
            }
            if (hideObjectWhenDoorIsClosed)
                foreach (GameObject go in ObjectToHide)
                {
                    go.SetActive(false);
                }

            // The spin lasts a fixed three seconds rather than the inherited delay.
            yield return new WaitForSeconds(3);
            startRotation = false;

            if (pAudioSource != null)
            {
                pAudioSource.clip = soundDuringAfterDelay;
                pAudioSource.loop = false;
                pAudioSource.Play();
            }
            if (pObj != null && FxToSet != null)
            {
                GameObject pFx = Instantiate(FxToSet) as GameObject;
                // The effect follows the spun object. It is placed at FX_Hit for Player-tagged
                // objects and at local z -0.1 for others.
                pFx.transform.parent = pObj.transform;
                if (pObj.tag == "Player")
                {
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
                IsOpen = true;
                animator.SetTrigger("Close");
                pCollider.enabled = IsOpen;
            }
        }
        LockDoor = false;
        pGesture.enabled = true;
    }

    void Update()
    {
        //Rotation de la machine à laver
        if (startRotation && pObj != null)
        {
            pObj.transform.Rotate(0, 0, rotSpeed * Time.deltaTime, Space.Self);
        }
    }

}
