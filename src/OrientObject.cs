/*
 * Each frame gives this object the local Euler angles of the joint's own transform as its
 * rotation; Start first sets the connected body's inertia to 0.
 */
using UnityEngine;

public class OrientObject : MonoBehaviour {

    int speed = 10;
    float lerpSpeed;
    float xDeg;
    float yDeg;
    Quaternion fromRotation;
    Quaternion toRotation;
    float friction = 10.0f;

    public DistanceJoint2D joint;

	// Use this for initialization
	void Start () {
         joint.connectedBody.inertia = 0;
        
    }
	
	// Update is called once per frame
	void Update () {
        Debug.Log(joint.connectedBody.transform.rotation);


        this.gameObject.transform.rotation = Quaternion.Euler(joint.transform.localEulerAngles.x, joint.transform.localEulerAngles.y, joint.transform.localEulerAngles.z);

    }

	
  
}
