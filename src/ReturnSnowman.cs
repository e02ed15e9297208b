/*
 * Records the five snowman choices in MiniGameData.pDatas and leaves the challenge. On the first
 * touch only, it reads the oldPart of the ChooseSnowmanParts component on each of the first five
 * pObjectsFinal entries. Each part's group comes from its slot position, not its name: slot 0 maps
 * to 0-5, slot 1 to 6-11, slot 2 to 12-17, slot 3 to 18-23 and slot 4 to 24-29. Within a slot, the
 * name selects the offset. It then plays this object's audio and calls TransitionEndChallenge
 * after delayEnd.
 */
using UnityEngine;
using System.Collections;

public class ReturnSnowman : Touchable  {
	public GameObject pCamera;
	
	/// <summary>
	/// Needs 30 slots. Matches overwrite the slot equal to their index.
	/// </summary>
	[ SerializeField]
	private GameObject[] pObjects;
	/// <summary>
	/// Needs at least five entries, each with a ChooseSnowmanParts component, read in slot order.
	/// </summary>
	[ SerializeField]
	private GameObject[] pObjectsFinal;
	private GameObject[] objectsVrai;

	float delayEnd = 1.5f;

	void Start()
	{
		// Fixed at five, one per slot. Its length drives the read loop in OnTouch.
		objectsVrai = new GameObject[5];
	}

	/// <summary>
	/// Set on the first touch, so later touches return at once and the transition starts only once.
	/// </summary>
	private bool quitting;
	
	public override void OnTouch (){
		if (quitting)
			return;
		quitting = true;
		// Cleared before filling, so pDatas holds exactly this touch's indices in slot order 0 to
		// 4.
		MiniGameData.Instance.pDatas.Clear();
		for (int i = 0; i < objectsVrai.Length; i++) {
			objectsVrai[i] = pObjectsFinal[i].GetComponent<ChooseSnowmanParts>().oldPart;
			Debug.Log (objectsVrai[i].name);
		}
	// In slot 0, a "Base" name only appends 0. Unlike the other matches, it is not stored in
	// pObjects or activated.
	if( objectsVrai[0].name.Contains("Base")){
			MiniGameData.Instance.pDatas.Add(0);
	}else if (objectsVrai[0].name.Contains("1")){
		pObjects[1] =  objectsVrai[0];
		MiniGameData.Instance.pDatas.Add(1);
		pObjects[1].SetActive(true);
	}else if (objectsVrai[0].name.Contains("2")){
		pObjects[2] =  objectsVrai[0];
		MiniGameData.Instance.pDatas.Add(2);
		pObjects[2].SetActive(true);
	}else if (objectsVrai[0].name.Contains("3")){
		pObjects[3] =  objectsVrai[0];
		MiniGameData.Instance.pDatas.Add(3);
		pObjects[3].SetActive(true);
	}else if (objectsVrai[0].name.Contains("4")){
		pObjects[4] =  objectsVrai[0];
		MiniGameData.Instance.pDatas.Add(4);
		pObjects[4].SetActive(true);
	}else if (objectsVrai[0].name.Contains("5")){
		pObjects[5] =  objectsVrai[0];
		MiniGameData.Instance.pDatas.Add(5);
		pObjects[5].SetActive(true);
	}
	
	// Slot 1 offsets by 6. For example, a name containing 3 but not Base, 1 or 2 gives 9.
	if( objectsVrai[1].name.Contains("Base")){
		pObjects[6] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(6);
		pObjects[6].SetActive(true);
	}else if (objectsVrai[1].name.Contains("1")){
		pObjects[7] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(7);
		pObjects[7].SetActive(true);
	}else if (objectsVrai[1].name.Contains("2")){
		pObjects[8] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(8);
		pObjects[8].SetActive(true);
	}else if (objectsVrai[1].name.Contains("3")){
		pObjects[9] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(9);
		pObjects[9].SetActive(true);
	}else if (objectsVrai[1].name.Contains("4")){
		pObjects[10] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(10);
		pObjects[10].SetActive(true);
	}else if (objectsVrai[1].name.Contains("5")){
		pObjects[11] =  objectsVrai[1];
		MiniGameData.Instance.pDatas.Add(11);
		pObjects[11].SetActive(true);
	}
	
	// Slots 2 to 4 use "Empty" as the first option. Slot 2 starts at 12.
	if( objectsVrai[2].name.Contains("Empty")){
		pObjects[12] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(12);
		pObjects[12].SetActive(true);
	}else if (objectsVrai[2].name.Contains("1")){
		pObjects[13] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(13);
		pObjects[13].SetActive(true);
	}else if (objectsVrai[2].name.Contains("2")){
		pObjects[14] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(14);
		pObjects[14].SetActive(true);
	}else if (objectsVrai[2].name.Contains("3")){
		pObjects[15] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(15);
		pObjects[15].SetActive(true);
	}else if (objectsVrai[2].name.Contains("4")){
		pObjects[16] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(16);
		pObjects[16].SetActive(true);
	}else if (objectsVrai[2].name.Contains("5")){
		pObjects[17] =  objectsVrai[2];
		MiniGameData.Instance.pDatas.Add(17);
		pObjects[17].SetActive(true);
	}
	
		// Slot 3 starts at 18. For example, a name containing 4 but not Empty, 1, 2 or 3 gives 22.
		if( objectsVrai[3].name.Contains("Empty")){
		pObjects[18] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(18);
		pObjects[18].SetActive(true);
	}else if (objectsVrai[3].name.Contains("1")){
		pObjects[19] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(19);
		pObjects[19].SetActive(true);
	}else if (objectsVrai[3].name.Contains("2")){
		pObjects[20] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(20);
		pObjects[20].SetActive(true);
	}else if (objectsVrai[3].name.Contains("3")){
		pObjects[21] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(21);
		pObjects[21].SetActive(true);
	}else if (objectsVrai[3].name.Contains("4")){
		pObjects[22] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(22);
		pObjects[22].SetActive(true);
	}else if (objectsVrai[3].name.Contains("5")){
		pObjects[23] =  objectsVrai[3];
		MiniGameData.Instance.pDatas.Add(23);
		pObjects[23].SetActive(true);
	}
	
		// Slot 4 starts at 24, so "Empty" gives 24 and digit 5 gives 29.
		if( objectsVrai[4].name.Contains("Empty")){
		pObjects[24] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(24);
		pObjects[24].SetActive(true);
	}else if (objectsVrai[4].name.Contains("1")){
		pObjects[25] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(25);
		pObjects[25].SetActive(true);
	}else if (objectsVrai[4].name.Contains("2")){
		pObjects[26] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(26);
		pObjects[26].SetActive(true);
	}else if (objectsVrai[4].name.Contains("3")){
		pObjects[27] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(27);
		pObjects[27].SetActive(true);
	}else if (objectsVrai[4].name.Contains("4")){
		pObjects[28] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(28);
		pObjects[28].SetActive(true);
	}else if (objectsVrai[4].name.Contains("5")){
		pObjects[29] =  objectsVrai[4];
		MiniGameData.Instance.pDatas.Add(29);
		pObjects[29].SetActive(true);
	}

		// Plays the AudioSource on this object. The scene change follows 1.5 s later.
		audio.Play();
		StartCoroutine(End());
	}

	IEnumerator End() {
		yield return new WaitForSeconds(delayEnd);
		MiniGameData.Instance.TransitionEndChallenge();
	}

}
