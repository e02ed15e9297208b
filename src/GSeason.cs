using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain class, not a MonoBehaviour, created on first use. Holds day or night and the season, and
/// pushes every change to the registered blocks and season switches.
/// </summary>
public class GSeason
{
	public enum ESeason
	{
		Spring,
		Summer,
		Autumn,
		Winter
	}

	// Singleton values
	private GSeason()
	{
	}
	private static GSeason instance = null;
	public static GSeason Instance
	{
		get
		{
			if (instance == null)
				instance = new GSeason();
			return instance;
		}
	}

	// Tints
	public Color LightByDay = Color.white;
	public Color LightOutsideByNight = new Color(0.35f, 0.4f, 0.65f);
	public Color HouseWithoutLight = new Color(0.4f, 0.42f, 0.6f);
	public Color characterWithoutLight = new Color(0.55f, 0.58f, 0.78f);
	public Color objectWithoutLight = new Color(0.45f, 0.48f, 0.68f);
	public Color SkyboxDay = new Color(0.55f, 0.8f, 0.95f);
	public Color SkyboxNight = new Color(0.05f, 0.08f, 0.22f);

	/// <summary>
	/// Lent by CoroutineLauncher, since this class cannot run coroutines itself.
	/// </summary>
	public CoroutineLauncher pReserve;

	private List<NightByBlocks> blocks = new List<NightByBlocks>();
	private List<SeasonSwitch> seasonObjects = new List<SeasonSwitch>();

	private bool isNight = false;
	public bool IsNight
	{
		get { return isNight; }
		set
		{
			// Set first, because the blocks and lights read it while switching.
			isNight = value;
			blocks.RemoveAll(b => b == null);
			foreach (NightByBlocks pBlock in blocks)
			{
				pBlock.SwitchColor(isNight ? LightOutsideByNight : LightByDay);
				if (pBlock.BlocksLights == null)
					continue;
				// Lights come on at night and go off by day, as in NightByBlocks.Start.
				foreach (ChangeLight pLight in pBlock.BlocksLights)
				{
					if (pLight == null)
						continue;
					if (isNight)
						pLight.TurnLightOn();
					else
						pLight.TurnLightOff();
				}
			}
			if (pReserve != null)
			{
				if (isNight)
					pReserve.CSwitchColorSkyBox(SkyboxDay, SkyboxNight);
				else
					pReserve.CSwitchColorSkyBox(SkyboxNight, SkyboxDay);
			}
		}
	}

	private ESeason currentSeason = ESeason.Spring;
	public ESeason CurrentSeason
	{
		get { return currentSeason; }
		set
		{
			currentSeason = value;
			seasonObjects.RemoveAll(s => s == null);
			// A copy, since ApplySeason can disable objects that register again on enable.
			foreach (SeasonSwitch pSwitch in seasonObjects.ToArray())
			{
				if (pSwitch != null)
					pSwitch.ApplySeason(currentSeason);
			}
		}
	}

	public void ReferenceNewBlock(NightByBlocks pBlock)
	{
		if (pBlock != null && !blocks.Contains(pBlock))
			blocks.Add(pBlock);
	}

	public void ReferenceObject(SeasonSwitch pObj)
	{
		if (pObj != null && !seasonObjects.Contains(pObj))
			seasonObjects.Add(pObj);
	}
}
