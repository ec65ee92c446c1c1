// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Advertisements). Unity is not
// on these machines and is not rebuilt: this holds only the members that the scripts call, as plain state
// with no rendering, sound output or physics solver, plus Engine, through which the host loads scenes and
// runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side: scene builders, the frame loop and script messages by reflection.</summary>
	public static class Engine
	{
		public static Action[] scenes = new Action[0];
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool quit, building;
		public static int pendingLevel = -1;
		public static string url;
		internal static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var m))
				methods[(t, name)] = m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
			return m;
		}

		public static void Send(Component c, string name, object arg = null)
		{
			var m = Method(c.GetType(), name);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		public static void Report(Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0].Trim());
		}

		public static void Load(int n)
		{
			if (n < 0 || n >= scenes.Length || scenes[n] == null)
			{
				Console.Error.WriteLine("Scene with build index " + n + " couldn't be loaded: it is not in the build.");
				return;
			}
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = n;
			Time.timeSinceLevelLoad = 0;
			building = true;
			scenes[n]();
			building = false;
			foreach (var o in objects.ToArray()) o.Wake();
		}

		static IEnumerable<Component> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray().Where(c => c.gameObject.activeInHierarchy);

		/// <summary>One frame; input (a tap or a contact) comes after Start and before Update, as in Unity.</summary>
		public static void Frame(float seconds, Action input = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var c in Live().Where(c => !c.started)) { c.started = true; Send(c, "Start"); }
			input?.Invoke();
			foreach (var c in Live().Where(c => c.started)) Send(c, "Update");
			foreach (var r in routines.ToArray())
				if (!r.done && (r.wait -= Time.deltaTime) <= 0) r.Step();
			routines.RemoveAll(r => r.done);
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				Load(n);
			}
		}
	}

	class Routine
	{
		public IEnumerator e;
		public float wait;
		public bool done;
		public void Step()
		{
			try
			{
				if (e.MoveNext()) wait = e.Current is WaitForSeconds w ? w.seconds : 0;
				else done = true;
			}
			catch (Exception x) { done = true; Engine.Report(x); }
		}
	}

	public class Object
	{
		public string name;
		public static Object[] FindObjectsOfType(Type t)
		{
			var found = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(t.IsInstanceOfType).ToArray();
			var a = (Object[])Array.CreateInstance(t, found.Length);
			Array.Copy(found, a, found.Length);
			return a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
	}

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Activating sends Awake only to components not yet awoken, and no OnEnable or
			// OnDisable is ever sent, unlike Unity, which sends OnEnable on every activation and
			// OnDisable on deactivation.
			activeSelf = value;
			if (value) Wake();
		}
		internal void Wake()
		{
			if (Engine.building || !activeInHierarchy) return;
			foreach (var c in components.ToArray().Where(c => !c.awoken)) { c.awoken = true; Engine.Send(c, "Awake"); }
			foreach (var child in transform.children.ToArray()) child.gameObject.Wake();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Wake();
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string method, object value)
		{
			foreach (var c in components.ToArray()) Engine.Send(c, method, value);
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { e = routine };
			Engine.routines.Add(r);
			r.Step();
		}
		public void Invoke(string method, float seconds) => StartCoroutine(Later(method, seconds));
		IEnumerator Later(string method, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Engine.Send(this, method);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	/// <summary>Kept as Euler angles in degrees, turned Z, then X, then Y, as Unity does.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		float Half(float deg, Func<double, double> f) => (float)f(deg * Math.PI / 360);
		public float y
		{
			get
			{
				var e = eulerAngles;
				return Half(e.z, Math.Cos) * Half(e.x, Math.Cos) * Half(e.y, Math.Sin) - Half(e.y, Math.Cos) * Half(e.x, Math.Sin) * Half(e.z, Math.Sin);
			}
		}
		public Vector3 Rotate(Vector3 v)
		{
			double r = Math.PI / 180, sx = Math.Sin(eulerAngles.x * r), cx = Math.Cos(eulerAngles.x * r);
			double sy = Math.Sin(eulerAngles.y * r), cy = Math.Cos(eulerAngles.y * r), sz = Math.Sin(eulerAngles.z * r), cz = Math.Cos(eulerAngles.z * r);
			double x = v.x * cz - v.y * sz, y = v.x * sz + v.y * cz, z = v.z;
			(y, z) = (y * cx - z * sx, y * sx + z * cx);
			return new Vector3((float)(x * cy + z * sy), (float)y, (float)(z * cy - x * sy));
		}
	}

	/// <summary>Positions are world positions: a parent adds no offset.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 forward => rotation.Rotate(new Vector3(0, 0, 1));
		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
		public void Translate(float x, float y, float z) => position += rotation.Rotate(new Vector3(x, y, z));
	}

	/// <summary>Moves its object by its velocity each frame unless kinematic; drag slows it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, mass = 1;
		public bool isKinematic;
		void Update()
		{
			if (isKinematic) return;
			velocity = velocity * Math.Max(0, 1 - drag * Time.deltaTime);
			transform.position += velocity * Time.deltaTime;
		}
	}

	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }
	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		/// <summary>Hits the nearest active collider within radius of the path, leaving out those inside the start sphere.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				var p = c.transform.position;
				float t = Math.Clamp(Vector3.Dot(p - origin, direction), 0, maxDistance);
				if (Vector3.Distance(p, origin) <= radius || Vector3.Distance(p, origin + direction * t) > radius || t >= best) continue;
				best = t;
				hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Component
	{
		public bool mute, paused;
		public float volume = 1;
		public AudioClip lastClip;
		public void Play() => paused = false;
		/// <summary>
		/// Stop changes nothing here, unlike Unity, where it stops playback. The paused flag keeps
		/// its value.
		/// </summary>
		public void Stop() { }
		public void Pause() => paused = true;
		public void UnPause() => paused = false;
		public void PlayOneShot(AudioClip clip) => lastClip = clip;
	}

	public class AudioListener : Component { }

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animation : Component
	{
		public string played;
		public void Play(string clip) => played = clip;
	}

	public class Material { public Vector2 mainTextureOffset; }
	public class Renderer : Component { public Material material = new Material(); }
	public class SpriteRenderer : Component { public Sprite sprite; }

	public static class RenderSettings { public static bool fog; }

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, timeSinceLevelLoad;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		/// <summary>
		/// Save writes nothing here, and values live only in the ints dictionary for the run,
		/// unlike Unity, which writes prefs to storage.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() => ints.Clear();
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always false here, whereas Unity returns true when running inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void Quit() => Engine.quit = true;
		/// <summary>
		/// Prints the URL and records it in Engine.url instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + (Engine.url = url));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public class AndroidJavaObject
	{
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }
		/// <summary>
		/// Prints the class and method name instead of calling into Java as Unity does.
		/// </summary>
		public void Call(string method) => Console.WriteLine("Android " + className + "." + method + "()");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string method)
		{
			Call(method);
			// Returns a new object named after the class and method, not the result of a Java call
			// as in Unity.
			return (T)(object)new AndroidJavaObject(className + "." + method);
		}
	}

	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }

	public class Image : Component
	{
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Only imported by the menu; ads are not shown here.</summary>
	public static class Advertisement { }
}
