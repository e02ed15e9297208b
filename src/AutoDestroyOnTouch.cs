/*
 * Destroys its GameObject delayDestroy seconds after it is touched; each touch starts its own
 * timer.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyOnTouch : Touchable
{
    public float delayDestroy = 0.2f;

    public override void OnTouch()
    {
        StartCoroutine(Death());
    }


    protected IEnumerator Death()
    {
        yield return new WaitForSeconds(delayDestroy);
        Destroy(gameObject );

    }
}
