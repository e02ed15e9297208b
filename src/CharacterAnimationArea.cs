/*
 * While a Player-tagged object with positive gravity scale stays in this trigger and isn't being
 * dragged, this hands it to the linked CharacterInteraction and plays animationToPlay on it. It
 * can also strip its equipment. All of this repeats on every stay callback.
 */
using UnityEngine;

public class CharacterAnimationArea : MonoBehaviour 
{
	public string animationToPlay;
	public bool UnEquipStuff = false;
	public CharacterInteraction characterInteraction;
	
	void OnTriggerStay2D(Collider2D other) 
	{
		
		if(other.gameObject.tag.Contains("Player") && other.rigidbody2D.gravityScale>0f) 
		{
			// The character's animation manager is cached and looked up again only when a
			// different object is in the trigger.
			if(lastChar!=other.gameObject)
			{
				pAnim = other.gameObject.GetComponent<CharacterAnimationManager>();
				lastChar = other.gameObject;
			}
			// On ne veut pas interagir si on le drag
			if(pAnim.IsDraging){
				return ;
			}

			if(characterInteraction!=null)
			{
				characterInteraction.ActionWithCharacter(other.gameObject);
			}

			if(animationToPlay.Length>0)
			{
				other.gameObject.GetComponent<Animator>().Play(animationToPlay);
			}

			if(UnEquipStuff)
			{
				if(pAnim.GetEquipementName()!=string.Empty)
				{
					pAnim.EquipStuff(null);
				}
			}
			
		}
	}

	CharacterAnimationManager pAnim;
	GameObject lastChar;
}
