/*
 * On each enable, cross-fades target's Animator into the state animationName over a very short
 * 0.01 transition. When target or its Animator is missing, it logs a warning instead.
 */
using UnityEngine;

public class SetDefaultAnimation : MonoBehaviour
{

    public string animationName;
    public GameObject target;

    void OnEnable()
    {
        if (target == null)
        {
            Debug.LogWarning("Target isn't define");
            return;
        }
        
        if (target.GetComponent<Animator>() != null)
        {
            target.GetComponent<Animator>().CrossFade(animationName,0.01f);
        }
        else
        {
            Debug.LogWarning("No Animator component in "+target.name);
        }
    }
}
