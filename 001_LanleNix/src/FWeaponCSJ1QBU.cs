/*
 * Implements a sniper weapon that ties a stacking attack buff to its hits and fast reloads.
 * InitWeaponAttr finds that buff's ID through the first parallel attribute's first buff config.
 * OnHitPawn clears the buff when the first target hit fails the attribute's trigger condition, and
 * destroying or despawning the weapon clears it too. Fast reloads switch the player to crouching
 * and pass the buff's layer count to the DesertStar handler. Ammo is decremented in PreFire, and
 * PostFire handles consumption itself.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 重狙-集束弹药，变化在于快速换弹系列技能
/// </summary>
public class FWeaponCSJ1QBU : FWeapon_Sniper
{
    /// <summary>
    /// Dependence ID read in InitWeaponAttr. It is left unchanged when the first parallel
    /// attribute, its buff or that buff's dependence list is missing.
    /// </summary>
    private int overlapAttackBuffID;      //叠加的攻击力Buff

    public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        base.InitWeaponAttr(info, level,detail);
        //初始化Buff
        if(parallelAttrs.Count > 0)
        {
            tdrStruct.ResParallelAttr attr1 = parallelAttrs[0];
            if (attr1 != null && attr1.iBuffNum > 0)
            {
                tdrStruct.ResBuffCfg buff1Cfg = FTableMgr.Instance.buffCfgTable.FindRecord(attr1.Buffs[0]);
                if(buff1Cfg != null && buff1Cfg.stDependences.iDependenceNum > 0)
                {
                    overlapAttackBuffID = buff1Cfg.stDependences.IDs[0];
                }
            }
        }
    }

    protected override FPawn OnHitPawn(Vector3 dir, RaycastHit hit, bool isCrit, int pentrateIndex, out int finalDamage
        ,out PawnBodyType hitPart,out bool isPawnDiedBeforeDmg)
    {
        FPawn pawn = base.OnHitPawn(dir, hit, isCrit, pentrateIndex, out finalDamage,out hitPart, out isPawnDiedBeforeDmg);
        //只有第一穿透目标的时候，才进行验证
        if (pentrateIndex > 1)
        {
            // Returning early here means only the first pierced target, with index 0 or 1, can
            // clear the buff.
            return pawn;
        }
        //清楚叠加的攻击力buff
        int targetType = 3;     //默认是任意命中
        // The trigger type comes from the first parallel attribute's event ID, or 3 when that
        // attribute is absent. Type 5 clears on a miss or a non-head hit, type 3 clears only on a
        // miss, and any other type never clears.
        if (parallelAttrs.Count > 0 && parallelAttrs[0] != null)
        {
            targetType = parallelAttrs[0].iTriggerEventID;
        }
        bool isClear = false;
        if (targetType == 5)        //爆头
        {
            if (pawn == null || !pawn.isHeadShoot)
            {
                isClear = true;
            }
        }
        else if (targetType == 3)    //任何命中
        {
            if (pawn == null)
            {
                isClear = true;
            }
        }
        if (isClear)
        {
            this.ClearAttackBuff();
        }
        return pawn;
    }

    /// <summary>
    /// 清除叠加的攻击力Buff
    /// </summary>
    private void ClearAttackBuff()
    {
        BuffDataMsg removeMsgData = new BuffDataMsg();
        if (null != removeMsgData)
        {
            removeMsgData = new BuffDataMsg();
            removeMsgData.buffTargetType = 1;
            removeMsgData.buffID = overlapAttackBuffID;
            removeMsgData.targetList.Add(this);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_WEAPON_SKILL_END, removeMsgData);
        }
    }

    /// <summary>
    /// 快速换弹
    /// </summary>
    /// <param name="bUpdateAmo">是否更新弹药</param>
    public override void OnFastReload(bool bUpdateAmo = false)
    {
        base.OnFastReload(bUpdateAmo);

        //JD-FastHotswap减速玩家速度
        if (playerController)
        {
            // Sends a crouching state change whenever a player controller is attached.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Crouching));
        }

        // 技神技能 大战10
        if (FGameManager.Instance && FGameManager.Instance.DesertStar && FBuffMgr.Instance)
        {
            int index = 2;
            // Buff layers are reported only when the weapon currently holds the overlap buff.
            var buff = FBuffMgr.Instance.GetBuffByID(overlapAttackBuffID, this, out index);
            if (buff != null)
            {
                FGameManager.Instance.DesertStar.OnWeaponRedSuzakuFastReload(buff.BuffLayers);
            }
        }

    }

    protected override bool PreFire()
    {
        bool ret = base.PreFire();
        if (ret)
        {
            // Each shot that passes PreFire decrements curAmmoInCharge here.
            curAmmoInCharge--;
        }
        return ret;
    }

    protected override bool PostFire()
    {
        // Replaces the base PostFire. With unlimited ammo, an empty reserve is refilled to
        // totalAmmo before OnFireAmmo consumes the round, and the result is always true.
        if (unlimited && curTotalAmmo <= 0)
        {
            //无限Buff
            curTotalAmmo = totalAmmo;
        }
        //子弹消费
        OnFireAmmo();

        return true;
    }

    protected override void OnDestroy()
    {
        // Clearing the stacked attack buff after base teardown drops it when the weapon is
        // destroyed; despawning does the same below.
        base.OnDestroy();
        //重置buff
        ClearAttackBuff();
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
        //重置buff
        ClearAttackBuff(); 
    }
}
