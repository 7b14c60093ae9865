// Stand-in for the Unity engine (UnityEngine): the per-frame systems (navigation agents, animators, bodies and physics messages), run by Engine.Step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Systems
	{
		static HashSet<NavMeshAgent> s_agents = new HashSet<NavMeshAgent>();
		static HashSet<Animator> s_animators = new HashSet<Animator>();

		internal static void Tick(float dt)
		{
			var agentList = Engine.Live<NavMeshAgent>().Where(a => a.enabled).ToList();
			var agents = new HashSet<NavMeshAgent>(agentList);
			foreach (var a in s_agents) if (!agents.Contains(a)) a.Lost();
			foreach (var a in agentList) if (a && a.enabled && a.gameObject.activeInHierarchy) a.Step(dt, !s_agents.Contains(a));
			s_agents = agents;

			Physics.MoveBodies(dt);

			var animatorList = Engine.Live<Animator>().Where(a => a.enabled).ToList();
			var animators = new HashSet<Animator>(animatorList);
			foreach (var a in s_animators) if (!animators.Contains(a)) a.Lost();
			foreach (var a in animatorList) if (a && a.enabled && a.gameObject.activeInHierarchy) a.Step(dt);
			s_animators = animators;

			Physics.Contacts();
		}

		internal static void Reset()
		{
			s_agents.Clear(); s_animators.Clear();
			Physics.Reset();
		}
	}
}
