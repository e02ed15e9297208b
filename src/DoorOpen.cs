/*
 * A base door for touchable objects. Each touch starts an Open or Close coroutine that waits delay
 * seconds, toggles every ObjectToHide and flips IsOpen. LockDoor stays set during the transition,
 * so touches in the meantime are ignored.
 */
using UnityEngine;
using System.Collections;

public class DoorOpen : Touchable
{

    public bool IsOpen;
    protected bool LockDoor;

    public float delay;
    public GameObject[] ObjectToHide;

    private void Start()
    {
        LockDoor = false;
        if (!IsOpen)
        {
            // A door that starts closed runs Close once so its hidden objects match that state.
            StartCoroutine(Close());
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected virtual IEnumerator Open()
    {
        LockDoor = true;
        yield return new WaitForSeconds(delay);
        foreach (GameObject go in ObjectToHide)
        {
            // Destroyed or unset entries are skipped.
            if(go)
            go.SetActive(true);

        }
        IsOpen = true;
        LockDoor = false;
    }

    protected virtual IEnumerator Close()
    {
        LockDoor = true;
        yield return new WaitForSeconds(delay);
        foreach (GameObject go in ObjectToHide)
        {
            if (go)
            go.SetActive(false);
        }
        IsOpen = false;
        LockDoor = false;
    }

    public override void OnTouch()
    {
        if (!LockDoor)
        {
            if (IsOpen)
            {
                
                StartCoroutine(Close());
            }
            else
            {
                StartCoroutine(Open());
            }
        }
    }
}
