// Stand-in for the Unity engine (the host, not rebuilt): the frame loop that the host drives, and the
// engine's static services, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// For the host alone: it builds each scene that is loaded and runs the frames.
	public static class Engine
	{
		class Timer
		{
			public float due, rate;
			public MonoBehaviour owner;
			public Action action;
		}

		public static Action<string> BuildScene;
		public static string[] levels = { };
		public static string sceneName;
		internal static string pendingScene;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Timer> timers = new List<Timer>();

		// Start what is new, Update what is active, then due Invokes, timed Destroys and a pending scene load
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var behaviours = objects.Where(go => go.active).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours)
			{
				if (!behaviour.started && behaviour && behaviour.gameObject.active)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours)
			{
				if (behaviour.started && behaviour && behaviour.gameObject.active) Call(behaviour, "Update");
			}
			foreach (var timer in timers.ToList())
			{
				if (timer.owner != null && !timer.owner) timers.Remove(timer);
				else if (timer.due <= Time.time)
				{
					if (timer.rate > 0) timer.due += timer.rate;
					else timers.Remove(timer);
					timer.action();
				}
			}
			Input.mouseWasHeld = Input.mouseHeld;
			if (pendingScene != null) Load(pendingScene);
		}

		// ends every object of the scene and has the host build the named one
		public static void Load(string name)
		{
			pendingScene = null;
			foreach (var go in objects.ToList()) Object.Destroy(go);
			timers.Clear();
			sceneName = name;
			BuildScene(name);
		}

		internal static void Schedule(float due, float rate, MonoBehaviour owner, Action action) =>
			timers.Add(new Timer { due = due, rate = rate, owner = owner, action = action });

		internal static void Call(object target, string methodName, object value = null)
		{
			var method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length > 0 ? new[] { value } : null, null);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	// what the host sets for the frame
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool mouseWasHeld;
		public static List<Touch> touches = new List<Touch>();
		public static Gyroscope gyro = new Gyroscope();

		/// <summary>
		/// Only button 0 is ever reported in this stub, unlike Unity, which also reports the right
		/// (1) and middle (2) buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseWasHeld;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseWasHeld;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024x768 unless set, unlike Unity, where these report the actual window or
		/// display size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Fixed at LinuxPlayer here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel => Array.IndexOf(Engine.levels, Engine.sceneName);
		public static void LoadLevel(string name) => Engine.pendingScene = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.levels[index]);
	}

	public static class Physics
	{
		// the nearest active box collider that the ray crosses within maxDistance
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (var collider in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				Transform box = collider.transform;
				// Starting near at 0 lets a box that contains the ray origin count as a hit,
				// unlike Unity, whose raycasts skip colliders the ray starts inside.
				float near = 0, far = nearest;
				for (int i = 0; i < 3; i++)
				{
					float half = Math.Abs(collider.size[i] * box.localScale[i]) / 2, low = box.position[i] - half - ray.origin[i], high = low + 2 * half;
					if (ray.direction[i] == 0)
					{
						if (low > 0 || high < 0) far = -1;
						continue;
					}
					float t1 = low / ray.direction[i], t2 = high / ray.direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far)
				{
					nearest = near;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which saves them between
		/// runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Resources
	{
		// the game's art is not in this project: a blank placeholder named after the path
		public static Object Load(string path, Type type)
		{
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public static class Gizmos
	{
		/// <summary>
		/// Prints a line to standard output instead of drawing a wire sphere in the Scene view as
		/// Unity does.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) =>
			Console.WriteLine("wire sphere at " + center + " radius " + radius);
	}
}
