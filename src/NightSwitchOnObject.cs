/*
 * Forwards a touch to the scene's NightSwitch only when exactly one flag is set, it matches the
 * current time of day, and the switch is unlocked.
 */
using UnityEngine;

public class NightSwitchOnObject : Touchable {
    public bool switchOnlyByNight;
    public bool switchOnlyByDay;
	
	public override void OnTouch ()
	{
	    if (GSeason.Instance.IsNight && !switchOnlyByDay && switchOnlyByNight || !GSeason.Instance.IsNight && switchOnlyByDay && !switchOnlyByNight)   
        {
		NightSwitch pNS = FindObjectOfType<NightSwitch>();
		if(pNS.IsLock == false)
			{
				pNS.gameObject.SendMessage("OnTouch");
			}
		}

	}
}
