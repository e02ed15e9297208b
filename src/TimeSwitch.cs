/*
 * Debug button that shows Day or Night and toggles GSeason.Instance.IsNight.
 */
using UnityEngine;

public class TimeSwitch : MonoBehaviour {
	
	void OnGUI(){

		if(GUI.Button(new Rect(10,10, 120,30), "Current "+((!GSeason.Instance.IsNight)?"Day":"Night"))){
			GSeason.Instance.IsNight = !GSeason.Instance.IsNight;
		}
	}
}
