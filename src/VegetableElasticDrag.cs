/*
 * Drives a freshly spawned vegetable through a stretch-and-pop drag: while idle it eases back to
 * normal scale and angle, while held it stretches and turns toward the pointer, and once stretched
 * far enough it jumps to the pointer. OnEnable turns off the usual drag components and
 * ObjectAttach; OnTouch and OnRelease switch step, and FixedUpdate advances it with t as a shared
 * timer. When the pop completes or the vegetable is released, control returns to the regular
 * components, and CheckRangement detaches it from its storage.
 */
using UnityEngine;

public class VegetableElasticDrag : ExtendedTouchable
{
	public AudioClip VegetableDrag;
	public AudioClip VegetablePop;
	public bool reverseLook;
	public float angleMinMax;
	float distanceMax = 2f;
	Vector2 initialSize = new Vector2(0,1);
	Vector3 initialAngle = new Vector3(0,0,0);
	EStep step = EStep.WaitingTouch;
	Vector3 cursorPosition;
	float originalGravityScale;

	ObjectAttach pAttach;
	float creationTime;
	/// <summary>
	/// Timer for the current step, reset when the step changes.
	/// </summary>
	private float t;

	IsDragDrop pDrag;
	OrderMe pOrder;

	enum EStep
	{
		waiting,
		WaitingTouch,
		RescaleByDistance,
		MoveToCursor,
		ResizeOnCursor,
		ResizeWithoutCursor,
		End,
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		initialAngle = transform.localEulerAngles;
		originalGravityScale = rigidbody2D.gravityScale;

		GetComponent<TouchScript.Behaviors.Transformer2D> ().enabled = false;
		GetComponent<TouchScript.Behaviors.Transformer2D> ().enabled = false;

		// Stays a trigger until OnRelease finishes the drag.
		collider2D.isTrigger = true;

		pAttach = GetComponent<ObjectAttach>();
		pAttach.enabled = false;

		creationTime = Time.time;

		pOrder = GetComponent<OrderMe>();
		pOrder.putInFirstPlanOnDrag = false;


		pDrag = GetComponent<IsDragDrop>();
		if(pDrag)
		{
			pDrag.enabled = false;
		}




	}

	public override void OnRelease ()
	{
		audio.Stop();
		audio.loop = false;

		// Releases within two seconds of enabling only stop the sound, matching OnTouch, which
		// ignores touches in that window.
		if(Time.time < creationTime + 2)
			return;

		// Letting go while still stretching snaps back to normal size instead of finishing; any
		// other step ends the drag and removes this component.
		if(step == EStep.RescaleByDistance)
		{
			step = EStep.ResizeWithoutCursor;
		}
		else
		{
			CheckRangement();
			rigidbody2D.isKinematic = false;

			rigidbody2D.gravityScale = originalGravityScale;

			if(step != EStep.End)
			{
				transform.localScale = Vector3.one;
				GetComponent<TouchScript.Behaviors.Transformer2D> ().enabled = true;
				// The steps cut short by this release would have turned these on.
				if(pDrag)
					pDrag.enabled = true;
				Transform pFollow = transform.FindChild("Follow");
				if(pFollow != null)
					pFollow.gameObject.SetActive(true);
			}

			collider2D.isTrigger = false;

			pOrder.putInFirstPlanOnDrag = true;

			Destroy(this);
		}

		t = 0;

	}
	
	public override void OnTouch ()
	{
		if(Time.time > creationTime + 2)
		{
			t = 0;
			step = EStep.RescaleByDistance;
			SendMessage("PlayAudioClip",VegetableDrag);
			audio.volume = 0.2f;
			audio.loop = true;
		}
	}

	void FixedUpdate ()
	{
		if(step == EStep.WaitingTouch)
		{
			if(t < 1)
			{
				// With factor t * 3 the lerp reaches its target after about a third of a second of
				// accumulated time.
				transform.localScale = Vector3.Lerp (transform.localScale, Vector3.one, t * 3);

				Vector3 localAngle = initialAngle;
				// Keeps the lerp on the short way round; an initial z of 10 and a current z of 350
				// give a target of 370.
				if(transform.localEulerAngles.z - initialAngle.z > 180)
					localAngle.z = 360 + initialAngle.z;
				transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, localAngle, t * 3);

				t += Time.deltaTime;
			}
		}

		else if(step == EStep.RescaleByDistance)
		{
			UpdateCurorPosition();

			// t == 0 marks the first physics step after a touch, and nudging t makes this setup
			// run once.
			if(t == 0)
			{
				SendMessage("PlayAudioClip", VegetableDrag);
				t += 0.01f;

				audio.volume = 0.2f;
				audio.loop = true;

			}

			float distance = Vector2.Distance(cursorPosition,transform.position);
			// With distanceMax 2, a pointer 1 unit away gives factor 0.5, pitch 0.75 and scale
			// (0.75, 1.25); at 2 units the vegetable pops.
			float factor = distance / distanceMax;
			audio.pitch = factor * 1.5f;

			if(factor >= 1f)
			{
				step = EStep.MoveToCursor;
				t = 0;

				SendMessage("PlayAudioClip", VegetablePop);

				audio.loop = false;

			}
			else
			{
				factor /= 2;
				transform.localScale = new Vector3(1-factor,1+factor,1);
				
				Vector3 vectorToTarget = cursorPosition - transform.position ;
				// An offset of 90 makes the local up axis face the pointer; 270 makes the down
				// axis face it.
				float angle = Mathf.Atan2(vectorToTarget.y,vectorToTarget.x) * Mathf.Rad2Deg - (reverseLook?270:90);
				
				// 360 turns clamping off, and so does any value at or below zero; with 45, an
				// angle of -60 becomes 315 and 60 becomes 45.
				if(angleMinMax != 360)
				{
					if(angleMinMax > 0 && angle < -angleMinMax)
						angle = 360 - angleMinMax;
					else if(angleMinMax > 0 && angle > angleMinMax)
						angle = angleMinMax;
				}
				
				transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

			}


		}

		else if(step == EStep.MoveToCursor || step == EStep.ResizeWithoutCursor)
		{
			UpdateCurorPosition();

			// t grows at twice real time, so these steps last half a second.
			t += Time.deltaTime * 2.0f;

			if(step == EStep.MoveToCursor)
				transform.position = Vector3.Lerp(transform.position,cursorPosition,t * 3);
			transform.localScale = Vector3.Lerp (transform.localScale, Vector3.one, t * 3);

			if(t >= 1)
			{
				if(step == EStep.MoveToCursor)
				{
					step = EStep.ResizeOnCursor;
				}
				else
				{
					// After an early release the vegetable returns to idle easing.
					step = EStep.WaitingTouch;
					t = 0;
				}
			}

		}
		else if(step ==  EStep.ResizeOnCursor)
		{
			transform.localScale = Vector3.one;

			GetComponent<TouchScript.Behaviors.Transformer2D> ().enabled = true;

			Transform pFollow = gameObject.transform.FindChild("Follow");



			pOrder.putInFirstPlanOnDrag = true;
			pOrder.Order();

			if(pDrag)
			{
				pDrag.enabled = true;
			}

			if(pFollow != null)
				pFollow.gameObject.SetActive(true);

			step = EStep.End;

			// Detaches from storage once the pop has finished.
			CheckRangement();
		}
	}

	void CheckRangement ()
	{
		// Acts only while a storage still holds the vegetable; clearing Storage makes later calls
		// do nothing.
		if(pAttach != null && pAttach.Storage != null)
		{
			pAttach.Storage.Release(gameObject);
			pAttach.Storage = null;
			pAttach.enabled = true;

			pAttach.IsDraging = true;
		}
	}

	void UpdateCurorPosition ()
	{
		if(Input.touches.Length > 0)
		{
			cursorPosition = Input.touches[0].position;
		}

		cursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Keeps the pointer at the object's depth so distances and lerps ignore z.
		cursorPosition.z = transform.position.z;
	}

	void Squash ()
	{

	}
}
