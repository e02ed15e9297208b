using UnityEngine;
using System;
using TouchScript.Behaviors;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

/// <summary>
/// A variant that pops only when the finger is released without a pan in between, so the same
/// object can be dragged without popping.
/// </summary>
public class InstantiatorOfDistributorRelease : InstantiatorOfDistributor
{
	private bool moved;

	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.GetComponent<ReleaseGesture>() != null)
		{
			this.GetComponent<ReleaseGesture>().Released += this.tappedHandlerEnd;
		}
		if (this.GetComponent<PanGesture>() != null)
		{
			this.GetComponent<PanGesture>().PanStarted += this.tappedHandlerMove;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (this.GetComponent<ReleaseGesture>() != null)
		{
			this.GetComponent<ReleaseGesture>().Released -= this.tappedHandlerEnd;
		}
		if (this.GetComponent<PanGesture>() != null)
		{
			this.GetComponent<PanGesture>().PanStarted -= this.tappedHandlerMove;
		}
	}

	// permet de faire drag n drop ou pas
	public override void OnTouch()
	{
		// A touch only resets the moved flag; the pop waits for the release.
		this.moved = false;
	}

	// si on bouge pas c'est que l'on drag n'drop pas
	protected void tappedHandlerMove(object sender, EventArgs e)
	{
		this.Movement();
	}
	
	private void Movement()
	{
		if (!this.moved)
		{
			this.moved = true;
		}
	}

	// fait le pop des objects si on n'a pas bougé
	protected void tappedHandlerEnd(object sender, EventArgs e)
	{
		this.OnRelease();
	}

	private void OnRelease()
	{
		if (!this.moved)
		{
			// base.OnTouch applies the usual lock and limit checks before popping.
			base.OnTouch();
		}
	}
}
