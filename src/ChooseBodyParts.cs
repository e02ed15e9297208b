/*
 * Cycles body parts through the spot this object occupies. Start parks basePart here and tags it
 * "Centered". Each touch sends the current part back, untags it, then centers and tags the next
 * partsToPlace entry. After the last entry, the touch reruns Start, which brings basePart back.
 * ReturnInGame2 later collects whatever carries the "Centered" tag.
 */
using UnityEngine;


public class ChooseBodyParts : Touchable {
	private Vector3 startPosition;
	public GameObject[] partsToPlace;
	private int n;
	private GameObject partChosen;
	public GameObject basePart; 
	private GameObject oldPart;

	void Start(){
		n = 0;
		startPosition = basePart.transform.position;
		oldPart = basePart;
		oldPart.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
		oldPart.tag = "Centered";
	}
	
	public override void OnTouch (){
		// Every part goes back to basePart's saved start position, not to where that part itself
		// began.
		oldPart.transform.position = startPosition;
		oldPart.tag = "Untagged";
		if (n >= 0 && n < partsToPlace.Length) {
			partChosen = partsToPlace[n];
			oldPart = partChosen;
			n++;
		} else {
			Start();
		}
		Debug.Log("Touché !!");
		oldPart.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
		oldPart.tag = "Centered";
	}
}
