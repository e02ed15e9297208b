using System;
using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Called when im a rangement and a characters click on me
/// I Change Sprite, enable a particle, desactivate collider,
/// desactivate gravity, Enble a monobehaviour if im on.
/// After xx seconds I'll also destroy.
/// </summary>
public class ChangeSpriteAndDestroyOnReleaseWithoutMovement : ChangeSpriteAndDestroyOnTouch
{
	
	/// <summary>
	/// Behaviour kept disabled until a tap without movement, then enabled and sent OnTouch.
	/// </summary>
	public MonoBehaviour toEnable;
    //on hold un objet pour le faire apparaitre lors du clic sur ce sprite
    public GameObject ObjectToEnable=null;

	private bool moved=false;

	/// <summary>
	/// Subscriptions here are matched in OnDisable so a reused object never gets duplicate
	/// handlers.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		if (GetComponent<ReleaseGesture>() != null)
			GetComponent<ReleaseGesture>().Released += tappedHandlerEnd;
        if (GetComponent<PanGesture>() != null)
            GetComponent<PanGesture>().PanStarted += tappedHandlerMove;
		if ( toEnable != null )
			toEnable.enabled = false	;

        if (ObjectToEnable != null && ObjectToEnable.activeInHierarchy)
        { 
			ObjectToEnable.SetActive(false);
		}
    }

	protected override void OnDisable()
	{
		base.OnDisable();
		if (GetComponent<ReleaseGesture>() != null)
			GetComponent<ReleaseGesture>().Released -= tappedHandlerEnd;

        if (GetComponent<PanGesture>() != null)
            GetComponent<PanGesture>().PanStarted -= tappedHandlerMove;
	}

	/// <summary>
	/// A new press clears the moved flag; the actual sprite change waits for release.
	/// </summary>
	public override void OnTouch()
	{
		moved=false;
	}

	protected void tappedHandlerMove(object sender, EventArgs e)
	{
		Movement();
	}

	void Movement()
	{
		if (moved==false) 
		{
			moved=true;
		}
	}

	protected void tappedHandlerEnd(object sender, EventArgs e)
	{
		OnRelease();
	}


	void OnRelease()
	{
		// Only a release with no pan since the press triggers the change, so dragging the item
		// never fires it.
		if ( moved == false )
		{
			base.OnTouch();
			if ( toEnable != null  )
			{
				toEnable.enabled = true;
				toEnable.SendMessage("OnTouch");
			}
            if (ObjectToEnable != null )
            {
				ObjectToEnable.SetActive(true);
			}
		}
	}
}
