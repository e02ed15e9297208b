/*
 * Runs the base setup, then activates the chars object.
 */
using UnityEngine;

public class AtelierLetterEnter : AtelierEnter {

	
	public GameObject chars;
	
	
	GameObject perso;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		chars.SetActive(true);
		
		
	}

}
