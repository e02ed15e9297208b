/*
 * Draws by emitting cloud particles and playing this object's sound while any collider is inside
 * the trigger, stopping both on exit; Start silences both.
 */
using UnityEngine;

public class drawCloud : MonoBehaviour {
	
	public GameObject cloud;
	
	bool isOnTarget;
	
	
	// Use this for initialization
	void Start () {
		
		cloud.particleSystem.Stop();
		
		audio.Stop();
	}
	
	public void OnTriggerEnter2D  (Collider2D  other) {
		
			cloud.particleSystem.Play();
		
			audio.Play();
	 
	}
 
	
	public void OnTriggerExit2D  (Collider2D  other) {
		
		cloud.particleSystem.Stop();
		
		audio.Stop();
	 
	}
	
	
}
