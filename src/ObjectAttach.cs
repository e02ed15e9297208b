/*
 * Makes an object draggable by touch and able to be held by a character, stored in a Rangement, or
 * placed in a room. Touching detaches it from owner, storage and room, enlarges it and makes it
 * follow the first active pan touch each frame. Releasing restores its scale and recolours it
 * through its room or, two physics steps later, through its current block. Setting Owner takes it
 * out of any room, may play its use animation and tints it with the owner's sprite colour. An
 * object falling below a fixed height is put back above its block.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using System;
using System.Collections.Generic;

public class ObjectAttach : ExtendedTouchable
{
    protected CharacterAnimationManager owner;

    public bool ResetRotation = true;

    public bool playUseOnPlayer = false;
    protected Animator pAnimator;
    private OrderMe pOrder;

    [HideInInspector]
    public Rangement Storage;

    [HideInInspector]
    public CharacterAnimationManager Owner
    {
        get
        {
            return owner;
        }
        set
        {
            // With a new owner while in a room, the object leaves its room and is added to the
            // room of the owner's own ObjectAttach; otherwise the animation resets and the parent
            // block recolours it.
            if (value != null && Room != null)
            {
                RoomRelease(true);
                value.GetComponent<ObjectAttach>().room.AddObjectInRoom(gameObject);
                owner = value;
            }
            else
            {
                if (pAnimator != null)
                {
                    pAnimator.Play("Default");
                }
                owner = value;
                GetComponentInParent<NightByBlocks>().Refresh(gameObject);
            }
            // Attach or detach runs after owner is stored, since AttachToCharacter reads the
            // owner's sprite colour.
            if (owner != null)
            {
                if (pAnimator != null)
                {
                    pAnimator.Play("Using");
                }
                AttachToCharacter();
            }
            else
            {
                DetachFromCharacter();
            }

        }
    }

    [HideInInspector]
    public bool IsDraging = false;

    private LightDetector room;

    [HideInInspector]
    public LightDetector Room
    {
        get
        {
            return room;
        }
        set
        {
            // Clearing the room hands colouring back to the current block.
            if (value == null)
            {
                currentBlock.Refresh(gameObject);
            }
            room = value;
        }
    }

    public NightByBlocks currentBlock;

    public bool ChangeColorOnClick = true;

    [HideInInspector]
    public CharacterInteraction pFurniture;

    private PanGesture pgest;
		private SimplePanGesture psgest;
    protected override void OnEnable()
    {
				pgest = GetComponent<PanGesture>();
				psgest = GetComponent<SimplePanGesture>();
        base.OnEnable();
    }

    private Vector2 offsetRepop = new Vector2(0, 5);
    private float repopLimit = -10;
    private void FixedUpdate()
    {
        // Below y = -10 the object is put 5 units above its current block's position, keeping its
        // z.
        if (transform.position.y < repopLimit)
        {
            gameObject.transform.position = new Vector3(currentBlock.transform.position.x + offsetRepop.x, currentBlock.transform.position.y + offsetRepop.y, gameObject.transform.position.z);
            if (gameObject.rigidbody2D != null)
            {
                gameObject.rigidbody2D.isKinematic = true;
                gameObject.rigidbody2D.isKinematic = false;
            }
        }

    }
    public override void OnTouch()
    {
        if (ResetRotation && transform.eulerAngles != Vector3.zero)
        {
            transform.eulerAngles = Vector3.zero;
        }
        // The enlarged scale lasts while dragging and is reset to one by OnRelease and
        // AttachToCharacter.
        transform.localScale = Vector3.one * 1.25f;

        if (Owner != null)
        {

            // Costume objects come off the owner's hat slot and others off its stuff slot before
            // the owner is cleared.
            if (tag.Contains("Costume"))
            {
                Owner.EquipHat(null);
            }
            else
            {
                Owner.EquipStuff(null);
            }
            Owner = null;
            if (pAnimator != null)
            {
                pAnimator.Play("Default");
            }
        }

        if (Storage != null)
        {
            Storage.Release(gameObject);
            Storage = null;
            if (pOrder != null)
            {
                pOrder.Order();
            }
        }

        RoomRelease(true);
        if (currentBlock != null)
        {
            if (ChangeColorOnClick == true)
            {
                currentBlock.SwitchColor(gameObject, Color.white);
            }
        }
        else
        {
            Debug.LogError("Error : object " + gameObject.name + "doesn't have currentBlock defined");
        }

        // Set last so Update moves the object with the touch from the next frame on.
        IsDraging = true;

    }


    public override void OnRelease()
    {
        transform.localScale = Vector3.one;
        IsDraging = false;

        // The coroutine checks its conditions again after waiting, so a room or owner gained
        // meanwhile skips the block refresh.
        if (Room == null && owner == null && ChangeColorOnClick)
        {
            StartCoroutine(RefreshColor());
        }
        else if (Room != null)
        {
            Room.Refresh(gameObject);
        }

    }

    void Update()
    {
				if (IsDraging)
				{
					MoveCursor();
				}
    }

		void MoveCursor()
		{
			Vector2 pos = Vector2.zero;
			// The pan gesture is preferred over the simple one; without an active touch the object
			// stays put.
			if(pgest != null && pgest.ActiveTouches.Count > 0)
				{
						pos = pgest.ActiveTouches[0].Position;

				}
				else if(psgest != null && psgest.ActiveTouches.Count > 0)
				{
						pos = psgest.ActiveTouches[0].Position;
				}
				else
				{
						return;
				}
				Vector3 currScreenPoint = Camera.main.ScreenToWorldPoint(pos);
				currScreenPoint.z = gameObject.transform.position.z;  //Assume Z maintains, otherwise calc Z distance from camera
				gameObject.transform.position = currScreenPoint;
		}

	
	IEnumerator RefreshColor()
	{
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
        // Objects on a layer whose name contains Inside are also left alone.
        if (Room == null && owner == null && currentBlock != null && (!LayerMask.LayerToName(gameObject.layer).Contains("Inside")))
		{
			currentBlock.Refresh(gameObject);
		}
	}

	public void RoomRelease(bool refresh)
	{
		// Does nothing outside a room; the field is cleared directly, bypassing the Room setter,
		// so the block refresh is called here instead.
		if (Room != null)
		{
			Room.Release(gameObject);
			if (refresh)
			{
				Room.Refresh();
			}
			room = null;
			currentBlock.Refresh(gameObject);
		}
	}

	protected virtual void Start () {
		if(playUseOnPlayer)
		{
			// The animator is only fetched when playUseOnPlayer is set; otherwise the animation
			// calls are skipped.
			pAnimator = GetComponent<Animator>();
		}
		
		pOrder = GetComponent<OrderMe>();
	}
	
	protected virtual void AttachToCharacter () {
		
        transform.localScale = Vector3.one;
        // The tint comes from the SpriteRenderer on the owner's second child, so owners need that
        // child and renderer.
        currentBlock.SwitchColor(gameObject, owner.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
	}
	
	protected virtual void DetachFromCharacter()
	{
	
	}

	}
