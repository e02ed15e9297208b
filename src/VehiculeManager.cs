using UnityEngine;
using System.Collections;

public class VehiculeManager : Touchable
{
	//self parameters
	//engine axles
	public WheelJoint2D[] wheel;

	//animation of the car visual
	public string animationOn;
	public string animationOff;

	//animation for the character in the car
	public string characterAnimationOn;
	public string characterAnimationOff;

	//who will be animated
	public Animator aniamtionTarget;

	//number for vehiculeTag to detect vehicule type
	public int	vehiculeID;

	//state of the vehicule
	protected bool	isOn;

	//character who can interact with it
	public CharacterInteraction pCharInt;

	protected virtual void Start ()
	{
		//disable motor at start
		foreach (WheelJoint2D ppWheel in wheel) {
			ppWheel.useMotor = false;
		}
	}

	public override void OnTouch ()
	{
		// Touching does nothing unless a character is seated.
		if(pCharInt.IsContainingChar)
		{
			if(isOn)
				OnVehiculeStop();
			else
				OnVehiculeStart();
		}

		// isOn flips only when a character is seated, matching the start or stop just done.
		ChangeVehiculeStatus();
	}

	//charactere driving
	protected virtual void OnVehiculeStart ()
	{
		//play two animations animation
		pCharInt.Character.gameObject.GetComponent<Animator>().Play(characterAnimationOn);
		aniamtionTarget.Play(animationOn);

		//change translate to rotation
		foreach (WheelJoint2D ppWheel in wheel) {
			ppWheel.useMotor = true;
			ppWheel.rigidbody2D.fixedAngle = false;
			ppWheel.rigidbody2D.isKinematic = false;

			// The parent body switches together with the wheels, so the whole vehicle moves under
			// physics only while running.
			transform.parent.rigidbody2D.isKinematic = false;
		}

	}

	protected virtual void OnVehiculeStop ()
	{
		//play two animations animation
		if(pCharInt && pCharInt.Character)
			pCharInt.Character.gameObject.GetComponent<Animator>().Play(characterAnimationOff);
		aniamtionTarget.Play(animationOff);
		
		//change rotation to translate
		foreach (WheelJoint2D ppWheel in wheel) {
			ppWheel.useMotor = false;
			ppWheel.rigidbody2D.fixedAngle = true;

			ppWheel.rigidbody2D.isKinematic = true;

			transform.parent.rigidbody2D.isKinematic = true;

		}


	}

	protected virtual void ChangeVehiculeStatus ()
	{
		if(pCharInt.IsContainingChar)
		{
			isOn = !isOn;
		}
	}

	public void CharacterDraguedOutside ()
	{
		//stop vehicule
		OnVehiculeStop();
		isOn = false;

		//check if it's not allready changed - just for security
		if(pCharInt.Character.transform.GetChild(1).renderer.sortingOrder > 1000)
			ZOrder.Instance.OrderInLayer(pCharInt.Character.transform, renderer.sortingOrder / 100 * 100, "CharacterOutside", -1);
	}
	
	public void CharacterDraguedInside ()
	{
		StartCoroutine(DelayOrder());

		//reset rotation
		pCharInt.Character.transform.rotation = transform.rotation;
	}

	IEnumerator DelayOrder ()
	{
		//wait for the scale order to not overwrite it
		yield return new WaitForEndOfFrame();

		if(pCharInt.Character != null && pCharInt.Character.transform.GetChild(1).renderer.sortingOrder < 1000)
			ZOrder.Instance.OrderInLayer(pCharInt.Character.transform, renderer.sortingOrder / 100 * 100, "Car",1);

	}

	private void FixedUpdate ()
	{
		// Runs every physics step while a seated character is not in the Car layer, resetting it
		// then restoring it a frame later.
		if(pCharInt.Character != null && pCharInt.Character.transform.GetChild(1).renderer.sortingLayerName != "Car")
		{
			ZOrder.Instance.OrderInLayer(pCharInt.Character.transform, renderer.sortingOrder / 100 * 100, "CharacterOutside",-1);
			StartCoroutine(DelayOrder());
		}
	}

}
