using UnityEngine;

public class LookAtTarget2D : MonoBehaviour {

	public GameObject target;

	// Update is called once per frame
	void LateUpdate ()
    {
        //le game object se tourne vers la cible
		LookAt(gameObject, target);
	}

	public static void LookAt(GameObject pMove, GameObject pTarget)
	{
		LookAt(pMove, pTarget.transform.position);
	}

	public static void LookAt(GameObject pMove, Vector3 pTarget)
	{
		Vector3 Vector = pTarget - pMove.transform.position;
		// Subtracting 90 degrees points the sprite's local up axis, not its right axis, at the
		// target.
		float DegAngle = Mathf.Atan2(Vector.y, Vector.x) * Mathf.Rad2Deg - 90;
		pMove.transform.rotation = Quaternion.AngleAxis(DegAngle, Vector3.forward);
	}
}
