/*
 * Accepts released ingredients into the cauldron trigger and reports them to AfficherRecette on
 * the menu object.
 */
using UnityEngine;

public class DropIngredient : MonoBehaviour {

public string tag;

public GameObject menu;

public GameObject waterSplash;
	
	public GameObject splashFX;
	
	public GameObject smokeFX;
	
	Renderer rend;
	Renderer rendS;
	
	
	
	float top;
	
	GameObject[] cauldronIngs;
	
	int counter;
	
	
	
	// Use this for initialization
	void Start () {
		
		
		waterSplash.audio.Stop();
		splashFX.particleSystem.Stop();
		
		rend = splashFX.particleSystem.renderer;
		rend.sortingLayerName = "FirstPlan";
		
		rendS = smokeFX.particleSystem.renderer;
		rendS.sortingLayerName = "Car";
	
	}
	
	//Sélectionner les objets qui rentrent en contacte avec le chaudron
	
	public void OnTriggerStay2D  (Collider2D other) {
		
		// Only objects with the configured tag that are no longer being dragged are taken.
		if(other.gameObject.tag == tag && !other.gameObject.GetComponent<IsDragDrop>().draging){
			
			other.gameObject.GetComponent<ScriptCafe>().enabled = false;
			
			other.gameObject.SetLayerRecursive("Background");
			
			// Turning physics on with gravity 1 lets the ingredient fall into the pot.
			other.gameObject.rigidbody2D.isKinematic = false;
			
			other.gameObject.rigidbody2D.gravityScale = 1;
			
			splashFX.particleSystem.Play();
			
			waterSplash.audio.PlayDelayed(0.5f);
			
			// After retagging, the tag test above no longer matches this ingredient on later stay
			// frames, and it joins the CauldronIng count below.
			other.gameObject.transform.tag = "CauldronIng";
			
			menu.GetComponent<AfficherRecette>().getIngChoisiSeul(other.gameObject);
			
			cauldronIngs = GameObject.FindGameObjectsWithTag("CauldronIng");
			
			// The fourth ingredient in triggers the recipe check.
			if(cauldronIngs.Length == 4)
			{
				menu.GetComponent<AfficherRecette>().getIngChoisis();
				
			}
			
		}
		
	}
	
	//C'est quand il sort du trigger
	
	public void OnTriggerExit2D  (Collider2D other) {
		
		splashFX.particleSystem.Stop();
		
	}
}
