/*
 * After delay seconds, switches on whichever of the target object, component and sprite are
 * assigned. The timer runs from Start, or from each enable when isOnEnable is set.
 */
using UnityEngine;
using System.Collections;

public class AutoEnable : MonoBehaviour
{

    public GameObject TargetToEnable;
    public SpriteRenderer sprite;
    public MonoBehaviour componenent;
    public float delay;
    public bool isOnEnable = false;

    public bool AdjustColor = true;

    void Start()
    {
        if (!isOnEnable)
        {
            StartCoroutine(MyAutoEnable());
        }
    }

    void OnEnable()
    {
        if (isOnEnable)
        {
            StartCoroutine(MyAutoEnable());
        }
        // On every enable with AdjustColor set, tints the material with GSeason's night light
        // colour at night and white otherwise.
        if (AdjustColor && renderer != null && renderer.material != null)
        {
            if (GSeason.Instance.IsNight)
                renderer.material.color = ( GSeason.Instance.LightOutsideByNight );
            else renderer.material.color = ( Color.white );
        }
    }

    IEnumerator MyAutoEnable()
    {
        yield return new WaitForSeconds(delay);
        if (TargetToEnable != null)
        {
            TargetToEnable.SetActive(true);
        }
        if (componenent != null)
            componenent.enabled = (true);
        if (sprite != null)
            sprite.enabled = (true);
    }

}
