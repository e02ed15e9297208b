using UnityEngine;
using System.Collections;

public class ScreenCapture : MonoBehaviour {
	
	
	
	bool takeShot;
	
	public GameObject clouds;
	
	private Texture2D m_Texture;
	
	public GameObject capButton;
	
	bool oneTime;
	
	
	public GameObject cap;
	
	Rect posRect;
	
	Vector2 pivot;
	
	public Color couleurFond;
	
	
	float delayEnd = 0.1f;


	
	// Use this for initialization
	void Start () {
			
		// Sized to the screen when the scene starts, and the capture reads the full screen into
		// it.
		m_Texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, true);
	}

		


	// Update is called once per frame
	void Update () {
	
		takeShot = capButton.GetComponent<ScreenCapButton>().isButtonHit();
		
		// oneTime limits this to a single capture, even though the button keeps reporting true.
		if(takeShot && !oneTime){
			
			StartCoroutine(takeScreenShot());
			
			oneTime = true;
		}
	}
	
	
		IEnumerator takeScreenShot(){
			// ReadPixels has to wait for the end of the frame so the rendered image is complete.
			yield return new WaitForEndOfFrame();
			m_Texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, true);
			m_Texture.Apply();

			//on a get la première fois les pixels de la texture actuelle avec ReadPixels.
			Color[] pixels = m_Texture.GetPixels();
			
			// ET on retire la couleur du fond.

			
			 Color[] temp = (Color[])pixels.Clone();
			
			
			// Pixels whose red is below full are background and become transparent; the drawn
			// ones are kept.
			for(int i = 0; i < pixels.Length; i++)
			{
				if(pixels[i].r != 1f)
				{
					temp[i] = new Color(1,1,1,0);
				}
				
				
			}
			
			pixels = temp;
			
			m_Texture.SetPixels(pixels);
			m_Texture.Apply();
			
			
			
			
			
			
			 posRect = new Rect(0f,0f,m_Texture.width, m_Texture.height);
			
			 pivot = new Vector2(0.5f, 0.5f);
			
			
			// On crée le sprite avec les info enregistrée avant
					
			


				Sprite spr = Sprite.Create(m_Texture, posRect, pivot, 200.0f);

			//Puis le sprite que l'on va renvoyer au script Drop Cloud pour l'afficher.
			
			
				//On réaffecte a nouveau chaque param de posisition pour le sprite renvoyé.
				cap.GetComponent<SpriteRenderer>().sprite =	Sprite.Create(m_Texture, posRect, pivot, 100.0f);
				
				cap.GetComponent<SpriteRenderer>().sprite.name = "CloudPrint";
				
				cap.renderer.enabled = false;
			
			
			
			MiniGameData.Instance.pDatas.Clear();
			// The sprite is left as the only data entry, for CloudsMiniGameLauncher to read at
			// index 0.
			MiniGameData.Instance.pDatas.Add(spr);
			
			clouds.GetComponent<drawCloud>().enabled = false;
			clouds.GetComponentInChildren<ParticleSystem>().Stop();
			
			StartCoroutine(End());
			
		}
		
		IEnumerator End(){
			
			yield return new WaitForSeconds(delayEnd);
			MiniGameData.Instance.TransitionEndChallenge();
		}
}
