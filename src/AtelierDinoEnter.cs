/*
 * Activates one object: the index stored first in the mini-game data when a scroller exists,
 * otherwise a random index over the whole array.
 */
using UnityEngine;

public class AtelierDinoEnter : AtelierEnter {

	
	
		[SerializeField] GameObject[] pObjects;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		if(MiniGameData.Instance.pScroller != null)
		{
			pObjects[(int)MiniGameData.Instance.pDatas[0]].SetActive(true);
			
		}
		else{
			pObjects[Random.Range(0, pObjects.Length)].SetActive(true);

		}
		
	}

}
