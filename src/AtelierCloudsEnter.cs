/*
 * Always appends 0 to the mini-game data and activates the first object after the base setup.
 */
using UnityEngine;

public class AtelierCloudsEnter : AtelierEnter {
	
	[SerializeField]
	GameObject[] pObjects;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		int i = 0;
		
		MiniGameData.Instance.pDatas.Add(i);
		pObjects[i].SetActive(true);
	}
}
