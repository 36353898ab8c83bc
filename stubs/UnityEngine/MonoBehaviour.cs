// Stand-in for the Unity engine: scripts with Invoke and coroutines, and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Invoke timers and coroutines are handed to the engine's lists, which the frame loop steps.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		/// <summary>
		/// Runs the routine up to its first yield at once; it ends with this object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.routines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal int resumeAfterStep;
		internal int resumeAfterFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Due
		{
			get
			{
				if (waitingFor is WaitForFixedUpdate)
				{
					return false;
				}
				if (waitingFor is WaitForSeconds)
				{
					return Engine.time + Engine.Epsilon >= resumeAt;
				}
				// Anything else that is yielded, a Coroutine included, resumes on the next frame,
				// where Unity waits for a yielded Coroutine to finish.
				return Engine.frame > resumeAfterFrame;
			}
		}

		internal void Step()
		{
			if (!owner || !owner.gameObject.activeInHierarchy || !routine.MoveNext())
			{
				done = true;
				return;
			}
			waitingFor = routine.Current;
			resumeAfterFrame = Engine.frame;
			resumeAfterStep = Engine.step;
			if (waitingFor is WaitForSeconds)
			{
				resumeAt = Engine.time + Engine.Seconds(((WaitForSeconds)waitingFor).seconds);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
