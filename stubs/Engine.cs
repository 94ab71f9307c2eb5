// Stand-in for the Unity engine's object model and frame loop: Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		// Clones a GameObject with its components and their field values; the clone wakes at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var component in source.components.Skip(1))
			{
				// References a copied component holds to its own object or sibling components
				// still point at the original, unlike Unity, which remaps them to the clone.
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			Engine.Awake(clone);
			return clone;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add((obj, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;

		// A prefab is built like any object but stays out of the scene.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			AddComponent<Transform>();
			if (!prefab)
				Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody2D rigidbody2D => GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);

		public T AddComponent<T>() where T : Component, new()
		{
			// The component is not woken here, unlike Unity, where AddComponent calls Awake at
			// once. In this stub only Engine.Load and Instantiate wake objects.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
		public Camera camera => GetComponent(typeof(Camera)) as Camera;

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag(string tag) => gameObject.tag == tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		Quaternion orientation = Quaternion.identity;

		// There is no parenting, so local and world positions are the same.
		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Quaternion rotation
		{
			get { return orientation; }
			set { orientation = Quaternion.From(System.Numerics.Quaternion.Normalize(value.n)); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.From(System.Numerics.Quaternion.Inverse(rotation.n)) * (point - position);
	}

	// The host's side of the engine: the scene, the level loads and the frame loop.
	public static class Engine
	{
		public const float frameTime = 1 / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Send(GameObject target, string message, params object[] args)
		{
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				if (behaviour)
					Invoke(behaviour, message, args);
		}

		internal static void Awake(GameObject target) => Send(target, "Awake");

		// Each enabled behaviour starts once, before its first Update.
		static void Run(string message)
		{
			foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
			{
				if (!behaviour || !behaviour.enabled)
					continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					Invoke(behaviour, "Start");
				}
				if (message == "OnGUI")
					GUI.Reset();
				if (message != null)
					Invoke(behaviour, message);
			}
		}

		static void Invoke(MonoBehaviour behaviour, string message, object[] args = null)
		{
			var key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Run(null);
			// Physics steps once per frame by that frame's deltaTime, unlike Unity, which steps it
			// at a fixed time step, zero or more times a frame.
			Physics2D.Step(Time.deltaTime);
			Run("Update");
			Run("LateUpdate");
			GUI.drawn.Clear();
			// OnGUI runs once per frame here, unlike Unity, which calls it several times a frame,
			// once per GUI event.
			Run("OnGUI");
			GUI.EndPass();
			Input.keysDown.Clear();
			foreach (var due in destroys.Where(d => d.time <= Time.time).ToArray())
			{
				destroys.Remove(due);
				var component = due.obj as Component;
				if (component)
					component.gameObject.components.Remove(component);
				else if (due.obj is GameObject target)
					Remove(target);
				due.obj.destroyed = true;
			}
			Application.EndFrame();
		}

		static void Remove(GameObject target)
		{
			objects.Remove(target);
			target.destroyed = true;
			foreach (var component in target.components)
				component.destroyed = true;
		}

		// The whole level is built before any of its objects wakes, as a scene file is read.
		internal static void Load(int level)
		{
			foreach (var target in objects.ToArray())
				Remove(target);
			destroys.Clear();
			Application.levels[level]();
			Application.loadedLevel = level;
			foreach (var target in objects.ToArray())
				Awake(target);
		}
	}
}
