/*
 * Places the object at a viewport point, offset by half its size so the chosen edge or centre
 * lands on that point. posScreen.z is the distance from the camera.
 */
using UnityEngine;

public class PositionOnScreen2 : MonoBehaviour
{

    public enum Halign { LEFT, CENTER, RIGHT };
    public enum Valign { TOP, CENTER, BOTTOM };
    public Halign alignHorizonal = Halign.RIGHT;
    public Valign alignVertical;
    public Vector3 posScreen = new Vector3(0, 0, 5);
    public float AdjusteSize = 10;

    void Start()
    {
        AdaptPosition();
    }

    void OnDrawGizmos()
    {
        Vector3 v = Camera.main.ViewportToWorldPoint(posScreen);
        Gizmos.DrawSphere(v, 0.4f);
    }

    public void AdaptPosition()
    {
        Vector3 AlignedWithSprite = Vector3.zero;
        if (gameObject.renderer == null && gameObject.collider2D != null)
        {
            // A collider-only object is resized to AdjusteSize percent of the screen width and the
            // full height: orthographicSize 5, aspect 1.6 and 10 give 1.6 by 10.
            transform.GetComponent<BoxCollider2D>().size = new Vector2(Camera.main.orthographicSize * 2f * Camera.main.aspect * (AdjusteSize / 100), Camera.main.orthographicSize * 2f);
            AlignedWithSprite = gameObject.collider2D.bounds.size;
        }
        else if(gameObject.renderer != null)
        {
            AlignedWithSprite = gameObject.renderer.bounds.size;
        }

        switch (alignVertical)
        {
            case Valign.TOP:
                // TOP subtracts half the height and BOTTOM adds it, so that edge meets the point.
                AlignedWithSprite.y *= -1;
                break;
            case Valign.CENTER:
                AlignedWithSprite.y = 0;
                break;
        }

        switch (alignHorizonal)
        {
            case Halign.RIGHT:
                // RIGHT shifts left by half the width and LEFT shifts right by it.
                AlignedWithSprite.x *= -1;
                break;
            case Halign.CENTER:
                AlignedWithSprite.x = 0;
                break;
        }

        Vector3 targetPos = Camera.main.ViewportToWorldPoint(posScreen) + AlignedWithSprite / 2;
        targetPos.z = gameObject.transform.position.z;
        transform.position = targetPos;
    }

}
