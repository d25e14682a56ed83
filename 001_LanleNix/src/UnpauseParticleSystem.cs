using UnityEngine;

/// <summary>
/// Sits on an effect shown over paused screens (share cards, rank-up rows); Replay starts its
/// particle systems over from the beginning.
/// </summary>
public class UnpauseParticleSystem : MonoBehaviour
{
    public void Replay()
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < systems.Length; ++i)
        {
            systems[i].Stop(false);
            systems[i].Play(false);
        }
    }
}
