/*
 * Makes the body kinematic and its collider a trigger on any SimplePanGesture state change; the
 * next physics step reverts both unless mass is at least 10000, so only bodies that heavy stay
 * kinematic.
 */
using UnityEngine;
using System;
using TouchScript.Gestures.Simple;

public class KinematicGesture : MonoBehaviour {

	void OnEnable()
	{
		if(GetComponent<SimplePanGesture>() != null)
		{
			GetComponent<SimplePanGesture>().StateChanged += GestureStateChanged;
		}
	}
	
	void OnDisable()
	{
		if(GetComponent<SimplePanGesture>() != null)
		{
			GetComponent<SimplePanGesture>().StateChanged -= GestureStateChanged;
		}
	}
	
	void FixedUpdate()
	{
		if(rigidbody2D.isKinematic && rigidbody2D.mass < 10000f)
		{
			rigidbody2D.isKinematic = false;
            collider2D.isTrigger = false;
        }
	}
	
	void GestureStateChanged(object sender, EventArgs e)
	{
		if (!rigidbody2D.isKinematic){
			rigidbody2D.isKinematic = true;
            collider2D.isTrigger = true;
        }
	}
}
