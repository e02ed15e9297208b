/*
 * Base for components that react to both press and release. On enable it makes sure a
 * ReleaseGesture and a PressGesture exist and subscribes to them, forwarding Pressed to OnTouch
 * and Released to OnRelease, which subclasses implement. OnDisable unsubscribes, so repeated
 * enables don't stack handlers.
 */
using TouchScript.Gestures;
using UnityEngine;
using System;

[RequireComponent(typeof(ReleaseGesture))]
[RequireComponent(typeof(PressGesture))]
public abstract class ExtendedTouchable : MonoBehaviour
{
	protected ReleaseGesture release;
	protected PressGesture press;
	
	protected virtual void OnEnable()
	{
		if (GetComponent<ReleaseGesture>() == null)gameObject.AddComponent<ReleaseGesture>();
        GetComponent<ReleaseGesture>().Released += tappedHandlerOff;
		if (GetComponent<PressGesture>() == null)gameObject.AddComponent<PressGesture>();
        GetComponent<PressGesture>().Pressed += tappedHandlerOn;
		// Cached for subclasses only after both components are sure to exist.
		release = GetComponent<ReleaseGesture>();
		press = GetComponent<PressGesture>();
	}
	
	protected void OnDisable()
	{
		if (GetComponent<ReleaseGesture>() != null)GetComponent<ReleaseGesture>().Released -= tappedHandlerOff;
		if (GetComponent<PressGesture>() != null)GetComponent<PressGesture>().Pressed -= tappedHandlerOn;
	}

    protected void tappedHandlerOff(object sender, EventArgs e)
    {
        OnRelease();
    }
    protected void tappedHandlerOn(object sender, EventArgs e)
    {
        OnTouch();
    }
	
	public abstract void OnRelease();

    public abstract void OnTouch();
}
