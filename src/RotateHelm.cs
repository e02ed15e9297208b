using UnityEngine;

/// <summary>
/// Helm turned by the player (its z angle, set by the touch rotation on the object). Gives the
/// degrees turned since the last frame and can block turning one way.
/// </summary>
public class RotateHelm : MonoBehaviour
{
	/// <summary>
	/// Turning direction: LEFT is a negative rotation, RIGHT a positive one; NONE locks nothing.
	/// </summary>
	public enum e_move
	{
		NONE,
		LEFT,
		RIGHT
	}

	e_move locked = e_move.NONE;
	float lastAngle;
	float rotation;

	void Start()
	{
		lastAngle = transform.eulerAngles.z;
	}

	void Update()
	{
		// Signed, so crossing 0/360 gives a small turn, e.g. 350 to 10 is +20.
		float angle = transform.eulerAngles.z;
		rotation = Mathf.DeltaAngle(lastAngle, angle);

		// A turn the locked way is undone, so the helm stays put.
		if ((locked == e_move.LEFT && rotation < 0) || (locked == e_move.RIGHT && rotation > 0))
		{
			Vector3 euler = transform.eulerAngles;
			transform.eulerAngles = new Vector3(euler.x, euler.y, lastAngle);
			rotation = 0;
			return;
		}
		lastAngle = angle;
	}

	/// <summary>
	/// Degrees turned since the last frame, 0 when still.
	/// </summary>
	public float GetRotation()
	{
		return rotation;
	}

	public void LockRotation(e_move move)
	{
		locked = move;
	}
}
