/*
 * Each touch plays the clip, steps the target's renderer to the next material in the list,
 * wrapping at the end, and carries the current tint over.
 */
using UnityEngine;

public class ChangeWallpapers : Touchable 
{

	[SerializeField]
	Material[] materialslist;

	[SerializeField]
	GameObject Target;

	[SerializeField]
	AudioClip clip;
	Renderer pRenderer;
	int index;

	// Use this for initialization
	void Start () 
	{
		if ( Target == null )
			Target = gameObject;

		pRenderer = Target.renderer;
		pRenderer.material = materialslist[index];
	}
	
	public override void OnTouch()
	{
		if ( clip != null )
			AudioSource.PlayClipAtPoint(clip, transform.position);
		else
			Debug.LogError ( "No clip on wallpaper " + name);

		// The tint is read before the swap so the new material keeps it.
		Color pColor = pRenderer.material.color;

		index += 1;
		index = index % materialslist.Length;

		pRenderer.material = materialslist[index];
		pRenderer.material.color = pColor;
	}
}
