// Stand-in for the Unity engine (UnityEngine and UnityEngine.SocialPlatforms). It is not the engine:
// it holds the members that the game's scripts call, with the behaviour they rely on, and a small
// host side (Engine) with which the example and the tests build scenes, step frames, feed input and
// click. Rendering, real physics and devices are not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360, s = Math.Sin(half);
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}
		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color grey => new Color(.5f, .5f, .5f);
		public static Color black => new Color(0, 0, 0);
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Clones a game object's whole hierarchy into the scene at a world position.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Here the original must be a game object, or the cast throws; Unity's Instantiate
			// also clones a component or another object passed to it.
			GameObject clone = Engine.Clone((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>Removes a game object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Only game objects are removed here, and anything else passed in is ignored; Unity's
			// Destroy also removes a component passed to it.
			if (obj is GameObject g) Engine.doomed.Add(g);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Awaken(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.loading && inScene && activeInHierarchy) Engine.Awake(c);
			return c;
		}

		/// <summary>Calls the named method, private ones too, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no behaviour handles is dropped without a word here, whereas Unity by
			// default logs an error that it has no receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}

		/// <summary>
		/// Only an exact name matches in this stub, unlike Unity, which also takes a path such as
		/// "a/b".
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Advance(this, routine);

		public void StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

		public static void print(object message) => Engine.log.Add("" + message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			// Setting the parent keeps the local position, rotation and scale here, so the world
			// position can change; Unity keeps the world position instead.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		/// <summary>Walks children by a path such as "a/b", inactive ones too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>Seen as a world box: every turn in the game is a quarter turn.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = min * -1;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size, new Vector3((i & 1) - .5f, (i >> 1 & 1) - .5f, (i >> 2) - .5f));
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
			Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
			Raycast(origin, direction, out _, maxDistance, -1);

		/// <summary>The nearest box on the mask within maxDistance; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider c in Engine.Colliders())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int a = 0; a < 3; a++)
				{
					float o = origin[a], d = direction[a];
					inside &= o > min[a] && o < max[a];
					if (d == 0)
					{
						if (o < min[a] || o > max[a]) far = -1;
						continue;
					}
					float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>An orthographic camera's ray through a screen point, along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			// Every camera works as orthographic here, while a camera added in Unity is
			// perspective by default.
			float scale = 2 * orthographicSize / Screen.height;
			Quaternion r = transform.rotation;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 0);
			return new Ray(transform.position + r * offset, r * Vector3.forward);
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>What the host fed in for the current frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKeyDown(string name) => keys.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLower());
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing here; Unity draws the box with its text.
		/// </summary>
		public static void Box(Rect position, string text) { }

		/// <summary>True in the frame the host clicks inside the rect (top-left origin).</summary>
		public static bool Button(Rect position, string text) => Engine.guiClick is Vector2 p && position.Contains(p);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes that any code may change; in Unity these are read-only and come from the
		/// display.
		/// </summary>
		public static int width = 800, height = 600;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	/// <summary>Records what it played and when.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public readonly List<(AudioClip clip, float time)> played = new List<(AudioClip, float)>();
		/// <summary>
		/// The volume scale is ignored and nothing is heard; the clip and the time are only
		/// recorded.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add((clip, Time.time));
		public void PlayDelayed(float delay) => played.Add((clip, Time.time + delay));
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field here; in Unity, reading material gives the renderer its own copy of the
		/// shared material.
		/// </summary>
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Rect pixelInset;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values last only as long as the process; Unity writes them to disk.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel => Array.IndexOf(Engine.buildList, loadedLevelName);

		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.buildList[index]);
		public static void OpenURL(string url) => Engine.openedURL = url;
		public static void Quit() => Engine.quit = true;
	}

	/// <summary>Reports go to the active social platform; with none, a report's callback gets false.</summary>
	public static class Social
	{
		/// <summary>
		/// Starts null here, so reading localUser before a platform is set throws; Unity supplies a
		/// default platform.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active == null) callback(false);
			else Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI() => Active?.ShowAchievementsUI();
	}

	/// <summary>
	/// The host side: builds scenes by name, steps frames (physics triggers, Start, Update, OnGUI,
	/// coroutines, then destroys and scene loads at the end of the frame), and feeds input.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public float wake;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static Vector2? guiClick;
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static int frame;

		/// <summary>Scene names in build order, for LoadLevel(index) and loadedLevel.</summary>
		public static string[] buildList = new string[0];
		/// <summary>What builds each scene, by name.</summary>
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static string openedURL;
		public static bool quit;
		public static readonly List<string> log = new List<string>();

		/// <summary>An empty scene, cleared prefs, input, time and platforms.</summary>
		public static void Reset()
		{
			Clear();
			PlayerPrefs.DeleteAll();
			builders.Clear();
			buildList = new string[0];
			Application.loadedLevelName = null;
			Time.time = 0;
			openedURL = null;
			quit = false;
			log.Clear();
			AudioListener.volume = 1;
			Screen.sleepTimeout = 0;
			Social.Active = null;
			GooglePlayGames.PlayGamesPlatform.instance = null;
			Cloud.Analytics.UnityAnalytics.projectId = null;
			ClearInput();
		}

		static void Clear()
		{
			foreach (GameObject g in scene) g.inScene = false;
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			pendingLevel = null;
		}

		/// <summary>Replaces the scene with the one that the named builder makes, then wakes it.</summary>
		public static void Load(string name)
		{
			Clear();
			Application.loadedLevelName = name;
			loading = true;
			try
			{
				if (builders.TryGetValue(name, out Action build)) build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToArray()) Awaken(g);
		}

		/// <summary>Takes an object and its children out of the scene, to be cloned later.</summary>
		public static GameObject Prefab(GameObject root)
		{
			TakeOut(root);
			return root;
		}

		static void TakeOut(GameObject root)
		{
			foreach (GameObject g in Hierarchy(root)) g.inScene = false;
			scene.RemoveAll(g => !g.inScene);
		}

		public static void Step(float deltaTime = 1 / 60f)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Triggers();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame >= frame || Time.time < r.wake - 1e-4f) continue;
				routines.Remove(r);
				if (r.owner.gameObject.inScene && r.owner.gameObject.activeInHierarchy) Advance(r.owner, r.it);
			}
			ClearInput();
			foreach (GameObject g in doomed.ToArray())
			{
				g.transform.parent = null;
				TakeOut(g);
			}
			doomed.Clear();
			if (pendingLevel != null) Load(pendingLevel);
		}

		/// <summary>Steps frames until the given game time has passed.</summary>
		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end - 1e-4f;) Step();
		}

		public static void Press(string key) => Input.keys.Add(key);

		public static void MouseDown(Vector2 position)
		{
			Input.mouseDown = true;
			Input.mousePosition = position;
		}

		/// <summary>One touch for each position, all in the given phase, for the next frame.</summary>
		public static void Touch(TouchPhase phase, params Vector2[] positions) =>
			Input.touches = positions.Select(p => new Touch { phase = phase, position = p }).ToArray();

		public static void ClickGUI(Vector2 position) => guiClick = position;

		/// <summary>What the UI kit does when an object with a collider is clicked or tapped.</summary>
		public static void Click(GameObject target) => target.SendMessage("OnClick");

		static void ClearInput()
		{
			Input.keys.Clear();
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			guiClick = null;
		}

		static IEnumerable<GameObject> Hierarchy(GameObject g) =>
			new[] { g }.Concat(g.transform.children.SelectMany(c => Hierarchy(c.gameObject)));

		static List<MonoBehaviour> Behaviours() =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		internal static IEnumerable<BoxCollider> Colliders() =>
			scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled);

		internal static void Call(object target, string name, object arg = null)
		{
			MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static void Awaken(GameObject g)
		{
			if (loading || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Awake(c);
			foreach (Transform t in g.transform.children.ToArray()) Awaken(t.gameObject);
		}

		internal static void Advance(MonoBehaviour owner, IEnumerator it)
		{
			if (!it.MoveNext()) return;
			float wake = it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(new Routine { owner = owner, it = it, frame = frame, wake = wake });
		}

		/// <summary>
		/// Trigger pairs: a trigger box and another box that overlap by more than a small tolerance on
		/// every axis (touching faces do not count).
		/// </summary>
		static void Triggers()
		{
			List<BoxCollider> all = Colliders().ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					BoxCollider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add((a, b));
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now.Except(touching))
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
			foreach ((BoxCollider a, BoxCollider b) in touching.Except(now))
			{
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			touching = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			a.Bounds(out Vector3 amin, out Vector3 amax);
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			for (int i = 0; i < 3; i++)
			{
				if (Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]) <= 1e-3f) return false;
			}
			return true;
		}

		/// <summary>Clones a hierarchy; references inside it point at the clones.</summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>();
			GameObject clone = Copy(original, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(from);
						if (v is GameObject[] array) v = array.Select(g => g != null && map.TryGetValue(g, out object m) ? (GameObject)m : g).ToArray();
						else if (v != null && map.TryGetValue(v, out object m)) v = m;
						f.SetValue(pair.Value, v);
					}
				}
			}
			Awaken(clone);
			return clone;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.parent = parent;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				var k = (Component)Activator.CreateInstance(c.GetType());
				k.gameObject = n;
				n.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in g.transform.children.ToArray()) Copy(t.gameObject, n.transform, map);
			return n;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
