/*
 * Seats a character at this spot. ActionWithCharacter moves and parents it here, plays enter
 * animations on the character and on the object, sends an optional message to ActionTarget and
 * relayers the character. CharacterLeaved undoes the parenting and links and sends a leave
 * message. Between the two calls, the character's ObjectAttach and back trigger point at this
 * component, and its collider stays off.
 */
using UnityEngine;

public class CharacterInteraction : MonoBehaviour 
{
	public Transform positionOfEvent;

	// id car à tout moment le character a pu setparent vers un autre endroit par facile de suite
	public Transform Character 
	{
		get
		{
			if (pChar!=null)
			{
				return pChar.transform;
			}
			
			return null;
		}
	}

	public bool changePosition=true;
	public bool changeRotation = false;
	
	public string animationName;
	public bool isSpecialEventWithCharacterStuff = false;
	public string specialAnimationName;
	public string stuffNeeded;
	public string AnimationOnObjectWhenPlayerEnter;
	public string AnimationOnObjectWhenPlayerLeave;

	public bool stuffNeededIsTag = false;

	public string ActionWhenPlayerEnter;
	public string ActionWhenPlayerLeave;

	public string ActionWhenPlayerEnterWithStuff;
	public string ActionWhenPlayerLeaveWithStuff;
	
	public GameObject ActionTarget;

	public GameObject objectTarget;

	public bool ForceNewLayer=false;
	public string NewLayer;
	/// <summary>
	/// Layer index from NewLayer, set in Start only when ForceNewLayer is on; otherwise it stays 0.
	/// </summary>
	int newLayerVal;

	Animator animator;
	GameObject pChar;
	ObjectAttach pCharAttach;

	// Use this for initialization
	void Start () 
	{
		if(objectTarget==null)
		{
			objectTarget = gameObject;
		}
		animator = objectTarget.GetComponent<Animator>();

		if(ForceNewLayer)
		{
			newLayerVal = LayerMask.NameToLayer(NewLayer);
		}
	}

	public bool IsContainingChar
	{
		get
		{
			return pChar!=null;
		}
	}

	void OnEnable()
	{
		// Reapplies the seating when this object is enabled again while it still holds a
		// character.
		if(pChar)
		{
			ActionWithCharacter(pChar);
		}
	}

	public void ActionWithCharacter(GameObject pCharacter)
	{
		// pCharacter needs ObjectAttach, CharacterAnimationManager and OrderMe components, and
		// positionOfEvent must be set whenever position or rotation is copied.
		pChar = pCharacter;
		pCharAttach = pChar.GetComponent<ObjectAttach>();

		bool specialJob = false;
		
		pCharAttach.pFurniture = this;
		CharacterAnimationManager pCharAnim = pChar.GetComponent<CharacterAnimationManager>();
		// The character's back trigger keeps this furniture as Owner until it is grabbed out.
		TriggerBackFromPlayer pTrigger = pChar.GetComponentInChildren<TriggerBackFromPlayer>();
		if(pTrigger!=null) pTrigger.Owner = this;
		if(changePosition)
		{
			pChar.transform.position = positionOfEvent.position;
		}
		if(changeRotation )
		{
			pChar.transform.rotation = positionOfEvent.rotation ;
		}

		// The special animation, and later the with-stuff message, are chosen only when the flag
		// is set and the equipped name contains stuffNeeded.
		if(isSpecialEventWithCharacterStuff && pCharAnim.GetEquipementName().Contains(stuffNeeded))
		{
			pCharAnim.Play(specialAnimationName);
			specialJob  = true;
		}
		else
		{
			pCharAnim.Play(animationName);
		}

		if(AnimationOnObjectWhenPlayerEnter!=null && AnimationOnObjectWhenPlayerEnter.Length>0)
		{
			animator.Play(AnimationOnObjectWhenPlayerEnter);
		}

		// Parented so the character follows this object; CharacterLeaved reparents it to its
		// ObjectAttach currentBlock.
		pChar.transform.parent = transform;
		// desactiver le collider pour ne pas permettre la sélection du char
		collider2D.enabled = false;

		// Only one enter message is sent: the plain one passes the character as argument, the
		// with-stuff one passes nothing.
		if(specialJob && ActionTarget!=null && ActionWhenPlayerEnterWithStuff!=null && ActionWhenPlayerEnterWithStuff.Length>0)
		{
			ActionTarget.SendMessage(ActionWhenPlayerEnterWithStuff);
		}
		else if(ActionTarget!=null && ActionWhenPlayerEnter!=null && ActionWhenPlayerEnter.Length>0)
		{
			ActionTarget.SendMessage(ActionWhenPlayerEnter, pChar);
		}
		
		// The name passed on is Car only when the forced layer is the Car layer. The character's
		// layer is replaced by the forced layer, or else by this object's layer.
		string pLayer = "HouseFurniture";
		if(newLayerVal==LayerMask.NameToLayer("Car"))
		{
			pLayer = "Car";
		}

		pCharacter.GetComponent<OrderMe>().ReplaceRecurciveLayer(pCharacter,pCharacter.layer,(ForceNewLayer)?newLayerVal:gameObject.layer,pLayer);
	}

	public void CharacterLeaved()
	{
		// Call only while a character is held. Equipment is read again here, so the leave message
		// follows what is equipped when leaving, not on entry.
		CharacterAnimationManager pCharAnim = pChar.GetComponent<CharacterAnimationManager>();
		
		if(AnimationOnObjectWhenPlayerLeave!=null && AnimationOnObjectWhenPlayerLeave.Length>0)
		{
			animator.Play(AnimationOnObjectWhenPlayerLeave);
		}
		
		if(pChar)
		{
			pChar.transform.parent = pChar.GetComponent<ObjectAttach>().currentBlock.transform;
		}

		if(isSpecialEventWithCharacterStuff && pCharAnim.GetEquipementName().Contains(stuffNeeded) && ActionTarget!=null && ActionWhenPlayerLeaveWithStuff!=null && ActionWhenPlayerLeaveWithStuff.Length>0)
		{
			ActionTarget.SendMessage(ActionWhenPlayerLeaveWithStuff);
		}
		else if(ActionTarget!=null && ActionWhenPlayerLeave!=null && ActionWhenPlayerLeave.Length>0)
		{
			ActionTarget.SendMessage(ActionWhenPlayerLeave);
		}

		if(pCharAttach)
		{
			pCharAttach.pFurniture = null;
		}
		pChar = null;
		pCharAttach = null;
		// Collider back on, undoing the disable done in ActionWithCharacter.
		collider2D.enabled = true;
	}

	public void PlayAnimation(string anim)
	{
		if(anim.Length>0 && animator!=null)
		{
			animator.Play(anim);
		}
	}
}
