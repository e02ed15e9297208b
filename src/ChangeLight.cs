using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Touchable light switch for one room; fades the room objects between the day tint and the unlit
/// house tint over smoothTime seconds.
/// </summary>
public class ChangeLight : Touchable
{
	public float smoothTime = 0.1F;

	public GameObject LampLight;
	public List<GameObject> roomsObjects;

	[Tooltip("Is there a rangement that don't affect the light in this room ?")]
	public  List<GameObject> rangementAlwaysWithLight;

	public enum EMouvement
	{
		TurnOff,
		TurnOn,
		OffToOn,
		OnToOff,
		NightToDay
	}

	// DATA
	private EMouvement lightSt;
	public EMouvement LightSt
	{
		get { return lightSt; }
	}
	private float t;
	private LightDetector pComp;

	/// <summary>
	/// Shared by every ChangeLight so objects with the same material given the same colour reuse one
	/// copy instead of each getting its own.
	/// </summary>
	private static Dictionary<string, Material> colorData= null;
	private void ChangeGameObjectColor ( List<GameObject> pList, Color pColorTarget )
	{
		foreach ( GameObject go in pList )
		{
			OnChange(go, pColorTarget);
		}
	}

	public void OnChange ( GameObject pGo, Color pColorTarget )
	{
		// Untagged-special objects get recoloured; "LighterThanNight" objects keep their colour,
		// and "DiplayDuringNight" objects are only shown at night, never tinted.
		if ( pGo == null || pGo.tag == "LighterThanNight" || pGo.tag == "DiplayDuringNight"  )
		{
			if ( pGo != null && pGo.tag == "DiplayDuringNight" )
			{
				if ( GSeason.Instance.IsNight )
					pGo.SetActive(true);
				else
					pGo.SetActive(false);
			}
			return;
		}

		if ( colorData == null )
			colorData = new Dictionary<string, Material>();

		if ( pGo != null && pGo.renderer != null )
		{
			if ( !pGo.name.Contains("Floor") && !pGo.name.Contains("FX") )
			{
				// Colour is packed as r + g*101 + b*10201 in hundredths (0 to 100 each), e.g.
				// (0.5, 0.2, 0.1) gives 50 + 2020 + 102010 = 104080, so tints that differ by less than
				// 0.01 share a material. The material's name comes first, so each material keeps its
				// own texture and shader.
				string key = pGo.renderer.sharedMaterial.name + "/" + ((int)(pColorTarget.r*100) + (int)(pColorTarget.g*100)*101 + (int)(pColorTarget.b*100)*10201);
				if ( colorData == null )
					colorData = new Dictionary<string, Material>();

				if ( !colorData.ContainsKey(key) )
				{
					// The cached material is a copy of the shared material of the first object with
					// that material and colour; the copy keeps the material's name.
					Material mat = new Material(pGo.renderer.sharedMaterial);
					mat.color = pColorTarget;
					colorData.Add(key, mat);
				}
					pGo.renderer.sharedMaterial = colorData[key];


			}

			else
				pGo.renderer.material.color = pColorTarget;

		}
		// Recurses into children so a whole room subtree takes the same tint.
		foreach ( Transform child in pGo.transform )
		{
			OnChange (child.gameObject, pColorTarget);
		}
	}


	public void ChangeColorWithLight( List<GameObject> pList )
	{
		foreach ( GameObject go in pList )
		{
			ChangeColorWithLight(go);
		}
	}
	public void ChangeColorWithLight ( GameObject go )
	{
		if ( go == null )
			return;

		// Only an unlit room at night darkens things; a carried object (attach with an owner) is
		// tinted like a character rather than like furniture.
		if ( lightSt == EMouvement.TurnOff && GSeason.Instance.IsNight )
		{
			if ( go.tag.Contains("Player") )
				OnChange(go, GSeason.Instance.characterWithoutLight);
			else
			{
				ObjectAttach pAttach = go.GetComponent<ObjectAttach>();
				if ( pAttach != null && pAttach.Owner != null )
					OnChange(go, GSeason.Instance.characterWithoutLight);
				else
					OnChange(go, GSeason.Instance.objectWithoutLight);
			}
		}
		else
			OnChange(go, GSeason.Instance.LightByDay);
	}


	void Update()
	{
		// Étant Immobile
		if ( lightSt == EMouvement.TurnOff || lightSt == EMouvement.TurnOn )
			return ;

		t += Time.deltaTime;
		Color pColor, pColorTarget;

		// Fade progress clamped to 1, e.g. with smoothTime 0.1 and 0.05s elapsed the rate is 0.5.
		float rate = Mathf.Min(t / smoothTime, 1.0F);

		// Chaine d'évolution de la lumière
		if ( lightSt == EMouvement.OffToOn || lightSt == EMouvement.NightToDay )
		{
			pColor = GSeason.Instance.LightByDay;
			pColorTarget = GSeason.Instance.HouseWithoutLight;
			if ( rate >= 1 )
			{
				if ( lightSt == EMouvement.OffToOn && GSeason.Instance.IsNight )
					lightSt = EMouvement.TurnOn;
				else
					lightSt = EMouvement.TurnOff;
			}
		}
		else
		{
			pColor = GSeason.Instance.HouseWithoutLight;
			pColorTarget = GSeason.Instance.LightByDay;
			if ( rate >= 1 )
			{
				lightSt = EMouvement.TurnOff;
			}
		}

		// Lerp from target to start, so at rate 0 the room shows the target tint and at rate 1 the
		// start tint.
		ChangeGameObjectColor( roomsObjects, Color.Lerp(pColorTarget, pColor, rate));
		if ( pComp != null && pComp.TemporyObjects != null )
			ChangeColorWithLight(pComp.TemporyObjects);
		
		// Storage listed here is reset to the day tint every fading frame, after the room has been
		// tinted.
		ChangeGameObjectColor(rangementAlwaysWithLight, GSeason.Instance.LightByDay);
	}

	public void TurnLightOn()
	{
		if ( LampLight != null )
			LampLight.SetActive(true);

		// By day the light is marked on straight away, so the fade below is skipped.
		if ( !GSeason.Instance.IsNight )
					lightSt = EMouvement.TurnOn;

		if ( lightSt == EMouvement.TurnOff )
			lightSt = EMouvement.OffToOn;
	}
	public void TurnLightOff()
	{
		if ( LampLight != null )
			LampLight.SetActive(false);
		
		if ( !GSeason.Instance.IsNight )
		{
			if ( lightSt == EMouvement.TurnOff )
				lightSt = EMouvement.OffToOn;
			else
				lightSt = EMouvement.TurnOff;
		}

		if ( lightSt == EMouvement.TurnOn )
			lightSt = EMouvement.OnToOff;
	}

	public void ForceLightOff()
	{
		lightSt = EMouvement.OnToOff;
		LampLight.SetActive(false);
	}

	/// <summary>
	/// Restarting t makes every touch begin a fresh fade from zero.
	/// </summary>
	public override void OnTouch()
	{
		if ( lightSt == EMouvement.TurnOff )
			TurnLightOn();
		else
			TurnLightOff();

		t = 0;
	}

	// Use this for initialization
	void Start () 
	{
		// The detector is searched among the siblings' children, so this script needs a parent.
		pComp = transform.parent.GetComponentInChildren<LightDetector>();
	}
}
