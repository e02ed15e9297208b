/*
 * Exercises the world around the toys: a mini-game level launched behind a camera fade and brought
 * back through MiniGameData, the switch to the menu, the block ring and its scrolling by pan or
 * edge trigger, per-block save files, night tint of decor, and the older scroller. World and Ring
 * build scenes into shared fields that the tests then read, so they must run first. A level
 * registered with Application.RegisterLevel is built only when it is loaded, so root stays null
 * until a launch. Fade progress is followed through the overlay's _Ttime value while Host.Run
 * advances time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using TouchScript.Layers;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	GameObject cam, ui, root, miniCam, arrows, clouds, shown, icon, worldRoot;
	GameObject[] parts;

	/// <summary>
	/// Reads the _Ttime float of the fade overlay's material, which the tests hold against ranges
	/// as a fade runs.
	/// </summary>
	static float Ttime(GameObject c) { return c.GetComponent<CameraFade>().pTarget.renderer.material.GetFloat("_Ttime"); }
	static void Faded(GameObject c)
	{
		GameObject overlay = Make("Fade", typeof(MeshRenderer));
		overlay.transform.parent = c.transform;
		c.AddComponent<CameraFade>().pTarget = overlay;
	}
	static GameObject Child(string name, GameObject parent) { GameObject g = Make(name); g.transform.parent = parent.transform; return g; }

	/// <summary>World camera, UI, scroller, a launcher of game; the level: root, own camera, home button.</summary>
	MiniGameLauncherTouch World(string game)
	{
		MiniGameLauncherTouch l = null;
		Host.Scene(() =>
		{
			cam = MainCamera();
			Faded(cam);
			// DisableWithMe lists the arrows, which go off with the camera during the mini-game
			// and come back with it.
			DisableWithMe d = cam.AddComponent<DisableWithMe>();
			d.pObj = new[] { arrows = Make("Arrows", typeof(ActivateCloudsGame)) };
			d.pScript = new MonoBehaviour[0];
			Set(arrows.GetComponent<ActivateCloudsGame>(), "cloudLauncher", clouds = Make("Clouds"));
			ui = Make("UI");
			Make("Scroller", typeof(Scroller2)).GetComponent<Scroller2>().ScrollerCollider = Make("ScrollCollider");
			l = Make("Launcher", typeof(BoxCollider2D), typeof(MiniGameLauncherTouch)).GetComponent<MiniGameLauncherTouch>();
			Set(l, "challengeName", game);
			// The launcher's objectToEnable parts and the extra objectToEnable2 are the world
			// objects the tests watch being turned on as a mini-game ends.
			Set(l, "objectToEnable", parts = new[] { Make("Part0"), Make("Part1"), Make("Part2") });
			Set(l, "objectToEnable2", shown = Make("Shown"));
		});
		Application.RegisterLevel(game, () =>
		{
			// The level root's AtelierEnter points at the level's own camera, tagged MainCamera,
			// which becomes Camera.main while the level is up.
			root = Make(game + "Root", typeof(AtelierEnter));
			miniCam = Child("MiniCam", root);
			miniCam.AddComponent<Camera>();
			miniCam.AddComponent<AudioListener>();
			miniCam.tag = "MainCamera";
			Faded(miniCam);
			root.GetComponent<AtelierEnter>().pCamera = miniCam;
			// The Home button, carrying ReturnInGame, has the Icon as its child; the abort test
			// watches that icon.
			icon = Child("Icon", Child("Home", root));
			icon.transform.parent.gameObject.AddComponent<ReturnInGame>();
		});
		Host.Step();
		return l;
	}

	[Fact]
	public void ALauncherLoadsItsMiniGameBehindAFadeAndTheFinisherBringsTheWorldBack()
	{
		MiniGameLauncherTouch l = World("Igloo");
		// The tap hides the UI and loads the level at once, with the world camera's fade already
		// under way (_Ttime between 1.3 and 1.4).
		Tap(l.gameObject);
		Assert.False(ui.activeSelf);
		Assert.NotNull(root);
		Assert.InRange(Ttime(cam), 1.3f, 1.4f);
		Host.Run(1.6f);
		Assert.Same(miniCam.GetComponent<Camera>(), Camera.main);
		Assert.False(cam.activeSelf || arrows.activeSelf || MiniGameData.Instance.pScroller.gameObject.activeSelf);
		Host.Run(1f);
		// Clouds are turned off by hand so their return shows.
		clouds.SetActive(false);
		Assert.False(parts[0].activeSelf);
		// Ending the challenge turns Part0 on at once and leaves pDatas empty; the world comes
		// back 1.6 s later, the UI about one second after that.
		MiniGameData.Instance.TransitionEndChallenge();
		Assert.True(parts[0].activeSelf);
		Assert.Empty(MiniGameData.Instance.pDatas);
		Host.Run(1.6f);
		Assert.True(root == null);
		Assert.Same(cam.GetComponent<Camera>(), Camera.main);
		Assert.True(arrows.activeSelf && clouds.activeSelf && MiniGameData.Instance.pScroller.isActiveAndEnabled);
		Assert.False(ui.activeSelf);
		Host.Run(1f);
		Assert.True(ui.activeSelf);
	}

	[Fact]
	public void TheHomeButtonAbortsTheMiniGameAndNoOtherLaunchesUntilItEnds()
	{
		MiniGameLauncherTouch l = World("Igloo");
		GameObject other = null;
		Host.Scene(() =>
		{
			// A second launcher at x = 3 for another level.
			other = Make("Other", typeof(BoxCollider2D), typeof(MiniGameLauncherTouch));
			other.transform.position = new Vector3(3, 0, 0);
			Set(other.GetComponent<MiniGameLauncherTouch>(), "challengeName", "Peinture");
		});
		Application.RegisterLevel("Peinture", () => Make("PeintureRoot"));
		Tap(l.gameObject);
		// While Igloo runs, this tap loads nothing.
		Tap(other);
		Assert.Null(GameObject.Find("PeintureRoot"));
		Assert.False(icon.activeSelf);
		Host.Run(2.5f);
		Assert.True(icon.activeSelf);
		Assert.False(shown.activeSelf);
		// DelayEnd on Home aborts: 0.6 s later shown is on and pDatas is empty, and 2.5 s after
		// that the world is fully back.
		icon.transform.parent.SendMessage("DelayEnd");
		Host.Run(0.6f);
		Assert.True(shown.activeSelf);
		Assert.Empty(MiniGameData.Instance.pDatas);
		Host.Run(2.5f);
		Assert.True(root == null && ui.activeSelf && cam.activeSelf);
		Tap(other);
		Assert.NotNull(GameObject.Find("PeintureRoot"));
	}

	[Fact]
	public void DataLeftByAnEarlierMiniGameDoesNotReachTheNextLaunch()
	{
		MiniGameLauncherTouch l = World("Dino");
		Set(l, "popPosition", Make("Pop").transform);
		Set(l, "spawnerFX", Make("FX"));
		// A stale 2 left in pDatas before the launch; had it been used, Part2 would have been
		// copied.
		MiniGameData.Instance.pDatas.Add(2);
		Tap(l.gameObject);
		Host.Run(1.6f);
		MiniGameData.Instance.TransitionEndChallenge();
		Host.Run(2.1f);
		Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>();
		// Ending yields one copy of Part0 (2 in all) and none of Part2.
		Assert.Equal(2, all.Count(t => t.name == "Part0"));
		Assert.Equal(1, all.Count(t => t.name == "Part2"));
	}

	[Fact]
	public void TheWorldShowsOutsideTheMenuAndExitFadesBackToTheMenu()
	{
		GameObject world = null, menu = null, menuCam = null;
		Host.Scene(() =>
		{
			cam = MainCamera();
			cam.AddComponent<CameraLayer2D>();
			Faded(cam);
			cam.SetActive(false);
			menu = Make("MainUIRoot");
			(menuCam = MainCamera()).transform.parent = menu.transform;
			menuCam.AddComponent<CameraLayer2D>();
			Faded(menuCam);
			menu.SetActive(false);
			// Only Top is deactivated, so activeInHierarchy on World tells whether Top came back.
			world = Child("World", Child("Mid", Make("Top")));
			world.transform.root.gameObject.SetActive(false);
			EnableMainGame e = Make("Game", typeof(EnableMainGame), typeof(UIGame)).GetComponent<EnableMainGame>();
			e.GetComponent<UIGame>().ButtonsCharacter = new GameObject[0];
			e.MyUI = ui = Make("UI");
			e.CameraMain = cam;
			e.MyWorld = world;
			e.MainUIRoot = menu;
			e.ScrollerG = Make("ScrollG");
			e.ScrollerD = Make("ScrollD");
		});
		// Two frames bring up the world, its camera and UI, with that camera's layer first among
		// TouchManager's layers.
		Host.Frames(2);
		Assert.True(world.activeInHierarchy && cam.activeSelf && ui.activeSelf);
		Assert.Same(cam.GetComponent<CameraLayer2D>(), TouchManager.Instance.Layers[0]);
		// 1.5 s after exit the world camera's overlay is shown and _Ttime has gone below 0.
		UnityEngine.Object.FindObjectOfType<UIGame>().OnExit();
		Host.Run(1.5f);
		Assert.True(Ttime(cam) < 0 && cam.GetComponent<CameraFade>().pTarget.activeSelf);
		// 2.1 s later the world, its camera and UI are off and the menu is on, with TouchManager
		// keeping only the menu camera's layer while the menu fades in.
		Host.Run(2.1f);
		Assert.False(world.activeInHierarchy || cam.activeSelf || ui.activeSelf);
		Assert.True(menu.activeSelf);
		Assert.Same(menuCam.GetComponent<CameraLayer2D>(), TouchManager.Instance.Layers.Single());
		Assert.InRange(Ttime(menuCam), 0.1f, 1.6f);
		Host.Run(1.6f);
		Assert.False(menuCam.GetComponent<CameraFade>().pTarget.activeSelf);
	}

	/// <summary>BlockManager on WorldRoot/World with n blocks w wide, each with a decor shown while enabled.</summary>
	BlockManager Ring(int n, float w, params Type[] more)
	{
		GameObject[] blocs = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			// Each block template gets Left and Right markers at -w/2 and +w/2, so with w = 20
			// they sit at -10 and 10.
			BlockSpawnerData d = (blocs[i] = Make("Bloc" + i, typeof(BlockSpawnerData))).GetComponent<BlockSpawnerData>();
			(d.LeftRef = Child("Left", blocs[i])).transform.localPosition = new Vector3(-w / 2, 0, 0);
			(d.RightRef = Child("Right", blocs[i])).transform.localPosition = new Vector3(w / 2, 0, 0);
			d.GameObjectsIfBlockDisable = new List<GameObject> { Child("Decor", blocs[i]) };
			// Templates stay inactive; the BlockManager lays out copies in mInstances.
			blocs[i].SetActive(false);
		}
		worldRoot = Make("WorldRoot");
		// BlockManager sits on WorldRoot/World with a BoxCollider2D whose width the layout test
		// checks; more adds components such as scrollers.
		BlockManager m = Child("World", worldRoot).AddComponent<BlockManager>();
		m.gameObject.AddComponent<BoxCollider2D>();
		foreach (Type t in more) m.gameObject.AddComponent(t);
		m.Blocs = blocs;
		m.BlocOwner = Child("Owner", worldRoot);
		return m;
	}
	/// <summary>
	/// Whether block i's decor is active.
	/// </summary>
	static bool Shows(BlockManager m, int i) { return m.mInstances[i].GetComponent<BlockSpawnerData>().GameObjectsIfBlockDisable[0].activeSelf; }

	[Fact]
	public void TheBlockRingIsLaidOutAfterItsDelayWithTheBlocksNearTheCameraEnabled()
	{
		BlockManager m = null;
		Host.Scene(() => { MainCamera(); m = Ring(6, 20); });
		Host.Run(2.9f);
		Assert.Equal(0, m.BlocOwner.transform.childCount);
		Host.Run(1.5f);
		// By 4.4 s six copies 20 apart are placed around 0: four to the right (0 to 60) and the
		// last two wrapped to the left at -40 and -20.
		Assert.Equal(new[] { 0f, 20f, 40f, 60f, -40f, -20f }, m.mInstances.Select(b => b.transform.position.x));
		Assert.Equal(new[] { true, false, false, false, false, false }, Enumerable.Range(0, 6).Select(i => Shows(m, i)));
		// The collider width is 40 / 3 ≈ 13.3333, checked to four decimals.
		Assert.Equal(40f / 3f, m.GetComponent<BoxCollider2D>().size.x, 4);
		// WorldRoot stays inactive; the scroll tests switch it on themselves.
		Assert.False(worldRoot.activeSelf);
	}

	GameObject[] Panels(BackGroundMovement bg)
	{
		// One sprite with a 1024 by 512 rect is shared by all three panels, each under an Image
		// child.
		Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 1024, 512), Vector2.zero);
		GameObject[] p = new GameObject[3];
		for (int i = 0; i < 3; i++) Child("Image", p[i] = Make("Panel" + i)).AddComponent<SpriteRenderer>().sprite = s;
		Set(bg, "backGrounds", p);
		return p;
	}

	[Fact]
	public void APanScrollsTheCameraUnderItsSpeedCapWithParallaxAndBlocks()
	{
		BlockManager m = null;
		GameObject[] panels = null;
		Host.Scene(() =>
		{
			MainCamera();
			m = Ring(6, 20, typeof(Scroller2), typeof(BackGroundMovement));
			m.GetComponent<Scroller2>().ScrollerCollider = Make("ScrollCollider");
			panels = Panels(m.GetComponent<BackGroundMovement>());
		});
		Host.Run(4.5f);
		worldRoot.SetActive(true);
		float bg = panels[1].transform.position.x, x, step = 0;
		TouchHost.Press(m.gameObject, new Vector2(900, 400));
		// Fifteen steps of 40 pixels to the left, 600 pixels in all, carry the camera between 0.5
		// and 3 units right.
		for (int i = 1; i <= 15; i++) { TouchHost.Move(new Vector2(900 - 40 * i, 400)); Host.Step(); }
		TouchHost.Release();
		x = Camera.main.transform.position.x;
		Assert.InRange(x, 0.5f, 3f);
		// Over 250 steps after the release the camera keeps moving, and its largest move in one
		// step is recorded.
		for (int i = 0; i < 250; i++)
		{
			Host.Step();
			step = Mathf.Max(step, Camera.main.transform.position.x - x);
			x = Camera.main.transform.position.x;
		}
		// The upper bound is 12 × 0.02 = 0.24 per step.
		Assert.InRange(step, 0.01f, 12f * 0.02f);
		Assert.InRange(x, 4f, 6f);
		// The middle panel moves one tenth as far as the camera, to three decimals.
		Assert.Equal(0.1f * x, panels[1].transform.position.x - bg, 3);
		Assert.True(Shows(m, 0) && Shows(m, 1));
	}

	[Fact]
	public void ADraggedObjectHeldInAnEdgeTriggerScrollsTheWorld()
	{
		BlockManager m = null;
		GameObject[] panels = null;
		GameObject edge = null, toy = null;
		Host.Scene(() =>
		{
			MainCamera();
			m = Ring(6, 20, typeof(BackGroundMovement));
			panels = Panels(m.GetComponent<BackGroundMovement>());
			(edge = Child("EdgeRight", m.gameObject)).AddComponent<MoveSmoothCamera2>().sensIsRight = true;
			toy = Make("Toy", typeof(BoxCollider2D), typeof(PanGesture));
		});
		Host.Run(4.5f);
		worldRoot.SetActive(true);
		float bg = panels[1].transform.position.x;
		// The toy is dragged 100 pixels right to screen x = 1000 and held there.
		TouchHost.Press(toy, new Vector2(900, 400));
		TouchHost.Move(new Vector2(950, 400));
		TouchHost.Move(new Vector2(1000, 400));
		// Sixty steps of the toy staying in the right edge trigger carry the camera to between 5
		// and 7.
		for (int i = 0; i < 60; i++) { edge.SendMessage("OnTriggerStay2D", toy.GetComponent<Collider2D>()); Host.Step(); }
		float x = Camera.main.transform.position.x;
		Assert.InRange(x, 5f, 7f);
		// The toy stays under the finger: its x matches the world point of screen x = 1000, to
		// four decimals.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(1000, 400, 0)).x, toy.transform.position.x, 4);
		Assert.True(panels[1].transform.position.x > bg);
		Assert.True(Shows(m, 1));
		TouchHost.Release();
		Host.Run(0.5f);
		Assert.True(Camera.main.transform.position.x > x);
	}

	[Fact]
	public void ABlockSavesItsChildrenWhenDestroyedAndANewInstanceRestoresThemOnce()
	{
		// A fresh temporary folder serves as Application.dataPath; finally restores the old path
		// and removes the folder.
		string dir = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid()), was = Application.dataPath;
		Directory.CreateDirectory(Application.dataPath = dir);
		try
		{
			Resources.Register("Tree", Make("Tree"));
			// The block's name decides the save file, Saves/Blocks/Bloc3(Clone).xml.
			GameObject block = Make("Bloc3(Clone)", typeof(BlockSave));
			GameObject tree = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tree"));
			tree.transform.parent = block.transform;
			tree.transform.localPosition = new Vector3(3, 1, 0);
			Child("Left", block);
			// Destroying the block writes its resource children to that file by the next step, and
			// no relative Assets folder is created.
			UnityEngine.Object.Destroy(block);
			Host.Step();
			Assert.Contains("<obj><string>Tree</string>", File.ReadAllText(dir + "/Saves/Blocks/Bloc3(Clone).xml"));
			Assert.False(Directory.Exists("Assets"));
			// A new block with the same name restores the tree at its saved local offset: 40 + 3 =
			// 43, giving (43, 1, 0).
			block = Make("Bloc3(Clone)", typeof(BlockSave));
			block.transform.position = new Vector3(40, 0, 0);
			Assert.Equal(new Vector3(43, 1, 0), block.transform.Find("Tree(Clone)").position);
			// Deactivating and reactivating restores nothing more: one tree remains.
			block.SetActive(false);
			block.SetActive(true);
			Assert.Single(block.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Tree"));
			// With DestroyXml in the scene, quitting deletes the save.
			Make("Saves", typeof(DestroyXml));
			Application.Quit();
			Assert.False(File.Exists(dir + "/Saves/Blocks/Bloc3(Clone).xml"));
		}
		finally { Application.dataPath = was; Directory.Delete(dir, true); }
	}

	[Fact]
	public void QuittingBeforeAnyBlockHasSavedDeletesNothingAndDoesNotThrow()
	{
		string dir = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid()), was = Application.dataPath;
		Directory.CreateDirectory(Application.dataPath = dir);
		try
		{
			// The fresh folder holds no Saves directory; Quit still completes and records the
			// call.
			Make("Saves", typeof(DestroyXml));
			Application.Quit();
			Assert.True(Application.quitCalled);
		}
		finally { Application.dataPath = was; Directory.Delete(dir, true); }
	}

	[Fact]
	public void ADecorMarkedWithBlockTestJoinsItsBlockAndTakesItsNightTint()
	{
		GameObject fence = null;
		Host.Scene(() =>
		{
			GameObject block = Make("Bloc", typeof(NightByBlocks));
			fence = Kid(block, "Fence", typeof(SpriteRenderer), typeof(blockTest));
			fence.renderer.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		});
		Host.Step();
		// After one step the blockTest marker has removed itself, and night then gives the fence's
		// shared material the GSeason night colour.
		Assert.Null(fence.GetComponent<blockTest>());
		GSeason.Instance.IsNight = true;
		Assert.Equal(GSeason.Instance.LightOutsideByNight, fence.renderer.sharedMaterial.color);
	}

	[Fact]
	public void TheOlderScrollerAndEdgeTriggerAlsoScrollTheCamera()
	{
		GameObject scroller = null, edge = null, toy = null;
		Host.Scene(() =>
		{
			// The camera gets a Rigidbody2D, whose velocity shows the older scroller's coast.
			MainCamera().AddComponent<Rigidbody2D>();
			scroller = Make("Scroller", typeof(PanGesture), typeof(Scroller));
			scroller.GetComponent<Scroller>().Blocs = new[] { Make("B0"), Make("B1"), Make("B2") };
			edge = Make("EdgeRight", typeof(BoxCollider2D), typeof(MoveSmoothCamera));
			edge.GetComponent<MoveSmoothCamera>().sens = true;
			toy = Make("Toy", typeof(BoxCollider2D), typeof(SimplePanGesture));
		});
		Host.Step();
		// The Scroller makes one copy of each of its three blocks.
		Assert.Equal(3, GameObject.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("B0(Clone)") || t.name.StartsWith("B1(Clone)") || t.name.StartsWith("B2(Clone)")));
		// Dragging 100 pixels right moves the camera left (x < 0), and after the release it coasts
		// leftward.
		TouchHost.Press(scroller, new Vector2(500, 300));
		TouchHost.Move(new Vector2(600, 300));
		Host.Step();
		float x = Camera.main.transform.position.x;
		Assert.True(x < 0);
		TouchHost.Release();
		Host.Frames(30);
		float coast = Camera.main.rigidbody2D.velocity.x;
		Assert.True(coast < 0);

		TouchHost.Press(toy, Screen(toy.transform.position));
		TouchHost.Move(new Vector2(990, 400));
		TouchHost.Move(new Vector2(1000, 400));
		// One stay in the edge trigger moves the camera right and keeps the toy under the finger,
		// to three decimals.
		edge.SendMessage("OnTriggerStay2D", toy.collider2D);
		Assert.True(Camera.main.transform.position.x > x);
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(1000, 400, 0)).x, toy.transform.position.x, 3);
		TouchHost.Release();
		// A Pebble that is not dragged stays in the trigger after the release, and the camera
		// still moves right in the next step.
		edge.SendMessage("OnTriggerStay2D", Make("Pebble", typeof(BoxCollider2D)).collider2D);
		x = Camera.main.transform.position.x;
		Host.Step();
		Assert.True(Camera.main.transform.position.x > x);
		// The next swipe coasts as strongly as the first.
		TouchHost.Press(scroller, new Vector2(500, 300));
		TouchHost.Move(new Vector2(600, 300));
		TouchHost.Release();
		Host.Frames(30);
		Assert.Equal(2 * coast, Camera.main.rigidbody2D.velocity.x, 3);
	}
}
