// Stand-in for the game engine (not the engine itself): objects, components, the transform
// hierarchy, scripts and coroutines, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastID;
		int id;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() => id != 0 ? id : id = ++lastID;

		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void print(object message) => Console.WriteLine(message);

		// Done at the end of the frame.
		public static void Destroy(Object obj) => Engine.destroys.Add(obj);

		// Copies a prefab and its children into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();

		internal Object Clone()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = 0;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		// Host side: a prefab is kept out of the scene.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!prefab) Engine.objects.Add(this);
		}

		// Field initializers run as the engine runs them, also for a script with no parameterless
		// constructor.
		public T AddComponent<T>() where T : Component
		{
			var constructor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			var component = (T)(constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(typeof(T)));
			Add(component);
			return component;
		}

		void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		// The object itself first, then its children.
		public T[] GetComponentsInChildren<T>() => transform.Walk().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

		public void SetActive(bool value) => activeSelf = value;

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name);
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (var c in components) if (!(c is Transform)) copy.Add((Component)c.Clone());
			foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		// Calls the method on every script of the object that has one.
		public void SendMessage(string methodName, object value)
		{
			foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray()) script.Call(methodName, value);
		}
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		// World position; children move along.
		public Vector3 position
		{
			get => localPosition;
			set
			{
				var delta = value - localPosition;
				localPosition = value;
				foreach (var child in children) child.position += delta;
			}
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		internal IEnumerable<Transform> Walk()
		{
			yield return this;
			foreach (var child in children) foreach (var t in child.Walk()) yield return t;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;

		// Runs to the first yield at once; the engine resumes it after each Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.done) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		// Lifecycle and message methods are private in scripts, so they are found by name.
		internal void Call(string methodName, params object[] args)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		Coroutine waitingOn;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// A yielded Coroutine is waited on until it ends; anything else waits one frame.
		internal void Step()
		{
			if (waitingOn != null && !waitingOn.done) return;
			done = !routine.MoveNext();
			waitingOn = done ? null : routine.Current as Coroutine;
		}
	}
}
