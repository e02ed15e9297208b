/*
 * Every Update starts a Delay that clears oneTime 2.25 s later. The Update after that moves one
 * step toward centerEnv and sets oneTime again.
 */
using UnityEngine;
using System.Collections;

public class MoveEnveloppe : MonoBehaviour 
{

	public GameObject centerEnv;
	private bool oneTime = true;
	private bool translation;
	private Vector3 dest;
	private Vector3 direction;
	private Vector3 currentPos;
	private bool fauxtrans;


	private float delayEnd = 2.25f;
	
	// Update is called once per frame
	void Update () 
	{

			StartCoroutine(Delay());

			if (!oneTime)
			{
				dest = centerEnv.transform.position;
				direction = dest - this.gameObject.transform.position;
				// A step covers 3 × deltaTime of the remaining offset, about 5% at 60 fps, along
				// the object's local axes.
				this.gameObject.transform.Translate(direction * Time.deltaTime*3);

				oneTime = true;
			}
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(delayEnd);
		oneTime = false;
	}


}
