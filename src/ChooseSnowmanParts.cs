using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*
 * Script pour récupérer la data des Bonhommes
 */
public class ChooseSnowmanParts : Touchable {


	[SerializeField]
	GameObject[] pObjects;
	
		Vector3 startPosition;
		
		public GameObject[] partsToPlace ;
		
        int n;
		
		public  GameObject basePart;
		public GameObject oldPart;
	
	
	bool touching = false; // pour savoir ssi je touche l'objet
	

	void Start () {



		bool found = false;
		// The base part's starting spot is where each part goes back to when another is cycled in.
		startPosition = basePart.transform.position;
		
		
		// Takes the first saved name that matches a part, removes that entry so the next slot
		// reads the following one, and starts cycling from that index.
		for(int a = 0; a < MiniGameData.Instance.pDatas.Count; a++){

			
			for(int b = 0; b < partsToPlace.Length; b++)
			{
				if(partsToPlace[b].name == (string)MiniGameData.Instance.pDatas[a]) // si le parts to place a le même nom que la data placée en a
				{
					oldPart = partsToPlace[b];
					MiniGameData.Instance.pDatas.RemoveAt(a);
					
					n = b; //recupere fig de là
					found = true;
					break;
				}
			}
			if(found)break;
		}
		
		
		// With no saved match, the slot shows the base part.
		if(oldPart == null) {
			oldPart = basePart;
		}
		oldPart.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z);
		
		
		// A restored part hides this slot's own placeholder sprites.
		if(found){
			foreach(SpriteRenderer s in gameObject.GetComponentsInChildren<SpriteRenderer>()){
				s.enabled	= false;
			}

		}
		
	}
	
	
	public override void OnTouch() {
		// Touches are ignored for 0.1 seconds after a change, so one tap moves on only one shape.
		if(touching)
		return;
		
		
		touching = true;
		gameObject.audio.Play();
		
		oldPart.transform.position = startPosition;
		
		// Wraps around, so with 3 parts the index goes 0, 1, 2, 0.
		n = (n+1) % partsToPlace.Length; //on incremente de 1 jusqu'a mm nombre que l'array
		
		oldPart = partsToPlace[n];
		
		oldPart.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z);//je la mets a la position de la case ou est l'objet.
		
		StartCoroutine(WaitTouch(0.1f)); //délai entre 2 changement de forme
	}
	
	
	/*Délai entre 2 changements*/
	IEnumerator WaitTouch(float time){
		yield return new WaitForSeconds(time);
		
		touching = false;
				
	} 
	
}
