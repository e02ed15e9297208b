/*
 * Moves an object along a chain of cubic Bézier segments in which neighbouring segments share an
 * endpoint, so the list holds 3n+1 points. currentPercent encodes the position: its integer part
 * picks the segment and its fraction is t. Update advances it from v and a, and can orient the
 * object along its motion. Gizmos draw the curve and its control polygon.
 */
using System.Collections.Generic;
using UnityEngine;


public class Path_1 : MonoBehaviour {
	
	public GameObject objectToMove;
	
	[HideInInspector]
	public int count;
	
	public List<Vector3> points = new List<Vector3>();
	public bool autostart; 
	
	public float v = 2;
	public float a;
	public bool loop;
	public bool rotationAuto = true;
	public bool vPositive;
	bool run = false;
	
	float currentPercent;
	protected Vector3 antPos;
	
	int subdiv = 1000;
	
	public void copy(Path_1 copy)
	{
		// Assigns the list reference, so both paths edit the same points.
		points = copy.points;
		count = copy.count;
		autostart = copy.autostart; 
		v = copy.v;
		a = copy.a;
		loop = copy.loop;
		rotationAuto = copy.rotationAuto;
		vPositive = copy.vPositive;
		run = copy.run;
		currentPercent = 0;
		antPos = new Vector3(0,0,0);
	}
	
	void Start()
	{
		if(objectToMove == null)
		{
			objectToMove = this.gameObject;
		}
		if(autostart)
		{
			StartFollowPath();
		}
	}
	
	public void StartFollowPath()
	{
		run = true;
	}
	
	public void RestartFollowPath()
	{
		run = true;
		currentPercent = 0;
	}
	
	public void StopFollowPath()
	{
		run = false;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
			
		
		// For every cubic curve
		for (int k = 0; k < 3 * ( (points.Count - 1) / 3) +1 - 2; k = k + 3)
		{
			Vector3 liPrevPoint, liCurPoint;
			liPrevPoint = liCurPoint = CalculateBezierPoint(0, points[k], points[k + 1], points[k + 2],
			points[k + 3]);
			 
			for (int j = 0; j < subdiv; j++)
			{
				liPrevPoint = liCurPoint;
				liCurPoint = CalculateBezierPoint((float)j / subdiv, points[k], points[k + 1], points[k + 2],
				points[k + 3]);
				 Gizmos.DrawLine(liPrevPoint, liCurPoint);
			}
		}
		
		Gizmos.color = Color.green;
		for (int i = 0; i < points.Count - 1; i ++)
		{
			Gizmos.DrawLine(points[i],points[i+1]);
			
		}
		
	}
	
	void Update()
	{
		if (run)
		{
			// With 7 points the valid range is [0, 2). A looping path moving forward restarts at
			// 0, and one moving backward restarts just below the end. Otherwise the path is
			// clamped to the end, where it stays because this branch repeats.
			if(currentPercent >= ((points.Count - 1f) / 3f) || currentPercent < 0)
			{
				if(loop)
				{
					currentPercent = v>=0?0:((points.Count - 1f) / 3f)-0.01f;
				}
				else
				{
					currentPercent = ((points.Count - 1f) / 3f);
				}
			}
			else
			{
				v += a * Time.deltaTime;
				if(vPositive && v < 0)
				{
					v = 0;
				}
				antPos = objectToMove.transform.position;
				int i = 3 * Mathf.FloorToInt(currentPercent);
				float t = (currentPercent - Mathf.FloorToInt(currentPercent));
				objectToMove.transform.position = CalculateBezierPoint(t, points[0 + i], points[1 + i],
				    points[2 + i], points[3 + i]);
				// Dividing by the segment's chord length makes v roughly world units per second:
				// on a segment 4 units long, v 2 advances 0.5 per second.
				float tempV = 1 / Vector3.Distance(points[3 + i],points[0 + i]);
				currentPercent += tempV * v  * Time.deltaTime;
				if(rotationAuto && Mathf.Abs(v) > 0.01f)
				{
					Vector3 velocity = (objectToMove.transform.position - antPos);
					velocity = velocity * Mathf.Sign(v);
					velocity.z = 0;
					// -Vector3.left is +x, so the object's +x points along the motion, reversed
					// when v is negative.
					objectToMove.transform.rotation = Quaternion.FromToRotation(-Vector3.left,velocity);
				}
				
			}
			
		}
	}
   
    /*
	** Function to calculate a exact point in the bézier curve
	** t : is the position on the curve
	** p0,p1,p2,p3 : the 3D points of the bézier curve
	**
	** Lerp function is explained in Unity's documentation 
	**/
	public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
	    float u = 1 - t;
	    float tt = t * t;
	    float uu = u * u;
	    float uuu = uu * u;
	    float ttt = tt * t;
	     
	    Vector3 result = uuu * p0; //first term
	    result += 3 * uu * t * p1; //second term
	    result += 3 * u * tt * p2; //third term
	    result += ttt * p3; //fourth term
	     
	    return result;
	}
}
