/*
 * On enable, switches off the press gestures of the listed objects. On disable, activates the
 * Other object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DesactiveButtonsOnParentalControl : MonoBehaviour {
	public List<GameObject> Objets;
	public GameObject Other;
	public void OnEnable()
		{
		foreach(GameObject g in Objets)
			{
				if(g.GetComponent<TouchScript.Gestures.PressGesture>() != null)
					{
						g.GetComponent<TouchScript.Gestures.PressGesture>().enabled = false;
					}
			}
		}
	public void OnDisable()
		{
			Other.SetActive(true);
		}
}
