/*
 * Drives a draggable, physics-driven character and its animator. Press and release gestures start
 * and end a drag, and each physics step feeds velocity, a fall flag and the floor found by a
 * downward raycast into animator parameters. TriggerBack sorts picked-up objects by tag into
 * eating, instrument, costume, tool or carry handling. Equipped objects hang under the carry or
 * hat anchor as kinematic triggers, with this as their ObjectAttach owner, and the previous one is
 * dropped first. Item IDs come from enum member names through FindValue and are kept in fields, so
 * OnEnable can write them back to the animator.
 */
using UnityEngine;
using System;
using System.Collections;
using TouchScript.Gestures;

public class CharacterAnimationManager : MonoBehaviour 
{
	/// <summary>
	/// Gravity scale is multiplied by this while an umbrella is held and divided by it when the
	/// umbrella leaves, so the two steps must stay paired.
	/// </summary>
	float UmbrellaGravityCoef=0.2f;
	public GameObject RefHat;
    public GameObject RefCarry;
    public GameObject FxWater;

	GameObject Equipement;
	GameObject currentHat;

	/// <summary>
	/// 0 when free; SetCharacterStorageID sets 1, or 2 when isFrigo is true.
	/// </summary>
	int CharacterIsStored;
	int CharacterCostumeID;
	int CharacterToolID;
	int CharacterInstrumentID;
	/// <summary>
	/// Floor enum value of the last trigger or water floor found below; Floor.Water makes
	/// TriggerBack ignore all pickups.
	/// </summary>
	int FloorID;

	bool isDraging = false;
	public bool IsDraging {
		get {
			return isDraging;
		}
	}

	PanGesture pGest;

    TriggerBackFromPlayer triggerPlayer;
	SpriteRenderer _refHat;

	[HideInInspector]
	public Animator animator;

	CharacterPersonnality pPersonnality;

	int nbFoodEat;
	public string waterTag="Water";

	/// <summary>
	/// Masks for the ground raycast, picked by whether the character sits on the CharacterInside
	/// layer.
	/// </summary>
	int layerMaskInside;
	int layerMaskOutside;
	int layerInside;
	int layerOutside;

	float lastTimeWater;
	/// <summary>
	/// Last trigger or water collider found below, so the floor lookup reruns only when it changes;
	/// a solid hit sets it back to null.
	/// </summary>
	public Collider2D lastFloor;

	public string GetCostumeName()
	{
		if ( currentHat != null )
			return currentHat.name;

		return string.Empty;
	}
	public string GetEquipementName()
	{
		if ( Equipement != null )
			return Equipement.name;

		return string.Empty;
	}

	void OnDisable()
	{
		// Removes the handlers OnEnable added, so they don't pile up over repeated enables.
		GetComponent<PressGesture>().Pressed -= tappedHandlerOn;
		GetComponent<ReleaseGesture>().Released -= tappedHandlerOff;
	}
	
	void Start ()
	{
		pPersonnality = GetComponent<CharacterPersonnality>();
		_refHat = RefHat.GetComponent<SpriteRenderer>();

		pGest = gameObject.GetComponent<PanGesture>();
        triggerPlayer = GetComponentInChildren<TriggerBackFromPlayer>();
        animator = gameObject.GetComponent<Animator>();

		layerMaskOutside = LayerMask.GetMask("Grass","HouseOutside");
		layerMaskInside = LayerMask.GetMask("Grass", "HouseInside","CharacterInside");

		layerInside = LayerMask.NameToLayer("CharacterInside");
		layerOutside = LayerMask.NameToLayer("CharacterOutSide");
	}
	
	void OnEnable()
	{
		GetComponent<PressGesture>().Pressed += tappedHandlerOn;
		GetComponent<ReleaseGesture>().Released += tappedHandlerOff;

		// Zero means none and is skipped, which also keeps the first enable from touching the
		// animator before Start has assigned it.
		if ( CharacterIsStored > 0 )
		{
			animator.SetInteger("StorageID", CharacterIsStored);
		}

		if ( CharacterInstrumentID > 0 )
		{
			animator.SetInteger("InstrumentID", CharacterInstrumentID);
		}

		if ( CharacterToolID > 0 )
		{
			animator.SetInteger("ToolID", CharacterToolID);
		}

		if ( Equipement != null )
		{
			animator.SetBool("HaveStuff", true);
		}

		if ( Equipement != null )
		{
			Animator pAnimator = Equipement.GetComponent<Animator>();
			if ( pAnimator != null )
				pAnimator.Play("Using");
		}
	}
		
	private void tappedHandlerOn(object sender, EventArgs e)
	{
		MouseDown();
	}
	
	private void tappedHandlerOff(object sender, EventArgs e)
	{
		MouseUp();
	}
	
	void MouseUp() 
	{
		
		// Prise de présence sur le personnage
		
		if ( isDraging == true )
		{
			animator.SetBool("Drag",false);
			isDraging = false;
		}		
		
		// Dragging a character out of storage ends its confinement, which lets TriggerBack accept
		// pickups again.
		if ( animator.GetInteger("StorageID") > 0 )
		{
			animator.SetInteger("StorageID", 0);
			CharacterIsStored = 0;
		}

		rigidbody2D.isKinematic = false;
		ZOrder.Instance.OrderOnZ(gameObject);

		if ( CharacterInstrumentID > 0 )
		{
			// EnterMusique sets this ID only after equipping the instrument, and EquipStuff zeroes
			// it whenever equipment is dropped.
			Equipement.GetComponent<AudioSource>().mute = false;
		}

		if ( Equipement != null && Equipement.name.Contains("Umbrella") )
		{
			animator.SetBool("HaveAnUmbrella",true);
			// OrderMe puts the start gravity back on every release, so the umbrella slows it again.
			rigidbody2D.gravityScale *= UmbrellaGravityCoef;
		}
		else
		{
			animator.SetBool("HaveAnUmbrella",false);
		}
	}
	
	void MouseDown() 
	{
		animator.SetBool("Drag",true);
		isDraging = true;
		
		animator.SetFloat("speed_vertical", 0);
		rigidbody2D.velocity = Vector3.zero;
		
		// Grabbing a character during an interaction ends it: the owner is told through
		// CharacterLeaved and then forgotten.
		if ( triggerPlayer != null && triggerPlayer.Owner != null )
		{
			triggerPlayer.Owner.CharacterLeaved();
			triggerPlayer.Owner = null;
		}

		if ( CharacterInstrumentID > 0 )
		{
			Equipement.GetComponent<AudioSource>().mute = true;
		}
	}
	

	
	void FixedUpdate ()
	{
		if ( !isDraging )
		{
			animator.SetFloat("speed_vertical",rigidbody2D.velocity.y);
			animator.SetFloat("speed_horizontal",rigidbody2D.velocity.x);
			
			// IsInFallAnimation turns on once a Falling-tagged state or Falling Dispatcher plays,
			// and turns off in Static Dispatcher, or when vertical speed is above -0.1 and the
			// state is no longer tagged Falling.
			if ( !animator.GetBool("IsInFallAnimation") && ( animator.GetCurrentAnimatorStateInfo(0).IsTag("Falling") || animator.GetCurrentAnimatorStateInfo(0).IsName("Falling Dispatcher") ) )
			{
				animator.SetBool("IsInFallAnimation",true);
			}
			else if ( animator.GetCurrentAnimatorStateInfo(0).IsName("Static Dispatcher") )
				animator.SetBool("IsInFallAnimation",false);
			
			if ( rigidbody2D.velocity.y > -0.1f && animator.GetBool("IsInFallAnimation") )
				if ( !animator.GetCurrentAnimatorStateInfo(0).IsTag("Falling") )
				{
					animator.SetBool("IsInFallAnimation",false);
				}
		}

		int lyMask;
		lyMask = gameObject.layer==layerInside? layerMaskInside:layerMaskOutside;

		// Casts 50 units straight down; a miss reports floor type -1 and distance 200.
		RaycastHit2D hit = Physics2D.Raycast(transform.position,-Vector2.up,50.0f, lyMask );
		if (hit.collider)
		{
			// A solid non-water hit means no special floor; only triggers or water count as floor
			// types. It is forgotten as last floor, so coming back onto the same floor sets it again.
			if( hit.collider.isTrigger == false && hit.collider.tag != "Water" )
			{
				animator.SetInteger("FloorType", -1 );
				lastFloor = null;
			}
			else
			{
				if (lastFloor!= hit.collider  )
				{
					lastFloor = hit.collider;
					// The lookup tries the tag, then the layer name. Inside characters always get
					// HouseInside, and an object named Mud gets Mud, so a Water trigger under an
					// inside character still yields HouseInside.
					FloorID = FindValue<Floor>(hit.collider.tag);
					
					if ( FloorID == -1 )
						FloorID = FindValue<Floor>(LayerMask.LayerToName(hit.collider.gameObject.layer));

					if ( LayerMask.LayerToName(gameObject.layer).Contains("Inside") )
					{
						FloorID = (int)Floor.HouseInside;
					}
					else if ( hit.transform.name == "Mud" )
					{
						FloorID = (int)Floor.Mud;
					}

					animator.SetInteger("FloorType", FloorID );
				}
			}


			animator.SetFloat("DistanceFloor", Vector2.Distance(hit.centroid,transform.position)); 
		}
		else
		{
			animator.SetInteger("FloorType", -1 );
			animator.SetFloat("DistanceFloor", 200  );
		}
	}
	
	/// <summary>
	/// Rates the food 1 if its name matches a liked Food, -1 if disliked, otherwise 0, then
	/// destroys and counts it. Returns true only when eaten during an interaction, which tells
	/// TriggerBack not to re-enable the owner.
	/// </summary>
	private bool EnterFood(GameObject pGO)
	{
        Debug.Log("Mange ça ! " + pGO.name);
		int status = 0;
		foreach ( Food i in pPersonnality.foodLike)
		{
			if ( i.ToString() == pGO.name )
			{
				status = 1;
				break;
			}
		}

		if ( status == 0 )
		{
			foreach ( Food i in pPersonnality.foodDislike)
			{
				if ( i.ToString() == pGO.name )
				{
					status = -1;
					break;
				}
				
			}
		}

		animator.SetInteger("Food_appreciation",status );

		Destroy(pGO);
		nbFoodEat++;

		if ( triggerPlayer.Owner == null )
		{
			// Outside an interaction, counts 1 to 4 play Eat_Eating and the fifth plays
			// Indigestion and resets the count.
			if ( nbFoodEat >= 5 )
			{
				animator.Play("Indigestion");
				nbFoodEat = 0;
			}
			else
			{
				animator.Play("Eat_Eating");
			}

			return false;
		}
		else
		{
			animator.Play("Eat_Static_Eating");

			return true;
		}
	}

	/// <summary>
	/// Swaps the carried object; null just drops the current one. An object that already has an
	/// owner is refused before any state changes.
	/// </summary>
	public void EquipStuff( GameObject pGO )
	{

        ObjectAttach pAttach=null;
        if (pGO != null)
        {
             pAttach = pGO.GetComponent<ObjectAttach>();
            if (pAttach.Owner != null)
                return;
        }

		// The outgoing umbrella's factor is removed before the incoming one is applied, so
		// swapping umbrellas leaves one factor: with gravity 1, holding gives 0.2, and a swap
		// gives 0.2 / 0.2 * 0.2 = 0.2.
		if ( Equipement != null && Equipement.name.Contains("Umbrella") )
		{
			animator.SetBool("HaveAnUmbrella",false);
			rigidbody2D.gravityScale /= UmbrellaGravityCoef;
		}

		if ( pGO != null && pGO.name.Contains("Umbrella") )
		{
			animator.SetBool("HaveAnUmbrella",true);
			rigidbody2D.gravityScale *= UmbrellaGravityCoef;
		}



		// The dropped item regains physics and a solid collider; its IDs are zeroed in the
		// animator, and with an ObjectAttach it is parented back to its block instead of the
		// character's parent.
		if ( Equipement != null )
		{
			CharacterToolID=0; CharacterInstrumentID=0;

			MajAnimatorStuff();

			Equipement.transform.parent = transform.parent;
			Equipement.SetActive(true);
			Equipement.rigidbody2D.isKinematic = false;
			Equipement.collider2D.isTrigger = false;

			ObjectAttach pOldAttach = Equipement.GetComponent<ObjectAttach>();
			if ( pOldAttach!=null)
			{
				pOldAttach.Owner = null;
				pOldAttach.gameObject.transform.parent = pOldAttach.currentBlock.transform;
			}

			animator.SetBool("HaveStuff", false);
		}

		if ( pGO != null )
		{
			animator.SetBool("HaveStuff", true);

			pGO.transform.parent = RefCarry.transform;
			pGO.transform.position = RefCarry.transform.position;
			pGO.transform.rotation = RefCarry.transform.rotation;
			// Kinematic and trigger so the held object follows the anchor without pushing or
			// colliding.
			pGO.rigidbody2D.isKinematic = true;
			pGO.collider2D.isTrigger = true;

            if (pAttach != null)
                pAttach.Owner = this;

			SoundOnColliderEnter pSound = pGO.GetComponent<SoundOnColliderEnter>();
			if ( pSound != null )
			{
				// Calls the collision handler directly, with no collision, when the object is
				// picked up.
				pSound.OnCollisionEnter2D(null);
			}
		}
		else
		{
			CharacterToolID=0; CharacterInstrumentID=0;
			// Dropping with nothing new resets the pan gesture one physics step later and returns
			// to the static state.
			StartCoroutine(resetGesture());
			animator.Play("Static Dispatcher");
		}


		Equipement = pGO;

		if ( Equipement != null )
		{
			// Equipment draws 10 sorting orders above the character's second child, on that
			// child's sorting layer.
			ChangeObjectOrder(Equipement.transform, transform.GetChild(1).renderer.sortingOrder+10);
		}

	}

	/// <summary>
	/// Toggles the pan gesture off and on after the next physics step.
	/// </summary>
	IEnumerator resetGesture()
	{
		yield return new WaitForFixedUpdate();
		pGest.enabled = false;
		pGest.enabled = true;
	}

	/// <summary>
	/// Same swap as EquipStuff, but the worn hat's own sprite is hidden and copied onto RefHat's
	/// renderer; null also clears the costume ID.
	/// </summary>
	public void EquipHat(GameObject pHat)
	{
		ObjectAttach pAttach=null;
		if ( pHat != null )
		{	
			pAttach = pHat.GetComponent<ObjectAttach>();
			if ( pAttach.Owner != null )
				return;
		}

		if ( currentHat != null )
		{
			currentHat.transform.parent = transform.parent;
			currentHat.SetActive(true);
			currentHat.GetComponent<SpriteRenderer>().enabled = true;
			currentHat.rigidbody2D.isKinematic = false;
			currentHat.collider2D.isTrigger = false;

			ObjectAttach pAt = currentHat.GetComponent<ObjectAttach>();
			if ( pAt!=null)
			{
				pAt.gameObject.transform.parent = pAt.currentBlock.transform;
				pAt.Owner = null;
			}
		}

		if ( pHat != null )
		{
			pHat.GetComponent<SpriteRenderer>().enabled = false;
			pHat.transform.parent = RefHat.transform;
			pHat.transform.position = RefHat.transform.position;
			pHat.transform.rotation = RefHat.transform.rotation;
			pHat.rigidbody2D.isKinematic = true;
			pHat.collider2D.isTrigger = true;


			
			if (pAttach != null)
				pAttach.Owner = this;
			_refHat.sprite = pHat.GetComponent<SpriteRenderer>().sprite;
			_refHat.enabled = true;
			
			
			SoundOnColliderEnter pSound = pHat.GetComponent<SoundOnColliderEnter>();
			if ( pSound != null )
			{
				pSound.OnCollisionEnter2D(null);
			}
		}
		else
		{
			_refHat.enabled = false;
			CharacterCostumeID=0;
			animator.SetInteger("CostumeID", CharacterCostumeID);
			StartCoroutine(resetGesture());
			animator.Play("Static Dispatcher");
		}

		currentHat = pHat;
	}
	
	private void EnterCostume(GameObject pGO)
	{
		EquipHat(pGO);
		// EquipHat can refuse an owned hat, so the costume ID is set only if the hat became
		// current.
		if ( currentHat != pGO )
			return;

		CharacterCostumeID = FindValue<Hat>(pGO.name);
		animator.SetInteger("CostumeID", CharacterCostumeID);
	}
	
	private void EnterMusique(GameObject pGO)
	{
		EquipStuff(pGO);
		if ( Equipement != pGO )
			return;

		CharacterInstrumentID = FindValue<MusicalInstrument>(pGO.name);

		animator.SetInteger("InstrumentID", 	CharacterInstrumentID);
		animator.Play("Instrument Dispatcher");
	}

	private void EnterTool(GameObject pGO)
	{
		EquipStuff(pGO);
		if ( Equipement != pGO )
			return;
		
		CharacterToolID = FindValue<Tools>(pGO.name);
		
		animator.SetInteger("ToolID", CharacterToolID);
		animator.Play("Tools Dispatcher");
	}

	void MajAnimatorStuff()
	{
		animator.SetInteger("InstrumentID", 	CharacterInstrumentID);
		animator.SetInteger("CostumeID", 		CharacterCostumeID);
		animator.SetInteger("ToolID", 			CharacterToolID);
	}
	
	private void EnterCarry(GameObject pGO)
	{
		Debug.Log ("Carry Stuff " + pGO.name);

		EquipStuff(pGO);

        // The furniture this character is attached to may run a special action when the equipment
        // name contains the item it needs; otherwise Carry plays.
        CharacterInteraction pItemWish = GetComponent<ObjectAttach>().pFurniture;

        if ( pItemWish != null && pItemWish.isSpecialEventWithCharacterStuff && GetEquipementName().Contains(pItemWish.stuffNeeded) )
		{
			pItemWish.ActionWithCharacter(gameObject);
		}
		else
		{
			animator.Play("Carry");
		}
	}

    /// <summary>
    /// appellée depuis un gameobject invisible qui est un enfant du niveau en cours. Il est placé a l arriere de la tete du perso
    /// </summary>
    /// <param name="coll">Coll.</param>
	public void TriggerBack(GameObject coll)
	{
		// Set only by food eaten during an interaction, and then it keeps the owner's collider and
		// trigger from being re-enabled.
		bool doNotChange = false;

		// Water ignores all pickups.
		if ( FloorID == (int)Floor.Water )
			return;

        // The object passed in is a child collider; the item itself is its parent.
        coll = coll.transform.parent.gameObject;

        if (triggerPlayer.Owner!=null)
        {
			// During an interaction only the owner's needed item is accepted, matched by tag or
			// name fragment, and an empty need refuses everything.
			if ( triggerPlayer.Owner.stuffNeeded == string.Empty ||
				(triggerPlayer.Owner.stuffNeededIsTag?
				  !coll.tag.Contains(triggerPlayer.Owner.stuffNeeded):
				  !coll.name.Contains(triggerPlayer.Owner.stuffNeeded))
				  ) return;
        }

        if (CharacterIsStored>0) 
        {
            return;
        }

        // Tags are tested in the order Food, Instrument, Costume, Tool, and anything else is
        // carried; a tag containing both Food and Tool is eaten.
        if (coll.tag.Contains("Food"))
        {
            doNotChange = EnterFood(coll);
        }
        else
		if (coll.tag.Contains("Instrument"))
        {
			EnterMusique(coll);
		}
		else
		if (coll.tag.Contains("Costume"))
        {
			EnterCostume(coll);
		}
		else
		if (coll.tag.Contains("Tool"))
        {
			EnterTool(coll);
		}
		else
        {
			EnterCarry(coll);
		}

		if ( triggerPlayer.Owner != null && !doNotChange )
		{
			triggerPlayer.Owner.collider2D.enabled=true;
			triggerPlayer.gameObject.SetActive(true);
		}
	}

	public void SetKinematic( )
	{
		rigidbody2D.isKinematic = false;
        //Reactive l'engin physique.
        //Peu permettre de mettre l objet a la derniere position avant d'avoir été attrapé.
	}

	public void Play ( string pAnimName )
	{
		animator.Play( pAnimName );
	}


	public void SetCharacterStorageID(bool isFrigo)
	{
		CharacterIsStored = 1 + (isFrigo?1:0);
		animator.SetInteger("StorageID",CharacterIsStored);
		animator.Play("Confined Dispatcher");
	}
	
	/// <summary>
	/// Applies the order and the character's second-child sorting layer to the target and every
	/// descendant.
	/// </summary>
	public void ChangeObjectOrder( Transform pTarget, int order )
	{
		if ( pTarget == null )
			return;

		if ( pTarget.renderer != null )
		{
			pTarget.renderer.sortingOrder = order;
			pTarget.renderer.sortingLayerID = transform.GetChild(1).renderer.sortingLayerID;
		}
		
		foreach ( Transform v in pTarget )
		{
			ChangeObjectOrder( v, order );
		}
	}
	
	
	/// The entire type T must be an enum. This method
	/// returns the first value in type T that is mapped
	/// to the string toFind.
	/// if toFind is missing, it will returns -1
	public static int FindValue<T>(string toFind) 
	{
		if(!typeof(T).IsEnum)
			throw new ArgumentException("T must be an enumerated type");
		
		foreach(T enumVal in Enum.GetValues(typeof(T)))
		{
			// ChangeType yields the member's underlying number; a name matching no member falls
			// through to -1, which the floor lookup treats as a cue to try the layer name.
			if(enumVal.ToString() == toFind)
				return  (int)System.Convert.ChangeType(enumVal, typeof(int)) ;	
		}

		return -1;
	}

	void OnCollisionEnter2D ( Collision2D coll )
	{
		// Touching a Water-tagged collider shows the water effect and plays Swimming; touching a
		// Mud-tagged one plays Mud.
		if(coll.collider.tag == waterTag && lastTimeWater < Time.time)
		{
			FxWater.SetActive(true);
            animator.Play("Swimming");                  
		}
        else if (coll.collider.tag == "Mud")
        {                  
			animator.Play ("Mud");                  
        }
	}

    public bool IsInInterraction()
    {
        // True while a piece of furniture owns the back trigger.
        return triggerPlayer.Owner != null;


    }
}
