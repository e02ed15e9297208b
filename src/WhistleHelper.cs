/*
 * Debug Whistle button. It moves the first CharacterAnimationManager found to the camera's x at
 * twice its y, plays ENTER, then sends it MouseDown and MouseUp. At least one such character must
 * exist.
 */
using UnityEngine;

public class WhistleHelper : MonoBehaviour {
	

	void OnGUI()
	{
		
		if(GUI.Button(new Rect(200,5,75,25),"Whistle"))
		{
			CharacterAnimationManager[] characters = GameObject.FindObjectsOfType<CharacterAnimationManager>(); // On cherche tous les persos
			characters[0].gameObject.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y*2,characters[0].gameObject.transform.position.z);
			characters[0].gameObject.GetComponent<CharacterAnimationManager>().Play("ENTER");
			characters[0].gameObject.SendMessage("MouseDown");
			characters[0].gameObject.SendMessage("MouseUp");
		}
	}
}
