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
			// World angles that point the local z axis (along which particles emit) up; reapplied
			// every frame to cancel parent rotation.
			this.gameObject.transform.eulerAngles = new Vector3(-90, 0, 0);
		}
		else if(this.direction == "Down")
		{
			this.gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
		}
		else if(this.direction == "Forward")
		{
			this.gameObject.transform.eulerAngles = Vector3.zero;
		}
    }
}
