using System;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

public class GardenTests : GameTest
{
	NightByBlocks block;

	GameObject Block()
	{
		GameObject b = Make("Block", typeof(NightByBlocks));
		block = b.GetComponent<NightByBlocks>();
		return b;
	}

	/// <summary>A draggable item in the block, as the game's objects are made.</summary>
	GameObject Item(string name, string tag, Vector3 pos)
	{
		GameObject g = Make(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SimplePanGesture), typeof(IsDragDrop), typeof(ObjectAttach), typeof(OrderMe));
		g.tag = tag;
		g.transform.position = pos;
		g.transform.parent = block.transform;
		g.GetComponent<ObjectAttach>().currentBlock = block;
		return g;
	}

	/// <summary>Presses the item, drags it to the target and lets go; the target then feels it in its trigger.</summary>
	static void DropOn(GameObject item, GameObject target, bool release = true)
	{
		TouchHost.Press(item, Screen(item.transform.position));
		TouchHost.Move(Screen(item.transform.position + Vector3.right * 0.1f));
		TouchHost.Move(Screen(target.transform.position));
		Host.Step();
		if (release) TouchHost.Release();
		target.SendMessage("OnTriggerStay2D", item.collider2D);
		Host.Step();
	}

	[Fact]
	public void FoodLetGoInTheBinIsThrownAwayAndTheBinClicks()
	{
		GameObject bin = null, food = null;
		Host.Scene(() =>
		{
			MainCamera();
			Block();
			bin = Make("Bin", typeof(BoxCollider2D), typeof(Animator), typeof(Jeter));
			bin.transform.position = new Vector3(3, 0, 0);
			food = Item("Apple", "Food", Vector3.zero);
		});
		Host.Step();
		DropOn(food, bin, false);
		Assert.True(food != null);
		Assert.DoesNotContain("Click", bin.GetComponent<Animator>().triggers);
		TouchHost.Release();
		bin.SendMessage("OnTriggerStay2D", food.collider2D);
		Host.Step();
		Assert.True(food == null);
		Assert.Contains("Click", bin.GetComponent<Animator>().triggers);
	}
}
