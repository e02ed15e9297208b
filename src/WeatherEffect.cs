/*
 * A weather particle that hides itself on its first collision, so its emitter can reuse it.
 */
using UnityEngine;

public class WeatherEffect : MonoBehaviour
{
	[HideInInspector]
	public WeatherEffectEmitter pParent;

	protected virtual void OnCollisionEnter2D(Collision2D coll)
	{
		//disable effect
		gameObject.SetActive (false);
	}
}
