using UnityEngine;

public class SwitchLight : Touchable
{
	public Light linkedLight; // light to swith On and OFF


	[SerializeField]
	override public void OnTouch()
	{
		// Each touch flips the light, so two touches bring it back to its starting state.
		linkedLight.enabled = !linkedLight.enabled;
	}
}
