/*
 * Moves a damaging trigger in a straight line and applies explosion-type damage to enemy pawns and
 * fracturable chunks it passes through. SetDragonMotion places it and starts the flight. Update
 * then moves it each frame and destroys the object once dragonLifeSpan has passed. OwnerPawn must
 * be set before any contact, since OnTriggerEnter ignores everything without an owner. When
 * parallelBuffId is non-zero, each pawn hit is sent as a skill result and the Health actually lost
 * is summed; OnDestroy reports the negated sum to DesertStar.
 */
using protocol;
using System.Collections.Generic;
using UnityEngine;

public class FProjectile_Dragons : MonoBehaviour
{
    public float moument = 2;
    public float dragonLifeSpan = 5.2f;
    public float dragonSpeed = 15.0f;

    private Vector3 shotDirection = new Vector3();
    private bool bLaunchedDragon = false;
    private float launchStartTime = 0f;
    /// <summary>
    /// Most recent pawn or chunk hit; only that one object is skipped on a repeat contact. It is
    /// cleared on each launch and at expiry.
    /// </summary>
    private Object lastHitOb = null;
    private float dragonDamage = 0f;
    private FPawn ownerPawn = null;
    [HideInInspector]
    public int parallelBuffId;
    /// <summary>
    /// Sum of Health lost by pawns hit, counted only when parallelBuffId is non-zero.
    /// </summary>
    private int totalDamage;

    public float DragonDamage
    {
        get { return dragonDamage; }
        set { dragonDamage = value; }
    }

    [HideInInspector]
    public FPawn OwnerPawn
    {
        get { return ownerPawn; }
        set
        {
            ownerPawn = value;
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// dir is stored as given; movement normalizes it, but the knockback in OnTriggerEnter uses its
    /// own length times moument.
    /// </summary>
    public void SetDragonMotion(Vector3 start, Vector3 dir)
    {
        this.shotDirection = dir;
        this.transform.position = start;
        bLaunchedDragon = true;
        launchStartTime = Time.time;

        lastHitOb = null;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (bLaunchedDragon)
        {
            if (Time.time - launchStartTime < dragonLifeSpan)
            {
                // Speed does not depend on dir's length: dir (0,0,3) with dragonSpeed 15 still
                // moves 15 units per second.
                this.transform.position += shotDirection.normalized * dragonSpeed*Time.deltaTime;
            }
            else
            {
                bLaunchedDragon = false;
                lastHitOb = null;

                GameObject.Destroy(gameObject);
            }
        }
	}

    void OnTriggerEnter(Collider col)
    {
        if (null == col)
        {
            return;
        }

        if (null == ownerPawn)
        {
            return;
        }

        // Accepts an FPawn directly or through the FDamagePart on the collider.
        FPawn pawn = col.gameObject.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dmPart = col.gameObject.GetComponent<FDamagePart>();
            if (null != dmPart)
            {
                pawn = dmPart.GetOwnerPawn();
            }
        }

        if (null != pawn)
        {
            //一道火柱只能命中同一个角色一次
            if (lastHitOb == pawn)
            {
                return;
            }

            // Teammates and hostages are never damaged.
            if (FPawn.IsSameTeam(ownerPawn, pawn) || (pawn is FHostagePawn))
            {
                return;
            }
            lastHitOb = pawn;

            pawn.ExploeDamageTextType = DamageNumberType.TEXT_PARALLEL_DRAGON;
            pawn.ExploeDamageTextScale = 1.5f;
            pawn.exploreDamageHitPosition = col.transform.position;

            // Damage is floored: 37.9 becomes 37.
            int damage = Mathf.FloorToInt(dragonDamage);

            int hp = pawn.Health;

            pawn.TakeDamage(damage, ownerPawn, col.transform.position, shotDirection * moument, DamageType.DAMAGETYPE_EXPLOSION);

            //计算有效伤害.
            int effectDamage = hp - pawn.Health;

            if (parallelBuffId != 0)
            {
                List<CSMatchSkillResultData> skillData = new List<CSMatchSkillResultData>();
                CSMatchSkillResultData skillResult = new CSMatchSkillResultData();
                skillResult.iTargetId = pawn.GetID();
                // The reported damage comes from GetFinalDamage, while totalDamage sums the Health
                // drop measured around TakeDamage; the two are computed separately.
                skillResult.iDamage = pawn.GetFinalDamage(damage, DamageType.DAMAGETYPE_EXPLOSION);
                skillResult.bKilled = (byte)(pawn.isDead ? 1 : 0);
                Utility.ToProtoPos(skillResult.stPosition, pawn.GetHeadPostion());
                skillData.Add(skillResult);
                if (ownerPawn != null && ownerPawn.controller != null && ownerPawn.controller.actionSender != null)
                {
                    ownerPawn.controller.actionSender.SendSkillResult(parallelBuffId, CSDamageType.CS_DMGTYPE_BULLET, skillData, transform.position, 1);
                }
                totalDamage += effectDamage;
            }
        }
        else
        {
            FFracturedChunk chunk = col.gameObject.GetComponent<FFracturedChunk>();
            if (null == chunk)
            {
                return;
            }

            if (lastHitOb == chunk)
            {
                return;
            }

            // Chunks are hit only when their team differs from the owner's.
            if (chunk.GetTeamNum() != ownerPawn.teamNum)
            {
                lastHitOb = chunk;
                chunk.TakeDamage(ownerPawn, Mathf.FloorToInt(dragonDamage), col.transform.position);
            }
        }
    }

    protected void OnDestroy()
    {
        if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
        {
            // Reports the negated total once, when the object is destroyed.
            FGameManager.Instance.DesertStar.OnWeaponParallelHealDamage(7401, 0 - totalDamage, 0);
        }
    }
}
