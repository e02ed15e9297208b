/*
 * Watches the public counter, which is changed from elsewhere. At the target value it builds a
 * gift from GiftStd with a random wrapping sprite and one present inside. It then makes that gift
 * the sole content of GiftDistributor and calls its OnTouch.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pops a gift once, on the first Update where counter equals nbOfCubes minus one.
/// </summary>
public class CheckCubes : MonoBehaviour
{
	public int counter;
	[SerializeField]
	private int nbOfCubes;
	bool oneTime;
	[SerializeField]
	private GameObject[] presentList;
	
	
	[SerializeField]
	private InstantiatorOfDistributor GiftDistributor;
	[SerializeField]
	private GameObject GiftPopPosition;
	
	[SerializeField]
	private GameObject[] PresentList;
	[SerializeField]
	private GameObject GiftStd;
	[SerializeField]
	private Sprite[] GiftPaperList;
	
	
	/// <summary>
	/// n stays 0 here, so the gift always holds PresentList[0].
	/// </summary>
	int n = 0;
	
	void Update () 
	{
		if(!oneTime)
		{
			if(counter==nbOfCubes-1)
			{
				PopGift();
				oneTime = true;
			}

		}	
	}
	
	private void PopGift()
	{
		GameObject pGift = Instantiate(GiftStd) as GameObject;
		
		pGift.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GiftPaperList[ Random.Range(0,GiftPaperList.Length)];
		InstantiatorOfDistributor pDist = pGift.GetComponent<InstantiatorOfDistributor>();
		
		
		pDist.ObjectsInside = new List<GameObject>();
		pDist.ObjectsInside.Add(PresentList[n]);
		
		if(GiftDistributor.ObjectsInside==null)
		{
			GiftDistributor.ObjectsInside = new List<GameObject>();
		}
		
		// Cleared so that the distributor holds only this new gift.
		GiftDistributor.ObjectsInside.Clear();
		GiftDistributor.ObjectsInside.Add(pGift);
		GiftDistributor.OnTouch();
	}	
}
