// Stands in for UnityEngine's Coroutine and yield instructions (WaitForSeconds, CustomYieldInstruction).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int steppedFrame;
		float resumeAt;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		// Ready to go on in this frame's coroutine pass.
		internal bool Ready()
		{
			if (done || steppedFrame == Time.frameCount) return false;
			if (waitingFor != null) return waitingFor.done;
			return Time.time >= resumeAt;
		}

		// Runs the routine (and the nested routines it yields) up to its next wait.
		internal void Advance()
		{
			waitingFor = null;
			resumeAt = 0f;
			steppedFrame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { done = true; Debug.LogException(e); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				else if (y is Coroutine c) waitingFor = c;
				else if (y is IEnumerator nested) { stack.Push(nested); continue; }
				return;
			}
		}
	}
}
