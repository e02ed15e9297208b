/*
 * Plays the win sequence once every part is placed. PlaceBodyParts raises and lowers partPlaced.
 * Update compares it with numberOfParts each frame and, on a match, sets isPlaced so the two
 * coroutines start only once. LevelEnd waits 2 s, then plays sounds, shows winFX, fires the "Win"
 * triggers and activates objects. End hides the home button at once and changes scene after 7 s.
 */
using System.Collections;
using UnityEngine;

public class FinAtelierRobot : MonoBehaviour
{
	private bool isPlaced= false;
	public GameObject[] partsToEnable;
	public GameObject[] partsToSetActive;
	public GameObject[] partsOfPuzzle;
	public GameObject bnt_home;
	public int numberOfParts;
	bool oneTime = false;
	public int  partPlaced = 0;
	public GameObject winFX;
	public GameObject winSound;
	float delayEnd =7f;
	
	void Update() {

	if (partPlaced == numberOfParts && !isPlaced) {
		StartCoroutine(LevelEnd());
		isPlaced = true;
		StartCoroutine(End());
		}
	}

	IEnumerator LevelEnd() {
		yield return new WaitForSeconds(2f);
		gameObject.audio.Play();
		winFX.SetActive(true);
		winSound.audio.PlayDelayed(2f);
		for(int ind = 0;ind < partsToEnable.Length;ind++) {
					partsToEnable[ind].GetComponent<Animator>().SetTrigger("Win");
				}
		for(int ind = 0;ind < partsToSetActive.Length;ind++) {
			partsToSetActive[ind].SetActive(true);
				}
	}

	IEnumerator End() {
		bnt_home.SetActive(false);
		yield return new WaitForSeconds(delayEnd);
		MiniGameData.Instance.TransitionEndChallenge();
	}
}
