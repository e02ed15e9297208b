/*
 * A draggable vignette that, once CreateCopy has run, carries a grid of clones around it while
 * dragged. Pan gesture events set draging, and Update then places each clone at offset steps
 * around the original. Dragging a clone promotes it: it takes the grid from its parent, destroys
 * the other clones and the parent, and becomes the tagged original.
 */
using TouchScript.Gestures.Simple;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Vignette:MonoBehaviour {

	[Tooltip("Booleen pour savoir si la vignette est portee ou pas")]
	public bool draging = false;
	[Tooltip("Booleen pour savoir si les copies sont faites ou pas")]
	public bool created = false;
	[HideInInspector]
	public bool child = false;
	[HideInInspector]
	public GameObject parent;
	[Tooltip("Nombre de copie vignette dans une ligne")]
	public int vignInRow = 5;
	[Tooltip("Offset representant le decalage en X et Y des copies")]
	public Vector2 offset = new Vector2(3, 3);
	private List<GameObject> copies = new List<GameObject>();

	void Update () {
		if (child || !created || !draging || copies.Count < 0)
		{
			return;
		}
		Vector3 pos = new Vector3();
		int i = -1;
		// Uses the same loop order as CreateCopy, so index i matches each clone. Example with
		// vignInRow 5 and offset (3,3): the first clone sits 6 units left of and 6 units below the
		// original.
		for (int j = -vignInRow / 2; j < vignInRow / 2 + 1; j++)
		{
			for (int k = -vignInRow / 2; k < vignInRow / 2 + 1; k++)
			{
				if (j == 0 && k == 0)
				{
					continue;
				}
				pos.x = gameObject.transform.position.x + offset.x * j;
				pos.y = gameObject.transform.position.y + offset.y * k;
				copies[++i].transform.position = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
            }
        }
	}
	void AddVign()
	{
		copies.Add((GameObject)Instantiate(gameObject, gameObject.transform.position, gameObject.transform.rotation));
		// Clones are untagged and marked as child, so their own Update skips the grid.
		copies[copies.Count - 1].tag = "Untagged";
		copies[copies.Count - 1].GetComponent<Vignette>().child = true;
		copies[copies.Count - 1].GetComponent<Vignette>().parent = gameObject;
	}

	public void OnEnable()
	{
		gameObject.GetComponent<SimplePanGesture>().Panned += DragStart;
		gameObject.GetComponent<SimplePanGesture>().PanCompleted += DragComplete;
    }

	public void OnDisable()
	{
		gameObject.GetComponent<SimplePanGesture>().Panned -= DragStart;
		gameObject.GetComponent<SimplePanGesture>().PanCompleted -= DragComplete;
    }

	public void CreateCopy()
	{
		if (created)
		{
			return;
		}
		created = true;
		Vector3 pos = new Vector3();
		// vignInRow 5 spans -2 to 2 each way, giving 25 cells minus the centre, or 24 clones.
		// vignInRow 4 also spans -2 to 2.
		for (int i = -vignInRow / 2; i < vignInRow / 2 + 1; i++)
		{
			for (int j = -vignInRow / 2; j < vignInRow / 2 + 1; j++)
			{
				if (i == 0 && j == 0)
				{
					continue;
				}
				AddVign();
			}
		}
	}

	public void DestroyCopy()
	{
		created = false;
	    while (copies.Count > 0)
		{
			Destroy(copies[copies.Count - 1]);
			copies.RemoveAt(copies.Count - 1);
        }
	}

	public void DragStart(object obj, EventArgs e)
	{
		draging = true;
		if (child)
		{
			child = false;
			// The clone removes itself from the shared list first so DestroyCopy doesn't destroy
			// it.
			copies = parent.GetComponent<Vignette>().copies;
			copies.Remove(gameObject);
			DestroyCopy();
			Destroy(parent);
			gameObject.tag = "Vignette";
        }
    }

	public void DragComplete(object obj, EventArgs e)
	{
        draging = false;
    }
	void OnDestroy()
	{
		// The clones are destroyed along with the original.
		DestroyCopy();
    }
}
