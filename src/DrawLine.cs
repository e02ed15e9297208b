/*
 * Traces this object's path with its LineRenderer while it overlaps something tagged "Lavable".
 * The trigger callbacks keep isOnCollider up to date, and Update appends the current world
 * position, with z forced to 0, as a new vertex.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour
{
	private LineRenderer line;

	private bool isOnCollider;
	
    private List<Vector3> pointsList;
    
    private Vector3 brushPos;

    public GameObject brush;

    private struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }

	void Awake ()
    {
		line = gameObject.GetComponent<LineRenderer>();
		line.SetVertexCount(0);
		line.useWorldSpace = true;

        pointsList = new List<Vector3>();
	}

    void Update()
    {
        if (isOnCollider)
        {
            this.brushPos = gameObject.transform.position;
            this.brushPos.z = 0;
            // A position equal to one already recorded, for instance while the object stands
            // still, adds no vertex; the check scans the whole list.
            if (!pointsList.Contains(this.brushPos))
            {
               
                pointsList.Add(this.brushPos);
                line.SetVertexCount(pointsList.Count);
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
               
                line.renderer.sortingLayerName = "FirstPlan";
                
            }

            
        }
    }

    public void OnTriggerStay2D(Collider2D other)
    {
       
            if (other.gameObject.tag == "Lavable")
            {
                this.isOnCollider = true;
            }
       
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        // Leaving a "Lavable" collider stops the trace, and so does leaving any collider while
        // brush is not being dragged.
        if (other.gameObject.tag == "Lavable" || brush.GetComponent<IsDragDrop>().draging == false)
        {
            this.isOnCollider = false;
        }
    }

    
    


}
