/*
 * ExecuteActivation turns on every object in objToActive and then turns off every object in
 * objToDesactive. An object listed in both ends up inactive because deactivation runs second.
 */
using UnityEngine;

public class FunctionActivate : MonoBehaviour 
{
	public System.Collections.Generic.List<GameObject> objToActive = new System.Collections.Generic.List<GameObject>(); 
	public System.Collections.Generic.List<GameObject> objToDesactive = new System.Collections.Generic.List<GameObject>();

    public void ExecuteActivation()
    {
        foreach (GameObject go in objToActive)
		{
			go.SetActive(true);
		}
		
		foreach (GameObject go in objToDesactive)
		{
			go.SetActive(false);
		}
    }
}
