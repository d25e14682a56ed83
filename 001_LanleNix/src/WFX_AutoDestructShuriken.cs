using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour
{
	/// <summary> How frequently the particle system should be checked for aliveness (in seconds). </summary>
	public float checkAliveInterval = 0.5f;

	private float lastCheckAliveTime;

    //For magic bomb item.
    [HideInInspector]
    public FPawn hitPawn;

    ParticleSystem[] particleSystems;

    int frames = 0;
	void Start ()
	{
	    particleSystems = GetComponentsInChildren<ParticleSystem>();
	}

	void Update ()
	{
        // Checks at most every other frame, and at most once per interval.
        if (frames++ % 2 != 0)
        {
            return;
        }
		// Avoid doing this every frame to maintain high performance.
		if (Time.time < lastCheckAliveTime + checkAliveInterval)
        {
            return;
        }
		lastCheckAliveTime = Time.time;


        bool tAlive = false;
        for (int i = 0, c = particleSystems.Length; i < c; i++)
        {
            // IsAlive(false) tests just this system; children are already in the array.
            if (particleSystems[i].IsAlive(false))
            {
                tAlive = true;
                break;
            }
        }
		if(!tAlive){
            // Cleared before despawning so a reused pooled effect starts with no pawn.
            hitPawn = null;
            FPoolUtils.Despawn(gameObject, EPoolType.Effect);
		}
        else
        {
            //Check whether pawn is alive.
            if (hitPawn != null)
            {
                // The effect ends early once the hit pawn has died.
                if (hitPawn.Health <= 0)
                {
                    hitPawn = null;
                    FPoolUtils.Despawn(gameObject, EPoolType.Effect);
                }
            }
        }
	}
}
