/*
 * A raindrop that waters any vegetable spot on furniture it enters, marked as rain, then hides
 * itself.
 */
using UnityEngine;

public class WeatherEffectRain : WeatherEffect
{

	protected void OnTriggerEnter2D (Collider2D other)
	{
		//water nearest vegeetable
		if(other.tag == "Furniture")
		{
			if(other.GetComponent<VegetablePoper>() != null)
			{
				other.GetComponent<VegetablePoper>().ReciveWater(true);
			}
		}

		OnCollisionEnter2D(null);
	}
}
