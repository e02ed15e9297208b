/*
 * Finishes the puzzle when partPlaced, set from outside, reaches 5.
 */
using UnityEngine;
using System.Collections;

public class countResult : MonoBehaviour {
	
	public GameObject blocR;
	public GameObject blocL;
	
	public GameObject winFX;
	public GameObject winSound;
	public GameObject home_bnt;
	public ParticleSystem disableAtEnd; 
	
	public int numberOfParts;
	bool oneTime;
	
	
	
	
	private bool isPlaced = true;
	
	
	private float delayEnd = 4f;	
	
	public int  partPlaced = 0;

	public GameObject[] partsOfPuzzle;
	
	
	void FixedUpdate () {
		
		// While the count is 5, each physics step starts FinAtelier; isPlaced starts true, so the
		// win block waits until the first of these clears it 0.5 s later.
		if (partPlaced == 5 ){
			StartCoroutine(FinAtelier());
			if(!isPlaced){

				gameObject.audio.PlayDelayed(0.25f);
				blocL.GetComponent<Animator>().SetTrigger("Win");
				blocR.GetComponent<Animator>().SetTrigger("Win");
				winFX.SetActive(true);
				winSound.audio.Play();
				disableAtEnd.Stop();
				// Resetting the count stops the win block and any further FinAtelier starts.
				partPlaced =0;
				StartCoroutine(EndChallenge());
			}
		}
	}
	
	IEnumerator FinAtelier()
	{
		home_bnt.SetActive(false);
		
		yield return new WaitForSeconds(.5f);
		
		isPlaced = false;
	}
	
	IEnumerator EndChallenge()
	{
		yield return new WaitForSeconds(delayEnd);
		
		MiniGameData.Instance.TransitionEndChallenge();
	}

}
