using UnityEngine;

/// <summary>
/// Moves every object tagged "CarLights" onto a random free "CarLightsQuad" slot and shows it, one
/// per recursion.
/// </summary>
public class RandomOutLight : MonoBehaviour {
	
	
	//On appelle la Fonction

	void Start(){
		chooseSortie();
	
	}
	
	GameObject[] sorties;
	GameObject currentSortie;
	int index;
	
	
	// On cherche un objet dans la liste des objets GameObject randomement.	
	void chooseSortie(){
		sorties = GameObject.FindGameObjectsWithTag("CarLights");
		
		// Range with ints excludes the upper bound, so index stays inside the array when it is
		// non-empty.
		index = Random.Range(0,sorties.Length);
		
		if(sorties.Length > 0){
			currentSortie = sorties[index]; 
		}
		
			Debug.Log(currentSortie.name);
				
		// Untagging removes this light from the next FindGameObjectsWithTag, which is what lets
		// the recursion shrink toward the end.
		currentSortie.transform.tag = "Untagged";
		
		Debug.Log(currentSortie.tag);
		
		
		//Appel de la focntion
		changeLocation();
		
		currentSortie.renderer.enabled = true;
		
		if(sorties.Length > 1){
			chooseSortie();
		}
	}
	
	GameObject[] quads;
	GameObject currentQuad;
	int ind;
	
	/* On choisit un emplacement quad au hasard
	 * puis on y place la sortie.
	 */
	public void changeLocation(){
		// Each quad is untagged and deactivated once used, so no two lights share a slot; this
		// needs at least as many quads as lights.
		quads = GameObject.FindGameObjectsWithTag("CarLightsQuad");
		ind = Random.Range(0, quads.Length);
		currentQuad = quads[ind];
		currentQuad.transform.tag = "Untagged";
		
		
		currentQuad.SetActive(false);
		
		currentSortie.transform.position = currentQuad.transform.position;
		
		currentSortie.transform.eulerAngles = currentQuad.transform.eulerAngles;
	}
	

}
