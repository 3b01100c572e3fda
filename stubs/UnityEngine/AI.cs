// Stand-in for Unity's UnityEngine.AI.NavMeshAgent: walks straight toward its destination at its speed (no navmesh here).
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        internal static readonly List<NavMeshAgent> s_agents = new List<NavMeshAgent>();

        private Vector3 m_destination;
        private bool m_hasPath;

        public float speed { get; set; } = 3.5f;

        public float stoppingDistance { get; set; }

        public bool updatePosition { get; set; } = true;

        public bool updateRotation { get; set; } = true;

        public bool isStopped { get; set; }

        public Vector3 velocity { get; set; }

        public Vector3 destination
        {
            get => m_hasPath ? m_destination : transform.position;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            if (!OnNavMesh("SetDestination"))
            {
                return false;
            }
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            m_hasPath = false;
            velocity = Vector3.zero;
        }

        /// <summary>
        /// Checks only that the agent is active and enabled, whereas Unity also refuses these calls
        /// when the agent is not placed on a NavMesh.
        /// </summary>
        private bool OnNavMesh(string call)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError($"\"{call}\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            return true;
        }

        internal override void EngineEnable() => s_agents.Add(this);

        internal override void EngineDisable()
        {
            s_agents.Remove(this);
            ResetPath();
        }

        internal static void UpdateAll(float dt)
        {
            foreach (NavMeshAgent agent in s_agents.ToArray())
            {
                agent.Tick(dt);
            }
        }

        private void Tick(float dt)
        {
            Vector3 pos = transform.position;
            Vector3 to = m_destination - pos;
            float distance = to.magnitude;
            if (!m_running || !m_hasPath || isStopped || !updatePosition || dt <= 0f || distance <= stoppingDistance || distance < Vector3.kEpsilon)
            {
                velocity = Vector3.zero;
                return;
            }
            // Moves at full speed from the first tick, unlike Unity, which accelerates the agent
            // toward its speed.
            float step = Mathf.Min(speed * dt, distance - stoppingDistance);
            Vector3 dir = to / distance;
            transform.position = pos + dir * step;
            velocity = dir * (step / dt);
            var flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
            {
                // The facing snaps to the new direction at once, unlike Unity, which turns the
                // agent at its angularSpeed.
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
