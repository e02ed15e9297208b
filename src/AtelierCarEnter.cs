/*
 * Picks which car to show from the first stored mini-game value, defaulting to 0, appends that
 * index to the data list and activates that object.
 */
using UnityEngine;

public class AtelierCarEnter : AtelierEnter {
	
	
	[SerializeField]GameObject[] pObjects;
	
	// Use this for initialization
	public override void Start () {
		
		base.Start();
		
		int i = 0;
		if(MiniGameData.Instance.pDatas.Count > 0){
			i	 =	(int)MiniGameData.Instance.pDatas[0];
			
		}

		MiniGameData.Instance.pDatas.Add(i);
		pObjects[i].SetActive(true);
	}
	
}
