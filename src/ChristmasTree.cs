/*
 * Runs a decoration puzzle: each ornament shows one of the ChristmasDecorations sprites, and
 * touching one steps it to the next. When all ornaments match, a gift is built and pushed out
 * through GiftDistributor and the star is shown; any mismatch hides the star again.
 * CurrentDecoration holds the sprite index of each Decorations entry, index for index.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChristmasTree : MonoBehaviour 
{
	
	[SerializeField]
	private Sprite[] ChristmasDecorations; 
	
	[SerializeField]
	private GameObject[] Decorations;
	
	private int[] CurrentDecoration;
	
	
    [SerializeField]
	private InstantiatorOfDistributor GiftDistributor;
	[SerializeField]
	private GameObject GiftPopPosition;
	
	[SerializeField]
	private GameObject TreeStar;
	
	[SerializeField]
	private GameObject[] PresentList;
	[SerializeField]
	private GameObject GiftStd;
	[SerializeField]
	private Sprite[] GiftPaperList;
	[SerializeField]
	private Sprite[] GiftPaperDestroyList;
	// Use this for initialization
	void Start () {
		
		TreeStar.SetActive(false);
		CurrentDecoration = new int[Decorations.Length];
		for( int i = 0; i < CurrentDecoration.Length; i++)
		{
			// Only ChangeDecoration checks for a match, so a random full match at start pops no
			// gift until a touch.
			CurrentDecoration[i] = Random.Range(0,ChristmasDecorations.Length);
			Decorations[i].GetComponent<SpriteRenderer>().sprite = ChristmasDecorations[CurrentDecoration[i]];
		}
	}
	
	public void ChangeDecoration(GameObject decoration)
	{
		int nDecoration = 0;
		// decoration must be one of Decorations, or nDecoration ends at Decorations.Length and
		// indexes past the array.
		for( ; nDecoration < Decorations.Length; nDecoration++)
		{
			if(Decorations[nDecoration]==decoration)
			{
				break;
			}
		}
		// Wraps around: with 3 sprites, index 2 goes to 3 and is reset to 0.
		CurrentDecoration[nDecoration]+=1;
		if(CurrentDecoration[nDecoration]>=ChristmasDecorations.Length)
		{
			CurrentDecoration[nDecoration]=0;
		}
		Decorations[nDecoration].GetComponent<SpriteRenderer>().sprite = ChristmasDecorations[CurrentDecoration[nDecoration]];
		
		CheckSameDecoration();
	}
	
	private void CheckSameDecoration()
	{
		// color stays equal to the first index only when every entry matches; e.g. {1,1,2} breaks
		// at i=2 with color 2, so the star is hidden.
		int color = CurrentDecoration[0];
		for( int i = 1; i < CurrentDecoration.Length; i++)
		{
			if(CurrentDecoration[i]!=color)
			{
				color = CurrentDecoration[i];
				break;
			}
		}
		if(color ==CurrentDecoration[0])
		{
			PopGift();
		}
		else
		{
			RemoveDecoration();
		}
	}
	
	private void RemoveDecoration()
	{
		TreeStar.SetActive(false);
	}
	
	private void PopGift()
	{
		GameObject pGift = Instantiate(GiftStd) as GameObject;
		
		int n = Random.Range(0,GiftPaperList.Length);
		pGift.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GiftPaperList[n];
		// Paper and destroy sprites share index n, so the two lists are paired entry by entry.
		pGift.GetComponent<ChangeSpriteAndDestroyOnTouch>().futureSprite = GiftPaperDestroyList[n];
		InstantiatorOfDistributor pDist = pGift.GetComponent<InstantiatorOfDistributor>();
		
		
		pDist.ObjectsInside = new List<GameObject>();
		pDist.ObjectsInside.Add(PresentList[Random.Range(0,PresentList.Length)]);
		
		if(GiftDistributor.ObjectsInside==null)
		{
			GiftDistributor.ObjectsInside = new List<GameObject>();
		}
		
		GiftDistributor.ObjectsInside.Clear();
		GiftDistributor.ObjectsInside.Add(pGift);
		GiftDistributor.UnLock();
		GiftDistributor.OnTouch();
		TreeStar.SetActive(true);
	}	
}
