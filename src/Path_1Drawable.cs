/*
 * Draws a Path_1 through a LineRenderer and reshapes it each frame. The first point follows
 * anchor1, and the last point follows objectToFollow or, without one, the mouse at z 0. The two
 * inner handles are adjusted to match, and every segment is resampled into the line.
 */
using UnityEngine;


[RequireComponent(typeof(LineRenderer))]
public class Path_1Drawable : MonoBehaviour {


	public Path_1 path;
	public float thickness = 0.1f;
	
	public GameObject anchor1;
	public GameObject objectToFollow;
	
	int subdiv = 1000;
	
	LineRenderer line;
	
	void OnDrawGizmos()
	{
		if(path == null)
		{
			 // Adds a Path_1 in the editor when none is assigned.
			 path = gameObject.AddComponent<Path_1>();
		}
	}
	
	void Start()
	{
		line = gameObject.GetComponent<LineRenderer>();
		line.SetWidth(thickness,thickness);
		// 1000 vertices for each cubic segment; segment k/3 fills the block starting at k/3*1000.
		line.SetVertexCount(subdiv * ( (path.points.Count - 1) / 3) );
	}

	void Update () {
		Vector3 translatePoint0 = path.points[0] - path.points[1];
		Vector3 translatePoint1 = path.points[path.points.Count-1] - path.points[path.points.Count-2];
		if(anchor1)
		{
			path.points[0] = anchor1.transform.position;
		}

		
		if (objectToFollow == null)
		{
			path.points[path.points.Count - 1] = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			path.points[path.points.Count - 1] = new Vector3(path.points[path.points.Count - 1].x,path.points[path.points.Count - 1].y,0);
		}
		else
		{
			path.points[path.points.Count - 1] = objectToFollow.transform.position;
		}
		
		// A max angle of 2π aligns the vector fully with the start-minus-end direction, and a
		// magnitude delta of 0 keeps its length. The handle therefore sits on that line at its old
		// distance, on the side of the end away from the start.
		translatePoint1 = Vector3.RotateTowards(translatePoint1, path.points[0] - path.points[path.points.Count - 1],Mathf.PI*2,0);
		path.points[path.points.Count - 2] = path.points[path.points.Count - 1] - translatePoint1;
		
		// Keeps the first handle at the same offset from the first point as before the anchor
		// moved.
		path.points[1] = path.points[0] - translatePoint0;
		
	    // For every cubic curve
	    for (int k = 0; k < 3 * ( (path.points.Count - 1) / 3) +1 - 2; k = k + 3)
	    {
	        for(int i = 0; i < subdiv; i++)
	        {   
	        	Vector3 vecteur = Path_1.CalculateBezierPoint((float)i / subdiv, path.points[k], path.points[k + 1], path.points[k + 2],
	            path.points[k + 3]);
	        	line.SetPosition(i + (k / 3 * subdiv), new Vector3(vecteur.x,vecteur.y,0));
	        }
	    }
	}       
}
