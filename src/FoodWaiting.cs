/*
 * Marks nearby characters as having food in range. Start collects the scene's
 * CharacterAnimationManagers once, so characters added later aren't tracked. Each physics step
 * sets the IsFoodInRange animator bool for characters within distance and clears it for those this
 * object marked that have moved away. Disabling or destroying this object clears the flag on all
 * of them.
 */
using UnityEngine;

public class FoodWaiting : MonoBehaviour {
	
	CharacterAnimationManager[] characters;
	bool[] inOut;
	float distance = 5f;


	// Use this for initialization
	void Start () {
		characters = GameObject.FindObjectsOfType<CharacterAnimationManager>(); // On cherche tous les persos

		inOut = new bool[characters.Length];

		
		for (int i = 0; i < inOut.Length; i++) 
		{
			inOut[i] = false;
		}
	}


	void FixedUpdate () 
	{

		for (int i = 0; i < inOut.Length; i++) 
		{
			CharacterAnimationManager charAnim = characters[i];

			// inOut records which characters this object flagged, so it clears only flags it
			// raised itself.
			if(Vector2.Distance(transform.position,charAnim.transform.position)<=distance && charAnim.animator.GetBool("IsFoodInRange")==false)
			{
				charAnim.animator.SetBool("IsFoodInRange",true);
				inOut[i] = true;
			}
			else if(inOut[i] && Vector2.Distance(transform.position,charAnim.transform.position)>distance)
			{
				charAnim.animator.SetBool("IsFoodInRange",false);
				inOut[i] = false;
			}
		}
	}

	void OnDisable()
	{
		foreach (CharacterAnimationManager ch in characters) 
		{
			if(ch!=null && ch.animator!=null){
				ch.animator.SetBool("IsFoodInRange",false);
			}
		}
	}


	void OnDestroy(){
		foreach (CharacterAnimationManager ch in characters) 
		{
			// When this script is destroy, each character must be notified !
			if(ch!=null && ch.animator!=null){
				ch.animator.SetBool("IsFoodInRange",false);
			}
		}
	}
}
