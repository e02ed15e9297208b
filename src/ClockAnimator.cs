/*
 * Turns two hand transforms to show the current local time. Start sets them once and starts a
 * coroutine that waits sixty seconds, updates them again, then restarts itself.
 */
using UnityEngine;
using System;
using System.Collections;

public class ClockAnimator : MonoBehaviour 
{
	
	private const float hoursToDegrees = 360/12;
	private const float minutesToDegrees = 360/60;
	
	public Transform hours;
	public Transform minutes;
	
	public bool analog;
	
	// Use this for initialization
	void Start () 
	{
		UpdateClock();
		StartCoroutine(AutoClockUpdate());
	}
	
	/// Mets à jour l'heure toutes les minutes
	IEnumerator AutoClockUpdate()
	{
		yield return new WaitForSeconds(60);
		UpdateClock();
		StartCoroutine(AutoClockUpdate());
	}
	
	/// Mets à jour l'heure
	void UpdateClock()
	{
		if (analog)
		{
			TimeSpan time = DateTime.Now.TimeOfDay;
			// Analog mode uses fractional totals, so at 3:30 the hour hand sits at 3.5 × -30 =
			// -105 degrees. The negative sign turns the hands clockwise around Z.
			hours.localRotation = Quaternion.Euler(0, 0, (float)time.TotalHours * -hoursToDegrees);
			minutes.localRotation = Quaternion.Euler(0, 0, (float)time.TotalMinutes * -minutesToDegrees);
		}
		else
		{
			DateTime time = DateTime.Now;
			hours.localRotation = Quaternion.Euler(0, 0, time.Hour * -hoursToDegrees);
			minutes.localRotation = Quaternion.Euler(0, 0, time.Minute * -minutesToDegrees);
		}
	}
	

}
