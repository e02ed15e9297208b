/*
 * Escape toggles the popup and flips every listed object's active state, and Reactive flips them
 * all back. QuitGame calls Application.Quit.
 */
using UnityEngine;

public class QuitGame_Amazon : MonoBehaviour {
	
	public GameObject popUp;
	public GameObject[] objToDeactive;
	
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && popUp != null)
		{
			ChangeState();
		}
	}
	
	void ChangeState()
	{
		if (popUp.activeSelf) {
			popUp.SetActive(false);
		} else {
			popUp.SetActive(true);
		}
		
		// Each object is inverted, not set, so objects start in the state opposite to the popup's.
		foreach (GameObject obj in objToDeactive) {
			if(obj != null)
			{
				if (obj.activeSelf) {
					obj.SetActive(false);
				} else {
					obj.SetActive(true);
				}
			}
		}
	}
	
	public void QuitGame()
    {
        //Quit the application
        Application.Quit();
		Debug.Log("Application quit !");
    }
	
	public void Reactive()
	{
		ChangeState();
	}
}
