/*
 * Tests each mini-game level reached from the world through a launcher. Launch builds the world
 * scene and registers a level whose builder fills root, then taps the launcher. The test then
 * drives drags, taps and hand-sent trigger messages through the level. Finally it checks that
 * control returns to the world with the chosen result shown there. The arrays a and b hold pieces
 * and their target slots by index. The asserts read the audio, particles and animator triggers of
 * the shared objects fin, fx, fail and aux. Level objects exist only after Launch returns, so
 * every drop and tap must come after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TouchScript;
using TouchScript.Behaviors;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

public class MiniGame2Tests : GameTest
{
	/// <summary>
	/// Shared per test (xUnit makes a new instance for each Fact). root is the level's top object;
	/// fin, fx, fail and aux are set while the level loads.
	/// </summary>
	GameObject root, ui, fin, fx, fail, aux;
	/// <summary>
	/// a and b have room for six entries, and tests use only the first n. world and level are set
	/// only by Snowman.
	/// </summary>
	GameObject[] a = new GameObject[6], b = new GameObject[6], world, level;

	/// <summary>
	/// Keeps z at 0, so position equality in asserts compares points in the plane.
	/// </summary>
	static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
	/// <summary>
	/// Returns g so placement and tagging can be chained inside other calls; a null tag leaves the
	/// tag unchanged.
	/// </summary>
	static GameObject At(GameObject g, float x, float y, string tag = null) { g.transform.position = V(x, y); if (tag != null) g.tag = tag; return g; }
	/// <summary>
	/// Every drag piece gets sprite, box collider, SimplePanGesture and IsDragDrop, with the extra
	/// types t appended after them.
	/// </summary>
	static GameObject Piece(GameObject p, string name, params Type[] t) { return Kid(p, name, new[] { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SimplePanGesture), typeof(IsDragDrop) }.Concat(t).ToArray()); }

	/// <summary>The world (camera, scroller, UI) with a launcher of game (fields kv); a tap loads the level, built under root.</summary>
	void Launch(string game, Action build, params object[] kv)
	{
		// Captured so the tap after the scene setup can reach the launcher created inside the
		// lambda.
		GameObject l = null;
		Host.Scene(() =>
		{
			Cam(null).transform.position = new Vector3(0, 0, -10);
			C<Scroller2>(Make("Scroller", typeof(Scroller2))).ScrollerCollider = Make("ScrollCol");
			ui = Make("UI");
			// kv is a flat list of field name and value pairs, and "challengeName", game is
			// appended so the launcher names the registered level. For example, four kv entries
			// become six.
			Set(C<MiniGameLauncherTouch>(l = Make("Launcher", typeof(BoxCollider2D), typeof(MiniGameLauncherTouch))), kv.Concat(new[] { "challengeName", game }).ToArray());
		});
		// This builder runs only when the level loads after the tap, so root, fx, aux, fail and
		// whatever build() sets are unassigned until Launch returns.
		Application.RegisterLevel(game, () =>
		{
			C<AtelierEnter>(root = Make(game, typeof(AtelierEnter))).pCamera = Cam(root);
			fx = Fx(root, "FX");
			aux = Fx(root, "Aux");
			fail = Kid(root, "Fail", typeof(AudioSource));
			build();
		});
		// One step lets the world scene start before the launcher is tapped. The run afterwards
		// gives the level time to load and start.
		Host.Step();
		Tap(l);
		Host.Run(1.6f);
	}
	/// <summary>
	/// Back in the world means the level root has been destroyed (Unity null) and the world UI is
	/// active again.
	/// </summary>
	void AssertBackInTheWorld() { Assert.True(root == null && ui.activeSelf); }

	/// <summary>The physics step reports an overlap to both objects; Drop lets g go on to with the overlaps on the way.</summary>
	static void Touch(GameObject g, GameObject o, string msg)
	{
		// DontRequireReceiver lets the message reach objects that have no handler without Unity
		// reporting an error.
		g.SendMessage(msg, C<Collider2D>(o), SendMessageOptions.DontRequireReceiver);
		o.SendMessage(msg, C<Collider2D>(g), SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Mimics a drag: press on g, move over the target, enter, one frame, stay while held, release,
	/// then stay again so both the held and the released handlers see the overlap.
	/// </summary>
	static void Drop(GameObject g, GameObject to)
	{
		TouchHost.Press(g, Screen(g.transform.position));
		TouchHost.Move(Screen(to.transform.position));
		Touch(g, to, "OnTriggerEnter2D");
		Host.Step();
		Touch(g, to, "OnTriggerStay2D");
		TouchHost.Release();
		Touch(g, to, "OnTriggerStay2D");
		Host.Step();
	}

	[Fact]
	public void LayingTheTableServesTheChosenMealWhichThenSpawnsInTheWorld()
	{
		// pop at (7, 1) is the launcher's popPosition, where the chosen meal is expected to appear
		// after the level.
		GameObject pop = At(Make("Pop"), 7, 1), red = null, bt = null;
		Launch("Table", () =>
		{
			Kid(root, "Random", typeof(CouvertRandom), typeof(CouvertRandom2));
			fin = Kid(root, "Fin", typeof(FinAtelierCouvert));
			for (int i = 0; i < 5; i++)
			{
				// Slots lie on the row y = 3 at x = 0, 2, 4, 6, 8, and piece i belongs to Slot i
				// by its "name" field.
				b[i] = At(Kid(root, "Slot" + i, typeof(BoxCollider2D)), 2 * i, 3);
				// All pieces start at the origin. The first three are tagged Couverts and the last
				// two Couverts2, matching the QuadCouvert1 and QuadCouvert2 quads below.
				Set(C<PlacerCouvert>(a[i] = At(Piece(root, "Piece", typeof(PlacerCouvert)), 0, 0, i < 3 ? "Couverts" : "Couverts2")), "name", "Slot" + i, "fin", fin);
				At(Kid(root, "Quad"), 2 * i, -3, "QuadCouvert" + (i < 3 ? 1 : 2));
			}
			Set(C<FinAtelierCouvert>(fin), "repas", new[] { aux, fx }, "sphere", At(Kid(root, "Sphere"), 0, 5), "winFX", fx, "winSound", fail, "chuteSound", fx, "bnt_home", Kid(root, "Home"));
			// The loop leaves red as the object named Couvert. The assert after the button tap
			// expects the two tags to have swapped.
			foreach (string t in new[] { "CouvertATable", "Couvert" }) Kid(red = At(Kid(root, t, typeof(SpriteRenderer)), 0, 6, t), "Sparks", typeof(ParticleSystem));
			C<ChangeColor>(bt = Kid(root, "Button", typeof(BoxCollider2D), typeof(Animator), typeof(ChangeColor))).color = red;
		}, "objectToEnable", new[] { Off(Make("Meal0")), Off(Make("Meal1")) }, "objectToEnable2", Off(Make("Served")), "popPosition", pop.transform, "spawnerFX", Make("FX"));
		// On start, all five pieces have moved onto distinct quads on the row y = -3.
		Assert.Equal(5, a.Take(5).Where(p => p.transform.position.y == -3).Select(p => p.transform.position.x).Distinct().Count());
		Tap(bt);
		Assert.True(red.tag == "CouvertATable" && red.renderer.enabled && GameObject.Find("CouvertATable").tag == "Couvert" && !GameObject.Find("CouvertATable").renderer.enabled);
		// The drop order is shuffled, so placement does not depend on order. Each slot is
		// destroyed once its piece snaps to the slot's position.
		foreach (int i in new[] { 3, 0, 4, 1, 2 }) Drop(a[i], b[i]);
		Assert.True(Enumerable.Range(0, 5).All(i => b[i] == null && a[i].transform.position == V(2 * i, 3)));
		// aux is repas[0] and is moved to the sphere's height, 5. fail is this level's winSound,
		// so it is the one playing.
		Assert.True(C<Animator>(aux).triggers.Contains("Activate") && aux.transform.position.y == 5 && fail.audio.isPlaying);
		Host.Run(4.6f);
		AssertBackInTheWorld();
		// GameObject.Find returns only active objects, so finding Served shows it was enabled.
		Assert.True(GameObject.Find("Meal0").transform.position == pop.transform.position && GameObject.Find("Served"));
	}

	/// <summary>
	/// Builds n parts at (2i, -3) with slots at (2i, 3), plus an end component of type end on fin
	/// that is given the part list and count.
	/// </summary>
	void Puzzle(Type end, int n)
	{
		fin = Fx(root, "Fin");
		for (int i = 0; i < n; i++)
		{
			b[i] = At(Kid(root, "Slot" + i, typeof(BoxCollider2D)), 2 * i, 3);
			Set(C<PlaceBodyParts>(a[i] = At(Piece(root, "Part", typeof(ScriptCafe), typeof(ReplaceStethoscope), typeof(PlaceBodyParts)), 2 * i, -3)), "name", "Slot" + i, "fin", fin, "soundPoser", aux);
			Set(C<ReplaceStethoscope>(a[i]), "soundEchec", fail);
		}
		// The end type must have fields with these names, because they are assigned by name after
		// AddComponent.
		Set(fin.AddComponent(end), "partsOfPuzzle", a.Take(n).ToArray(), "numberOfParts", n, "winFX", fx, "winSound", fx, "partsToEnable", new[] { fx }, "partsToSetActive", new GameObject[0]);
	}

	[Fact]
	public void TheIglooPuzzleWinsWhenAllPartsArePlacedAndItsIglooShowsInTheWorld()
	{
		GameObject[] igloos = { Make("Igloo0"), Make("Igloo1") };
		Launch("Igloo", () => Puzzle(typeof(FinAtelierIgloo), 3), "objectToEnable", igloos, "objectToEnable2", Make("Shown"));
		// The world igloos stay hidden while the level runs.
		Host.Run(0.5f);
		Assert.False(igloos[0].activeSelf);
		for (int i = 0; i < 3; i++) Drop(a[i], b[i]);
		Assert.True(a.Take(3).All(p => p.transform.position.y == 3) && fin.audio.isPlaying && C<ParticleSystem>(fx).isPlaying && C<Animator>(fx).triggers.Contains("Win"));
		Host.Run(7.6f);
		AssertBackInTheWorld();
		// Only the first of the two igloos is shown after the win.
		Assert.True(igloos[0].activeSelf && !igloos[1].activeSelf);
	}

	[Fact]
	public void APartCountsOnlyWhileOnItsOwnSlotAndGoesBackWithTheFailSoundElsewhere()
	{
		Launch("Robot", () => { Puzzle(typeof(FinAtelierRobot), 2); C<FinAtelierRobot>(fin).bnt_home = Kid(root, "Home"); });
		FinAtelierRobot robot = C<FinAtelierRobot>(fin);
		// A drop on the wrong slot sends the part back and plays the fail sound once.
		Drop(a[0], b[1]);
		TouchHost.Press(a[0], Screen(a[0].transform.position));
		TouchHost.Move(Screen(b[0].transform.position));
		Touch(a[0], b[0], "OnTriggerStay2D");
		// The count rises while the part is held over its own slot, before any release.
		Assert.Equal(1, robot.partPlaced);
		Touch(a[0], b[0], "OnTriggerExit2D");
		TouchHost.Release();
		Host.Run(0.1f);
		// Leaving the slot before release lowers the count back to 0 and returns the part to (0,
		// -3) with a second fail sound.
		Assert.True(robot.partPlaced == 0 && a[0].transform.position == V(0, -3) && fail.audio.playCount == 2);
		Drop(a[0], b[0]);
		Drop(a[1], b[1]);
		// Once both parts are placed, the home button is gone and the soundPoser audio (aux) has
		// played once per part.
		Assert.True(robot.partPlaced == 2 && !GameObject.Find("Home") && aux.audio.playCount == 2);
		Host.Run(2f);
		Assert.True(fin.audio.isPlaying && fail.audio.playCount == 2);
	}

	/// <summary>
	/// Makes 30 parts in five groups of six: Head, Body, Face, Scarf and Hat. Index 0 of a group is
	/// named Base for the first two groups and Empty for the rest; indexes 1 to 5 get that digit.
	/// For example, i = 14 is Face2, i = 18 is ScarfEmpty and i = 24 is HatEmpty.
	/// </summary>
	static GameObject[] SnowParts(GameObject p) { return Enumerable.Range(0, 30).Select(i => Kid(p, new[] { "Head", "Body", "Face", "Scarf", "Hat" }[i / 6] + (i % 6 > 0 ? (i % 6).ToString() : i < 12 ? "Base" : "Empty"))).ToArray(); }
	/// <summary>The world snowman shows Face2 (the hook holds hat); its level: slots b[0..4] cycling parts, help on b[0], validate b[5].</summary>
	void Snowman(Type slot, Type end, string hat = null)
	{
		world = SnowParts(null);
		// Only world[14], Face2, starts active in the world.
		foreach (GameObject w in world) w.SetActive(w == world[14]);
		Rangement hook = Make("Hook", typeof(Rangement)).GetComponent<Rangement>();
		if (hat != null) hook.TriggerBack(Make(hat), true);
		// With ChooseBodyParts, k = 1 drops each group's base part from partsToPlace, leaving five
		// choices instead of six.
		int k = slot == typeof(ChooseBodyParts) ? 1 : 0;
		Launch("Snowman", () =>
		{
			level = SnowParts(root);
			// Slot i sits at (3, 2 - i), giving y = 2, 1, 0, -1, -2, and gets level parts 6i + k
			// to 6i + 5, with level[6i] as its base.
			for (int i = 0; i < 5; i++)
				Set((b[i] = At(Kid(root, "Slot", typeof(BoxCollider2D), typeof(AudioSource), slot), 3, 2 - i)).GetComponent(slot), "partsToPlace", level.Skip(6 * i + k).Take(6 - k).ToArray(), "basePart", level[6 * i]);
			Set(b[0].AddComponent<DisableHelpSnow>(), "spriteToDisable", new[] { Kid(b[0], "Help", typeof(SpriteRenderer)) });
			Set((b[5] = Kid(root, "Validate", typeof(BoxCollider2D), typeof(AudioSource), end)).GetComponent(end), "pObjects", new GameObject[30]);
			// Only ReturnSnowman gets the five slots as pObjectsFinal.
			if (k == 0) Set(C<ReturnSnowman>(b[5]), "pObjectsFinal", b.Take(5).ToArray());
		}, "objectToEnable", world, "objectToEnable2", Make("Snowman"), "objScript", hook, "popPosition", At(Make("Pop"), 7, 1).transform);
	}
	/// <summary>
	/// The names of the active world parts, in index order, joined by commas.
	/// </summary>
	string Shown() { return string.Join(",", world.Where(w => w.activeSelf).Select(w => w.name)); }

	[Fact]
	public void TheSnowmanGetsTheWorldsPartsAndHatCyclesThemOnTapsAndShowsTheChoiceBackInTheWorld()
	{
		Snowman(typeof(ChooseSnowmanParts), typeof(ReturnSnowman), "Hat2");
		// Each slot starts from what the world shows: Face2 from the world, Hat2 from the hook,
		// and base parts elsewhere.
		Assert.Equal("HeadBase,BodyBase,Face2,ScarfEmpty,Hat2", string.Join(",", b.Take(5).Select(s => C<ChooseSnowmanParts>(s).oldPart.name)));
		// The level's Face2 has moved to the face slot at (3, 0).
		Assert.Equal(V(3, 0), level[14].transform.position);
		foreach (int i in new[] { 0, 0, 4 }) Tap(b[i]);
		Host.Run(0.2f);
		Tap(b[0]);
		// After three taps on the head slot, the last one 0.2 s after the others, Head2 is on the
		// slot, HeadBase is back at the origin and the help sprite is hidden.
		Assert.True(level[2].transform.position == V(3, 2) && level[0].transform.position == Vector3.zero && !b[0].GetComponentInChildren<SpriteRenderer>().enabled);
		Tap(b[5]);
		// Each stored value is 6 × slot + choice. For example, 27 = 6 × 4 + 3 is Hat3, which then
		// appears at pop's (7, 1).
		Assert.Equal(new object[] { 2, 6, 14, 18, 27 }, MiniGameData.Instance.pDatas.ToArray());
		Host.Run(4.1f);
		AssertBackInTheWorld();
		Assert.Equal("Head2,BodyBase,Face2,ScarfEmpty", Shown());
		Assert.Equal(V(7, 1), GameObject.Find("Hat3").transform.position);
	}

	[Fact]
	public void BodyPartsValidatedWithReturnInGame2ShowTheChoiceInTheWorldAndHangTheHat()
	{
		Snowman(typeof(ChooseBodyParts), typeof(ReturnInGame2));
		foreach (int i in new[] { 0, 1, 1, 2, 3, 4, 5 }) Tap(b[i]);
		// One tap gives choice 1 and two taps give choice 2, so head 1, body 6 + 2 = 8, face 13,
		// scarf 19 and hat 25 (Hat1, which is hung on the hook).
		Assert.Equal(new object[] { 1, 8, 13, 19, 25 }, MiniGameData.Instance.pDatas.ToArray());
		Host.Run(4.1f);
		AssertBackInTheWorld();
		Assert.Equal("Head1,Body2,Face1,Scarf1", Shown());
		Assert.Equal("Hat1", GameObject.Find("Hook").GetComponent<Rangement>().GetObject(0).name);
	}

	[Fact]
	public void ValidatingStoresEachSlotsIndexOnceAndHat24SpawnsNoHat()
	{
		Snowman(typeof(ChooseSnowmanParts), typeof(ReturnSnowman));
		foreach (int i in new[] { 0, 3, 5, 5 }) Tap(b[i]);
		// Two taps on Validate still store five values. Hat 24 is HatEmpty, so the hook stays
		// empty.
		Assert.Equal(new object[] { 1, 6, 14, 19, 24 }, MiniGameData.Instance.pDatas.ToArray());
		Host.Run(4.1f);
		Assert.Equal("Head1,BodyBase,Face2,Scarf1", Shown());
		Assert.Null(GameObject.Find("Hook").GetComponent<Rangement>().GetObject(0));
	}

	[Fact]
	public void ACableIsDrawnBehindAPlugWhichStaysOnlyOnItsOwnSocketAndFivePluggedWin()
	{
		Launch("Cables", () =>
		{
			fin = Fx(root, "Fin");
			for (int i = 0; i < 5; i++)
			{
				string c = new[] { "Magenta", "Red", "Green", "Blue", "Yellow" }[i];
				// Sockets are tagged CouvertATable and sit on the row y = 3, with plug i under
				// socket i at (2i, -3).
				b[i] = At(Kid(root, c, typeof(BoxCollider2D)), 2 * i, 3, "CouvertATable");
				Kid(a[i] = At(Piece(root, c, typeof(PlaceCable), typeof(DrawCable)), 2 * i, -3), "Sparks", typeof(ParticleSystem));
				Set(C<PlaceCable>(a[i]), "placedAudio", aux, "soundEchec", fail, "fin", fin);
			}
			Set(fin.AddComponent<countResult>(), "blocR", fx, "blocL", fx, "winFX", fx, "winSound", fx, "home_bnt", Kid(root, "Home"), "disableAtEnd", C<ParticleSystem>(aux));
		});
		Drop(a[0], b[1]);
		Host.Run(0.3f);
		// A plug dropped on the wrong socket goes back, its line keeps a single point and the fail
		// sound plays once.
		Assert.True(a[0].transform.position == V(0, -3) && C<LineRenderer>(a[0]).positions.Length == 1 && fail.audio.playCount == 1);
		for (int i = 0; i < 5; i++) Drop(a[i], b[i]);
		// A plugged cable's line runs from the plug's start to its socket.
		Assert.Equal(new[] { V(0, -3), V(0, 3) }, C<LineRenderer>(a[0]).positions);
		Assert.True(Enumerable.Range(0, 5).All(i => a[i].transform.position == b[i].transform.position && a[i].GetComponentInChildren<ParticleSystem>().isPlaying));
		Host.Run(0.6f);
		// blocR and blocL are both fx, so two triggers land on its animator.
		Assert.True(C<Animator>(fx).triggers.Count == 2 && fx.audio.isPlaying && !GameObject.Find("Home") && fail.audio.playCount == 1);
		Host.Run(6.5f);
		AssertBackInTheWorld();
	}

	[Fact]
	public void TappedPlanetsFlyToTheirTargetsOrBackAndTheFourFoundSpinWithTheSuccessSound()
	{
		GameObject menu = null;
		Launch("Planets", () =>
		{
			menu = Kid(root, "Menu", typeof(AudioSource), typeof(placePlanet));
			Kid(root, "Fin", typeof(FinAtelierPlanets)).GetComponent<FinAtelierPlanets>().menu = menu;
			for (int i = 0; i < 6; i++)
			{
				// Targets start hidden at (i, 5) with the Couvert tag, and each shares its name
				// with planet a[i].
				At(b[i] = Kid(root, "P" + i, typeof(SpriteRenderer)), i, 5, "Couvert").renderer.enabled = false;
				At(Kid(root, "Spot"), i, 3, "Rangeable");
				At(Kid(root, "Glass"), 2 * i - 5, -2, "Glass");
				C<PlaceMiniPlanets>(a[i] = Kid(root, "P" + i, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlaceMiniPlanets))).menu = menu;
			}
			At(Kid(root, "Cup"), 0, -4, "Jetable");
			Kid(root, "Star", typeof(SpriteRenderer), typeof(PlaceMiniStars));
		});
		// On start, four of the six targets become CouvertATable, are shown and move down to the
		// Spot row at y = 3.
		Assert.Equal(4, b.Count(t => t.tag == "CouvertATable" && t.renderer.enabled && t.transform.position.y == 3));
		// The star's distance from the cup is compared to three decimal places.
		Assert.Equal(0.447f, (GameObject.Find("Star").transform.position - V(0, -4)).magnitude, 3);
		for (int i = 0; i < 6; i++)
		{
			// The tag is read before the tap, because a found target is changed afterwards.
			bool target = b[i].tag == "CouvertATable";
			Tap(a[i]);
			Host.Run(2f);
			Assert.Equal(target ? "Spoon" : "Untagged", a[i].tag);
			Assert.Equal(target, Vector3.Distance(a[i].transform.position, b[i].transform.position) < 0.2f);
			// A found target turns grey.
			Assert.Equal(target, b[i].renderer.material.color == Color.grey);
			// A wrong pick goes on orbiting its glass at its own distance.
			if (!target) Assert.InRange(GameObject.FindGameObjectsWithTag("Fork").Min(g => Vector3.Distance(g.transform.position, a[i].transform.position)), 0.5f, 0.6f);
		}
		// After all six taps, the menu sound plays and every target is hidden again.
		Assert.True(menu.audio.isPlaying && b.All(t => !t.renderer.enabled));
		Quaternion turn = a.First(p => p.tag == "Spoon").transform.rotation;
		Host.Step();
		// A found planet keeps spinning from one frame to the next.
		Assert.NotEqual(turn, a.First(p => p.tag == "Spoon").transform.rotation);
		Host.Run(6.5f);
		// After the end, the four found planets have been destroyed.
		Assert.Equal(4, a.Count(p => p == null));
	}

	void Recipe()
	{
		Launch("Recette", () =>
		{
			fin = Kid(root, "Menu", typeof(AfficherRecette));
			GameObject cauldron = At(Kid(root, "Cauldron", typeof(BoxCollider2D), typeof(DropIngredient)), 0, -3);
			for (int i = 0; i < 6; i++)
			{
				string food = new[] { "Carrot", "Fish", "Egg", "Apple", "Leek", "Bone" }[i];
				// Each ingredient sits under its own Line object, whose Animator receives the tick
				// trigger.
				b[i] = At(Kid(Kid(root, "Line", typeof(Animator)), food), i, 5, "Ingredients");
				At(Kid(root, "QuadIng"), i, 4, "QuadIng");
				(a[i] = At(Piece(root, food, typeof(Rigidbody2D), typeof(ScriptCafe)), i, 0, "Ing")).rigidbody2D.isKinematic = true;
			}
			Set(C<AfficherRecette>(fin), "cauldron", cauldron, "winFX", fx, "winSound", fx, "soundEchec", fail);
			Set(C<DropIngredient>(cauldron), "tag", "Ing", "menu", fin, "waterSplash", aux, "splashFX", aux, "smokeFX", aux);
		});
	}
	/// <summary>
	/// An ingredient counts as ticked when its line's animator got the Coche trigger.
	/// </summary>
	bool Ticked(int i) { return b[i].transform.parent.GetComponent<Animator>().triggers.Contains("Coche"); }

	[Fact]
	public void TheFourRecipeIngredientsDroppedInTheCauldronSplashAreTickedAndWin()
	{
		Recipe();
		// The recipe is the ingredients that were retagged IngPlaces and moved to the QuadIng row
		// at y = 4.
		int[] recipe = Enumerable.Range(0, 6).Where(i => b[i].tag == "IngPlaces" && b[i].transform.position.y == 4).ToArray();
		Assert.Equal(4, recipe.Length);
		foreach (int i in recipe)
		{
			Drop(a[i], C<AfficherRecette>(fin).cauldron);
			// Each correct drop starts the splash, lets the piece fall (no longer kinematic),
			// disables its ScriptCafe and ticks its line.
			Assert.True(C<ParticleSystem>(aux).isPlaying && !a[i].rigidbody2D.isKinematic && !C<ScriptCafe>(a[i]).enabled && Ticked(i));
		}
		Host.Run(2f);
		Assert.True(C<ParticleSystem>(fx).isPlaying && fx.audio.isPlaying && fail.audio.playCount == 0);
	}

	[Fact]
	public void ARecipeWithAWrongIngredientIsJudgedAtFourWithTheFailSound()
	{
		Recipe();
		// Sorting recipe ingredients first and skipping one gives three correct drops followed by
		// one wrong one.
		int[] drops = Enumerable.Range(0, 6).OrderBy(i => b[i].tag == "IngPlaces" ? 0 : 1).Skip(1).Take(4).ToArray();
		foreach (int i in drops)
		{
			// Nothing is judged before the fourth drop.
			Assert.Equal(0, fail.audio.playCount);
			Drop(a[i], C<AfficherRecette>(fin).cauldron);
		}
		Assert.False(Ticked(drops[3]));
		Host.Run(2f);
		Assert.True(fail.audio.isPlaying && !C<ParticleSystem>(fx).isPlaying);
	}

	[Fact]
	public void AStickerDraggedFromTheTrayMakesItsGridOverThePanelAndIsDeletedWhenDroppedBack()
	{
		GameObject tray = null, panel = null;
		Launch("Vignettes", () =>
		{
			panel = At(Kid(root, "Panel", typeof(BoxCollider2D), typeof(PanelVignette)), 0, 2);
			tray = Kid(root, "Tray", typeof(BoxCollider2D), typeof(AtelierVignette));
			for (int i = 0; i < 2; i++)
			{
				(a[i] = Kid(root, "Sticker" + i, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SimplePanGesture), typeof(Transformer2D), typeof(Vignette))).tag = "Vignette";
				C<SpriteRenderer>(a[i]).sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 400, 200), Vector2.zero);
			}
			Set(C<AtelierVignette>(tray), "vignettes", a.Take(2).ToList(), "posVignettes", new List<Vector3> { V(-2, -4), V(2, -4) });
		});
		Func<Vignette[]> all = GameObject.FindObjectsOfType<Vignette>;
		GameObject s = GameObject.Find("Sticker0(Clone)");
		// The tray shows a clone of each sticker, made at half scale.
		Assert.Equal(0.5f, s.transform.localScale.x);
		TouchHost.Press(s, Screen(s.transform.position));
		TouchHost.Move(Screen(V(0, 2)));
		Touch(s, tray, "OnTriggerExit2D");
		Touch(s, panel, "OnTriggerEnter2D");
		Host.Step();
		// Offsets of the grid copies from the dragged sticker, in units of 3.
		Vector3[] grid = all().Where(v => v.child).Select(v => (v.transform.position - s.transform.position) / 3).ToArray();
		// 24 distinct whole offsets within ±2 make a 5 × 5 grid with spacing 3, less its centre.
		Assert.Equal(24, grid.Distinct().Count(d => d.x % 1 == 0 && d.y % 1 == 0 && Mathf.Abs(d.x) <= 2 && Mathf.Abs(d.y) <= 2));
		Touch(s, panel, "OnTriggerExit2D");
		Host.Step();
		// Leaving the panel removes the grid copies, and five Vignette objects remain.
		Assert.Equal(5, all().Length);
		Touch(s, tray, "OnTriggerStay2D");
		TouchHost.Release();
		Touch(s, tray, "OnTriggerStay2D");
		Host.Step();
		// Dropped back on the tray, the dragged sticker is destroyed, and two Vignette objects
		// stand at the first tray position.
		Assert.True(s == null && all().Count(v => v.transform.position == V(-2, -4)) == 2);
	}
}
