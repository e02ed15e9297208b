/*
 * While this object's IsDragDrop reports dragging, the sprite uses the fixed order orderToBe;
 * otherwise it gets back the order read in Start.
 */
using UnityEngine;

public class SetSpecificLayerOrder : MonoBehaviour
{

    int sortingOrder;

    // Use this for initialization
    void Start()
    {
        sortingOrder = this.gameObject.renderer.sortingOrder;
    }

    public int orderToBe;

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.GetComponent<IsDragDrop>().draging)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = orderToBe;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        }

    }
}
