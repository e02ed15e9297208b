/*
 * After each enable, deactivates or destroys its GameObject once delay seconds have passed. Two
 * physics steps after the enable, it can also move the object to DefaultInside or DefaultOutside
 * to match the name of its parent's layer.
 */
using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour
{
    [SerializeField]
    private float delay;
    [SerializeField]
    private bool isDestroy;

    [SerializeField]
    private bool updateLayerDelay = true;

    /// <summary>
    /// Layer indices are cached once and shared by all instances; -1 marks them as not yet looked
    /// up.
    /// </summary>
    static int defaultOutside = -1;
    static int defaultInside = -1;

    private void OnEnable()
    {
        if (defaultOutside == -1 || defaultInside == -1)
        {
            defaultInside = LayerMask.NameToLayer("DefaultInside");
            defaultOutside = LayerMask.NameToLayer("DefaultOutside");
        }

        if (updateLayerDelay)
        {
            StartCoroutine(updateLayerD());
        }
        StartCoroutine(MyDisable(delay));
    }

    IEnumerator updateLayerD()
    {
        // Waits two fixed steps before it reads the parent's layer.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        updateLayer();
    }

    void updateLayer()
    {
        if (transform.parent != null)
        {
            string _layer = LayerMask.LayerToName(transform.parent.gameObject.layer);
            // Outside is checked before Inside, so a parent layer whose name holds both words
            // gives DefaultOutside. With no parent, or with neither word, the layer stays as it
            // is.
            if (_layer.Contains("Outside"))
            {
                gameObject.layer = defaultOutside;
            }
            else if (_layer.Contains("Inside"))
            {
                gameObject.layer = defaultInside;
            }
        }
    }
    IEnumerator MyDisable(float pTimer)
    {
        yield return new WaitForSeconds(pTimer);
        // With isDestroy set, an object named FX_Watersplash is only deactivated and any other
        // object is destroyed; without isDestroy the object is deactivated.
        if (isDestroy)
        if ( this.gameObject.name == "FX_Watersplash" )
            this.gameObject.SetActive( false );
            else 
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }
}
