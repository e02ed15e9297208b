/*
 * While this object overlaps anything tagged "Lavable", each physics step sets paint's
 * SetParticleOrder.layerName to "FirstPlan" and calls SetLayerRecursive with "FirstPlan" on brush
 * and "Car" on paint.
 */
using UnityEngine;

public class PaintLine : MonoBehaviour {

    public GameObject brush;
    public GameObject paint;


	// Use this for initialization
	void Start () {
	
	}




    public void OnTriggerStay2D(Collider2D other)
    {

    
            if (other.gameObject.tag == "Lavable")
            {
                paint.GetComponent<SetParticleOrder>().layerName = "FirstPlan";
                brush.SetLayerRecursive("FirstPlan");
                paint.SetLayerRecursive("Car");
            }
       
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Lavable" || brush.GetComponent<IsDragDrop>().draging == false)
        {
       
        }
    }


}
