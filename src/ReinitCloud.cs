/*
 * Touching clears the cloud's particles and plays this object's sound.
 */
using UnityEngine;

public class ReinitCloud : Touchable {
	
	public GameObject cloud;
	
	public override void OnTouch (){
		
		cloud.particleSystem.Clear();
		gameObject.audio.Play();
		
	}
}
