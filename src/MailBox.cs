/*
 * Hands out packages and letters through GiftDistributor: after a three-second wait the Animator's
 * LetterIn flag is raised, and a touch then pops either a queued letter or the next present from
 * PresentList, taken last to first. counterPackage counts the packages still to give, and
 * ReceveLetter queues a letter that Update pops on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailBox : Touchable 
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
    /// Index of the next present in PresentList; Start points it at the last entry and PopGift
    /// walks it down to 0, where it stays.
    /// </summary>
    private int nId;
	int letterCount;
	[SerializeField]
	private Sprite[] GiftPaperList;
	
	BoxCollider2D boxCol;
	IsDragDrop isDD;
	bool letterIn;
	public int friendLetter;
	bool oneTime;
	float delayEnd = 3;


	protected override void OnEnable()
	{
		base.OnEnable();
        StartCoroutine(WaitForLetter());
	}

    void Start() 
    {
        nId = PresentList.Length - 1;
	}

	//update
	void Update () 
	{
		// Each letter sent pops once: PopLetter clears friendLetter back to 0.
		if(friendLetter == 1 && !oneTime)
		{
			letterIn = true;
			gameObject.GetComponent<Animator>().SetBool("LetterIn", letterIn);
			PopLetter();
	
		}
	}

	public override void OnTouch()
	{
        if (letterIn)
        {
            // A queued letter takes priority over packages.
            if (friendLetter > 0)
            {
                PopLetter();
            }
            else if (counterPackage > 0)
            {
                PopGift();
            }
		}
	}

	void PopGift(){
		GameObject pObj = Instantiate(GiftStd) as GameObject;
        boxCol = pObj.GetComponent<BoxCollider2D>();
        isDD = pObj.GetComponent<IsDragDrop>();
        InstantiatorOfDistributor pDist = pObj.GetComponent<InstantiatorOfDistributor>();
        // The gift box is itself a distributor holding just the current present, so touching it
        // later pops that present.
        pDist.ObjectsInside = new List<GameObject>();
        pDist.ObjectsInside.Add(PresentList[nId]);
		
		if(GiftDistributor.ObjectsInside == null)
		{
			GiftDistributor.ObjectsInside = new List<GameObject>();
		}
		// Clearing first leaves the new box as GiftDistributor's only candidate, so its random
		// pick can only launch it.
		GiftDistributor.ObjectsInside.Clear();
		GiftDistributor.ObjectsInside.Add(pObj);
		GiftDistributor.OnTouch();

        // Only boxes whose first child's sprite name contains Package count down; with three
        // presents, for example, nId goes 2, 1, 0 and then stays 0.
        if (pObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name.Contains("Package")) // si le cadeau n'est pas une lettre
        {
            counterPackage--;
            if (nId > 0)
            { 
                nId--; 
            }
        }
        letterIn = false;
        gameObject.GetComponent<Animator>().SetBool("LetterIn", letterIn);
        if (counterPackage > 0)
        {
            StartCoroutine(WaitForLetter());
        }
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
		letterIn = false;
		oneTime = false;
		friendLetter = 0;
	}
	
	IEnumerator WaitForLetter()
	{
		yield return new WaitForSeconds(delayEnd);
		letterIn = true;
		gameObject.GetComponent<Animator>().SetBool("LetterIn", letterIn);
        
	}

	public void ReceveLetter()
	{
		friendLetter = 1;
		// When packages remain, PopGift restarts the wait itself.
		if(counterPackage<=0)
		{ 
			StartCoroutine(WaitForLetter());
		}
	}
}
