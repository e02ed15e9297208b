/*
 * Records which parts the player picked and leaves the challenge. On touch it clears
 * MiniGameData.pDatas and finds every active object tagged "Centered". It maps each one by name to
 * a fixed index from 0 to 29: Head 0-5, Body 6-11, Face 12-17, Scarf 18-23, Hat 24-29. The first
 * index of each group is "Base" for Head and Body and "Empty" for the others, and digits 1 to 5
 * give offsets 1 to 5. Each match is stored in pObjects, its index is appended to pDatas, and it
 * is activated. TransitionEndChallenge follows after delayEnd.
 */
using UnityEngine;
using System.Collections;

public class ReturnInGame2 : Touchable  {
	public GameObject pCamera;
	
	/// <summary>
	/// Needs at least 30 slots. Each match overwrites the slot that equals its index.
	/// </summary>
	[ SerializeField]
	private GameObject[] pObjects;
	private GameObject[] pObjectsFinal;

	float delayEnd = 1.5f;

	void Start()
	{
		
	}

	public override void OnTouch (){
		// Cleared first, so pDatas holds only this touch's picks, in the order
		// FindGameObjectsWithTag returns them.
		MiniGameData.Instance.pDatas.Clear();
		pObjectsFinal = GameObject.FindGameObjectsWithTag("Centered");
		// A name with none of the category words, or with a category word but no Base, Empty or
		// 1-5, adds nothing.
		for(int i = 0 ; i < pObjectsFinal.Length ; i ++ ){
			
			// Example: "Head3" fails the Base, 1 and 2 tests and matches 3, so slot 3 is filled
			// and 3 is appended.
			if( pObjectsFinal[i].name.Contains("Head")){
				// Base is tested before the digits, so a name containing both maps to the base
				// index.
				if( pObjectsFinal[i].name.Contains("Base")){
					pObjects[0] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(0);
					pObjects[0].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("1")){
					pObjects[1] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(1);
					pObjects[1].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("2")){
					pObjects[2] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(2);
					pObjects[2].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("3")){
					pObjects[3] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(3);
					pObjects[3].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("4")){
					pObjects[4] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(4);
					pObjects[4].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("5")){
					pObjects[5] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(5);
					pObjects[5].SetActive(true);
				}
			}else if (pObjectsFinal[i].name.Contains("Body")){
				if( pObjectsFinal[i].name.Contains("Base")){
					pObjects[6] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(6);
					pObjects[6].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("1")){
					pObjects[7] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(7);
					pObjects[7].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("2")){
					pObjects[8] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(8);
					pObjects[8].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("3")){
					pObjects[9] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(9);
					pObjects[9].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("4")){
					pObjects[10] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(10);
					pObjects[10].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("5")){
					pObjects[11] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(11);
					pObjects[11].SetActive(true);
				}
			}else if ( pObjectsFinal[i].name.Contains("Face")){
				if( pObjectsFinal[i].name.Contains("Empty")){
					pObjects[12] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(12);
					pObjects[12].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("1")){
					pObjects[13] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(13);
					pObjects[13].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("2")){
					pObjects[14] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(14);
					pObjects[14].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("3")){
					pObjects[15] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(15);
					pObjects[15].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("4")){
					pObjects[16] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(16);
					pObjects[16].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("5")){
					pObjects[17] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(17);
					pObjects[17].SetActive(true);
				}
			}
			// This starts a new if instead of extending the chain above. A name that matches Head,
			// Body or Face and also Scarf or Hat therefore appends two indices.
			if (pObjectsFinal[i].name.Contains("Scarf")) {
				if ( pObjectsFinal[i].name.Contains("Empty")){
					pObjects[18] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(18);
					pObjects[18].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("1")){
					pObjects[19] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(19);
					pObjects[19].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("2")){
					pObjects[20] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(20);
					pObjects[20].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("3")){
					pObjects[21] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(21);
					pObjects[21].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("4")){
					pObjects[22] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(22);
					pObjects[22].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("5")){
					pObjects[23] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(23);
					pObjects[23].SetActive(true);
				}
			}else if (pObjectsFinal[i].name.Contains("Hat")){
				if ( pObjectsFinal[i].name.Contains("Empty")){
					pObjects[24] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(24);
					pObjects[24].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("1")){
					pObjects[25] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(25);
					pObjects[25].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("2")){
					pObjects[26] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(26);
					pObjects[26].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("3")){
					pObjects[27] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(27);
					pObjects[27].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("4")){
					pObjects[28] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(28);
					pObjects[28].SetActive(true);
				}else if ( pObjectsFinal[i].name.Contains("5")){
					pObjects[29] =  pObjectsFinal[i];
					MiniGameData.Instance.pDatas.Add(29);
					pObjects[29].SetActive(true);
				}
			}
		}
		// The scene change waits delayEnd, 1.5 s, after the picks are recorded.
		StartCoroutine(End());
	}

	IEnumerator End() {
		yield return new WaitForSeconds(delayEnd);
		MiniGameData.Instance.TransitionEndChallenge();
	}

}
