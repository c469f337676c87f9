// Stand-in for Unity's Coroutine: an iterator stepped by Host until it ends or its object goes away.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal object waitFor;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (waitFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= frame) return false;
			if (waitFor is WaitForSeconds w) return Time.time >= w.until;
			if (waitFor is Coroutine other) return other.done;
			// Any other yielded value, null included, resumes on a later frame; Unity would
			// instead wait on objects such as an AsyncOperation.
			return true;
		}

		internal void Advance()
		{
			bool more;
			frame = Time.frameCount;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more || done) {
				done = true;
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds w) w.until = Time.time + w.seconds;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
