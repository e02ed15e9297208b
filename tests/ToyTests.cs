/*
 * Exercises the toy components by building small scenes inside Host.Scene, driving them with taps,
 * drags, timed runs and sent messages, and asserting on names, positions, animator state and
 * physics. The static helpers combine into one gift path: a Mailbox, ChristmasTree or CheckCubes
 * gets a Distributor tied to a NightByBlocks block, a GiftPrefab and Present templates, and a
 * popped gift, once tapped, hands its present to that block. Templates are built inactive, so
 * nothing in them runs until the code under test copies or enables them. The totem fields are
 * written by Totem and read by its test, so Totem must be called first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class ToyTests : GameTest
{
	/// <summary>
	/// Reuses the component when Make already added it through others, so the type never ends up on
	/// the object twice.
	/// </summary>
	static T Make<T>(string name, params Type[] others) where T : Component { GameObject g = Make(name, others); return g.GetComponent<T>() ?? g.AddComponent<T>(); }
	/// <summary>
	/// Deactivated right after creation, so the object only serves as a template for the code under
	/// test.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types) { GameObject g = Make(name, types); g.SetActive(false); return g; }
	static Sprite Sp(string name) { return new Sprite { name = name }; }
	static int Count(string name) { return Array.FindAll(GameObject.FindObjectsOfType<GameObject>(), g => g.name == name).Length; }
	/// <summary>
	/// Child 0 is the paper GiftPrefab attaches, so this tells a wrapped gift ("Package") from an
	/// opened one ("Open").
	/// </summary>
	static string Paper(GameObject g) { return g.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name; }
	/// <summary>
	/// A gift's present is the first entry in its own distributor's list.
	/// </summary>
	static GameObject Inside(GameObject gift) { return gift.GetComponent<InstantiatorOfDistributor>().ObjectsInside[0]; }
	/// <summary>
	/// Presses at the screen origin and moves 40 pixels right without releasing; callers release
	/// themselves, and the release tests treat this as a pan rather than a tap.
	/// </summary>
	static void Drag(GameObject g) { TouchHost.Press(g, Vector2.zero); TouchHost.Move(new Vector2(40, 0)); }

	/// <summary>Gift-box prefab: "Package" paper on child 0, a distributor for its present, unwraps into "Open".</summary>
	static GameObject GiftPrefab(params Type[] more)
	{
		GameObject g = Make("Gift", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(InstantiatorOfDistributor), typeof(ScriptCafe));
		// With no extra types the gift opens on touch; types passed in replace that default, as
		// the release test does.
		foreach (Type t in more.Length > 0 ? more : new[] { typeof(ChangeSpriteAndDestroyOnTouch) }) g.AddComponent(t);
		Make<SpriteRenderer>("Paper").transform.parent = g.transform;
		// The gift root has no SpriteRenderer of its own, so the search lands on the paper child.
		g.GetComponentInChildren<SpriteRenderer>().sprite = Sp("Package");
		// Any types passed in must still supply a ChangeSpriteAndDestroyOnTouch (or a type
		// deriving from it), since GetComponent yields null otherwise.
		g.GetComponent<ChangeSpriteAndDestroyOnTouch>().futureSprite = Sp("Open");
		// Left inactive as a template; the release test reactivates one and uses it directly.
		g.SetActive(false);
		return g;
	}
	/// <summary>Present prefab a block adopts (its sprite has the scene's material).</summary>
	static GameObject Present(string name)
	{
		GameObject g = Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ObjectAttach));
		g.renderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		return g;
	}
	/// <summary>The distributor gifts go through: it pops the very object handed to it, into its block.</summary>
	static InstantiatorOfDistributor Distributor(float x = 0)
	{
		// Unwrapped presents are reparented under this block, as the first mailbox test checks
		// through ObjectAttach.currentBlock.
		NightByBlocks b = Make<NightByBlocks>("Block");
		// Set takes member names and values in pairs; both outside-object lists start empty rather
		// than null.
		Set(b, "OutsideObjects", new List<GameObject>(), "TmpOutsideObjects", new List<GameObject>());
		InstantiatorOfDistributor d = Make<InstantiatorOfDistributor>("Slot");
		// y = 1 fixes the pop point: with x = 0 the first mailbox test finds its gift at exactly
		// (0, 1, 0).
		d.transform.position = new Vector3(x, 1, 0);
		Set(d, "objectExistInScene", true, "cBlock", b);
		return d;
	}
	static T Mailbox<T>(int packages, float x, params GameObject[] presents) where T : Touchable
	{
		// The box is named after its type and gets an Animator, whose LetterIn bool or trigger the
		// tests read.
		T box = Make<T>(typeof(T).Name, typeof(Animator));
		// packages becomes counterPackage, the number of gifts before the box runs out; the second
		// paper sprite, "EmptyLetter", is what the tests find on the gift that holds no present,
		// and the Letter prefab is what Count("Letter") counts.
		Set(box, "GiftDistributor", Distributor(x), "GiftStd", GiftPrefab(), "PresentList", presents, "counterPackage", packages,
			"enveloppe", Prefab("Letter", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AutoDestroyOnTouch), typeof(ScriptCafe)),
			"GiftPaperList", new[] { Sp("Paper"), Sp("EmptyLetter") });
		return box;
	}

	[Fact]
	public void MailBoxRaisesItsFlagThenPopsAGiftThatUnwrapsIntoItsPresent()
	{
		MailBox box = null;
		Host.Scene(() => { MainCamera(); box = Mailbox<MailBox>(2, 0, Present("Ball")); });
		Animator anim = box.GetComponent<Animator>();
		// The letter arrives between 2.9 s and 3.1 s: LetterIn is still down at 2.9 s and up after
		// 0.2 s more.
		Host.Run(2.9f);
		Assert.False(anim.GetBool("LetterIn"));
		Host.Run(0.2f);
		Assert.True(anim.GetBool("LetterIn"));
		// One tap on the raised box uses a package (2 becomes 1), lowers the flag and pops a gift,
		// all visible after one step.
		Tap(box.gameObject);
		Host.Step();
		Assert.Equal(1, box.counterPackage);
		Assert.False(anim.GetBool("LetterIn"));
		GameObject gift = GameObject.Find("Gift");
		Assert.Equal(new Vector3(0, 1, 0), gift.transform.position);
		// Launch speed is 600 × Deg2Rad ≈ 10.472, checked to three decimals; with y above 9 the
		// throw points mostly upward, and the gift also spins.
		Assert.Equal(600 * Mathf.Deg2Rad, gift.rigidbody2D.velocity.magnitude, 3);
		Assert.True(gift.rigidbody2D.velocity.y > 9 && gift.rigidbody2D.angularVelocity != 0);
		// Tapping the gift reparents its present under the block, sets the present's ObjectAttach
		// to that block and turns the paper to "Open".
		Tap(gift);
		Host.Step();
		NightByBlocks block = GameObject.FindObjectOfType<NightByBlocks>();
		GameObject ball = GameObject.Find("Ball");
		Assert.Same(block.transform, ball.transform.parent);
		Assert.Same(block, ball.GetComponent<ObjectAttach>().currentBlock);
		Assert.Equal("Open", Paper(gift));
		// The gift stops taking touches at once; Assert.False on a destroyed Unity object passes,
		// so within 0.2 s the gift is gone.
		Assert.False(gift.collider2D.enabled);
		Host.Run(0.2f);
		Assert.False(gift);
	}

	[Fact]
	public void MailBoxesGiveAFriendLetterFirstThenPresentsFromTheLastDownUntilPackagesRunOut()
	{
		MailBox box = null, mail = null;
		MailBoxR boxR = null;
		Host.Scene(() =>
		{
			MainCamera();
			box = Mailbox<MailBox>(2, 0, Present("Ball"), Present("Car"));
			(boxR = Mailbox<MailBoxR>(1, 5, Present("Kite"), Present("Top"))).n = 1;
			mail = Mailbox<MailBox>(1, 9, Present("Yoyo"));
		});
		Host.Step();
		// Set after the first step; within two frames the mailbox has produced one Letter, and the
		// direct ReceveLetter call below adds a second.
		mail.friendLetter = 1;
		Host.Frames(2);
		Assert.Equal(1, Count("Letter"));
		mail.ReceveLetter();
		Host.Step();
		Assert.Equal(2, Count("Letter"));
		for (int i = 0; i < 3; i++)
		{
			// 3.1 s is just past the arrival time found in the first test, so each of the three
			// rounds taps boxes whose letters are in.
			Host.Run(3.1f);
			foreach (Touchable t in new Touchable[] { box, boxR, mail }) Tap(t.gameObject);
			Host.Step();
		}
		// The three rounds add no Letter objects to the two already counted.
		Assert.Equal(2, Count("Letter"));
		Assert.Equal(0, mail.counterPackage);
		List<string> got = new List<string>();
		GameObject empty = null;
		// Collects one name per gift, its present or, when it holds nothing, its paper; the empty
		// gift is kept for the AutoDestroyOnTouch check.
		foreach (InstantiatorOfDistributor g in GameObject.FindObjectsOfType<InstantiatorOfDistributor>())
			if (g.name == "Gift") got.Add(g.ObjectsInside.Count > 0 ? g.ObjectsInside[0].name : Paper(empty = g.gameObject));
		// Five gifts from three boxes, with Car before Ball: box gives its last present first.
		Assert.Equal(new[] { "Car", "Top", "Yoyo", "Ball", "EmptyLetter" }, got);
		Assert.Equal(0, box.counterPackage);
		Assert.False(box.GetComponent<Animator>().GetBool("LetterIn"));
		Assert.False(empty.GetComponent<AutoDestroyOnTouch>().enabled);
		// MailBoxR signals through the LetterIn trigger rather than the bool, and fired it twice
		// over the rounds.
		Assert.Equal(2, boxR.GetComponent<Animator>().triggers.FindAll(t => t == "LetterIn").Count);
	}

	[Fact]
	public void ADistributorPopsOnceUntilUnlockedAndCountsItsLimitFromTheFirstTouch()
	{
		InstantiatorOfDistributor once = null, limited = null;
		Host.Scene(() =>
		{
			(once = Make<InstantiatorOfDistributor>("Tree")).OnlyOnce = true;
			once.ObjectsInside = new List<GameObject> { Prefab("Apple", typeof(Rigidbody2D)) };
			(limited = Make<InstantiatorOfDistributor>("Bush")).ObjectsInside = new List<GameObject> { Prefab("Berry", typeof(Rigidbody2D)) };
			// Bush may pop at most 2 objects, with a 1 s delay.
			Set(limited, "limitPop", 2, "delay", 1f);
		});
		Host.Step();
		Tap(once.gameObject);
		Tap(once.gameObject);
		// Three taps inside the delay leave 2 berries after 1.1 s; a fourth tap after the wait
		// still leaves 2, since the limit is not reset.
		for (int i = 0; i < 3; i++) Tap(limited.gameObject);
		Host.Run(1.1f);
		Assert.Equal(1, Count("Apple"));
		Assert.Equal(2, Count("Berry"));
		// UnLock reopens the tree for one more apple, taking the count from 1 to 2.
		once.UnLock();
		Tap(once.gameObject);
		Tap(limited.gameObject);
		Host.Run(1.1f);
		Assert.Equal(2, Count("Apple"));
		Assert.Equal(2, Count("Berry"));
	}

	[Fact]
	public void ReleaseVariantsActOnlyOnAReleaseWithoutAPan()
	{
		GameObject box = null, wrap = null, bow = null, light = null;
		EnableOnTouch lamp = null;
		Host.Scene(() =>
		{
			MainCamera();
			// The box, like the wrapped gift below, carries both a ReleaseGesture and a
			// PanGesture, so a release can be told apart from a pan.
			box = Make("Box", typeof(ReleaseGesture), typeof(PanGesture), typeof(InstantiatorOfDistributorRelease));
			box.GetComponent<InstantiatorOfDistributorRelease>().ObjectsInside = new List<GameObject> { Prefab("Sock", typeof(Rigidbody2D)) };
			(wrap = GiftPrefab(typeof(ReleaseGesture), typeof(PanGesture), typeof(ChangeSpriteAndDestroyOnReleaseWithoutMovement))).SetActive(true);
			(lamp = Make<EnableOnTouch>("Lamp")).target = light = Make("Light");
			light.SetActive(false);
			// With OnlyOnceActivation the lamp component is gone after its one use, as the final
			// checks show.
			Set(lamp, "OnlyOnceActivation", true);
			Set(wrap.GetComponent<ChangeSpriteAndDestroyOnReleaseWithoutMovement>(), "toEnable", lamp, "ObjectToEnable", bow = Make("Bow"));
		});
		Host.Step();
		Assert.False(bow.activeSelf || lamp.enabled);
		// A drag ended by a release counts as a pan: neither the box nor the gift reacts.
		Drag(box); TouchHost.Release();
		Drag(wrap); TouchHost.Release();
		Host.Step();
		Assert.Equal(0, Count("Sock"));
		Assert.Equal("Package", Paper(wrap));
		// Plain taps do act: a Sock pops, the paper opens, the lamp's target and the bow show, and
		// the lamp component is destroyed.
		Tap(box);
		Tap(wrap);
		Host.Step();
		Assert.Equal(1, Count("Sock"));
		Assert.Equal("Open", Paper(wrap));
		Assert.True(bow.activeSelf && light.activeSelf);
		Assert.False(lamp);
		Host.Run(0.2f);
		Assert.False(wrap);
	}

	[Fact]
	public void ThrownRubbishRepopsACopyOnItsSpotOrWhereItStarted()
	{
		Jetable can = null, cup = null;
		// The can has no Spot and starts at (1, 1, 1); the cup gets a Spot.
		Host.Scene(() => { (can = Make<Jetable>("Can")).transform.position = Vector3.one; (cup = Make<Jetable>("Cup")).Spot = Make("Spot"); });
		can.transform.position = cup.Spot.transform.position = new Vector3(-3, 1, 0);
		can.SendMessage("RepopOnSpot");
		cup.SendMessage("RepopOnSpot");
		// The can's copy appears where the can started, (1, 1, 1), not where it was moved; the
		// cup's copy appears on its Spot at (-3, 1, 0).
		Assert.Equal(Vector3.one, GameObject.Find("Can(Clone)").transform.position);
		Assert.Equal(new Vector3(-3, 1, 0), GameObject.Find("Cup(Clone)").transform.position);
	}

	[Fact]
	public void TappingOrnamentsCyclesThemAndOnlyAllAlikePopsAGiftAndLightsTheStar()
	{
		// Tapping an ornament steps its sprite through this order.
		Sprite[] balls = { Sp("Red"), Sp("Gold"), Sp("Blue") };
		GameObject[] d = new GameObject[3];
		GameObject star = null;
		Host.Scene(() =>
		{
			MainCamera();
			ChristmasTree tree = Make<ChristmasTree>("Tree");
			for (int i = 0; i < 3; i++) (d[i] = Make("Ball" + i, typeof(SpriteRenderer), typeof(ChristmasDecoration))).transform.parent = tree.transform;
			Set(tree, "ChristmasDecorations", balls, "Decorations", d, "GiftDistributor", Distributor(), "TreeStar", star = Make("Star"),
				"PresentList", new[] { Present("Doll") }, "GiftStd", GiftPrefab(), "GiftPaperList", new[] { Sp("PaperRed") }, "GiftPaperDestroyList", new[] { Sp("TornRed") });
		});
		Host.Step();
		Assert.False(star.activeSelf);
		// Index of ornament i's current sprite in balls, 0 to 2.
		Func<int, int> at = i => Array.IndexOf(balls, d[i].GetComponent<SpriteRenderer>().sprite);
		// Taps ornament i one step at a time until done holds, checking that each tap advances the
		// index by one and wraps: Blue (2) becomes Red (0).
		Action<int, Func<bool>> tapUntil = (i, done) => { while (!done()) { int was = at(i); Tap(d[i]); Host.Step(); Assert.Equal((was + 1) % 3, at(i)); } };
		// Ornament 2 is first made different from ornament 0, so matching ornament 1 next leaves
		// exactly two alike.
		tapUntil(2, () => at(2) != at(0));
		tapUntil(1, () => at(1) == at(0));
		// Two alike out of three lights nothing and pops no gift.
		Assert.False(star.activeSelf);
		Assert.Equal(0, Count("Gift"));
		// Matching the last one lights the star and pops one gift wrapped in PaperRed, tearing
		// into TornRed and holding the Doll.
		tapUntil(2, () => at(2) == at(0));
		Assert.True(star.activeSelf);
		GameObject gift = GameObject.Find("Gift");
		Assert.Equal("PaperRed", Paper(gift));
		Assert.Equal("TornRed", gift.GetComponent<ChangeSpriteAndDestroyOnTouch>().futureSprite.name);
		Assert.Equal("Doll", Inside(gift).name);
		// One tap on ornament 1 breaks the match and the star goes out without a step.
		Tap(d[1]);
		Assert.False(star.activeSelf);
	}

	/// <summary>
	/// Written by Totem and read by the test after it.
	/// </summary>
	GameObject totem, c1, c2, gift;
	CubeManager s1, s2;

	/// <summary>A sleeping totem with two slots (the second shown once the first is filled) and their cubes, inactive until given.</summary>
	void Totem()
	{
		Host.Scene(() =>
		{
			MainCamera();
			Make<AwakeTotems>("TotemBase").totem = totem = Prefab("TotemPole");
			// The cube starts inactive and its SendMessageOnEnable names TotemBase, so enabling a
			// cube is what reaches AwakeTotems.
			c1 = Prefab("Cube_Totem_A", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(PanGesture), typeof(IsDragDrop), typeof(SendMessageOnEnable));
			c1.GetComponent<SendMessageOnEnable>().objectName = "TotemBase";
			(c2 = (GameObject)UnityEngine.Object.Instantiate(c1)).name = "Cube_Totem_B";
			// Slots are children of TotemBase, one unit apart at y = 1 and y = 2, each with its
			// own cube.
			s1 = Make<CubeManager>("Slot1", typeof(BoxCollider2D), typeof(SpriteRenderer));
			s2 = Make<CubeManager>("Slot2", typeof(BoxCollider2D), typeof(SpriteRenderer));
			s1.transform.parent = s2.transform.parent = GameObject.Find("TotemBase").transform;
			s1.transform.position = Vector3.up;
			s2.transform.position = Vector3.up * 2;
			s1.cube = c1; s2.cube = c2;
			(s1.nextTemplate = s2.gameObject).SetActive(false);
			s2.prevTemplate = s1.gameObject;
			// Only the last slot carries the win effect and the gift.
			s2.winFX = Make("Win", typeof(ParticleSystem));
			gift = s2.gift = Prefab("TotemGift");
		});
		Host.Step();
	}

	[Fact]
	public void EnabledCubesWakeTheTotemAndSnapOnlyIntoTheirOwnSlotsUpToTheGift()
	{
		Totem();
		c1.SetActive(true);
		Assert.True(totem.activeSelf);
		c2.SetActive(true);
		Host.Step();
		// The slot's sprite stays hidden while no cube is held.
		Assert.False(s1.GetComponent<SpriteRenderer>().enabled);
		Drag(c1);
		// While c1 is held its stay shows s1's sprite; c2 in the same slot changes nothing, and s2
		// stays hidden.
		s1.SendMessage("OnTriggerStay2D", c1.collider2D);
		s1.SendMessage("OnTriggerStay2D", c2.collider2D);
		Host.Step();
		Assert.True(s1.GetComponent<SpriteRenderer>().enabled);
		Assert.False(s2.gameObject.activeSelf);
		// After the release, the stay snaps c1 onto s1, makes it kinematic, fires its WakeUp
		// trigger and shows s2.
		TouchHost.Release();
		s1.SendMessage("OnTriggerStay2D", c1.collider2D);
		Host.Step();
		Assert.Equal(s1.transform.position, c1.transform.position);
		Assert.True(c1.rigidbody2D.isKinematic);
		Assert.Contains("WakeUp", c1.GetComponent<Animator>().triggers);
		Assert.True(s2.gameObject.activeSelf);
		Host.Step();
		// c2 needs no drag to snap into s2; filling the last slot turns off c1's collider, plays
		// the win effect and shows the gift.
		s2.SendMessage("OnTriggerStay2D", c2.collider2D);
		Host.Step();
		Assert.Equal(s2.transform.position, c2.transform.position);
		Assert.False(c1.collider2D.enabled);
		Assert.True(s2.winFX.particleSystem.isPlaying && gift.activeSelf);
		// Leaving reverses it: c2 leaving s2 gives c1 its collider back, and c1 leaving s1 hides
		// s2 again, with no step needed.
		s2.SendMessage("OnTriggerExit2D", c2.collider2D);
		Host.Step();
		Assert.True(c1.collider2D.enabled);
		s1.SendMessage("OnTriggerExit2D", c1.collider2D);
		Assert.False(s2.gameObject.activeSelf);
	}

	[Fact]
	public void CubesAlreadyStackedInOrderPopAGift()
	{
		GameObject late = null;
		Host.Scene(() =>
		{
			// Three stacks at x = gap × 10 (9, 30 and 8), their cubes gap apart in y, each cube
			// with a 100 by 100 sprite rect.
			foreach (float gap in new[] { 0.9f, 3f, 0.8f })
			{
				GameObject[] c = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					(c[i] = Make("Cube" + i, typeof(BoxCollider2D))).transform.position = new Vector3(gap * 10, i * gap, 0);
					c[i].AddComponent<SpriteRenderer>().sprite = new Sprite { rect = new Rect(0, 0, 100, 100) };
				}
				CheckCubes check = Make<CheckCubes>("Check");
				for (int i = 0; i < 2; i++) Set(c[i].AddComponent<VerifyCubeOrder>(), "objectUpon", c[i + 1], "check", check.gameObject);
				// The checker wants 3 cubes and pops a Robot through a distributor at its stack's
				// x.
				Set(check, "nbOfCubes", 3, "GiftDistributor", Distributor(gap * 10), "GiftStd", GiftPrefab(), "PresentList", new[] { Present("Robot") }, "GiftPaperList", new[] { Sp("Red") });
				// The third stack's bottom cube is put in place during play.
				if (gap < 0.9f) Off(late = c[0]);
			}
		});
		Host.Frames(3);
		// After three frames only the 0.9 stack has popped, at x = 9; the stack spaced 3 apart
		// gives none.
		Assert.Equal(1, Count("Gift"));
		Assert.Equal(9f, GameObject.Find("Gift").transform.position.x);
		Assert.Equal("Robot", Inside(GameObject.Find("Gift")).name);
		// Bringing in the 0.8 stack's bottom cube pops the second gift within two frames.
		late.SetActive(true);
		Host.Frames(2);
		Assert.Equal(2, Count("Gift"));
	}

	[Fact]
	public void TappingACarWithADriverStartsAndStopsItUntilItBreaksDownAndIsRepairedByItsMiniGame()
	{
		CarManager car = null;
		CharacterInteraction seat = null;
		GameObject driver = null, smoke = null, cam = null, root = null;
		Host.Scene(() =>
		{
			cam = MainCamera();
			cam.AddComponent<AudioListener>();
			cam.AddComponent<CameraFade>().pTarget = Make("Fade", typeof(MeshRenderer));
			Make("UI");
			Make<Scroller2>("Scroller", typeof(PanGesture)).ScrollerCollider = Make("ScrollerCollider");
			GameObject body = Make("Truck", typeof(Rigidbody2D)), wheel = Make("Wheel", typeof(Rigidbody2D), typeof(WheelJoint2D));
			car = Make<CarManager>("Cabin", typeof(SpriteRenderer), typeof(Animator));
			seat = Make<CharacterInteraction>("Seat", typeof(BoxCollider2D));
			car.transform.parent = wheel.transform.parent = body.transform;
			(seat.positionOfEvent = seat.transform).parent = car.transform;
			// vehiculeID 3 is the value later found in pDatas; with numberOfStartBefore 2, the
			// trace below shows the smoke after the second start and stop.
			Set(car, "wheel", new[] { wheel.GetComponent<WheelJoint2D>() }, "aniamtionTarget", car.GetComponent<Animator>(), "pCharInt", seat, "vehiculeID", 3, "numberOfStartBefore", 2,
				"animationOn", "Drive", "animationOff", "Park", "characterAnimationOn", "Driving", "characterAnimationOff", "Seated", "breakObj", smoke = Prefab("Smoke"));
			driver = Make("Bear", typeof(Animator), typeof(Rigidbody2D), typeof(PressGesture), typeof(ReleaseGesture), typeof(ObjectAttach), typeof(OrderMe), typeof(CharacterAnimationManager));
			(driver.GetComponent<CharacterAnimationManager>().RefHat = Make("Hat", typeof(SpriteRenderer))).transform.parent = driver.transform;
			Make("Body", typeof(SpriteRenderer)).transform.parent = driver.transform;
		});
		// Loading "Car_Breackdown" runs this builder, so root shows whether the level was loaded.
		Application.RegisterLevel("Car_Breackdown", () => root = Make("BreakdownRoot"));
		Host.Step();
		WheelJoint2D w = car.wheel[0];
		Animator anim = car.GetComponent<Animator>(), bear = driver.GetComponent<Animator>();
		// With no one seated a tap leaves the motor off.
		Tap(car.gameObject);
		Assert.False(w.useMotor);
		seat.ActionWithCharacter(driver);
		Host.Step();
		// Start: motor on, wheel and truck body dynamic, the cabin playing Drive and the bear
		// Driving.
		Tap(car.gameObject);
		Assert.True(w.useMotor);
		Assert.False(w.rigidbody2D.isKinematic || Body(car).isKinematic);
		Assert.Equal("Drive", anim.state);
		Assert.Equal("Driving", bear.state);
		// Stop: motor off, both bodies kinematic, Park and Seated.
		Tap(car.gameObject);
		Assert.False(w.useMotor);
		Assert.True(w.rigidbody2D.isKinematic && Body(car).isKinematic);
		Assert.Equal("Park", anim.state);
		Assert.Equal("Seated", bear.state);
		Assert.False(smoke.activeSelf);
		// Second start and stop; after this stop the smoke shows.
		Tap(car.gameObject);
		Tap(car.gameObject);
		Assert.True(smoke.activeSelf);
		// Once smoking, a tap leaves the motor off, and by the next step the breakdown level is
		// loaded with [3] in pDatas.
		Tap(car.gameObject);
		Assert.False(w.useMotor);
		Host.Step();
		Assert.NotNull(root);
		Assert.Equal(new ArrayList { 3 }, MiniGameData.Instance.pDatas);
		// Ends the mini-game by hand; afterwards the smoke is gone.
		MiniGameData.Instance.ChallengeLoadingComplete(cam, cam, root);
		MiniGameData.Instance.TransitionEndChallenge();
		Assert.False(smoke.activeSelf);
		// The count starts over after the repair: one start and stop leave no smoke, a second pair
		// brings it back.
		Tap(car.gameObject);
		Tap(car.gameObject);
		Assert.False(smoke.activeSelf);
		Tap(car.gameObject);
		Tap(car.gameObject);
		Assert.True(smoke.activeSelf);
	}
	/// <summary>
	/// The car's body is its parent's Rigidbody2D, the truck.
	/// </summary>
	static Rigidbody2D Body(Component c) { return c.transform.parent.rigidbody2D; }

	[Fact]
	public void CameraGoesToACharacterForASecondButKeepsFollowingAVehicle()
	{
		GameObject bear = null, truck = null;
		CameraGoToCharacter go = null;
		Host.Scene(() =>
		{
			go = MainCamera().AddComponent<CameraGoToCharacter>();
			Set(go, "CharactersTarget", new[] { Make("Fox"), bear = Make("Bear") });
			// z = -10 so the camera's whole position can be compared with the bear's.
			bear.transform.position = new Vector3(5, 0, -10);
			truck = Make("Truck");
		});
		// Target 1 is the bear; 1.1 s later the camera sits on it.
		go.SendMessage("DefineTarget", 1);
		Host.Run(1.1f);
		Assert.Equal(bear.transform.position, go.transform.position);
		// The bear is moved away so that any return to it would show.
		bear.transform.position = Vector3.zero;
		go.SendMessage("LockCameraOnVehicule", truck);
		Host.Run(3);
		truck.transform.position = new Vector3(-9, 2, -10);
		Host.Step();
		Assert.Equal(truck.transform.position, go.transform.position);
		// After StopFollowVehicule the camera stays at (-9, 2, -10) when the truck moves.
		go.SendMessage("StopFollowVehicule");
		truck.transform.position = Vector3.zero;
		Host.Step();
		Assert.Equal(new Vector3(-9, 2, -10), go.transform.position);
	}

	[Fact]
	public void TurningTheHelmMovesTheFlagBetweenItsEndsWhereTheHelmLocks()
	{
		RotateHelm helm = null;
		FlagMover flag = null;
		Host.Scene(() =>
		{
			helm = Make<RotateHelm>("Helm");
			flag = Make<FlagMover>("Flag", typeof(AudioSource));
			// The flag starts at the down end, the origin; the up end is (1, 4, 0).
			flag.startPos = flag.posDown = Make("Down").transform;
			(flag.posUp = Make("Up").transform).position = new Vector3(1, 4, 0);
			Set(flag, "helm", helm.gameObject, "nbTour", 1, "speedFactor", 10f, "movingSound", new AudioClip { name = "Rope" }, "stuckSound", new AudioClip { name = "Clack" });
		});
		// The host turns the helm as the touch rotation does, at 30 fps as on the device.
		Action<float> turn = deg => { helm.transform.Rotate(0, 0, deg); Host.Step(1 / 30f); };
		AudioSource src = flag.GetComponent<AudioSource>();
		// A first frame with no rotation before any real turn.
		turn(0);
		turn(-45);
		Assert.Equal("Clack", src.clip.name);
		turn(-45);
		// Two -45 turns leave the helm at 315, not 270: the second is taken back, and the flag
		// stays at the origin.
		Assert.Equal(315, helm.transform.eulerAngles.z, 3);
		Assert.Equal(Vector3.zero, flag.transform.position);
		// Turning the other way plays the rope sound and lifts the flag above 0.3 in one frame.
		turn(90);
		Assert.Equal("Rope", src.clip.name);
		Assert.True(src.isPlaying && flag.transform.position.y > 0.3f);
		// Forty more quarter turns bring the flag exactly to the up end, where the stuck sound
		// plays again.
		for (int i = 0; i < 40; i++) turn(90);
		Assert.True(flag.transform.position == new Vector3(1, 4, 0));
		Assert.Equal("Clack", src.clip.name);
		float at = helm.transform.eulerAngles.z;
		// A further turn upward is undone; turning back down leaves the end with the rope sound.
		turn(90);
		Assert.Equal(at, helm.transform.eulerAngles.z, 3);
		turn(-90);
		Assert.Equal("Rope", src.clip.name);
		Assert.True(flag.transform.position.y < 4);
	}
}
