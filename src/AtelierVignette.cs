/*
 * Resizes and places each template thumbnail in its slot and keeps a clone on top of it in the
 * same slot. Clones that are not being dragged snap back to their slot. A clone that leaves the
 * trigger is replaced by a new one from the same template. Any other object tagged Vignette that
 * rests in the trigger and is not being dragged is destroyed. The three lists are matched by
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtelierVignette : MonoBehaviour {

	[Tooltip("Taille Emplacements")]
	public Vector2 size = new Vector2(2,2);

	[Tooltip("Liste de choix de vignettes")]
	public List<GameObject> vignettes = new List<GameObject>();
	/// <summary>
	/// Entry i is the slot for vignettes[i] and copy[i]. The list must be at least as long as
	/// vignettes, or Start and Update index past its end.
	/// </summary>
	[Tooltip("Positions des vignettes")]
	public List<Vector3> posVignettes = new List<Vector3>();
	
	/// <summary>
	/// Holds the current clone for each slot, at the slot's index.
	/// </summary>
	List<GameObject> copy = new List<GameObject>();
	
	void OnDrawGizmos()
	{
		foreach(Vector3 v in posVignettes)
		Gizmos.DrawWireCube(v, size);
	}
	// Use this for initialization
	void Start () {
		// Scales each template so the larger side of its bounds fits the smaller slot side. For
		// example, a 2x2 slot and bounds 4 wide by 1 high give a scale of 0.5, so the template
		// becomes 2 by 0.5.
		for(int i =0; i < vignettes.Count; i++)
		{
			// Redimentionné
			float scale = Mathf.Min(size.x, size.y) / Mathf.Max(vignettes[i].renderer.bounds.max.x-vignettes[i].renderer.bounds.min.x, vignettes[i].renderer.bounds.max.y-vignettes[i].renderer.bounds.min.y);
			vignettes[i].transform.localScale = vignettes[i].transform.localScale * scale;
			
			// Replacé
			vignettes[i].transform.position = new Vector3(posVignettes[i].x , posVignettes[i].y, vignettes[i].transform.position.z);
			
			// Génêre la copie
			copy.Insert(i,(GameObject)Instantiate(vignettes[i], vignettes[i].transform.position, vignettes[i].transform.rotation));
			
		}
	}
	
	void Update()
	{
		// Replace vignette si elle est éloignée
		for(int i = 0; i < copy.Count; i++)
		    {
			if(copy[i].transform.position != posVignettes[i] && !copy[i].GetComponent<Vignette>().draging)
			        {
				copy[i].transform.position = new Vector3(posVignettes[i].x , posVignettes[i].y, copy[i].transform.position.z);
				}
	        }
	}
	
	/// <summary>
	/// Only objects outside the clone list count here, so a clone in its slot is never destroyed.
	/// </summary>
	public void OnTriggerStay2D(Collider2D other)
	{
		// Si la vignette n'est pas une copie
		if(!copy.Contains(other.gameObject) &&  other.tag == "Vignette" && !other.GetComponent<Vignette>().draging)
		{
			// on detruit la vignette
			Destroy(other.gameObject);
		}
	}
	
	
	public void OnTriggerExit2D(Collider2D other)
	{
		// Si la vignette est une copie
		if(copy.Contains(other.gameObject))
		{
			// The departing clone is dropped from the list and left in the scene untracked. The
			// new clone takes its index and spawns at the template's slot position.
			int index = copy.IndexOf(other.gameObject);
			copy.RemoveAt(index);
			// Alors on en gènère une autre
			copy.Insert(index,(GameObject)Instantiate(vignettes[index], vignettes[index].transform.position, vignettes[index].transform.rotation));
		}
	}
	
	
}
