/*
 * Moves this object up one level in the hierarchy when a SimplePanGesture on it begins. The object
 * is detached from its direct parent and placed under the grandparent.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;
using TouchScript.Gestures;
using System;

public class DragUpdateBlock : MonoBehaviour
{
    protected BlockManager blocks;

    void Awake()
    {
		blocks = Camera.main.GetComponentInChildren<BlockManager>();
    }
	
	void OnEnable() 
	{
		GetComponent<SimplePanGesture>().StateChanged += flickedHandler;
    }
 
    void OnDisable() 
	{
		GetComponent<SimplePanGesture>().StateChanged -= flickedHandler;
    }
	
    private void flickedHandler(object sender, EventArgs e) 
	{
        SimplePanGesture gesture = GetComponent<SimplePanGesture>();
        if (gesture.State == Gesture.GestureState.Began) 
		{
            // An object that is already at the top level is left as it is.
            if (transform.parent != null) transform.parent = transform.parent.parent;
        }
    }
}
