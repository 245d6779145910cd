// A plain stand-in for the Unity engine: only the members that the scripts, the start and the
// tests call, and a frame loop (Engine) for the start and the tests to drive. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.EventSystems { }

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal static float time;
		public static Dictionary<string, Action> scenes;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			Application.next = null;
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(name, out var build))
			{
				build();
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < MathF.Round(seconds / step); i++)
			{
				Frame();
			}
		}

		// Runs one frame; true where it ended by loading a scene.
		public static bool Frame()
		{
			time += Time.deltaTime;
			var due = routines.ToList();
			var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach (var script in scripts)
			{
				script.Call("Update");
			}
			foreach (var routine in due.Where(r => time >= r.until && r.owner.gameObject.activeSelf))
			{
				Step(routine);
			}
			objects.RemoveAll(o => time >= o.dieAt);
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			if (Application.next == null)
			{
				return false;
			}
			Load(Application.next);
			return true;
		}

		internal static void Start(MonoBehaviour owner, IEnumerator body)
		{
			Step(new Routine { owner = owner, body = body });
		}

		static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (routine.body.MoveNext())
			{
				routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add(routine);
			}
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy(Object obj, float t)
		{
			// Only a GameObject can be destroyed here, because any other Object fails this cast.
			// Unity's Destroy can also remove a single component.
			var gameObject = (GameObject)obj;
			gameObject.dieAt ??= Engine.time + t;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal float? dieAt;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; } = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Unity calls Awake and OnEnable when a component is added. This stub calls neither, and
		/// its frame loop calls only Start and Update.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Only the flag changes here, while Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		/// <summary>
		/// Any tag can match here, and an unknown tag just gives null. Unity throws for a tag that
		/// is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

		public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Call(methodName, value));

		internal object Call(string method, params object[] args)
		{
			return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
	}

	public class Animation : Component
	{
		public string playing;

		public bool IsPlaying(string name) => playing == name;

		/// <summary>
		/// The animation name switches at once and fadeLength is ignored, while Unity blends over
		/// that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f) => playing = animation;
	}

	public class AudioSource : Component
	{
		public bool mute;
	}

	public class Collider : Component { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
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

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toTarget = target - current;
			return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / toTarget.magnitude);
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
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

		// Turns the z axis to forward: a turn about y (yaw), then about x (pitch).
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = MathF.Atan2(forward.x, forward.z) / 2, pitch = -MathF.Asin(forward.y) / 2;
			return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 s times timeScale, while Unity's deltaTime follows the
		/// real frame time.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, while Unity stores them on the device
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isPlaying = true;
		internal static string next;

		// The named scene replaces the loaded one at the end of the frame.
		public static void LoadLevel(string name) => next = name;

		// There is no browser here: the address is printed.
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

		public static void Quit()
		{
			Console.WriteLine("The game quits.");
			isPlaying = false;
		}
	}
}
