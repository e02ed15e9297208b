using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger behind the character's head: an item whose child trigger touches it is handed to the
/// character's CharacterAnimationManager.TriggerBack. Owner is the furniture the character is in.
/// </summary>
public class TriggerBackFromPlayer : MonoBehaviour
{
	/// <summary>
	/// Set by CharacterInteraction when the character enters it, cleared when it is grabbed out.
	/// </summary>
	[HideInInspector]
	public CharacterInteraction Owner;

	CharacterAnimationManager pChar;
	// Items that came in still in hand; each is handed over once let go of here.
	List<GameObject> heldInside = new List<GameObject>();

	void Start()
	{
		pChar = GetComponentInParent<CharacterAnimationManager>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Take(other, false);
	}

	void OnTriggerStay2D(Collider2D other)
	{
		Take(other, true);
	}

	/// <summary>
	/// A free item is handed on entering; one that came in held is handed once, when let go of here,
	/// so an item the character refuses is not retried every step.
	/// </summary>
	void Take(Collider2D other, bool onlyDropped)
	{
		ObjectAttach pItem = GetItem(other);
		if (pItem == null)
			return;
		if (pItem.IsDraging)
		{
			if (!heldInside.Contains(pItem.gameObject))
				heldInside.Add(pItem.gameObject);
			return;
		}
		if (!onlyDropped || heldInside.Remove(pItem.gameObject))
			pChar.TriggerBack(other.gameObject);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.parent != null)
			heldInside.Remove(other.transform.parent.gameObject);
	}

	/// <summary>
	/// The free item owning this child trigger, or null: the character's own parts, what it
	/// carries, stored items and other characters are not handed.
	/// </summary>
	ObjectAttach GetItem(Collider2D other)
	{
		if (pChar == null)
			pChar = GetComponentInParent<CharacterAnimationManager>();
		Transform pParent = other.transform.parent;
		if (pChar == null || !other.isTrigger || pParent == null || pParent.IsChildOf(pChar.transform))
			return null;
		if (pParent.GetComponent<CharacterAnimationManager>() != null)
			return null;
		ObjectAttach pAttach = pParent.GetComponent<ObjectAttach>();
		if (pAttach == null || pAttach.Owner != null || pAttach.Storage != null)
			return null;
		return pAttach;
	}
}
