using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

/// <summary>
/// Lets the item be dragged while enabled: switching it off freezes a placed item, switching it on
/// makes it usable again.
/// </summary>
public class ScriptCafe : MonoBehaviour
{
	void OnEnable()
	{
		SetDrag(true);
	}

	void OnDisable()
	{
		SetDrag(false);
	}

	void SetDrag(bool drag)
	{
		if (GetComponent<PanGesture>() != null)
			GetComponent<PanGesture>().enabled = drag;
		if (GetComponent<SimplePanGesture>() != null)
			GetComponent<SimplePanGesture>().enabled = drag;
	}
}
