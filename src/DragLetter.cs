/*
 * Handles putting the folded letter into the envelope. Update polls the letter's
 * PliageLetter.waitForAddress. Once that is true, it destroys letter after 1.1 s and pen at once,
 * moves enveloppe to the "HouseInside" layer and disables this component. If the letter is dropped
 * on the object named "B_Envelope_Anim" after folding, it plays that object's "Write" trigger and
 * delayed sound, snaps to quad and shows stamp. From then on, waitForStamps reports true to
 * PlaceStamps.
 */
using UnityEngine;


public class DragLetter : MonoBehaviour {

	public GameObject letter;

	private bool isIn;
	private bool isPliee;

	public GameObject pen;
	public GameObject stamp;
	public GameObject enveloppe;
	public GameObject quad;

	private bool oneTime;
	private bool isOut;

	void Start()
	{
		this.gameObject.SetLayerRecursive ("HouseInside");
	}

 
	
	public void FixedUpdate()
	{
		// While the letter is not dragged, isOut flips every physics step, and every second step
		// resets the local position to (0,1,0).
		if (!this.gameObject.GetComponent<IsDragDrop>().draging)
		{
			if (isOut)
			{
				this.transform.localPosition = Vector3.up;
				isOut = false;
			}
			else
			{
				isOut = true;
			}
		}
		else
		{
			isOut = false;
		}
	}

	void Update () 
	{
 
		if(!isIn && !oneTime)
		{
			isPliee = letter.GetComponent<PliageLetter>().waitForAddress();
		
			if(isPliee)
			{
				Destroy(letter,1.1f);
				Destroy(pen);
				
				enveloppe.SetLayerRecursive("HouseInside");

				this.oneTime = true;
				this.isOut = true;

				this.enabled = false;
			}
		}
	}
	public void OnTriggerStay2D (Collider2D other)
	{
		if(other.gameObject.name == "B_Envelope_Anim")
		{
			if (!this.gameObject.GetComponent<IsDragDrop>().draging && this.isPliee)
			{
				other.gameObject.GetComponent<Animator>().SetTrigger("Write");
				other.gameObject.audio.PlayDelayed(0.9f);
				this.isIn = true;
				this.gameObject.transform.position = this.quad.transform.position;
				this.stamp.SetActive(true);
			}
		}
	}

	public bool waitForStamps()
	{
		if(isIn)
		{
			this.gameObject.transform.position = this.quad.transform.position;
			return true;
		}
		else
		{
			return false;
		}
	}
}
