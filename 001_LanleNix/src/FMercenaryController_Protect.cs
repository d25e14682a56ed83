/*
 * Protect mercenary that locks onto a random unit from attackPlayerBots for lockAttackTargetTime
 * seconds, signals it through the EventFlag_Brand5 timer, then releases it and picks again. Damage
 * building up past crouchWhenMaxHurt releases the lock and idles the unit. Each frame, before the
 * base update, testAttackTarget mirrors the weapon's current target.
 */
using UnityEngine;

public class FMercenaryController_Protect : FLansquenetController
{
    [Tooltip("锁定攻击攻击时间")]
    public float lockAttackTargetTime = 3.0f;

    private bool isEnterAttack = false;
    private float lastCheckTime = 0.0f;
    private float lockStartTime;
    private GameObject attackTarget;

    public GameObject testAttackTarget;

    protected override void Update()
    {
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            testAttackTarget = myWeaponManager.currentWeapon.WeaponTarget;
        }
        base.Update();

        if (isEnterAttack)
        {
            if (Time.time - lockStartTime > lockAttackTargetTime)
            {
                LeaveAssistMode();
            }
        }
        else
        {
            // With a 0-second gap, a new pick is tried on every frame spent unlocked.
            if (Time.time - lastCheckTime > 0.0f)
            {
                EnterAssistMode();
                lastCheckTime = Time.time;
            }
        }

    }

    public bool EnterAssistMode()
    {
        if (isEnterAttack)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == true!!!");
            return false;
        }

        if (attackPlayerBots.Count <= 0)
        {
            return false;
        }
        int targetIndex = UnityEngine.Random.Range(0, attackPlayerBots.Count);
        attackTarget = attackPlayerBots[targetIndex];


        lockStartTime = Time.time;

        // Flags the chosen unit for 10 s through the EventFlag_Brand5 timer; the lock itself ends
        // after lockAttackTargetTime.
        EventFlagTimer etimer = eventFlagTimers[(int)EAIResponsePlayer.EventFlag_Brand5];
        etimer.FlagValue = true;
        etimer.Duration = 10f;
        etimer.Target = attackTarget;

        isEnterAttack = true;

        return true;
    }

    public void LeaveAssistMode()
    {
        if (!isEnterAttack)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == false!!!");
        }
        attackTarget = null;
        isEnterAttack = false;
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        base.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        curTotalHurt += damage;
        // Resets the total to 0 once it passes the threshold; the lock is released only if one is
        // held.
        if (curTotalHurt > crouchWhenMaxHurt)
        {
            if (isEnterAttack)
            {
                LeaveAssistMode();
            }
            IssuseIdle();
            curTotalHurt = 0f;
        }
    }
};
