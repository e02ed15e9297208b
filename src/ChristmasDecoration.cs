/*
 * Touchable ornament that, when touched, asks the ChristmasTree above it to cycle its sprite.
 */
using UnityEngine;

public class ChristmasDecoration : Touchable {
	ChristmasTree pTree;
	// Use this for initialization
	void Start () 
	{
		pTree = gameObject.GetComponentInParent<ChristmasTree>();
	}
	

	public override void OnTouch()
	{
		pTree.ChangeDecoration(gameObject);
	}
}
