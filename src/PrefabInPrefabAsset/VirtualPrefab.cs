using UnityEngine;

namespace PrefabInPrefabAsset
{
	[ExecuteInEditMode]
	public class VirtualPrefab : MonoBehaviour {
		/// <summary>
		/// Also runs in the editor; on objects not named "&gt;PrefabInPrefab..." the component
		/// removes itself.
		/// </summary>
		void Awake() {
			if(!name.StartsWith(">PrefabInPrefab"))
			{
				Debug.LogError("This is dummy script.");
				DestroyImmediate(this);
				return;
			}

			// We don't want the VirtualePrefab gameobject to be in the scene when playing
		    if (Application.isPlaying) {
				Destroy(gameObject);
			}
		}
	}
}
