using UnityEngine;

public class KeepFXDirection : MonoBehaviour
{
	/// <summary>
	/// Any other string leaves the rotation untouched.
	/// </summary>
	[Tooltip("Au choix : Up - Down - Forward")]
	[SerializeField]
	private string direction;
	
	private void Update()
    {
        if(this.direction == "Up")
		{
			// This sets Euler angles of 1 degree on one axis, not a direction vector, and it is
			// reapplied every frame to cancel parent rotation.
			this.gameObject.transform.eulerAngles = Vector3.up;
		}
		else if(this.direction == "Down")
		{
			this.gameObject.transform.eulerAngles = Vector3.down;
		}
		else if(this.direction == "Forward")
		{
			this.gameObject.transform.eulerAngles = Vector3.forward;
		}
    }
}
