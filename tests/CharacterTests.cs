/*
 * Tests build a block holding characters, items and furniture, fake the engine's trigger and
 * collision messages with SendMessage, and drive touches through TouchHost, checking animator
 * state and parameters, parenting and layers. Character, Item and Furniture put their objects
 * under the block field, so World must run first: it creates the camera and block, runs the test's
 * own setup inside the same Host.Scene and steps once. Touch stands for an item's Heart trigger
 * meeting a character's Back trigger, which is how every handover here starts.
 */
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
	NightByBlocks block;

	static GameObject Child(string name, GameObject parent, params System.Type[] t)
	{
		GameObject g = Make(name, t);
		g.transform.parent = parent.transform;
		// Each object with a renderer gets its own new material, set through sharedMaterial.
		if (g.renderer) g.renderer.sharedMaterial = new Material((Shader)null);
		return g;
	}

	/// <summary>A character: hat and carry points, body (child 1), back trigger.</summary>
	CharacterAnimationManager Character(string name)
	{
		// Collider and body for physics, PanGesture for drags, and the game's attach, order,
		// animation and personality components.
		GameObject c = Child(name, block.gameObject, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(PanGesture), typeof(ObjectAttach), typeof(OrderMe), typeof(CharacterAnimationManager), typeof(CharacterPersonnality));
		c.tag = "Player";
		// Starts on CharacterOutside; entering furniture is expected to move it to HouseInside.
		c.layer = LayerMask.NameToLayer("CharacterOutside");
		c.GetComponent<ObjectAttach>().currentBlock = block;
		CharacterAnimationManager m = c.GetComponent<CharacterAnimationManager>();
		// Child order is fixed as RefHat, Body, RefCarry, Back, FxWater, which keeps Body at child
		// 1.
		m.RefHat = Child("RefHat", c, typeof(SpriteRenderer));
		Child("Body", c, typeof(SpriteRenderer));
		m.RefCarry = Child("RefCarry", c);
		Child("Back", c, typeof(BoxCollider2D), typeof(TriggerBackFromPlayer)).collider2D.isTrigger = true;
		m.FxWater = Child("FxWater", c);
		return m;
	}

	/// <summary>A loose item with the child trigger that touches characters.</summary>
	GameObject Item(string name, string tag, System.Type attach = null, params System.Type[] more)
	{
		// attach defaults to ObjectAttach, a subtype such as InstrumentAttach replaces it, and
		// more adds components after it.
		GameObject g = Child(name, block.gameObject, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PanGesture), attach ?? typeof(ObjectAttach));
		foreach (System.Type t in more) g.AddComponent(t);
		g.tag = tag;
		g.GetComponent<ObjectAttach>().currentBlock = block;
		// Heart is the trigger whose collider Touch passes to a character.
		Child("Heart", g, typeof(BoxCollider2D)).collider2D.isTrigger = true;
		return g;
	}

	/// <summary>
	/// Sends the message straight to the Back child with the item's Heart collider, in place of the
	/// host's trigger call; m picks enter or stay.
	/// </summary>
	static void Touch(CharacterAnimationManager c, GameObject item, string m = "OnTriggerEnter2D") { c.transform.Find("Back").SendMessage(m, item.transform.Find("Heart").collider2D); }

	/// <summary>
	/// A press and release at the object's own screen spot, with no movement in between.
	/// </summary>
	static void Drag(GameObject g) { TouchHost.Press(g, Screen(g.transform.position)); TouchHost.Release(); }

	void World(System.Action more)
	{
		Host.Scene(() =>
		{
			MainCamera().AddComponent<AudioListener>();
			block = Make("Block", typeof(NightByBlocks)).GetComponent<NightByBlocks>();
			more();
		});
		// One step after the scene, so each test starts from a frame that has run.
		Host.Step();
	}

	[Fact]
	public void ItemsTouchingACharacterAreEatenByTasteWornOrCarried()
	{
		CharacterAnimationManager lapin = null;
		GameObject hat = null, rake = null, box = null, waiting = null;
		List<GameObject> food = new List<GameObject>();
		World(() =>
		{
			lapin = Character("Lapin");
			CharacterPersonnality p = lapin.GetComponent<CharacterPersonnality>();
			p.foodLike.Add(Food.Carrot);
			p.foodDislike.AddRange(new[] { Food.Leek, Food.Carrot });
			// Carrot is both liked and disliked, Leek only disliked and Apple neither; the items
			// come as Carrot, Leek, Apple, Leek, Carrot.
			foreach (string n in new[] { "Carrot", "Leek", "Apple", "Leek", "Carrot" }) food.Add(Item(n, "Food"));
			hat = Item("Crown", "Costume", null, typeof(SoundOnColliderEnter));
			hat.GetComponent<SoundOnColliderEnter>().sound = new AudioClip();
			rake = Item("Rake", "Tool");
			box = Item("Box", "Untagged");
			waiting = Make("Plate", typeof(FoodWaiting));
			// The plate starts at x = 20, out of range, and moving it to x = 3 and stepping must
			// set IsFoodInRange.
			waiting.transform.position = new Vector3(20, 0, 0);
		});
		Animator an = lapin.animator;
		Assert.False(an.GetBool("IsFoodInRange"));
		waiting.transform.position = new Vector3(3, 0, 0);
		Host.Step();
		Assert.True(an.GetBool("IsFoodInRange"));
		// Expected Food_appreciation per item: Carrot 1, so liking wins over disliking; Leek -1;
		// Apple 0. Every item starts eating except the fifth, which gives Indigestion.
		int[] taste = { 1, -1, 0, -1, 1 };
		for (int i = 0; i < 5; i++)
		{
			Touch(lapin, food[i]);
			Assert.Equal(taste[i], an.GetInteger("Food_appreciation"));
			Assert.Equal(i == 4 ? "Indigestion" : "Eat_Eating", an.state);
		}
		Host.Step();
		// After one step the first carrot has been destroyed, so it compares equal to null.
		Assert.True(food[0] == null);
		// A Costume is worn: it sets CostumeID, goes under RefHat, shows the hat renderer and
		// plays its sound.
		Touch(lapin, hat);
		Assert.Equal((int)Hat.Crown, an.GetInteger("CostumeID"));
		Assert.Same(lapin.RefHat.transform, hat.transform.parent);
		Assert.True(lapin.RefHat.GetComponent<SpriteRenderer>().enabled && hat.audio.isPlaying);
		Touch(lapin, rake);
		Assert.Equal("Tools Dispatcher", an.state);
		Assert.Equal((int)Tools.Rake, an.GetInteger("ToolID"));
		Assert.True(an.GetBool("HaveStuff"));
		// An untagged item is carried under RefCarry, and the rake held before goes back under the
		// block.
		Touch(lapin, box);
		Assert.Equal("Carry", an.state);
		Assert.Same(lapin.RefCarry.transform, box.transform.parent);
		Assert.Same(block.transform, rake.transform.parent);
	}

	[Fact]
	public void HeldItemIsHandedOnceLetGoOnTheCharacterAndNotWhenStoredOrCarried()
	{
		CharacterAnimationManager pango = null, lapin = null;
		GameObject box = null, cup = null;
		World(() => { pango = Character("Pango"); lapin = Character("Lapin"); box = Item("Box", "Untagged"); cup = Item("Cup", "Untagged"); });
		// While the box is held by a press, both enter and stay are ignored. Only a stay after
		// release hands it over, so the name goes from empty to Box.
		TouchHost.Press(box, Screen(box.transform.position));
		Touch(pango, box);
		Touch(pango, box, "OnTriggerStay2D");
		TouchHost.Release();
		Assert.Equal("", pango.GetEquipementName());
		Touch(pango, box, "OnTriggerStay2D");
		Assert.Equal("Box", pango.GetEquipementName());
		// Lapin then gets nothing: the box is already carried by Pango, and the cup has a Storage.
		cup.GetComponent<ObjectAttach>().Storage = Make("Shelf", typeof(Rangement)).GetComponent<Rangement>();
		Touch(lapin, box);
		Touch(lapin, cup);
		Assert.Equal("", lapin.GetEquipementName());
	}

	[Fact]
	public void TakenUmbrellaStaysInItsRoomAndSlowsTheFallThroughDragsUntilDropped()
	{
		CharacterAnimationManager pango = null;
		GameObject umbrella = null;
		LightDetector room = null;
		World(() =>
		{
			pango = Character("Pango");
			umbrella = Item("Umbrella", "Untagged");
			GameObject house = Child("House", block.gameObject);
			Child("Switch", house, typeof(BoxCollider2D), typeof(ChangeLight));
			room = Child("Room", house, typeof(BoxCollider2D), typeof(LightDetector)).GetComponent<LightDetector>();
		});
		// Tells the room that both Pango and the umbrella are inside it before the handover.
		room.SendMessage("OnTriggerStay2D", pango.collider2D);
		room.SendMessage("OnTriggerStay2D", umbrella.collider2D);
		Touch(pango, umbrella);
		Assert.Same(room, umbrella.GetComponent<ObjectAttach>().Room);
		Assert.Contains(umbrella, room.TemporyObjects);
		// Holding the umbrella cuts gravityScale from 1 to 0.2. Dragging Pango twice keeps it
		// there, and only dragging the umbrella away restores 1.
		Assert.Equal(0.2f, pango.rigidbody2D.gravityScale, 4);
		Drag(pango.gameObject);
		Drag(pango.gameObject);
		Assert.Equal(0.2f, pango.rigidbody2D.gravityScale, 4);
		Drag(umbrella);
		Assert.Equal(1f, pango.rigidbody2D.gravityScale, 4);
	}

	[Fact]
	public void FloorTypeIsSetAgainWhenTheCharacterComesBackOntoTheSameFloor()
	{
		CharacterAnimationManager pango = null;
		World(() =>
		{
			pango = Character("Pango");
			GameObject mud = Make("Mud", typeof(BoxCollider2D)), rock = Make("Rock", typeof(BoxCollider2D));
			mud.collider2D.isTrigger = true;
			// Mud is a trigger at x = 0 and rock a solid collider at x = 5, both on the Grass
			// layer below the character.
			mud.layer = rock.layer = LayerMask.NameToLayer("Grass");
			mud.transform.position = new Vector3(0, -2, 0);
			rock.transform.position = new Vector3(5, -2, 0);
		});
		// Going 0, 5, 0 checks that FloorType is Mud at 0 and -1 on the rock, and Mud again when
		// Pango comes back to the same floor.
		foreach (float x in new[] { 0f, 5f, 0f })
		{
			pango.transform.position = new Vector3(x, 0, 0);
			Host.Step();
			Assert.Equal(x == 0 ? (int)Floor.Mud : -1, pango.animator.GetInteger("FloorType"));
		}
	}

	CharacterInteraction Furniture(string name, string stuff)
	{
		GameObject f = Child(name, block.gameObject, typeof(BoxCollider2D), typeof(Animator), typeof(CharacterInteraction));
		f.layer = LayerMask.NameToLayer("HouseInside");
		CharacterInteraction ci = f.GetComponent<CharacterInteraction>();
		// The seat is a child of the block at (4, 0, 0), where a character in this furniture is
		// expected to be placed.
		ci.positionOfEvent = Child("Seat", block.gameObject).transform;
		ci.positionOfEvent.position = new Vector3(4, 0, 0);
		ci.animationName = "Bath";
		ci.stuffNeeded = stuff;
		return ci;
	}

	[Fact]
	public void CharacterEntersFurnitureFromAnAreaAndLeavesItWhenDragged()
	{
		CharacterAnimationManager cochon = null;
		CharacterInteraction bath = null;
		GameObject area = null, pigToy = null, otherToy = null, water = null, waterBlock = null;
		World(() =>
		{
			cochon = Character("Cochon");
			bath = Furniture("Bath", "");
			bath.AnimationOnObjectWhenPlayerEnter = "Used";
			bath.AnimationOnObjectWhenPlayerLeave = "Free";
			bath.ActionTarget = Make("Toys", typeof(EnableObjectWithCharacter));
			bath.ActionWhenPlayerEnter = "CharacterEnter";
			EnableObjectWithCharacter e = bath.ActionTarget.GetComponent<EnableObjectWithCharacter>();
			e.characterInteraction = bath;
			// The duck is meant to show only for Cochon, the boat for other characters.
			e.pObjCochon.Add(pigToy = Make("Duck"));
			e.pObjOther.Add(otherToy = Make("Boat"));
			area = Make("Area", typeof(BoxCollider2D), typeof(CharacterAnimationArea));
			area.GetComponent<CharacterAnimationArea>().characterInteraction = bath;
			water = Make("Pond", typeof(BoxCollider2D), typeof(PlayerSwim));
			Set(water.GetComponent<PlayerSwim>(), "waterBlock", waterBlock = Make("Sea"));
		});
		Assert.False(pigToy.activeSelf);
		// A stay from the area and a step must put Cochon in the bath: parented to it, at the
		// seat's x = 4, on HouseInside, with the bath's collider off.
		area.SendMessage("OnTriggerStay2D", cochon.collider2D);
		Host.Step();
		Assert.Same(bath.transform, cochon.transform.parent);
		Assert.Equal(4, cochon.transform.position.x);
		Assert.Equal("Bath", cochon.animator.state);
		Assert.Equal("Used", bath.GetComponent<Animator>().state);
		Assert.Equal("HouseInside", LayerMask.LayerToName(cochon.gameObject.layer));
		Assert.True(pigToy.activeSelf && !otherToy.activeSelf && !bath.collider2D.enabled);
		// Dragging Cochon out must return it to the block, set the bath to Free and turn its
		// collider back on.
		Drag(cochon.gameObject);
		Assert.Same(block.transform, cochon.transform.parent);
		Assert.Equal("Free", bath.GetComponent<Animator>().state);
		Assert.True(bath.collider2D.enabled);
		// A collision with the pond makes Cochon swim and changes the Sea object's tag to
		// Untagged.
		water.SendMessage("OnCollisionEnter2D", new Collision2D { collider = cochon.collider2D });
		Assert.Equal("Swimming_Alt", cochon.animator.state);
		Assert.Equal("Untagged", waterBlock.tag);
	}

	[Fact]
	public void CharacterInFurnitureTakesOnlyWhatTheFurnitureNeeds()
	{
		CharacterAnimationManager pango = null, lapin = null;
		CharacterInteraction bath = null, bed = null;
		GameObject soap = null, banana = null, pear = null;
		World(() =>
		{
			pango = Character("Pango");
			lapin = Character("Lapin");
			bath = Furniture("Bath", "Soap");
			bed = Furniture("Bed", "Food");
			// The bed matches by tag, so any Food item fits. The bath needs an item named Soap and
			// plays its special animation, Scrub, with it.
			bed.stuffNeededIsTag = true;
			bath.isSpecialEventWithCharacterStuff = true;
			bath.specialAnimationName = "Scrub";
			soap = Item("Soap", "Untagged");
			banana = Item("Banana", "Food");
			pear = Item("Pear", "Food");
		});
		// Puts each character into its furniture directly, without an area.
		bath.ActionWithCharacter(pango.gameObject);
		bed.ActionWithCharacter(lapin.gameObject);
		Touch(pango, banana);
		// The banana does not fit the bath, so it stays under the block and is not consumed.
		Assert.True(banana != null && banana.transform.parent == block.transform);
		Touch(pango, soap);
		Assert.Equal("Soap", pango.GetEquipementName());
		Assert.Equal("Scrub", pango.animator.state);
		// The bath keeps its collider enabled after Soap, while the bed turns its collider off
		// after the pear.
		Assert.True(bath.collider2D.enabled);
		Touch(lapin, pear);
		Assert.Equal("Eat_Static_Eating", lapin.animator.state);
		Assert.False(bed.collider2D.enabled);
	}

	[Fact]
	public void InstrumentLoopsInTimeWhileHeldAndThePhonographMakesTheAreaDance()
	{
		CharacterAnimationManager lapin = null, pango = null;
		GameObject guitar = null, drum = null, phono = null, area = null;
		AudioSource shared = null;
		AudioClip good = new AudioClip(), bad = new AudioClip();
		World(() =>
		{
			AudioSourceManager mgr = Make("Audio", typeof(AudioSource), typeof(AudioSourceManager)).GetComponent<AudioSourceManager>();
			mgr.Target = mgr.gameObject;
			mgr.instrumentRef = shared = mgr.audio;
			// The shared source loops a clip that held instruments are expected to follow in time.
			shared.clip = new AudioClip(); shared.loop = true;
			lapin = Character("Lapin");
			pango = Character("Pango");
			// Pango cannot play the drum, so touching it must set the drum's bad clip.
			pango.GetComponent<CharacterPersonnality>().cantPlayedInstrument = MusicalInstrument.Drum;
			guitar = Item("Guitar", "Instrument", typeof(InstrumentAttach), typeof(AudioSource), typeof(AudioBank), typeof(Animator));
			drum = Item("Drum", "Instrument", typeof(InstrumentAttach), typeof(AudioSource), typeof(AudioBank));
			foreach (GameObject g in new[] { guitar, drum }) { InstrumentAttach ia = g.GetComponent<InstrumentAttach>(); ia.soundGood = good; ia.soundBad = bad; ia.playUseOnPlayer = true; }
			area = Make("Dance", typeof(BoxCollider2D), typeof(CharacterAnimationArea));
			area.SetActive(false);
			phono = Make("Phono", typeof(BoxCollider2D), typeof(AudioSource), typeof(PhonographeMusics));
			phono.GetComponent<PhonographeMusics>().musics = new[] { new AudioClip { name = "Phonographe_Polka" }, new AudioClip { name = "Phonographe_Swing" } };
			phono.GetComponent<PhonographeMusics>().pArea = area.GetComponent<CharacterAnimationArea>();
		});
		// 1.5 seconds run first so the shared source has advanced before the guitar starts; the
		// guitar must then match its time, expected at 0.52.
		Host.Run(1.5f);
		Touch(lapin, guitar);
		Touch(pango, drum);
		Assert.Same(bad, drum.audio.clip);
		// Pressing Pango mutes the drum it plays, and releasing unmutes it.
		TouchHost.Press(pango.gameObject, Screen(pango.transform.position));
		Assert.True(drum.audio.mute);
		TouchHost.Release();
		Assert.False(drum.audio.mute);
		Assert.True(guitar.audio.isPlaying && guitar.audio.loop && guitar.audio.clip == good);
		Assert.Equal(0.52f, shared.time, 3);
		Assert.Equal(shared.time, guitar.audio.time, 3);
		Assert.Equal("Using", guitar.GetComponent<Animator>().state);
		// Dragging the guitar away stops its sound.
		Drag(guitar);
		Assert.False(guitar.audio.isPlaying);
		// The first tap switches the phonograph to its second music, Swing.
		Tap(phono);
		Assert.Equal("Phonographe_Swing", phono.audio.clip.name);
		// The first stay from the dance area clears Pango's drum, and the second starts
		// Dance_Swing.
		area.SendMessage("OnTriggerStay2D", pango.collider2D);
		Assert.Equal("", pango.GetEquipementName());
		area.SendMessage("OnTriggerStay2D", pango.collider2D);
		Assert.Equal("Dance_Swing", pango.animator.state);
		// A second tap stops the music; two frames later the area is off and Pango is back in
		// Static Dispatcher.
		Tap(phono);
		area.SendMessage("OnTriggerStay2D", pango.collider2D);
		Host.Frames(2);
		Assert.False(phono.audio.isPlaying || area.activeSelf);
		Assert.Equal("Static Dispatcher", pango.animator.state);
	}

	[Fact]
	public void CallingACharacterDropsItAtTheCameraAndMissingOnesAreGreyed()
	{
		CharacterAnimationManager pango = null;
		GameObject btnPango = null, btnLapin = null;
		UIGame ui = null;
		AudioClip on = new AudioClip(), off = new AudioClip();
		World(() =>
		{
			// The camera sits at x = 7, y = 3, which sets where a called character appears.
			Camera.main.transform.position = new Vector3(7, 3, -10);
			pango = Character("Pango");
			btnPango = Make("BtnPango", typeof(UnityEngine.UI.Button), typeof(AudioSource));
			btnLapin = Make("BtnLapin", typeof(UnityEngine.UI.Button), typeof(AudioSource));
			ui = Make("UI", typeof(UIGame)).GetComponent<UIGame>();
			ui.ButtonsCharacter = new[] { btnPango, btnLapin };
			ui.ButtonCharacterON = on;
			ui.ButtonCharacterOFF = off;
			Make("Debug", typeof(WhistleHelper));
		});
		Host.Run(1f);
		// After a second, only buttons of characters present stay usable: Lapin's is greyed with
		// the OFF clip, and Pango's keeps the ON clip.
		Assert.False(btnLapin.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.True(btnLapin.audio.clip == off && btnPango.audio.clip == on);
		pango.gameObject.SetActive(false);
		// Calling an inactive Pango turns it on at (7, 6), that is camera x and camera y plus 3,
		// in Drag, with its collider off until the next second has run.
		ui.OnPango();
		Assert.True(pango.gameObject.activeSelf);
		Assert.Equal(new Vector2(7, 6), (Vector2)pango.transform.position);
		Assert.Equal("Drag", pango.animator.state);
		Assert.False(pango.collider2D.enabled);
		Host.Run(1f);
		Assert.True(pango.collider2D.enabled);
		pango.transform.position = Vector3.zero;
		// Clicking the GUI button named Whistle must bring Pango back to the same spot in the
		// ENTER state.
		GUI.Click("Whistle");
		Host.Step();
		Assert.Equal(new Vector2(7, 6), (Vector2)pango.transform.position);
		Assert.Equal("ENTER", pango.animator.state);
	}
}
