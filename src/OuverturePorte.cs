/*
 * On enable, shows the sibling EnableFront if the legacy animation "Door_Closed" is playing and
 * hides it otherwise. In both cases it then forwards a touch to this object's SetAnimationTouch,
 * if there is one.
 */
using UnityEngine;


public class OuverturePorte : MonoBehaviour
{
	EnableFront enableFront;
	SetAnimationTouch animationTouch;

	void Awake()
	{
		enableFront = transform.parent.GetComponentInChildren<EnableFront>();
	}

	public void OnEnable()
	{
		if (gameObject.animation.IsPlaying ("Door_Closed")) 
		{
			enableFront.enable ();
			if(animationTouch = gameObject.GetComponent<SetAnimationTouch>())
			{
				animationTouch.OnTouch();
			}
		}
		else
		{
			enableFront.disable ();
			if(animationTouch = gameObject.GetComponent<SetAnimationTouch>())
			{
				animationTouch.OnTouch();
			}
		}
	}
}
