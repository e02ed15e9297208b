/*
 * On every enable, restarts the Animator's current state on layer 0 at a random normalized time
 * between 0.1 and 1, so copies do not animate in step.
 */
using UnityEngine;

public class RandomStartAnim : MonoBehaviour
{
    void OnEnable()
    {
        Launch();
    }

    public void Launch()
    {
        Animator anim = GetComponent<Animator>();
        if (anim)
        {
            anim.Play(anim.GetCurrentAnimatorStateInfo(0).nameHash, -1, Random.Range(0.1f, 1.0f));
        }
    }
}
