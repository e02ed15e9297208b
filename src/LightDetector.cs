/*
 * Lists the loose objects standing in its trigger as one room and has the ChangeLight under its
 * parent recolour them; Release hands an object back to the season's daylight colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightDetector : MonoBehaviour {

	private List<GameObject> temporyObjects;
	public List<GameObject> TemporyObjects{get{return this.temporyObjects;}}
	private ChangeLight pComp;
	public ChangeLight changeLight{get{return this.pComp;}}

	
	// Use this for initialization
	private void Start()
    {
        pComp = transform.parent.GetComponentInChildren<ChangeLight>();
		if(this.temporyObjects == null)
		{
			this.temporyObjects = new List<GameObject>();
		}
    }

	private void OnTriggerStay2D(Collider2D coll)
	{
            this.AddObjectInRoom(coll.gameObject);
	}
	
	public void AddObjectInRoom(GameObject pObj)
	{
        
		ObjectAttach pAttach = pObj.GetComponent<ObjectAttach>();
        
		// AddObjectInRoom can run before Start, so calling Start here builds the list and finds
		// ChangeLight first.
		if (this.temporyObjects == null)
        {
			this.Start();
		}
		// Skips objects without ObjectAttach, objects already listed, held by an owner, being
		// dragged or stored in a VegetablePoper; OnTriggerStay2D repeats every physics step, so
		// the Contains test keeps entries unique.
		if(pAttach == null || this.temporyObjects.Contains(pObj) || pAttach.Owner != null || pAttach.IsDraging || pAttach.Storage is VegetablePoper)
		{
			return;
		}

		if(pAttach.Room != null)
		{
			pAttach.Room.Release(pObj);
		}
		pAttach.Room = this;
		this.pComp.ChangeColorWithLight(pObj);
		this.temporyObjects.Add(pObj);
	}
	
	public void Release(GameObject pGo)
	{
		this.temporyObjects.Remove(pGo);
		this.pComp.OnChange(pGo, GSeason.Instance.LightByDay);
	}
	
	public void Refresh()
	{
		this.pComp.ChangeColorWithLight(this.temporyObjects);
	}
	
	public void Refresh(GameObject pGo)
    {
		this.pComp.ChangeColorWithLight(pGo);
	}
}
