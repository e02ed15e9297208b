/*
 * Sends the object back to its Start position whenever a pan gesture on it ends, 0.05 s later, and
 * plays a failure sound. PlaceBodyParts turns this component off while a part sits on its target,
 * so a correct placement is not undone.
 */
using System;
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine.UI;

public class ReplaceStethoscope : MonoBehaviour {

	private Vector3 posInitiale;
	public GameObject soundEchec;
	
	public void Start() {
		posInitiale=gameObject.transform.position;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable lets the enabled flag switch the snap-back
	/// on and off without stacking handlers.
	/// </summary>
	public void OnEnable() {
		gameObject.GetComponent<SimplePanGesture> ().PanCompleted += HandlePanCompleted;
	}

	public void OnDisable() {
		gameObject.GetComponent<SimplePanGesture> ().PanCompleted -= HandlePanCompleted;
	}

	private void HandlePanCompleted(object sender, EventArgs e) {
		StartCoroutine(Action());
	}
	IEnumerator Action()
	{
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.position = posInitiale;
		soundEchec.audio.Play();
	}


}
