/*
 * Hides the first child for 2 s each time the object is enabled, then shows it again. DelayEnd
 * calls EndMenuChallenge after half a second. The object needs at least one child.
 */
using UnityEngine;
using System.Collections;

public class ReturnInGame : MonoBehaviour {

	float delayEnd = 0.5f;

	public void	OnEnable() {
		StartCoroutine(DisplayMeChild());
	}
	
	IEnumerator DisplayMeChild() {
		transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		transform.GetChild(0).gameObject.SetActive(true);
	}

	public void DelayEnd() {
		StartCoroutine(End());
	}
	
	IEnumerator End() {
		yield return new WaitForSeconds(delayEnd);
		MiniGameData.Instance.EndMenuChallenge();
	}
}
