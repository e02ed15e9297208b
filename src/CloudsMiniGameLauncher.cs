/*
 * Launches the cloud-drawing challenge on touch and, when it completes, spawns a cloud showing the
 * returned sprite. OnTouch stores the character and starts the challenge, and cannot start it
 * again until completion or an abort resets challengeDone. ChallengeComplet starts ReturnCloud
 * once; ReturnCloud reads pDatas[0] as the sprite and clears the list at the end.
 */
using UnityEngine;
using System.Collections;

public class CloudsMiniGameLauncher : Touchable {
	
    private bool challengeDone = false;

	// Nom du défi à lancer au toucher
    [SerializeField]
    private string challengeName;
	
	 public void ChallengeComplet(){
		
		// Guards against a second ReturnCloud starting while one is waiting.
		if(completing)
			return;
		
		completing = true;
		StartCoroutine ( ReturnCloud());
	}
	




	public void ChallengeAborted() {
		MiniGameData.Instance.pDatas.Clear();
		challengeDone = false;
	}
	
	
	
	public override void OnTouch() {
        if (!challengeDone) {

			MiniGameData.Instance.pDatas.Add(character);
            MiniGameData.Instance.StartChallenge(challengeName, gameObject);

            challengeDone = true;
        }
        
    }
	
	
	// Pour le retour du Nuage avec data.
	
	[SerializeField]
	GameObject[] objectToEnable;
	
	[SerializeField]
	Transform popPosition;
	[SerializeField]
	GameObject spawnerFX;

	int counter;
	
	GameObject character;
	
	GameObject[] nbClouds = new GameObject[5];
	
	// Attente de la retour
	
	bool completing = false;
	
	float delayEnd = 2.0f;



	
	IEnumerator ReturnCloud(){
		
		yield return new WaitForSeconds(delayEnd);
		
		
		
		Instantiate(spawnerFX, popPosition.position, spawnerFX.transform.rotation);


		// The five slots are reused in turn, so the sixth cloud destroys the first.
		if(nbClouds[counter] != null){
		Destroy(nbClouds[counter]);
		}

		nbClouds[counter]	= Instantiate(objectToEnable[0], popPosition.position, objectToEnable[0].transform.rotation) as GameObject;
			
		nbClouds[counter].GetComponentInChildren<SpriteRenderer>().sprite = MiniGameData.Instance.pDatas[0] as Sprite;


		Transform parent = gameObject.transform;
		// Climbs the parents until one has a NightByBlocks, which then takes the new cloud.
		while( parent != null && parent.GetComponent< NightByBlocks>() == null)
		{
			parent = parent.transform.parent ;
		}
		
		 if(parent){
			parent.GetComponent< NightByBlocks>().AddObject(nbClouds[counter]);
			
		}
		counter = (counter + 1) % nbClouds.Length;
		challengeDone = false;
		completing = false;
		
		MiniGameData.Instance.pDatas.Clear();
	}
}
