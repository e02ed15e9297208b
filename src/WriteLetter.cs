/*
 * Controls the pen. Touch and release fire "Click" and "Release", and a release sets isOut so
 * FixedUpdate eases the pen back to local (0,1,0) by 10% per step until within 0.1. If it is
 * dropped on "A_Letter_Anim", it triggers "Write", hides itself and activates tampon.
 * waitForSigning reports isOut to SignLetter.
 */
using UnityEngine;

public class WriteLetter : ExtendedTouchable 
{

	private bool isOut;
	public GameObject tampon;

	public Animator animator;

	private bool oneTime;

	public override void OnRelease()
	{
		this.isOut = true;
		if(this.animator)
		{
			this.animator.SetTrigger("Release");
		}
		
	}

	public override void OnTouch()
	{
		Debug.Log("CLick");
		if(this.animator)
		{
			this.animator.SetTrigger("Click");
		}
	}

	public void FixedUpdate()
	{
		if (this.isOut)
		{
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, Vector3.up, 0.1f);
			if(Vector3.Distance(this.transform.localPosition,Vector3.up) < 0.1f)
			{
				isOut = false;
			}
		}
	}

	public void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject.name == "A_Letter_Anim")
		{
			if (!this.gameObject.GetComponent<IsDragDrop>().draging)
			{other.gameObject.GetComponent<Animator>().SetTrigger("Write");
				this.gameObject.transform.eulerAngles = new Vector3(0,0,0);
				this.gameObject.SetActive(false);
				tampon.SetActive(true);
				// FixedUpdate no longer runs on the inactive pen, so isOut stays true and
				// waitForSigning keeps returning true.
				this.isOut = true;

			}
		}
	}

	public void ActivationNext()
	{
		tampon.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public bool waitForSigning()
	{
		if(this.isOut)
		{
			return true;
		}
		else
		{
			return false;
		}

	}
}
