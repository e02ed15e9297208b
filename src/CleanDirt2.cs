/*
 * Each Knife contact or continued contact, at most one per second, plays a Click animation; the
 * third sends DirtDestroyed up the hierarchy and destroys this object 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class CleanDirt2 : MonoBehaviour {

	
	public void OnTriggerEnter2D  (Collider2D  other) {
		
		if(other.gameObject.tag == "Knife" && (Time.time - pTimer) > 1f){
			
		gameObject.GetComponent<Animator>().SetTrigger("Click");
		
		if(++counter > 2)
		{
			SendMessageUpwards("DirtDestroyed");
			StartCoroutine(DelayDestroy());
		}
		
		pTimer = Time.time;
		
		}
	}
	
	public void OnTriggerStay2D  (Collider2D  other) {
		OnTriggerEnter2D(other);
	 
	}
	
	int counter = 0;
	
	float pTimer;
	
	IEnumerator DelayDestroy () {
		yield return new WaitForSeconds(0.1f);
		
		Destroy(gameObject);	
	}
	
}
