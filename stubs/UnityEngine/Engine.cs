// Stand-in for the Unity engine, which cannot run here; not Unity's code. A small engine loop that
// calls the project's scripts the way Unity does: messages by name, invokes, coroutines, simple 2D
// physics and triggers, input, scenes. The host (play/) hands it the build list and the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: the build list, the running scene and its frame loop.
	/// </summary>
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		/// <summary>Real time a frame takes; shorter than fixedStep on a phone drawing more frames than
		/// physics steps, when some frames run no fixed step.</summary>
		public static float frameTime = fixedStep;
		public static Action[] buildList = new Action[0];
		public static int sceneIndex = -1;
		public static bool quit;
		internal static int loading = -1;
		internal static bool building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static float fixedTime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer { public MonoBehaviour owner; public string name; public float at, rate; }
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator steps; public float at; }

		/// <summary>The active objects of the running scene.</summary>
		public static GameObject[] Scene
		{
			get { return objects.Where(o => o.activeInHierarchy).ToArray(); }
		}

		/// <summary>Drops the running scene, builds the one at this index of the build list and runs its
		/// first frame (Awake, Start, the first updates), as Unity does before the scene is seen.</summary>
		public static void Load(int index)
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear(); destroying.Clear(); timers.Clear(); routines.Clear(); Physics2D.touching.Clear();
			sceneIndex = index;
			loading = -1;
			fixedTime = 0;
			building = true;
			buildList[index]();
			building = false;
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Awake");
			Frame();
		}

		/// <summary>One frame: fixed steps (FixedUpdate, physics, triggers), Update, invokes,
		/// coroutines, then the frame's destroys and scene load.</summary>
		public static void Frame()
		{
			float dt = frameTime * Time.timeScale;
			Time.time += dt;
			for (fixedTime += dt; fixedTime > fixedStep - 1e-4f; fixedTime -= fixedStep)
			{
				Time.deltaTime = fixedStep;
				Send("FixedUpdate");
				foreach (GameObject o in Scene) o.GetComponent<Rigidbody2D>()?.Step();
				Physics2D.Triggers();
			}
			Time.deltaTime = dt;
			Send("Update");
			foreach (Timer t in timers.Where(t => t.at < Time.time + 1e-4f).ToArray())
			{
				if (!timers.Contains(t)) continue;
				if (t.rate > 0) t.at += t.rate; else timers.Remove(t);
				Call(t.owner, t.name);
			}
			foreach (Routine r in routines.Where(r => r.at < Time.time + 1e-4f).ToArray())
				if (routines.Contains(r)) Resume(r);
			foreach (GameObject o in destroying) { objects.Remove(o); o.destroyed = true; }
			destroying.Clear();
			timers.RemoveAll(t => t.owner.gameObject.destroyed);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			if (loading >= 0) Load(loading);
		}

		/// <summary>Runs frames for this many seconds of real time, or until the program quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Frame();
		}

		/// <summary>Takes an object out of the running scene, to be a template for Instantiate.</summary>
		public static GameObject Prefab(GameObject template)
		{
			objects.Remove(template);
			return template;
		}

		static MonoBehaviour[] Behaviours()
		{
			return Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.gameObject.activeInHierarchy || b.gameObject.destroyed) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				Call(b, message);
			}
		}

		internal static void Message(GameObject target, string message, object argument)
		{
			if (target.activeInHierarchy && !target.destroyed)
				foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) Call(b, message, argument);
		}

		/// <summary>Calls a script's method by name, public or private, as Unity does; an exception is
		/// logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour b, string name, object argument = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static void Resume(Routine r)
		{
			if (r.steps.MoveNext())
				r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove(r);
		}
	}
}
