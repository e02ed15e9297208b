/*
 * While touched, makes the box collider four times larger and turns it into a trigger. On release
 * it restores the size read in Start.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ChangeColliderSizeOnDrag : ExtendedTouchable
{
    Vector2 colliderSize;
    void Start()
    {
        colliderSize = GetComponent<BoxCollider2D>().size;
    }

    public override void OnTouch()
    {

        // Example: a 1 by 0.5 box becomes 4 by 2.
        gameObject.GetComponent<BoxCollider2D>().size *= 4;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

    }


    public override void OnRelease()
    {
        
        
        gameObject.GetComponent<BoxCollider2D>().size = colliderSize;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
    }
}
