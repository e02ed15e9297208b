/*
 * Lets the signed letter be folded. Update polls stamp's SignLetter.waitForPliage and, once
 * signed, enables the box collider a single time. A touch then plays "Pliage" and its sound and
 * sets isPliee, which waitForAddress reports to DragLetter. EnableLetter shows the sibling named
 * "Letter" and hides this object.
 */
using UnityEngine;

public class PliageLetter : Touchable {

	public GameObject stamp;

	private bool isSigned;

	 private bool isPliee;

	public GameObject soundPliage;

	private bool oneTime;

	void Update()
	{
		if(!this.isPliee)
		{
			isSigned = stamp.GetComponent<SignLetter>().waitForPliage();
		
			if (isSigned && !oneTime)
			{
				this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
				this.oneTime = true;
			}
			
		}
	}

	public override void OnTouch()
	{
		if(isSigned)
		{
			this.gameObject.GetComponent<Animator>().SetTrigger("Pliage");
			soundPliage.audio.Play();
			 this.isPliee = true;
		}
	}

	public void EnableLetter()
	{
		this.transform.parent.FindChild("Letter").gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public bool waitForAddress()
	{
		if(this.isPliee)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
