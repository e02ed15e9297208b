/*
 * xUnit tests that play the mini-games from the world launcher to the win and back. World builds
 * the world scene: camera, scroller, UI and the launcher. Level registers a builder with
 * Application.RegisterLevel, and it runs only when a launcher loads that level, so objects
 * captured in it stay null until Launch. Each test then acts inside the level with taps, drags and
 * trigger messages. After the return it checks what reached the world, including that
 * MiniGameData.Instance.pDatas is empty. The sink and letter fields are set by the level builders
 * each time the level loads.
 */
using System;
using System.Reflection;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class MiniGame1Tests : GameTest
{

	/// <summary>
	/// Sends a physics message with the other object's collider; by default it is the trigger-enter
	/// callback.
	/// </summary>
	static void Hit(GameObject g, GameObject other, string msg = "OnTriggerEnter2D") { g.SendMessage(msg, C<Collider2D>(other)); }

	/// <summary>The world's camera with its fade, the scroller and the UI, then the launcher's objects.</summary>
	static void World(Action build)
	{
		Host.Scene(() =>
		{
			Cam(null).transform.position = new Vector3(0, 0, -10);
			C<Scroller2>(Make("Scroller", typeof(Scroller2))).ScrollerCollider = Make("ScrollCol");
			Make("UI");
			build();
		});
		Host.Step();
	}

	/// <summary>A mini-game level as its scene builds it: a root of the given AtelierEnter with its own camera.</summary>
	static void Level(string name, Type enter, Action<GameObject> build)
	{
		Application.RegisterLevel(name, () =>
		{
			GameObject root = Make("Atelier" + name, enter);
			C<AtelierEnter>(root).pCamera = Cam(root);
			build(root);
		});
	}

	static GameObject Launcher(string challenge, params object[] kv)
	{
		// The launcher gets a box collider; challengeName is set first, then any extra name/value
		// pairs.
		GameObject g = Make("Launcher" + challenge, typeof(BoxCollider2D), typeof(MiniGameLauncherTouch));
		Set(C<MiniGameLauncherTouch>(g), "challengeName", challenge);
		Set(C<MiniGameLauncherTouch>(g), kv);
		return g;
	}

	/// <summary>
	/// Taps the launcher, then runs 1.6 s, after which the tests expect the level to be built.
	/// </summary>
	static void Launch(GameObject launcher) { Tap(launcher); Host.Run(1.6f); }

	[Fact]
	public void CarWashFadesEachDirtSpotPerSpongePassAndWinsWhenAllAreClean()
	{
		GameObject dirty = null, sponge = null, car = null, launcher = null;
		GameObject[] dirts = new GameObject[2], cars = new GameObject[2];
		FinAtelierVoiture fin = null;
		// DirtyCar is the world object that should be hidden after a win.
		World(() => launcher = Launcher("VoitureSale", "objectToEnable2", dirty = Make("DirtyCar")));
		Level("VoitureSale", typeof(AtelierCarEnter), root =>
		{
			// Two vehicle choices start hidden, and launching shows only the first.
			for (int i = 0; i < 2; i++) cars[i] = Off(Kid(root, "Vehicle" + i));
			Set(C<AtelierCarEnter>(root), "pObjects", cars);
			car = Kid(root, "Car", typeof(BoxCollider2D));
			GameObject soap = Fx(root, "Soap"), clean = Fx(root, "Clean"), rub = Fx(root, "Rub");
			sponge = Kid(root, "Sponge", typeof(BoxCollider2D), typeof(AudioSource), typeof(ActivateSoap), typeof(ActivateCursorFX));
			Set(C<ActivateSoap>(sponge), "soapFX", soap, "cleanCarFX", clean, "spongeFrotte", rub);
			Set(C<ActivateCursorFX>(sponge), "dirt", C<ParticleSystem>(Fx(sponge, "Dust")), "frotteAudio", C<AudioSource>(rub));
			fin = C<FinAtelierVoiture>(Kid(root, "Fin", typeof(AudioSource), typeof(FinAtelierVoiture)));
			Set(fin, "numberOfDirt", 2, "cleanCarFX", clean, "sponge", sponge, "soapFX", soap, "anim", rub, "winFX", Off(Kid(root, "WinFX")),
				"winSound", rub, "spongeFrotte", rub, "bnt_home", Kid(root, "Home"));
			for (int i = 0; i < 2; i++) C<CleanDirt>(dirts[i] = Kid(root, "Dirt" + i, typeof(SpriteRenderer), typeof(CleanDirt))).fin = fin.gameObject;
		});
		Launch(launcher);
		Assert.True(cars[0].activeSelf && !cars[1].activeSelf);
		TouchHost.Press(sponge, Vector2.zero);
		Hit(sponge, car);
		// Pressing the sponge and touching the car starts the dust and soap effects.
		Assert.True(C<ActivateCursorFX>(sponge).dirt.isPlaying && fin.soapFX.particleSystem.isPlaying);
		for (int pass = 0; pass < 5; pass++)
		{
			Assert.False(fin.winFX.activeSelf);
			foreach (GameObject d in dirts) Hit(d, sponge);
			Host.Step();
			// One pass leaves a dirt spot at alpha 0.7. No win is shown during the passes.
			if (pass == 0) Assert.Equal(0.7f, dirts[1].renderer.material.color.a, 3);
		}
		TouchHost.Release();
		// The win comes on release: win effect on, home button hidden, clean effect playing, soap
		// stopped.
		Assert.True(fin.winFX.activeSelf && !fin.bnt_home.activeSelf && fin.cleanCarFX.particleSystem.isPlaying && !fin.soapFX.particleSystem.isPlaying);
		Assert.Contains("Win", C<Animator>(fin.anim).triggers);
		Host.Run(5);
		Assert.False(dirty.activeSelf);
		// Within 5 s the level is unloaded and the world's dirty car is hidden.
		Assert.Null(GameObject.Find("AtelierVoitureSale"));
	}

	[Fact]
	public void DinoDigRemovesAPieceEveryThirdKnifeHitAndSpawnsTheDinoInTheWorld()
	{
		GameObject launcher = null, pop = null, knife = null, blocs = null;
		GameObject[] shown = new GameObject[2];
		FinAtelierDino fin = null;
		World(() =>
		{
			(pop = Make("Pop")).transform.position = new Vector3(3, 1, 0);
			// Two dinos are enabled in turn, at the pop position (3, 1, 0).
			launcher = Launcher("Dino", "objectToEnable", new[] { Off(Make("DinoA")), Off(Make("DinoB")) }, "popPosition", pop.transform, "spawnerFX", Make("PopFX"));
		});
		Level("Dino", typeof(AtelierDinoEnter), root =>
		{
			for (int i = 0; i < 2; i++) shown[i] = Off(Kid(root, "Skeleton" + i));
			Set(C<AtelierDinoEnter>(root), "pObjects", shown);
			fin = C<FinAtelierDino>(Kid(root, "Fin", typeof(FinAtelierDino)));
			blocs = Kid(fin.gameObject, "Blocs");
			for (int i = 0; i < 2; i++) Kid(blocs, "Bloc" + i, typeof(Animator), typeof(CleanDirt2));
			(knife = Kid(root, "Knife", typeof(BoxCollider2D))).tag = "Knife";
			GameObject fx = Fx(root, "Fx");
			Set(fin, "dirtFX", Kid(root, "DirtFX"), "dino", fx, "winFX", Off(Kid(root, "WinFX")), "frotteAudio", fx, "winAudio", fx, "dinoSound", fx, "bnt_home", fx);
		});
		Launch(launcher);
		Assert.True(shown[0].activeSelf);
		GameObject first = blocs.transform.GetChild(0).gameObject;
		Animator clicks = C<Animator>(first);
		// Each round hits every block, steps, hits the first block once more, then waits 1 s.
		for (int hit = 0; hit < 3; hit++)
		{
			Assert.False(fin.winFX.activeSelf);
			foreach (Transform b in blocs.transform) Hit(b.gameObject, knife, "OnTriggerStay2D");
			Host.Step();
			Hit(first, knife, "OnTriggerStay2D");
			Host.Run(1f);
		}
		Assert.Equal(3, clicks.triggers.Count);
		// After three rounds the first block's animator holds three triggers and no blocks remain.
		Assert.Equal(0, blocs.transform.childCount);
		Assert.True(fin.winFX.activeSelf);
		Assert.Contains("Win", C<Animator>(fin.dino).triggers);
		Host.Run(9f);
		Assert.Equal(pop.transform.position, GameObject.Find("DinoA").transform.position);
		// After 9 s the first dino stands at the pop position and the shared data is empty.
		Assert.Empty(MiniGameData.Instance.pDatas);
		Launch(launcher);
		// A second launch shows the second skeleton.
		Assert.True(shown[1].activeSelf);
	}

	static CloudsMiniGameLauncher CloudLauncher()
	{
		// The cloud template has a Print child with a SpriteRenderer, which receives the captured
		// drawing.
		CloudsMiniGameLauncher l = C<CloudsMiniGameLauncher>(Make("Clouds", typeof(CloudsMiniGameLauncher)));
		GameObject cloud = Make("Cloud");
		Kid(cloud, "Print", typeof(SpriteRenderer));
		Set(l, "challengeName", "Clouds", "objectToEnable", new[] { cloud }, "popPosition", l.transform, "spawnerFX", Make("PopFX"));
		return l;
	}

	[Fact]
	public void CloudPhotoTurnsTheDrawingIntoATransparentSpriteThatComesBackAsACloud()
	{
		// The screen is 8 x 4 pixels: white where x < 3 and a sky blue elsewhere.
		UnityEngine.Screen.width = 8;
		UnityEngine.Screen.height = 4;
		Texture2D.ScreenPixel = (x, y) => x < 3 ? Color.white : new Color(0.4f, 0.7f, 1f);
		CloudsMiniGameLauncher launcher = null;
		GameObject draw = null, cursor = null, reinit = null, shutter = null;
		SpriteRenderer flash = null;
		World(() => launcher = CloudLauncher());
		Level("Clouds", typeof(AtelierCloudsEnter), root =>
		{
			Set(C<AtelierCloudsEnter>(root), "pObjects", new[] { Kid(root, "Sky") });
			draw = Kid(root, "Draw", typeof(AudioSource), typeof(drawCloud));
			C<drawCloud>(draw).cloud = Fx(draw, "Ink");
			cursor = Kid(root, "Cursor", typeof(CircleCollider2D));
			C<ReinitCloud>(reinit = Kid(root, "Reinit", typeof(AudioSource), typeof(ReinitCloud))).cloud = C<drawCloud>(draw).cloud;
			shutter = Kid(root, "Shutter", typeof(AudioSource), typeof(ScreenCapButton));
			Set(C<ScreenCapButton>(shutter), "cam", C<Camera>(Kid(root, "CapCam", typeof(Camera))), "flash", flash = C<SpriteRenderer>(Kid(root, "Flash", typeof(SpriteRenderer))));
			Set(C<ScreenCapture>(Kid(root, "Capture", typeof(ScreenCapture))), "clouds", draw, "capButton", shutter, "cap", Kid(root, "Cap", typeof(SpriteRenderer)));
		});
		Launch(launcher.gameObject);
		ParticleSystem ink = C<drawCloud>(draw).cloud.particleSystem;
		Hit(draw, cursor);
		Assert.True(ink.isPlaying);
		Hit(draw, cursor, "OnTriggerExit2D");
		// The cursor entering the drawing area starts the ink; leaving stops it.
		Assert.False(ink.isPlaying);
		Tap(reinit);
		// The reinit button clears the ink once.
		Assert.Equal(1, ink.clearCount);
		Hit(draw, cursor);
		Tap(shutter);
		Host.Step();
		Sprite spr = MiniGameData.Instance.pDatas[0] as Sprite;
		Assert.False(ink.isPlaying);
		Assert.Equal(Color.white, spr.texture.GetPixel(1, 1));
		// The capture keeps the white pixel at x = 1 and makes the blue pixel at x = 5 fully
		// transparent. The texture is applied twice.
		Assert.Equal(0f, spr.texture.GetPixel(5, 1).a);
		Assert.Equal(2, spr.texture.appliedCount);
		Host.Run(1f);
		// One second after the shutter, the flash alpha is above 0.7.
		Assert.True(flash.color.a > 0.7f);
		Host.Run(3f);
		// The returned cloud's child renderer shows the captured sprite itself.
		Assert.Same(spr, GameObject.Find("Cloud(Clone)").GetComponentInChildren<SpriteRenderer>().sprite);
		Assert.Empty(MiniGameData.Instance.pDatas);
	}

	[Fact]
	public void TheShutterFlashFadesUpToFull()
	{
		ScreenCapButton shutter = null;
		Host.Scene(() => Set(shutter = C<ScreenCapButton>(Make("Shutter", typeof(AudioSource), typeof(ScreenCapButton))), "cam", C<Camera>(Make("CapCam", typeof(Camera))), "flash", C<SpriteRenderer>(Make("Flash", typeof(SpriteRenderer)))));
		Host.Step();
		Tap(shutter.gameObject);
		Host.Run(6f);
		// After 6 s the flash has reached full white.
		Assert.Equal(Color.white, GameObject.Find("Flash").GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void AtMostFiveReturnedCloudsStayAndOnlyOneComesPerReturn()
	{
		CloudsMiniGameLauncher launcher = null;
		World(() => launcher = CloudLauncher());
		for (int i = 0; i < 6; i++)
		{
			MiniGameData.Instance.pDatas.Add(new Sprite());
			// ChallengeComplet is called twice per sprite, and the test asserts that only one
			// cloud appears per return.
			launcher.ChallengeComplet();
			launcher.ChallengeComplet();
			Host.Run(2.1f);
		}
		// The -1 leaves out the template's Print renderer, so at most five returned clouds remain
		// after six returns.
		Assert.Equal(5, GameObject.FindObjectsOfType<SpriteRenderer>().Length - 1);
	}

	GameObject[] leaks = new GameObject[2], markers = new GameObject[3];
	PlaceFuite place;
	/// <summary>
	/// Counts how many times the sink level has been built.
	/// </summary>
	int sinkLoads;

	void SinkLevel()
	{
		Level("Sink", typeof(sinkAtelier), root =>
		{
			sinkLoads++;
			place = C<PlaceFuite>(Kid(root, "Place", typeof(PlaceFuite), typeof(FuitesRandom)));
			GameObject box = Kid(root, "Markers"), fx = Fx(root, "Fx");
			// Three markers sit at (i, 2, 0).
			for (int i = 0; i < 3; i++) (markers[i] = Kid(box, "M" + i)).transform.position = new Vector3(i, 2, 0);
			GameObject[] water = { Fx(root, "Water0"), Fx(root, "Water1") };
			for (int i = 0; i < 2; i++) Kid(leaks[i] = Kid(place.gameObject, "Leak" + i, typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(Fuite1Touchee)), "Drop", typeof(SpriteRenderer));
			Set(C<FuitesRandom>(place.gameObject), "fuites", leaks, "transformConteneur", box);
			Set(place, "fuites", leaks, "waterFuites", water, "winFX", Off(Kid(root, "WinFX")), "winSound", fx, "fuiteTouch", fx, "bnt_home", fx);
		});
	}

	[Fact]
	public void SinkLeaksLandOnDistinctMarkersAndFixingAllSwapsTheWorldSinkBack()
	{
		GameObject broken = null, fixd = null, launcher = null;
		World(() => launcher = Launcher("Sink", "objectToEnable", new[] { broken = Off(Make("BrokenSink")) }, "objectToEnable2", fixd = Make("Sink")));
		SinkLevel();
		Tap(launcher);
		// A bare tap with no time run swaps the sinks, showing the broken one and hiding the fixed
		// one, without loading the level.
		Assert.True(broken.activeSelf && !fixd.activeSelf && sinkLoads == 0);
		Launch(launcher);
		Assert.NotEqual(leaks[0].transform.position, leaks[1].transform.position);
		// Each leak lands on its own marker, and that marker is hidden.
		foreach (GameObject l in leaks) Assert.Contains(markers, m => m.transform.position == l.transform.position && !m.activeSelf);
		Assert.True(place.waterFuites[0].particleSystem.isPlaying);
		Tap(leaks[0]);
		Tap(leaks[0]);
		Assert.False(place.winFX.activeSelf || place.waterFuites[0].activeSelf);
		// After two taps leak 0 plays Win and its water is hidden, but the game is not yet won.
		Assert.Contains("Win", C<Animator>(leaks[0]).triggers);
		Tap(leaks[1]);
		// One tap on leak 1 completes the win.
		Assert.True(place.winFX.activeSelf);
		Host.Run(4f);
		// Within 4 s of the win the world's fixed sink is back and the broken one hidden.
		Assert.True(fixd.activeSelf && !broken.activeSelf);
	}

	[Fact]
	public void SinkVisitLauncherStartsTheGameOnTheFourthVisitAndCountsAgainAfterIt()
	{
		GameObject sink = null;
		World(() => sink = Make("SinkVisits", typeof(SinkMiniGameLauncher)));
		SinkLevel();
		// Sends n enter/exit pairs, then checks the total number of level loads.
		Action<int, int> visits = (n, loads) =>
		{
			for (int i = 0; i < n; i++) { sink.SendMessage("PlayerEnter"); sink.SendMessage("PlayerExit"); }
			Assert.Equal(loads, sinkLoads);
		};
		visits(3, 0);
		// Three visits load nothing; the fourth loads the level.
		visits(1, 1);
		Host.Run(1.6f);
		foreach (GameObject l in leaks) Tap(l);
		Host.Run(4f);
		visits(3, 1);
		// After a win the count starts again: three more visits load nothing and the next one
		// loads.
		visits(1, 2);
	}

	[Fact]
	public void CarLightsEachTakeTheirOwnRandomSlotWhenSlotsAndLightsMatch()
	{
		GameObject[] lights = new GameObject[3], quads = new GameObject[3];
		Host.Scene(() =>
		{
			for (int i = 0; i < 3; i++)
			{
				(lights[i] = Make("Light" + i, typeof(SpriteRenderer))).tag = "CarLights";
				lights[i].renderer.enabled = false;
				(quads[i] = Make("Quad" + i)).tag = "CarLightsQuad";
				quads[i].transform.position = new Vector3(i, 0, 0);
			}
			Make("Car", typeof(RandomOutLight));
		});
		Host.Step();
		// Every quad gets exactly one enabled light at its position, and the quad is hidden.
		foreach (GameObject q in quads) Assert.Single(lights, l => l.transform.position == q.transform.position && l.renderer.enabled && !q.activeSelf);
	}

	[Fact]
	public void BrushDrawsAndPaintsOnlyOverWashableSurfaces()
	{
		GameObject brush = null, paint = null, body = null, glass = null;
		Host.Scene(() =>
		{
			MainCamera();
			brush = Make("Brush", typeof(LineRenderer), typeof(PanGesture), typeof(IsDragDrop), typeof(DrawLine), typeof(PaintLine));
			paint = Kid(brush, "Paint", typeof(ParticleSystem), typeof(SetParticleOrder));
			(body = Make("Body", typeof(BoxCollider2D))).tag = "Lavable";
			glass = Make("Glass", typeof(BoxCollider2D));
			Set(C<DrawLine>(brush), "brush", brush);
			Set(C<PaintLine>(brush), "brush", brush, "paint", paint);
		});
		Hit(brush, glass, "OnTriggerStay2D");
		Host.Step();
		Hit(brush, body, "OnTriggerStay2D");
		// Contact with the Lavable body sets the brush to FirstPlan and the paint to Car. The
		// untagged glass before it does not count.
		Assert.Equal("FirstPlan", brush.renderer.sortingLayerName);
		Assert.Equal("Car", paint.renderer.sortingLayerName);
		Host.Frames(2);
		brush.transform.position = new Vector3(1, 1, 5);
		Host.Step();
		Hit(brush, body, "OnTriggerExit2D");
		brush.transform.position = new Vector3(2, 1, 0);
		Host.Step();
		// The line holds zero and then (1, 1, 0), with z flattened from 5. The move to (2, 1, 0)
		// after leaving the body is not added.
		Assert.Equal(new[] { Vector3.zero, new Vector3(1, 1, 0) }, C<LineRenderer>(brush).positions);
	}

	GameObject pen, stamp, sheet, folded, env, stamps, slot;

	static GameObject Drag(GameObject parent, string name, params Type[] t)
	{
		// Makes a draggable child with a box collider, a pan gesture and IsDragDrop.
		GameObject g = Kid(parent, name, t);
		g.AddComponent<BoxCollider2D>(); g.AddComponent<PanGesture>(); g.AddComponent<IsDragDrop>();
		return g;
	}

	/// <summary>Drags g a little and lets it go over other, as the player drops it there.</summary>
	static void Drop(GameObject g, GameObject other)
	{
		// The press and release are 20 x 10 pixels apart, then a stay contact is sent with the
		// target.
		TouchHost.Press(g, new Vector2(500, 300));
		TouchHost.Release(new Vector2(520, 310));
		Hit(g, other, "OnTriggerStay2D");
	}

	void LetterLevel()
	{
		Level("Letter", typeof(AtelierLetterEnter), root =>
		{
			C<AtelierLetterEnter>(root).chars = Off(Kid(root, "Chars"));
			GameObject desk = Kid(root, "Desk"), fx = Fx(root, "Fx"), win = Off(Kid(root, "WinFX"));
			sheet = Kid(desk, "A_Letter_Anim", typeof(Animator), typeof(PolygonCollider2D), typeof(BoxCollider2D), typeof(PliageLetter));
			pen = Drag(desk, "Pen", typeof(WriteLetter));
			stamp = Off(Drag(desk, "Tampon", typeof(AudioSource), typeof(SignLetter)));
			env = Off(Kid(desk, "B_Envelope_Anim", typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D), typeof(MoveEnveloppe)));
			folded = Off(Drag(desk, "Letter", typeof(DragLetter)));
			stamps = Off(Kid(desk, "Stamps", typeof(PlaceStamps)));
			slot = Kid(root, "EmptyS", typeof(BoxCollider2D));
			C<WriteLetter>(pen).tampon = stamp;
			Set(C<SignLetter>(stamp), "pen", pen, "enveloppe", env, "soundTampon", fx, "tamponQuad", fx, "letterA", C<PolygonCollider2D>(sheet), "letterABox", C<BoxCollider2D>(sheet), "moveAudio", fx);
			Set(C<PliageLetter>(sheet), "stamp", stamp, "soundPliage", fx);
			(C<MoveEnveloppe>(env).centerEnv = Kid(root, "Center")).transform.position = new Vector3(0, 3, 0);
			Set(C<DragLetter>(folded), "letter", sheet, "pen", pen, "stamp", stamps, "enveloppe", env, "quad", fx);
			C<PlaceStamps>(stamps).letter = folded;
			// Each of the five stamp bodies has a matching quad tagged QuadStamp at the root.
			foreach (string n in new[] { "BodyC", "BodyE", "BodyL", "BodyP", "BodyX" })
			{
				GameObject b = Drag(stamps, n, typeof(ScriptCafe), typeof(PasteStamp));
				b.tag = "Stamp";
				Set(C<PasteStamp>(b), "Stamps", stamps, "winFX", win, "winSound", fx, "bnt_home", Kid(root, "Home"));
				Kid(root, "Q" + n).tag = "QuadStamp";
			}
		});
	}

	[Fact]
	public void LetterIsWrittenSignedFoldedEnvelopedAndStampedThenPopsInTheWorld()
	{
		GameObject launcher = null;
		World(() =>
		{
			launcher = Make("LauncherLetter", typeof(BoxCollider2D), typeof(LetterMiniGameLauncher));
			Set(C<LetterMiniGameLauncher>(launcher), "challengeName", "Letter", "popPosition", launcher.transform, "LetterToPop", Make("Envelope", typeof(Rigidbody2D)), "force", 7f, "torque", 30f);
		});
		LetterLevel();
		Launch(launcher);
		Assert.True(C<AtelierLetterEnter>(GameObject.Find("AtelierLetter")).chars.activeSelf);
		Tap(sheet);
		Host.Step();
		Drop(pen, sheet);
		// Dropping the pen on the tapped sheet shows the stamp and hides the pen.
		Assert.True(stamp.activeSelf && !pen.activeSelf);
		Host.Step();
		Drop(stamp, sheet);
		// Dropping the stamp shows the envelope and hides the stamp.
		Assert.True(env.activeSelf && !stamp.activeSelf);
		Host.Run(2.5f);
		Vector3 envAt = env.transform.position;
		Host.Step();
		// 2.5 s later the envelope is still moving up.
		Assert.True(env.transform.position.y > envAt.y);
		Tap(sheet);
		sheet.SendMessage("EnableLetter");
		Host.Step();
		Drop(folded, env);
		// By now the sheet's animator has received Write, Sign and Pliage, in that order.
		Assert.Equal(new[] { "Write", "Sign", "Pliage" }, C<Animator>(sheet).triggers);
		Host.Step();
		GameObject bodyL = GameObject.Find("BodyL");
		// One step later the BodyL stamp is tagged StampPlaced.
		Assert.Equal("StampPlaced", bodyL.tag);
		Drop(bodyL, slot);
		// Dropping it on the slot stores 2 as the first shared datum, and the win follows.
		Assert.Equal(2, MiniGameData.Instance.pDatas[0]);
		Assert.True(GameObject.Find("WinFX").activeSelf && !stamps.activeSelf);
		Host.Run(6f);
		Rigidbody2D popped = C<Rigidbody2D>(GameObject.Find("Envelope(Clone)"));
		Assert.Equal(new Vector2(0, 7), popped.velocity);
		// The popped envelope moves at (0, 7), the force straight up, and spins at the torque of
		// 30.
		Assert.Equal(30, popped.angularVelocity);
		Assert.Empty(MiniGameData.Instance.pDatas);
	}

	[Fact]
	public void DeskLauncherReadsTheAddresseeAfterTheCharacterAndRaisesTheMailboxLetter()
	{
		GameObject desk = null, balloon = null;
		MailBox box = null;
		World(() =>
		{
			box = C<MailBox>(Make("MailBox", typeof(Animator), typeof(MailBox)));
			Set(box, "GiftDistributor", C<InstantiatorOfDistributor>(Make("Dist", typeof(InstantiatorOfDistributor))), "PresentList", new GameObject[0], "enveloppe", Make("Mail", typeof(Rigidbody2D)));
			desk = Make("Desk", typeof(DinoMiniGameLauncher));
			Set(C<DinoMiniGameLauncher>(desk), "challengeName", "Letter", "objectToEnable", new[] { balloon = Off(Make("Balloon", typeof(Rigidbody2D))) },
				"popPosition", desk.transform, "spawnerFX", Make("PopFX"), "mailbox", box);
		});
		LetterLevel();
		// A character reaching the desk launches the letter level.
		desk.SendMessage("CharacterInteraction", Make("Pango"));
		Host.Run(1.6f);
		// The stamps are enabled directly so that BodyP can be dropped straight away.
		stamps.SetActive(true);
		Drop(stamps.transform.Find("BodyP").gameObject, slot);
		Host.Run(2.1f);
		Assert.Equal(0, box.friendLetter);
		// The mailbox records friend letter 0 and spawns a mail copy.
		Assert.NotNull(GameObject.Find("Mail(Clone)"));
		Host.Run(2f);
		// A negative gravityScale makes the shown balloon rise. The shared data is then empty.
		Assert.True(balloon.activeSelf && C<Rigidbody2D>(balloon).gravityScale == -0.15f);
		Assert.Empty(MiniGameData.Instance.pDatas);
	}
}
