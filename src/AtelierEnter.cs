/*
 * Holds back the challenge start until 1.5 seconds after the shared transition timer. It then
 * hands the main camera, this scene's camera and this object to the mini-game data, but only when
 * that data's datas and scroller are both set.
 */
using UnityEngine;
using System.Collections;

public class AtelierEnter : MonoBehaviour {
	public GameObject pCamera;
	float timeTransition = 1.5f;
	public virtual void Start()
		{
			if(MiniGameData.Instance.pDatas != null && MiniGameData.Instance.pScroller != null)
			{
				pCamera.SetActive(false);
			}
			
			StartCoroutine(StartChallenge());
		}

	IEnumerator StartChallenge()
		{
			// For example, a timer of 10.0 and a current time of 10.4 leave 1.1 seconds to wait.
			// After 11.5 the value is negative and the wait is skipped.
			float waitDelay = timeTransition - (Time.time - MiniGameData.Instance.StartTrasitionTimer);
			if(waitDelay > 0)
				{
				yield return new WaitForSeconds(waitDelay);
				}

			if(MiniGameData.Instance.pDatas != null && MiniGameData.Instance.pScroller != null)
				{
					MiniGameData.Instance.ChallengeLoadingComplete(Camera.main.gameObject, pCamera, gameObject);
				}
		}
}
