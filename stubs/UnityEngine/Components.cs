// Stand-in for the Unity engine (not Unity's code, no renderer, no audio, no physics solver): built-in
// components that keep the values set on them so a host can read the results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string n) { return new Shader { name = n }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	/// <summary>Holds its pixels; ReadPixels reads a blank (white) screen.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		int w, h;
		public TextureFormat format;
		public int appliedCount;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.format = format; Resize(width, height); }
		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }
		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[w * h]; return true; }
		public bool Resize(int width, int height, TextureFormat f, bool mip) { format = f; return Resize(width, height); }
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < w && y < h ? pixels[y * w + x] : Color.clear; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = Fit(c); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int bw, int bh) { Color[] r = new Color[bw * bh]; for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j); return r; }
		public void SetPixels(Color[] c) { for (int i = 0; i < Math.Min(c.Length, pixels.Length); i++) pixels[i] = Fit(c[i]); }
		/// <summary>Formats without an alpha channel keep every pixel opaque.</summary>
		Color Fit(Color c) { if (format == TextureFormat.RGB24 || format == TextureFormat.RGB565) c.a = 1f; return c; }
		public void SetPixels(int x, int y, int bw, int bh, Color[] c) { for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, c[j * bw + i]); }
		public Color32[] GetPixels32() { return pixels.Select(p => (Color32)p).ToArray(); }
		public void SetPixels32(Color32[] c) { SetPixels(c.Select(p => (Color)p).ToArray()); }
		public void Apply() { appliedCount++; }
		public void Apply(bool mip) { Apply(); }
		public void Apply(bool mip, bool makeNoLongerReadable) { Apply(); }
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
		public void ReadPixels(Rect source, int destX, int destY, bool mip)
		{
			for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, ScreenPixel((int)source.x + i, (int)source.y + j));
		}
		/// <summary>Host: what the screen shows at a pixel (white where the host drew nothing).</summary>
		public static Func<int, int, Color> ScreenPixel = (x, y) => Color.white;
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return Create(t, r, pivot, 100f); }
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) { return new Sprite { texture = t, rect = r, pivot = pivot, pixelsPerUnit = ppu, name = "Sprite" }; }
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader s) { shader = s; name = s == null ? "Material" : s.name; }
		public Material(Material m) { shader = m.shader; name = m.name; foreach (var kv in m.props) props[kv.Key] = kv.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { return props.TryGetValue(n, out object v) && v is float f ? f : 0f; }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { return props.TryGetValue(n, out object v) && v is Color c ? c : Color.white; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public Texture GetTexture(string n) { return props.TryGetValue(n, out object v) ? v as Texture : null; }
		public bool HasProperty(string n) { return true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public int sortingLayerID;
		Material[] shared = new Material[0];
		bool owned;
		public string sortingLayerName { get { return SortingLayers.Name(sortingLayerID); } set { sortingLayerID = SortingLayers.Id(value); } }
		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; owned = false; } }
		public Material[] sharedMaterials { get { return shared; } set { shared = value; owned = false; } }
		/// <summary>As in Unity, the first read of material gives this renderer its own copy.</summary>
		public Material material
		{
			get { if (!owned) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); owned = true; } if (shared.Length == 0) shared = new[] { new Material((Shader)null) }; return shared[0]; }
			set { shared = new[] { value }; owned = true; }
		}
		public Material[] materials { get { Material m = material; return shared; } set { shared = value; owned = true; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get { Vector3 s = sprite == null ? Vector3.zero : sprite.bounds.size; Vector3 l = transform.lossyScale; return new Bounds(transform.position, new Vector3(s.x * Mathf.Abs(l.x), s.y * Mathf.Abs(l.y), 0)); }
		}
	}

	/// <summary>Keeps its vertices so a host can read the drawn line.</summary>
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetVertexCount(int n) { Array.Resize(ref positions, n); }
		public void SetPosition(int i, Vector3 p) { if (i < 0 || i >= positions.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds"); positions[i] = p; }
		public void SetWidth(float s, float e) { startWidth = s; endWidth = e; }
		public void SetColors(Color s, Color e) { startColor = s; endColor = e; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length;
		internal string tag;
		public bool IsName(string n) { return state == n || (state != null && state.EndsWith("." + n)); }
		public bool IsTag(string t) { return tag == t; }
		public int nameHash { get { return (state ?? "").GetHashCode(); } }
	}
	public class RuntimeAnimatorController : Object { }

	/// <summary>Remembers the parameters set and the state played.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
		public readonly List<string> played = new List<string>();
		public string state;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetTrigger(string n) { parameters[n] = true; triggers.Add(n); }
		public void ResetTrigger(string n) { parameters[n] = false; }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) { return parameters.TryGetValue(n, out object v) && v is int i ? i : 0; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { return parameters.TryGetValue(n, out object v) && v is float f ? f : 0f; }
		/// <summary>Host: the tag that each state carries in the controller (GetCurrentAnimatorStateInfo().IsTag).</summary>
		public readonly Dictionary<string, string> stateTags = new Dictionary<string, string>();
		public void Play(int hash, int layer, float normalizedTime) { Play(state != null && state.GetHashCode() == hash ? state : hash.ToString(), layer, normalizedTime); }
		public void Play(string s) { Play(s, -1, 0f); }
		public void Play(string s, int layer) { Play(s, layer, 0f); }
		public void Play(string s, int layer, float normalizedTime) { state = s; played.Add(s); startTime = normalizedTime; }
		public void CrossFade(string s, float t) { Play(s); }
		public void CrossFade(string s, float t, int layer) { Play(s); }
		public void CrossFade(string s, float t, int layer, float n) { Play(s, layer, n); }
		float startTime;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, tag = state != null && stateTags.TryGetValue(state, out string t) ? t : null, normalizedTime = startTime, length = 1f }; }
		public void Rebind() { }
	}

	/// <summary>Legacy animation: remembers the clip played.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public string playing;
		public AnimationClip clip;
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { playing = clip == null ? "default" : clip.name; return true; }
		public bool Play(string n) { playing = n; return true; }
		public void Stop() { playing = null; }
		public void Stop(string n) { if (playing == n) playing = null; }
		public bool IsPlaying(string n) { return playing == n; }
		public void CrossFade(string n) { playing = n; }
		public System.Collections.IEnumerator GetEnumerator() { yield break; }
	}
	public class AnimationClip : Object { public float length = 1f; }

	public class AudioClip : Object
	{
		public float length = 1f;
		public static AudioClip Create(string name, int samples, int channels, int frequency, bool stream) { return new AudioClip { name = name, length = (float)samples / frequency }; }
	}

	/// <summary>Plays nothing; remembers its clip, whether it plays (until Stop, or the clip's length without loop) and its one-shots.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel = 1f, spatialBlend;
		public bool loop, playOnAwake = true, mute;
		public int priority = 128;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public int playCount;
		bool playing;
		float startedAt, seek;
		/// <summary>As in Unity, a time set before Play is where Play starts.</summary>
		public float time { get { return playing ? Time.time - startedAt : 0f; } set { startedAt = Time.time - value; seek = value; } }
		public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy && (loop || clip == null || Time.time - startedAt < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)); } }
		public void Play() { playing = true; startedAt = Time.time - seek; seek = 0; playCount++; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float d) { playing = true; startedAt = Time.time + d; playCount++; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float v) { oneShots.Add(c); }
		public void Stop() { playing = false; seek = 0; }
		public void Pause() { playing = false; }
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { playedAtPoint.Add(c); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) { playedAtPoint.Add(c); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	/// <summary>Emits nothing; remembers whether it plays.</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float emissionRate = 10f, startDelay, duration = 5f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, playbackSpeed = 1f, gravityModifier;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		bool playing, paused;
		public int playCount, clearCount;
		public bool isPlaying { get { return playing && !paused; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get { return paused; } }
		public int particleCount { get { return playing ? 1 : 0; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; paused = false; playCount++; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		public void Pause() { paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { clearCount++; }
		public void Emit(int n) { }
		public void Simulate(float t) { }
		IEnumerable<ParticleSystem> Children() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>An orthographic camera (the game is 2D) centred on its transform.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, depth, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled && !c.destroyed).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }
		float HalfW { get { return orthographicSize * aspect; } }
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (s.x / Screen.width - 0.5f) * 2f * HalfW, p.y + (s.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z + s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3(((w.x - p.x) / (2f * HalfW) + 0.5f) * Screen.width, ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(s), Vector3.forward); }
	}
}
