/*
 * A touchable that lifts an object while held: it straightens and enlarges it, makes its rigidbody
 * kinematic and moves it to FirstPlan, then undoes these on release.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class ObjectTouch : ExtendedTouchable
{
	private string layer;
	// Use this for initialization
	void Start ()
	{
		// Saved so OnRelease can put the object back on its starting layer.
		layer = gameObject.GetSortingLayerRecursive();
	}

	void Update ()
	{
	}

	public override  void OnTouch()
	{
		if(transform.eulerAngles != Vector3.zero)
		{
			transform.eulerAngles = Vector3.zero;
		}
		GetComponent<Rigidbody2D>().isKinematic = true;
		transform.localScale = Vector3.one * 1.25f;
		gameObject.SetLayerRecursive("FirstPlan");

	}

	public override void OnRelease()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		transform.localScale = Vector3.one;
		gameObject.SetLayerRecursive(layer);
	}
}
