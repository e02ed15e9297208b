/*
 * Switches between the main menu and the game world, using the main camera's fade. DisplayLevel
 * shows the world and its camera and re-registers the touch layer. In the Menu scene it also fades
 * out and then shows the scrollers and UI. DisplayMainMenu runs the fade in and waits for it to
 * finish. It then hides the UI and scrollers and, two seconds later, the world and its camera,
 * before showing the menu root and fading out. The shared transition field holds the fade target
 * that both the polling loops and the fade callback use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Layers;
using TouchScript;


public class EnableMainGame : MonoBehaviour {
	public GameObject MyUI;
	public GameObject CameraMain;
	public GameObject MyWorld;
	public GameObject MainUIRoot;
	public GameObject touchTruc;

	public GameObject ScrollerD;
	public GameObject ScrollerG;

	private GameObject transition;

	void Start ()
		{
			if(Application.loadedLevelName != "Menu")
				{
				DisplayLevel(Color.black);
				}
		}

	public void DisplayLevel (Color pColor, int pack = 0)
		{
		StartCoroutine(DelayReactivation(true));
		MyWorld.transform.parent.parent.gameObject.SetActive(true);
		MyWorld.SetActive(true);
		CameraMain.SetActive(true);

		// Start calls this only outside the Menu scene, so from there only the reactivation
		// coroutine runs.
		if(Application.loadedLevelName != "Menu")
			return;

		// Sets the fade back to time 0 in the chosen colour before DelayOutro makes it visible.
		Camera.main.gameObject.GetComponent<CameraFade>().transColor = pColor;
		Camera.main.gameObject.GetComponent<CameraFade>().pTarget.renderer.materials[0].SetFloat("_Ttime", 0f);
		Camera.main.gameObject.GetComponent<CameraFade>().pTarget.renderer.materials[0].SetColor("_Color", pColor);
		StartCoroutine(DelayOutro(pack));
		}

	public void DisplayMainMenu ()
		{
		StartCoroutine(DelayIntro());
		}
	
	/// <summary>
	/// Outside the Menu scene the UI is hidden at once and shown again only when displayUIAtEnd is
	/// set.
	/// </summary>
	private IEnumerator DelayReactivation (bool displayUIAtEnd = false)
		{
		if(Application.loadedLevelName != "Menu")
			MyUI.SetActive(false);

		yield return new WaitForFixedUpdate();

		// Replaces the first registered touch layer with the 2D layer of whichever camera is main
		// one fixed step later, so touches go to the current camera.
		if(TouchManager.Instance.Layers.Count > 0)
			TouchManager.Instance.RemoveLayer(TouchManager.Instance.Layers[0]);
		TouchManager.Instance.AddLayer(Camera.main.GetComponent<CameraLayer2D>());

		// Toggles touchTruc off and on three times, one fixed step apart.
		if(touchTruc != null)
			for(int i = 0; i < 3; i++)
				{
				touchTruc.SetActive(false);
				yield return new WaitForFixedUpdate();
				touchTruc.SetActive(true);
				}

		// Waits until the fade's _Ttime drops to 0.01 or below, then shows the UI hidden above.
		if(displayUIAtEnd)
			{
			transition = Camera.main.gameObject.GetComponent<CameraFade>().pTarget;
			float pTransition;
			do{
				yield return new WaitForEndOfFrame();
				pTransition = transition.renderer.materials[0].GetFloat("_Ttime");
			}while(pTransition > 0.01f);
			if(Application.loadedLevelName != "Menu")
				MyUI.SetActive(true);
			}
		}
	
	
	private IEnumerator DelayIntro ()
		{

		MyUI.SetActive(false);
		
		Camera.main.GetComponent<CameraFade>().Intro();
		// The callback re-activates the fade target through the shared transition field.
		Camera.main.GetComponent<CameraFade>().callBack =  ForceTransitionActivation;
		transition = Camera.main.gameObject.GetComponent<CameraFade>().pTarget;
		
		float pTransition;
		
		// Polls the fade material each frame until _Ttime reaches 0 or below.
		do{
			yield return new WaitForEndOfFrame();
			pTransition = transition.renderer.materials[0].GetFloat("_Ttime");		
		}while(pTransition > 0f);
	
	
		MyUI.SetActive(false);
		
		ScrollerG.SetActive(false);
		ScrollerD.SetActive(false);
		yield return new WaitForSeconds(2f);
	
		MyWorld.transform.parent.parent.gameObject.SetActive(false);
		MyWorld.SetActive(false);
		// Started without displayUIAtEnd, so no UI is shown again. Its layer swap happens a fixed
		// step later, after CameraMain is switched off below.
		StartCoroutine(DelayReactivation());
		CameraMain.SetActive(false);
		MainUIRoot.SetActive(true);
		Camera.main.GetComponent<CameraFade>().Outro();

		}

	void ForceTransitionActivation()
		{
		transition.SetActive(true);
		}
	
	private IEnumerator DelayOutro (int pack){
		Camera.main.gameObject.GetComponent<CameraFade>().pTarget.SetActive(true);
		yield return new WaitForSeconds(.5f);
		Camera.main.GetComponent<CameraFade>().Outro();
		
		ScrollerG.SetActive(true);
		ScrollerD.SetActive(true);
		MyUI.SetActive(true);
		}
}
