/*
 * Each enable puts this object's particle renderer on sortingLayerName.
 */
using UnityEngine;

public class FX_CustomSortingLayer : MonoBehaviour {
	public string sortingLayerName;
	

	void OnEnable () {
		particleSystem.renderer.sortingLayerName = sortingLayerName;
	}
}
