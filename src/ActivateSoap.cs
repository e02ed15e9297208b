using UnityEngine;

public class ActivateSoap : MonoBehaviour {
	
	public GameObject soapFX;
	public GameObject cleanCarFX;
	public GameObject spongeFrotte;
	
	bool isClean;
		
	
	// Use this for initialization
	void Start () {
		
		//On stop et désactive les particule du début et de la fin.
		
		soapFX.particleSystem.Stop();
		cleanCarFX.particleSystem.Stop();
	}
	
	public void OnTriggerEnter2D  (Collider2D  other) {
		
		// Matches the object named exactly "Car".
		if(other.gameObject.name == "Car" && !isClean){
			
			gameObject.audio.Play();
			spongeFrotte.audio.Play();
			//En cas d'un trigger d'entrée, on active les particules du départ.
			
			soapFX.particleSystem.Play();
		}
		
	}	

	public void OnTriggerExit2D (Collider2D other){
		
		//En cas d'un trigger de sortie, on stoppe les particules du début.
		
		if(other.gameObject.name == "Car"){
			
			soapFX.particleSystem.Stop();
			spongeFrotte.audio.Stop();
		}
		
		
	}
	
	
	
	//En cas de validation, on appellera cette fonction qui stopera les particules à la base pour pouvoir enclencher celle de la fin.
	
	public void desactivateSoap(GameObject savonFX)
	{
		savonFX.particleSystem.Stop();
		// Once clean, entering the car no longer restarts the soap.
		isClean = true;
	}
}
