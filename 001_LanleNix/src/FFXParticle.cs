/*
 * Turns on the particle object and starts every ParticleSystem found on it or its children.
 */
using UnityEngine;

/// <summary>
/// A particle effect object shown and started.
/// </summary>
[System.Serializable]
public class FFXParticle : FFXComponent
{
    public GameObject particle;

    protected override void Play(FFXPlayerBase player)
    {
        if (particle == null)
        {
            return;
        }
        particle.SetActive(true);
        // Runs after SetActive(true) because GetComponentsInChildren, without includeInactive,
        // skips systems on inactive objects.
        ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; i++)
        {
            systems[i].Play();
        }
    }
}
