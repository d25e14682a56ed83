// Stands in for the Unity engine: NavMeshAgent and its kin. No navigation mesh is baked here, so an
// agent walks the open ground: each frame it goes straight for its destination at its speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
    }

    public sealed class NavMesh
    {
    }

    public sealed class NavMeshObstacle : Behaviour
    {
    }

    public sealed class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> s_Moving = new List<NavMeshAgent>();

        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public bool updatePosition = true;
        public bool updateRotation = true;

        Vector3 m_Destination;
        Vector3 m_Velocity;
        bool m_HasPath;
        bool m_Stopped;

        public Vector3 destination
        {
            get { return m_Destination; }
            set { SetDestination(value); }
        }

        public Vector3 velocity { get { return m_Velocity; } }

        /// <summary>
        /// pathPending is always false and pathStatus always PathComplete here, and SetDestination
        /// always returns true, since no path is computed; in Unity a request can stay pending for
        /// frames, can fail, and a path can end PathPartial or PathInvalid.
        /// </summary>
        public bool pathPending { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        public float remainingDistance
        {
            get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            m_Stopped = false;
            if (!s_Moving.Contains(this)) s_Moving.Add(this);
            return true;
        }

        public void Stop()
        {
            m_Stopped = true;
            m_Velocity = Vector3.zero;
        }

        public void Stop(bool stopUpdates) { Stop(); }

        public void ResetPath()
        {
            m_HasPath = false;
            m_Velocity = Vector3.zero;
            s_Moving.Remove(this);
        }

        // Called by the player loop once a frame, after Update.
        internal static void StepAll()
        {
            foreach (NavMeshAgent agent in s_Moving.ToArray())
            {
                if (agent.m_Destroyed)
                {
                    s_Moving.Remove(agent);
                    continue;
                }
                if (agent.isActiveAndEnabled) agent.Step(Time.deltaTime);
            }
        }

        void Step(float dt)
        {
            if (!m_HasPath || m_Stopped || dt <= 0f) return;
            Vector3 pos = transform.position;
            Vector3 toGo = m_Destination - pos;
            float dist = toGo.magnitude;
            if (dist <= Mathf.Max(stoppingDistance, 0.001f))
            {
                m_Velocity = Vector3.zero;
                return;
            }
            float step = Mathf.Min(speed * dt, dist - stoppingDistance);
            Vector3 dir = toGo / dist;
            m_Velocity = dir * (step / dt);
            if (updatePosition) transform.position = pos + dir * step;
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1E-6f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
            }
        }
    }
}
