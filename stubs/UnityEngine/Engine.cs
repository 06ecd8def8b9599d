// Stand-in for the game engine (not the engine itself): the host side, one global scene, input,
// time and the frame loop that the engine would run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroys = new List<Object>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void NewScene()
		{
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			touching.Clear();
			axes.Clear();
		}

		/// <summary>
		/// Unlike Unity, which runs Awake when an object is created and runs FixedUpdate on its own
		/// fixed step, this stub waits for the next Frame to run Awake and Start and runs
		/// FixedUpdate once per Frame.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			var scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			var waking = scripts.Where(s => !s.awake).ToArray();
			foreach (var s in waking)
			{
				s.awake = true;
				Run(s, "Awake");
			}
			foreach (var s in waking) Run(s, "Start");
			foreach (var s in scripts) Run(s, "FixedUpdate");
			Physics(deltaTime);
			foreach (var s in scripts) Run(s, "Update");
			foreach (var c in coroutines.ToArray())
			{
				c.done |= c.owner.destroyed;
				if (!c.done) Try(c.Step, c.owner.GetType().Name + " coroutine", () => c.done = true);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var s in scripts) Run(s, "LateUpdate");
			DestroyAll();
		}

		static void Physics(float deltaTime)
		{
			var components = objects.SelectMany(g => g.components).ToArray();
			foreach (var r in components.OfType<Rigidbody>()) r.transform.position += r.velocity * deltaTime;
			foreach (var j in components.OfType<FixedJoint>())
			{
				if (j.connectedBody != null) j.transform.position = j.connectedBody.transform.position + j.offset;
			}
			var colliders = components.OfType<Collider>().ToArray();
			for (var i = 0; i < colliders.Length; i++)
			{
				for (var k = i + 1; k < colliders.Length; k++)
				{
					var a = colliders[i];
					var b = colliders[k];
					var overlap = (a.transform.position - b.transform.position).magnitude < a.radius + b.radius;
					// Unlike Unity, triggers here fire without a Rigidbody, and only
					// OnTriggerEnter is ever sent.
					if (!overlap || !(a.isTrigger || b.isTrigger)) touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						Try(() => a.SendMessage("OnTriggerEnter", b), a.name + " OnTriggerEnter", null);
						Try(() => b.SendMessage("OnTriggerEnter", a), b.name + " OnTriggerEnter", null);
					}
				}
			}
		}

		static void DestroyAll()
		{
			foreach (var obj in destroys.ToArray())
			{
				if (obj is GameObject g)
				{
					g.transform.parent = null;
					foreach (var t in g.transform.Walk())
					{
						t.gameObject.destroyed = true;
						objects.Remove(t.gameObject);
						foreach (var c in t.gameObject.components) c.destroyed = true;
					}
				}
				else if (obj is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroys.Clear();
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		static void Run(MonoBehaviour script, string method) => Try(() => script.Call(method), script.GetType().Name + "." + method, null);

		// A script's exception is printed and the frame goes on.
		static void Try(Action action, string where, Action failed)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message);
				failed?.Invoke();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// This returns the held value unsmoothed, and 0 for an unknown axis; Unity smooths
		/// keyboard axes and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => Engine.axes.GetValueOrDefault(axisName);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
