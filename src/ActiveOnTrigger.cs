/*
 * Spawns a pooled object where any non-trigger collider enters this trigger.
 */
using UnityEngine;

public class ActiveOnTrigger : ObjPool {
	
	private void OnTriggerEnter2D(Collider2D coll)
	{	
		if( !coll.isTrigger )
		{
			
		 	EnableObj( coll.transform.position, null);
		}
	}
}
