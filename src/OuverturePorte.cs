using UnityEngine;


public class OuverturePorte : MonoBehaviour
{
	EnableFront script;
	SetAnimationTouch script2;

	void Awake()
	{
		script = transform.parent.GetComponentInChildren<EnableFront>();
	}

	public void OnEnable()
	{
		if (gameObject.animation.IsPlaying ("Door_Closed")) 
		{
			script.enable ();
			if(script2 = gameObject.GetComponent<SetAnimationTouch>())
			{
				script2.OnTouch();
			}
		}
		else
		{
			script.disable ();
			if(script2 = gameObject.GetComponent<SetAnimationTouch>())
			{
				script2.OnTouch();
			}
		}
	}
}
