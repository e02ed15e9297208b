/*
 * Runs the tool used after the pen. Update polls pen's WriteLetter.waitForSigning; once it is
 * true, it starts a 2.75 s Delay, schedules its sound and swaps to the polygon collider. After the
 * delay the tool glides toward tamponQuad until first dragged. If it is dropped on
 * "A_Letter_Anim", it triggers "Sign", plays its sounds, enables enveloppe's MoveEnveloppe, hides
 * itself and shows enveloppe. From then on, waitForPliage lets PliageLetter see the signing.
 */
using UnityEngine;
using System.Collections;

public class SignLetter : ExtendedTouchable
{
	public Animator animator;

	private bool isOut;
	
	public GameObject pen;

	private bool isSigned;

	public GameObject enveloppe;

	public GameObject soundTampon;

	[SerializeField]
	private PolygonCollider2D letterA;
	[SerializeField]
	private BoxCollider2D letterABox;
	[SerializeField]
	private GameObject moveAudio;

	private bool translation;
	private Vector3 dest;
	private Vector3 direction;
	private Vector3 currentPos;

	private bool oneTime;
	private bool oneTime2;

	private bool penTranslation;

	public GameObject tamponQuad;

	private float delayEnd = 2.75f;

	void Start()
	{
		// MoveEnveloppe stays off until the signing enables it, so its timed steps start only
		// then.
		this.enveloppe.GetComponent<MoveEnveloppe>().enabled = false;
	}

	public override void OnRelease()
	{
		if (this.animator) {
			this.animator.SetTrigger ("Release");
		}
		// DelayPosition eases back to local (0,1,0) by 10% of the remaining offset each frame
		// until within 0.1; each release starts another such coroutine.
		StartCoroutine(DelayPosition());
	}

	public override void OnTouch()
	{
		{
			if (this.animator) {
				this.animator.SetTrigger ("Click");
			}
		};
	}

	void Update()
	{
		if(!isSigned)
		{
			this.isOut = this.pen.GetComponent<WriteLetter>().waitForSigning();

			if(isOut && !oneTime)
			{
				StartCoroutine(Delay()); 
				this.audio.PlayDelayed(3);
				this.letterA.enabled = true;
				this.letterABox.enabled = false;
				this.oneTime = true;

			}


			if(translation)
			{
				currentPos = this.gameObject.transform.position;
				this.gameObject.transform.position = currentPos;

				dest = this.tamponQuad.transform.position;
				direction = dest - this.gameObject.transform.position;
				// Each frame covers 2 × deltaTime of the remaining offset, about 1/30 at 60 fps. A
				// drag clears translation, and since Delay is started only once, the glide does
				// not resume.
				this.gameObject.transform.Translate(direction * Time.deltaTime*2);
			}

			if (this.gameObject.GetComponent<IsDragDrop>().draging)
			{
				translation = false;
			}
			
		}
	}

	public void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject.name == "A_Letter_Anim")
		{
			if (!this.gameObject.GetComponent<IsDragDrop>().draging && this.isOut && !this.oneTime2)
			{
				other.gameObject.GetComponent<Animator>().SetTrigger("Sign");
				this.soundTampon.audio.Play();
				this.moveAudio.audio.PlayDelayed(2.85f);
				// isSigned is set before the object is deactivated, and waitForPliage reads only
				// this stored flag.
				this.isSigned = true;
				this.oneTime2 = true;
				this.enveloppe.GetComponent<MoveEnveloppe>().enabled = true;

				this.gameObject.SetActive(false);

				enveloppe.SetActive(true);
			}
		}
	}

	public bool waitForPliage()
	{
		if(this.isSigned)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool penToTranslate()
	{
		if(this.penTranslation)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private IEnumerator Delay()
	{
		yield return new WaitForSeconds(delayEnd);
		this.translation = true;
	}
	
	IEnumerator DelayPosition()
	{
		while(Vector3.Distance(this.transform.localPosition,Vector3.up) > 0.1f)
		{
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, Vector3.up, 0.1f);
			
			yield return new WaitForEndOfFrame();
		}
	}
}
