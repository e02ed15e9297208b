/*
 * Moves three randomly chosen objects tagged "Couverts" onto randomly chosen objects tagged
 * "QuadCouvert1", copying their position and rotation. Both picks are untagged after use, so the
 * next FindGameObjectsWithTag search skips them and no item or spot is reused.
 */
using UnityEngine;

public class CouvertRandom : MonoBehaviour {

	[SerializeField]
	private GameObject[] couverts;
	private GameObject currentCouvert;
	private GameObject[] quads;
	private GameObject currentQuad;
	private int index;
	private int indice;
	private int counter;
	
	void Start () {
		couverts = GameObject.FindGameObjectsWithTag("Couverts");
		indice = Random.Range(0, couverts.Length);
		currentCouvert = couverts[indice];
		currentCouvert.tag = "Untagged";
		changeLocation(currentCouvert);
		// Start calls itself until changeLocation has raised counter to 3, so at least three items
		// and three spots must carry the tags.
		if( counter != 3){
			Start();
		}
	}
	
	public void changeLocation (GameObject couvert) {
		quads = GameObject.FindGameObjectsWithTag("QuadCouvert1");
		index = Random.Range(0, quads.Length);
		currentQuad = quads[index];
		couvert.transform.position = currentQuad.transform.position;
		couvert.transform.eulerAngles = currentQuad.transform.eulerAngles;
		currentQuad.tag = "Untagged";
		counter ++;
	}


}
