// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, levels, resources,
// layers, GUI buttons, logging and WWW. The host sets input and registers levels and resources here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f, timeScale = 1f;
		public static int frameCount;
		internal static void Reset() { time = 0; deltaTime = 0.02f; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object m) { Console.WriteLine(m); }
		public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
		public static void LogError(object m) { Console.WriteLine("Error: " + m); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawSphere(Vector3 c, float r) { }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: Down and Up flags last for the next frame only.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool[] buttons = new bool[3], downs = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keyDowns = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return downs[b]; }
		public static bool GetKeyDown(KeyCode k) { return keyDowns.Contains(k); }

		/// <summary>Host: presses or releases a mouse button at a screen point.</summary>
		public static void SetMouseButton(int b, bool down, Vector3 position)
		{
			mousePosition = position;
			if (down && !buttons[b]) downs[b] = true;
			buttons[b] = down;
		}
		/// <summary>Host: presses (down) or releases a key.</summary>
		public static void SetKey(KeyCode k, bool down)
		{
			if (down && keys.Add(k)) keyDowns.Add(k);
			if (!down) keys.Remove(k);
		}
		internal static void EndFrame() { for (int i = 0; i < 3; i++) downs[i] = false; keyDowns.Clear(); }
		internal static void Reset() { EndFrame(); buttons = new bool[3]; keys.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	/// <summary>Levels are built by host-registered builders; opened URLs and Quit are recorded.</summary>
	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isPlaying = true;
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitCalled;
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

		/// <summary>Host: registers the builder that creates a level's objects (scenes are not written).</summary>
		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>Recorded; every active behaviour gets OnApplicationQuit, as when the player quits.</summary>
		public static void Quit()
		{
			quitCalled = true;
			Debug.Log("Application.Quit");
			foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy).ToList()) Host.Send(g, "OnApplicationQuit", null, false);
		}
		public static void LoadLevelAdditive(string name)
		{
			loadedLevelName = name;
			if (levels.TryGetValue(name, out Action build)) Host.Scene(build);
			else Debug.LogWarning("Level '" + name + "' has no builder");
		}
		internal static void Reset() { loadedLevelName = ""; openedURLs.Clear(); quitCalled = false; levels.Clear(); }
	}

	/// <summary>Resources.Load returns what the host registered under a path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { assets.TryGetValue(path, out Object o); return o; }
		public static Object Load(string path, Type t) { Object o = Load(path); return t.IsInstanceOfType(o) ? o : null; }
		internal static void Reset() { assets.Clear(); }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		/// <summary>Built-in layers keep Unity's numbers; other names get the next free layer from 8 on.</summary>
		public static int NameToLayer(string n)
		{
			if (string.IsNullOrEmpty(n)) return -1;
			int i = names.IndexOf(n);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add(n);
			return names.Count - 1;
		}
		public static string LayerToName(int l) { return l >= 0 && l < names.Count ? names[l] : ""; }
		public static int GetMask(params string[] n) { int m = 0; foreach (string s in n) { int l = NameToLayer(s); if (l >= 0) m |= 1 << l; } return m; }
	}

	/// <summary>Sorting layer ids by name, Default being 0.</summary>
	public static class SortingLayers
	{
		static readonly List<string> names = new List<string> { "Default" };
		public static int Id(string n) { if (n == null) return 0; int i = names.IndexOf(n); if (i < 0) { names.Add(n); i = names.Count - 1; } return i; }
		public static string Name(int id) { return id >= 0 && id < names.Count ? names[id] : "Default"; }
	}

	/// <summary>Immediate-mode GUI: Button returns true once for a click the host queued on its label.</summary>
	public static class GUI
	{
		static readonly List<string> clicks = new List<string>();
		public static readonly List<string> labels = new List<string>();
		public static void Click(string label) { clicks.Add(label); }
		public static bool Button(Rect r, string text)
		{
			labels.Add(text);
			int i = clicks.FindIndex(c => text == c || text.StartsWith(c));
			if (i < 0) return false;
			clicks.RemoveAt(i);
			return true;
		}
		public static void Label(Rect r, string text) { labels.Add(text); }
		internal static void EndFrame() { }
		internal static void Reset() { clicks.Clear(); labels.Clear(); }
	}

	/// <summary>Reads file:// URLs directly and http(s) URLs with HttpClient.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url;
		Task<byte[]> task;
		byte[] data;
		string m_Error;
		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try { data = File.ReadAllBytes(new Uri(url).LocalPath); } catch (Exception e) { m_Error = e.Message; }
			}
			else task = Task.Run(() => client.GetByteArrayAsync(url));
		}
		public bool isDone
		{
			get
			{
				if (task == null) return true;
				if (!task.IsCompleted) { task.Wait(50); if (!task.IsCompleted) return false; }
				if (data == null && m_Error == null) { if (task.IsFaulted || task.IsCanceled) m_Error = task.Exception?.GetBaseException().Message ?? "cancelled"; else data = task.Result; }
				return true;
			}
		}
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>Takes the width and height of a PNG (the pixels stay blank: there is no decoder).</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') { tex.Resize(8, 8); return; }
			tex.Resize((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
		}
	}
}
