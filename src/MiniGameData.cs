/*
 * Lazily created singleton, not a component, that runs a mini-game scene on top of the current one
 * along with the camera fades around it. StartChallenge hides the UI, loads the named scene
 * additively and starts a fade in a random color; the loaded scene then hands over its cameras and
 * root through ChallengeLoadingComplete. Leaving goes through TransitionEndChallenge on success or
 * EndMenuChallenge on abort, which fade and notify the launcher object. EndChallenge restores the
 * main camera and destroys the mini-game root. pDatas is the payload shared by a launcher and its
 * mini-game.
 */
using UnityEngine;
using System.Collections;

public class MiniGameData
{
	private MiniGameData()
	{
		pDatas = new ArrayList();
	}
		
	#region Singleton

	private static MiniGameData instance = null;

	public static MiniGameData Instance
	{
		get
		{
			if (instance == null)
				instance = new MiniGameData ();
			return instance;
		}
	}
	#endregion
	private GameObject pMainCam=null;
	private GameObject pChallengeCam=null;
	private GameObject pChallengeRoot=null;
	/// <summary>
	/// If not assigned, it is looked up by the name "UI" on StartChallenge.
	/// </summary>
	public GameObject myUI;
	public static Color[] TransitionColors = {
		new Color(0.38431373f, 0.5803922f, 0.70980394f),
		new Color(0.95686275f, 0.49803922f, 0.45882353f),
		new Color(0.9254902f, 0.3137255f, 0.011764706f),
		new Color(0.9764706f, 0.58431375f, 0.03529412f),
		new Color(1.0f,1.0f,1.0f)
	};

	public static Color GetTransitionColor ()
	{
		// Random.Range with int bounds excludes the upper one, so any of the five colors can be
		// picked.
		return TransitionColors [Random.Range(0,TransitionColors.Length)];
	}

	/// <summary>
	/// Blocks a second StartChallenge until EndChallenge clears it.
	/// </summary>
	private bool alreadyLoad=false;
	private GameObject pReturnNotif;
	private Color transitionColor;
	public ArrayList pDatas;
	/// <summary>
	/// Keeps EndMenuChallenge from running twice; EndChallenge resets it.
	/// </summary>
	private bool transitioning=false;

	public void StartChallenge(string challengeName,GameObject returnNotif) {
		if (alreadyLoad)
			return;
		if (myUI == null) 
		{
			myUI = UnityEngine.GameObject.Find("UI");
		}
		myUI.SetActive(false);
		alreadyLoad = true;
		pReturnNotif = returnNotif;
		// Loads the scene by name alongside the open ones; alreadyLoad is already set, so repeated
		// calls during the load return early.
		Application.LoadLevelAdditive (challengeName);
		ChallengeLoading ();
	}

	/// <summary>
	/// False from the start of each fade until ChallengeLoadingComplete runs.
	/// </summary>
	public bool isTransitionOver;

	#region Loader Transition

	public float StartTrasitionTimer;

	/// <summary>
	/// Assigned from outside this class; StartChallenge reaches it through ChallengeLoading, so it
	/// has to be set first.
	/// </summary>
	public Scroller2 pScroller;

	private void ChallengeLoading()
	{
		pScroller.enabled=false;
		StartTrasitionTimer=Time.time;
		isTransitionOver=false;
		transitionColor = GetTransitionColor ();
		UnityEngine.Camera.main.gameObject.GetComponent<CameraFade>().transColor =transitionColor;
		UnityEngine.Camera.main.gameObject.GetComponent<CameraFade>().Intro();
	}

	private void TransitionOver()
	{
		pScroller.gameObject.SetActive(false);
		isTransitionOver = true;
	}

	public void ChallengeLoadingComplete(GameObject mainCamera,GameObject miniGameCamera, GameObject miniGameRoot)
	{
		TransitionOver ();

		pMainCam = mainCamera;
		pChallengeCam = miniGameCamera;
		pChallengeRoot = miniGameRoot;

		// A mini-game that reuses the main camera only needs the fade-out; otherwise the main
		// camera and its DisableWithMe are switched off and the mini-game camera is switched on.
		if (mainCamera == miniGameCamera) {
			UnityEngine.Camera.main.gameObject.GetComponent<CameraFade> ().Outro ();
		} else {
			pMainCam.SetActive (false);
			pMainCam.GetComponent<DisableWithMe> ().enabled = false;
			pChallengeCam.SetActive (true);
			// Camera.main is read after the swap, so the fade runs on whichever enabled camera is
			// then tagged MainCamera.
			UnityEngine.Camera.main.gameObject.GetComponent<CameraFade> ().transColor = transitionColor;
			UnityEngine.Camera.main.gameObject.GetComponent<CameraFade> ().Outro ();
			miniGameCamera.SetActive (true);
		}
	}

	public void TransitionEndChallenge()
	{
		pScroller.gameObject.SetActive(true);
		StartTrasitionTimer=Time.time;
		isTransitionOver=false;
		pChallengeCam.GetComponent<CameraFade>().transColor =transitionColor;
		pChallengeCam.GetComponent<CameraFade>().Intro();
		// Turns off the mini-game camera's listener before returning to the main scene.
		pChallengeCam.GetComponent<AudioListener>().enabled=false;

		if (pReturnNotif != null)
		{
			// Moves the main camera horizontally to the launcher so play resumes beside it.
			pMainCam.transform.position=new Vector3(pReturnNotif.transform.position.x,pMainCam.transform.position.y,pMainCam.transform.position.z);
			// Calls ChallengeComplet on the first known launcher type found; otherwise it is sent
			// by name with SendMessage.
			if (pReturnNotif.GetComponent<CloudsMiniGameLauncher>() != null)
				pReturnNotif.GetComponent<CloudsMiniGameLauncher>().ChallengeComplet();
			else if (pReturnNotif.GetComponent<DinoMiniGameLauncher>() != null)
				pReturnNotif.GetComponent<DinoMiniGameLauncher>().ChallengeComplet();
			else if (pReturnNotif.GetComponent<SinkMiniGameLauncher>() != null)
				pReturnNotif.GetComponent<SinkMiniGameLauncher>().ChallengeComplet();
			else if (pReturnNotif.GetComponent<MiniGameLauncherTouch>() != null)
				pReturnNotif.GetComponent<MiniGameLauncherTouch>().ChallengeComplet();
			else if (pReturnNotif.GetComponent<CarManager>() != null)
				pReturnNotif.GetComponent<CarManager>().ChallengeComplet();
			else
				pReturnNotif.SendMessage("ChallengeComplet");
		}

		pMainCam.GetComponent<CameraFade>().BackFromMiniGame();
	}
	#endregion
	public void EndChallenge()
	{
		pScroller.gameObject.SetActive(true);
		if (pReturnNotif != null) {
			pMainCam.transform.position = new Vector3 (pReturnNotif.transform.position.x, pMainCam.transform.position.y, pMainCam.transform.position.z);
		}

		pMainCam.SetActive (true);
		pMainCam.GetComponent<DisableWithMe>().enabled = true;

		// Destroying the root removes the mini-game objects; clearing alreadyLoad and
		// transitioning allows the next StartChallenge.
		GameObject.Destroy(pChallengeRoot);
		alreadyLoad=false;
		transitioning = false;
		
		pScroller.enabled=true;
	}

	public void EndMenuChallenge()
	{
		pScroller.gameObject.SetActive(true);
		
		if(transitioning)
			return;
		transitioning = true;

		StartTrasitionTimer = Time.time;
		isTransitionOver=false;
		pChallengeCam.GetComponent<CameraFade>().transColor =transitionColor;
		pChallengeCam.GetComponent<CameraFade>().Intro();
		pChallengeCam.GetComponent<AudioListener>().enabled=false;
		
		if (pReturnNotif != null)
		{
			pMainCam.transform.position=new Vector3(pReturnNotif.transform.position.x,pMainCam.transform.position.y,pMainCam.transform.position.z);
			// Same dispatch as on success but with ChallengeAborted; an object carrying only
			// SinkMiniGameLauncher falls through to SendMessage.
			if (pReturnNotif.GetComponent<CloudsMiniGameLauncher>() != null)
				pReturnNotif.GetComponent<CloudsMiniGameLauncher>().ChallengeAborted();
			else if (pReturnNotif.GetComponent<DinoMiniGameLauncher>() != null)
				pReturnNotif.GetComponent<DinoMiniGameLauncher>().ChallengeAborted();
			else if (pReturnNotif.GetComponent<MiniGameLauncherTouch>() != null)
				pReturnNotif.GetComponent<MiniGameLauncherTouch>().ChallengeAborted();
			else if (pReturnNotif.GetComponent<CarManager>() != null)
				pReturnNotif.GetComponent<CarManager>().ChallengeAborted();
			else
				pReturnNotif.SendMessage("ChallengeAborted");
		}
		
		pMainCam.GetComponent<CameraFade>().BackFromMiniGame();
		pScroller.enabled=true;
	}
}
