// Stand-in for the Unity engine (UnityEngine): NavMeshAgent (no navigation mesh: walks a straight line to its destination).
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float radius = 0.5f;
		public int avoidancePriority = 50;
		public bool updatePosition = true;
		public bool updateRotation = true;

		Vector3 m_destination, m_velocity, m_sim, m_written;
		bool m_hasPath, m_stopped;

		public Vector3 velocity => m_velocity;

		public bool SetDestination(Vector3 target) { m_destination = target; m_hasPath = true; return true; }
		public void Stop() { m_stopped = true; m_velocity = Vector3.zero; }
		public void Resume() { m_stopped = false; }
		public void ResetPath() { m_hasPath = false; m_velocity = Vector3.zero; }

		// Called by Systems.Tick. fresh: the agent was not live last frame (new, enabled or activated again).
		internal void Step(float dt, bool fresh)
		{
			Transform t = transform;
			Vector3 tp = t.position;
			if (fresh) m_sim = m_written = tp;
			// Moved from outside (a script, a tween): the agent follows on the ground at its own height.
			else if (updatePosition && tp != m_written) m_sim = new Vector3(tp.x, m_sim.y, tp.z);
			if (m_hasPath && !m_stopped)
			{
				Vector3 to = m_destination - m_sim;
				float dist = to.magnitude;
				if (dist <= 1e-4f) m_velocity = Vector3.zero;
				else
				{
					Vector3 dir = to / dist;
					m_sim = dist <= speed * dt ? m_destination : m_sim + dir * (speed * dt);
					m_velocity = dir * speed;
					var flat = new Vector3(dir.x, 0f, dir.z);
					// Turns at the engine's default angular speed, 120 degrees a second.
					if (updateRotation && flat.sqrMagnitude > 1e-8f)
						t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(flat, Vector3.up), 120f * dt);
				}
			}
			else m_velocity = Vector3.zero;
			if (updatePosition && t.position != m_sim) t.position = m_sim;
			m_written = t.position;
		}

		internal void Lost() { m_hasPath = false; m_velocity = Vector3.zero; }
	}
}
