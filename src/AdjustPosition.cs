/*
 * Rotates megaBlock with iTween when touched: an object named ClickLeft turns it to z = -24
 * degrees and one named ClickRight to +24, each over two seconds.
 */
using UnityEngine;

public class AdjustPosition : ExtendedTouchable 
{
	public GameObject megaBlock;
	[SerializeField] GameObject[] blocks;
	bool isOk;
	bool oneTime;
	
	void Start()
	{
	}
	
	void Update ()
	{
	}
	
	
	public override void OnTouch()
	{
		if(name == "ClickLeft")
		{
			Debug.Log("Left");
			iTween.RotateTo(megaBlock, new Vector3(0,0,-24), 2);
		}
		
		if(name == "ClickRight")
		{
			iTween.RotateTo(megaBlock, new Vector3(0,0,24), 2);
			Debug.Log("Right");
		}
		
	}
	
	public override void OnRelease()
	{
		
	}
}
