using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pops one random object from ObjectsInside on touch. It can be limited by OnlyOnce, by limitPop,
/// or by removing each object after it pops.
/// </summary>
public class InstantiatorOfDistributor : Touchable
{
	public bool OnlyOnce;															// a fonctionner qu'une fois le distributeur
	public List<GameObject> ObjectsInside;											// list des objects a pop du distributeur

	[SerializeField]
	private GameObject PopPosition;													// position ou les objects pop
	[SerializeField]
	private bool objectExistInScene;												// specifie que l'object est dans la scene
	[SerializeField]
	private int limitPop = -1;														// limites le nombre de pop
	[SerializeField]
	private float delay;															// delai avant pop
	[SerializeField]
	private bool UseGameObjectOrientation;											// si on veut utilisé la rotation du distributeur plutot que des angles fix pour le pop
	[SerializeField]
	private bool ChangeOrder = true;												// changement d'ordre
	[SerializeField]
	private bool ObjectPopOnlyOnce = true;											// object pop un seul fois
	[SerializeField]
	private NightByBlocks cBlock;													// on designe à quelle block se trouve l'objet
	[SerializeField]
	private bool RotationForce = true;												// activer la force de rotation
	[SerializeField]
	private float RotationForceValue = 180f;										// angle de rotation
	[SerializeField]
	private bool ApplyForce = true;													// Appliquer une force as l object pour qu'il pop
	[SerializeField]
	private float ForceAngle = 90f;													// angle du pop
	[SerializeField]
	private float AngleModificator = -20f;											// modificateur pour l'angle
	[SerializeField]
	private float Force = 600f;														// force de pop

	private bool isLock;


	public void UnLock()
	{
		this.isLock = false;
	}

	public override void OnTouch()
	{
		// limitPop is checked here but only decremented inside Pop, so every touch before the
		// decrement lands starts a coroutine.
		if(!this.isLock && this.limitPop != 0)
		{
			StartCoroutine(Pop());
		}
	}

	private void Start()
	{
		ObjectAttach pObject = this.GetComponent<ObjectAttach>();
		// An ObjectAttach block fills cBlock only when none is set in the inspector.
		if(pObject != null && pObject.currentBlock != null && this.cBlock == null)
		{
			this.cBlock = pObject.currentBlock;
		}
		if(this.PopPosition == null)
		{
			this.PopPosition = this.gameObject;
		}
		// Objects already in the scene keep their sort order until they pop. OrderMe is assumed to
		// be on every non-null entry.
		if(this.objectExistInScene && this.ChangeOrder && this.ObjectsInside != null)
		{
			foreach(GameObject go in this.ObjectsInside)
			{
				if(go != null)
				{
					go.GetComponent<OrderMe>().enabled = false;
				}
			}
		}
	}

	// S'occupe de faire le pop des objects
	protected IEnumerator Pop()
	{
		// The count and the lock are both set before the delay, so touches during the wait are
		// already limited.
		if(this.limitPop > 0)
		{
			this.limitPop--;
		}
		if(this.OnlyOnce)
		{
			this.isLock = true;
		}
		yield return new WaitForSeconds(this.delay);

		if (this.ObjectsInside != null && this.ObjectsInside.Count > 0)
		{
			// The int overload of Random.Range excludes the max, so any index from 0 to Count - 1
			// can be picked.
			GameObject pObj = this.ObjectsInside[Random.Range(0, this.ObjectsInside.Count)];
			if (!this.objectExistInScene)
			{
				// When the objects are not already in the scene, a copy of the prefab is popped
				// and the list entry stays as the template.
				pObj = Instantiate(pObj) as GameObject;
			}
			if (pObj.name.Contains("(Clone)"))
			{
				// Removes the seven characters of "(Clone)" from the end of the name, e.g.
				// "Apple(Clone)" becomes "Apple".
				pObj.name = pObj.name.Remove(pObj.name.Length - 7);
			}
			pObj.transform.position = this.PopPosition.transform.position;
			pObj.SetActive(true);
			if (this.ObjectPopOnlyOnce)
			{
				// Remove matches the reference, so this only removes an instance already in the
				// scene, never a clone.
				this.ObjectsInside.Remove(pObj);
			}
			pObj.layer = LayerMask.NameToLayer("ObjectOutside");
			OrderMe pOrder = pObj.GetComponent<OrderMe>();
			if (this.ChangeOrder && pOrder != null)
			{
				pOrder.enabled = true;
				pOrder.Order();
			}
			ObjectAttach pAttach = pObj.GetComponent<ObjectAttach>();
			if (pAttach != null)
			{
				pAttach.currentBlock = this.cBlock;
				// cBlock is used here without a null check, so any popped object with ObjectAttach
				// needs a block set.
				this.cBlock.AddObject(pObj);
			}
			InstantiatorOfDistributor pDist = pObj.GetComponent<InstantiatorOfDistributor>();
			if (pDist != null)
			{
				// A nested distributor inherits this block so its own pops register in the same
				// place.
				pDist.cBlock = this.cBlock;
			}
			if (pObj.collider2D)
			{
				pObj.collider2D.enabled = true;
			}
			if (pObj.rigidbody2D)
			{
				pObj.rigidbody2D.isKinematic = false;
			}

			if (this.ApplyForce)
			{
				// With the defaults, 90 plus a random value between 20 and -20 gives an angle from
				// 70 to 110 degrees, converted to radians.
				float pForceAngle = (this.ForceAngle + Random.Range(-this.AngleModificator, this.AngleModificator)) * Mathf.Deg2Rad;
				if (this.UseGameObjectOrientation)
				{
					// Orientation mode replaces the random angle completely, using the negated z
					// rotation of the distributor.
					pForceAngle = this.gameObject.transform.localEulerAngles.z * -1f * Mathf.Deg2Rad;
				}

				// The components are scaled by Deg2Rad again, so the magnitude is Force times
				// about 0.01745. With the default 600 that is about 10.5.
				Vector2 pForce = new Vector2(Mathf.Cos(pForceAngle) * Mathf.Deg2Rad, Mathf.Sin(pForceAngle) * Mathf.Deg2Rad) * this.Force;
				// Velocity is cleared first so the impulse alone sets the launch direction.
				pObj.rigidbody2D.velocity = Vector2.zero;
				pObj.rigidbody2D.AddForce(pForce, ForceMode2D.Impulse);
			}

			if (this.RotationForce)
			{
				pObj.rigidbody2D.angularVelocity = Random.Range(-RotationForceValue, RotationForceValue);
			}
		}
	}
}
