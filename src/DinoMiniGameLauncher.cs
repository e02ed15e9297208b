using UnityEngine;
using System.Collections;

public class DinoMiniGameLauncher : MonoBehaviour {

    private bool challengeDone = false;

	// Nom du défi à lancer au toucher
    [SerializeField]
    private string challengeName;
	
	public void CharacterInteraction(GameObject character)
	{
		if(!challengeDone)
		{
			MiniGameData.Instance.pDatas.Add(character);
			MiniGameData.Instance.StartChallenge(challengeName, gameObject);

            challengeDone = true;
        
		}
	}
	
	// Return cloud avec data pour fin exo
	
	[SerializeField]
	GameObject[] objectToEnable;
	
	[SerializeField]
	Transform popPosition;
	[SerializeField]
	GameObject spawnerFX;
	int destinataire;

	
	[SerializeField] MailBox mailbox;
	
	float delayEnd = 2.0f;

	public void ChallengeComplet()
	{
		// Entry 0 is the character; the letter mini-game appends the addressee code after it.
		destinataire = (int) MiniGameData.Instance.pDatas[1]; //data du nuage reçu et on le donne à la boite aux lettres.
		mailbox.friendLetter = 1;

		 StartCoroutine ( Spawner());
		challengeDone = false;
	}
	
	public void ChallengeAborted() {
		MiniGameData.Instance.pDatas.Clear();
		challengeDone = false;
	}
	
	IEnumerator Spawner()
	{
		
		yield return new WaitForSeconds(delayEnd);
		
		Instantiate(spawnerFX, popPosition.position, spawnerFX.transform.rotation);
		
		objectToEnable[0].SetActive(true);
		// Negative gravity makes the object drift upward.
		objectToEnable[0].GetComponent<Rigidbody2D>().gravityScale = -0.15f;
			
		MiniGameData.Instance.pDatas.Clear();
	}
}
