/*
 * Drags this object with the mouse. OnMouseDown stores the gap between the object and the cursor's
 * world point at the object's screen depth, and OnMouseDrag reapplies that gap so the object
 * doesn't jump onto the cursor.
 */
using UnityEngine;

using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Drag_Ball : MonoBehaviour
{
    public GameObject ball;
    Vector3 screenPoint;
    Vector3 startpos;
    Vector3 scanPos;
    Vector3 offset;

    void OnMouseDown()
    {
       
        scanPos = transform.position;
        screenPoint = Camera.main.WorldToScreenPoint(scanPos);
        offset = scanPos - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void OnMouseDrag()
    {
        Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
        transform.position = worldPoint;
    }

}
