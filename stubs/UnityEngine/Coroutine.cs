// Stand-in for Unity's coroutine machinery: Coroutine, WaitForSeconds, CustomYieldInstruction, AsyncOperation, ResourceRequest.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}

	public class ResourceRequest : AsyncOperation {
		public Object asset { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object wait;
		int frame;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		// Runs the routine up to its next yield; false once it has ended.
		internal bool Step() {
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (System.Exception e) {
					Debug.LogException(e);
					done = true;
					break;
				}
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				wait = top.Current;
				if (wait is IEnumerator && !(wait is CustomYieldInstruction)) {
					stack.Push((IEnumerator)wait);
					continue;
				}
				frame = Time.frameCount;
				if (wait is WaitForSeconds) until = Time.timeD + ((WaitForSeconds)wait).seconds;
				return true;
			}
			return false;
		}

		internal bool Ready() {
			if (owner.destroyed) done = true;
			if (done || Time.frameCount == frame) return false;
			if (wait is WaitForSeconds) return Time.timeD >= until - 1e-6;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			return true;
		}
	}
}
