/*
 * Fades a dirt sprite each time the Sponge enters its trigger and, once it has faded, adds one to
 * FinAtelierVoiture's deletedDirt from Update.
 */
using UnityEngine;

public class CleanDirt : MonoBehaviour {
	

	private Color objectColor ; //La couleur de l'objet
	
	private Color baseColor;
	
	
	bool objectTransparent = false;
	
	bool clean = false;
	
	
	
	public GameObject fin;
	private int counter = 3;
	
	
	// Use this for initialization
	void Start () {
		
		baseColor = gameObject.GetComponentInChildren<SpriteRenderer>().color;
		
		objectColor = baseColor;

	}
	
	void Update() {
		baseColor = gameObject.GetComponent<Renderer>().material.color;
		
		if(objectTransparent) 
		
		{ 
			
			fin.GetComponent<FinAtelierVoiture>().deletedDirt++;
			
			objectTransparent = false;
		}
		
		
	}
	
	
	public void OnTriggerEnter2D  (Collider2D  other) {
		
		if(other.gameObject.name == "Sponge" && !clean)
		{
			
			objectColor.a -= 0.3f;
			transform.renderer.material.color = objectColor;
			
			
			// The test reads the alpha that Update took from the material, so it lags the value
			// just written; clean keeps a faded spot from counting twice.
			if(baseColor.a < 0.1f && baseColor.a > -0.3f)
			{
			
			// Si l'objet est devenu transparent, on le signale au script FinAtelierVoiture.
			objectTransparent = true;
			
			clean = true;
			
			}
			
		}
		
	}
}
