/*
 * While the nearest IsDragDrop on this object or a parent reports dragging, raises the sprite's
 * sorting order; otherwise it restores the order captured in Start.
 */
using UnityEngine;

public class SetLayerOrder : MonoBehaviour {

    int orderInLayer;

	// Use this for initialization
	void Start ()
    {
        orderInLayer = this.gameObject.renderer.sortingOrder;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (this.gameObject.GetComponentInParent<IsDragDrop>().draging)
        {
            SpriteRenderer spRend = this.gameObject.GetComponent<SpriteRenderer>();
            // Adds one on every frame, not once, so an order of 5 reads 6, 7, 8 and so on for as
            // long as the drag lasts.
            spRend.sortingOrder = spRend.sortingOrder + 1;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;
        }

	}

}
