/*
 * Tests drive the ad, its parental gate and several popup and button components through Host: each
 * builds a scene, steps frames or sends messages, and asserts on object state, server requests and
 * Application records. The ad tests run a local HTTP server whose reply names the ad image and
 * link. They solve the gate's arithmetic question from its text and click the slot holding the
 * right or a wrong answer. BuildAd must run before Slot, Answer or Click, since those read the
 * fields it fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class AdAndPopupTests : GameTest
{
	/// <summary>Serves the ad reply and a PNG header on 127.0.0.1, recording the paths asked.</summary>
	sealed class AdServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		/// <summary>
		/// Paths with their query, appended under a lock by the serving thread and read by the
		/// tests.
		/// </summary>
		public readonly List<string> asked = new List<string>();
		public readonly string root;
		/// <summary>
		/// Body sent for any path not ending in .png. The constructor sets it to two lines, the
		/// image URL then the landing URL, and a test can replace it before the ad asks.
		/// </summary>
		public string reply;
		public AdServer()
		{
			// Binding to port 0 makes the system pick a free port, which is read and released so
			// the HttpListener can take it.
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			root = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(root);
			listener.Start();
			reply = root + "ad.png\n" + root + "landing";
			// A background thread, so a server that is never stopped does not keep the test
			// process alive.
			new Thread(Serve) { IsBackground = true }.Start();
		}
		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				// GetContext throws once Dispose stops the listener, which ends this loop and the
				// thread.
				try { c = listener.GetContext(); } catch { return; }
				lock (asked) asked.Add(c.Request.Url.PathAndQuery);
				// Paths ending in .png get a 200 by 100 image header, and every other path gets
				// the current reply text.
				byte[] body = c.Request.Url.AbsolutePath.EndsWith(".png") ? Png(200, 100) : Encoding.UTF8.GetBytes(reply);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		}
		public void Dispose() { listener.Stop(); listener.Close(); }
	}

	static byte[] Png(int w, int h)
	{
		byte[] b = new byte[33];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
		// Width and height go big-endian into bytes 18–19 and 22–23, and the rest stays zero; for
		// w = 200, b[18] = 0 and b[19] = 200, and values above 65535 lose their high bits.
		b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
		return b;
	}

	/// <summary>
	/// Set by BuildAd and read by Answer, Slot and the asserts, so each test builds the ad before
	/// using them.
	/// </summary>
	SearchAdInfos ad;
	GameObject panel, other;
	ParentalControl gate;

	/// <summary>The ad, its gate panel (question, three answer slots "2" to "4", "Back") and the object that gives gestures back.</summary>
	void BuildAd(string webPage, Action<SearchAdInfos> setup = null)
	{
		Host.Scene(() =>
		{
			MainCamera();
			ad = Make("Ad", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SearchAdInfos)).GetComponent<SearchAdInfos>();
			ad.webPage = webPage;
			// Other starts inactive and lists the ad in Objets; the first test expects it active
			// once the gate is answered.
			other = Make("Other", typeof(ActivePressGesture));
			other.SetActive(false);
			other.GetComponent<ActivePressGesture>().Objets.Add(ad.gameObject);
			panel = Make("Panel", typeof(DesactiveButtonsOnParentalControl));
			panel.GetComponent<DesactiveButtonsOnParentalControl>().Objets.Add(ad.gameObject);
			panel.GetComponent<DesactiveButtonsOnParentalControl>().Other = other;
			gate = Make("Gate", typeof(ParentalControl)).GetComponent<ParentalControl>();
			// The gate is a child of the panel, so hiding the panel at the end hides the gate with
			// it.
			gate.transform.parent = panel.transform;
			gate.question = Make("Question", typeof(TextMesh)).GetComponent<TextMesh>();
			int i = 0;
			foreach (string slot in new[] { "2", "3", "4", "Back" })
			{
				GameObject s = Make(slot, typeof(BoxCollider2D), typeof(TextMesh));
				s.transform.parent = panel.transform;
				// Because of i++ here, the slots sit at x = -3, -1, 1 and 3. For slot "2", i is
				// already 1 when the next line runs, so "2", "3" and "4" fill _text1, _text2 and
				// _text3, and Back fills none.
				s.transform.position = new Vector3(-3 + 2 * i++, -2, 0);
				if (slot != "Back") Set(gate, "_text" + (i), s.GetComponent<TextMesh>());
			}
			panel.SetActive(false);
			// setup runs last, so it can override webPage, stores or debug settings after every
			// default is in place.
			ad.toActive = panel;
			if (setup != null) setup(ad);
		});
	}

	static void StepUntil(Func<bool> done)
	{
		// At most 300 steps, so a condition that never holds ends the loop and the test's asserts
		// fail instead of hanging.
		for (int i = 0; i < 300 && !done(); i++) Host.Step();
	}

	static void Click(GameObject g)
	{
		// The press is seen during the single Host.Step. The release is set after it with no step,
		// so it takes effect on whatever steps next.
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		Input.SetMouseButton(0, true, p);
		Host.Step();
		Input.SetMouseButton(0, false, p);
	}

	int Answer()
	{
		// The question must be three space-separated tokens, number, operator, number; "6 x 3"
		// gives 18, any other operator token divides as integers ("7 / 2" gives 3), and another
		// form makes int.Parse throw.
		string[] q = gate.question.text.Split(' ');
		int a = int.Parse(q[0]), b = int.Parse(q[2]);
		return q[1] == "+" ? a + b : q[1] == "-" ? a - b : q[1] == "x" ? a * b : a / b;
	}

	GameObject Slot(bool right)
	{
		for (int i = 1; i <= 3; i++)
		{
			// The _text fields are read by reflection as public instance fields, the same ones
			// BuildAd fills through Set.
			TextMesh t = (TextMesh)typeof(ParentalControl).GetField("_text" + i, BindingFlags.Instance | BindingFlags.Public).GetValue(gate);
			// right = true picks the first slot showing the answer, and false the first showing
			// anything else; null comes back when none matches.
			if ((t.text == "" + Answer()) == right) return t.gameObject;
		}
		return null;
	}

	[Fact]
	public void TheAdOpensItsLinkOnlyThroughTheRightAnswerOfTheGate()
	{
		using (AdServer server = new AdServer())
		{
			BuildAd(server.root + "ad.php");
			// Waits until the ad shrinks below unit scale, which the test takes as the image
			// having loaded.
			StepUntil(() => ad.transform.localScale.y < 1f);
			// With no store set, the request carries platform=android, and the 200 by 100 image is
			// expected to leave the ad at y scale 0.5 and fully opaque.
			Assert.Contains("/ad.php?platform=android", server.asked);
			Assert.Equal(0.5f, ad.transform.localScale.y, 3);
			Assert.Equal(1f, ad.renderer.material.color.a);

			// Tapping must open the gate and switch off the ad's PressGesture until the gate
			// closes.
			Tap(ad.gameObject);
			Assert.True(panel.activeSelf);
			Assert.False(ad.GetComponent<PressGesture>().enabled);

			Click(Slot(true));
			Assert.Equal(new[] { server.root + "landing" }, Application.openedURLs);
			Assert.False(panel.activeSelf);
			Assert.True(other.activeSelf);
			// 0.6 seconds give the ad's PressGesture time to come back on after the gate closes.
			Host.Run(0.6f);
			Assert.True(ad.GetComponent<PressGesture>().enabled);
		}
	}

	[Fact]
	public void AWrongAnswerBackOrATapOnTheGateClosesItWithoutOpeningAnything()
	{
		using (AdServer server = new AdServer())
		{
			// Three ways to close the gate: a wrong slot, the Back slot and a tap on the gate
			// itself. Each round resets the host and rebuilds the ad, so every round starts alike.
			foreach (Action close in new Action[] { () => Click(Slot(false)), () => Click(panel.transform.Find("Back").gameObject), () => Tap(gate.gameObject) })
			{
				Host.Reset();
				BuildAd(server.root + "ad.php");
				StepUntil(() => ad.transform.localScale.y < 1f);
				Tap(ad.gameObject);
				Assert.True(panel.activeSelf);
				close();
				Assert.False(panel.activeSelf);
			}
			// Checked once, after all three rounds.
			Assert.Empty(Application.openedURLs);
		}
	}

	[Fact]
	public void AReplyThatIsNotTwoLinesLeavesTheAdHiddenAndInert()
	{
		using (AdServer server = new AdServer())
		{
			server.reply = "only one line";
			// Turning on the second store changes the query from platform=android to
			// platform=market2.
			BuildAd(server.root + "ad.php", a => a.stores[1].use = true);
			StepUntil(() => server.asked.Count > 0);
			// Half a second more lets any further request arrive, so the exact list shows the
			// image was never fetched for a one-line reply.
			Host.Run(0.5f);
			Assert.Equal(new[] { "/ad.php?platform=market2" }, server.asked);
			Assert.Equal(0f, ad.renderer.material.color.a);
			Tap(ad.gameObject);
			Assert.False(panel.activeSelf);
		}
	}

	[Fact]
	public void TheDebugPageIsReadFromTheDataFolderWithItsImage()
	{
		string dir = Path.Combine(Path.GetTempPath(), "ad-debug-" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		// Debug mode reads debugPage from Application.dataPath, here a fresh temp folder, so the
		// webPage address is left unused.
		Application.dataPath = dir;
		File.WriteAllText(Path.Combine(dir, "ad.txt"), "tall.png\nfile:///landing");
		// A 50 by 100 image should leave the ad at x scale 0.5, the width halved against the
		// height.
		File.WriteAllBytes(Path.Combine(dir, "tall.png"), Png(50, 100));
		BuildAd("http://127.0.0.1:9/unused", a => { a.debug = true; a.debugPage = "ad.txt"; });
		StepUntil(() => ad.transform.localScale.x < 1f);
		Assert.Equal(0.5f, ad.transform.localScale.x, 3);
		Assert.Equal("file:///landing", ad.Link);
		Directory.Delete(dir, true);
	}

	[Fact]
	public void GoToWebPageVisitsItsOwnPage()
	{
		GoToWebPage page = Make("Site", typeof(GoToWebPage)).GetComponent<GoToWebPage>();
		page.webPage = "http://127.0.0.1:9/site";
		// SendMessage calls VisitWebSite by name, as a button would.
		page.SendMessage("VisitWebSite");
		Assert.Equal(new[] { "http://127.0.0.1:9/site" }, Application.openedURLs);
	}

	[Fact]
	public void InfoButtonGrowsWhilePressedAndOpensItsPopupWithItsSound()
	{
		GameObject popup = null;
		ButtonInfo info = null;
		Host.Scene(() =>
		{
			MainCamera();
			popup = Make("Popup");
			popup.SetActive(false);
			info = Make("Info", typeof(AudioSource), typeof(ButtonInfo)).GetComponent<ButtonInfo>();
			Set(info, "popUp", popup);
		});
		// One step runs the scene's first frame before the press.
		Host.Step();
		TouchHost.Press(info.gameObject, Vector2.zero);
		// The button must grow to 1.25 only while pressed, with sound and popup at once, and
		// return to 1 on release.
		Assert.Equal(1.25f, info.transform.localScale.x);
		Assert.True(info.audio.isPlaying);
		Assert.True(popup.activeSelf);
		TouchHost.Release();
		Assert.Equal(1f, info.transform.localScale.x);
	}

	[Fact]
	public void InAppPopupShowsThePackLogoTitleAndTextHidingThePreviousLogo()
	{
		PopupInAppManager popup = null;
		GameObject[] logos = null;
		Host.Scene(() =>
		{
			popup = Make("InApp", typeof(PopupInAppManager)).GetComponent<PopupInAppManager>();
			logos = new[] { Make("Logo0"), Make("Logo1"), Make("Logo2") };
			logos[1].SetActive(false);
			logos[2].SetActive(false);
			Set(popup, "logos", logos);
			Set(popup, "title", Make("Title", typeof(TextMesh)).GetComponent<TextMesh>());
			Set(popup, "description", Make("Text", typeof(TextMesh)).GetComponent<TextMesh>());
			Set(popup, "titlePack", new[] { "Farm", "Sea", "Snow" });
			Set(popup, "descriptionPack", new[] { "f", "s", "w" });
		});
		// Showing pack 2 and then pack 1 checks that the second call hides the logo the first call
		// showed, as well as the logo that was active from the start.
		popup.SetInApp(2);
		popup.SetInApp(1);
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(logos, l => l.activeSelf));
		Assert.Equal("Sea", GameObject.Find("Title").GetComponent<TextMesh>().text);
		Assert.Equal("s", GameObject.Find("Text").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void EscapeTogglesTheQuitPopupAndFlipsTheListedObjectsAndQuitQuits()
	{
		QuitGame_Amazon quit = null;
		GameObject popup = null, shown = null, hidden = null;
		Host.Scene(() =>
		{
			quit = Make("Quit", typeof(QuitGame_Amazon)).GetComponent<QuitGame_Amazon>();
			popup = Make("Popup");
			popup.SetActive(false);
			shown = Make("Shown");
			hidden = Make("Hidden");
			hidden.SetActive(false);
			quit.popUp = popup;
			quit.objToDeactive = new[] { shown, hidden };
		});
		// Escape opens the popup and toggles each listed object, so Shown turns off and Hidden
		// turns on.
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Assert.True(popup.activeSelf);
		Assert.False(shown.activeSelf);
		Assert.True(hidden.activeSelf);
		// Reactive closes the popup and restores Shown, and the QuitGame message must set
		// Application.quitCalled.
		quit.SendMessage("Reactive");
		Assert.False(popup.activeSelf);
		Assert.True(shown.activeSelf);
		quit.SendMessage("QuitGame");
		Assert.True(Application.quitCalled);
	}
}
