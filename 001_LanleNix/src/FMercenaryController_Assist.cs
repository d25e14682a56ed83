/*
 * Stand-alone assist mercenary that follows the player's attack target. Update enters assist mode
 * on the player's target at most once per second and switches to a new player target only after
 * lockAssistTargetTime. It drops any target whose health ratio falls below stopWhenTargetHpRate.
 * Damage building up past crouchWhenMaxHurt clears the target and idles the unit. SeekEnemy
 * chooses among healthy bots and prefers unitFilter's choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class FMercenaryController_Assist : FLansquenetController
{
    [Tooltip("当目标血量低于这个百分比停止射击")]
    public float stopWhenTargetHpRate = 0.5f;
    [Tooltip("锁定攻击援助攻击单位的时间")]
    public float lockAssistTargetTime = 3.0f;

    /// <summary>
    /// Guards EnterAssistMode and LeaveAssistMode against double calls.
    /// </summary>
    private bool isEnterAssist = false;
    private float lastCheckTime = 0.0f;
    private float lockStartTime;

    protected override void Update()
    {
        base.Update();
        if (isEnterAssist)
        {
            // lockStartTime is set when assist mode is entered, so retargeting waits
            // lockAssistTargetTime seconds after each entry.
            if (Time.time - lockStartTime > lockAssistTargetTime)
            {
                if (playerAttackTarget != null && playerAttackTarget != curAttackTarget)
                {
                    LeaveAssistMode();
                    EnterAssistMode(playerAttackTarget);
                }
            }
        }
        else
        {
            if (Time.time - lastCheckTime > 1.0f)
            {
                EnterAssistMode(playerAttackTarget);
                lastCheckTime = Time.time;
            }
        }

        if (CurAttackPawn != null)
        {
            // Example: 30/100 HP gives 0.3 < 0.5, so assist mode ends, the unit idles and
            // CurAttackPawn is cleared.
            float hpRate = CurAttackPawn.Health / (float)CurAttackPawn.maxHealth;
            if (hpRate < stopWhenTargetHpRate)
            {
                if (isEnterAssist)
                {
                    LeaveAssistMode();
                }
                IssuseIdle();
                this.CurAttackPawn = null;
            }
        }
    }

    /// <summary>
    /// Rejects a null target, one without FController, or one below the health threshold. On
    /// success it issues the attack and starts the lock timer.
    /// </summary>
    public bool EnterAssistMode(GameObject target)
    {
        if (isEnterAssist)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == true!!!");
            return false;
        }
        if (target == null)
            return false;

        FController controller = target.GetComponent<FController>();
        if (controller == null)
            return false;

        float hpRate = controller.MyPawn.Health / (float)controller.MyPawn.maxHealth;
        if (hpRate < stopWhenTargetHpRate)
        {
            return false;
        }

        IssuseAttackTarget(target);
        lockStartTime = Time.time;
        isEnterAssist = true;
        return true;
    }

    /// <summary>
    /// Logs an error when not in assist mode, but clears the issued target regardless.
    /// </summary>
    public void LeaveAssistMode()
    {
        if (!isEnterAssist)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == false!!!");
        }
        this.curIssuseAttackTarget = null;
        isEnterAssist = false;
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        base.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        curTotalHurt += damage;
        // Once the running total passes the threshold, the target is dropped and the total is
        // reset to 0; no crouch timer is started here.
        if (curTotalHurt > crouchWhenMaxHurt)
        {
            if (isEnterAssist)
            {
                LeaveAssistMode();
            }
            this.curIssuseAttackTarget = null;
            IssuseIdle();
            curTotalHurt = 0f;
        }
    }
    public override GameObject SeekEnemy()
    {
        if (IsInBlind)
            return null;

        List<FBotPawn> filterUnits = new List<FBotPawn>();
        Vector3 direction;
        float dis_square;

        // 找最近的敌人
        float min_dis_square = 99999;
        int min_bot_index = -1;

        float searchRangeSquare = this.searchRange * this.searchRange;
        for (int i = 0; i < FBotPawn.BotList.Count; i++)
        {
            // Bots at or below the health threshold are skipped entirely.
            float hpRate = FBotPawn.BotList[i].Health / (float)FBotPawn.BotList[i].maxHealth;
            if (hpRate > stopWhenTargetHpRate)
            {
                direction = this.gameObject.transform.position - FBotPawn.BotList[i].GetController().transform.position;
                // Here dis_square holds the plain distance: the nearest test uses distance, and
                // the range test squares it against searchRange squared. For example, distance 6
                // with searchRange 10 gives 36 < 100, which is in range.
                dis_square = direction.magnitude;
                if (dis_square < min_dis_square)
                {
                    min_dis_square = dis_square;
                    min_bot_index = i;
                }

                if (dis_square * dis_square < searchRangeSquare)
                {
                    filterUnits.Add(FBotPawn.BotList[i]);
                }
            }
        }

        //2.根据玩家策略选择,玩家身上有兵搭的技能是强制给身上的兵指定攻击目标。
        if (unitFilter != null)
        {
            List<GameObject> ass_targets = unitFilter.FilterUnits(filterUnits);
            if (ass_targets.Count > 0)
            {
                // 随机probability
                int i = UnityEngine.Random.Range(0, ass_targets.Count);
                return ass_targets[i];
            }
        }

        // Falls back to the nearest healthy bot regardless of range; returns null when no bot
        // qualifies.
        if (min_bot_index != -1)
        {
            return FBotPawn.BotList[min_bot_index].GetController().gameObject;
        }

        return null;
    }
};
