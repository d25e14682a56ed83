/*
 * Poison projectile that settles on the floor when it explodes and keeps hurting pawns nearby.
 * Explode lowers the object to a Floor-layer hit within 5 units below, runs the base explosion,
 * starts the looping poison effect, schedules OnPoisonDamage every poisonTick seconds and hands
 * poisonStayTime to the inherited destroyTimer. Each tick reuses CollectPawnsAndDoDamage on the
 * colliders within poisonRadius. Ticks stop repeating once destroyTimer has reached zero, and
 * ExplodeLogic here only shakes the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class FProjectile_Poison : FProjectile
{
    [Tooltip("毒特效，持续的")]
    public GameObject poisonEffect;
    [Tooltip("毒效果持续时长")]
    public float poisonStayTime = 5f;
    [Tooltip("毒伤害半径")]
    public float poisonRadius = 2f;
    [Tooltip("每次伤害的间隔时间")]
    public float poisonTick = 1f;
    [Tooltip("每次造成的伤害值")]
    public int poisonDamage = 5;
    [Tooltip("伤害类型")]
    public DamageType poisonDamageType = DamageType.DAMAGETYPE_POISON;

    protected override void Awake()
    {
        base.Awake();
        SetTargetType(3);
    }

    protected override void OnCollide(Collision c)
    {
        base.OnCollide(c);
    }

    public override void Explode()
    {
        float selfHeight = transform.position.y;
        float floorHeight = selfHeight;

        int floorLayer = LayerMask.NameToLayer("Floor");
        // RaycastAll returns hits in no set order, so the floor used is the first Floor hit in the
        // array, not necessarily the nearest. The height comes from that floor's transform, not
        // from the hit point.
        RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, 5f);
        if (hits != null)
        {
            for (int i = 0, iMax = hits.Length; i < iMax; ++i)
            {
                RaycastHit hit = hits[i];

                if (hit.collider.gameObject.layer == floorLayer)
                {
                    floorHeight = hits[i].collider.gameObject.transform.position.y;
                    break;
                }
            }
        }

        // The projectile is only ever lowered. With no Floor hit, floorHeight equals its own
        // height and it stays put.
        if (selfHeight > floorHeight)
        {
            transform.position = new Vector3(transform.position.x, floorHeight, transform.position.z);
        }

        base.Explode();

        //启动毒气泡效果
        if (poisonStayTime > float.MinValue)
        {
            if (poisonEffect != null)
            {
                poisonEffect.transform.eulerAngles = new Vector3(0, 1, 0);
                poisonEffect.SetActive(true);
                ParticleSystem ps = poisonEffect.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    ps.loop = true;
                    ps.Play();
                }
            }

            if (poisonTick > float.MinValue)
            {
                // The first tick comes after half an interval: with poisonTick 1, damage lands at
                // 0.5, 1.5 and 2.5 seconds, and so on.
                InvokeRepeating("OnPoisonDamage", poisonTick / 2f, poisonTick);
            }

            destroyTimer = poisonStayTime;
        }
    }

    protected override void ExplodeLogic()
    {
        VibrationCamera();
    }

    private void OnPoisonDamage()
    {
        Vector3 pos = transform.position;
        List<FPawn> tmpTargetPawnList = new List<FPawn>();
        Collider[] col = Physics.OverlapSphere(pos, poisonRadius);
        if (col != null)
        {
            // Zero hit point and direction mean the poison pushes no one; the current position is
            // passed as the explosion position.
            CollectPawnsAndDoDamage(ref col, Vector3.zero, Vector3.zero, ref pos);
        }

        // The check comes after the damage, so the tick that finds the timer spent still hurts
        // pawns before repeating stops.
        if (destroyTimer <= 0)
        {
            CancelInvoke("OnPoisonDamage");
        }
    }

    protected override bool IsGrenade()
    {
        return true;
    }
}
