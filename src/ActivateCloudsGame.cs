/*
 * Turns on the assigned cloud launcher whenever this component is enabled.
 */
using UnityEngine;

public class ActivateCloudsGame : MonoBehaviour {
	
	[SerializeField] GameObject   cloudLauncher;
	
	void OnEnable () {
		cloudLauncher.SetActive(true);
	}
	
	void OnDisable () {
		
	}
}
