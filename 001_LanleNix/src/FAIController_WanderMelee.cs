/*
 * A wandering melee zombie that moves at a reduced speed until it or a nearby wanderer is hit. It
 * then restores its full speed and switches to the AttackPlayer tree. Damage taken before that
 * switch raises the attacked flag on every wanderer within groupRange that is not yet attacking.
 * Damage after the switch plays the hurt animation instead. Each unit acts on its own flag in
 * Update, once no hurt animation is playing.
 */
using UnityEngine;

public class FAIController_WanderMelee : FAIController_Melee
{
    public float groupRange = 10;
    /// <summary>
    /// A coefficient of 0.2 turns a moveSpeed of 5 into 1.
    /// </summary>
    public float wanderSlowDownCoef = 0.2f;

    private float originalSpeed = 0f;

    private FZombiePawn pawn = null;
    private bool attacked = false;
    private bool changedBahavior = false;
    private bool restoredSpeed = false;
    private bool originalSpeedSet = false;

    public override void Start()
    {
        base.Start();
        pawn = GetComponentInChildren<FZombiePawn>();
        originalSpeed = pawn.moveSpeed;
        // Init only reapplies the slowdown once the original speed is known.
        originalSpeedSet = true;
        SetMoveSpeed(originalSpeed * wanderSlowDownCoef);
    }

    /// <summary>
    /// 独立起来后减速，被攻击后匀速率赶向周围的僵尸
    /// </summary>
    public override bool Init()
    {
        base.Init();
        ChangeBehavior(EBehaviorType.Default);
        if (originalSpeedSet)
        {
            SetMoveSpeed(originalSpeed * wanderSlowDownCoef);
        }
        attacked = false;
        changedBahavior = false;
        restoredSpeed = false;
        return true;
    }

    protected override void Update()
    {
        base.Update();

        if (attacked)
        {
            // The switch waits until the hurt animation is over and a tree exists, and is retried
            // every frame until then.
            if (!changedBahavior && !isPlayingHurtAnim && curBt != null)
            {
                ChangeBehavior(FAIController_Melee.EBehaviorType.AttackPlayer);
                changedBahavior = true;
            }

            // Full speed returns as soon as the flag is seen, even before the behavior switch.
            if (!restoredSpeed)
            {
                SetMoveSpeed(originalSpeed);
                restoredSpeed = true;
            }
        }
    }

    public override bool OnReachLastLevelAttackPos(GameObject lastLevelAP)
    {
        // Unlike the base melee controller, reaching the last attack position does not switch
        // behavior here.
        return false;
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        if (!isPlayingHurtAnim)
        {
            if (changedBahavior)
            {
                EnterHurtState();
            }
            else
            {
                NotifyGroupAttack();
                GroupAttack();
            }
        }
    }

    public void NotifyGroupAttack()
    {
        attacked = true;
    }

    //附近的僵尸在这酒群攻
    public void GroupAttack()
    {
        // Once this unit is attacking, damage no longer alerts its neighbours.
        if (curBehaviorType == EBehaviorType.AttackPlayer)
        {
            return;
        }

        FBotPawn bot = null;
        for (int i = 0; i < FBotPawn.BotList.Count; i++)
        {
            bot = FBotPawn.BotList[i];
            FAIController_WanderMelee controller = bot.controller as FAIController_WanderMelee;
            if (controller)
            {
                Vector3 delta = controller.transform.position - this.transform.position;
                // The range is strict: with groupRange 10, a unit 9.9 away joins and one exactly
                // 10 away does not. This unit also passes, at a distance of 0.
                if (delta.magnitude < groupRange && controller.curBehaviorType != FAIController_Melee.EBehaviorType.AttackPlayer)
                {
                    controller.NotifyGroupAttack();
                }
            }
        }
    }
}
