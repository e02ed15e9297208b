// Stand-in for the Unity engine (not Unity's code, no renderer, no audio, no physics solver): built-in
// components that keep the values set on them so a host can read the results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Built-in components here keep whatever is set on them for a host to read, and they draw,
	/// play, emit or simulate nothing, whereas Unity's render, mix audio and run particles.
	/// </summary>
	public class Shader : Object
	{
		/// <summary>
		/// This always gives a new Shader with the name asked for, even one no shader has, whereas
		/// Unity returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string n) { return new Shader { name = n }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; }
		public virtual int height { get; }
		public FilterMode filterMode;
	}
	public enum FilterMode { Bilinear = 1 }
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5, RGB565 = 7 }

	/// <summary>Holds its pixels; ReadPixels reads a blank (white) screen.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		int w, h;
		public TextureFormat format;
		public int appliedCount;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.format = format; Resize(width, height); }
		public override int width { get { return w; } }
		public override int height { get { return h; } }
		public bool Resize(int width, int height) { w = width; h = height; pixels = new Color[w * h]; return true; }
		/// <summary>
		/// A pixel outside the texture reads as Color.clear here, whereas Unity clamps or repeats
		/// the coordinates according to the wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < w && y < h ? pixels[y * w + x] : Color.clear; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = Fit(c); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] c) { for (int i = 0; i < Math.Min(c.Length, pixels.Length); i++) pixels[i] = Fit(c[i]); }
		/// <summary>Formats without an alpha channel keep every pixel opaque.</summary>
		Color Fit(Color c) { if (format == TextureFormat.RGB24 || format == TextureFormat.RGB565) c.a = 1f; return c; }
		/// <summary>
		/// Only counts calls here; Unity uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { appliedCount++; }
		public void ReadPixels(Rect source, int destX, int destY, bool mip)
		{
			for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, ScreenPixel((int)source.x + i, (int)source.y + j));
		}
		/// <summary>Host: what the screen shows at a pixel (white where the host drew nothing).</summary>
		public static Func<int, int, Color> ScreenPixel = (x, y) => Color.white;
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;
		/// <summary>
		/// Always centred on zero here, ignoring pivot, whereas Unity offsets the centre from the
		/// pivot.
		/// </summary>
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
		public Texture mainTexture { set { SetTexture("_MainTex", value); } }
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { return props.TryGetValue(n, out object v) && v is float f ? f : 0f; }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { return props.TryGetValue(n, out object v) && v is Color c ? c : Color.white; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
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
		/// <summary>As in Unity, the first read of material gives this renderer its own copy; assigning it holds the material given, as sharedMaterial does.</summary>
		public Material material
		{
			get { if (!owned) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); owned = true; } if (shared.Length == 0) shared = new[] { new Material((Shader)null) }; return shared[0]; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { Material m = material; return shared; } }
		/// <summary>
		/// A box at the position with the lossy scale as its size, not the bounds of any mesh as in
		/// Unity.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		/// <summary>As in Unity, a sprite renderer starts with the default sprite material, one for all.</summary>
		internal static Material spritesDefault;
		public SpriteRenderer() { sharedMaterial = spritesDefault ?? (spritesDefault = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" }); }
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			// Centred on the transform and blind to rotation and pivot, unlike Unity's world-space
			// box.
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
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length;
		internal string tag;
		public bool IsName(string n) { return state == n || (state != null && state.EndsWith("." + n)); }
		public bool IsTag(string t) { return tag == t; }
		/// <summary>
		/// A .NET string hash, so these values differ from Unity's Animator.StringToHash.
		/// </summary>
		public int nameHash { get { return (state ?? "").GetHashCode(); } }
	}

	/// <summary>Remembers the parameters set and the state played.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
		public readonly List<string> played = new List<string>();
		public string state;
		public void SetTrigger(string n) { parameters[n] = true; triggers.Add(n); }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) { return parameters.TryGetValue(n, out object v) && v is int i ? i : 0; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		/// <summary>Host: the tag that each state carries in the controller (GetCurrentAnimatorStateInfo().IsTag).</summary>
		public readonly Dictionary<string, string> stateTags = new Dictionary<string, string>();
		public void Play(int hash, int layer, float normalizedTime) { Play(state != null && state.GetHashCode() == hash ? state : hash.ToString(), layer, normalizedTime); }
		public void Play(string s) { Play(s, -1, 0f); }
		public void Play(string s, int layer, float normalizedTime) { state = s; played.Add(s); startTime = normalizedTime; }
		/// <summary>
		/// Jumps straight to the state; there is no blend over t.
		/// </summary>
		public void CrossFade(string s, float t) { Play(s); }
		float startTime;
		/// <summary>
		/// normalizedTime stays where Play set it and length is always 1, whereas Unity advances
		/// the state with time and reports the clip's length.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, tag = state != null && stateTags.TryGetValue(state, out string t) ? t : null, normalizedTime = startTime, length = 1f }; }
	}

	/// <summary>Legacy animation: remembers the clip played.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string n) { playing = n; return true; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string n) { return playing == n; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Plays nothing; remembers its clip, and whether it plays (from Play or its awake, until Stop, or the clip's length without loop).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true, mute;
		public int playCount;
		bool playing;
		float startedAt, seek;
		/// <summary>As in Unity, a time set before Play is where Play starts; a looping source's time stays within its clip.</summary>
		public float time { get { float t = playing ? Time.time - startedAt : 0f; return loop && clip != null ? t % clip.length : t; } set { startedAt = Time.time - value; seek = value; } }
		public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy && (loop || clip == null || Time.time - startedAt < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)); } }
		public void Play() { playing = true; startedAt = Time.time - seek; seek = 0; playCount++; }
		public void PlayDelayed(float d) { playing = true; startedAt = Time.time + d; playCount++; }
		public void Stop() { playing = false; seek = 0; }
		[NoCopy] bool awake;
		/// <summary>As in Unity, a source with playOnAwake and a clip plays when it becomes active (enabled, its object active).</summary>
		internal void Wake() { bool on = isActiveAndEnabled; if (on && !awake && playOnAwake && clip != null) Play(); awake = on; }
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();
		/// <summary>
		/// Only records the clip, whereas Unity spawns a temporary object with an AudioSource that
		/// plays it.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { playedAtPoint.Add(c); }
	}

	public class AudioListener : Behaviour { }

	/// <summary>Emits nothing; remembers whether it plays.</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		bool playing;
		public int playCount, clearCount;
		public bool isPlaying { get { return playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; playCount++; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		public void Clear() { Clear(true); }
		/// <summary>
		/// Only counts calls here; withChildren is ignored and no child is cleared.
		/// </summary>
		public void Clear(bool withChildren) { clearCount++; }
		IEnumerable<ParticleSystem> Children() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
	}

	public class Light : Behaviour { }

	/// <summary>An orthographic camera (the game is 2D) centred on its transform.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras { get { return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled && !c.destroyed).ToArray(); } }
		float HalfW { get { return orthographicSize * aspect; } }
		/// <summary>
		/// Always orthographic and blind to the camera's rotation, unlike Unity's projection.
		/// </summary>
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
	}
}
