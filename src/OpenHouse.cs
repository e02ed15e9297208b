/*
 * Runs a house that opens and closes when touched, moving through Closed, Opening, Opened and
 * Closing. OnTouch and Closing set the state and swap sorting layers, colliders and the detector's
 * HouseOpen flag. Update then eases colorValue with SmoothDamp and writes it as alpha into one
 * material shared by the front's renderers, ending the move once a threshold is reached. OnEnable
 * can restore an open house from SetAnimationTouch, and OnDisable puts the front back to its
 * closed look.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenHouse : Touchable
{
    [Tooltip("GameObject qui est l'éxterieur de la maison")]
    public GameObject front;
    [Tooltip("GameObject qui est la frontière de la maison")]
    public GameObject triggerEnter;
    public SpriteRenderer doorRenderer;
    public SpriteRenderer marchRenderer;
    /// <summary>
    /// Inverts the SetAnimationTouch.IsOpen test in OnEnable: the house is restored open when
    /// exactly one of the two is true.
    /// </summary>
    public bool revertOpen;
    /// <summary>
    /// Each of these objects is sent OnTouch whenever this house starts closing.
    /// </summary>
    public List<GameObject> toCloseToo;

    private SetAnimationTouch animationTouch;
    private inside_outsideDetector detector;
    private enum EMouvement : int {
        Closed = 0,
        Opened = 1,
        Opening = 2,
        Closing = 3
    }
    public float smoothTime;
    private EMouvement houseStatut;

    /// <summary>
    /// Alpha of the front, where 1 is fully visible; it moves toward 0 while opening and back to 1
    /// while closing.
    /// </summary>
    private float colorValue = 1;
    private float cVelocity = 0; // used for SmoothDamp

    /// <summary>
    /// Cloned once from the first eligible child's material, then assigned to every eligible
    /// renderer under front, so one color change fades them all.
    /// </summary>
    private Material pOwnMat;
    private Animator animator;
    void Start()
    {
        if (triggerEnter)
        {
            detector = triggerEnter.GetComponent<inside_outsideDetector>();
        }
        else
        {
            Debug.LogWarning("No inside_outsideDetector found !");
        }
        animator = this.GetComponent<Animator>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (animationTouch == null)
        {
            animationTouch = this.GetComponent<SetAnimationTouch>();
        }
        if (animationTouch != null && 
            (animationTouch.IsOpen ^ revertOpen))
        {
            // Waits two physics steps, then jumps straight to Opened with no fade.
            StartCoroutine(DelayOpenHouse());
        }
    }

    IEnumerator DelayOpenHouse()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        houseStatut = EMouvement.Opened;
        collider2D.enabled = true;
        front.SetActive(false);
        SwitchElement("HouseInside");
        detector.HouseOpen = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // The animator is set to "Opened", the front is shown at full alpha and colliders come
        // back on. The state stays Closing, so on the next enable the first Update sees colorValue
        // 1 and settles on Closed.
        if (houseStatut != EMouvement.Closed)
        {
            animator.Play("Opened");
            if (houseStatut != EMouvement.Closing)
                Closing();
            colorValue = 1;
            ColorTransitionInChilds(front.transform);
            collider2D.enabled = true;
            front.SetActive(true);
        }
    }

    private void Closing()
    {
        foreach (GameObject go in toCloseToo)
        {
            go.SendMessage("OnTouch");
        }
        houseStatut = EMouvement.Closing;
        front.SetActive(true);
        detector.HouseOpen = false;
        SwitchElement("HouseOutside");
        ChangeColliderStatut(front, true);
    }

    public override void OnTouch()
    {
        // A touch during Closing reverses into Opening from the current alpha; a touch during
        // Opening or Opened starts Closing.
        if (houseStatut == EMouvement.Closed || houseStatut == EMouvement.Closing)
        {
            houseStatut = EMouvement.Opening;
            detector.HouseOpen = true;
            doorRenderer.sortingLayerName = "HouseInside";
            // Front colliders go off as soon as opening starts, and Closing turns them back on.
            ChangeColliderStatut(front, false);
        }
        else
        {
            Closing();
        }
        // This object's own collider stays off until Update ends the transition.
        collider2D.enabled = false;
    }

    void Update()
    {
        float targetValue = 1;
        if (houseStatut == EMouvement.Opening)
        {
            targetValue = 0;
            // Opening ends at alpha 0.2 rather than 0 by hiding the front. colorValue then stays
            // near 0.2, so a later close fades up from there to 1.
            if (colorValue - 0.2f <= targetValue)
            {
                houseStatut = EMouvement.Opened;
                collider2D.enabled = true;
                front.SetActive(false);
                SwitchElement("HouseInside");             
            }
        }
        else if (houseStatut == EMouvement.Closing)
        {
            // Closing completes within 0.001 of 1 because SmoothDamp only approaches its target,
            // so an exact test would rarely pass.
            if (colorValue >= targetValue - 0.001f)
            {
                houseStatut = EMouvement.Closed;
                collider2D.enabled = true;
            }
        }
        // Only the two moving states animate. cVelocity is kept between transitions, so a reversed
        // move starts with the old speed.
        if (houseStatut != EMouvement.Closed && houseStatut != EMouvement.Opened)
        {
            colorValue = Mathf.SmoothDamp(colorValue, targetValue, ref cVelocity, smoothTime);

            ColorTransitionInChilds(front.transform);
        }
    }

    void ColorTransitionInChilds(Transform pTarget)
    {
        if (pOwnMat != null)
        {
            Color target = GSeason.Instance.IsNight ? GSeason.Instance.LightOutsideByNight : GSeason.Instance.LightByDay;
            target.a = colorValue;
            pOwnMat.color = target;
        }
        // Visits every descendant of pTarget. Children whose name contains "FX_" keep their own
        // material, but their descendants are still visited.
        foreach (Transform child in pTarget)
        {
            if (child != null && child.renderer != null && !child.name.Contains("FX_"))
            {
                if (pOwnMat == null)
                {
                    pOwnMat = new Material(child.renderer.sharedMaterial);
                    Color target = GSeason.Instance.IsNight ? GSeason.Instance.LightOutsideByNight : GSeason.Instance.LightByDay;
                    target.a = colorValue;
                    pOwnMat.color = target;
                }
                
                child.renderer.sharedMaterial = pOwnMat;
            }
            ColorTransitionInChilds(child);
        }
    }

    void SwitchElement(string layerDest)
    {
        doorRenderer.sortingLayerName = layerDest;
        // Objects whose name contains "Door" keep marchRenderer on "ObjectOutside"; for others it
        // follows the door's layer.
        if (gameObject.name.Contains("Door"))
        {
            marchRenderer.sortingLayerName = "ObjectOutside";
        }
        else
        {
            marchRenderer.sortingLayerName = layerDest;
        }
    }

    /// <summary>
    /// Sets the enabled flag on pRoot's 2D collider and, recursively, on the collider of every
    /// descendant.
    /// </summary>
    void ChangeColliderStatut(GameObject pRoot, bool st)
    {
        if (pRoot.collider2D != null)
        {
            pRoot.collider2D.enabled = st;
        }
        foreach (Transform child in pRoot.transform)
        {
            ChangeColliderStatut(child.gameObject, st);
        }
    }
}
