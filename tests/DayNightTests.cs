/*
 * Builds small scenes through the GameTest host and checks how the shared GSeason singleton drives
 * day and night, seasons and room lights: sky colour, sprite tints, lamps, star animations, debug
 * GUI buttons and season switches. Most tests call World first, which builds a sun switch, a star,
 * a block holding a house and one room, then runs half a second before the test acts. Tests read
 * and write S directly, and setting IsNight or CurrentSeason is enough for the tints and objects
 * checked right after it to change. Expected colours come from S's own fields, apart from white,
 * so a change to the palette does not break the tests.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Day and night, seasons, room lights and their debug buttons.</summary>
public class DayNightTests : GameTest
{
	static GSeason S { get { return GSeason.Instance; } }

	/// <summary>
	/// Compares with Color's == operator instead of Assert.Equal, and puts both colours in the
	/// failure message so a wrong tint can be read straight from the output.
	/// </summary>
	static void Same(Color want, Color got) { Assert.True(want == got, "want " + want + ", got " + got); }

	/// <summary>
	/// Reads the tint from sharedMaterial; a test that expects an object to get its own material
	/// copy reads renderer.material instead.
	/// </summary>
	static Color Tint(GameObject g) { return g.renderer.sharedMaterial.color; }

	static GameObject Sprite(string name, Transform parent, string tag = "Untagged")
	{
		GameObject g = Make(name, typeof(SpriteRenderer));
		g.tag = tag;
		// Each sprite gets its own new material, so a colour written to one object's shared
		// material cannot show up on another test object.
		g.renderer.sharedMaterial = new Material((Shader)null);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// A loose object: a parentless sprite with a collider and an ObjectAttach, which is what
	/// blocks and rooms take in through their triggers and then record in ObjectAttach's
	/// currentBlock and Room.
	/// </summary>
	static GameObject Loose(string name)
	{
		GameObject g = Sprite(name, null);
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<ObjectAttach>();
		return g;
	}

	/// <summary>A room under parent: switch with a lamp, a wall, a detector.</summary>
	static ChangeLight Room(Transform parent, out GameObject wall, out LightDetector detector)
	{
		GameObject root = Make("Room");
		root.transform.parent = parent;
		wall = Sprite("Wall", root.transform);
		ChangeLight light = Make("Switch", typeof(BoxCollider2D), typeof(ChangeLight)).GetComponent<ChangeLight>();
		light.transform.parent = root.transform;
		// The lamp is an empty object; the tests read its active state as the lamp being on or
		// off.
		light.LampLight = Make("Lamp");
		// Only the wall is listed among the room's objects, so it is the sprite the switch is
		// expected to dim; the detector is a sibling under the same root.
		light.roomsObjects = new List<GameObject> { wall };
		detector = Make("Detector", typeof(BoxCollider2D), typeof(LightDetector)).GetComponent<LightDetector>();
		detector.transform.parent = root.transform;
		return light;
	}

	/// <summary>
	/// Filled by World and read by most tests; a test that doesn't call World must not use them.
	/// </summary>
	NightSwitch sun; Animator star; NightByBlocks block; GameObject house, wall; ChangeLight light; LightDetector room;

	/// <summary>Sun switch with a star, sky launcher, a block with a house and a room.</summary>
	void World()
	{
		// Everything is made inside Host.Scene so the components start on a complete scene; Set
		// assigns Stars and OutsideObjects by member name.
		Host.Scene(() =>
		{
			MainCamera();
			Make("Sky", typeof(CoroutineLauncher));
			star = Make("Star", typeof(Animator)).GetComponent<Animator>();
			sun = Make("Sun", typeof(BoxCollider2D), typeof(Animator), typeof(NightSwitch)).GetComponent<NightSwitch>();
			Set(sun, "Stars", new[] { star });
			block = Make("Block", typeof(NightByBlocks)).GetComponent<NightByBlocks>();
			house = Sprite("House", block.transform);
			Set(block, "OutsideObjects", new List<GameObject> { house });
			light = Room(block.transform, out wall, out room);
		});
		Host.Run(0.5f);
	}

	[Fact]
	public void TappingTheSunTurnsTheWorldToNight()
	{
		World();
		// One tap switches to night within the same frame for the outside tint, the lamp and the
		// star's entry state, while the sky colour and the star's loop state only arrive after a
		// further second.
		Tap(sun.gameObject);
		Assert.True(S.IsNight);
		Same(S.LightOutsideByNight, Tint(house));
		Assert.True(light.LampLight.activeSelf);
		Assert.Equal("Star_In", star.state);
		Host.Run(1f);
		Same(S.SkyboxNight, Camera.main.backgroundColor);
		Assert.Equal("Star_Loop", star.state);
	}

	[Fact]
	public void NightTintSkipsLighterObjectsAndShowsNightOnlyOnes()
	{
		GameObject sign = null, signText = null, moon = null, floor = null, kid = null, ball = null, roof = null;
		World();
		Host.Scene(() =>
		{
			// A LighterThanNight tag keeps the sign white at night, and its untagged child text is
			// expected to stay white as well.
			sign = Sprite("Sign", house.transform, "LighterThanNight");
			signText = Sprite("Text", sign.transform);
			// Tagged DiplayDuringNight (spelling as it stands), the moonlight is shown only while
			// it is night.
			moon = Sprite("Moonlight", block.transform, "DiplayDuringNight");
			floor = Sprite("Floor", house.transform);
			(roof = Sprite("Roof", house.transform)).renderer.sharedMaterial = new Material(Shader.Find("Tiles"));
			// The level gave the kid no material (so the default sprite one), and a tint that no other test caches in the blocks' static materials.
			kid = Make("Kid", typeof(SpriteRenderer));
			S.characterWithoutLight = new Color(0.61f, 0.62f, 0.83f);
			// On the CharacterOutside layer the kid is expected to take characterWithoutLight
			// rather than the outside night tint.
			kid.layer = LayerMask.NameToLayer("CharacterOutside");
			ball = Loose("Ball");
			Set(block, "OutsideObjects", new List<GameObject> { house, moon });
			// The block's temporary objects are tinted too: the kid by its layer, the loose ball
			// with objectWithoutLight.
			block.TmpOutsideObjects = new List<GameObject> { kid, ball };
		});
		S.IsNight = true;
		Same(Color.white, Tint(sign));
		Same(Color.white, Tint(signText));
		Assert.True(moon.activeSelf);
		// The floor is expected to end up with a material of its own, not the house's, while the
		// roof with the Tiles shader keeps its material and only changes colour.
		Same(S.LightOutsideByNight, floor.renderer.material.color);
		Assert.NotSame(house.renderer.sharedMaterial, floor.renderer.sharedMaterial);
		Same(S.LightOutsideByNight, Tint(roof));
		Assert.Equal("Tiles", roof.renderer.sharedMaterial.name);
		Same(S.characterWithoutLight, Tint(kid));
		Same(S.objectWithoutLight, Tint(ball));
		// Back to day: the night-only moon hides again and both block and temporary objects return
		// to white.
		S.IsNight = false;
		Assert.False(moon.activeSelf);
		Same(Color.white, Tint(house));
		Same(Color.white, Tint(ball));
	}

	[Fact]
	public void SkyFadesBetweenItsEndsAndTheSwitchIgnoresTapsDuringItsDelay()
	{
		World();
		// With a one-second delay the collider stays off after a tap; the sky reaches night at
		// about 0.52 s and the collider is back by about 1.02 s.
		sun.delay = 1;
		Tap(sun.gameObject);
		Assert.False(sun.collider2D.enabled);
		Host.Run(0.26f);
		Color mid = Camera.main.backgroundColor;
		Assert.True(mid != S.SkyboxDay && mid != S.SkyboxNight);
		// This second tap falls inside the delay, so it must leave it night.
		Tap(sun.gameObject);
		Assert.True(S.IsNight);
		Host.Run(0.26f);
		Same(S.SkyboxNight, Camera.main.backgroundColor);
		Host.Run(0.5f);
		Assert.True(sun.collider2D.enabled);
		Tap(sun.gameObject);
		Assert.False(S.IsNight);
		// Going to day plays the star's exit state and turns the room lamp off; the sky is back to
		// the day colour half a second later.
		Assert.Equal("Star_Out", star.state);
		Assert.False(light.LampLight.activeSelf);
		Host.Run(0.5f);
		Same(S.SkyboxDay, Camera.main.backgroundColor);
	}

	[Fact]
	public void ObjectSwitchesForwardOnlyAtTheirTimeAndWhenTheSunIsUnlocked()
	{
		World();
		NightSwitchOnObject byNight = null, byDay = null, both = null;
		Host.Scene(() =>
		{
			byNight = Make("Owl", typeof(NightSwitchOnObject)).GetComponent<NightSwitchOnObject>();
			byNight.switchOnlyByNight = true;
			byDay = Make("Rooster", typeof(NightSwitchOnObject)).GetComponent<NightSwitchOnObject>();
			byDay.switchOnlyByDay = true;
			both = Make("Clock", typeof(NightSwitchOnObject)).GetComponent<NightSwitchOnObject>();
			both.switchOnlyByDay = both.switchOnlyByNight = true;
		});
		// By day the night-only owl does nothing, and the clock, which has both flags set, does
		// not switch either.
		Tap(byNight.gameObject);
		Tap(both.gameObject);
		Assert.False(S.IsNight);
		Tap(byDay.gameObject);
		Assert.True(S.IsNight);
		// Right after a switch the sun is locked, so even a tap that fits the time of day is
		// ignored; after two seconds the same tap goes through.
		Tap(byNight.gameObject);
		Assert.True(S.IsNight);
		Host.Run(2f);
		Tap(byNight.gameObject);
		Assert.False(S.IsNight);
	}

	[Fact]
	public void SwitchAndAutoEnableEnabledAtNightStartInTheNight()
	{
		World();
		GameObject lantern = null, flame = null;
		Host.Scene(() =>
		{
			flame = Make("Flame");
			flame.SetActive(false);
			lantern = Sprite("Lantern", null);
			AutoEnable a = lantern.AddComponent<AutoEnable>();
			a.TargetToEnable = flame;
			a.delay = 1;
			lantern.SetActive(false);
		});
		// The sun is off while night is set, so the checks below show what it does on its own once
		// it is enabled in a night that is already running.
		sun.gameObject.SetActive(false);
		S.IsNight = true;
		Host.Run(1f);
		// Blackening the sky first shows that the night colour checked later comes from the
		// re-enabled sun's own fade.
		Camera.main.backgroundColor = Color.black;
		sun.gameObject.SetActive(true);
		lantern.SetActive(true);
		Assert.Equal("Moon", sun.GetComponent<Animator>().state);
		Assert.True(sun.IsLock);
		// The lantern enabled at night gets the night tint at once, and its AutoEnable turns the
		// flame on after its one-second delay.
		Same(S.LightOutsideByNight, lantern.renderer.material.color);
		Host.Run(1.1f);
		Same(S.SkyboxNight, Camera.main.backgroundColor);
		Assert.Equal("Star_Loop", star.state);
		Assert.True(flame.activeSelf);
	}

	[Fact]
	public void DebugButtonsSwitchTimeAndSeason()
	{
		Host.Scene(() => Make("Debug", typeof(TimeSwitch), typeof(SeasonSwitcher)));
		// Each debug button is labelled with the current state; clicking it and stepping one frame
		// moves to the next time of day or season, Winter going round to Spring.
		GUI.Click("Current Day");
		Host.Step();
		Assert.True(S.IsNight);
		S.CurrentSeason = GSeason.ESeason.Winter;
		GUI.Click("Current Winter");
		Host.Step();
		Assert.Equal(GSeason.ESeason.Spring, S.CurrentSeason);
	}

	[Fact]
	public void ObjectLeavingABlockAtTheRingSeamIsSnappedToTheNearEdge()
	{
		NightByBlocks[] b = new NightByBlocks[3];
		GameObject ball = null;
		Host.Scene(() =>
		{
			BlockManager bm = Make("Blocks", typeof(BlockManager)).GetComponent<BlockManager>();
			for (int i = 0; i < 3; i++)
			{
				// Laid out 1, 2, 0 from left to right, 2 apart: block 0 follows the last block.
				GameObject g = Make("Block" + i, typeof(BlockSpawnerData), typeof(NightByBlocks));
				// i = 0, 1, 2 gives x = 24, 0, 12, so the blocks span 19..29, -5..5 and 7..17,
				// with a 2-unit gap between neighbours.
				float x = (i + 2) % 3 * 12;
				BlockSpawnerData s = g.GetComponent<BlockSpawnerData>();
				s.id = i;
				s.LeftRef = Make("Left");
				s.LeftRef.transform.position = new Vector3(x - 5, 0, 0);
				s.RightRef = Make("Right");
				s.RightRef.transform.position = new Vector3(x + 5, 0, 0);
				g.transform.position = new Vector3(x, 0, 0);
				bm.mInstances.Add(g);
				b[i] = g.GetComponent<NightByBlocks>();
			}
			ball = Loose("Ball");
		});
		b[2].SendMessage("OnTriggerEnter2D", ball.collider2D);
		// x = 18 lies in the gap between block 2's right edge at 17 and block 0's left edge at 19;
		// the ball is expected to be snapped to 19 and attached to block 0.
		ball.transform.position = new Vector3(18, 1, 0);
		b[2].SendMessage("OnTriggerExit2D", ball.collider2D);
		Assert.Equal(19f, ball.transform.position.x, 3);
		Assert.Same(b[0], ball.GetComponent<ObjectAttach>().currentBlock);
		ball.transform.position = new Vector3(18, 1, 0);
		// Leaving block 0 from the same point goes the other way: the ball is snapped to 17 and
		// block 2 takes it as a temporary outside object.
		b[0].SendMessage("OnTriggerExit2D", ball.collider2D);
		Assert.Equal(17f, ball.transform.position.x, 3);
		Assert.Contains(ball, b[2].TmpOutsideObjects);
	}

	/// <summary>
	/// One entry per season index; by the tests below, index 0 is Spring, 1 Summer and 3 Winter.
	/// </summary>
	static EffectBySeason[] Effects(System.Func<int, EffectBySeason> f)
	{
		EffectBySeason[] e = new EffectBySeason[4];
		for (int i = 0; i < 4; i++) e[i] = f(i);
		return e;
	}

	[Fact]
	public void SeasonButtonSwapsEachSeasonSwitch()
	{
		GameObject[] trees = new GameObject[4];
		GameObject pond = null;
		Sprite water = new Sprite();
		AudioClip splash = new AudioClip();
		Host.Scene(() =>
		{
			Make("Debug", typeof(SeasonSwitcher));
			Make("Tree", typeof(SeasonSwitch)).GetComponent<SeasonSwitch>().seasonEffect =
				Effects(i => new EffectBySeason { switchGameObject = trees[i] = Make("Tree" + i) });
			pond = Make("Pond", typeof(SpriteRenderer), typeof(AudioSource), typeof(SeasonSwitch));
			// Pond colours are (0, 0, i / 4), so Summer gives a blue of 0.25; the sprite and sound
			// change only at index 1.
			pond.GetComponent<SeasonSwitch>().seasonEffect = Effects(i => new EffectBySeason
				{ pNewGameObject = true, switchColor = true, pNewColor = new Color(0, 0, i / 4f), switchSprite = i == 1, pNewSprite = water, pNewSound = i == 1, switchAudio = splash });
		});
		Assert.True(trees[0].activeSelf);
		Assert.False(trees[1].activeSelf);
		GUI.Click("Current Spring");
		Host.Step();
		Assert.Equal(GSeason.ESeason.Summer, S.CurrentSeason);
		Assert.False(trees[0].activeSelf);
		Assert.True(trees[1].activeSelf);
		Same(new Color(0, 0, 0.25f), pond.GetComponent<SpriteRenderer>().color);
		Assert.Same(water, pond.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(splash, pond.audio.clip);
	}

	[Fact]
	public void SeasonSwitchHiddenByItsSeasonComesBackInTheNext()
	{
		GameObject flower = null;
		// isEnable is false only for Winter, so the flower must hide in Winter and show again when
		// Spring comes.
		Host.Scene(() => (flower = Make("Flower", typeof(SeasonSwitch))).GetComponent<SeasonSwitch>().seasonEffect =
			Effects(i => new EffectBySeason { pNewGameObject = true, isEnable = i != 3 }));
		S.CurrentSeason = GSeason.ESeason.Winter;
		Assert.False(flower.activeSelf);
		S.CurrentSeason = GSeason.ESeason.Spring;
		Assert.True(flower.activeSelf);
	}

	[Fact]
	public void TappingTheRoomSwitchAtNightDimsTheRoomAndItsObjects()
	{
		World();
		GameObject ball = null, shelf = null, brick = null;
		Host.Scene(() => { ball = Loose("Ball"); shelf = Sprite("Shelf", null); brick = Sprite("Bricks", null); });
		// A material with its own shader keeps that shader and only takes the dimmed colour.
		brick.renderer.sharedMaterial = new Material(Shader.Find("Brick"));
		light.roomsObjects.Add(brick);
		// Objects listed in rangementAlwaysWithLight keep the day light even when the room goes
		// dark.
		light.rangementAlwaysWithLight = new List<GameObject> { shelf };
		light.smoothTime = 0.2f;
		Tap(sun.gameObject);
		Host.Run(0.3f);
		// While the lamp is lit, a loose object the detector feels keeps LightByDay.
		room.SendMessage("OnTriggerStay2D", ball.collider2D);
		Same(S.LightByDay, Tint(ball));
		Tap(light.gameObject);
		Assert.False(light.LampLight.activeSelf);
		// With smoothTime 0.2 the wall is part way through its fade at 0.1 s and has reached
		// HouseWithoutLight by 0.22 s.
		Host.Run(0.1f);
		Assert.True(Tint(wall) != S.LightByDay && Tint(wall) != S.HouseWithoutLight);
		Host.Run(0.12f);
		Same(S.HouseWithoutLight, Tint(wall));
		Same(S.HouseWithoutLight, Tint(brick));
		Assert.Equal("Brick", brick.renderer.sharedMaterial.name);
		Same(S.objectWithoutLight, Tint(ball));
		Same(S.LightByDay, Tint(shelf));
		Assert.Equal(ChangeLight.EMouvement.TurnOff, light.LightSt);
	}

	[Fact]
	public void RoomsTakeOnlyLooseObjectsAndHandThemOver()
	{
		World();
		GameObject wall2, ball = null, dragged = null;
		LightDetector room2 = null;
		ChangeLight light2 = null;
		Host.Scene(() => { light2 = Room(block.transform, out wall2, out room2); ball = Loose("Ball"); dragged = Loose("Dragged"); });
		Host.Step();
		S.IsNight = true;
		Host.Step();
		Tap(light.gameObject);
		Tap(light2.gameObject);
		Host.Run(0.2f);
		dragged.GetComponent<ObjectAttach>().IsDraging = true;
		// An object being dragged is never taken by a room.
		room.SendMessage("OnTriggerStay2D", dragged.collider2D);
		Assert.DoesNotContain(dragged, room.TemporyObjects);
		room.SendMessage("OnTriggerStay2D", ball.collider2D);
		Same(S.objectWithoutLight, Tint(ball));
		// Handing the ball to the second room takes it out of the first room's list, points its
		// ObjectAttach at the second room and gives it LightByDay.
		room2.SendMessage("OnTriggerStay2D", ball.collider2D);
		Assert.DoesNotContain(ball, room.TemporyObjects);
		Assert.Same(room2, ball.GetComponent<ObjectAttach>().Room);
		Same(S.LightByDay, Tint(ball));
	}

	[Fact]
	public void ByDayTheRoomSwitchOnlyTogglesItsLamp()
	{
		World();
		// By day a tap only turns the lamp on and off and sets LightSt; the wall keeps LightByDay.
		Tap(light.gameObject);
		Assert.True(light.LampLight.activeSelf);
		Assert.Equal(ChangeLight.EMouvement.TurnOn, light.LightSt);
		Host.Run(0.2f);
		Same(S.LightByDay, Tint(wall));
		Tap(light.gameObject);
		Assert.False(light.LampLight.activeSelf);
		Assert.Equal(ChangeLight.EMouvement.TurnOff, light.LightSt);
	}
}
