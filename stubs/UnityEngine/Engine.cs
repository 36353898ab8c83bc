// Stand-in for the Unity engine: the frame loop that the host (the example, the tests) drives, and
// Time. Each frame runs Start where due, FixedUpdate and physics in steps of 0.02 s of game time,
// Update, the due Invokes and coroutines, LateUpdate, then the due destructions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Engine
	{
		/// <summary>
		/// Real seconds that one frame stands for; game time advances by this times Time.timeScale.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal const double Epsilon = 1e-7;
		internal static double time;
		static double fixedTime;
		internal static int frame;
		internal static int step;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		/// <summary>
		/// Runs one frame.
		/// </summary>
		public static void Frame()
		{
			RunStarts();
			double target = time + Seconds(FrameTime * Time.timeScale);
			while (fixedTime + Seconds(Time.fixedDeltaTime) <= target + Epsilon)
			{
				fixedTime += Seconds(Time.fixedDeltaTime);
				SetTime(fixedTime, Time.fixedDeltaTime);
				step++;
				RunStarts();
				Broadcast("FixedUpdate");
				Physics.Step();
				foreach (Coroutine routine in routines.Where(r => r.waitingFor is WaitForFixedUpdate && r.resumeAfterStep < step).ToList())
				{
					routine.Step();
				}
				routines.RemoveAll(r => r.done);
			}
			SetTime(target, FrameTime * Time.timeScale);
			RunStarts();
			Broadcast("Update");
			foreach (Invocation invocation in invokes.Where(i => i.at <= time + Epsilon).ToList())
			{
				if (invocation.repeat > 0f)
				{
					invocation.at += Seconds(invocation.repeat);
				}
				else
				{
					invokes.Remove(invocation);
				}
				if (invocation.owner)
				{
					Call(invocation.owner, invocation.method, null);
				}
			}
			invokes.RemoveAll(i => !i.owner);
			foreach (Coroutine routine in routines.Where(r => r.Due).ToList())
			{
				routine.Step();
			}
			routines.RemoveAll(r => r.done);
			Broadcast("LateUpdate");
			foreach (KeyValuePair<Object, double> entry in destroys.Where(d => d.Value <= time + Epsilon).ToList())
			{
				destroys.Remove(entry);
				DestroyNow(entry.Key);
			}
			frame++;
		}

		/// <summary>
		/// Runs frames for the given real seconds.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// Empties the scene and sets time, physics, resources and recordings back to their start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				DestroyNow(go);
			}
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			time = fixedTime = 0;
			frame = step = 0;
			SetTime(0, 0f);
			Time.timeScale = 1f;
			Physics.Reset();
			Resources.Reset();
			Application.loadedLevels.Clear();
			Application.openedURLs.Clear();
			Random.InitState(0);
		}

		/// <summary>
		/// Seconds given as a float, to the microsecond, so that fifty frames of 0.02 s make one
		/// second.
		/// </summary>
		internal static double Seconds(float seconds)
		{
			return Math.Round(seconds, 6);
		}

		static void SetTime(double now, float delta)
		{
			time = now;
			Time.time = (float)now;
			Time.deltaTime = delta;
		}

		/// <summary>
		/// Awakes the components of an object and its children that now sit on active objects.
		/// </summary>
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components.ToList())
			{
				if (!component.awakened && !component.destroyed)
				{
					component.awakened = true;
					component.OnAwake();
					if (component is MonoBehaviour)
					{
						Call((MonoBehaviour)component, "Awake", null);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				Wake(child.gameObject);
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour script in behaviours.Where(b => !b.started && b.awakened && Runs(b)).ToList())
			{
				script.started = true;
				Call(script, "Start", null);
			}
		}

		static bool Runs(MonoBehaviour script)
		{
			return script && script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Broadcast(string methodName)
		{
			foreach (MonoBehaviour script in behaviours.ToList())
			{
				if (script.started && Runs(script))
				{
					Call(script, methodName, null);
				}
			}
		}

		/// <summary>
		/// Calls a script's method by name, private and inherited ones too, with the argument when it
		/// takes one. False when the script has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string methodName, object argument)
		{
			Type type = script.GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				}
				methods[key] = method;
			}
			if (method == null)
			{
				return false;
			}
			object[] arguments = method.GetParameters().Length == 1 ? new object[] { argument } : null;
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float repeatRate)
		{
			invokes.Add(new Invocation { owner = owner, method = methodName, at = time + Seconds(delay), repeat = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == owner && (methodName == null || i.method == methodName));
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, time + Seconds(delay)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				behaviours.Remove(component as MonoBehaviour);
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in go.components)
			{
				component.destroyed = true;
				behaviours.Remove(component as MonoBehaviour);
			}
			go.destroyed = true;
			objects.Remove(go);
			go.transform.parent = null;
		}
	}
}
