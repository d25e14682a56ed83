/*
 * Restarts a particle system chosen by index, reactivating its object and replaying it together
 * with its children.
 */
using UnityEngine;

public class ParticleShow : MonoBehaviour
{
    public ParticleSystem[] particleList;

    public void PlayParticle( int x )
    {
        if (particleList.Length <= x)
        {
            return;
        }

        // Deactivating and then reactivating forces the object through a fresh enable even when it
        // was already active. Indices past the end of the list are ignored.
        if (particleList[x] != null)
        {
            particleList[x].gameObject.SetActive(false);

            if (!particleList[x].gameObject.activeSelf)
            {
                particleList[x].gameObject.SetActive(true);
            }

            particleList[x].Stop(true);
            particleList[x].Play();
        }
    }
}
