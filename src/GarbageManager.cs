/*
 * A Rangement that takes objects tagged Jetable. Each one is destroyed, counted and answered with
 * a sound, an "Obj" animator trigger and a StartSquash message. Every nbObjectsRequiereToTrigger
 * objects advance currentState by one. Once currentState reaches nbState, further objects are
 * refused until ResetState is called.
 */
using UnityEngine;

public class GarbageManager : Rangement
{
    int nbObjects = 0;
    public int nbObjectsRequiereToTrigger = 3;

    int currentState = 0;
    public int nbState = 5;

    Animator pAnim;

    PlayAudioTouch pAudioTouch;

	void Start () 
    {
        pAnim = GetComponent<Animator>();
	}
	
	
    public override bool TriggerBack(GameObject coll, bool isParentColl)
    {
        if (!isParentColl)
        {
            // A child collider is replaced by its parent object before the tag check.
            coll = coll.transform.parent.gameObject;
        }

        if (coll.tag.Contains("Jetable") && currentState < nbState)
        {
            Destroy(coll);
            nbObjects++;
            if (nbObjects >= nbObjectsRequiereToTrigger)
            {
                nbObjects = 0;
                currentState++;
            }
            if (pAudioTouch == null)
            {
                pAudioTouch = GetComponent<PlayAudioTouch>();
            }
            pAudioTouch.OnTouch();
            pAnim.SetTrigger("Obj");

            //Declenchement du squash stretch
            SendMessage("StartSquash");
            return true;

        }
        return false;
    }

    public void ResetState()
    {
        nbObjects = 0;
        currentState = 0;
    }
}
