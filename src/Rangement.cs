using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Storage spot: holds up to numberOfObjects items, frozen in place, and takes any item let go of
/// inside its trigger. The stored item's ObjectAttach.Storage points back here until Release.
/// </summary>
public class Rangement : MonoBehaviour
{
	[Tooltip("Nombre d'objets que le rangement peut contenir")]
	public int numberOfObjects = 1;

	[Tooltip("Laisse l'objet range a sa place au lieu de le poser sur le rangement")]
	public bool dontMove = false;

	List<GameObject> objects;

	protected void Awake()
	{
		// Subclasses may call it again from Start; items already stored are kept.
		if (objects == null)
			objects = new List<GameObject>();
	}

	/// <summary>
	/// Stores coll, or its parent when the hit was on a child collider. Returns false when the
	/// storage is full or the item is stored elsewhere.
	/// </summary>
	public virtual bool TriggerBack(GameObject coll, bool isParentColl)
	{
		if (!isParentColl)
			coll = coll.transform.parent.gameObject;

		Awake();
		objects.RemoveAll(o => o == null);

		if (objects.Contains(coll))
			return true;
		if (objects.Count >= numberOfObjects)
			return false;

		ObjectAttach pAttach = coll.GetComponent<ObjectAttach>();
		if (pAttach != null)
		{
			if (pAttach.Storage != null && pAttach.Storage != this)
				return false;
			pAttach.Storage = this;
		}
		objects.Add(coll);

		// Frozen like ClipObject does, until Release gives physics back.
		if (coll.rigidbody2D != null)
			coll.rigidbody2D.isKinematic = true;
		if (!dontMove)
			coll.transform.position = new Vector3(transform.position.x, transform.position.y, coll.transform.position.z);

		// Rangeable items shrink by their ratio while stored.
		Rangeable pRangeable = coll.GetComponent<Rangeable>();
		if (pRangeable != null && !pRangeable.IsShrinked && pRangeable.Ratio > 0)
		{
			coll.transform.localScale = Vector3.one * pRangeable.Ratio;
			pRangeable.IsShrinked = true;
		}

		// A stored character plays its confined animations.
		CharacterAnimationManager pChar = coll.GetComponent<CharacterAnimationManager>();
		if (pChar != null)
			pChar.SetCharacterStorageID(false);

		return true;
	}

	/// <summary>
	/// Takes target out of the storage and gives it its physics back.
	/// </summary>
	public virtual void Release(GameObject target)
	{
		Awake();
		objects.Remove(target);

		ObjectAttach pAttach = target.GetComponent<ObjectAttach>();
		if (pAttach != null && pAttach.Storage == this)
			pAttach.Storage = null;

		Rangeable pRangeable = target.GetComponent<Rangeable>();
		if (pRangeable != null && pRangeable.IsShrinked)
		{
			// Only undone when nothing rescaled it meanwhile (a touch enlarges it first).
			if (target.transform.localScale == Vector3.one * pRangeable.Ratio)
				target.transform.localScale = Vector3.one;
			pRangeable.IsShrinked = false;
		}

		if (target.rigidbody2D != null)
			target.rigidbody2D.isKinematic = false;
	}

	/// <summary>
	/// The item in that slot, in storing order; null when empty.
	/// </summary>
	public GameObject GetObject(int slot)
	{
		Awake();
		objects.RemoveAll(o => o == null);
		if (slot < 0 || slot >= objects.Count)
			return null;
		return objects[slot];
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// The item is the collider's object, or its parent for an item's child trigger.
		bool isParentColl = true;
		ObjectAttach pAttach = other.GetComponent<ObjectAttach>();
		if (pAttach == null && other.transform.parent != null)
		{
			pAttach = other.transform.parent.GetComponent<ObjectAttach>();
			isParentColl = false;
		}

		// Like ClipObject, only an item let go of (not in hand) is taken; carried, seated or
		// already stored items are left alone.
		if (pAttach == null || pAttach.IsDraging || pAttach.Owner != null || pAttach.pFurniture != null || pAttach.Storage != null)
			return;

		TriggerBack(other.gameObject, isParentColl);
	}
}
