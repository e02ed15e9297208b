/*
 * Ends the dino cleaning once every dirt block is gone. Start counts the children of Blocs, and
 * each DirtDestroyed message takes one off. At zero, FinishGame plays the win effects, while End
 * hides the home button and transitions after 6.5 s.
 */
using UnityEngine;
using System.Collections;

public class FinAtelierDino : MonoBehaviour {

	public GameObject dirtFX;
	public GameObject dino;
	public GameObject winFX;
	
	public GameObject frotteAudio;
	public GameObject winAudio;
	public GameObject dinoSound;
	
	public GameObject bnt_home;
	
	// Use this for initialization
	void Start () {
		
		NbDirt = transform.FindChild("Blocs").transform.childCount;	
	}
	
	void FinishGame() {
		
		dirtFX.SetActive(false);
		
		
		frotteAudio.audio.Stop();

		
		dino.GetComponent<Animator>().SetTrigger("Win");
		
		
		winFX.SetActive(true);
		
		dinoSound.audio.PlayDelayed(0.25f);
		
		winAudio.audio.PlayDelayed(2.0f);
		
		StartCoroutine(End());
	}
	
	int NbDirt;
	
	void DirtDestroyed() {
		NbDirt--;
		
		if (NbDirt == 0) {
			FinishGame();
		}
	}
	
	
	float delayEnd = 6.5f;
	
	
	
	IEnumerator End()
	{
		bnt_home.SetActive(false);
		
		yield return new WaitForSeconds(delayEnd);
		
		MiniGameData.Instance.TransitionEndChallenge();
	}
}
