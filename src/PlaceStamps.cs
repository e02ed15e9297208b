/*
 * Once letter's DragLetter.waitForStamps reports the letter inside the envelope, places the stamps
 * a single time. Each chooseStamp call retags a random "Stamp" object "StampPlaced".
 * changeLocation then moves it onto a random "QuadStamp" slot and untags the slot so it is not
 * reused.
 */
using UnityEngine;

public class PlaceStamps : MonoBehaviour 
{

	private bool isIn;
	private bool isOk;
	public GameObject letter;

	private GameObject[] stamps;
	private GameObject currentStamp;
	private int index;
	private int counter;

	private GameObject[] quads;
	private GameObject currentQuad;
	private int ind;
 
	// Update is called once per frame
	void Update () 
	{
		if (!this.isOk)
		{
			if(this.letter == null)
			{
				return;
			}

			isIn = letter.GetComponent<DragLetter>().waitForStamps();

			if(isIn)
			{
				chooseStamp();
				
				this.isOk = true;
			}
		}
	}

	private void chooseStamp()
	{
		stamps = GameObject.FindGameObjectsWithTag("Stamp");
		index = Random.Range(0, stamps.Length);
		currentStamp = stamps[index];

		currentStamp.transform.tag  = "StampPlaced";

		changeLocation();
	
		// changeLocation counts each placement, so recursion stops after five; at least five
		// "Stamp" and five "QuadStamp" objects must exist.
		if (counter != 5)
		{
			chooseStamp();
		}
	}

	public void changeLocation()
	{
		quads = GameObject.FindGameObjectsWithTag("QuadStamp");
		ind = Random.Range(0, quads.Length);
		currentQuad = quads[ind];
		
		currentQuad.transform.tag = "Untagged";
		
		currentStamp.transform.position 
			= new Vector3(
				currentQuad.transform.position.x, 
				currentQuad.transform.position.y,
				currentQuad.transform.position.z);
		
				counter++;
	}
}
