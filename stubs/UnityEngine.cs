/*
 * Stand-in for the Unity engine, which no registry serves: the members the game's scripts call, a
 * plain tree of objects with tags and active state, and the loop that Unity runs (Engine), driven by
 * the host. It draws nothing: what a player would hear or see beyond the screen's texts is printed.
 * Simplified: a child's position follows its parent's position only, not its rotation or scale;
 * Instantiate copies components field by field; Destroy is at once; contacts come from the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}
		/// <summary>
		/// The original must be a GameObject or the cast throws, whereas Unity also copies a lone
		/// component with its object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = ((GameObject)original).Clone(null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Awake(g);
			return g;
		}
		/// <summary>
		/// Destroying a component does nothing in this stub, unlike Unity, which removes it. A
		/// GameObject goes at once rather than at the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject g = o as GameObject;
			if (g == null)
				return;
			g.transform.SetParent(null);
			g.Remove();
		}
		/// <summary>
		/// Does nothing, since the stub never loads another scene; in Unity it keeps the object
		/// across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		/// <summary>
		/// Every object gets a RectTransform in this stub; in Unity only UI objects do, and others
		/// get a plain Transform.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			all.Add(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			active = value;
			if (value)
				Engine.Awake(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy)
				Engine.Awake(this);
			return c;
		}
		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (active)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform t in transform.children)
					found.AddRange(t.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		/// <summary>
		/// A message no script answers is dropped silently here; Unity's default logs an error when
		/// there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, methodName, value);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject g = new GameObject(name);
			g.tag = tag;
			g.active = active;
			g.components.Clear();
			foreach (Component c in components)
			{
				Component k = c.Copy();
				k.gameObject = g;
				g.components.Add(k);
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			g.transform.parent = parent;
			if (parent != null)
				parent.children.Add(g.transform);
			foreach (Transform t in transform.children)
				t.gameObject.Clone(g.transform);
			return g;
		}
		internal void Remove()
		{
			destroyed = true;
			all.Remove(this);
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour)
				((MonoBehaviour)c).awoken = ((MonoBehaviour)c).started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove(this);
			parent = p;
			if (p != null)
				p.children.Add(this);
			position = world;
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == n);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// The loop that Unity runs, for the host: Load wakes and starts the scene it has built, Step
	/// runs one fixed step (FixedUpdate, the physics move) and one frame (Update). Scripts get no
	/// message while their object is inactive; Awake comes once, Start before their first step.
	/// </summary>
	public static class Engine
	{
		public const float fixedDeltaTime = 0.02f;
		static bool running;
		internal static int steps;
		internal static List<Action> nextStep = new List<Action>();

		public static void Reset()
		{
			GameObject.all.Clear();
			nextStep.Clear();
			running = false;
		}
		public static void Load()
		{
			running = true;
			foreach (MonoBehaviour b in Behaviours())
				Awake(b);
			foreach (MonoBehaviour b in Behaviours())
				Start(b);
		}
		public static void Step()
		{
			steps++;
			Action[] now = nextStep.ToArray();
			nextStep.Clear();
			foreach (Action a in now)
				a();
			Broadcast("FixedUpdate", null);
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)))
				r.Move();
			Broadcast("Update", null);
		}
		/// <summary>Sends a message to every active script, such as OnApplicationPause.</summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Start(b);
					Call(b, methodName, value);
				}
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
		}
		internal static void Awake(GameObject g)
		{
			if (running)
				foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>())
					Awake(b);
		}
		static void Awake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}
		static void Start(MonoBehaviour b)
		{
			Awake(b);
			if (!b.started && b.enabled)
			{
				b.started = true;
				Call(b, "Start", null);
			}
		}
		internal static void Call(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && !b.gameObject.destroyed)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		/// <summary>Degrees, turned about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(Vector3 e)
		{
			return Axis(new Vector3(0, 1, 0), e.y) * Axis(new Vector3(1, 0, 0), e.x) * Axis(new Vector3(0, 0, 1), e.z);
		}
		static Quaternion Axis(Vector3 a, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(degrees * Math.PI / 360));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float InverseLerp(float a, float b, float value) { return a == b ? 0f : Math.Clamp((value - a) / (b - a), 0f, 1f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random
	{
		static System.Random r = new System.Random();
		/// <summary>max is left out, as in Unity's int Range.</summary>
		public static int Range(int min, int max) { return max <= min ? min : r.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)r.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}

	/// <summary>Kept in memory and written to file by Save; the host names the file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string path;

		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				prefs = File.Exists(value) ? File.ReadAllLines(value).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : defaultValue;
		}
		public static void SetInt(string key, int value)
		{
			prefs[key] = value.ToString();
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
		}
		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}
		public static void Save()
		{
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static bool isEditor = false;
		public static bool isShowingSplashScreen = false;
		public static int targetFrameRate;
		public static void OpenURL(string url)
		{
			Console.WriteLine("url opened: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>The host sets the finger: mouseHeld and mousePosition in screen pixels.</summary>
	public static class Input
	{
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static int touchCount;
		/// <summary>
		/// Only button 0 can be held, and only by the host setting mouseHeld.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		/// <summary>
		/// A fixed 1920 by 1080 screen, unlike Unity, which takes the size from the display.
		/// </summary>
		public int pixelWidth = 1920, pixelHeight = 1080;

		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}
		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = p.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 local = new Vector3((p.x / pixelWidth * 2 - 1) * h * pixelWidth / pixelHeight, (p.y / pixelHeight * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public const float gravity = -9.81f;
		/// <summary>The nearest active collider that the ray meets within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1f / direction.magnitude);
			float best = maxDistance, t;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (c.Hit(origin, d, out t) && t <= best)
				{
					best = t;
					found = true;
					hitInfo.point = origin + d * t;
				}
			}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		internal void Move()
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity = velocity + new Vector3(0, Physics.gravity * Engine.fixedDeltaTime, 0);
			transform.position = transform.position + velocity * Engine.fixedDeltaTime;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Collider : Component
	{
		internal virtual bool Hit(Vector3 origin, Vector3 d, out float t)
		{
			t = 0;
			return false;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool Hit(Vector3 origin, Vector3 d, out float t)
		{
			Vector3 o = origin - transform.position;
			float b = Vector3.Dot(o, d), disc = b * b - o.sqrMagnitude + radius * radius;
			t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
			if (t < 0 && disc >= 0)
				t = -b + (float)Math.Sqrt(disc);
			return t >= 0;
		}
	}

	/// <summary>Kept square to the world's axes.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override bool Hit(Vector3 origin, Vector3 d, out float t)
		{
			float far = float.MaxValue;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = origin[i] - transform.position[i], h = size[i] / 2;
				if (Math.Abs(d[i]) < 1e-6f)
				{
					if (Math.Abs(o) > h)
						return false;
					continue;
				}
				float t1 = (-h - o) / d[i], t2 = (h - o) / d[i];
				t = Math.Max(t, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return t <= far;
		}
	}

	public class Cloth : Component
	{
		public ClothSphereColliderPair[] sphereColliders;
	}

	public struct ClothSphereColliderPair
	{
		public SphereCollider first;
		public ClothSphereColliderPair(SphereCollider a)
		{
			first = a;
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader of that name; Unity gives null for a name it does not know.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		/// <summary>
		/// The shader argument is ignored, whereas Unity's material keeps it.
		/// </summary>
		public Material(Shader shader)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class LineRenderer : Renderer
	{
		public Material material;
		public Vector3[] positions = new Vector3[0];
		/// <summary>
		/// Colour and width are ignored here, since nothing is drawn.
		/// </summary>
		public void SetColors(Color start, Color end)
		{
		}
		public void SetWidth(float start, float end)
		{
		}
		public void SetVertexCount(int count)
		{
			positions = new Vector3[count];
		}
		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public class Animation : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("animation: " + gameObject.name);
		}
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
			Console.WriteLine("animation: " + gameObject.name + " " + stateName);
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Console.WriteLine("particles: " + gameObject.name);
		}
		/// <summary>
		/// Stop and Clear do nothing in this stub.
		/// </summary>
		public void Stop()
		{
		}
		public void Clear()
		{
		}
	}

	/// <summary>A clip plays for two seconds of steps, or until stopped when it loops.</summary>
	public class AudioSource : Behaviour
	{
		public bool loop;
		bool playing;
		int endStep;
		public bool isPlaying { get { return playing && (loop || Engine.steps < endStep); } }
		public void Play()
		{
			playing = true;
			endStep = Engine.steps + 100;
			Console.WriteLine("audio: " + gameObject.name);
		}
		public void Stop()
		{
			playing = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
