// Stand-in for UnityEngine (the engine): MonoBehaviour, coroutines, Invoke and the yield instructions.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledNow, started;

		internal void ResetLifecycle() => awoken = enabledNow = started = false;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		public void StopAllCoroutines() => Host.coroutines.ForEach(c => c.done |= c.owner == this);

		public void Invoke(string methodName, float time)
		{
			if (Host.Method(GetType(), methodName, 0) == null)
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else Host.invokes.Add(new Host.Pending { target = this, method = methodName, at = Host.time + time });
		}

		public void CancelInvoke() => Host.invokes.RemoveAll(p => p.target == this);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.target == this && p.method == methodName);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;

		internal bool Ready => wait switch
		{
			WaitForSeconds _ => Host.time >= until - 1e-6,
			WaitForSecondsRealtime _ => Host.realtime >= until - 1e-6,
			WWW w => w.Finish(),
			Coroutine c => c.done,
			_ => true,
		};

		// Runs the routine to its next yield and notes what it waits for.
		internal void Resume()
		{
			frame = Host.frame;
			try { done = !routine.MoveNext(); }
			catch (System.Exception e) { Host.Exception(e); done = true; }
			if (done) return;
			wait = routine.Current;
			if (wait is WaitForSeconds s) until = Host.time + s.seconds;
			if (wait is WaitForSecondsRealtime r) until = Host.realtime + r.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
}
