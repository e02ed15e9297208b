/*
 * Each LateUpdate, snaps the object back to its last position within distance of center, which is
 * the origin until one is recorded.
 */
using UnityEngine;

public class CheckDistanceLate : MonoBehaviour 
{
	public float distance;
	public GameObject center;
	Vector3 lastPosition= Vector3.zero;

	void LateUpdate()
	{
		if(Vector3.Distance(center.transform.position,transform.position) < distance)
		{
			lastPosition = transform.position;
		}
		else
		{
			transform.position = lastPosition;
		}
	}
}
