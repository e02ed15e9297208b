/*
 * A touchable day and night switch that sets GSeason's night flag, plays star animations, and
 * locks itself for delay seconds after each use.
 */
using UnityEngine;
using System.Collections;

public class NightSwitch : Touchable
{
	public float delay = 2;
	[SerializeField]
	private Animator[] Stars;

	private bool isOn = true;

	private bool isLock = false;
	public bool IsLock { get { return isLock; } }

	protected override void OnEnable()
	{
		base.OnEnable();
		// When the scene starts at night the switch shows the moon, swaps the skybox to night and
		// brings the stars in, then locks as after a touch.
		if(GSeason.Instance.IsNight)
		{
			isOn = false;
			GSeason.Instance.pReserve.CSwitchColorSkyBox(GSeason.Instance.SkyboxDay, GSeason.Instance.SkyboxNight);
			foreach(Animator pSt in Stars)
			{
				pSt.Play("Star_In");
			}
			GetComponent<Animator>().Play("Moon");
			StartCoroutine(RngStars());
			StartCoroutine(Unlock());
		}
	}	

	public override void OnTouch()
	{
		if(!isLock)
		{
			string action = string.Empty;	
			if(!isOn)
			{
			action = "Star_Out";

			}
			else
			{
			action = "Star_In";
			StartCoroutine(RngStars());
			}
			// isOn true means day, so a touch while on sets night before the flag flips.
			GSeason.Instance.IsNight = isOn;
			isOn = !isOn;
			foreach(Animator pSt in Stars)
			{
				pSt.Play(action);
			}
			StartCoroutine(Unlock());
		}
			
	}

	IEnumerator Unlock()
	{
		// The collider is off during the lock, so touches cannot reach the switch.
		collider2D.enabled = false;
		isLock = true;
		yield return new WaitForSeconds(delay);
		collider2D.enabled = true;
		isLock = false;
	}

	IEnumerator RngStars()
	{
		yield return new WaitForSeconds(0.5f);
		foreach(Animator pSt in Stars)
		{
			pSt.Play("Star_Loop", -1, Random.Range(0.1f, 1));
		}
	}
}
