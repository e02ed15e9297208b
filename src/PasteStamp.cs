/*
 * Finishes the challenge when the stamp is dropped on the object named "EmptyS". Until then,
 * FixedUpdate eases a released stamp back to local (0,1,0). On a drop, the stamp snaps onto EmptyS
 * and is locked in place. It records a number chosen by its name in MiniGameData.Instance.pDatas
 * and fires the win effects, after which End hides bnt_home and calls TransitionEndChallenge 2 s
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PasteStamp : MonoBehaviour 
{
	private bool lineRaccordee;

	public GameObject enveloppe;
	public GameObject enveloppeFin;
	public GameObject oldEnveloppe;
	public GameObject Stamps;
	private bool finished;

	private bool isOut;

	GameObject[] placedStamps;
	GameObject[] stamps;

	public GameObject winSound;
	public GameObject winFX;

	public GameObject bnt_home;

	public void FixedUpdate()
	{
		// After the drop, endTrigger stops the easing so the stamp stays where it was placed.
		if (endTrigger)
			return;

		if (!this.gameObject.GetComponent<IsDragDrop>().draging)
		{
			if (isOut)
			{
				// Each step covers 10% of the remaining offset: from y 3 to 2.8, then to 2.62,
				// ending once within 0.1 of the target.
				this.transform.localPosition = Vector3.Lerp(this.transform.localPosition,Vector3.up, 0.1f);

				if(Vector3.Distance(this.transform.localPosition,Vector3.up) < 0.1f)
				{
					isOut = false;
				}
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

	public void OnTriggerStay2D (Collider2D other)
	{
		if(other.gameObject.name == "EmptyS")
		{
			lineRaccordee = true;
			if(!this.gameObject.GetComponent<IsDragDrop>().draging)
			{
				this.gameObject.transform.position = other.gameObject.transform.position;

				this.gameObject.tag = "Untagged";
				// Turning off the collider ends further trigger calls, so this block runs once.
				this.gameObject.collider2D.enabled = false;
				this.gameObject.GetComponent<ScriptCafe>().enabled = false;
				// Names map to numbers: BodyC 0, BodyE 1, BodyL 2, BodyP 3, and any other name 4.
				if(this.gameObject.name == "BodyC") 
				{
					
					MiniGameData.Instance.pDatas.Add(0);
				}
				else if(this.gameObject.name == "BodyE")
				{
					MiniGameData.Instance.pDatas.Add(1);
				}
				else if(this.gameObject.name == "BodyL")
				{

					MiniGameData.Instance.pDatas.Add(2);
				}
				else if(this.gameObject.name == "BodyP")
				{
					
					MiniGameData.Instance.pDatas.Add(3);
				}
				else 
				{
					MiniGameData.Instance.pDatas.Add(4); 
				}
				
				this.transform.parent = this.transform.parent.parent.parent;
				Stamps.SetActive(false);
				finished = true;
				winFX.SetActive(true);

				this.isOut = true;
				endTrigger = true;
				winSound.audio.Play();
				StartCoroutine(End());

			}
		}
	}

	public void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.name == this.name) 
		{
			lineRaccordee = false;
		}
	}

	float delayEnd = 2.0f;

	bool endTrigger = false;
	
	IEnumerator End()
	{
		bnt_home.SetActive(false);

		yield return new WaitForSeconds(delayEnd);

	    MiniGameData.Instance.TransitionEndChallenge();
		
	}
}
