// Stand-in for the Unity engine (not Unity's code, and no renderer or physics solver): objects, the
// hierarchy, components, messages, coroutines and the frame loop that a host (a test, the example)
// steps through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, the hierarchy, components, messages and coroutines run in a frame loop that the
	/// host steps by hand through Host, with lifecycle methods found and called by reflection.
	/// Unlike Unity, time advances only inside Host.Step, so nothing happens between calls. Scene
	/// and Instantiate build objects under the loading flag so that fields are set before Awake and
	/// OnEnable run.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Field)] internal sealed class NoCopy : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NoCopy] internal bool destroyed;
		[NoCopy] int id = ++lastId;
		static int lastId;
		[NoCopy] string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed) || (o is Object ob && ob == this); }
		public override int GetHashCode() { return id; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (Dead(a) && Dead(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) Host.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			if (typeof(GameObject).IsAssignableFrom(t)) return Host.objects.Where(g => g.activeInHierarchy).ToArray();
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		[NoCopy] internal List<Component> components = new List<Component>();
		[NoCopy] Transform m_Transform;
		[NoCopy] internal bool m_Active = true;
		[NoCopy] internal bool wasActive;
		[NoCopy] string m_Tag = "Untagged";
		[NoCopy] internal int tagOrder;
		static int lastTagOrder;
		/// <summary>As in Unity, an object given a new tag goes to the end of that tag's list (the order of FindGameObjectsWithTag).</summary>
		public string tag { get { return m_Tag; } set { if (m_Tag != value) { m_Tag = value; tagOrder = ++lastTagOrder; } } }
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.gameObject = this;
			components.Add(m_Transform);
			Host.objects.Add(this);
			wasActive = true;
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Host.RefreshActive(transform.root.gameObject == this ? this : this);
		}

		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			Cloner.InitSerialized(c);
			components.Add(c);
			Host.Attach(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string t) { return components.FirstOrDefault(c => c.GetType().Name == t && !c.destroyed); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
		{
			List<Component> l = new List<Component>();
			Collect(t, includeInactive, l);
			return l.ToArray();
		}
		void Collect(Type t, bool inactive, List<Component> l)
		{
			if (!inactive && !activeInHierarchy) return;
			l.AddRange(GetComponents(t));
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.Collect(t, inactive, l);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type t)
		{
			for (Transform p = transform; p != null; p = p.parent) { Component c = p.gameObject.GetComponent(t); if (c != null) return c; }
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { SendMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v, SendMessageOptions o)
		{
			if (!Host.Send(this, m, v, false) && o == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + m + " has no receiver on " + name);
		}
		public void SendMessageUpwards(string m) { SendMessageUpwards(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string m, object v, SendMessageOptions o)
		{
			bool any = false;
			for (Transform p = transform; p != null; p = p.parent) any |= Host.Send(p.gameObject, m, v, false);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + m + " has no receiver on " + name);
		}

		public static GameObject Find(string path)
		{
			if (path.Contains("/"))
			{
				string[] parts = path.TrimStart('/').Split('/');
				foreach (GameObject r in Host.objects.Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{ Transform t = r.transform.Find(string.Join("/", parts.Skip(1))); if (parts.Length == 1) return r; if (t != null && t.gameObject.activeInHierarchy) return t.gameObject; }
				return null;
			}
			return Host.objects.FirstOrDefault(g => g.name == path && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).OrderBy(g => g.tagOrder).ToArray(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component : Object
	{
		[NoCopy] internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
		public override string name { get { return m_GameObject == null ? base.name : m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string t) { return gameObject.GetComponent(t); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool i) { return gameObject.GetComponentsInChildren<T>(i); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string m) { gameObject.SendMessage(m); }
		public void SendMessage(string m, object v) { gameObject.SendMessage(m, v); }
		public void SendMessageUpwards(string m) { gameObject.SendMessageUpwards(m); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		[NoCopy] bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken && !Host.loading)
					Host.Call(mb, value ? "OnEnable" : "OnDisable");
				else if (this is AudioSource a && gameObject != null && !Host.loading) a.Wake();
			}
		}
		internal bool RawEnabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
		internal Coroutine parent;
	}

	public class MonoBehaviour : Behaviour
	{
		[NoCopy] internal bool awoken, started;
		[NoCopy] internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Starts the routine even on an inactive object, whereas Unity refuses with an error and
		/// returns null.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) Host.StopRoutine(c); }
	}

	public class ScriptableObject : Object { }

	/// <summary>The host side of the stand-in: builds scenes, steps frames and keeps the engine's state.</summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static bool loading;
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static float fixedAccumulator;
		/// <summary>Frames and FixedUpdates stepped so far.</summary>
		public static int frameCount;


		/// <summary>Clears every object, the clock, input, loaded levels and the host's registrations.</summary>
		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); pendingAwake.Clear();
			loading = false; frameCount = 0; fixedAccumulator = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); Resources.Reset(); GUI.Reset(); Screen.width = 1024; Screen.height = 768; Texture2D.ScreenPixel = (x, y) => Color.white; SpriteRenderer.spritesDefault = null;
			Random.seed = 0;
			if (ResetHooks != null) ResetHooks();
		}
		/// <summary>Other stand-ins (TouchScript) add their own reset here.</summary>
		public static event Action ResetHooks;

		/// <summary>
		/// Builds objects as a level load does: what build creates gets its fields set before any Awake,
		/// then Awake and OnEnable run on every active object in creation order.
		/// </summary>
		public static void Scene(Action build)
		{
			bool was = loading;
			loading = true;
			int from = objects.Count;
			try { build(); }
			finally { loading = was; }
			if (!was) foreach (GameObject g in objects.Skip(from).ToList()) if (g.transform.parent == null || objects.IndexOf(g.transform.parent.gameObject) < from) RefreshActive(g);
		}

		/// <summary>Steps one frame of dt seconds: Start (before the first FixedUpdate, as in Unity), FixedUpdate, Update, coroutines, LateUpdate, end of frame, OnGUI, destroys.</summary>
		public static void Step(float dt = 0.02f)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount = ++frameCount;
			fixedAccumulator += dt;
			foreach (MonoBehaviour m in Live()) if (!m.started) { m.started = true; CallStart(m); }
			// Runs as many FixedUpdates as the accumulated time allows, with no cap like Unity's
			// maximum allowed timestep, so a large dt gives many fixed steps in one frame.
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour m in Live()) Call(m, "FixedUpdate");
				Resume(c => c.wait is WaitForFixedUpdate);
				Time.deltaTime = dt;
			}
			foreach (MonoBehaviour m in Live()) { if (!m.started) { m.started = true; CallStart(m); } Call(m, "Update"); }
			Resume(c => !(c.wait is WaitForFixedUpdate) && !(c.wait is WaitForEndOfFrame));
			foreach (MonoBehaviour m in Live()) Call(m, "LateUpdate");
			Resume(c => c.wait is WaitForEndOfFrame);
			// Called once per frame here, whereas Unity calls OnGUI once for each GUI event, often
			// several times a frame.
			foreach (MonoBehaviour m in Live()) Call(m, "OnGUI");
			GUI.EndFrame();
			foreach (var d in destroyQueue.Where(d => d.Key <= Time.time + 1e-5f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Value); }
			Input.EndFrame();
		}
		/// <summary>Steps frames for the given seconds.</summary>
		public static void Run(float seconds, float dt = 0.02f) { for (float t = 0; t < seconds - 1e-5f; t += dt) Step(dt); }
		/// <summary>Steps n frames.</summary>
		public static void Frames(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Step(dt); }

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && m.enabled && m.awoken && !m.destroyed) l.Add(m);
			return l;
		}
		static void CallStart(MonoBehaviour m)
		{
			MethodInfo mi = FindMethod(m.GetType(), "Start");
			if (mi == null) return;
			object r = Invoke(m, mi, null);
			if (r is IEnumerator e) StartRoutine(m, e, null);
		}

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo mi = null;
			for (Type k = t; k != null && mi == null; k = k.BaseType)
				mi = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methodCache[key] = mi;
		}
		static object Invoke(object target, MethodInfo mi, object arg)
		{
			try { return mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}
		internal static void Call(MonoBehaviour m, string name, object arg = null)
		{
			MethodInfo mi = FindMethod(m.GetType(), name);
			if (mi == null) return;
			object r = Invoke(m, mi, arg);
			if (r is IEnumerator e && name != "Start") StartRoutine(m, e, null);
		}
		/// <summary>Sends a message to the behaviours of an active object; true when one had the method.</summary>
		internal static bool Send(GameObject g, string name, object arg, bool _)
		{
			if (!g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				MethodInfo mi = FindMethod(m.GetType(), name);
				if (mi == null) continue;
				any = true;
				// As in Unity, a method that needs a value is not called without one (or with one of another type).
				if (mi.GetParameters().Length == 1 && !mi.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) { Debug.LogError("Failed to call function " + name + " of class " + m.GetType().Name); continue; }
				object r = Invoke(m, mi, arg);
				if (r is IEnumerator e) StartRoutine(m, e, null);
			}
			return any;
		}

		internal static void Attach(Component c)
		{
			if (c is MonoBehaviour m)
			{
				if (loading) return;
				if (c.gameObject.activeInHierarchy) Wake(m);
			}
			else if (c is AudioSource a && !loading) a.Wake();
		}
		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "OnEnable");
		}

		/// <summary>Runs Awake/OnEnable or OnDisable where objects below g changed their active state.</summary>
		internal static void RefreshActive(GameObject g)
		{
			if (loading) return;
			foreach (AudioSource a in g.GetComponents<AudioSource>()) a.Wake();
			bool now = g.activeInHierarchy;
			if (now == g.wasActive && g.components.OfType<MonoBehaviour>().All(m => m.awoken || !now)) { foreach (Transform ch in g.transform.children.ToArray()) RefreshActive(ch.gameObject); return; }
			g.wasActive = now;
			if (now)
			{
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed && g.activeInHierarchy) Wake(m);
			}
			else
			{
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && m.awoken && m.enabled) { Call(m, "OnDisable"); m.StopAllCoroutines(); }
			}
			foreach (Transform ch in g.transform.children.ToArray()) RefreshActive(ch.gameObject);
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				bool act = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m) { if (act && m.awoken && m.enabled) Call(m, "OnDisable"); }
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				// As in Unity, the children still stand while their parent's OnDestroy runs.
				foreach (Transform ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
				foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour m) m.coroutines.Clear(); }
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					if (m.gameObject.activeInHierarchy && m.awoken && m.enabled) Call(m, "OnDisable");
					if (m.awoken) Call(m, "OnDestroy");
					m.coroutines.Clear();
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e, Coroutine parent)
		{
			if (e == null) return null;
			Coroutine c = new Coroutine { routine = e, owner = m, parent = parent };
			m.coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopRoutine(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
			foreach (Coroutine ch in c.owner.coroutines.Where(x => x.parent == c).ToList()) StopRoutine(ch);
		}
		static void Advance(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch { StopRoutine(c); throw; }
			if (!more || c.owner.destroyed)
			{
				c.done = true;
				c.owner.coroutines.Remove(c);
				return;
			}
			object w = c.routine.Current;
			c.frame = frameCount;
			if (w is WaitForSeconds s) { c.resumeAt = Time.time + s.seconds; c.wait = s; }
			else if (w is IEnumerator sub) c.wait = StartRoutine(c.owner, sub, c) ?? (object)null;
			else c.wait = w;
		}
		static void Resume(Func<Coroutine, bool> phase)
		{
			foreach (MonoBehaviour m in Live().Concat(objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.enabled && b.coroutines.Count > 0)).Distinct().ToList())
				foreach (Coroutine c in m.coroutines.ToList())
				{
					if (c.done || !phase(c) || !m.coroutines.Contains(c)) continue;
					object w = c.wait;
					bool ready = w is WaitForSeconds ? Time.time >= c.resumeAt - 1e-5f
						: w is Coroutine sub ? sub.done
						: w is WWW www ? www.isDone
						: w is WaitForFixedUpdate || w is WaitForEndOfFrame || c.frame < frameCount;
					if (ready) Advance(c);
				}
		}
	}

	/// <summary>Copies a hierarchy with its components and serialized field values, pointing references into the copy.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			// A non-scene object is copied memberwise here, so reference fields such as a
			// material's property table stay shared with the original, whereas Unity's Instantiate
			// gives an independent copy.
			if (!(original is GameObject) && !(original is Component)) { Object c = (Object)CloneAsset(original); c.name = original.name + "(Clone)"; return c; }
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = Host.loading;
			Host.loading = true;
			GameObject copy;
			try
			{
				copy = CopyObjects(root, map);
				foreach (var kv in map.ToList()) if (kv.Key is Component src) CopyFields(src, kv.Value, map);
				copy.name = root.name + "(Clone)";
				copy.transform.localPosition = root.transform.position; copy.transform.localRotation = root.transform.rotation;
				if (parent != null) copy.transform.SetParent(parent, false);
				if (pos.HasValue) copy.transform.position = pos.Value;
				if (rot.HasValue) copy.transform.rotation = rot.Value;
			}
			finally { Host.loading = was; }
			if (!was) Host.RefreshActive(copy);
			return (Object)map[original];
		}
		/// <summary>As Unity's serializer does, null strings, arrays, lists and serializable classes of the serialized fields become empty.</summary>
		internal static void InitSerialized(object o)
		{
			for (Type t = o.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(o) != null || !Serializable(f.FieldType)) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType || !typeof(Object).IsAssignableFrom(ft) && !ft.IsValueType && ft.GetConstructor(Type.EmptyTypes) != null) { object n = Activator.CreateInstance(ft); f.SetValue(o, n); if (!ft.IsGenericType) InitSerialized(n); }
				}
		}
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object CloneAsset(object o) { return memberwise.Invoke(o, null); }
		static GameObject CopyObjects(GameObject g, Dictionary<object, object> map)
		{
			GameObject n = new GameObject(g.name);
			map[g] = n;
			n.tag = g.tag; n.layer = g.layer; n.m_Active = g.m_Active; n.wasActive = false;
			map[g.transform] = n.transform;
			foreach (Component c in g.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = n;
				n.components.Add(nc);
				map[c] = nc;
				if (c is Behaviour b) ((Behaviour)nc).RawEnabled = b.RawEnabled;
			}
			foreach (Transform ch in g.transform.children)
			{
				GameObject cc = CopyObjects(ch.gameObject, map);
				cc.transform.SetParent(n.transform, false);
			}
			return n;
		}
		static readonly Assembly stubs = typeof(Object).Assembly;
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NoCopy)) || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
					if (t.Assembly != stubs && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
					if (t.Assembly != stubs && !Serializable(f.FieldType)) continue;
					if (t == typeof(Transform) && (f.Name == "m_Parent" || f.Name == "children")) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map));
				}
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t.IsSerializable && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
		}
		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) n.Add(Copy(x, map));
				return n;
			}
			if (t.IsValueType || t.Assembly == stubs) return v;
			if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(n, Copy(f.GetValue(v), map));
				return n;
			}
			return v;
		}
	}
}
