/*
 * Polls the puzzle parts each frame and, the first time their placed counts add up to
 * numberOfParts, plays the win effects and ends the challenge five seconds later.
 */
using UnityEngine;
using System.Collections;

public class FinAtelierIgloo : MonoBehaviour {
	
	bool isPlaced;
	public GameObject[] partsToEnable;
	public GameObject[] partsToSetActive;
	public GameObject[] partsOfPuzzle;
	
	public int numberOfParts;
	
	private bool oneTime;
	
	int[] partPlaced;
	int somme;

	public GameObject winFX;
	public GameObject winSound;
	
	// Use this for initialization
	void Start () {
		partPlaced = new int[9];
		
	}
	
	// Update is called once per frame
	void Update () {
		
		for(int i = 0; i < partsOfPuzzle.Length; i++)
			
		{
			
			
			partPlaced[i] = partsOfPuzzle[i].GetComponent<PlaceBodyParts>().partsPlaced;
		}
		
		// The sum always reads nine slots; with fewer puzzle parts the unused slots stay 0.
		somme = partPlaced[0] + partPlaced[1] + partPlaced[2] + partPlaced[3] + partPlaced[4] + partPlaced[5] + partPlaced[6] + partPlaced[7] + partPlaced[8];
		
		
		Debug.Log(somme);
		
		if(somme == numberOfParts && !isPlaced)
		{
			
			gameObject.audio.Play();
			
			// isPlaced keeps the win block from running again on later frames while the sum holds.
			isPlaced = true;
			
			winFX.particleSystem.Play();
			
			winSound.audio.PlayDelayed(2.0f);
			
			
			// Each listed part plays its Win animation.
			for (int i = 0; i < partsToEnable.Length; i++)
			{
				
				partsToEnable[i].GetComponent<Animator>().SetTrigger("Win");
				
			}
			
			for(int a = 0; a < partsToSetActive.Length; a++	)
			{
				partsToSetActive[a].SetActive(true);		
			}
			
			StartCoroutine(End());
			
		}
	}
	
	
	float delayEnd = 5.0f;
	
	IEnumerator End()
	{
		
		yield return new WaitForSeconds(delayEnd);
		
		MiniGameData.Instance.TransitionEndChallenge();
	}
}
