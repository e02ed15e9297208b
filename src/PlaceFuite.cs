/*
 * Runs a leak-fixing challenge. Start gives each leak its array index as an id and starts its
 * water particles and sound. When a leak is touched, Fuite1Touchee calls isTouchee with that id.
 * isTouchee then silences and disables that leak and counts it. When the count reaches the number
 * of leaks, the win effects play, the home button is hidden and the scene changes after delayEnd.
 */
using UnityEngine;
using System.Collections;

public class PlaceFuite : MonoBehaviour {

	public GameObject winFX;
	public GameObject winSound;
	public GameObject fuiteTouch;
	public GameObject bnt_home;
	public GameObject[] fuites;
	public GameObject[] waterFuites;
	int nbTouched;
	float delayEnd = 2f;

	// Use this for initialization
	void Start () {
		// waterFuites is indexed in step with fuites, so it needs at least as many entries, in
		// matching order.
		for(int i = 0; i < fuites.Length; i ++){
			fuites[i].GetComponent<Fuite1Touchee>().createID(i);
			fuites[i].SetLayerRecursive("ObjectOutside");
			foreach(ParticleSystem particle in waterFuites[i].GetComponentsInChildren<ParticleSystem>()){
				particle.Play();

			}
			fuites[i].audio.Play();
			fuites[i].GetComponentInChildren<SpriteRenderer>().sortingLayerName = "HouseInside";
		}
	}

	private void EndChallenge() {
		winFX.SetActive(true);
		winSound.audio.Play();
		StartCoroutine(End());
	}

	public void isTouchee(int idFuite){
		fuites[idFuite].GetComponent<Animator>().SetTrigger("Win");
		waterFuites[idFuite].SetActive(false);
		fuites[idFuite].GetComponent<BoxCollider2D>().enabled = false;
		fuites[idFuite].audio.Stop();
		fuiteTouch.audio.Play();
		nbTouched ++;
		// Each leak counts once, because Fuite1Touchee reports only its first touch and the
		// collider is turned off above.
		if(nbTouched == fuites.Length){
			EndChallenge();
		}
	}

	IEnumerator End() {
		bnt_home.SetActive(false);
		yield return new WaitForSeconds(delayEnd);
		MiniGameData.Instance.TransitionEndChallenge();
	}
}
