/*
 * Tracks whether the object is being dragged through a PanGesture or, failing that, a
 * SimplePanGesture, and while dragging moves it every frame to the world point under the first
 * active touch, keeping its own z.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class IsDragDrop : MonoBehaviour {

	[Tooltip("Booleen pour savoir si l'objet est porte ou pas")]
	public bool draging;
	public bool setOnCursor;

	private PanGesture pgest;
	private SimplePanGesture psgest;

	public void OnEnable()
	{
		// Subscribes to only one gesture: PanGesture wins when both components exist, and
		// OnDisable unsubscribes from that same one.
		if(GetComponent<PanGesture>() != null)
		{

			GetComponent<PanGesture>().PanStarted += DragStart;
			GetComponent<PanGesture>().PanCompleted += DragComplete;
		}
		else if (GetComponent<SimplePanGesture>() != null)
		{
			GetComponent<SimplePanGesture>().PanStarted += DragStart;
			GetComponent<SimplePanGesture>().PanCompleted += DragComplete;
		}
		// Both references are cached either way, and MoveCursor reads touches from whichever one
		// has any.
		pgest = GetComponent<PanGesture>();
		psgest = GetComponent<SimplePanGesture>();
	}

	public void OnDisable()
	{
		if(GetComponent<PanGesture>() != null)
		{
			GetComponent<PanGesture>().PanStarted -= DragStart;
			GetComponent<PanGesture>().PanCompleted -= DragComplete;
		}
		else if (GetComponent<SimplePanGesture>() != null)
		{
			GetComponent<SimplePanGesture>().PanStarted -= DragStart;
			GetComponent<SimplePanGesture>().PanCompleted -= DragComplete;
		}
	}

	public void DragStart(object obj, System.EventArgs e)
	{
		draging = true;
	}

	public void DragComplete(object obj, System.EventArgs e)
	{
		draging = false;
	}

	void Update()
	{
		if(draging)
		{
			MoveCursor();
		}
	}

	void MoveCursor()
	{
		Vector2 touchPos = Vector2.zero;
		// With no active touch on either gesture the position stays (0,0), the bottom-left screen
		// corner.
		if(pgest!= null && pgest.ActiveTouches.Count > 0)
			touchPos = pgest.ActiveTouches[0].Position;
		else if(psgest!= null && psgest.ActiveTouches.Count > 0)
			touchPos = psgest.ActiveTouches[0].Position;
		Vector3 v3pos = Camera.main.ScreenToWorldPoint(touchPos);
		v3pos.z = gameObject.transform.position.z;
		gameObject.transform.position = v3pos;
	}
}
