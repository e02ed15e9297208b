using UnityEngine;

/// <summary>
/// Moves at a constant speed; each touch toggles between stopped and moving.
/// </summary>
public class ConstanteMove2D : Touchable {
	
	public Vector3 speed;
	Vector3 currentSpeed;
	
	
	// Use this for initialization
	void Start () {

		currentSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {

		// Scaled by deltaTime, so speed is in units per second.
		transform.position = transform.position + currentSpeed*Time.deltaTime;
	}

	public override void OnTouch()
	{
		if(currentSpeed==Vector3.zero)
		{
			currentSpeed = speed;
		}
		else
		{
			currentSpeed = Vector3.zero;
		}
	}
}
