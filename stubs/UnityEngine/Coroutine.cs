// Stand-in for the Unity engine's coroutines and yield instructions (no Unity here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waiting;
		private float resumeTime;
		private int yieldFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			Root = routine;
			stack.Push(routine);
		}

		internal IEnumerator Root { get; }

		internal void Stop()
		{
			done = true;
			stack.Clear();
			owner.coroutines.Remove(this);
		}

		internal bool Ready
		{
			get
			{
				if (yieldFrame == EngineLoop.FrameCount && !(waiting is Coroutine || waiting is AsyncOperation)) return false;
				switch (waiting)
				{
					case null: return true;
					case WaitForSeconds _: return Time.time >= resumeTime;
					case Coroutine c: return c.done;
					case AsyncOperation op: return op.isDone;
					default: return true;
				}
			}
		}

		/// <summary>Runs the routine up to its next yield; a yielded IEnumerator runs nested until it ends.</summary>
		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waiting = cur;
				yieldFrame = EngineLoop.FrameCount;
				if (cur is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return predicate(); }
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !predicate(); }
		}
	}

	/// <summary>
	/// Only isDone here; Unity's AsyncOperation also has progress, priority, allowSceneActivation
	/// and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
