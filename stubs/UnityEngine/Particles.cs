// Stands in for the Unity engine: ParticleSystem and the legacy ParticleEmitter / ParticleAnimator.
// They keep their settings and whether they play; no particle is made or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public float gravityModifier;
        public bool loop = true;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        public float duration = 5f;

        bool m_Playing;
        float m_StartTime;

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_StartTime = Time.time;
            m_Playing = true;
            if (withChildren) ForChildren(delegate (ParticleSystem ps) { ps.Play(false); });
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            // In Unity, the default Stop only ends emission, and IsAlive stays true until the
            // emitted particles expire. Here, stopping makes IsAlive false at once for this
            // system.
            m_Playing = false;
            if (withChildren) ForChildren(delegate (ParticleSystem ps) { ps.Stop(false); });
        }

        // Playing and, unless looping, within its duration and the last particle's lifetime.
        public bool IsAlive(bool withChildren)
        {
            bool alive = m_Playing && (loop || Time.time - m_StartTime < duration + startLifetime);
            if (!alive && withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (ps != this && ps.IsAlive(false)) return true;
                }
            }
            return alive;
        }

        void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (ps != this) action(ps);
            }
        }
    }

    public class ParticleEmitter : Component
    {
        public float minSize = 0.1f;
        public float maxSize = 0.1f;
        public Vector3 worldVelocity;
        public Vector3 localVelocity;
        public Vector3 rndVelocity;
    }

    public class ParticleAnimator : Component
    {
        public Vector3 force;
        public Vector3 rndForce;
    }
}
