// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines, print).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var it = Messages.Invoke(this, methodName, value, out bool found) as IEnumerator;
			if (it == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutines.Start(this, it, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var c in routines.ToArray()) if (c.name == methodName) Coroutines.Stop(c);
		}
		/// <summary>
		/// StopAllCoroutines is internal here, whereas Unity's is public, so game scripts cannot
		/// call it.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (var c in routines.ToArray()) Coroutines.Stop(c);
		}

		public static void print(object message) => Debug.Log(message);
	}
}
