/*
 * A plant spot that grows a vegetable, spawns it as a draggable object and regrows after it is
 * taken. Start registers the spot with its block and spawns the first vegetable silently. Watering
 * by a character (repeated in FixedUpdate while isPlayerHere) or by rain shortens the wait, while
 * WaitForGrowing runs the slow regrowth after Release. isVegetableHere stops a second spawn while
 * one vegetable is present.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SquashTouch))]
public class VegetablePoper : Rangement
{
	[SerializeField]
	private Transform parent;

	[SerializeField]
	private bool ReverseLookVegetable;
	
	[SerializeField]
	GameObject vegetableFinal;
	
	[HideInInspector]
	public NightByBlocks currentBlock;
	
	[SerializeField]
	private float delayFromNothingToSeed;
	
	[SerializeField]
	private float delayFromSeedToVegetableWithoutWater;
	
	[SerializeField]
	private float delayFromSeedToVegetableWithWater;
	
	[SerializeField]
	AudioClip VegetableInstantiate;

	[SerializeField]
	AudioClip VegetableDrag;

	[SerializeField]
	AudioClip VegetableRemove;

	[SerializeField]
	GameObject[] disableAfterPop;

	[SerializeField]
	private Vector3 PopPosition;

	[SerializeField]
	private string vegetableLayer;

	bool isVegetableHere;
	bool isGrowing = true;

	bool isPlayerHere;

	SquashTouch pSquashTouch;

	int currentEvolution;

	SpriteRenderer sprite;

	public float angleMinMaxVegetable = -1;

	public void Start()
	{

		sprite = GetComponent<SpriteRenderer>();

		pSquashTouch = GetComponent<SquashTouch>();

		pSquashTouch.enabled = false;

		if(currentBlock == null)
		{
			for (Transform t = this.transform;currentBlock == null && t != null; t = t.parent) 
			{
				currentBlock = GetComponentInParent< NightByBlocks>();
			}
		}

		if(currentBlock != null)
		{
			currentBlock.AddObject(gameObject);
		}

		Awake();

		dontMove = true;
		// The first vegetable appears without sound.
		InstatiateVegetable(true);

		isPlayerHere = false;
	}

	void FixedUpdate()
	{
		if(isPlayerHere)
		{
			ReciveWater();
		}
	}

	// A character waters through the furniture's message, which carries no value and so only reaches
	// a method without parameters.
	public void ReciveWater ()
	{
		ReciveWater(false);
	}

	public void ReciveWater (bool isFromRain)
	{
		// Only non-rain watering marks a character as present; PlayerExit clears it.
		isPlayerHere |= !isFromRain;
		// Watering has an effect only while the spot is growing and empty.
		if(isGrowing && !isVegetableHere)
		{
			// Cancels the slow WaitForGrowing so the faster path replaces it.
			StopAllCoroutines();
			if(!isFromRain)
			{
				StartCoroutine(PopVegetable());
			}
			else
			{
				// Rain spawns the vegetable at once.
				isGrowing = false;
				InstatiateVegetable();
			}
		}
	}

	public void PlayerExit()
	{
		isPlayerHere = false;
	}

	IEnumerator PopVegetable()
	{
		isGrowing = false;
		yield return new WaitForSeconds(delayFromSeedToVegetableWithWater);
		// If the character left or a vegetable appeared during the wait, regrowth restarts from
		// the start, including delayFromNothingToSeed.
		if(!isVegetableHere && isPlayerHere)
		{
			InstatiateVegetable();
		}
		else
		{
			// The watering stopped the slow growth, so it starts again.
			isGrowing = true;
			StartCoroutine(WaitForGrowing());
		}
	}

	void InstatiateVegetable (bool preventSound = false)
	{
		if(parent != null)
		{
			gameObject.transform.parent = parent;
		}
		// Reparenting happens even when a vegetable already exists.
		if(isVegetableHere)
			return;

		//play sound if this was not the first spawn
		if(!preventSound)
			SendMessage("PlayAudioClip",VegetableInstantiate);

		//disable element to display tomato
		sprite.enabled = false;
		collider2D.enabled = false;

		//instiate tomate
		GameObject ppPop = GameObject.Instantiate(vegetableFinal) as GameObject;
		ppPop.name = BlockSave.EraseCloneSuffix(ppPop.name);

		//add touch manager
		VegetableElasticDrag ppDrag = ppPop.AddComponent<VegetableElasticDrag>();

		if(ReverseLookVegetable)
			ppDrag.reverseLook = true;

		// The spawned vegetable takes this spot's look direction, angle limit and sounds; the
		// remove sound becomes its pop sound.
		ppDrag.angleMinMax = angleMinMaxVegetable;

		ppDrag.VegetableDrag = VegetableDrag;
		ppDrag.VegetablePop = VegetableRemove;

		//add it after resizing to the block
		if(currentBlock != null)
			currentBlock.AddObject(ppPop);
		
		// Stays kinematic until VegetableElasticDrag.OnRelease turns physics back on.
		ppPop.rigidbody2D.isKinematic = true;

		//resquash to display the drag start
		pSquashTouch.enabled = true;
		pSquashTouch.Target = ppPop;
		pSquashTouch.SendMessage("StartSquash");

		//stop from growing again
		foreach (GameObject ppGO in disableAfterPop) {
			if(ppGO != null)
				ppGO.SetActive(false);
		}
		numberOfObjects = 1;

		isVegetableHere = true;
		TriggerBack(ppPop, true);

		// PopPosition is an offset from this spot.
		ppPop.transform.position = PopPosition + transform.position;

		ppPop.layer = LayerMask.NameToLayer(vegetableLayer);

	}

	public override void Release (GameObject target)
	{
		SendMessage("PlayAudioClip",VegetableRemove);
		base.Release (target);

		target.rigidbody2D.isKinematic = true;

		// Clearing these lets the next InstatiateVegetable spawn again.
		isVegetableHere = false;
		numberOfObjects = 0;

		StartCoroutine(WaitForGrowing());
	}

	IEnumerator WaitForGrowing()
	{
		// Two stages: seed graphics return after delayFromNothingToSeed, and a vegetable spawns
		// after a further delayFromSeedToVegetableWithoutWater unless one already did.
		yield return new WaitForSeconds (delayFromNothingToSeed);

		//reactivate elements after pop
		foreach (GameObject ppGO in disableAfterPop) {
			if(ppGO != null)
				ppGO.SetActive(true);
		}

		sprite.enabled = true;
		collider2D.enabled = true;

		isGrowing = true;

		pSquashTouch.Target = gameObject;
		pSquashTouch.SendMessage("StartSquash");
		
		yield return new WaitForSeconds(delayFromSeedToVegetableWithoutWater);

		if(!isVegetableHere)
			InstatiateVegetable();
	}
}
