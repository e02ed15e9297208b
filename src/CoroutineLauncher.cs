/*
 * Registers itself in Awake as GSeason.Instance.pReserve to host coroutines; CSwitchColorSkyBox
 * fades the main camera's background from one color to another.
 */
using UnityEngine;
using System.Collections;

public class CoroutineLauncher : MonoBehaviour {

	void Awake(){
		GSeason.Instance.pReserve = this;
	}

	public void CSwitchColorSkyBox(Color from,Color to){

		StartCoroutine(SwitchColorSkyBox(from,to));
	}
	
	IEnumerator SwitchColorSkyBox(Color from,Color to) {
		
		float smoothTime = 0.5f;
		float t = 0.0f;
		
		while (t < 1) 
		{
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
			// progress reaches 1 at t = 0.5 s, but the loop runs until t reaches 1, holding the
			// final color.
			float progress = Mathf.Min(t / smoothTime, 1.0f);
			Camera.main.backgroundColor = Color.Lerp (from,to, progress); 

		}
	}
}
