/*
 * Builds a random four-ingredient recipe and judges the cauldron against it. Start calls
 * chooseIng, which retags a random Ingredients object as IngPlaces, moves it onto a free QuadIng
 * spot through changeLocation, and repeats. DropIngredient calls getIngChoisiSeul to tick each
 * ingredient that lands, and calls getIngChoisis once four are in.
 */
using UnityEngine;
using System;

public class AfficherRecette : MonoBehaviour {

	GameObject[] ings;
	GameObject currentIng;
	int index;
	int numb;
	
	public GameObject cauldron;
	
	
	
	GameObject[] listeIngARetourner = new GameObject[4];
	
	GameObject[] ingPlaces; 
	
	GameObject[] cauldronIngs;
	
	int counter =0;
	
	public GameObject winFX;
	public GameObject winSound;
	
	public GameObject soundEchec;
	
	// Use this for initialization
	void Start () {
		
		chooseIng();
	}

	
	// On cherche un objet dans la liste. --
	public void chooseIng(){
		ings = GameObject.FindGameObjectsWithTag("Ingredients");
		
		index = UnityEngine.Random.Range(0,ings.Length);
			
		currentIng = ings[index];
		
		currentIng.transform.tag = "IngPlaces";
		
		
		ingPlaces =	GameObject.FindGameObjectsWithTag("IngPlaces");
		
		
		// Swaps the chosen object into slot numb of the freshly fetched array; numb grows by one
		// per pick.
		ingPlaces[Array.IndexOf(ingPlaces, currentIng)] = ingPlaces[numb];
		ingPlaces[numb] = currentIng;
		
		
		ingPlaces[numb].name = currentIng.name;
		
		numb++;
		
		//On change la position grâce à ce focntion
		changeLocation();
		
		
		// Recursion ends once four objects carry the IngPlaces tag, counting any that already had
		// it.
		if(ingPlaces.Length != 4){
			chooseIng();
		}
		
	}
	
	
	// Changer l'emplacement pour chaque Ingredients.
	GameObject[] quads;
	
	GameObject currentQuad;
	int ind;
	
	public void changeLocation(){
		quads = GameObject.FindGameObjectsWithTag("QuadIng");
		ind = UnityEngine.Random.Range(0, quads.Length);
		currentQuad = quads[ind];
		// Untagging the spot keeps later picks from reusing it.
		currentQuad.transform.tag = "Untagged";
		
		
		currentIng.transform.position = currentQuad.transform.position;
	}
	
	
	//IngChoisis
	
	public void getIngChoisis()
	{
		listeIngARetourner = ingPlaces;
		
		cauldronIngs =	GameObject.FindGameObjectsWithTag("CauldronIng");
		
		//Comparer les noms des Ingrédients.
		counter = 0;
		// Each cauldron ingredient adds at most one if its name matches any recipe name; for
		// example, three matches out of four give 3 and take the failure branch.
		for( int a = 0; a < cauldronIngs.Length; a++)
		{
			if(cauldronIngs[a].name == listeIngARetourner[0].name)
			{
				
				counter++;
			}	
			
			else if (cauldronIngs[a].name == listeIngARetourner[1].name)
			{
				
				counter++;
				
			}
			else if (cauldronIngs[a].name == listeIngARetourner[2].name)
			{
				
				counter++;
				
			}
			else if (cauldronIngs[a].name	== listeIngARetourner[3].name)
			{
				
				counter++;
				
			}
		}
		
		if (counter == 4){
			Debug.Log ("Mission réussie !!"); 
			
			
			winFX.particleSystem.Play();
			winSound.audio.PlayDelayed(2.0f);
			
		}
		
			else
			{
				Debug.Log("Echec mission");
				soundEchec.audio.PlayDelayed(2.0f);
			}




		

	}

	// IngChoisiSeul.
	
	public void getIngChoisiSeul(GameObject cauldronIngSeul)
	{
		for( int i =0; i < ingPlaces.Length; i++)
		{
			if(cauldronIngSeul.name == ingPlaces[i].name)
			{
				// Sets the Coche trigger on the Animator found on the matching recipe object or
				// its parents.
				ingPlaces[i].GetComponentInParent<Animator>().SetTrigger("Coche");
			}
		}
	}

}
