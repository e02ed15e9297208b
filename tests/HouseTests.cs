/*
 * xUnit tests that build small Unity scenes of houses, doors, appliances, wall decor and moving
 * props, act on them, then check layers, sorting layers, animator state, audio and transforms.
 * Each test builds its objects inside a Host.Scene callback and moves time forward with Host.Step,
 * Host.Run or Host.Frames. Taps go through Tap, and physics contacts are sent as messages by
 * Enter, so the test decides exactly when an object arrives or leaves. The house and kitchen
 * fields are filled by MakeHouse or Kitchen, which must run before any test that reads them.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HouseTests : GameTest
{
	/// <summary>
	/// Adds a SpriteRenderer only when Make gave the object no renderer. It gives each object its
	/// own new Sprites/Default material, so a colour written through sharedMaterial changes only
	/// that object. A null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Sp(string n, Transform parent, params Type[] t)
	{
		GameObject g = Make(n, t);
		if (g.renderer == null) g.AddComponent<SpriteRenderer>();
		g.renderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		g.transform.parent = parent;
		return g;
	}
	/// <summary>
	/// Reuses a T that Make already attached from the type list and adds one only when none exists.
	/// The cast through object lets the result be returned as any T.
	/// </summary>
	static T Add<T>(string n, params Type[] t) { GameObject g = Make(n, t); return g.GetComponent<T>() != null ? g.GetComponent<T>() : (T)(object)g.AddComponent(typeof(T)); }
	static string Layer(GameObject g) { return LayerMask.LayerToName(g.layer); }
	static void Put(GameObject g, string layer) { g.layer = LayerMask.NameToLayer(layer); }
	/// <summary>
	/// Calls the 2D trigger callback by name with the object's collider. Passing false sends the
	/// exit callback instead.
	/// </summary>
	static void Enter(Component c, GameObject o, bool enter = true) { c.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", o.collider2D); }
	static void All(string want, params string[] got) { foreach (string g in got) Assert.Equal(want, g); }
	/// <summary>
	/// Compares angles modulo 360 by folding the difference into [-180, 180) before checking the
	/// tolerance. For a = -10 and b = 350: -360 % 360 = 0, plus 540 gives 540, % 360 gives 180,
	/// minus 180 gives 0, so they count as equal. The +540 keeps C#'s negative remainders positive.
	/// </summary>
	static bool Near(float a, float b) { return Mathf.Abs(((a - b) % 360f + 540f) % 360f - 180f) < 0.01f; }
	static Type Box = typeof(BoxCollider2D);

	/// <summary>A touch where TouchScript puts it: on the first collider under the point, if any.</summary>
	static bool TouchAt(Vector3 p) { Collider2D c = Physics2D.OverlapPoint(p); if (c) Tap(c.gameObject); return c; }

	/// <summary>
	/// Shared by the house tests and set by MakeHouse.
	/// </summary>
	OpenHouse house; GameObject front, wall; inside_outsideDetector detector; Renderer door, step;

	/// <summary>
	/// The wall sits under the front and carries a box collider, and the detector is a separate
	/// object three units below the origin. smoothTime is set to 0.1, so the fades settle within
	/// the one-second runs the tests use.
	/// </summary>
	void MakeHouse(string name = "House")
	{
		Host.Scene(() =>
		{
			MainCamera();
			house = Add<OpenHouse>(name, Box, typeof(Animator));
			front = Sp("Front", house.transform);
			wall = Sp("Wall", front.transform, Box);
			detector = Add<inside_outsideDetector>("Inside", Box);
			detector.transform.position = Vector3.down * 3;
			house.front = front; house.triggerEnter = detector.gameObject; house.smoothTime = 0.1f;
			door = house.doorRenderer = Sp("Door", house.transform).GetComponent<SpriteRenderer>();
			step = house.marchRenderer = Sp("Step", house.transform).GetComponent<SpriteRenderer>();
		});
		Host.Step();
	}

	[Fact]
	public void TappingAHouseFadesItsFrontOutLetsObjectsInAndCloses()
	{
		MakeHouse();
		GameObject toy = Sp("Toy", null, Box, typeof(ObjectAttach));
		Put(toy, "ObjectOutside");
		Tap(house.gameObject);
		Host.Run(0.1f);
		// Only 0.1 s after the tap the house already counts as open and the wall collider is off,
		// while the front is still active and part-way faded.
		Assert.True(detector.HouseOpen && !wall.collider2D.enabled && front.activeSelf && wall.renderer.sharedMaterial.color.a < 1f);
		Host.Run(1f);
		// After a full second the fade has finished and the front is deactivated.
		Assert.False(front.activeSelf);
		// When open, the door and step both draw on HouseInside.
		All("HouseInside", door.sortingLayerName, step.sortingLayerName);
		// Reads ZOrder's private per-layer z table by reflection, indexed by layer number.
		float[] z = (float[])typeof(ZOrder).GetField("order", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ZOrder.Instance);
		Enter(detector, toy);
		All("ObjetsInside", Layer(toy), toy.renderer.sortingLayerName);
		// An object moved onto a new layer takes that layer's z from the table.
		Assert.Equal(z[toy.layer], toy.transform.position.z);
		Enter(detector, toy, false);
		All("ObjectOutside", Layer(toy), toy.renderer.sortingLayerName);
		Tap(house.gameObject);
		// Closing acts at once: the front is shown and the wall collider comes back before any
		// time passes.
		Assert.True(!detector.HouseOpen && front.activeSelf && wall.collider2D.enabled);
		Assert.Equal("HouseOutside", door.sortingLayerName);
		Host.Run(1.5f);
		// The wall's alpha is back to 1, to two decimals, after 1.5 s of fading in.
		Assert.Equal(1f, wall.renderer.sharedMaterial.color.a, 2);
		// Disabled while open, it comes back closed with its front shown.
		Tap(house.gameObject);
		Host.Run(1f);
		house.gameObject.SetActive(false);
		house.gameObject.SetActive(true);
		Host.Run(0.5f);
		// A house named House that is disabled while open comes back closed.
		Assert.True(front.activeSelf && !detector.HouseOpen);
	}

	[Fact]
	public void TheDetectorLetsNothingInWhileClosedAndMovesDraggedCharactersPartsAndCarsByTheirRules()
	{
		MakeHouse();
		GameObject kid = Sp("Kid", null, Box, typeof(ObjectAttach)), heart = Make("Heart", Box), car = Make("Car_A", Box);
		heart.transform.parent = kid.transform;
		Put(kid, "CharacterOutside"); Put(heart, "DefaultOutside"); Put(car, "Car");
		car.transform.position = new Vector3(0, 0, 7);
		// While the house is closed, an entering character keeps its outside layer.
		Enter(detector, kid);
		Assert.Equal("CharacterOutside", Layer(kid));
		detector.HouseOpen = true;
		kid.GetComponent<ObjectAttach>().IsDraging = true;
		// The trigger comes from the heart, a child of the kid. The kid (the object carrying
		// ObjectAttach) moves inside, while the heart keeps its own layer.
		Enter(detector, heart);
		All("CharacterInside", Layer(kid));
		All("DefaultOutside", Layer(heart));
		// A character being dragged draws on DragnDrop rather than an inside sorting layer.
		All("DragnDrop", kid.renderer.sortingLayerName);
		detector.HouseOpen = false;
		Enter(detector, kid, false);
		Assert.Equal("CharacterOutside", Layer(kid));
		Enter(detector, car, false);
		// A car that leaves keeps its z of 7.
		Assert.Equal(7f, car.transform.position.z);
	}

	[Fact]
	public void AHouseIgnoresTouchesWhileFadingAndComesBackOpenAfterBeingDisabledOpen()
	{
		MakeHouse("DoorHouse");
		// isTrigger is set false on the house's SetAnimationTouch before the next step.
		house.gameObject.AddComponent<SetAnimationTouch>().isTrigger = false;
		Host.Step();
		Tap(house.gameObject);
		// While the house is fading, no collider answers at the house's position.
		Assert.False(TouchAt(house.transform.position));
		Host.Run(1f);
		// For this house the step goes to ObjectOutside when open, not HouseInside as in the first
		// test.
		Assert.Equal("ObjectOutside", step.sortingLayerName);
		Assert.True(TouchAt(house.transform.position));
		Host.Run(1.5f);
		Tap(house.gameObject);
		Host.Run(1f);
		house.gameObject.SetActive(false);
		// Disabling the house marks the detector closed.
		Assert.False(detector.HouseOpen);
		house.gameObject.SetActive(true);
		Host.Frames(3);
		// Unlike the house in the first test, this one reopens within three frames of being
		// re-enabled, with its front hidden and the door inside.
		Assert.True(detector.HouseOpen && !front.activeSelf && door.sortingLayerName == "HouseInside");
	}

	[Fact]
	public void TappingADoorOpensAndClosesItAfterItsDelay()
	{
		DoorOpen d = null;
		GameObject bed = null;
		// The array holds the bed and a null slot.
		Host.Scene(() => { MainCamera(); bed = Make("Bed"); d = Add<DoorOpen>("Door", Box); d.delay = 0.5f; d.ObjectToHide = new[] { bed, null }; });
		Host.Run(0.6f);
		// With delay 0.5, the bed is already hidden at 0.6 s, before any tap.
		Assert.False(bed.activeSelf);
		Tap(d.gameObject);
		Host.Run(0.4f);
		// At 0.4 s after the tap the bed is still hidden, so the change waits for the delay; it
		// shows by 0.6 s.
		Assert.False(bed.activeSelf);
		Host.Run(0.2f);
		Assert.True(bed.activeSelf && d.IsOpen);
		Tap(d.gameObject);
		Host.Run(0.6f);
		Assert.False(bed.activeSelf || d.IsOpen);
	}

	[Fact]
	public void AVehicleOnTheBridgeClosesItAndLocksItsTouchUntilItLeaves()
	{
		SetAnimationTouch bridge = null;
		BridgeDisabler guard = null;
		Host.Scene(() =>
		{
			MainCamera();
			bridge = Add<SetAnimationTouch>("Bridge", Box, typeof(Animator));
			bridge.isTrigger = false; bridge.NameAnimationTrigger = "Open";
			guard = Add<BridgeDisabler>("BridgeZone", Box);
			// The guard's bridge field is set by name.
			Set(guard, "bridge", bridge.gameObject);
		});
		Host.Step();
		Animator anim = bridge.GetComponent<Animator>();
		Tap(bridge.gameObject);
		Assert.True(bridge.IsOpen && anim.GetBool("Open"));
		GameObject car = Make("Car_Red", Box);
		Enter(guard, car);
		// A vehicle entering the zone both clears IsOpen and sets the animator's Open bool false.
		Assert.False(bridge.IsOpen || anim.GetBool("Open"));
		// A tap while the vehicle is inside leaves Open false.
		Tap(bridge.gameObject);
		Assert.False(anim.GetBool("Open"));
		// Open is forced true directly, so the assert after the exit shows that leaving clears it.
		anim.parameters["Open"] = true;
		Enter(guard, car, false);
		Assert.False(anim.GetBool("Open"));
		Tap(bridge.gameObject);
		// Once the vehicle has left, taps open the bridge again.
		Assert.True(anim.GetBool("Open"));
	}

	[Fact]
	public void AnEnabledOrPassingDoorShowsItsFrontWhileClosedHidesItOtherwiseAndToggles()
	{
		GameObject d = null;
		EnableFront f = null;
		Host.Scene(() =>
		{
			MainCamera();
			GameObject home = Make("House");
			f = Add<EnableFront>("DoorFront", typeof(MeshRenderer));
			d = Make("Door", Box, typeof(Animation), typeof(Animator), typeof(SetAnimationTouch), typeof(OuverturePorte));
			f.transform.parent = d.transform.parent = home.transform;
		});
		// Before the first step the door is already open and its animator holds one trigger.
		Assert.True(C<SetAnimationTouch>(d).IsOpen && C<Animator>(d).triggers.Count == 1);
		Host.Step();
		// After the first step, the front of an open door is hidden.
		Assert.False(f.gameObject.activeSelf);
		d.SetActive(false);
		// The door is re-enabled while playing Door_Closed, so its trigger contact shows the front
		// with its renderer on.
		d.animation.Play("Door_Closed");
		d.SetActive(true);
		Enter(f, d);
		Assert.True(f.gameObject.activeSelf && f.renderer.enabled);
		d.animation.Stop();
		Enter(f, d);
		// When the animation stops, the next contact turns the renderer off.
		Assert.False(f.renderer.enabled);
		d.SetActive(false);
		d.SetActive(true);
		Assert.False(f.gameObject.activeSelf);
		// Re-enabling hides the front object. By now the animator holds five triggers in total and
		// the door still counts as open.
		Assert.Equal(5, d.GetComponent<Animator>().triggers.Count);
		Assert.True(C<SetAnimationTouch>(d).IsOpen);
	}

	/// <summary>
	/// Shared by the appliance tests and set by Kitchen.
	/// </summary>
	GameObject oven, item, pool; Rangement shelf; AudioSource loop; Animator anim;

	/// <summary>An appliance under a room with an AudioBank, its shelf (the door's collider), the sound pool, a banana in a block.</summary>
	void Kitchen(Type appliance, GameObject fx, params GameObject[] foods)
	{
		Host.Scene(() =>
		{
			MainCamera().AddComponent<AudioListener>();
			pool = Make("Sounds", typeof(AudioSource));
			pool.AddComponent<AudioSourceManager>().Target = pool;
			loop = Add<AudioSource>("Kitchen", typeof(AudioBank));
			oven = Make("Oven", Box, typeof(Animator), appliance, typeof(FoodTransformer));
			oven.transform.parent = loop.transform;
			anim = oven.GetComponent<Animator>();
			shelf = Add<Rangement>("Shelf", Box);
			shelf.transform.position = new Vector3(1, 2, 0);
			NightByBlocks block = Add<NightByBlocks>("Block");
			item = Sp("Banana", block.transform, Box, typeof(Rigidbody2D), typeof(ObjectAttach));
			item.tag = "Food";
			item.GetComponent<ObjectAttach>().currentBlock = block;
			FoodTransformer ft = oven.GetComponent<FoodTransformer>();
			ft.pRangement = shelf;
			ft.aliments = new GameObject[25];
			// Slot 1 gets the last food and every other slot the first. For (Coal, BakedBanana),
			// slot 1 is BakedBanana and the other 24 are Coal. With no foods, all 25 slots stay
			// null.
			for (int i = 0; i < 25 && foods.Length > 0; i++) ft.aliments[i] = foods[i == 1 ? foods.Length - 1 : 0];
			// Sets the appliance's fields by name: the shelf and its collider, the Cooking
			// animation, the effect, a 2 s delay, opening after the delay, and two clips named run
			// and end.
			foreach (var f in new (string, object)[] { ("rangement", shelf), ("pCollider", shelf.collider2D), ("AnimationDuringAction", "Cooking"), ("FxToSet", fx), ("delay", 2f),
				("doorOpenAfterDelay", true), ("soundDuringAction", new AudioClip { name = "run" }), ("soundDuringAfterDelay", new AudioClip { name = "end" }) })
				Set(oven.GetComponent(appliance), f.Item1, f.Item2);
		});
		// 3.2 s pass before the test body acts.
		Host.Run(3.2f);
	}

	/// <summary>
	/// Taps the appliance open, reports the banana inside the shelf trigger, then taps it closed on
	/// the banana.
	/// </summary>
	void Store() { Tap(oven); Host.Step(); shelf.SendMessage("OnTriggerStay2D", item.collider2D); Tap(oven); }

	/// <summary>
	/// Food templates are tagged Food and placed 50 units to the right.
	/// </summary>
	static GameObject Food(string name) { GameObject g = Sp(name, null, Box, typeof(ObjectAttach)); g.tag = "Food"; g.transform.position = Vector3.right * 50; return g; }

	[Fact]
	public void AnOvenClosedOnABananaCooksItIntoTheMatchingFood()
	{
		GameObject fx = null, coal = null, baked = null;
		Host.Scene(() => { fx = Make("FX_Smoke", typeof(ParticleSystem)); coal = Food("Coal"); baked = Food("BakedBanana"); });
		Kitchen(typeof(DoorElectronicFurniture), fx, coal, baked);
		Store();
		Assert.Same(item, shelf.GetObject(0));
		// While cooking, the shelf collider is off, so nothing can be taken out or added.
		Assert.False(shelf.collider2D.enabled);
		Assert.Equal("Cooking", anim.state);
		// The running clip loops on the room's AudioSource, the one that carries the AudioBank.
		Assert.True(loop.isPlaying && loop.loop && loop.clip.name == "run");
		Host.Run(2.1f);
		// After the 2 s delay the loop stops and the banana is destroyed; a destroyed object
		// converts to false.
		Assert.False(loop.isPlaying || item);
		// The end clip plays on the pooled source rather than on the room's source.
		Assert.True(pool.audio.isPlaying && pool.audio.clip.name == "end");
		GameObject food = shelf.GetObject(0);
		Assert.Equal("BakedBanana", food.name);
		// The new food appears at the shelf's position (1, 2, 0), with the effect as a child.
		Assert.Equal(new Vector3(1, 2, 0), food.transform.position);
		Assert.NotNull(food.GetComponentInChildren<ParticleSystem>());
		Host.Step();
		Assert.Equal("HouseFurniture", food.renderer.sortingLayerName);
		// The door opens because doorOpenAfterDelay is true.
		Assert.True(oven.GetComponent<DoorOpen>().IsOpen);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void AWashingMachineSpinsItsLaundryForThreeSecondsThenOpensIfSetTo(bool open)
	{
		Kitchen(typeof(DoorWahingMachine), null);
		oven.GetComponent<DoorWahingMachine>().doorOpenAfterDelay = open;
		Store();
		Host.Run(1f);
		// Halfway through the cycle the laundry has turned away from 0 degrees.
		Assert.True(loop.isPlaying && !Near(item.transform.eulerAngles.z, 0));
		Host.Run(2.1f);
		Assert.Equal("end", loop.clip.name);
		// The Close trigger is present exactly when doorOpenAfterDelay is true.
		Assert.Equal(open, anim.triggers.Contains("Close"));
		Quaternion still = item.transform.rotation;
		Host.Run(0.5f);
		// After the three-second cycle, the laundry no longer turns.
		Assert.Equal(still, item.transform.rotation);
		Assert.Equal(open, oven.GetComponent<DoorOpen>().IsOpen);
	}

	[Fact]
	public void AWashingMachineDisabledMidCycleStopsSpinningAndOpensOnTheNextTap()
	{
		Kitchen(typeof(DoorWahingMachine), null);
		Store();
		Host.Run(1f);
		oven.SetActive(false);
		oven.SetActive(true);
		Quaternion still = item.transform.rotation;
		Host.Run(0.5f);
		// Disabling the machine mid-cycle stops the turning.
		Assert.Equal(still, item.transform.rotation);
		Tap(oven);
		Host.Step();
		// The next tap opens the door.
		Assert.True(oven.GetComponent<DoorOpen>().IsOpen);
	}

	[Fact]
	public void AnApplianceClosedEmptyRunsNothingAndTurnsANonFoodIntoItsFallback()
	{
		GameObject coal = null;
		Host.Scene(() => coal = Food("Coal"));
		Kitchen(typeof(DoorElectronicFurniture), Make("FX"), coal);
		// With this tag the banana no longer counts as food.
		item.tag = "Toy";
		Tap(oven); Host.Step(); Tap(oven);
		Assert.False(loop.isPlaying);
		// Opening and closing on an empty shelf plays no sound and sets no animator state.
		Assert.Null(anim.state);
		Store();
		Host.Run(2.1f);
		// The non-food becomes Coal, which the Kitchen layout puts in every slot except slot 1.
		Assert.Equal("Coal", shelf.GetObject(0).name);
	}

	[Fact]
	public void TapsCycleTheWallpaperKeepingItsTintAndTheBackdropColour()
	{
		ChangeWallpapers w = null, hall = null;
		ChangeBackColor back = null;
		Camera cam = null;
		Host.Scene(() =>
		{
			cam = MainCamera().camera;
			w = Sp("Wall", null, Box, typeof(ChangeWallpapers)).GetComponent<ChangeWallpapers>();
			Material[] list = { new Material(Shader.Find("Flowers")), new Material(Shader.Find("Stripes")) };
			Set(w, "materialslist", list, "clip", new AudioClip());
			hall = Sp("Hall", null, Box, typeof(ChangeWallpapers)).GetComponent<ChangeWallpapers>();
			Set(hall, "materialslist", list, "clip", new AudioClip());
			back = Add<ChangeBackColor>("Paint", Box);
			back.cameraAtelier = cam; back.baseColor = Color.white; back.backColor = new[] { Color.red, Color.blue };
		});
		Host.Step();
		Color night = new Color(0.3f, 0.3f, 0.6f);
		w.renderer.material.color = night;
		Tap(w.gameObject);
		Assert.Equal("Stripes", w.renderer.material.name);
		// The tint set before the tap survives the material swap.
		Assert.Equal(night, w.renderer.material.color);
		// A second wall with the same list is unaffected and stays white.
		Assert.Equal(Color.white, hall.renderer.material.color);
		Tap(w.gameObject);
		// The second tap wraps back to the first material.
		Assert.Equal("Flowers", w.renderer.material.name);
		// The backdrop starts at baseColor, then runs through each backColor and returns to the
		// base. That gives a cycle of three: white, red, blue, white, red.
		foreach (Color c in new[] { Color.white, Color.red, Color.blue, Color.white, Color.red })
		{
			Assert.Equal(c, cam.backgroundColor);
			Tap(back.gameObject);
		}
	}

	[Fact]
	public void TapsToggleTheWaterSplashAndTheMovingToy()
	{
		WaterSplash tap = null;
		ConstanteMove2D boat = null;
		Host.Scene(() =>
		{
			MainCamera();
			tap = Add<WaterSplash>("Tap", Box);
			tap.waterFX = Make("FX_Water", typeof(ParticleSystem));
			boat = Add<ConstanteMove2D>("Boat", Box);
			boat.speed = Vector3.right;
		});
		Tap(tap.gameObject);
		Assert.True(tap.waterFX.particleSystem.isPlaying);
		Tap(tap.gameObject);
		Assert.False(tap.waterFX.particleSystem.isPlaying);
		// The boat moves at 1 unit/s. It reaches x = 1, stays at 1 after the tap stops it, then
		// reaches 2 after the next tap starts it again.
		foreach (float x in new[] { 1f, 1f, 2f })
		{
			Host.Run(1f);
			Assert.Equal(x, boat.transform.position.x, 3);
			Tap(boat.gameObject);
		}
	}

	[Fact]
	public void TheClockShowsTheMachinesTimeAndRefreshesEachMinute()
	{
		ClockAnimator clock = null;
		Host.Scene(() => { clock = Add<ClockAnimator>("Clock"); clock.hours = Make("Hours").transform; clock.minutes = Make("Minutes").transform; });
		DateTime t = DateTime.Now;
		Host.Step();
		// The minute hand turns -6 degrees per minute and the hour hand -30 per hour. The time
		// read before or after the step is accepted, in case the minute changes in between.
		Assert.True(Near(clock.minutes.localEulerAngles.z, -6 * t.Minute) || Near(clock.minutes.localEulerAngles.z, -6 * DateTime.Now.Minute));
		Assert.True(Near(clock.hours.localEulerAngles.z, -30 * t.Hour) || Near(clock.hours.localEulerAngles.z, -30 * DateTime.Now.Hour));
		clock.hours.localRotation = Quaternion.Euler(0, 0, 7);
		Host.Run(60f);
		// The hour hand was knocked to 7 degrees and is set right again within the 60 s refresh.
		Assert.True(Near(clock.hours.localEulerAngles.z, -30 * DateTime.Now.Hour));
	}

	[Fact]
	public void TiltButtonsTurnTheBlockTo24DegreesEitherWay()
	{
		AdjustPosition left = null, right = null;
		GameObject block = null;
		Host.Scene(() => { MainCamera(); block = Make("MegaBlock"); left = Add<AdjustPosition>("ClickLeft", Box); right = Add<AdjustPosition>("ClickRight", Box); left.megaBlock = right.megaBlock = block; });
		Tap(left.gameObject);
		Host.Run(2.1f);
		// The left button tilts the block to -24 degrees within 2.1 s; the right one tilts it to
		// +24.
		Assert.True(Near(block.transform.eulerAngles.z, -24));
		Tap(right.gameObject);
		Host.Run(2.1f);
		Assert.True(Near(block.transform.eulerAngles.z, 24));
	}

	[Fact]
	public void AShakeMovesTheCameraThenPutsItBack()
	{
		GameObject cam = null;
		Host.Scene(() => { cam = MainCamera(); Add<FX_Shake>("Quake").autostart = true; });
		Host.Frames(3);
		// The camera starts at (0, 0, -10) and has moved by the third frame.
		Assert.NotEqual(new Vector3(0, 0, -10), cam.transform.position);
		Host.Frames(150);
		Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
		// After 150 more frames it is back at its position with no rotation.
		Assert.Equal(Quaternion.identity, cam.transform.rotation);
	}

	[Fact]
	public void AnObjectFollowsTheBezierPathFacingItsWayAndTheRopeIsDrawn()
	{
		GameObject bird = null, kite = null;
		LineRenderer rope = null;
		Host.Scene(() =>
		{
			MainCamera();
			bird = Make("Bird");
			bird.transform.position = Vector3.right * 5;
			Path_1 path = Add<Path_1>("Path");
			path.objectToMove = bird; path.autostart = true;
			Path_1Drawable d = Add<Path_1Drawable>("Rope");
			d.path = Add<Path_1>("RopePath");
			// The bird's path runs straight up x = 5 from y 0 to 6. The rope's path runs
			// diagonally from (0, 0, 0) to (6, 6, 0).
			for (int i = 0; i < 7; i++) { path.points.Add(new Vector3(5, i, 0)); d.path.points.Add(new Vector3(i, i, 0)); }
			d.anchor1 = Make("Hook"); d.objectToFollow = kite = Make("Kite");
			kite.transform.position = Vector3.up * 6;
			rope = d.GetComponent<LineRenderer>();
		});
		Host.Run(1f);
		Assert.Equal(5f, bird.transform.position.x, 3);
		Assert.InRange(bird.transform.position.y, 1f, 3f);
		// After 1 s the bird sits between y 1 and 3, facing 90 degrees along its upward path.
		Assert.True(Near(bird.transform.eulerAngles.z, 90));
		Assert.Equal(2000, rope.positions.Length);
		Assert.Equal(Vector3.zero, rope.positions[0]);
		// The rope has 2000 points. The middle one, index 1000, is (3, 3, 0), halfway along the
		// diagonal.
		Assert.Equal(new Vector3(3, 3, 0), rope.positions[1000]);
		// The last point follows the kite at (0, 6, 0), not the path's end at (6, 6, 0).
		Assert.True((rope.positions[1999] - kite.transform.position).magnitude < 0.05f);
	}
}
