/*
 * Tests draggable world objects: items kept in NightByBlocks blocks, the drag helper components,
 * the mouse ball drag, storage by Rangement, ClipObject and SetObj, and the basketball hoop score.
 * Each test builds a scene with a main camera, then presses, moves and releases touches or the
 * mouse and sends trigger messages by hand in place of physics. It then checks transforms, sorting
 * layers, materials, and rigidbody and collider flags. Item links an object to its block both
 * ways, which the block adoption test checks when the link moves.
 */
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class ObjectTests : GameTest
{
	/// <summary>
	/// Unity's Vector3 == allows a tiny tolerance, and the message shows both values when it fails.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) { Assert.True(want == got, "want " + want + ", got " + got); }

	static NightByBlocks Block(string name)
	{
		return Make(name, typeof(BoxCollider2D), typeof(NightByBlocks)).GetComponent<NightByBlocks>();
	}

	/// <summary>A loose draggable item on the ObjectOutside layer, in a block.</summary>
	static ObjectAttach Item(string name, NightByBlocks block, params System.Type[] more)
	{
		// Every item can be dragged by PanGesture and carries ObjectAttach and OrderMe. The more
		// types are appended after these.
		List<System.Type> types = new List<System.Type> { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PanGesture), typeof(ObjectAttach), typeof(OrderMe) };
		types.AddRange(more);
		GameObject g = Make(name, types.ToArray());
		g.layer = LayerMask.NameToLayer("ObjectOutside");
		// Each item gets its own material, so colour changes can be read on sharedMaterial without
		// touching other items.
		g.renderer.sharedMaterial = new Material((Shader)null);
		// Parent, currentBlock and the block's TmpOutsideObjects are all set, so the item starts
		// out fully a member of block.
		g.transform.parent = block.transform;
		ObjectAttach a = g.GetComponent<ObjectAttach>();
		a.currentBlock = block;
		block.TmpOutsideObjects.Add(g);
		return a;
	}

	[Fact]
	public void DraggedItemFollowsTheTouchOnTheDragLayerAndIsAdoptedByTheBlockItLandsIn()
	{
		ObjectAttach cup = null;
		NightByBlocks home = null, next = null;
		Host.Scene(() =>
		{
			MainCamera();
			home = Block("Home");
			next = Block("Next");
			cup = Item("Cup", home);
		});
		// Night is set before the first frame, so a released item takes the night
		// objectWithoutLight colour.
		GSeason.Instance.IsNight = true;
		Host.Step();
		SpriteRenderer r = cup.GetComponent<SpriteRenderer>();
		Assert.Equal("ObjectOutside", r.sortingLayerName);
		TouchHost.Press(cup.gameObject, Screen(cup.transform.position));
		// While held, the item is scaled to 1.25, drawn on the DragnDrop layer and shown white.
		Assert.Equal(Vector3.one * 1.25f, cup.transform.localScale);
		Assert.Equal("DragnDrop", r.sortingLayerName);
		Assert.Equal(Color.white, r.sharedMaterial.color);
		TouchHost.Move(Screen(new Vector3(2, 1, 0)));
		Host.Step();
		Near(new Vector2(2, 1), (Vector2)cup.transform.position);
		// The entry into the other block comes while the item is still held, before the release
		// that should hand it over.
		next.SendMessage("OnTriggerEnter2D", cup.collider2D);
		TouchHost.Release();
		// A few frames let the release handling finish before the asserts.
		Host.Frames(3);
		Assert.Equal(Vector3.one, cup.transform.localScale);
		Assert.Equal("ObjectOutside", r.sortingLayerName);
		Assert.Equal(GSeason.Instance.objectWithoutLight, r.sharedMaterial.color);
		// The adopting block now owns the item and the old block no longer lists it.
		Assert.Same(next, cup.currentBlock);
		Assert.Same(next.transform, cup.transform.parent);
		Assert.DoesNotContain(cup.gameObject, home.TmpOutsideObjects);
	}

	[Fact]
	public void DragHelpersLiftReorderAndLoosenTheItemOnlyWhileHeld()
	{
		GameObject toy = null, part = null, box = null, pointer = null, shelf = null, room = null;
		Host.Scene(() =>
		{
			MainCamera();
			room = Make("Room");
			shelf = Make("Shelf");
			shelf.transform.parent = room.transform;
			toy = Make("Toy", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PanGesture), typeof(IsDragDrop), typeof(DisableColliderTrigger), typeof(SetSpecificLayerOrder), typeof(DragAndDropOnFrontLayer), typeof(KinematicGesture), typeof(DragUpdateBlock), typeof(CheckDistanceLate));
			toy.transform.parent = shelf.transform;
			toy.renderer.sortingLayerName = "Objects";
			toy.renderer.sortingOrder = 3;
			toy.GetComponent<SetSpecificLayerOrder>().orderToBe = 50;
			toy.GetComponent<CheckDistanceLate>().center = room;
			toy.GetComponent<CheckDistanceLate>().distance = 3;
			part = Make("Part", typeof(SpriteRenderer), typeof(SetLayerOrder));
			part.transform.parent = toy.transform;
			part.renderer.sortingOrder = 7;
			box = Make("Box", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ObjectTouch), typeof(ChangeColliderSizeOnDrag));
			box.renderer.sortingLayerName = "Objects";
			pointer = Make("Pointer", typeof(FollowTouch));
			pointer.GetComponent<FollowTouch>().ObjectOnCursor = pointer;
		});
		Host.Step();
		TouchHost.Press(toy, Screen(toy.transform.position));
		TouchHost.Move(Screen(new Vector3(1, 0, 0)));
		// On press the toy is lifted from shelf to shelf's parent, room, and made kinematic.
		Assert.Same(room.transform, toy.transform.parent);
		Assert.True(toy.rigidbody2D.isKinematic);
		Host.Frames(2);
		Assert.Equal("UI", toy.renderer.sortingLayerName);
		Assert.Equal(50, toy.renderer.sortingOrder);
		// The child's sorting order rises from 7 to 9 while held.
		Assert.Equal(9, part.renderer.sortingOrder);
		Assert.True(toy.collider2D.isTrigger);
		// Room is at the origin and the allowed distance is 3, so a move to x = 5 leaves the toy
		// at x = 1.
		TouchHost.Move(Screen(new Vector3(5, 0, 0)));
		Host.Step();
		Near(new Vector3(1, 0, 0), toy.transform.position);
		TouchHost.Release();
		Host.Step();
		// Release restores the original layer and orders and clears the trigger and kinematic
		// flags.
		Assert.Equal("Objects", toy.renderer.sortingLayerName);
		Assert.Equal(3, toy.renderer.sortingOrder);
		Assert.Equal(7, part.renderer.sortingOrder);
		Assert.False(toy.collider2D.isTrigger || toy.rigidbody2D.isKinematic);
		TouchHost.Press(box, Screen(box.transform.position));
		Assert.Equal("FirstPlan", box.renderer.sortingLayerName);
		// While held, the box's collider grows from the default 1 × 1 to 4 × 4.
		Assert.Equal(new Vector2(4, 4), box.GetComponent<BoxCollider2D>().size);
		Assert.True(box.rigidbody2D.isKinematic && box.collider2D.isTrigger);
		TouchHost.Release();
		Assert.Equal("Objects", box.renderer.sortingLayerName);
		Assert.Equal(Vector2.one, box.GetComponent<BoxCollider2D>().size);
		Assert.False(box.rigidbody2D.isKinematic || box.collider2D.isTrigger);
		Input.SetMouseButton(0, true, Screen(new Vector3(-2, 2, 0)));
		Host.Step();
		Near(new Vector3(-2, 2, 0), pointer.transform.position);
	}

	[Fact]
	public void BallDragKeepsTheOffsetOfWhereItWasGrabbed()
	{
		GameObject ball = null;
		Host.Scene(() => { MainCamera(); ball = Make("Ball", typeof(CircleCollider2D), typeof(Drag_Ball)); });
		ball.transform.position = new Vector3(1, 1, 0);
		// The ball at (1, 1) is grabbed at (1.5, 1.2), an offset of (0.5, 0.2). The mouse then
		// moves to (3.5, 2.2), so the ball should land at (3, 2).
		Input.SetMouseButton(0, true, Screen(new Vector3(1.5f, 1.2f, 0)));
		ball.SendMessage("OnMouseDown");
		Input.mousePosition = Screen(new Vector3(3.5f, 2.2f, 0));
		ball.SendMessage("OnMouseDrag");
		Near(new Vector3(3, 2, 0), ball.transform.position);
	}

	[Fact]
	public void ItemReleasedOnStorageIsHeldUntilTheNextPress()
	{
		ObjectAttach cup = null;
		Rangement shelf = null;
		Host.Scene(() =>
		{
			MainCamera();
			cup = Item("Cup", Block("Home"), typeof(Rangeable));
			Set(cup.GetComponent<Rangeable>(), "ratio", 0.5f);
			shelf = Make("Shelf", typeof(BoxCollider2D), typeof(Rangement)).GetComponent<Rangement>();
			shelf.transform.position = new Vector3(3, 2, 0);
		});
		Host.Step();
		TouchHost.Press(cup.gameObject, Screen(cup.transform.position));
		TouchHost.Move(Screen(new Vector3(2.8f, 1.8f, 0)));
		// A stay while the item is still held stores nothing.
		shelf.SendMessage("OnTriggerStay2D", cup.collider2D);
		Assert.Null(shelf.GetObject(0));
		TouchHost.Release();
		shelf.SendMessage("OnTriggerStay2D", cup.collider2D);
		Assert.Same(shelf, cup.Storage);
		Assert.Same(cup.gameObject, shelf.GetObject(0));
		Assert.True(cup.rigidbody2D.isKinematic);
		// A stored item moves to the shelf's x and y, keeps its own z and takes the ratio 0.5 as
		// its scale.
		Near(new Vector3(3, 2, cup.transform.position.z), cup.transform.position);
		Assert.Equal(Vector3.one * 0.5f, cup.transform.localScale);
		TouchHost.Press(cup.gameObject, Screen(cup.transform.position));
		// A new press takes the item out of storage and hands it back to physics.
		Assert.Null(cup.Storage);
		Assert.Null(shelf.GetObject(0));
		Assert.False(cup.rigidbody2D.isKinematic);
	}

	[Fact]
	public void StorageSlotsHookAndSlotHoldOnlyWhatTheyAccept()
	{
		ObjectAttach cup = null, pot = null, pan = null;
		Rangement shelf = null, box = null;
		GameObject hook = null, hat = null, cap = null;
		SetObj slot = null;
		Host.Scene(() =>
		{
			MainCamera();
			NightByBlocks home = Block("Home");
			cup = Item("Cup", home); pot = Item("Pot", home); pan = Item("Pan", home);
			shelf = Make("Shelf", typeof(Rangement)).GetComponent<Rangement>();
			// The shelf takes two items and dontMove leaves stored items where they are.
			shelf.numberOfObjects = 2;
			shelf.dontMove = true;
			box = Make("Box", typeof(Rangement)).GetComponent<Rangement>();
			hook = Make("Hook", typeof(BoxCollider2D), typeof(ClipObject));
			hook.transform.position = new Vector3(-3, 2, 0);
			hook.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
			hat = Make("Hat", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PanGesture), typeof(IsDragDrop));
			hat.tag = "Rangeable";
			cap = Make("Cap", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(IsDragDrop));
			slot = Make("Slot", typeof(BoxCollider2D), typeof(SetObj)).GetComponent<SetObj>();
			slot.possible = new[] { Make("Hat") };
			slot.transform.position = new Vector3(0, -3, 0);
		});
		Host.Step();
		// Cup and pot fill both places, and pan, the third, is refused.
		foreach (ObjectAttach o in new[] { cup, pot, pan }) shelf.SendMessage("OnTriggerStay2D", o.collider2D);
		Assert.Same(pot.gameObject, shelf.GetObject(1));
		Assert.Null(pan.Storage);
		Assert.Equal(Vector2.zero, (Vector2)cup.transform.position);
		// An item already stored on shelf cannot be put into box.
		Assert.False(box.TriggerBack(cup.gameObject, true));
		hook.SendMessage("OnTriggerEnter2D", hat.collider2D);
		// The hook at (-3, 2), 2 high, hangs the hat at y = 1.5 and makes it kinematic.
		Near(new Vector3(-3, 1.5f, 0), hat.transform.position);
		Assert.True(hat.rigidbody2D.isKinematic);
		hook.SendMessage("OnTriggerExit2D", hat.collider2D);
		// Cap is not among possible and is ignored. Hat is accepted because its name matches the
		// possible object.
		slot.SendMessage("OnTriggerStay2D", cap.collider2D);
		slot.SendMessage("OnTriggerStay2D", hat.collider2D);
		Assert.Equal("Hat", slot.GetObjName());
		Near(slot.transform.position, hat.transform.position);
		Assert.False(slot.collider2D.enabled);
		TouchHost.Press(hat, Screen(hat.transform.position));
		TouchHost.Move(Screen(Vector3.zero));
		Host.Step();
		// Dragging the hat away re-enables the slot's collider, and the exit then clears the slot
		// and frees the hat.
		Assert.True(slot.collider2D.enabled);
		slot.SendMessage("OnTriggerExit2D", hat.collider2D);
		Assert.Null(slot.GetObjName());
		Assert.False(hat.rigidbody2D.isKinematic);
	}

	/// <summary>A hoop with its board, net, sound and the ten digit sprites d0..d9.</summary>
	static BasketBall Hoop()
	{
		BasketBall b = Make("Hoop", typeof(BoxCollider2D), typeof(AudioSource), typeof(BasketBall)).GetComponent<BasketBall>();
		// The board and net animators, the digit renderers and the two delays are assigned by
		// field name.
		Set(b, "pTarget", Make("Board", typeof(Animator)), "pBasket", Make("Net", typeof(Animator)), "Unite", Make("U", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(),
			"Decade", Make("D", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(), "audioSource", b.audio, "delay_GoUp", 4f, "delayIncraseScore", 0.5f);
		b.numbers = new Sprite[10];
		// Sprites named d0 to d9, so Score can read a shown number from sprite names.
		for (int i = 0; i < 10; i++) b.numbers[i] = new Sprite { name = "d" + i };
		return b;
	}

	/// <summary>
	/// The tens digit followed by the units digit; for example, "d1d2" means 12.
	/// </summary>
	static string Score(BasketBall b) { return GameObject.Find("D").GetComponent<SpriteRenderer>().sprite.name + GameObject.Find("U").GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void ThrownBallTakesTheDragVelocityAndScoresInTheHoop()
	{
		ObjectAttach ball = null;
		BasketBall hoop = null;
		Host.Scene(() => { MainCamera(); ball = Item("Ball_Basket", Block("Court"), typeof(ApplyVelocityOnDrag)); hoop = Hoop(); });
		// The run first lets 3.5 s pass before any ball is thrown.
		Host.Run(3.5f);
		TouchHost.Press(ball.gameObject, Screen(ball.transform.position));
		// Each step moves 0.1 right and 0.2 up, so the release velocity points with y = 2x.
		for (int i = 1; i <= 5; i++) { TouchHost.Move(Screen(new Vector3(i * 0.1f, i * 0.2f, 0))); Host.Step(); }
		TouchHost.Release();
		Vector2 v = ball.rigidbody2D.velocity;
		Assert.True(v.x > 0 && Mathf.Abs(v.y - 2 * v.x) < 1e-3f, "velocity " + v);
		// A hard flick left and down is capped at 10 too.
		TouchHost.Press(ball.gameObject, Screen(ball.transform.position));
		for (int i = 1; i <= 5; i++) { TouchHost.Move(Screen(new Vector3(-i, -i, 0))); Host.Step(); }
		TouchHost.Release();
		// A flick of 1 per frame left and down gives (-10, -10), each axis capped at 10.
		Assert.Equal(new Vector2(-10, -10), ball.rigidbody2D.velocity);
		hoop.SendMessage("OnTriggerEnter2D", ball.collider2D);
		Animator board = GameObject.Find("Board").GetComponent<Animator>();
		Assert.Equal("Basket_Score_In", board.state);
		Assert.Equal("Basket_Using", GameObject.Find("Net").GetComponent<Animator>().state);
		Assert.True(hoop.audio.isPlaying);
		Host.Run(3f);
		// Board states so far: in, point, then loop. After 3 s the score shows 1.
		Assert.Equal(new[] { "Basket_Score_In", "Basket_Score_Point", "Basket_Score_Loop" }, board.played);
		Assert.Equal("d0d1", Score(hoop));
		Host.Run(1.5f);
		// The extra 1.5 s passes the 4 s delay_GoUp, and the board goes out.
		Assert.Equal("Basket_Score_Out", board.state);
	}

	[Fact]
	public void HoopCountsOnlyFreeBallsOnceEveryThreeSecondsInTwoDigits()
	{
		ObjectAttach ball = null, held = null;
		BasketBall hoop = null;
		Host.Scene(() => { MainCamera(); NightByBlocks b = Block("Court"); ball = Item("Ball", b); held = Item("Toy", b); hoop = Hoop(); });
		Host.Run(3.5f);
		// Each round is 3.1 s, with a second entry 1 s after the first that is not counted, so the
		// twelve rounds score 12.
		for (int i = 0; i < 12; i++)
		{
			hoop.SendMessage("OnTriggerEnter2D", ball.collider2D);
			Host.Run(1f);
			hoop.SendMessage("OnTriggerEnter2D", ball.collider2D);
			Host.Run(2.1f);
		}
		TouchHost.Press(held.gameObject, Screen(held.transform.position));
		// A ball that is held while it enters is not counted, so the score stays at 12.
		hoop.SendMessage("OnTriggerEnter2D", held.collider2D);
		TouchHost.Release();
		Host.Run(1f);
		Assert.Equal("d1d2", Score(hoop));
	}
}
