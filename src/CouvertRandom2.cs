/*
 * Moves two randomly chosen objects tagged "Couverts2" onto randomly chosen objects tagged
 * "QuadCouvert2", copying their position and rotation. Both picks are untagged after use, so the
 * next FindGameObjectsWithTag search skips them and no item or spot is picked twice.
 */
using UnityEngine;

public class CouvertRandom2 : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] couverts;
	private GameObject currentCouvert;
	private GameObject[] quads;
	private GameObject currentQuad;
	private int index;
	private int indice;
	private int counter;
	
	void Start () {
		couverts = GameObject.FindGameObjectsWithTag("Couverts2");
		indice = Random.Range(0, couverts.Length);
		currentCouvert = couverts[indice];
		currentCouvert.tag = "Untagged";
		changeLocation(currentCouvert);
		// Start calls itself until changeLocation has raised counter to 2, so at least two items
		// and two spots must carry the tags.
		if( counter != 2){
			Start();
		}
	}
	
	public void changeLocation (GameObject couvert) {
		quads = GameObject.FindGameObjectsWithTag("QuadCouvert2");
		index = Random.Range(0, quads.Length);
		currentQuad = quads[index];
		couvert.transform.position = currentQuad.transform.position;
		couvert.transform.eulerAngles = currentQuad.transform.eulerAngles;
		currentQuad.tag = "Untagged";
		counter ++;
	}


}
