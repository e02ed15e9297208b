/*
 * Links a fixed set of character buttons to scene objects and, on a button press, brings the
 * matching character back into play near the top of the camera view. Start sizes Characters to
 * match ButtonsCharacter, and one second later DelayUpdate fills it by name and disables buttons
 * with no match. The On handlers and WhistleAllCharacter look characters up in that array and pass
 * them to WhistleCharacter, which uses DelayReactivation to keep the collider off briefly.
 */
using UnityEngine;
using System.Collections;

public class UIGame : MonoBehaviour
{
	//sounds given to the character buttons
	public AudioClip ButtonCharacterON;
	public AudioClip ButtonCharacterOFF;
	//character buttons
	public GameObject[] ButtonsCharacter;

	[HideInInspector]
	public GameObject[] Characters;


	string mainLvl = "Menu";

	void Start()
	{
		// Characters[i] pairs with ButtonsCharacter[i], and every entry stays null until
		// DelayUpdate runs, so presses in the first second do nothing.
		Characters = new GameObject[ButtonsCharacter.Length];

		StartCoroutine(DelayUpdate());
	}

	IEnumerator DelayUpdate()
	{
		yield return new WaitForSeconds(1);

		for(int i = 0; i < ButtonsCharacter.Length; i++)
		{
			// The lookup name is the button name minus its first three characters; if no active
			// object has that name the entry stays null.
			Characters[i] = GameObject.Find(ButtonsCharacter[i].name.Substring(3));

			//disable useless button icon
			if(Characters[i] == null)
			{
				ButtonsCharacter[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
				ButtonsCharacter[i].GetComponent<AudioSource>().clip = ButtonCharacterOFF;
			}
			else
			{
				ButtonsCharacter[i].GetComponent<AudioSource>().clip = ButtonCharacterON;
			}
		}
	}
	
	GameObject FindCharacter(string pName)
	{
		for(int a = 0; a < Characters.Length; a++)
			if(Characters[a] != null && Characters[a].name == pName)
				return Characters[a];
		// Unknown names yield null, which WhistleCharacter ignores.
		return null;
	}
	
	public void OnPango()
	{
		WhistleCharacter(FindCharacter ("Pango"));
	}
	
	public void OnLapin()
	{
		WhistleCharacter(FindCharacter ("Lapin"));
	}

	public void OnRenard()
	{
		WhistleCharacter(FindCharacter ("Renard"));
	}

	public void OnEcureuil()
	{
		WhistleCharacter(FindCharacter ("Ecureuil"));
	}

	public void OnCochon()
	{
		WhistleCharacter(FindCharacter ("Cochon"));
	}
	
	void WhistleCharacter(GameObject pChar)
	{
		if(pChar != null)
		{
			if(!pChar.activeInHierarchy)
			{
				pChar.SetActive(true);
			}
			
			// The character must carry ObjectAttach, whose currentBlock becomes its parent.
			pChar.transform.parent = pChar.GetComponent<ObjectAttach>().currentBlock.transform;
			
			// A press followed by a release runs any MouseDown and MouseUp handlers on the
			// character.
			pChar.SendMessage("MouseDown");
			pChar.SendMessage("MouseUp");
			
			pChar.GetComponent<CharacterAnimationManager>().Play("Drag");
			pChar.GetComponent<OrderMe>().Order();
			
			pChar.collider2D.isTrigger = false;
			
			// Uses the camera's x and twice its y, keeping the character's own z; a camera at (3,
			// 5) puts it at (3, 10).
			pChar.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y  * 2, pChar.transform.position.z);
			pChar.transform.eulerAngles = Vector3.zero;
			
			StartCoroutine(DelayReactivation(pChar));
		}
	}
	
	IEnumerator DelayReactivation(GameObject pChar)
	{
		pChar.collider2D.enabled = false;
		yield return new WaitForSeconds(0.8f);
		pChar.collider2D.enabled = true;
	}
	
	public void OnExit()
	{
		FindObjectOfType<EnableMainGame>().DisplayMainMenu();
	}
	
	public void WhistleAllCharacter()
	{
		foreach (GameObject ppChar in Characters) {
			WhistleCharacter(ppChar);
		}
	}
}
