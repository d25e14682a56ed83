/*
 * Drives how a flying bot looks across its pooled life cycle. Start and OnSpawned put the visuals
 * back to the alive state: model shown, explosion and smoke hidden, and the hideOnDroped objects
 * shown again. Died swaps the model for the explosion and smoke, hides every weapon the AI
 * controller's weapon manager holds, and can schedule HideDropped by name with Invoke. OnDespawned
 * cancels that pending call so it cannot fire after the pawn has been reused.
 */
using UnityEngine;

public class FFlyingPawn : FBotPawn
{
    /// <summary>
    /// Cache for the controller cast; it stays null when the controller is not an FAIController, so
    /// the getter casts again on each access.
    /// </summary>
    private FAIController aiController;

    protected FAIController AiController
    {
        get
        {
            if (aiController != null)
            {
                return aiController;
            }

            aiController = this.controller as FAIController;

            return aiController;
        }
    }

    public GameObject modelMesh;
    public GameObject explosionEffect;
    public GameObject smokeEffect;

    public float hideDelay;
    /// <summary>
    /// Objects shown on spawn and hidden by HideDropped once the pawn has died.
    /// </summary>
    public GameObject[] hideOnDroped;

    protected override void Awake()
    {
        base.Awake();
        pawnCat = protocol.EPawnCategory.PAWN_CAT_FLYING;
    }

	// Use this for initialization
    protected override void Start()
    {
        base.Start();

		if(explosionEffect != null)
        {
            explosionEffect.SetActive(false);
        }

		if(modelMesh != null)
        {
            modelMesh.SetActive(true);
        }

		if(smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }
	}

    protected override void OnSpawned()
    {
        base.OnSpawned();

        if (explosionEffect != null)
        {
            explosionEffect.SetActive(false);
        }

		if(smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }

        if (modelMesh != null)
        {
            modelMesh.SetActive(true);
        }

        if(hideOnDroped != null)
        {
            foreach(GameObject oneGo in hideOnDroped)
            {
                if(null == oneGo)
                {
                    continue;
                }

                oneGo.SetActive(true);
            }
        }
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        base.Died(damageType, bServerNotifyDied);

		if(explosionEffect != null)
        {
            // The rotation is set in world space, so the effect's facing does not depend on how
            // the pawn was turned when it died.
            explosionEffect.transform.eulerAngles = new Vector3(0f, 1f, 0f);
            explosionEffect.SetActive(true);
            ParticleSystem explosionParticle = explosionEffect.transform.GetComponent<ParticleSystem>();
            if(explosionParticle != null)
            {
                // Stopping before Play makes a reused effect restart from its first frame instead
                // of carrying on from an earlier run.
                explosionParticle.Stop();
                explosionParticle.Play();
            }
        }
        if(smokeEffect != null)
        {
            smokeEffect.SetActive(true);
        }
        if(modelMesh != null)
        {
            modelMesh.SetActive(false);
        }

        //hide weapons
        if(AiController != null)
        {
            FWeaponManager weaponMgr = AiController.MyWeaponManager;
            if (weaponMgr != null)
            {
                // Entries with no slot or no gun are skipped, so an empty slot does not stop the
                // remaining guns from being hidden.
                for(int i = 0, icount = weaponMgr.guns.Length; i < icount; ++i )
                {
					if(weaponMgr.guns[i] == null || weaponMgr.guns[i].gun == null)
					{
                        continue;
					}

                    weaponMgr.guns[i].gun.gameObject.SetActive(false);
                }
            }
        }

        // A zero or negative delay means the dropped objects are never hidden; a positive delay
        // below float.Epsilon hides them at once.
        if(hideDelay > 0)
        {
            if (System.Math.Abs(hideDelay) < float.Epsilon)
            {
                HideDropped();
            }
            else
            {
                // Invoke finds the method by its name string, so renaming HideDropped would
                // silently stop the hide.
                Invoke("HideDropped", hideDelay);
            }
        }
    }

    public override void OnDespawned()
    {
        base.OnDespawned();

        // Without this, a hide still waiting from the last death could run after the next
        // OnSpawned and hide objects it has just shown.
        CancelInvoke("HideDropped");
    }

    void HideDropped()
    {
        if (hideOnDroped != null)
        {
            foreach (GameObject oneGo in hideOnDroped)
            {
                if (null == oneGo)
                {
                    continue;
                }

                oneGo.SetActive(false);
            }
        }
    }
}
