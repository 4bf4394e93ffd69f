// Stand-in for the Unity engine (not Unity's code): a running coroutine, stepped once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		// Runs the coroutine until it yields something that waits; returns false once it has ended.
		internal bool Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				object current = top.Current;
				if (current is YieldInstruction && !((YieldInstruction)current).ready)
				{
					return true;
				}
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				current = top.Current;
				if (current is IEnumerator)
				{
					stack.Push((IEnumerator)current);
					continue;
				}
				if (current is YieldInstruction && ((YieldInstruction)current).ready)
				{
					continue;
				}
				return true;
			}
			done = true;
			return false;
		}

		internal override bool ready
		{
			get { return done; }
		}
	}
}
