/*
 * Moves ObjectOnCursor to the pointer in every frame the left mouse button is held, or on the
 * frame a touch begins. The object keeps its own z.
 */
using UnityEngine;

public class FollowTouch : MonoBehaviour
{
    public GameObject ObjectOnCursor;
    Vector3 cursorPosition;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            MoveCursor();
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    MoveCursor();
                }
            }
        }
    }

    void MoveCursor()
    {
        cursorPosition = Input.mousePosition;

        if (Input.touches.Length > 0)
        {
            // When any touch exists, the first touch takes priority over the mouse position.
            cursorPosition = Input.touches[0].position;
        }

        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(cursorPosition);
        worldPosition.z = ObjectOnCursor.transform.position.z;
        ObjectOnCursor.transform.position = worldPosition;
    }
}
