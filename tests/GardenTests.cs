/*
 * Checks the garden pieces of a block: bins that take dropped items, a plant that eats food,
 * vegetable patches that regrow what is pulled from them, and clouds that rain or snow from a
 * small pool of drops. Scene builds a camera and a NightByBlocks block before the test's own
 * objects and then steps once; Item builds a draggable object with the full set of components and
 * parents it to that block. Hold and Drop drive TouchHost to press, move and release, then send
 * the target's trigger-stay message by hand, so overlaps never depend on physics. Timings are fed
 * through Host.Run in seconds, often just either side of a delay so its length is fixed.
 */
using System;
using System.Reflection;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

public class GardenTests : GameTest
{
	NightByBlocks block;
	/// <summary>
	/// Static and shared, so every sprite in these tests uses the same material.
	/// </summary>
	static readonly Material sprites = new Material(Shader.Find("Sprites/Default"));

	void Scene(Action build)
	{
		Host.Scene(() => { MainCamera(); block = Make("Block", typeof(NightByBlocks)).GetComponent<NightByBlocks>(); build(); });
		// One step after building lets the components start before the test acts.
		Host.Step();
	}

	GameObject Sprite(string name, Vector3 pos, params Type[] more)
	{
		GameObject g = Make(name, more);
		// A renderer is added only when none of the requested components brought one.
		if (g.renderer == null) g.AddComponent<SpriteRenderer>();
		g.renderer.sharedMaterial = sprites;
		g.transform.position = pos;
		return g;
	}

	/// <summary>A draggable item of the block, as the game's objects are made.</summary>
	GameObject Item(string name, string tag)
	{
		GameObject g = Sprite(name, Vector3.zero, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(AudioBank), typeof(SimplePanGesture), typeof(TouchScript.Behaviors.Transformer2D), typeof(IsDragDrop), typeof(ObjectAttach), typeof(OrderMe));
		g.tag = tag;
		g.transform.parent = block.transform;
		// Set directly, as though the block had already taken the item in.
		g.GetComponent<ObjectAttach>().currentBlock = block;
		return g;
	}

	/// <summary>Drags the item over the target, which feels it in its trigger.</summary>
	static void Hold(GameObject item, GameObject target)
	{
		// The press lands on the item's own screen point so the drag picks it up; the step lets it
		// follow the finger before the target is told it overlaps.
		TouchHost.Press(item, Screen(item.transform.position));
		TouchHost.Move(Screen(target.transform.position));
		Host.Step();
		target.SendMessage("OnTriggerStay2D", item.collider2D);
	}

	static void Drop(GameObject item, GameObject target)
	{
		// Holds first only when no touch is down, so after a Hold the drop releases over the same
		// spot without a second press.
		if (!TouchHost.IsTouching) Hold(item, target);
		TouchHost.Release();
		// The trigger-stay after release lets the target see the item once it is free; the step
		// then lets a destroyed item read as null.
		target.SendMessage("OnTriggerStay2D", item.collider2D);
		Host.Step();
	}

	GameObject Bin()
	{
		return Sprite("Garbage", new Vector3(3, 0, 0), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(PlayAudioTouch), typeof(SquashTouch), typeof(GarbageManager));
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void ItemsLetGoInTheBinsAreThrownAwayAndThePlantEatsFood()
	{
		GameObject jeter = null, garbage = null, plant = null, mouth = null;
		Scene(() =>
		{
			jeter = Sprite("Bin", new Vector3(-3, 0, 0), typeof(BoxCollider2D), typeof(Animator), typeof(Jeter));
			garbage = Bin();
			plant = Make("Plant", typeof(Animator));
			mouth = Sprite("Mouth", new Vector3(0, 3, 0), typeof(BoxCollider2D), typeof(PlantEatManager));
			mouth.transform.parent = plant.transform;
		});
		GameObject apple = Item("Apple", "Food"), paper = Item("Paper", "Jetable"), pear = Item("Pear", "Food");
		Animator bin = jeter.GetComponent<Animator>(), eat = plant.GetComponent<Animator>();

		// While it is held over the bin, the apple must survive and no trigger may fire; only
		// letting it go throws it away and fires Click.
		Hold(apple, jeter);
		Assert.True(apple != null && bin.triggers.Count == 0);
		Drop(apple, jeter);
		Assert.True(apple == null);
		Assert.Contains("Click", bin.triggers);

		// The garbage bin plays one sound, fires Obj and changes its scale as it squashes.
		Drop(paper, garbage);
		Assert.True(paper == null);
		Assert.Equal(1, garbage.GetComponent<AudioSource>().playCount);
		Assert.Contains("Obj", garbage.GetComponent<Animator>().triggers);
		Assert.NotEqual(Vector3.one, garbage.transform.localScale);

		// Food held over the mouth sets IsFoodInRange; dropping it fires Eat, and 0.6 s later the
		// flag is cleared.
		Hold(pear, mouth);
		Assert.True(pear != null && eat.GetBool("IsFoodInRange"));
		Drop(pear, mouth);
		Assert.True(pear == null);
		Assert.Contains("Eat", eat.triggers);
		Host.Run(0.6f);
		Assert.False(eat.GetBool("IsFoodInRange"));
	}

	[Fact]
	public void GarbageFillsAStateEveryFewItemsAndRefusesItemsWhenFull()
	{
		GameObject bin = null;
		Scene(() =>
		{
			bin = Bin();
			bin.GetComponent<GarbageManager>().nbObjectsRequiereToTrigger = 2;
			bin.GetComponent<GarbageManager>().nbState = 2;
		});
		// The first one touches the bin with a child collider, which stands for its parent.
		GameObject can = Item("Can", "Jetable"), lid = Make("Lid", typeof(BoxCollider2D)), food = Item("Apple", "Food");
		lid.transform.parent = can.transform;
		// Only the lid's collider is reported, and the can it belongs to is still thrown away.
		bin.SendMessage("OnTriggerStay2D", lid.collider2D);
		Host.Step();
		Assert.True(can == null);
		// The garbage bin refuses food.
		Drop(food, bin);
		Assert.True(food != null);
		// Two items per state times two states gives four: the can and papers 0 to 2 go in, and
		// paper 3 is refused.
		for (int i = 0; i < 4; i++)
		{
			GameObject paper = Item("Paper", "Jetable");
			Drop(paper, bin);
			Assert.Equal(i < 3, paper == null);
		}
		Assert.Equal(4, bin.GetComponent<AudioSource>().playCount);
		Assert.Equal(4, bin.GetComponent<Animator>().triggers.Count);
		// Each squash was cut short by the next item; the last one still ends at the bin's size.
		Host.Frames(12);
		Assert.Equal(Vector3.one, bin.transform.localScale);
	}

	/// <summary>A vegetable patch of the block: seed 1 s after a pick, vegetable 10 s later, or 3 s into a watering.</summary>
	VegetablePoper Patch(float tilt = 0)
	{
		GameObject veg = Item("Tomato", "Food");
		// The vegetable template is taken out of the block and parked far above, at the tilt the
		// popped vegetables should rest at.
		veg.transform.parent = null;
		veg.transform.position = new Vector3(0, 50, 0);
		veg.transform.eulerAngles = new Vector3(0, 0, tilt);
		GameObject p = Sprite("TomatoPatch", Vector3.zero, typeof(BoxCollider2D), typeof(AudioBank), typeof(VegetablePoper));
		p.tag = "Furniture";
		p.transform.parent = block.transform;
		// Members are set by name; with PopPosition up from a patch at the origin, a vegetable
		// appears at (0, 1, 0).
		Set(p.GetComponent<VegetablePoper>(), "vegetableFinal", veg, "delayFromNothingToSeed", 1f, "delayFromSeedToVegetableWithoutWater", 10f,
			"delayFromSeedToVegetableWithWater", 3f, "PopPosition", Vector3.up, "vegetableLayer", "Vegetable");
		return p.GetComponent<VegetablePoper>();
	}

	/// <summary>Touches the vegetable (after its 2 s of growth) and pulls the finger away by d.</summary>
	static void Pull(GameObject veg, Vector3 d)
	{
		// 2.1 s lets the 2 s of growth finish before the touch.
		Host.Run(2.1f);
		TouchHost.Press(veg, Screen(veg.transform.position));
		TouchHost.Move(Screen(veg.transform.position + d));
		Host.Step();
	}

	static void Pick(VegetablePoper patch)
	{
		// A 3-unit pull held for 0.6 s pops the vegetable free before the finger lets go.
		Pull(patch.GetObject(0), Vector3.up * 3);
		Host.Run(0.6f);
		TouchHost.Release();
		Host.Step();
	}

	[Fact]
	public void APulledVegetablePopsFreeAndThePatchRegrowsIt()
	{
		VegetablePoper patch = null;
		Scene(() => { patch = Patch(); });
		GameObject veg = patch.GetObject(0);
		Assert.Equal(new Vector3(0, 1, 0), veg.transform.position);
		// The patch sprite stays hidden while a vegetable sits on it.
		Assert.False(patch.renderer.enabled);
		Pull(veg, Vector3.up);
		// A 1-unit upward pull is expected to stretch the vegetable to (0.75, 1.25, 1).
		Near(new Vector3(0.75f, 1.25f, 1), veg.transform.localScale);
		TouchHost.Move(Screen(new Vector3(0, 4, 0)));
		Host.Run(0.6f);
		Near(new Vector3(0, 4, 0), veg.transform.position);
		Assert.Null(patch.GetObject(0));
		TouchHost.Move(Screen(new Vector3(2, 4, 0)));
		TouchHost.Release();
		Host.Step();
		Near(new Vector3(2, 4, 0), veg.transform.position);
		// After release the popped vegetable loses its VegetableElasticDrag and its rigidbody
		// becomes dynamic.
		Assert.Null(veg.GetComponent<VegetableElasticDrag>());
		Assert.False(veg.rigidbody2D.isKinematic);
		Host.Run(1f);
		// One second after the pop the seed shows; 10 s later a new vegetable grows, distinct from
		// the one picked.
		Assert.True(patch.renderer.enabled && patch.GetObject(0) == null);
		Host.Run(10f);
		Assert.True(patch.GetObject(0) != null && patch.GetObject(0) != veg);
		Assert.False(patch.renderer.enabled);
	}

	[Fact]
	public void AVegetableLetGoBeforePoppingSpringsBackToItsRestingTilt()
	{
		VegetablePoper patch = null;
		Scene(() => { patch = Patch(20); });
		GameObject veg = patch.GetObject(0);
		Pull(veg, Vector3.right * 1.5f);
		// The vegetable turns towards the pull, which for a pull to the right reads 270 degrees.
		Assert.Equal(270f, veg.transform.eulerAngles.z, 1);
		TouchHost.Release();
		Host.Run(1.5f);
		// Released before popping, it springs back to its 20-degree tilt and normal scale and
		// stays on the patch.
		Near(new Vector3(0, 0, 20), veg.transform.localEulerAngles);
		Near(Vector3.one, veg.transform.localScale);
		Assert.Equal(veg, patch.GetObject(0));
	}

	[Fact]
	public void WateringByACharacterGrowsTheSeedOnlyWhenTheCharacterStaysTheWholeDelay()
	{
		VegetablePoper patch = null;
		Scene(() => { patch = Patch(); });
		Pick(patch);
		Host.Run(1f);
		// The furniture's enter and leave messages for a character holding a watering can.
		patch.SendMessage("ReciveWater");
		Host.Run(2f);
		// Leaving after 2 of the 3 s cancels the watering, so 1.5 s later there is still no
		// vegetable.
		patch.SendMessage("PlayerExit");
		Host.Run(1.5f);
		Assert.Null(patch.GetObject(0));
		patch.SendMessage("ReciveWater");
		// A full watering grows it between 2.9 s and 3.1 s.
		Host.Run(2.9f);
		Assert.Null(patch.GetObject(0));
		Host.Run(0.2f);
		Assert.NotNull(patch.GetObject(0));
		// A watering cut short leaves the seed to grow on its own.
		Pick(patch);
		Host.Run(1f);
		patch.SendMessage("ReciveWater");
		patch.SendMessage("PlayerExit");
		// 14.2 s covers the 10 s growth without water.
		Host.Run(14.2f);
		Assert.NotNull(patch.GetObject(0));
	}

	[Fact]
	public void APatchOutsideAnyBlockGrowsAndAVegetableLetGoRightAfterPoppingStaysDraggable()
	{
		VegetablePoper patch = null;
		Scene(() => { (patch = Patch()).transform.parent = null; });
		GameObject veg = patch.GetObject(0);
		Pull(veg, Vector3.up * 3);
		// Released in the step after a 3-unit pull, the vegetable must still be draggable.
		TouchHost.Release();
		Host.Step();
		Assert.True(veg.GetComponent<IsDragDrop>().enabled);
	}

	/// <summary>A cloud 5 units up: drops 1 s after enabling, about ten a second, from a ring of three.</summary>
	WeatherEffectEmitter Cloud(Type drop, bool on = true)
	{
		WeatherEffectEmitter e = Sprite("Cloud", new Vector3(0, 5, 0), typeof(BoxCollider2D), typeof(WeatherEffectEmitter)).GetComponent<WeatherEffectEmitter>();
		GameObject fx = Make("FX", typeof(ParticleSystem));
		fx.transform.parent = e.transform;
		// Members are set by name: ten drops a second from a pool of three, a one-second start
		// delay, the SnowFloor template parked far away, and the emitter's starting state.
		Set(e, "FxEmmiter", fx, "model", Make("Drop", typeof(BoxCollider2D), drop), "modelFlore", Sprite("SnowFloor", new Vector3(0, 50, 0)),
			"frequencie", 10f, "reserveQuantity", 3, "delay", 1f, "initialFxStatus", on);
		return e;
	}

	static WeatherEffect[] Drops(WeatherEffectEmitter cloud, bool all = false)
	{
		// With all set, inactive drops count too, so it returns the whole pool; without it, only
		// the drops currently falling.
		return cloud.GetComponentsInChildren<WeatherEffect>(all);
	}

	[Fact]
	public void ACloudRainsFromItsPoolAfterItsDelayAndATapSwitchesItOffAndOn()
	{
		WeatherEffectEmitter cloud = null;
		GameObject ground = null;
		Scene(() => { cloud = Cloud(typeof(WeatherEffectRain)); ground = Make("Ground", typeof(BoxCollider2D)); });
		ParticleSystem fx = cloud.GetComponentInChildren<ParticleSystem>();
		Host.Run(0.9f);
		Assert.Empty(Drops(cloud));
		Host.Run(1f);
		// At ten a second the pool would be used up long before 1.9 s, so exactly three drops
		// means the pool caps them.
		Assert.Equal(3, Drops(cloud).Length);
		foreach (WeatherEffect d in Drops(cloud)) { d.transform.position = Vector3.down; d.SendMessage("OnTriggerEnter2D", ground.collider2D); }
		Assert.Empty(Drops(cloud));
		Host.Run(0.5f);
		// Drops that hit the ground go back to the pool, which still holds three, and every drop
		// is reset to the cloud's position.
		Assert.Equal(3, Drops(cloud, true).Length);
		Assert.All(Drops(cloud), d => Assert.Equal(cloud.transform.position, d.transform.position));
		Tap(cloud.gameObject);
		// A tap turns off both the particle emission and the drops.
		Assert.False(fx.enableEmission);
		foreach (WeatherEffect d in Drops(cloud)) d.gameObject.SetActive(false);
		Host.Run(1f);
		Assert.Empty(Drops(cloud));
		Tap(cloud.gameObject);
		Assert.True(fx.enableEmission);
		// After the second tap drops appear within 0.2 s, so the one-second start delay is not
		// waited again.
		Host.Run(0.2f);
		Assert.NotEmpty(Drops(cloud));
	}

	[Fact]
	public void ACloudThatStartsOffIsSwitchedOnByATap()
	{
		WeatherEffectEmitter cloud = null;
		Scene(() => { cloud = Cloud(typeof(WeatherEffectRain), false); });
		Host.Run(2f);
		ParticleSystem fx = cloud.GetComponentInChildren<ParticleSystem>();
		Assert.True(Drops(cloud).Length == 0 && !fx.enableEmission);
		Tap(cloud.gameObject);
		Host.Run(0.2f);
		Assert.True(Drops(cloud).Length > 0 && fx.enableEmission);
	}

	[Fact]
	public void RainGrowsASeedAtOnceAndTheNextPickStillRegrows()
	{
		WeatherEffectEmitter cloud = null;
		VegetablePoper patch = null;
		Scene(() => { cloud = Cloud(typeof(WeatherEffectRain)); patch = Patch(); });
		Pick(patch);
		Host.Run(1f);
		WeatherEffect drop = Drops(cloud)[0];
		// A raindrop landing on a patch with a seed is used up and grows the vegetable at once.
		drop.SendMessage("OnTriggerEnter2D", patch.collider2D);
		Assert.False(drop.gameObject.activeSelf);
		Assert.NotNull(patch.GetObject(0));
		Pick(patch);
		// The next pick grows at the normal pace: nothing after 5 s, a vegetable by 11 s.
		Host.Run(5f);
		Assert.Null(patch.GetObject(0));
		Host.Run(6f);
		Assert.NotNull(patch.GetObject(0));
	}

	[Fact]
	public void SnowLeavesAPatchWhereItLandsAndFreezesOnlyAFreeCharacter()
	{
		WeatherEffectEmitter cloud = null;
		GameObject ground = null;
		CharacterAnimationManager[] kids = new CharacterAnimationManager[2];
		Scene(() =>
		{
			cloud = Cloud(typeof(WeatherEffectSnow));
			ground = Make("Ground", typeof(BoxCollider2D));
			for (int i = 0; i < 2; i++)
			{
				GameObject kid = Sprite("Kid", Vector3.zero, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PanGesture), typeof(PressGesture), typeof(ReleaseGesture), typeof(CharacterAnimationManager));
				kid.tag = "Player";
				kids[i] = kid.GetComponent<CharacterAnimationManager>();
				kids[i].RefHat = Sprite("Hat", Vector3.zero);
				Make("Back", typeof(TriggerBackFromPlayer)).transform.parent = kid.transform;
			}
		});
		// Giving kid 1's back trigger an owner marks it as taken, and the test expects it never to
		// freeze.
		kids[1].GetComponentInChildren<TriggerBackFromPlayer>().Owner = Make("Bed", typeof(CharacterInteraction)).GetComponent<CharacterInteraction>();
		Host.Run(1.5f);
		WeatherEffect[] drops = Drops(cloud);
		// The flake that hits the ground is used up and leaves a SnowFloor clone at the contact
		// point, with its renderer still off.
		drops[0].SendMessage("OnCollisionEnter2D", new Collision2D { collider = ground.collider2D, contacts = new[] { new ContactPoint2D { point = new Vector2(1, -2), normal = Vector2.up } } });
		Assert.False(drops[0].gameObject.activeSelf);
		GameObject flore = GameObject.Find("SnowFloor(Clone)");
		Near(new Vector3(1, -2, 0), flore.transform.position);
		Assert.False(flore.renderer.enabled);
		for (int i = 0; i < 2; i++) drops[i + 1].SendMessage("OnCollisionEnter2D", new Collision2D { collider = kids[i].collider2D });
		Assert.Equal("Iced_Cold", kids[0].GetComponent<Animator>().state);
		Assert.DoesNotContain("Iced_Cold", kids[1].GetComponent<Animator>().played);
	}
}
