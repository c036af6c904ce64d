// Engine stand-in (not the real engine): MonoBehaviour with coroutines and invokes run by EngineHost's frame loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return EngineHost.StartCoroutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return EngineHost.StartCoroutine (this, EngineHost.Invoke (this, methodName, null, false) as IEnumerator, methodName);
		}

		public Coroutine StartCoroutine (string methodName, object value)
		{
			return EngineHost.StartCoroutine (this, EngineHost.Invoke (this, methodName, value, true) as IEnumerator, methodName);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			EngineHost.coroutines.ForEach (c => { if (c.owner == this && c.routine == routine) c.done = true; });
		}

		public void StopCoroutine (string methodName)
		{
			EngineHost.coroutines.ForEach (c => { if (c.owner == this && c.methodName == methodName) c.done = true; });
		}

		public void StopAllCoroutines ()
		{
			EngineHost.coroutines.ForEach (c => { if (c.owner == this) c.done = true; });
		}

		public void Invoke (string methodName, float time)
		{
			EngineHost.invokes.Add (new EngineHost.Invocation { owner = this, methodName = methodName, due = EngineHost.now + time, rate = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add (new EngineHost.Invocation { owner = this, methodName = methodName, due = EngineHost.now + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			EngineHost.invokes.RemoveAll (i => i.owner == this);
		}

		public void CancelInvoke (string methodName)
		{
			EngineHost.invokes.RemoveAll (i => i.owner == this && i.methodName == methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal long resumeFrame;
		internal double resumeAt;
		internal Coroutine waitingFor;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
