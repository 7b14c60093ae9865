// Stand-in for the Unity engine (UnityEngine): Animator and AnimatorStateInfo (no state machine: the host gives the states; parameters named like a state enter it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_name, m_tag;
		public bool IsName(string name) => m_name != null && (name == m_name || name == "Base Layer." + m_name);
		public bool IsTag(string tag) => m_name != null && tag == m_tag;
	}

	public class Animator : Behaviour
	{
		internal sealed class State
		{
			public string name, tag;
			public float length;
			public (float time, string function)[] events;
		}
		sealed class Param { public float value; public bool isInt; public long order; }
		sealed class Run
		{
			public Dictionary<string, Param> ps = new Dictionary<string, Param>();
			public State cur;
			public float time;
			public int nextEvent;
		}
		static readonly State s_idle = new State { name = "Idle", tag = "", length = 0f, events = new (float, string)[0] };
		static readonly ConditionalWeakTable<Animator, Run> s_runs = new ConditionalWeakTable<Animator, Run>();
		static long s_order;

		public float speed = 1f;
		public int layerCount = 1;
		State[] m_states = new State[0];

		// Runtime state is kept per instance (not in fields) so a clone starts fresh, as in the engine.
		Run R => s_runs.GetValue(this, _ => new Run());

		// Host API: a state, its tag, its length in seconds, and the animation events its clip fires ("Name" or "Name:arg").
		public void AddState(string name, string tag, float length, params (float time, string function)[] events)
		{
			var s = new State { name = name, tag = tag ?? "", length = length, events = events.OrderBy(e => e.time).ToArray() };
			m_states = m_states.Where(x => x.name != name).Append(s).ToArray();
		}

		public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f, false);
		public void SetInteger(string name, int value) => Set(name, value, true);
		public void SetFloat(string name, float value) => Set(name, value, false);
		void Set(string name, float v, bool isInt)
		{
			if (!R.ps.TryGetValue(name, out Param p)) R.ps[name] = p = new Param();
			if (p.value != v) p.order = ++s_order;
			p.value = v; p.isInt = isInt;
		}

		public void SetLayerWeight(int layer, float weight) { }
		public bool IsInTransition(int layer) => false;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			if (layer != 0) return default;
			State s = R.cur ?? Idle;
			return new AnimatorStateInfo { m_name = s.name, m_tag = s.tag };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;

		State Idle => m_states.FirstOrDefault(s => s.name == "Idle") ?? s_idle;

		// The state a set parameter names: a bool (true) by its exact name; an int (non-zero) N picks the
		// N-th state whose name starts with the parameter's name (the last one if fewer), e.g. Attack=2 -> "Attack_jump".
		State Wanted(bool allowCurrent)
		{
			State best = null; long order = -1;
			foreach (var kv in R.ps)
			{
				Param p = kv.Value;
				if (p.value == 0f || p.order <= order) continue;
				State s;
				if (p.isInt)
				{
					var list = m_states.Where(x => x.name.StartsWith(kv.Key, StringComparison.Ordinal)).ToArray();
					s = list.Length == 0 ? null : list[Math.Clamp((int)p.value, 1, list.Length) - 1];
				}
				else s = m_states.FirstOrDefault(x => x.name == kv.Key);
				if (s != null && (allowCurrent || s != R.cur)) { best = s; order = p.order; }
			}
			return best;
		}

		void Enter(State s) { Run r = R; r.cur = s; r.time = 0f; r.nextEvent = 0; }

		// Called by Systems.Tick with scaled dt.
		internal void Step(float dt)
		{
			Run r = R;
			if (r.cur == null) Enter(Idle);
			// A newly entered state's clock starts next frame.
			State want = Wanted(false);
			if (want != null) { Enter(want); return; }
			State s = r.cur;
			r.time += dt * speed;
			while (r.cur == s && r.nextEvent < s.events.Length && s.events[r.nextEvent].time <= r.time && r.time > 0f)
			{
				Fire(s.events[r.nextEvent++].function);
				if (!this || !gameObject.activeInHierarchy) return;
			}
			if (r.cur == s && s.length > 0f && r.time >= s.length) Enter(Wanted(true) ?? Idle);
		}

		// Animation events go to the animator's own object, as in the engine (relays such as EventController forward them).
		void Fire(string function)
		{
			object arg = null;
			int c = function.IndexOf(':');
			if (c >= 0)
			{
				string a = function.Substring(c + 1);
				function = function.Substring(0, c);
				if (int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) arg = i;
				else if (float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) arg = f;
				else arg = a;
			}
			gameObject.SendMessage(function, arg, SendMessageOptions.DontRequireReceiver);
		}

		// The engine resets an animator that is deactivated or disabled.
		internal void Lost() { s_runs.Remove(this); }
	}
}
