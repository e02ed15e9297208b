/*
 * Keeps a draggable item or character on the right Unity layer, sorting layer and Z depth as it is
 * grabbed and released. OnEnable hooks one pair of gesture events, and both handlers set the drag
 * flag and then call Order. Order maps the current layer to a target layer and sorting layer name,
 * rewrites them over the child tree and asks ZOrder for Z. Start resolves the shared layer ids,
 * infers item or character from the layer, saves gravity and runs a first Order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
public class OrderMe : MonoBehaviour
{
    public bool isObject = false;

    public bool isChar = false;
    private int pId;


    private bool isDraging = false;
    public bool IsDraging
    {
        get { return isDraging; }
    }

    /// <summary>
    /// Read once in Start, only for items or characters that have a Rigidbody2D, and written back
    /// to the body at the end of each drag.
    /// </summary>
    private float gravityScale;
    private Transform myHeart;

    [HideInInspector]
    public bool putInFirstPlanOnDrag = true;

    void OnEnable()
    {
        // The branches are exclusive, so with both Press and Release gestures present no pan event
        // is hooked; OnDisable follows the same precedence to unhook what was hooked here. A
        // PanGesture is cast to SimplePanGesture, so the component must be of that type or the
        // cast throws.
        if (GetComponent<PressGesture>() != null && GetComponent<ReleaseGesture>() != null)
        {
            GetComponent<PressGesture>().Pressed += tappedHandler;
            GetComponent<ReleaseGesture>().Released += tappedHandlerEnd;
        }
        else if (GetComponent<PanGesture>() != null)
        {
            ((SimplePanGesture)GetComponent<PanGesture>()).PanStarted += tappedHandler;
            ((SimplePanGesture)GetComponent<PanGesture>()).PanCompleted += tappedHandlerEnd;
        }
        else if (GetComponent<SimplePanGesture>() != null)
        {
            GetComponent<SimplePanGesture>().PanStarted += tappedHandler;
            GetComponent<SimplePanGesture>().PanCompleted += tappedHandlerEnd;

        }

    }
    void Start()
    {
        // FindChild looks only at direct children named "Heart"; when there is none, myHeart stays
        // null and release skips re-showing it.
        myHeart = transform.FindChild("Heart");
        if (GetComponent<PanGesture>() != null)
        {
            // Taken off first, so a handler OnEnable already hooked is not hooked twice.
            ((SimplePanGesture)GetComponent<PanGesture>()).PanStarted -= tappedHandler;
            ((SimplePanGesture)GetComponent<PanGesture>()).PanStarted += tappedHandler;
        }


        //on recupere les layers
        if (objectInside == -1)
        {
            // The ids are static and shared by every OrderMe, so the lookup runs while
            // objectInside is still -1; NameToLayer returns -1 for an unknown name, and in that
            // case later Start calls look them up again.
            objectInside = LayerMask.NameToLayer("ObjetsInside");
            objectOutside = LayerMask.NameToLayer("ObjectOutside");
            charInside = LayerMask.NameToLayer("CharacterInside");
            charOutside = LayerMask.NameToLayer("CharacterOutside");
            furniture = LayerMask.NameToLayer("HouseInside");
            houseOutside = LayerMask.NameToLayer("HouseOutside");
            car = LayerMask.NameToLayer("Car");
        }

        if (!isObject)
        {

            // A flag set in the inspector wins; otherwise the layer decides, so an object on
            // ObjectOutside becomes an item.
            if (gameObject.layer == objectInside || gameObject.layer == objectOutside)
            {
                isObject = true;
            }
        }
        if (!isChar)
        {
            if (gameObject.layer == charOutside || gameObject.layer == charInside)
            {
                isChar = true;
            }
        }

        isDraging = false;
        if (isObject || isChar)
        {
            if (this.rigidbody2D != null)
            {
                gravityScale = this.rigidbody2D.gravityScale;
            }
        }
        Order();

    }

    void OnDisable()
    {
       
        if (GetComponent<PressGesture>() != null && GetComponent<ReleaseGesture>() != null)
        {
            GetComponent<PressGesture>().Pressed -= tappedHandler;
            GetComponent<ReleaseGesture>().Released -= tappedHandlerEnd;
        }
        else if (GetComponent<PanGesture>() != null)
        {
            ((SimplePanGesture)GetComponent<PanGesture>()).PanStarted -= tappedHandler;
            ((SimplePanGesture)GetComponent<PanGesture>()).PanCompleted -= tappedHandlerEnd;
        }
        else if (GetComponent<SimplePanGesture>() != null)
        {
            GetComponent<SimplePanGesture>().PanStarted -= tappedHandler;
            GetComponent<SimplePanGesture>().PanCompleted -= tappedHandlerEnd;

        }

    }


    /// <summary>
    /// Clearing isDraging before Order makes it pick the layer's own sorting layer name instead of
    /// "DragnDrop".
    /// </summary>
    private void tappedHandlerEnd(object sender, System.EventArgs e)
    {
        if (myHeart != null)
        {
            myHeart.gameObject.SetActive(true);
        }
        if (isDraging)
        {
            isDraging = false;
        }

        Order();
        if (isObject || isChar)
        {
            if (this.rigidbody2D != null)
            {
                this.rigidbody2D.gravityScale = gravityScale;
            }
        }
    }

    private void tappedHandler(object sender, System.EventArgs e)
    {
        isDraging = true;
        Order();

    }

    /// <summary>
    /// Only objects whose layer equals layerOrigin move to layerDest, so children on other layers
    /// keep theirs, but every SpriteRenderer in the tree still gets sortinglayerName.
    /// </summary>
    public void ReplaceRecurciveLayer(GameObject pMain, int layerOrigin, int layerDest, string sortinglayerName)
    {
        if (pMain.layer == layerOrigin)
        {
            pMain.layer = layerDest;
        }
        SpriteRenderer lRenderer = pMain.GetComponent<SpriteRenderer>();
        if (lRenderer != null)
        {
            lRenderer.sortingLayerName = sortinglayerName;
        }
        foreach (Transform child in pMain.transform)
        {
            ReplaceRecurciveLayer(child.gameObject, layerOrigin, layerDest, sortinglayerName);
        }
    }

    private static int furniture = -1;
    private static int houseOutside = -1;

    private static int objectInside = -1;
    private static int charInside = -1;
    private static int objectOutside = -1;
    private static int charOutside = -1;
    private static int car = -1;
    /// <summary>
    /// Works in two steps: a furniture or house-outside layer is first swapped for the matching
    /// item or character layer, then the resulting layer picks the target. For example, an item on
    /// HouseInside becomes ObjetsInside with the sorting name "ObjetsInside", or "DragnDrop" while
    /// it is dragged. Car and CharacterInside both map to CharacterOutside. Any other layer leaves
    /// nextLayer at -1, and nothing is rewritten, not even the drag sorting layer.
    /// </summary>
    public void Order()
    {

        int nextLayer = -1;
        string nextlayerName = string.Empty;

        //reorder everything

        if (this.gameObject.layer == furniture)
        {
            if (isObject)
            {
                this.gameObject.layer = objectInside;
            }
            if (isChar)
            {
                this.gameObject.layer = charInside;
            }
        }
        else if (this.gameObject.layer == houseOutside)
        {
            if (isObject)
            {
                this.gameObject.layer = objectOutside;
            }
            if (isChar)
            {
                this.gameObject.layer = charOutside;
            }

        }

        if (this.gameObject.layer == car)
        {
            nextLayer = charOutside;
            nextlayerName = "CharacterOutside";
        }
        else if (this.gameObject.layer == objectInside)
        {
            nextLayer = objectInside;
            nextlayerName = "ObjetsInside";
        }
        else if (this.gameObject.layer == charInside)
        {
            nextLayer = charOutside;
            nextlayerName = "CharacterOutside";
        }
        else if (this.gameObject.layer == charOutside)
        {
            nextLayer = charOutside;
            nextlayerName = "CharacterOutside";

        }
        else if (this.gameObject.layer == objectOutside)
        {
            nextLayer = objectOutside;
            nextlayerName = "ObjectOutside";
        }

        if (isDraging && putInFirstPlanOnDrag)
        {
            nextlayerName = "DragnDrop";
        }
        if (nextLayer != -1)
        {

            pId = 1000;
            // The current layer is passed as the origin, so the root and the children that share
            // its layer move together; ZOrder then reads the new layer to set Z.
            ReplaceRecurciveLayer(this.gameObject, this.gameObject.layer, nextLayer, nextlayerName);
            ZOrder.Instance.OrderOnZ(this.gameObject);
        }
    }
    public void DelayLayer(string layerName)
    {
        // StartCoroutine cannot run on an inactive object, so the request is dropped when the
        // object is not active in the hierarchy.
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(StDelayLayer(layerName));
        }

    }
    IEnumerator StDelayLayer(string layerName)
    {
        //on attends 2 frame avant de changer au cas ou un autre layer shift serait actif juste avant, Wait for end of frame
        yield return new WaitForEndOfFrame();
        //on attends encore pour etre sur que le parent existe (quand il est crée ?)
        yield return new WaitForEndOfFrame();

        //on attends encore pour etre sur que le parent existe (quand il est crée ?)
        yield return new WaitForEndOfFrame();
        // With mod 0, init*mod adds nothing to sortingOrder, so after the three end-of-frame waits
        // only the sorting layer name changes.
        ZOrder.Instance.OrderInLayer(transform, 1, layerName, 0);
    }
    //en gros c'est avec ca que je manipule comment empecher qu'une petite ondelette ne passe devant la map
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Contains exempts any tag holding "Player"; the sorting layer goes to "Background" over
        // the whole tree, but sortingOrder is reset on the root's SpriteRenderer only.
        if (coll.collider.tag == "Water" && !this.gameObject.tag.Contains("Player"))
        {
            this.gameObject.SetLayerRecursive("Background");
            if (this.gameObject.GetComponent<SpriteRenderer>() != null)
                this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;

        }
    }
}
