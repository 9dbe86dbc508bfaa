// Stand-in for the Unity engine (UnityEngine.dll). Not the engine: a plain host that lets the game's scripts run.
// Only the members that src/ calls, plus Engine, the host's part (load, play frames, press a key, register an asset).
// What the scripts rest on behaves as the engine does: finding objects, messages, coroutines on the engine's clock,
// activation and destroy. There is no physics and no rendering: a collision is what the host says touched.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add(new KeyValuePair<double, Object>(Engine.time + t, obj)); }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (!go) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject clone = Engine.Clone(go, null);
			clone.name = go.name + "(Clone)";
			if (Engine.playing) Engine.Awaken(clone);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Light light { get { return GetComponent(typeof(Light)) as Light; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (Engine.playing && activeInHierarchy && c is MonoBehaviour) Engine.Awake((MonoBehaviour)c);
			return c;
		}

		public void SetActive(bool value) { Engine.Activate(this, () => active = value); }

		public void SetActiveRecursively(bool state) { Engine.Activate(this, () => SetAll(this, state)); }

		static void SetAll(GameObject go, bool state)
		{
			go.active = state;
			foreach (Transform child in go.transform.children) SetAll(child.gameObject, state);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Engine.Call((MonoBehaviour)c, methodName, value == null ? new object[0] : new object[] { value })) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Engine.Routine> routines = new List<Engine.Routine>();

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }
		public void StartCoroutine(string methodName, object value) { Engine.Call(this, methodName, value == null ? new object[0] : new object[] { value }, methodName); }
		public void StartCoroutine(IEnumerator routine) { Engine.Start(this, routine, null); }

		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine r in routines) if (r.name == methodName) r.done = true;
			routines.RemoveAll(r => r.done);
		}

		internal void StopAllRoutines()
		{
			foreach (Engine.Routine r in routines) r.done = true;
			routines.Clear();
		}

		internal override Component Clone()
		{
			MonoBehaviour c = (MonoBehaviour)base.Clone();
			c.awoken = c.started = false;
			c.routines = new List<Engine.Routine>();
			return c;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		/// <summary>
		/// The world position here is the parent's position plus localPosition; Unity also applies
		/// the parent's rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform FindChild(string name)
		{
			foreach (Transform child in children) if (child.gameObject.name == name) return child;
			return null;
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// Moves along world axes; Unity's Translate with three numbers moves along the object's
		/// own axes by default.
		/// </summary>
		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationZ = 64, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Rigidbody attachedRigidbody { get { return rigidbody; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public override string ToString() { return name + " " + color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// materials is a plain array here, so setting one element sticks, and material returns the
		/// stored element. In Unity, the materials getter hands back a copy and material an
		/// instanced copy.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Values live only in memory for the run; Unity's PlayerPrefs are saved on the device.
		/// </summary>
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Input
	{
		internal static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}

	public static class Resources
	{
		public static Object Load(string path) { GameObject asset; return Engine.assets.TryGetValue(path, out asset) ? asset : null; }
	}

	public static class Time
	{
		/// <summary>
		/// Each Frame sets this to the fixed frameLength; in Unity it is the measured time of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public enum iPhoneGeneration { Unknown }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	// Game Center, a sign-in service: not rebuilt. It signs nobody in and reports nothing; it prints what it was asked.
	public static class Social
	{
		public class LocalUser
		{
			public void Authenticate(Action<bool> callback) { Console.WriteLine("Social: authenticate (no Game Center here)"); callback(false); }
		}

		public static LocalUser localUser = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { Console.WriteLine("Social: report score " + score + " to " + board + " (no Game Center here)"); callback(false); }
		public static void ShowLeaderboardUI() { Console.WriteLine("Social: show leaderboard"); }
	}

	// No network here: a ping keeps its address and sends nothing.
	public class Ping
	{
		public string ip;
		public Ping(string address) { ip = address; }
	}

	// The host's part: the scene's objects, the clock, frames, keys and assets.
	public static class Engine
	{
		internal class Routine { public string name; public IEnumerator body; public double wakeAt; public int wakeFrame; public bool done; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		internal static List<KeyValuePair<double, Object>> destroyQueue = new List<KeyValuePair<double, Object>>();
		internal static double time;
		internal static bool playing;
		static int frame;
		public static float frameLength = 0.02f;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void Clear()
		{
			objects.Clear(); assets.Clear(); destroyQueue.Clear();
			time = 0; frame = 0; playing = false;
			Input.pressed.Clear(); Input.down.Clear();
		}

		public static void RegisterAsset(string name, GameObject asset)
		{
			objects.RemoveAll(go => ReferenceEquals(go, asset));
			assets[name] = asset;
		}

		public static void PressKey(string name) { Input.pressed.Add(name); }

		// Loads the scene: every Awake of the active objects, then every Start.
		public static void Play()
		{
			playing = true;
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(go)) Awake(mb);
			foreach (GameObject go in objects.ToArray()) StartAll(go);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameLength - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			time += frameLength;
			Time.deltaTime = frameLength;
			Input.down = new HashSet<string>(Input.pressed);
			Input.pressed.Clear();
			GameObject[] scene = objects.ToArray();
			foreach (GameObject go in scene) StartAll(go);
			foreach (GameObject go in scene)
				if (go.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(go)) if (mb.enabled && mb.started) Call(mb, "Update", new object[0]);
			foreach (GameObject go in scene)
				if (go.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(go)) foreach (Routine r in mb.routines.ToArray())
					if (!r.done && frame >= r.wakeFrame && time >= r.wakeAt - 1e-6) Step(mb, r);
			foreach (KeyValuePair<double, Object> due in destroyQueue.FindAll(d => d.Key <= time + 1e-6))
			{
				destroyQueue.Remove(due);
				DestroyNow(due.Value);
			}
			Input.down.Clear();
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
		}

		static void StartAll(GameObject go)
		{
			if (go.activeInHierarchy)
				foreach (MonoBehaviour mb in Behaviours(go))
					if (mb.awoken && mb.enabled && !mb.started) { mb.started = true; Call(mb, "Start", new object[0]); }
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", new object[0]);
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Behaviours(go)) Awake(mb);
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) Subtree(child.gameObject, list);
		}

		// Changes activation: what becomes active is awoken (Start comes before its next Update); what becomes inactive loses its coroutines.
		internal static void Activate(GameObject go, Action change)
		{
			// No OnEnable or OnDisable is sent here, unlike Unity on activation changes.
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			bool[] before = tree.ConvertAll(o => o.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] && !tree[i].activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(tree[i])) mb.StopAllRoutines();
				if (!before[i] && tree[i].activeInHierarchy && playing) foreach (MonoBehaviour mb in Behaviours(tree[i])) Awake(mb);
			}
		}

		// Calls a script's method by name, private ones too; one that returns IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string methodName, object[] args, string routineName = null)
		{
			MethodInfo method = null;
			for (Type t = mb.GetType(); t != null && method == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length >= args.Length && (method == null || m.GetParameters().Length == args.Length)) method = m;
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			try
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					object value = i < args.Length ? args[i] : null;
					if (value == null) values[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
					else if (!type.IsInstanceOfType(value) && value is IConvertible) values[i] = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
					else values[i] = value;
				}
				object result = method.Invoke(mb, values);
				if (result is IEnumerator) Start(mb, (IEnumerator)result, routineName ?? methodName);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { Debug.LogError(methodName + ": " + e.Message); }
			return true;
		}

		internal static void Start(MonoBehaviour mb, IEnumerator body, string name)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return;
			}
			Routine r = new Routine { name = name, body = body };
			mb.routines.Add(r);
			Step(mb, r);
		}

		static void Step(MonoBehaviour mb, Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more || r.done)
			{
				r.done = true;
				mb.routines.Remove(r);
				return;
			}
			// Any other yielded value resumes on the next frame; in Unity, WaitForEndOfFrame
			// resumes at the end of the same frame.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeFrame = frame + 1;
			r.wakeAt = time + (wait == null ? 0 : wait.seconds);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.active = original.activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				// Components are shallow copies: fields pointing at objects inside the original
				// keep pointing there, whereas Unity's Instantiate redirects such references to
				// the clone's own parts.
				Component copy = c.Clone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
			return clone;
		}

		/// <summary>
		/// No OnDestroy is called on destroyed scripts, unlike Unity.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			go.transform.parent = null;
			foreach (GameObject o in tree)
			{
				foreach (MonoBehaviour mb in Behaviours(o)) mb.StopAllRoutines();
				foreach (Component c in o.components) c.destroyed = true;
				o.destroyed = true;
				objects.RemoveAll(x => ReferenceEquals(x, o));
			}
		}
	}
}
