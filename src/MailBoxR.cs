/*
 * Works with Animator triggers: Start begins a three-second wait that fires LetterIn, and touches
 * pop packages from PresentList through GiftDistributor until counterPackage drops below zero,
 * when the last box is turned into a letter. Setting friendLetter to 1 makes Update pop a letter
 * once, after which oneTime blocks any later one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailBoxR : Touchable 
{
	//Gift//
	[SerializeField]
	private InstantiatorOfDistributor GiftDistributor;
	[SerializeField]
	private GameObject GiftPopPosition;
	[SerializeField]
	private GameObject[] PresentList;
	[SerializeField]
	private GameObject GiftStd;
	public int counterPackage; //here
	
	
	//letter//
	[SerializeField]
	private GameObject enveloppe;
	/// <summary>
	/// Public index of the next present; PopGift lowers it by one per package and never below 0.
	/// </summary>
	public int n;
	int letterCount;
	[SerializeField]
	private Sprite[] GiftPaperList;
	
	BoxCollider2D boxCol;
	IsDragDrop isDD;
	bool letterIn;
	public int friendLetter;
	bool oneTime;
	float delayEnd = 3;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(WaitForLetter());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(friendLetter == 1 && !oneTime)
		{
			letterIn = true;
			gameObject.GetComponent<Animator>().SetTrigger("LetterIn");
			PopLetter();
			oneTime = true;
	
		}
	}
	
	public override void OnTouch()
	{
		// letterCount is 10 once the final box has become a letter, which ends gift popping for
		// good.
		if(letterIn && letterCount==0 && friendLetter==0)
		{
			PopGift();	
		}
	}
	
	void PopGift(){
		GameObject pObj = Instantiate(GiftStd) as GameObject;
		boxCol = pObj.GetComponent<BoxCollider2D>();
		isDD = pObj.GetComponent<IsDragDrop>();
		InstantiatorOfDistributor pDist = pObj.GetComponent<InstantiatorOfDistributor>();
		pDist.ObjectsInside = new List<GameObject>();
		pDist.ObjectsInside.Add(PresentList[n]);
		
		if(GiftDistributor.ObjectsInside == null)
		{
			GiftDistributor.ObjectsInside = new List<GameObject>();
		}
		GiftDistributor.ObjectsInside.Clear();
		GiftDistributor.ObjectsInside.Add(pObj);
		GiftDistributor.OnTouch();
		if(pObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name.Contains("Package"))
		{
			counterPackage--;
			if(n > 0)
			{ n--; }
			// With counterPackage at 2, for example, the first two packages leave 1 and then 0;
			// the third reaches -1 and is reskinned with GiftPaperList[1], emptied and made a
			// ScriptCafe item instead of destroying itself on touch.
			if(counterPackage < 0)
			{
				pObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GiftPaperList[1];
				pDist.ObjectsInside.Clear();
				pObj.GetComponent<AutoDestroyOnTouch>().enabled = false;
				pObj.GetComponent<ScriptCafe>().enabled = true;
				boxCol.size = new Vector2(0.8f, 0.5f);
				letterCount = 10;
			}
		}
		letterIn = false;
		gameObject.GetComponent<Animator>().SetTrigger("LetterOut");
		// A letterCount of 10 stops the waits, so the LetterIn trigger no longer fires.
		if(letterCount < 5){ StartCoroutine(WaitForLetter()); }
	}
	
	void PopLetter(){
		GameObject pObj = Instantiate(enveloppe) as GameObject;
		boxCol = pObj.GetComponent<BoxCollider2D>();
		isDD = pObj.GetComponent<IsDragDrop>();
		if(GiftDistributor.ObjectsInside == null)
		{
			GiftDistributor.ObjectsInside = new List<GameObject>();
		}
		GiftDistributor.ObjectsInside.Clear();
		GiftDistributor.ObjectsInside.Add(pObj);
		GiftDistributor.OnTouch();
		// Envelopes get the same treatment as the final box: no auto-destroy, ScriptCafe enabled
		// and a smaller collider.
		pObj.GetComponent<AutoDestroyOnTouch>().enabled = false;
		pObj.GetComponent<ScriptCafe>().enabled = true;
		boxCol.size = new Vector2(0.8f, 0.5f);
		letterIn = false;
		gameObject.GetComponent<Animator>().SetTrigger("LetterOut");
		oneTime = false;
		friendLetter = 0;
	}
	
	IEnumerator WaitForLetter(){
		yield return new WaitForSeconds(delayEnd);
		letterIn = true;
		gameObject.GetComponent<Animator>().SetTrigger("LetterIn");
	}
}
