/*
 * Thrown knife that stops and sticks where it hits, swapping its visible model for a ghost model.
 * Update casts a line along the next fixed step of travel and, on a hit, records the point and
 * velocity and sets bCrossObj. If physics then reports the contact, OnCollide damages the hit pawn
 * and parents the knife to it. If not, FixedUpdate stops the knife at the recorded point. Either
 * path stamps firstCollideTime once, and Init resets this per-flight state.
 */
using protocol;
using UnityEngine;

public class FProjectile_ExplodeKnife : FProjectile
{
    public Transform ghostKnife;
    public Transform Knife;
	
    protected bool bCrossObj = false;
    /// <summary>
    /// Set as soon as OnCollide runs, so FixedUpdate no longer stops the knife by itself.
    /// </summary>
    protected bool alreadyCheckCollision = false;
    protected Vector3 lastHitPositon = Vector3.zero;
    protected Vector3 knifeDir = Vector3.zero;

    protected override void Awake()
    {
        // Starts with the real knife shown and the ghost hidden.
        base.Awake();
        if (Knife)
        {
            Knife.gameObject.SetActive(true);
        }
        if (ghostKnife)
        {
            ghostKnife.gameObject.SetActive(false);
        }
    }
    protected override void Init()
    {
        base.Init();
        lastHitPositon = Vector3.zero;
        bCrossObj = false;
        alreadyCheckCollision = false;
        knifeDir = Vector3.zero;
    }
    protected override void OnCollide(Collision c)
    {
        // Set first so the fallback in FixedUpdate is skipped even when this contact is then
        // ignored.
        alreadyCheckCollision = true;
        if (null == c)
        {
            return;
        }

        for (int i = 0; i < excludeColLayers.Length; i++)
        {
            if (c.gameObject.layer == LayerMask.NameToLayer(excludeColLayers[i]))
            {
                return;
            }
        }

        FDamagePart damPart = c.gameObject.GetComponent<FDamagePart>();
        if (damPart != null)
        {
            FPawn pawn = damPart.GetOwnerPawn();
            // Falls back to an FPawn on the collider when the damage part has no owner.
            if (pawn == null && c.collider != null)
            {
                pawn = c.collider.gameObject.GetComponent<FPawn>();
            }
            if (pawn == null || pawn == ownerPawn)
            {
                return;
            }
            // Stops at the point Update recorded, which is Vector3.zero if no linecast hit was
            // seen since Init.
            StopKnife(lastHitPositon);
            pawn.TakeDamage(damage, ownerPawn, c.gameObject.transform.position, Vector3.zero, DamageType.DAMAGETYPE_AVATAR_DAMAGE);
            LanleNix.SkillEffect.SendSkillResult(ownerPawn, pawn, skillId, damage, DamageType.DAMAGETYPE_AVATAR_DAMAGE);

            // A surviving target carries the knife: it is parented to the pawn's attach transform
            // if there is one, else to the hit object.
            if (!pawn.isDead)
            {
                if (pawn.DefaultEffectAttachTrans)
                {
                    gameObject.transform.parent = pawn.DefaultEffectAttachTrans.gameObject.transform;
                }
                else
                {
                    gameObject.transform.parent = c.gameObject.transform;
                }
            }
        }
        else
        {
            StopKnife(lastHitPositon);
        }
        if (firstCollideTime <= 0f)
        {
            firstCollideTime = Time.time;
        }
    }
    protected override void Update()
    {
        base.Update();
        if (null == this.rigidbody)
        {
            return;
        }
        if (bCrossObj)
        {
            return;
        }
        // Looks ahead one fixed step: at velocity (0,0,20) and a 0.02 step the line spans 0.4
        // units.
        Vector3 nextPos = transform.position + rigidbody.velocity * Time.fixedDeltaTime;
        RaycastHit hitInfo;
        if (Physics.Linecast(transform.position, nextPos, out hitInfo))
        {
            // Its own collider does not count as a hit.
            if (hitInfo.collider == collider)
            {
                return;
            }
            knifeDir = rigidbody.velocity;
            lastHitPositon = hitInfo.point;
            FDebug.Log("[FProjectile_ExplodeKnife]::Update lastHitPositon = " + lastHitPositon);
            bCrossObj = true;
        }
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!bCrossObj)
        {
            return;
        }
        if (!alreadyCheckCollision)
        {
            StopKnife(lastHitPositon);
            if (firstCollideTime <= 0f)
            {
                firstCollideTime = Time.time;
            }
        }
    }
    protected void StopKnife(Vector3 pos)
    {
        if (projRigidBody)
        {
            projRigidBody.velocity = Vector3.zero;
            DisableRigidBody();
        }

        if (Knife)
        {
            Knife.gameObject.SetActive(false);
        }

        if (ghostKnife)
        {
            ghostKnife.gameObject.SetActive(true);
        }

        transform.position = pos;
        // Orients the knife's right axis along the recorded velocity.
        transform.right = knifeDir.normalized;
    }

    protected void OnDied(GameObject sender)
    {
        // Detaches from any parent and reactivates the knife object.
        gameObject.transform.parent = null;
        gameObject.SetActive(true);
    }

    public override void Explode()
    {
        base.Explode();

        if (Knife)
        {
            Knife.gameObject.SetActive(false);
        }

        if (ghostKnife)
        {
            ghostKnife.gameObject.SetActive(false);
        }
    }
}
