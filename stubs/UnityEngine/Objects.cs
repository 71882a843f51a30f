// Stand-in for the Unity engine (the host, not rebuilt): its objects and components, with only the
// members that the game's scripts call. Local and world values of a Transform are the same.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == counts a destroyed object as null; Equals stays by reference
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;
		public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, and only its own components. Unity copies any
			// Object, and a GameObject with its children; its clone keeps the source's inactive
			// state, while this clone is always active.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var component in source.components.Skip(1))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here; Unity's Destroy waits until the current frame
		/// ends.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (var child in Engine.objects.Where(o => (object)o.transform.parent == go.transform).ToList()) Destroy(child);
				Engine.objects.Remove(go);
				foreach (var component in go.components) component.destroyed = true;
			}
			else if (obj is Component component) component.gameObject.components.Remove(component);
			obj.destroyed = true;
		}

		public static void Destroy(Object obj, float seconds) => Engine.Schedule(Time.time + seconds, 0, null, () => Destroy(obj));

		public static void DestroyImmediate(Object obj) => Destroy(obj);

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.objects.Where(go => go.active).SelectMany(go => go.components.Cast<Object>().Prepend(go)).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object
	{
		string tagName = "Untagged";
		/// <summary>
		/// Any tag is accepted here; Unity throws when set to a tag that is not defined.
		/// </summary>
		public string tag { get => this ? tagName : throw new InvalidOperationException(name + " has been destroyed"); set => tagName = value; }
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Animation animation => GetComponent<Animation>();
		internal bool active => activeSelf && this && (transform.parent == null || transform.parent.gameObject.active);

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.active && go.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(go => go.active && go.tag == tag);

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToList()) Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.Schedule(Time.time + time, repeatRate, this, () => Engine.Call(this, methodName));
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Vector3 position { get => localPosition; set => localPosition = value; }
		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		// turns to face the point: a turn about y, then a tilt about x (y is up, z is forward)
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			double yaw = Math.Atan2(d.x, d.z) / 2, pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) / 2;
			double cy = Math.Cos(yaw), sy = Math.Sin(yaw), cp = Math.Cos(pitch), sp = Math.Sin(pitch);
			rotation = new Quaternion((float)(cy * sp), (float)(sy * cp), (float)(-sy * sp), (float)(cy * cp));
		}
	}

	// one world unit a pixel; its position is the centre of the screen; it looks along +z
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 point) =>
			new Ray(new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0) + transform.position, new Vector3(0, 0, 1));

		public Vector3 WorldToScreenPoint(Vector3 point) =>
			point - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
	}

	// a box: its size times the object's scale, round the object
	public class Collider : Component
	{
		/// <summary>
		/// Unity's Collider base class has no size; its box collider does.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Rect rect, textureRect;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
	}

	public class Animation : Component
	{
		public string playing;
		public void CrossFade(string animation) => playing = animation;
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter { }
