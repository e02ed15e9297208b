/*
 * Each frame, the collider is a trigger exactly while IsDragDrop reports dragging.
 */
using UnityEngine;

public class DisableColliderTrigger : MonoBehaviour {
	
	
	void Update () {
		
		if(GetComponent<IsDragDrop>().draging)
			{
				collider2D.isTrigger = true;
			}
			else
			{
				collider2D.isTrigger = false;
			}
	}
	
}
