// Stand-in for the Unity engine (UnityEngine): yield instructions (WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation) and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class Coroutine
	{
		internal IEnumerator it;
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		internal object wait;
		internal double until;
		internal int frame;
		internal Coroutine() { }
	}

	public class AsyncOperation
	{
		/// <summary>
		/// This stub keeps only a done flag, whereas Unity's AsyncOperation also reports progress
		/// and priority.
		/// </summary>
		internal bool isDone;
	}

	static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator it, string name)
		{
			if (it == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { it = it, owner = owner, name = name };
			owner.routines.Add(c);
			running.Add(c);
			Resume(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			c.owner.routines.Remove(c);
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try { more = c.it.MoveNext(); }
			catch (Exception e) { Engine.Report(e, c.owner, c.name ?? "coroutine"); more = false; }
			if (c.done) return;
			if (!more)
			{
				Stop(c);
				foreach (var p in running.ToArray()) if (!p.done && p.wait == c) Resume(p);
				return;
			}
			c.wait = c.it.Current;
			c.frame = Engine.frameCount;
			if (c.wait is WaitForSeconds w) c.until = Engine.time + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Engine.frameCount) return false;
			switch (c.wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Engine.time >= c.until - 1e-5;
				case Coroutine o: return o.done;
				case AsyncOperation o: return o.isDone;
			}
			return true;
		}

		internal static void Tick(bool endOfFrame)
		{
			foreach (var c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Stop(c); continue; }
				if (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c)) Resume(c);
			}
			running.RemoveAll(c => c.done);
		}
	}
}
