/*
 * Draws a coloured line that follows this object while it is dragged from its start point. The
 * colour is chosen by the object's name. If the object is released away from its start before
 * reaching its target, the line is cleared and the object snaps back. Once it rests on a
 * CouvertATable object with the same name, it is pinned there, retagged Spoon, and drawing stops
 * for good.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawCable : MonoBehaviour
{
    private LineRenderer line;
    private struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    };

    private List<Vector3> pointsList;
    private Vector3 brushPos;
    private Vector3 startPos;
    /// <summary>
    /// Once true, Update neither resets nor draws again.
    /// </summary>
    private bool lineRaccordee = false;

    private void Awake()
    {
		startPos = gameObject.transform.position;
        line = gameObject.AddComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Particles/Additive"));
        line.SetVertexCount(0);
        line.SetWidth(0.1f, 0.1f);
		if(gameObject.name == "Magenta") line.SetColors(Color.magenta, Color.magenta);
		if(gameObject.name == "Red") line.SetColors(Color.red, Color.red);
		if(gameObject.name == "Green") line.SetColors(Color.green, Color.green);
		if(gameObject.name == "Blue") line.SetColors(Color.cyan, Color.cyan);
		if(gameObject.name == "Yellow") line.SetColors(Color.yellow, Color.yellow);

        line.useWorldSpace = true;
        pointsList = new List<Vector3>();

    }

    private void Update()
    {
        if (!lineRaccordee)
        {
            // brushPos is the position recorded by the last draw. This branch fires once the
            // object has moved away from start and is no longer being dragged. It needs an
            // IsDragDrop component on the same object.
            if (brushPos != startPos && !gameObject.GetComponent<IsDragDrop>().draging)
            {
                line.SetVertexCount(0);
                pointsList.RemoveRange(0, pointsList.Count);
				gameObject.transform.position = startPos;
            }

            draw();
        }
    }
    public void draw()
    {
		brushPos = gameObject.transform.position;
        // The z value is flattened to 0 so every vertex lies on one plane whatever the object's
        // depth.
        brushPos.z = 0;
        // Exact repeats of a point are skipped, so holding still adds no vertices.
        if (!pointsList.Contains(brushPos))
        {
            pointsList.Add(brushPos);
            line.SetVertexCount(pointsList.Count);
            line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
            line.renderer.sortingLayerName = "Background";
        }
    }
	
	
	public void OnTriggerStay2D(Collider2D other)
	    {
		if(other.gameObject.tag == "CouvertATable" && other.gameObject.name == gameObject.name)
			{ 
			// Snaps fully onto the target, including its z.
			gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z); 
			lineRaccordee = true;
			gameObject.transform.tag = "Spoon";
			}
		}

}
