/*
 * Plays a named Animator state either on pObjTarget or on the first child. Each target needs an
 * Animator, and pObjTarget must be set first.
 */
using UnityEngine;

public class PlayAnimFromAnim : MonoBehaviour
{
    public GameObject pObjTarget;

    public void SetAnimTarget(GameObject target)
    {
        pObjTarget = target;
    }

    public void PlayAnim(string an)
    {
        pObjTarget.GetComponent<Animator>().Play(an);
    }

    public void PlayAnimInFirstChild(string an)
    {
        transform.GetChild(0).GetComponent<Animator>().Play(an);
    }
}
