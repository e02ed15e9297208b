using UnityEngine;

namespace OpenSource
{
	/// <summary>
	/// Tells whether a screen point lies on an object, for instance to check that a release is still
	/// over the button that was pressed.
	/// </summary>
	public static class TouchHit
	{
		/// <summary>
		/// True when a collider of target, or of one of its children, is under screenPosition.
		/// </summary>
		public static bool RayHit(GameObject target, Vector3 screenPosition)
		{
			if (target == null || Camera.main == null)
				return false;

			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(screenPosition);
			foreach (Collider2D coll in Physics2D.OverlapPointAll(new Vector2(worldPoint.x, worldPoint.y)))
			{
				if (coll != null && (coll.transform == target.transform || coll.transform.IsChildOf(target.transform)))
					return true;
			}
			return false;
		}
	}
}
