/*
 * Acts as a slot that holds one object whose name appears in possible. A matching object that
 * enters or stays in the trigger while not being dragged is snapped to the slot and made
 * kinematic, and the slot's own collider is turned off. Update turns the collider back on once the
 * held object is dragged, which lets OnTriggerExit2D see it leave and free the slot. PushNewObj
 * replaces the held object through the same trigger methods.
 */
using UnityEngine;

public class SetObj : MonoBehaviour {

    public GameObject[] possible;
    
    public GameObject obj; 

    private Collider2D thisColl;

    private IsDragDrop objDrag;

	// Use this for initialization
	void Start ()
	{
        thisColl = this.GetComponent<Collider2D> ();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (obj == null)
        {
            return;
        }

        // Turning the collider back on lets the trigger report the held object leaving.
        if (objDrag.draging)
        {
            thisColl.enabled =true;
        }

	}

    public void PushNewObj(GameObject newObj)
    {
        if (obj != null)
        {
            // The old object is lifted one unit and released as if it had left, before the new one
            // is seated.
            obj.transform.position= new Vector3(obj.transform.position.x, obj.transform.position.y + 1, obj.transform.position.z);
            this.OnTriggerExit2D(obj.GetComponent<Collider2D>());
        }
        // The new object still has to pass the name and dragging checks, so it is seated only if
        // allowed.
        this.OnTriggerStay2D(newObj.GetComponent<Collider2D>());
        
    }

    public string GetObjName()
    {
        if (obj)
        {
            return (obj.name); 
        }
        return null;
    }

    private bool CanSet(string name)
    {
        foreach (GameObject go in possible)
        {
            // Compares exact names, so an object renamed on instantiation, for example with a
            // (Clone) suffix, does not match.
            if (go.name == name)
            {
                return true;
            }
        }
        return false;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject == obj)
        {
            thisColl.enabled = true;
            obj.rigidbody2D.isKinematic = false;
            obj = null;
            objDrag = null;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        OnTriggerStay2D(coll);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // A collider with an allowed name must also carry IsDragDrop, since that component is read
        // without a null check.
        if ((obj != null) || (!CanSet(coll.name)) || coll.GetComponent<IsDragDrop>().draging)
        {
            return;
        }
        
        obj = coll.gameObject;
        coll.rigidbody2D.isKinematic = true;
        coll.transform.position = this.transform.position;
        objDrag = coll.GetComponent<IsDragDrop>();
        thisColl.enabled = false;
    }
}
