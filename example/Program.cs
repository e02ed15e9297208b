// Does the engine's part for the day and night job on the stand-ins: builds a small level with the
// game's own components, steps frames, taps the sun/moon switch and prints what changed.
using System;
using TouchScript;
using UnityEngine;

static class Program
{
	static void Main()
	{
		SpriteRenderer tree = null;
		NightSwitch sun = null;
		NightByBlocks block = null;
		Camera cam = null;
		Host.Scene(() =>
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CoroutineLauncher));
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			cam = camera.GetComponent<Camera>();
			block = new GameObject("Block", typeof(BoxCollider2D), typeof(NightByBlocks)).GetComponent<NightByBlocks>();
			tree = new GameObject("Tree", typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<SpriteRenderer>();
			tree.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
			sun = new GameObject("SunMoon", typeof(Animator), typeof(CircleCollider2D), typeof(NightSwitch)).GetComponent<NightSwitch>();
			sun.transform.position = new Vector3(2, 3, 0);
		});
		Host.Step();
		// The tree enters the block's trigger: the block adopts it and tints it with the world.
		block.SendMessage("OnTriggerEnter2D", tree.GetComponent<Collider2D>());
		Print("before the tap", tree, cam);

		Vector3 screen = cam.WorldToScreenPoint(sun.transform.position);
		Console.WriteLine("tap on the sun/moon at screen (" + screen.x + ", " + screen.y + ")");
		TouchHost.Press(sun.gameObject, screen);
		TouchHost.Release();
		Host.Run(1.2f);
		Print("1.2 s after the tap", tree, cam);
		Console.WriteLine("switch locked for its delay: " + sun.IsLock);
		Host.Run(1f);
		Console.WriteLine("switch locked 2.2 s after the tap: " + sun.IsLock);
	}

	static void Print(string when, SpriteRenderer tree, Camera cam)
	{
		Console.WriteLine(when + ": IsNight=" + GSeason.Instance.IsNight + ", tree tint " + tree.sharedMaterial.color + ", sky " + cam.backgroundColor);
	}
}
