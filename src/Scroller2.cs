/*
 * Pan events above a dead zone become calls to ChangeCameraPosX, which adds to pendingOffset. Each
 * frame, Update moves the main camera by part of that offset, shifts BackGroundMovement the
 * opposite way, asks BlockManager to refresh, and keeps ScrollerCollider on the camera's x.
 * OnEnable registers this instance in MiniGameData and clears the backlog. BackGroundMovement is
 * used without a null check, so it must sit on the same object; BlockManager is optional.
 */
using System;

using UnityEngine;

/// <summary>
/// Flick scroller: pan deltas feed a pending offset that Update spends gradually, under a
/// speed cap.
/// </summary>
[RequireComponent(typeof(TouchScript.Gestures.PanGesture))]
public class Scroller2 : MonoBehaviour
{
    public GameObject ScrollerCollider;
    protected BlockManager blocManager;
    protected BackGroundMovement bgMove;
    [Tooltip("Vitesse maximum que peut avoir la caméra")]
    public float vMAX = 12.0f;
    [Tooltip("Décroissance de l'intertie (0.05 par défaut)")]
    public float damping = 0.05f;
    [Tooltip("Taille de la dead zone avant de commencer le flick (0.1 par défaut)")]
    public float deadZoneSize = 0.1f;

    protected Vector3 previousCameraPosition = Vector3.zero;

	// Use this for initialization
	private void Start ()
	{
        blocManager = GetComponent<BlockManager>();
        bgMove = GetComponent<BackGroundMovement>();  
	}

    private void OnEnable()
    {
        GetComponent<TouchScript.Gestures.PanGesture>().StateChanged += flickedHandler;
        MiniGameData.Instance.pScroller = this;
        pendingOffset = 0;
    }
	
    private void OnDisable()
    {
        GetComponent<TouchScript.Gestures.PanGesture>().StateChanged -= flickedHandler;
    }

    public void flickedHandler(object sender, System.EventArgs e)
    {
        TouchScript.Gestures.PanGesture f = GetComponent<TouchScript.Gestures.PanGesture>();
        // With deadZoneSize at 0.1, a pan delta must exceed 0.25 world units horizontally to
        // count.
        if (Math.Abs(f.WorldDeltaPosition.x) > (deadZoneSize * 2.5f))
        {
            // Negated so that dragging right scrolls left. A delta of 1 at deltaTime 0.02 gives
            // -0.15, which ChangeCameraPosX then pushes to -0.35.
            ChangeCameraPosX(-f.WorldDeltaPosition.x * Time.deltaTime * 7.5f);
            if (blocManager)
            {
                blocManager.UpdateBlocks(false);
            }
        }
    }

    /// <summary>
    /// The initial 1 is overwritten by OnEnable before the first Update, so scrolling starts from
    /// rest.
    /// </summary>
    private float pendingOffset = 1;
    // Update is called once per frame
    private void Update ()
    {
        float vmax = 12f;
	    // Speed ramps with what is left: pendingOffset = 5 gives half of vMAX; 10 or more gives full vMAX.
	    if (Mathf.Abs(pendingOffset) > 10)
	    {
	        vmax = vMAX;
	    }
        else
	    {
	        vmax = (Mathf.Abs(pendingOffset) / 10) * vMAX;
	    }
		
        // Values within ±0.005 are left unspent, so motion stops without chasing the last
        // fraction.
        if (pendingOffset < -0.005f || pendingOffset > 0.005f)
        {
            // With pendingOffset = 5 and vMAX = 12, vmax is 6, and at deltaTime 0.02 the step is
            // 0.12. The step is then capped at 0.5 per frame in either direction.
            float moveOffset = (vmax * Time.deltaTime * Math.Sign(pendingOffset));
            if (moveOffset > 0.5f)
            {
                moveOffset = 0.5f;
            }
            else if(moveOffset < -0.5f)
            {
                moveOffset = -0.5f;
            }
            // Prevents overshoot: with 0.05 pending and a step of 0.12, 0.05 - 0.12 changes sign,
            // so the step becomes 0.05 and the backlog reaches exactly 0.
            if (Math.Sign(pendingOffset) != Math.Sign(pendingOffset - moveOffset))
            {
                moveOffset = pendingOffset;
            }
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + moveOffset, Camera.main.transform.position.y, Camera.main.transform.position.z);
            pendingOffset -= moveOffset;
            // The background moves opposite to the camera by the same amount.
            bgMove.ChangePosX(-moveOffset);

            if (blocManager)
            {
                blocManager.UpdateBlocks(false);
            }
        }
	    // Only x is copied, but the whole positions are compared, so the assignment also runs
	    // every frame whenever y or z differ.
	    if (Camera.main.transform.position != ScrollerCollider.transform.position)
	    {
			ScrollerCollider.transform.position = new Vector3(Camera.main.transform.position.x, ScrollerCollider.transform.position.y, ScrollerCollider.transform.position.z);
	    }
    }

    public void ChangeCameraPosX(float diff)
    {
        previousCameraPosition = Camera.main.transform.position;
        // Small pushes get 0.2 added away from zero, so -0.15 becomes -0.35. Mathf.Sign(0) is 1,
        // so a zero diff becomes 0.2.
        if (Mathf.Abs(diff) < 0.2f)
        {
            diff += 0.2f * Mathf.Sign(diff);
        }

        // A small opposite swipe reverses the motion at one tenth of its strength. Otherwise
        // (at rest too) motion only builds while the backlog is under 5.
        if (Mathf.Abs(diff) < 2 && pendingOffset != 0 && Mathf.Sign(diff) != Mathf.Sign(pendingOffset))
        {
            // With 3 pending, a diff of -1 replaces the backlog with -0.1.
            pendingOffset = (diff/10);
        }
        else if (Mathf.Abs(pendingOffset) < 5)
        {
            pendingOffset += diff;
        }

    }
}
