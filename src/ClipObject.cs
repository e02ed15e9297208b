/*
 * Clips free Rangeable objects onto this trigger. On entry, an object that isn't being dragged and
 * has no ObjectAttach owner is set on the bottom edge of this collider and made kinematic; on
 * exit, any Rangeable object is made non-kinematic again.
 */
using UnityEngine;

public class ClipObject : MonoBehaviour 
{
	
	bool isOnTheLine = false;
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		ComputePosition(other.gameObject);
	}

	void OnTriggerExit2D(Collider2D other) 
	{
		isOnTheLine = false;

		// Only what ComputePosition may have clipped is let go.
		if(other.transform.tag.Contains("Rangeable"))
			other.gameObject.GetComponent<Rigidbody2D>().isKinematic=false;
	}

	
	void ComputePosition(GameObject pGO)
	{
		if(pGO.transform.tag.Contains("Rangeable") && pGO.GetComponent<IsDragDrop>().draging==false)
		{
			if(pGO.GetComponent<ObjectAttach>()==null || pGO.GetComponent<ObjectAttach>().Owner==null)
			{
				
				Vector3 center = new Vector3(collider2D.bounds.center.x, collider2D.bounds.center.y, gameObject.transform.position.z);

				
				float y = center.y ;
				if(pGO.GetComponent<Collider2D>())
				{
					if(pGO.GetComponent<Collider2D>())
					{
						// Moves y from this collider's center down to its bottom edge, then up by
						// the object's half height; e.g. center 5 with extents 1 and 0.5 gives
						// 4.5.
						y = y - collider2D.bounds.extents.y + pGO.GetComponent<Collider2D>().bounds.extents.y;
					}
					
					// Subtracts the collider's offset so that the collider, not the pivot, rests
					// on the edge.
					if(pGO.GetComponent<Collider2D>() is BoxCollider2D)
					{
						y -= pGO.GetComponent<BoxCollider2D>().center.y;
					}
					else if( pGO.GetComponent<Collider2D>() is CircleCollider2D)
					{
						y -= pGO.GetComponent<CircleCollider2D>().center.y;
					}
				}
				
				
				pGO.transform.position = new Vector3(center.x,y,center.z);
				pGO.rigidbody2D.isKinematic = true;
			}
		}
	}
}
