/*
 * Trigger zone that moves characters, items and default-layer objects between the inside and
 * outside Unity layers as they enter or leave it. Entry goes through GoInside and acts only while
 * HouseOpen is true, swapping outside layers for inside ones; exit swaps them back whatever the
 * open state. Both paths rewrite the layer over the child tree with ReplaceRecurciveLayer, pick
 * "DragnDrop" as the sorting layer for dragged objects, and let ZOrder set Z. The static layer ids
 * are resolved in the first Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class inside_outsideDetector : MonoBehaviour
{
    /// <summary>
    /// Gates entry only; exits are handled even when it is false.
    /// </summary>
    [HideInInspector]
    public bool HouseOpen;
    private static int charInside = -1;

    private static int charOutside = -1;

    private static int objInside = -1;

    private static int objOutside = -1;

    private static int defaultOutside = -1;
    private static int defaultInside = -1;

    private static int carLayer = -1;

    void Start()
    {
        //on recupere les layer Unity
        if (charInside == -1)
        {
            charInside = LayerMask.NameToLayer("CharacterInside");
            charOutside = LayerMask.NameToLayer("CharacterOutside");
            objInside = LayerMask.NameToLayer("ObjetsInside");
            objOutside = LayerMask.NameToLayer("ObjectOutside");
            defaultOutside = LayerMask.NameToLayer("DefaultOutside");
            defaultInside = LayerMask.NameToLayer("DefaultInside");
            carLayer = LayerMask.NameToLayer("Car");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        GoInside(other.gameObject);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Cars are left alone on exit, including the Z update at the end.
        if (other.gameObject.layer == carLayer)
            return;
        //on check tout les scripts qui gere si il sont dans ou hors de la maison
        //les perso

        if (other.gameObject.layer == charInside)
        {      
               string myLay = "CharacterOutside";
               // An object that is being dragged or held by an Owner stays on the "DragnDrop"
               // sorting layer; objects on these layers must carry ObjectAttach, which is read
               // here.
               if (other.gameObject.GetComponent<ObjectAttach>().IsDraging || other.gameObject.GetComponent<ObjectAttach>().Owner != null)
                   myLay = "DragnDrop";
          
                ReplaceRecurciveLayer(other.gameObject, other.gameObject.layer, charOutside, myLay );
                // RoomRelease gets false for characters and true for items.
                other.gameObject.GetComponent<ObjectAttach>().RoomRelease(false);
        }
        //les objets
        else if (other.gameObject.layer == objInside)
        {
            string myLay = "ObjectOutside";
            if (other.gameObject.GetComponent<ObjectAttach>().IsDraging || other.gameObject.GetComponent<ObjectAttach>().Owner != null)
                myLay = "DragnDrop";
             ReplaceRecurciveLayer(other.gameObject, other.gameObject.layer, objOutside, myLay);
            other.gameObject.GetComponent<ObjectAttach>().RoomRelease(true);
        }
        else if (other.gameObject.layer == defaultInside)
        {

            // A null sorting layer name leaves each renderer's sorting layer untouched, so only
            // the layer ids change.
            ReplaceRecurciveLayer(other.gameObject, other.gameObject.layer, defaultOutside, null);
        }

        // Runs for every exit except cars, even when the layer matched none of the branches.
        ZOrder.Instance.OrderOnZ(other.gameObject);

    }

    /// <summary>
    /// Tints every SpriteRenderer in the tree, the root first.
    /// </summary>
    public void ChangeColor(GameObject pGo, Color pColorTarget)
    {
        SpriteRenderer lRenderer = pGo.GetComponent<SpriteRenderer>();
        if (lRenderer != null)
        {
            lRenderer.color = pColorTarget;
        }
        foreach (Transform child in pGo.transform)
        {
            ChangeColor(child.gameObject, pColorTarget);
        }
    }


    public void ReplaceRecurciveLayer(GameObject pMain, int layerOrigin, int layerDest, string sortinglayerName)
    {
        if (pMain.layer == layerOrigin)
        {
            pMain.layer = layerDest;
        }
        SpriteRenderer lRenderer = pMain.GetComponent<SpriteRenderer>();
        // Unlike the OrderMe version, null is accepted here and means the current sorting layer
        // name is kept.
        if (lRenderer != null && sortinglayerName != null)
        {
            lRenderer.sortingLayerName = sortinglayerName;
        }
        foreach (Transform child in pMain.transform)
        {
            ReplaceRecurciveLayer(child.gameObject, layerOrigin, layerDest, sortinglayerName);
        }
    }

    private void GoInside(GameObject pGO)
    {
        if (!HouseOpen)
            return;
        OrderMe lOrderMe = pGO.GetComponent<OrderMe>();

        //les perso
        if (pGO.layer == charOutside)
        {
            // Entry checks only IsDraging, not Owner, for the drag sorting layer.
            ReplaceRecurciveLayer(pGO, pGO.layer, charInside, (pGO.GetComponent<ObjectAttach>().IsDraging ? "DragnDrop" : "CharacterInside"));
            ZOrder.Instance.OrderOnZ(pGO);
        }
        //les objets
        else if (pGO.layer == objOutside)
        {
            ReplaceRecurciveLayer(pGO, pGO.layer, objInside, pGO.GetComponent<ObjectAttach>().IsDraging ? "DragnDrop" : "ObjetsInside");
            ZOrder.Instance.OrderOnZ(pGO);
        }else if (pGO.layer == defaultOutside)
        {
            Debug.Log("Find Heart");
           // A DefaultOutside object hands the move to its parent, so a child collider brings its
           // whole parent inside; the call climbs for as long as the parents are on
           // DefaultOutside.
           GoInside(pGO.transform.parent.gameObject);
        }

    }
}
