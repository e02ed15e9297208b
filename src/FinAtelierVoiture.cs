/*
 * Watches deletedDirt, which CleanDirt raises, and when it equals numberOfDirt runs the car win
 * sequence once, then leaves the challenge after 3 s.
 */
using UnityEngine;
using System.Collections;

public class FinAtelierVoiture : MonoBehaviour {

	public int numberOfDirt;
	
	public int deletedDirt;
	private int somme;
	
	bool isPlaced;
	
	public GameObject cleanCarFX;
	public GameObject sponge;
	public GameObject soapFX;
	public GameObject anim ;
	
	public GameObject winFX;
	public GameObject winSound;
	
	public GameObject spongeFrotte;
	
	public GameObject bnt_home;
	
	public GameObject[] dirts;

	float delayEnd = 3.0f;
	
	 void Update () {
	
		if (deletedDirt == numberOfDirt && !isPlaced)
		{
			Debug.Log ("Mission réussie !!");
			
			cleanCarFX.particleSystem.Play();
			// Marks the sponge's ActivateSoap as clean so later car contacts no longer restart the
			// soap particles.
			sponge.GetComponent<ActivateSoap>().desactivateSoap(soapFX);
			anim.GetComponent<Animator>().SetTrigger("Win");
			
			gameObject.audio.Play();
			
			
			winFX.SetActive(true);
			
			winSound.audio.PlayDelayed(2.0f);
			
			spongeFrotte.audio.Stop();
			
			isPlaced = true;
			
			StartCoroutine(End());
		}
	
	}
	
	
	
	IEnumerator End()
	{
		// The home button stays hidden for the whole wait.
		bnt_home.SetActive(false);
		
		yield return new WaitForSeconds(delayEnd);
		
		MiniGameData.Instance.TransitionEndChallenge();
	}
}
