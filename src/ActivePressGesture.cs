/*
 * Half a second after each enable, switches on the press gesture of every listed object that has
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ActivePressGesture : MonoBehaviour {
	public List<GameObject> Objets;
	public void OnEnable()
		{
			StartCoroutine(Action());
		}
	
	private IEnumerator Action()
		{
			yield return new WaitForSeconds(.5f);
				foreach(GameObject g in Objets)
					{
						// Listed objects without a press gesture are skipped.
						if(g.GetComponent<TouchScript.Gestures.PressGesture>() != null)
						{
							g.GetComponent<TouchScript.Gestures.PressGesture>().enabled = true;
						}
					}
			}
}
