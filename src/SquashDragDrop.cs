using UnityEngine;

/// <summary>
/// Squash while dragging; only its axis choice is used, by ScriptCafe2's settings.
/// </summary>
public class SquashDragDrop : MonoBehaviour
{
	/// <summary>
	/// Axis the squash follows: both, only X, or only Y, like ScriptCafe2.TypeDeMouvement.
	/// </summary>
	public enum MouvementType
	{
		XY,
		OnlyX,
		OnlyY
	}
}
