using TouchScript.Gestures;
using UnityEngine;
using System;

/// <summary>
/// Press-only twin of ExtendedTouchable: the press gesture is added at enable time if missing and
/// forwarded to OnTouch, which subclasses implement.
/// </summary>
[RequireComponent(typeof(PressGesture))]
public abstract class Touchable : MonoBehaviour
{
	protected PressGesture press;

	protected virtual void OnEnable()
	{
		if (GetComponent<PressGesture>() == null)gameObject.AddComponent<PressGesture>();
		press = GetComponent<PressGesture>();
		// Removed in OnDisable, so toggling the object never subscribes twice.
		press.Pressed += tappedHandler;
	}

	protected virtual void OnDisable()
	{
		if (GetComponent<PressGesture>() != null)GetComponent<PressGesture>().Pressed -= tappedHandler;
	}

	protected void tappedHandler(object sender, EventArgs e)
	{
		OnTouch();
	}

	public abstract void OnTouch();
}
