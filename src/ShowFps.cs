/*
 * Counts Update calls; every 0.1 s a coroutine divides the count by elapsed time to get the frame
 * rate and keeps the lowest value. The R button resets that minimum to the current value.
 */
using UnityEngine;
using System.Collections;

public class ShowFps : MonoBehaviour {

	int count =0;
	float time = 0.1f;
	float lastValue=0;
	float minValue = 2000;

	float pTime =0;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine( UpdateFps());
		pTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		count +=1;
	}
	
	void OnGUI()
	{
		// Truncates to one decimal: 59.87 becomes 598, then 59.8.
		GUI.Label(new Rect(25,50,120,120), "Current: "+(int)(lastValue*10)/10f+" fps");
		GUI.Label(new Rect(25,75,120,120), "Min: "+((int)(minValue*10))/10f+" fps");

		if(GUI.Button(new Rect(2.5f,75,25,20),"R"))
		{
			minValue = lastValue;
		}
	}

	IEnumerator UpdateFps()
	{
		yield return new WaitForSeconds(time);
		lastValue = count/(Time.time-pTime);
		if(lastValue<minValue)
		{
			minValue = lastValue;
		}
		count =0;
		pTime = Time.time;

		StartCoroutine( UpdateFps());
	}
}
