/*
 * Pairs server skill-effect notifications for projectiles with the client's own projectile
 * triggers, so each effect runs once both sides have arrived, in either order.
 * OnProjectileEffectNotify first looks for a matching trigger in the wait list and runs the effect
 * at once; otherwise it buffers the notification under its serial number. ExecuteProjectileEffect
 * does the reverse: it runs and removes a buffered notification with the same step and effect
 * number, or else queues a wait entry. OnProjectileDestroy runs whatever is still buffered for a
 * serial. ExecuteEffect dispatches to damage, area damage or healing, and damage dealt to player
 * pawns is summed in TotalDamage2Player.
 */
using System;
using System.Collections.Generic;
using protocol;

public class FEffectManager
{
    /// <summary>
    /// Wait-list entry for a client-side trigger whose notification has not arrived yet;
    /// serialNumber, step and timeCount are compared with dwSerialNumber, wStageStep and bEffectSN.
    /// </summary>
    public struct ProjectileSkillEffect
    {
        public UInt32 serialNumber;
        public Int32 step;
        public Int32 timeCount;
    }

    /// <summary>
    /// Running sum of damage that MakeDamage applied to FPlayerPawn targets; apart from that, only
    /// the setter changes it.
    /// </summary>
    private float totalDamage2Player;
    /// <summary>
    /// Notifications that arrived before their client trigger, grouped by serial number in arrival
    /// order. A key stays even after its list empties; only OnProjectileDestroy removes it.
    /// </summary>
    private Dictionary<UInt32, List<CSSyncSkillEffectNotify>> projectileEffects = new Dictionary<uint, List<CSSyncSkillEffectNotify>>();
    /// <summary>
    /// Client triggers still waiting for their notification; each matching notification consumes
    /// one entry.
    /// </summary>
    private List<ProjectileSkillEffect> projectileEffectWaitList = new List<ProjectileSkillEffect>();


    public float TotalDamage2Player
    {
        get { return totalDamage2Player; }
        set { totalDamage2Player = value; }
    }

    public bool OnProjectileEffectNotify(CSSyncSkillEffectNotify syncSkillEffect, uint serverTime)
    {
        // The first full match (serial, step and effect number) is executed and removed, and the
        // method returns without buffering; because the check sits inside the loop, later
        // duplicates stay waiting.
        int foundIndex = -1;
        for (int i = 0; i < projectileEffectWaitList.Count; i++)
        {
            if (projectileEffectWaitList[i].serialNumber == syncSkillEffect.dwSerialNumber)
            {
                if (projectileEffectWaitList[i].step == syncSkillEffect.wStageStep)
                {
                    if (projectileEffectWaitList[i].timeCount == syncSkillEffect.bEffectSN)
                    {
                        foundIndex = i;
                        ExecuteEffect(syncSkillEffect);
                    }
                }
            }
            if (foundIndex >= 0)
            {
                projectileEffectWaitList.RemoveAt(foundIndex);
                return true;
            }
        }

		// No waiting trigger matched, so the notification is kept until ExecuteProjectileEffect or
		// OnProjectileDestroy uses it.
		if (projectileEffects.ContainsKey(syncSkillEffect.dwSerialNumber))
		{
			projectileEffects[syncSkillEffect.dwSerialNumber].Add(syncSkillEffect);
		}
		else
		{
			List<CSSyncSkillEffectNotify> effectList = new List<CSSyncSkillEffectNotify>();
			effectList.Add(syncSkillEffect);
			projectileEffects.Add(syncSkillEffect.dwSerialNumber, effectList);
		}

        return true;
    }

    /// <summary>
    /// Returns true when a buffered notification with this step and timeCount was executed and
    /// removed. Returns false after queueing a wait entry, whether the serial is unknown or none of
    /// its notifications match. Example: with (step 2, SN 0) buffered, a call with step 2 and
    /// timeCount 1 queues a wait entry and leaves the buffer alone.
    /// </summary>
    public bool ExecuteProjectileEffect(uint serialNumber, int step, int timeCount = 0)
    {
        bool needWait = false;
        List<CSSyncSkillEffectNotify> skillEffectList = null;
        if (projectileEffects.TryGetValue(serialNumber, out skillEffectList))
        {
            int foundIndex = -1;
            for (int i = 0; i < skillEffectList.Count; i++)
            {
                if (skillEffectList[i].wStageStep == (ushort)step && skillEffectList[i].bEffectSN == timeCount)
                {
                    foundIndex = i;
                    ExecuteEffect(skillEffectList[i]);
                    break;
                }
            }
            if (foundIndex >= 0)
            {
                skillEffectList.RemoveAt(foundIndex);
            }
            else
            {
                needWait = true;
            }
        }
        else
        {
            needWait = true;
        }
        if (needWait)
        {
            ProjectileSkillEffect projectileSkillEffect;
            projectileSkillEffect = new ProjectileSkillEffect();
            projectileSkillEffect.serialNumber = serialNumber;
            projectileSkillEffect.step = step;
            projectileSkillEffect.timeCount = timeCount;
            projectileEffectWaitList.Add(projectileSkillEffect);
            return false;
        }
        return true;
    }

	/// <summary>
	/// Runs every notification still buffered for the serial in arrival order, then drops the key;
	/// returns false when nothing was buffered.
	/// </summary>
	public bool OnProjectileDestroy(uint serialNumber)
	{
        List<CSSyncSkillEffectNotify> skillEffectList = null;
        if (projectileEffects.TryGetValue(serialNumber, out skillEffectList))
		{
            for (int i = 0; i < skillEffectList.Count; i++)
            {
				ExecuteEffect(skillEffectList[i]);
            }
            projectileEffects.Remove(serialNumber);
            return true;
        }

        return false;

	}

    /// <summary>
    /// Returns false without applying anything when the game manager or its TeamPVEBotMgr is
    /// absent, or when the target pawn cannot be found; the source may be null and is passed on as
    /// is.
    /// </summary>
    private bool MakeDamage(UInt16 srcUnitId, UInt16 targetUnitId, int damageType, int damage)
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return false;
        }

        FMatchMsgDispatcher msgDispatcher = FGameManager.Instance.MatchMsgDispatcher;
        FPawn source = msgDispatcher.FindPawn(srcUnitId);
        FPawn target = msgDispatcher.FindPawn(targetUnitId);
        if (target == null)
        {
            return false;
        }

        target.ServerTakeDamage(damage, source);

        if (target is FPlayerPawn)
        {
            TotalDamage2Player += damage;
        }

        // Damage is applied for every type, but the hurt display is skipped for DefenseMagic and
        // BulletDDZ.
        if (damageType != (int)DamageType.DamageType_DefenseMagic
            && damageType != (int)(DamageType.DamageType_BulletDDZ))
        {
            target.OnShowHurt(damage, (DamageType)damageType, source);
        }
        return true;
    }

    private bool AddHp(UInt16 srcUnitId, UInt16 targetUnitId, int addHp)
    {
        if (FGameManager.Instance == null || FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return false;
        }

        FMatchMsgDispatcher msgDispatcher = FGameManager.Instance.MatchMsgDispatcher;
        FPawn source = msgDispatcher.FindPawn(srcUnitId);
        FPawn target = msgDispatcher.FindPawn(targetUnitId);
        if (target == null)
        {
            return false;
        }
        target.ServerHealDamage(addHp, source, false);
        return true;
    }

    public bool ExecuteEffectDamage(UInt16 srcUnitId, UInt32 skillId, CSSkillEffectDamage effectDamage)
    {
        return MakeDamage(srcUnitId, effectDamage.wTargetID, effectDamage.iDamageType, effectDamage.iDamage);
    }

    public bool ExecuteEffectAreaDamage(UInt16 srcUnitId, UInt32 skillId, CSSkillEffectAreaDamage effectAreaDamage)
    {
        // Only the first iTargetCount entries of astTargetList are used. A missing target skips
        // only that entry, and the method still returns true.
        for (int i = 0; i < effectAreaDamage.iTargetCount; i++)
        {
            MakeDamage(srcUnitId, effectAreaDamage.astTargetList[i].wTargetID, effectAreaDamage.astTargetList[i].iDamageType, effectAreaDamage.astTargetList[i].iDamage);
        }
        return true;
    }

    public bool ExecuteEffectAddHp(UInt16 srcUnitId, UInt32 skillId, CSSkillEffectAddHp effectAddHp)
    {
        for (int i = 0; i < effectAddHp.iTargetCount; i++)
        {
            SkillEffectAddHp targetAddHp = effectAddHp.astTargetList[i];
            AddHp(srcUnitId, targetAddHp.wTargetID, targetAddHp.iAddHp);
        }
        return true;
    }

    public bool ExecuteEffect(CSSyncSkillEffectNotify syncSkillEffect)
    {
        // SkillBreak and unknown operations do nothing, and the result is true in every case.
        switch (syncSkillEffect.chOperation)
        {
            case (sbyte)SkillEffectType.SkillEffectType_Damage:
                ExecuteEffectDamage(syncSkillEffect.wCharaterId, syncSkillEffect.dwSkillID, syncSkillEffect.stSkillEffect.stSkillEffectDamage);
                break;
            case (sbyte)SkillEffectType.SkillEffectType_AreaDamage:
                ExecuteEffectAreaDamage(syncSkillEffect.wCharaterId, syncSkillEffect.dwSkillID, syncSkillEffect.stSkillEffect.stSkillEffectAreaDamage);
                break;
            case (sbyte)SkillEffectType.SkillEffectType_Add_Hp:
                ExecuteEffectAddHp(syncSkillEffect.wCharaterId, syncSkillEffect.dwSkillID, syncSkillEffect.stSkillEffect.stSkillEffectAddHp);
                break;
            case (sbyte)SkillEffectType.SkillEffectType_SkillBreak:
                break;
            default:
                break;
        }
        return true;
    }

}
