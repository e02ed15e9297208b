using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DayNightTests : GameTest
{
	static void Set(object o, string field, object v)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, v);
	}

	static GameObject Sprite(string name, Transform parent, string tag = "Untagged")
	{
		GameObject g = Make(name, typeof(SpriteRenderer));
		g.tag = tag;
		g.renderer.sharedMaterial = new Material((Shader)null);
		if (parent != null) g.transform.parent = parent;
		return g;
	}

	class Day
	{
		public NightSwitch sw; public Animator star; public GameObject house, lighter, lighterChild, nightOnly, lamp, wall;
		public ChangeLight light; public LightDetector room;
	}

	/// <summary>A sun/moon switch with one star, the sky launcher, and a block holding a house and a room with a lamp.</summary>
	Day World()
	{
		Day d = new Day();
		Host.Scene(() =>
		{
			MainCamera();
			Make("Sky", typeof(CoroutineLauncher));
			d.star = Make("Star", typeof(Animator)).GetComponent<Animator>();
			d.sw = Make("Sun", typeof(BoxCollider2D), typeof(Animator), typeof(NightSwitch)).GetComponent<NightSwitch>();
			Set(d.sw, "Stars", new[] { d.star });
			GameObject block = Make("Block", typeof(NightByBlocks));
			d.house = Sprite("House", block.transform);
			d.lighter = Sprite("Sign", d.house.transform, "LighterThanNight");
			d.lighterChild = Sprite("SignText", d.lighter.transform);
			d.nightOnly = Sprite("Moonlight", block.transform, "DiplayDuringNight");
			Set(block.GetComponent<NightByBlocks>(), "OutsideObjects", new List<GameObject> { d.house, d.nightOnly });
			GameObject roomRoot = Make("Room");
			roomRoot.transform.parent = block.transform;
			d.lamp = Make("Lamp");
			d.wall = Sprite("Wall", roomRoot.transform);
			d.light = Make("Switch", typeof(BoxCollider2D), typeof(ChangeLight)).GetComponent<ChangeLight>();
			d.light.transform.parent = roomRoot.transform;
			d.light.LampLight = d.lamp;
			d.light.roomsObjects = new List<GameObject> { d.wall };
			d.room = Make("Detector", typeof(BoxCollider2D), typeof(LightDetector)).GetComponent<LightDetector>();
			d.room.transform.parent = roomRoot.transform;
		});
		Host.Run(0.5f);
		return d;
	}

	[Fact]
	public void TappingTheSunTurnsTheWorldToNight()
	{
		Day d = World();
		Assert.False(d.nightOnly.activeSelf);
		Assert.False(d.lamp.activeSelf);
		Tap(d.sw.gameObject);
		Assert.True(GSeason.Instance.IsNight);
		Assert.Equal(GSeason.Instance.LightOutsideByNight, d.house.renderer.sharedMaterial.color);
		Assert.Equal(Color.white, d.lighter.renderer.sharedMaterial.color);
		Assert.Equal(Color.white, d.lighterChild.renderer.sharedMaterial.color);
		Assert.True(d.nightOnly.activeSelf);
		Assert.True(d.lamp.activeSelf);
		Assert.Contains("Star_In", d.star.played);
		Assert.True(d.sw.IsLock);
		Assert.False(d.sw.collider2D.enabled);
		Host.Run(0.25f);
		Color mid = Camera.main.backgroundColor;
		Assert.NotEqual(GSeason.Instance.SkyboxDay, mid);
		Assert.NotEqual(GSeason.Instance.SkyboxNight, mid);
		Host.Run(1f);
		Assert.Equal(GSeason.Instance.SkyboxNight, Camera.main.backgroundColor);
		Assert.Equal("Star_Loop", d.star.state);
		Assert.Equal(ChangeLight.EMouvement.TurnOn, d.light.LightSt);
		Assert.Equal(GSeason.Instance.LightByDay, d.wall.renderer.sharedMaterial.color);
		Tap(d.sw.gameObject);
		Assert.True(GSeason.Instance.IsNight);
		Host.Run(1f);
		Assert.False(d.sw.IsLock);
		Tap(d.sw.gameObject);
		Assert.False(GSeason.Instance.IsNight);
		Assert.Equal("Star_Out", d.star.state);
		Assert.False(d.nightOnly.activeSelf);
		Assert.False(d.lamp.activeSelf);
		Assert.Equal(Color.white, d.house.renderer.sharedMaterial.color);
		Host.Run(1f);
		Assert.Equal(GSeason.Instance.SkyboxDay, Camera.main.backgroundColor);
	}
}
