/*
 * Debug button showing the current season and stepping to the next of four values, wrapping 3 back
 * to 0.
 */
using UnityEngine;

public class SeasonSwitcher : MonoBehaviour {
	

	void OnGUI(){

		if(GUI.Button(new Rect(10,10, 120,30), "Current "+GSeason.Instance.CurrentSeason)){
			GSeason.Instance.CurrentSeason = (GSeason.ESeason)(((int)(GSeason.Instance.CurrentSeason)+1)%4);
		}
	}
}
