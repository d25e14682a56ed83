/*
 * Scales child particle systems, legacy emitters and animators, and trail widths by one factor at
 * Start.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float xScale = 1.0f;

    /// <summary>
    /// Start runs once per component, so re-enabling the object does not scale again. Example: an
    /// xScale of 0.5 halves start speed, start size and gravity, emitter sizes and velocities,
    /// animator forces and trail widths.
    /// </summary>
    void Start()
    {
        ParticleSystem[] s = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < s.Length; i++)
        {
            s[i].startSpeed *= xScale;
            s[i].startSize *= xScale;
            s[i].gravityModifier *= xScale;
        }

        ParticleEmitter[] pe = GetComponentsInChildren<ParticleEmitter>();
        for (int i = 0; i < pe.Length; i++)
        {
            pe[i].minSize *= xScale;
            pe[i].maxSize *= xScale;
            pe[i].worldVelocity *= xScale;
            pe[i].localVelocity *= xScale;
            pe[i].rndVelocity *= xScale;
        }

        ParticleAnimator[] pa = GetComponentsInChildren<ParticleAnimator>();
        for (int i = 0; i < pa.Length; i++)
        {
            pa[i].force *= xScale;
            pa[i].rndForce *= xScale;
        }

        TrailRenderer[] tr = GetComponentsInChildren<TrailRenderer>();
        for (int i = 0; i < tr.Length; i++)
        {
            tr[i].startWidth *= xScale;
            tr[i].endWidth *= xScale;
        }
    }
}
