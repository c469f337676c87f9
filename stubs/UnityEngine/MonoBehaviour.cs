// Stand-in for Unity's MonoBehaviour: scripts, with coroutines and Invoke run by Host's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		/// <summary>
		/// This starts even on an inactive object; Unity refuses with an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			co.Advance();
			if (!co.done) Host.coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, null).Invoke(this, null));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			routine.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, time = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}
}
