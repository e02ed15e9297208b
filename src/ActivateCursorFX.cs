/*
 * Plays the dirt particles and rubbing sound while touched and stops both on release; Start stops
 * them so nothing runs before the first touch.
 */
using UnityEngine;

public class ActivateCursorFX : ExtendedTouchable {

	public ParticleSystem dirt;
	public AudioSource frotteAudio;
	
	bool isTouched;
	
	// Use this for initialization
	void Start () {
		dirt.Stop();
		frotteAudio.Stop();
	}
	
	public override void OnTouch	()
	{
		dirt.Play();
		frotteAudio.Play();
	}

	
	public override void OnRelease()
	{
		dirt.Stop();
		frotteAudio.Stop();
	}
}
