/*
 * Records the object's position on Awake and, on RepopOnSpot, spawns an active copy at Spot's
 * position, or at that recorded position when Spot is unset.
 */
using UnityEngine;

public class Jetable : MonoBehaviour 
{
	public GameObject Spot;
	protected Vector3 initPos = Vector3.zero;

	protected void Awake()
	{
		this.initPos = this.gameObject.transform.position;
	}

	public void RepopOnSpot()
	{
		Vector3 pSpawnPos;
		if(this.Spot == null)
		{
			pSpawnPos = this.initPos;
		}
		else
		{
			pSpawnPos = this.Spot.transform.position;
		}
		GameObject pCopy = Instantiate(this.gameObject, pSpawnPos, this.gameObject.transform.rotation) as GameObject;
		pCopy.SetActive(true);
	}
}
