/*
 * Two taps on a switch linked to a lamp first turn the lamp off and then back on, after one step
 * has let the scene start.
 */
using UnityEngine;
using Xunit;

public class RoomLightTests : GameTest
{
	[Fact]
	public void TappingASwitchTogglesItsLight()
	{
		SwitchLight sw = null;
		Light lamp = null;
		Host.Scene(() =>
		{
			MainCamera();
			lamp = Make("Lamp", typeof(Light)).GetComponent<Light>();
			sw = Make("Switch", typeof(BoxCollider2D), typeof(SwitchLight)).GetComponent<SwitchLight>();
			sw.linkedLight = lamp;
		});
		Host.Step();
		Tap(sw.gameObject);
		Assert.False(lamp.enabled);
		Tap(sw.gameObject);
		Assert.True(lamp.enabled);
	}
}
