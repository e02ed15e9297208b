using UnityEngine;
using System.Collections;

/// <summary>
/// Short squash and stretch of Target's scale, which ends back at its size. Started by the
/// "StartSquash" message; Target defaults to this object.
/// </summary>
public class SquashTouch : MonoBehaviour
{
	public GameObject Target;

	[Tooltip("Nombre d'images que dure le squash")]
	public int frames = 12;
	[Tooltip("Ecrasement maximum, 0.2 = 20%")]
	public float amplitude = 0.2f;

	GameObject squashed;
	Vector3 baseScale;

	public void StartSquash()
	{
		if (Target == null)
			Target = gameObject;

		// A squash still running is cut short and its target put back to its size first.
		StopAllCoroutines();
		if (squashed != null)
			squashed.transform.localScale = baseScale;

		StartCoroutine(Squash(Target));
	}

	IEnumerator Squash(GameObject pTarget)
	{
		squashed = pTarget;
		baseScale = pTarget.transform.localScale;

		for (int i = 1; i <= frames; i++)
		{
			yield return null;
			if (pTarget == null)
				break;
			// Damped wave: flattens first, then stretches up, then settles.
			float k = (float)i / frames;
			float s = amplitude * Mathf.Sin(k * Mathf.PI * 2) * (1 - k);
			pTarget.transform.localScale = new Vector3(baseScale.x * (1 + s), baseScale.y * (1 - s), baseScale.z);
		}

		if (pTarget != null)
			pTarget.transform.localScale = baseScale;
		squashed = null;
	}
}
