/*
 * Checks the small helper behaviours one test at a time: the pooled audio bank and its touch and
 * playlist players, animation and message relays, pooled effects on triggers, timed disabling and
 * self-destruction, screen anchoring, sorting layers, turning helpers, VirtualPrefab and the FPS
 * label. Sounds builds the audio setup the sound tests share: a camera with the listener, an
 * AudioSourceManager whose pool is the sources on its own object, and an AudioBank at a chosen x.
 * Add makes an object with extra components and returns the one asked for, so a test can build and
 * configure a part in one expression. Checks read recorded values such as playCount, triggers and
 * played to see what a helper asked of an AudioSource or Animator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PrefabInPrefabAsset;
using TouchScript;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	AudioSource[] pool;
	AudioBank bank;

	static void Near(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, e + " != " + a); }
	static AudioClip Clip(string n, float len = 1f) { return new AudioClip { name = n, length = len }; }
	/// <summary>
	/// T is added after the extra types, and that component is what is returned.
	/// </summary>
	static T Add<T>(string name, params Type[] more) where T : Component { return Make(name, more.Concat(new[] { typeof(T) }).ToArray()).GetComponent<T>(); }

	/// <summary>Camera with the listener, a manager of n pooled sources, a bank at x.</summary>
	void Sounds(int n, float x = 0)
	{
		MainCamera().AddComponent<AudioListener>();
		AudioSourceManager m = Add<AudioSourceManager>("Sources");
		// Targeting its own object makes the sources added next the manager's pool.
		m.Target = m.gameObject;
		for (int i = 0; i < n; i++) m.gameObject.AddComponent<AudioSource>();
		pool = m.GetComponents<AudioSource>();
		bank = Add<AudioBank>("Bank", typeof(AudioSource));
		bank.transform.position = new Vector3(x, 0, 0);
	}

	[Fact]
	public void BankPlaysClipsOnPooledSourcesInTurnOnceThePoolIsThreeSecondsOld()
	{
		Host.Scene(() => Sounds(3));
		// At 2.9 s the pool is not yet three seconds old, so the early clip plays nowhere.
		Host.Run(2.9f);
		bank.SendMessage("PlayAudioClip", Clip("Early"));
		Assert.All(pool, s => Assert.Equal(0, s.playCount));
		Host.Run(0.2f);
		AudioClip[] c = { Clip("1"), Clip("2"), Clip("3"), Clip("4") };
		foreach (AudioClip x in c) bank.SendMessage("PlayAudioClip", x);
		// Four clips on three sources wrap around, leaving clips 3, 4 and 2 on sources 0, 1 and 2.
		Assert.Equal(new[] { c[2], c[3], c[1] }, pool.Select(s => s.clip));
		Assert.True(pool[1].isPlaying && pool[1].volume == 1f);
	}

	[Fact]
	public void TapsPlayTheirClipAndListsPlayInTurn()
	{
		PlayAudioTouch one = null; PlayAudioListOnTouch list = null; PlayAudioOnTouchSansCafe cafe = null; PlayAudio radio = null;
		AudioClip a = Clip("A", 0.5f), b = Clip("B", 0.5f), c = Clip("C");
		Host.Scene(() =>
		{
			Sounds(1);
			(radio = Add<PlayAudio>("Radio")).autostart = true;
			radio.sounds = new List<AudioClip> { a, b };
			(one = Add<PlayAudioTouch>("One", typeof(BoxCollider2D), typeof(AudioBank))).clip = c;
			(list = Add<PlayAudioListOnTouch>("List", typeof(BoxCollider2D), typeof(AudioSource))).audioResources = new[] { a, b };
			(cafe = Add<PlayAudioOnTouchSansCafe>("Cafe", typeof(BoxCollider2D))).audioClip = b;
		});
		Host.Run(3.1f);
		// With two half-second clips, by 3.1 s the radio has played both, and 1.5 s later it has
		// started the list again from a.
		Assert.True(radio.audio.playCount == 2 && radio.audio.clip == b);
		Host.Run(1.5f);
		Assert.True(radio.audio.playCount == 3 && radio.audio.clip == a);
		Tap(one.gameObject);
		Assert.Equal(c, pool[0].clip);
		// The list player moves on one clip per tap and wraps back to the first.
		foreach (AudioClip x in new[] { a, b, a }) { Tap(list.gameObject); Assert.Equal(x, list.audio.clip); }
		Tap(cafe.gameObject);
		Assert.True(cafe.audio.isPlaying && cafe.audio.clip == b);
	}

	[Fact]
	public void BankVariesPitchFadesWithDistanceAndHoldsARepeatForHalfTheClip()
	{
		AudioClip pop = Clip("Pop", 2f);
		Host.Scene(() => Sounds(1, 6));
		Host.Run(3.1f);
		List<float> pitches = new List<float>();
		// Twenty random pitches must all lie between 0.8 and 1.2 and spread more than 0.3 apart.
		for (int i = 0; i < 20; i++) { bank.PlayAudioClip(Clip("P" + i)); pitches.Add(pool[0].pitch); }
		Assert.True(pitches.Min() >= 0.8f && pitches.Max() <= 1.2f && pitches.Max() - pitches.Min() > 0.3f);
		// At x = 6 from the listener the volume is expected to be 0.5; at x = 11 the looping
		// source drops to 0.
		Assert.Equal(0.5f, pool[0].volume, 3);
		bank.PlayAudioClipLooping(Clip("Loop"));
		bank.transform.position = new Vector3(11, 0, 0);
		Host.Step();
		Assert.True(bank.audioSource.loop && bank.audioSource.isPlaying && bank.audioSource.volume == 0f);
		bank.isPitch = bank.computeVolume = false;
		bank.autoPreventAudio = true;
		bank.PlayAudioClip(pop);
		Assert.True(pool[0].pitch == 1f && pool[0].volume == 1f);
		Host.Run(0.9f);
		bank.PlayAudioClip(pop);
		// With autoPreventAudio, the 2 s clip cannot be repeated for half its length: the replay
		// at 0.9 s is dropped (still 21 plays) and the one at 1.1 s goes through (22).
		Assert.Equal(21, pool[0].playCount);
		Host.Run(0.2f);
		bank.PlayAudioClip(pop);
		Assert.Equal(22, pool[0].playCount);
	}

	[Fact]
	public void AnimationHelpersSetTriggersAndStates()
	{
		Animator dd = null, target = null, child = null, bird = null; PlayAnimFromAnim relay = null;
		Host.Scene(() =>
		{
			dd = Add<Animator>("Toy", typeof(SetAnimationDD));
			target = Add<Animator>("Target");
			SetDefaultAnimation fade = Add<SetDefaultAnimation>("Fade");
			fade.target = target.gameObject; fade.animationName = "Idle";
			(relay = Add<PlayAnimFromAnim>("Relay")).pObjTarget = target.gameObject;
			(child = Add<Animator>("Child")).transform.parent = relay.transform;
			(bird = Add<Animator>("Bird", typeof(RandomStartAnim))).state = "Fly";
		});
		// OnEvent makes SetAnimationDD fire Drag, and SetDefaultAnimation has already played Idle
		// on its target.
		dd.SendMessage("OnEvent");
		Assert.Equal(new[] { "Drag" }, dd.triggers);
		Assert.Equal(new[] { "Idle" }, target.played);
		relay.SendMessage("PlayAnim", "Jump");
		relay.SendMessage("PlayAnimInFirstChild", "Wave");
		Assert.True(target.state == "Jump" && child.state == "Wave");
		// RandomStartAnim replays the bird's current state once, at a normalized time between 0.1
		// and 1.
		Assert.Equal(new[] { "Fly" }, bird.played);
		Assert.InRange(bird.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.1f, 1f);
	}

	[Fact]
	public void MessageHelpersForwardTheirCalls()
	{
		GameObject button = null, shown = null, hidden = null, quiet = null; Renderer lamp = null, off = null; SendMessageToObject relay = null;
		Host.Scene(() =>
		{
			MainCamera();
			hidden = Make("Hidden");
			(shown = Make("Shown")).SetActive(false);
			FunctionActivate act = Add<FunctionActivate>("Switcher");
			act.objToActive.Add(shown); act.objToDesactive.Add(hidden);
			CallBackOnTouch cb = Add<CallBackOnTouch>("Button", typeof(BoxCollider2D));
			cb.Target = act.gameObject; cb.Function = "ExecuteActivation"; button = cb.gameObject;
			lamp = Add<SpriteRenderer>("Lamp", typeof(NewBehaviourScript)); off = Add<SpriteRenderer>("Off", typeof(NewBehaviourScript));
			foreach (Renderer r in new[] { lamp, off }) { r.enabled = false; r.GetComponent<NewBehaviourScript>().Objet = r.gameObject; }
			(relay = Add<SendMessageToObject>("Relay")).target = new[] { lamp.gameObject, off.gameObject };
			quiet = Make("Quiet", typeof(AudioSource), typeof(Light), typeof(DisableObject));
			// DisableObject disables the listed components by type name; the AudioSource goes off,
			// the unlisted Light stays on, and the Transform and unknown names must not stop it.
			quiet.GetComponent<DisableObject>().pComponents = new[] { "AudioSource", "Transform", "Nothing" };
			SendMessageOnEnable s = Add<SendMessageOnEnable>("Sender");
			s.objectName = "Quiet"; s.message = "ActionDisable";
		});
		Assert.True(!quiet.audio.enabled && quiet.light.enabled);
		// The button calls ExecuteActivation on its target, which shows and hides its two lists.
		Tap(button);
		Assert.True(shown.activeSelf && !hidden.activeSelf);
		off.gameObject.SetActive(false);
		// The relay sends EnableRenderer to each of its targets, and the inactive one is left
		// disabled.
		relay.gameObject.SendMessage("SendMessage", "EnableRenderer");
		Assert.True(lamp.enabled && !off.enabled);
	}

	[Fact]
	public void DisableWithMeMirrorsItsStateOntoItsLists()
	{
		DisableWithMe me = null;
		Host.Scene(() =>
		{
			me = Add<DisableWithMe>("Me");
			(me.pObj = new[] { Make("Panel"), null })[0].SetActive(false);
			(me.pScript = new[] { Add<RandomStartAnim>("Lamp") })[0].enabled = false;
		});
		// Enabling mirrors onto the lists, turning the panel and script on and skipping the null
		// entry; disabling turns both off again.
		Assert.True(me.pObj[0].activeSelf && me.pScript[0].enabled);
		me.gameObject.SetActive(false);
		Assert.False(me.pObj[0].activeSelf || me.pScript[0].enabled);
	}

	[Fact]
	public void SolidColliderShowsTheNextPooledEffectWhereItEnters()
	{
		ActiveOnTrigger water = null;
		Host.Scene(() =>
		{
			GameObject splash = Make("Splash");
			splash.transform.position = new Vector3(0, 0, 3);
			splash.SetActive(false);
			water = Add<ActiveOnTrigger>("Water", typeof(BoxCollider2D));
			water.objects.Add(new ObjPool.s_effects { obj = splash, enableOnObj = true, instNb = 2 });
		});
		Host.Step();
		Transform fx = water.transform.Find("Water_contEffects");
		// After a step the pool holds instNb copies under a container named after the collider.
		Assert.Equal(2, fx.childCount);
		Collider2D ball = Add<BoxCollider2D>("Ball"), drop = Add<CircleCollider2D>("Drop");
		drop.isTrigger = true;
		water.SendMessage("OnTriggerEnter2D", drop);
		// A trigger collider entering does not use an effect.
		Assert.False(fx.GetChild(0).gameObject.activeSelf);
		foreach (Vector3 at in new[] { new Vector3(2, 1, 0), new Vector3(-1, 0, 0) }) { ball.transform.position = at; water.SendMessage("OnTriggerEnter2D", ball); }
		Assert.True(fx.GetChild(0).gameObject.activeSelf && fx.GetChild(1).gameObject.activeSelf);
		// Each solid collider takes the next effect, placed at its x and y but keeping the
		// effect's own z of 3.
		Near(new Vector3(2, 1, 3), fx.GetChild(0).position);
		Near(new Vector3(-1, 0, 3), fx.GetChild(1).position);
	}

	[Fact]
	public void SpecificItemFiresItsTriggerAndIsDestroyedOrHidden()
	{
		ScriptCafe2 cafe = null; Collider2D cup = null, spoon = null, fork = null;
		Host.Scene(() =>
		{
			cafe = Add<ScriptCafe2>("Sink", typeof(Animator), typeof(InteractWithSpecificItem));
			cup = Add<BoxCollider2D>("Cup"); spoon = Add<BoxCollider2D>("Spoon"); fork = Add<BoxCollider2D>("Fork");
			cafe.ItemsToWait = new List<GameObject> { cup.gameObject, spoon.gameObject };
			cafe.MustBeDestroyed = true;
		});
		// An item that isn't listed is ignored; a listed one fires a trigger named after it, then
		// is destroyed or hidden as the flags say.
		cafe.SendMessage("OnTriggerEnter2D", fork);
		cafe.SendMessage("OnTriggerEnter2D", cup);
		Host.Step();
		Assert.False(cup.gameObject);
		cafe.MustBeDestroyed = false; cafe.MustBeHidden = true;
		cafe.SendMessage("OnTriggerEnter2D", spoon);
		Assert.True(!spoon.gameObject.activeSelf && fork.gameObject.activeSelf);
		Assert.Equal(new[] { "Cup", "Spoon" }, cafe.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void SelfDestructionEndsItsObjectAndRestartsOnReenableWhenAsked()
	{
		SelfDestruction again = null, once = null;
		Host.Scene(() => { (again = Add<SelfDestruction>("Again")).restartTimerOnEnable = true; once = Add<SelfDestruction>("Once"); });
		Host.Run(1.5f);
		again.gameObject.SetActive(false);
		again.gameObject.SetActive(true);
		Host.Run(0.6f);
		// Once ends by 2.1 s; again, restarted at 1.5 s, is still there 1.9 s after the restart
		// and gone after 2.1 s.
		Assert.True(!once && again);
		Host.Run(1.3f);
		Assert.True(again);
		Host.Run(0.2f);
		Assert.False(again);
	}

	[Fact]
	public void AutoDisableHidesOrDestroysAfterItsDelayButOnlyHidesTheWaterSplash()
	{
		Transform house = null;
		Host.Scene(() =>
		{
			(house = Make("House").transform).gameObject.layer = LayerMask.NameToLayer("HouseOutside");
			foreach (string n in new[] { "Fx", "Smoke", "FX_Watersplash" })
			{
				AutoDisable d = Add<AutoDisable>(n);
				d.transform.parent = house;
				Set(d, "delay", 0.5f); Set(d, "isDestroy", n != "Fx");
			}
		});
		GameObject[] fx = house.Cast<Transform>().Select(t => t.gameObject).ToArray();
		Host.Frames(2);
		// Two frames in, the Smoke child has moved from the house's layer to DefaultOutside.
		Assert.Equal(LayerMask.NameToLayer("DefaultOutside"), fx[1].layer);
		Host.Run(0.4f);
		Assert.True(fx.All(g => g.activeSelf));
		Host.Run(0.1f);
		// After 0.5 s, Fx is only hidden, Smoke is destroyed, and FX_Watersplash is hidden even
		// though its isDestroy is set.
		Assert.True(fx[0] && !fx[0].activeSelf && !fx[1] && fx[2] && !fx[2].activeSelf);
	}

	[Fact]
	public void ScreenAnchorPlacesItsStripAndSizesItsCollider()
	{
		PositionOnScreen2 edge = null;
		Host.Scene(() =>
		{
			MainCamera();
			(edge = Add<PositionOnScreen2>("Edge", typeof(BoxCollider2D))).posScreen = new Vector3(1, 1, 0);
			edge.transform.position = new Vector3(0, 0, 2);
		});
		Host.Step();
		// With posScreen (1, 1) the collider is expected to be 4/3 by 10, with the object at x 6
		// and its z of 2 kept.
		Near(new Vector2(4f / 3f, 10), edge.GetComponent<BoxCollider2D>().size);
		Near(new Vector3(6, 0, 2), edge.transform.position);
	}

	[Fact]
	public void SortingHelpersPutParticlesAndTouchedTreesOnTheirLayers()
	{
		SetParticleOrder sparks = null; FX_CustomSortingLayer smoke = null; GameObject toy = null;
		Host.Scene(() =>
		{
			MainCamera();
			sparks = Add<SetParticleOrder>("Sparks", typeof(ParticleSystem));
			sparks.layerName = "FX"; sparks.sortingOrder = 7;
			(smoke = Add<FX_CustomSortingLayer>("Smoke", typeof(ParticleSystem))).sortingLayerName = "Sky";
			toy = Make("Toy", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ObjectTouch));
			foreach (string n in new[] { "Body", "Wheel" }) { Renderer r = Add<SpriteRenderer>(n); r.transform.parent = toy.transform; r.sortingLayerName = "Objects"; }
		});
		Host.Step();
		// Both particle helpers put their renderer on the layer they are given; SetParticleOrder
		// also sets the order.
		Assert.True(sparks.renderer.sortingLayerName == "FX" && sparks.renderer.sortingOrder == 7 && smoke.renderer.sortingLayerName == "Sky");
		TouchHost.Press(toy, Screen(toy.transform.position));
		Func<string> layers = () => string.Join(",", toy.GetComponentsInChildren<Renderer>().Select(r => r.sortingLayerName));
		// Pressing the toy moves every child renderer to FirstPlan, and releasing it puts them
		// back on Objects.
		Assert.Equal("FirstPlan,FirstPlan", layers());
		TouchHost.Release();
		Assert.Equal("Objects,Objects", layers());
	}

	[Fact]
	public void TurningHelpersTurnTheirObjects()
	{
		LookAtTarget2D arrow = null; OrientObject flag = null;
		Transform[] flames = new Transform[3];
		Host.Scene(() =>
		{
			(arrow = Add<LookAtTarget2D>("Arrow")).target = Make("Goal");
			arrow.target.transform.position = new Vector3(-2, 0, 0);
			GameObject torch = Make("Torch");
			torch.transform.eulerAngles = new Vector3(0, 0, 120);
			string[] to = { "Up", "Down", "Forward" };
			for (int i = 0; i < 3; i++) Set((flames[i] = Kid(torch, "Flame", typeof(KeepFXDirection)).transform).GetComponent<KeepFXDirection>(), "direction", to[i]);
			(flag = Add<OrientObject>("Flag")).joint = Add<DistanceJoint2D>("Rope");
			flag.joint.connectedBody = Add<Rigidbody2D>("Weight");
		});
		flag.joint.transform.localEulerAngles = new Vector3(0, 0, 30);
		Host.Step();
		// With the goal at (-2, 0), the arrow is expected to turn 90 degrees.
		Assert.Equal(90f, arrow.transform.eulerAngles.z, 3);
		// Each flame's local z axis, along which particles emit, points its way in the world; "Forward" is no turn at all.
		Near(Vector3.up, flames[0].rotation * Vector3.forward);
		Near(Vector3.down, flames[1].rotation * Vector3.forward);
		Near(Vector3.zero, flames[2].eulerAngles);
		// The flag copies the rope's 30-degree turn.
		Assert.Equal(30f, flag.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void VirtualPrefabRemovesItselfOrItsHolder()
	{
		GameObject plain = null, holder = null;
		Host.Scene(() => { plain = Make("Chair", typeof(VirtualPrefab)); holder = Make(">PrefabInPrefab Chair", typeof(VirtualPrefab)); });
		Host.Step();
		// On a plain object VirtualPrefab removes only itself; an object whose name has the
		// >PrefabInPrefab prefix is removed entirely.
		Assert.True(plain && plain.GetComponent<VirtualPrefab>() == null);
		Assert.False(holder);
	}

	[Fact]
	public void ShowFpsShowsTheRateAndItsMinimumUntilReset()
	{
		Host.Scene(() => Make("Fps", typeof(ShowFps)));
		Host.Frames(30, 1 / 64f);
		Host.Frames(20, 1 / 32f);
		Host.Frames(30, 1 / 64f);
		GUI.labels.Clear();
		Host.Step(1 / 64f);
		// Frames at 1/64 s and 1/32 s show the current rate as 64 and the lowest as 32, next to
		// the R button.
		Assert.Equal(new[] { "Current: 64 fps", "Min: 32 fps", "R" }, GUI.labels);
		GUI.Click("R");
		Host.Frames(2, 1 / 64f);
		// After R, two fast frames bring the lowest rate back to 64.
		Assert.Equal("Min: 64 fps", GUI.labels[GUI.labels.Count - 2]);
	}
}
