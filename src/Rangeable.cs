/*
 * Holds a serialized ratio and shrink flag, exposed through plain properties that store any value
 * unchecked.
 */
using UnityEngine;



public class Rangeable : MonoBehaviour {

	[SerializeField] private float ratio;
	[SerializeField] private bool isShrinked;
	
	public float Ratio
	{
		get
		{
			return ratio;
		}
		
		set
		{
			ratio = value;
		}
	}

	public bool IsShrinked
	{
		get
		{
			return isShrinked;
		}

		set
		{
			isShrinked = value;
		}
	}
}
