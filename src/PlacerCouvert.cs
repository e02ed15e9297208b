/*
 * A drag-and-drop piece that snaps onto the object whose name matches its name field, and adds one
 * placement to the count on fin's FinAtelierCouvert.
 */
using UnityEngine;

public class PlacerCouvert : MonoBehaviour
{
    public string name;
    private Vector3 startPos;
    private bool oneTime;
    public GameObject fin;

    void Update()
    {
        if (gameObject.GetComponent<IsDragDrop>().draging)
        {
            // Drawn above its resting order of 9 while it is being dragged.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 11;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 9;
        }
    }
    public void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name == name && !gameObject.GetComponent<IsDragDrop>().draging)
        {
            Destroy(other.gameObject);
            // Destroy takes effect at the end of the frame, so the slot's position can still be
            // read here.
            transform.position = other.gameObject.transform.position;
            if (!oneTime)
            {
                fin.GetComponent<FinAtelierCouvert>().count++;
                oneTime = true;
            }
            // Turning off the collider stops any further snapping.
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }
}
