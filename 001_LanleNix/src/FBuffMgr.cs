/*
 * Keeps one shared list of active buffs, each bound to a target object (a pawn or a weapon), and
 * runs their lifetime. Buff add, remove, enable, disable and clean requests arrive as dispatcher
 * events carrying a BuffDataMsg. The message's target list is walked one target at a time into
 * ApplyBuff, RemoveBuff, EnableBuff or CleanBuff. ApplyBuff refreshes or stacks a buff already on
 * that target with the same ID, or else builds a new weapon or pawn buff. LateUpdate ticks every
 * buff each frame and counts timed buffs down in milliseconds, and the removal methods hand each
 * dropped buff to OnRemoveBuff, which also informs DesertStar.
 */
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;

public class FBuffMgr : MonoBehaviour, IEventListener
{
    protected int ticks;

    /// <summary>
    /// Every live buff across all targets. Null entries are tolerated and skipped by each scan, and
    /// targets are matched with == on object, so the same target instance must be passed back.
    /// </summary>
    protected List<FBuffBase> buffList = new List<FBuffBase>();
    /// <summary>
    /// Scratch list reused by GetBuffListOnTarget. The list it returns is cleared and refilled on
    /// the next call, so a caller that keeps the result must copy it.
    /// </summary>
    protected List<FBuffBase> targetBuffList = new List<FBuffBase>();

    /// <summary>
    /// Resolved through FGameManager rather than a static field. Unity's bool conversion makes a
    /// missing or destroyed game manager yield null here.
    /// </summary>
    static public FBuffMgr Instance
    {
        get
        {
            if (FGameManager.Instance)
                return FGameManager.Instance.BuffMgr;

            return null;
        }
    }

    /// <summary>
    /// Clears the list without calling OnRemoveBuff, so no buff's Remove hook or DesertStar
    /// notification runs.
    /// </summary>
    public void InstanceInit()
    {
        if (buffList != null)
            buffList.Clear();
    }

    /// <summary>
    /// Subscribes to the five buff events that OnFireEvent handles; OnDestroy detaches the same
    /// five.
    /// </summary>
    protected new void Awake()
    {
        AttachEvent();
    }

    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_DISABLE_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_ENABLE_EVENT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, GameLogicEventDefs.BUFF_CLEAN_EVENT);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_ADD_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_REMOVE_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_DISABLE_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_ENABLE_EVENT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.BUFF_CLEAN_EVENT);
    }

    protected void OnDestroy()
    {
        DetachEvent();
        buffList.Clear();
    }

    /// <summary>
    /// Anything whose param1 is not a BuffDataMsg is ignored. Only the add event reads param2, as
    /// an FBuffSrcInfo, and a null there is replaced with a default inside ApplyBuff. The return
    /// value is false in every case.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        BuffDataMsg msg = param1 as BuffDataMsg;
        if (msg == null)
        {
            return false;
        }

        // The count is read once, before the switch, so the message's targetList must be non-null
        // for every event key.
        int count = msg.targetList.Count;
        switch (key)
        {
            case GameLogicEventDefs.BUFF_ADD_EVENT:
                FBuffSrcInfo buffSrcInfo = param2 as FBuffSrcInfo;
                for (int i = 0; i < count; i++)
                {
                    ApplyBuff(msg.buffID, msg.source, msg.targetList[i], msg.buffTargetType, msg.triggerTarget, msg.dataChange, buffSrcInfo, msg.bNetBuff);
                }
                break;
            case GameLogicEventDefs.BUFF_DISABLE_EVENT:
                for (int i = 0; i < count; i++)
                {
                    EnableBuff(msg.targetList[i], false);
                }
                break;
            case GameLogicEventDefs.BUFF_ENABLE_EVENT:
                for (int i = 0; i < count; i++)
                {
                    EnableBuff(msg.targetList[i], true);
                }
                break;
            case GameLogicEventDefs.BUFF_REMOVE_EVENT:
                for (int i = 0; i < count; i++)
                {
                    RemoveBuff(msg.buffID, msg.targetList[i]);
                }
                break;
            case GameLogicEventDefs.BUFF_CLEAN_EVENT:
                for (int i = 0; i < count; i++)
                {
                    CleanBuff(msg.targetList[i]);
                }
                break;
            default:
                break;

        }
        return false;
    }

    /// <summary>
    /// All five subscribed events get the same priority of 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Uses a manual index: i advances only when the current entry stays. On a removal, size
    /// shrinks and i is kept, so the entry that shifted down is visited next. Example: with 3 buffs
    /// where the second expires, i=1 is removed, size becomes 2, and i=1 now holds the old third
    /// buff.
    /// </summary>
    protected new void LateUpdate()
    {
        if (buffList == null)
            return;

        int size = buffList.Count;
        if (size <= 0)
            return;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; )
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                i++;
                continue;
            }

            // Tick runs for every non-null buff, including permanent ones and ones waiting on the
            // server, before the skip checks below.
            buffTemp.Tick();

            //如果是永久buff就continue
            if (buffTemp.BuffType == 1)
            {
                i++;
                continue;
            }

            // A buff waiting for a server message keeps its remaining time frozen until its state
            // changes.
            if (buffTemp.state == BuffState.E_BS_WAITING_SERVER_MSG)
            {
                i++;
                continue;
            }

            // deltaTime is in seconds and BuffLeftTime in whole milliseconds. At 0.0167 s the buff
            // loses 17 ms, so a buff with 5 ms left drops to -12 and is removed this frame.
            buffTemp.BuffLeftTime -= Mathf.RoundToInt(Time.deltaTime * 1000);
            if (buffTemp.BuffLeftTime <= 0)
            {
                --size;
                // The buff leaves the list before its removal hook runs.
                buffList.RemoveAt(i);
                OnRemoveBuff(buffTemp);
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Returns the first non-null buff with this ID on this exact target, or null. targetType falls
    /// back to the weapon type when nothing matches.
    /// </summary>
    public FBuffBase GetBuffByID(int id, object target, out int targetType)
    {
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        FBuffBase buffRet = null;
        targetType = (int)BuffTargetType.E_BuffTarget_Weapon;

        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffTemp.buffID == id && buffTemp.GetBuffTarget() == target)
            {
                targetType = buffTemp.BuffTargetType;
                buffRet = buffTemp;
                break;
            }
        }
        return buffRet;
    }

    /// <summary>
    /// True if any buff on this target reports itself as an ammo buff.
    /// </summary>
    public bool IsTargetHasAmmoBuff(object target)
    {
        for (int i = 0; i < buffList.Count; i++)
        {
            FBuffBase buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffTemp.GetBuffTarget() == target && buffTemp.IsAmmoBuff())
            {
                return true;
            }
        }
        return false;
    }

    //仅适用于池子里只有一定数量buff且buff类型不多的情况
    public FBuffBase GetBuffBySubType(int subType, object target, out int targetType)
    {
        // Same first-match scan as GetBuffByID, but keyed on BuffSubType, with the weapon type as
        // the fallback targetType.
        targetType = (int)BuffTargetType.E_BuffTarget_Weapon;

        int size = buffList.Count;
        FBuffBase buffTemp = null;
        FBuffBase buffRet = null;
        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffTemp.GetBuffTarget() == target && buffTemp.BuffSubType == subType)
            {
                targetType = buffTemp.BuffTargetType;
                buffRet = buffTemp;
                break;
            }
        }
        return buffRet;
    }

    /// <summary>
    /// Changes BuffLayers by one on every matching buff, not just the first, and skips unique-stack
    /// buffs. A null target does nothing, and the counter is not clamped here.
    /// </summary>
    public void UpdateBuffLayers(int id, object target, bool isRemove = false)
    {
        if (target == null)
        {
            return;
        }
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }
            if (buffTemp.BuffStackType == (int)StackableType.Type_Unique)
            {
                continue;
            }

            if (buffTemp.buffID == id && buffTemp.GetBuffTarget() == target)
            {
                if (isRemove)
                {
                    --buffTemp.BuffLayers;
                }
                else
                {
                    ++buffTemp.BuffLayers;
                }
            }
        }
    }

    /// <summary>
    /// Only the weapon and player target types produce a buff; any other targetType returns without
    /// adding anything. Initialize runs before the target, source and trigger are bound, and Add
    /// runs before the buff joins buffList.
    /// </summary>
    protected void OnApplyBuff(int buffID, object src, object target, int targetType, object triggerTarget, float dataChange, FBuffSrcInfo buffSrcInfo, bool netBuff)
    {
        FBuffBase buffTemp = null;
        if (targetType == (int)BuffTargetType.E_BuffTarget_Weapon)
        {
            buffTemp = new FBuffWeapon();
        }
        else if (targetType == (int)BuffTargetType.E_BuffTarget_Player)
        {
            buffTemp = new FBuffPawn();
        }

        if (buffTemp == null)
        {
            return;
        }
        buffTemp.Initialize(buffID, dataChange);

        buffTemp.SetBuffTarget(target);
        buffTemp.SetBuffSrc(src);
        buffTemp.SetBuffTriggerTarget(triggerTarget);
        buffTemp.BNetBuff = netBuff;
        buffTemp.BuffSrcInfo = buffSrcInfo;
        buffTemp.Add();

        buffList.Add(buffTemp);
    }

    /// <summary>
    /// Runs the buff's Remove hook. DesertStar is told only when a local player's buff ends and the
    /// target no longer has invincibility or an ammo buff.
    /// </summary>
    protected void OnRemoveBuff(FBuffBase buff)
    {
        if (buff == null)
        {
            return;
        }
        buff.Remove();
#region 维护DesertStar相关逻辑
        if (buff.IsInvincibleBuff())
        {
            if (buff.IsLocalPlayerBuff() && !buff.IsBuffTargetInvincible())
            {
                if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerInvincibleChanged(false);
                }
            }
        }
        else if (buff.IsAmmoBuff())
        {
            if (buff.IsLocalPlayerBuff() && !buff.IsBuffTargetHasAmmoBuff())
            {
                if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerLostAmmoBuff();
                }
            }
        }
#endregion
    }

    /// <summary>
    /// 应用buff
    /// </summary>
    /// <param name="triggerTarget">触发Buff的对象，如果对象是开枪角色，则给予开枪角色一方加Buff</param>
    public void ApplyBuff(int buffID, object src, object target, int targetType, object triggerTarget, float dataChange, FBuffSrcInfo buffSrcInfo, bool bNet = false)
    {
        // Zero or negative IDs are ignored.
        if (buffID <= 0)
        {
            return;
        }
        if (buffSrcInfo == null)
        {
            buffSrcInfo = new FBuffSrcInfo(protocol.BuffSrcType.BuffSrc_Executor, 0, 0);//默认为开枪执行者
        }

        FBuffBase buff = null;
        int targetTemp = targetType;
        // What is already on the target decides the path: an existing buff with this ID is
        // refreshed or stacked, and no match creates a new buff.
        buff = GetBuffByID(buffID, target, out targetTemp);

        //system buff(开局带有的buff系统会主动应用）
        if (buff != null)
        {
            //独立型（没有等级/强化）系统buff20159
            if (buff.BuffStackType == (int)StackableType.Type_Independent)
            {
                buff.BuffSrcInfo = buffSrcInfo;
                buff.BNetBuff = bNet;
                buff.Reset();
                buff.SetBuffSrc(src);
                buff.SetBuffTarget(target);
                buff.SetBuffTriggerTarget(triggerTarget);

                buff.OnDependence();

                buff.OnAddNotify();
            }
            else if (buff.BuffStackType == (int)StackableType.Type_Stack)
            {
                // Stackable buffs gain one layer and run Add again. Non-stackable ones only have
                // their timer and notification refreshed, and permanent ones are left as they are.
                if (buff.IsStackable())
                {
                    buff.BNetBuff = bNet;
                    buff.BuffSrcInfo = buffSrcInfo;
                    buff.Reset();

                    ++buff.BuffLayers;
                    buff.Add();
                }
                else
                {
                    //如果已经有了则刷新一下时间
                    if (buff.BuffType != (int)BuffType.PERMANENT_BUFF)
                    {
                        buff.Reset();
                        buff.OnAddNotify();
                    }
                }
            }
            else
            {
                // Any other stack type only logs, and no new buff is created for it.
                FDebug.Log("[FBuffMgr]::ApplyWeaponBuff buffID  error buffID = " + buffID);
            }

        }
        else
        {
            // A new buff uses the caller's targetType, not the fallback that GetBuffByID wrote
            // into targetTemp.
            OnApplyBuff(buffID, src, target, targetType, triggerTarget, dataChange, buffSrcInfo, bNet);
        }
    }

    /// <summary>
    /// Enables or disables every buff on the target without changing the list. A null target does
    /// nothing.
    /// </summary>
    public void EnableBuff(object target, bool enable = true)
    {
        if (target == null)
        {
            return;
        }

        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }
            if (buffTemp.GetBuffTarget() != target)
            {
                continue;
            }

            if (enable)
            {
                buffTemp.Enable();
            }
            else
            {
                buffTemp.Disable();
            }
        }

    }

    /// <summary>
    /// Removes every buff with this ID on the target, not just the first, using the same
    /// keep-or-advance indexing as LateUpdate.
    /// </summary>
    public void RemoveBuff(int buffID, object target)
    {
        if (target == null)
        {
            return;
        }
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; )
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffID == buffTemp.buffID && buffTemp.GetBuffTarget() == target)
            {
                --size;
                buffList.RemoveAt(i);
                OnRemoveBuff(buffTemp);
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Removes all buffs on the target. Unlike LateUpdate and RemoveBuff, OnRemoveBuff runs here
    /// while the buff is still in buffList.
    /// </summary>
    public void CleanBuff(object target)
    {
        if (target == null)
        {
            return;
        }
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; )
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffTemp.GetBuffTarget() == target)
            {
                OnRemoveBuff(buffTemp);
                --size;
                buffList.RemoveAt(i);

            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// Each buff's removal hook runs while the whole list is still present, and only then is the
    /// list cleared.
    /// </summary>
    public void Reset()
    {
        if (buffList == null)
        {
            return;
        }
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            OnRemoveBuff(buffTemp);
        }
        buffList.Clear();
    }

    //<param name="src">Buff发起者(根据技能表中的Target1，诸如“枪械”等）</param>
    //<param name="target">Buff辅助的目标(根据技能表中的Target2，诸如“本方”等)</param>
    public int SendBuffToServer(object src, object target, int buffResId, float buffValue, bool isAdd, protocol.BuffSrcType buffSrcType, int buffSrcId, ushort CasterId)
    {
        // Source and target are reduced to pawns; a weapon stands for its owner pawn.
        FPawn srcPawn = GetPawn(src);
        FPawn targetPawn = GetPawn(target);
        // When CasterId names the target pawn rather than the source pawn, the request is logged
        // and then sent from the target instead.
        if (srcPawn != null && srcPawn.GetID() != CasterId && CasterId > 0 && targetPawn != null && targetPawn.GetID() == CasterId)
        {
            FDebug.LogError("Invalid buff caster! srcPawn is not " + srcPawn + ", should be" + targetPawn + ",CasterId=" + CasterId);
            srcPawn = targetPawn;
        }
        // Without a target pawn, nothing is sent and an error code is returned.
        if (targetPawn == null)
        {
            return (int)GameErrorCode.EC_GAME_ERROR;
        }

        if (srcPawn == null)
        {
            srcPawn = targetPawn;
        }

        // Sim pawns with no controller or action sender count as success without sending, and any
        // other pawn counts as an error.
        if (srcPawn.controller == null || srcPawn.controller.actionSender == null)
        {
            if (srcPawn.IsSimPawn())
            {
                return (int)GameErrorCode.EC_NONE;
            }
            else
            {
                return (int)GameErrorCode.EC_GAME_ERROR;
            }
        }

        if (isAdd)
        {
            ResBuffCfg resBuffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(buffResId);
            // For passive buffs applied from a weapon, the weapon's final damage replaces the
            // given buff value.
            if (resBuffCfg != null && resBuffCfg.iSubType == (byte)BuffSubType.PASSIVE)
            {
                FWeapon attackWeapon = src as FWeapon;
                if (attackWeapon)
                {
                    buffValue = attackWeapon.WeaponFinalDamage;
                }
            }
            // The value is truncated to int when sent, so 12.9 becomes 12.
            srcPawn.controller.actionSender.SendAddBuffReq(targetPawn.GetID(), buffResId, (int)buffValue, buffSrcType, buffSrcId);
            // DesertStar hears about adds only for player-controlled target pawns.
            if (targetPawn.IsPlayerControlledPawn())
            {
                if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerAddBuff(buffResId);
                }
            }
        }
        else
        {
            srcPawn.controller.actionSender.SendRemoveBuffReq(targetPawn.GetID(), buffResId);
            if (targetPawn.IsPlayerControlledPawn())
            {
                if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerRemoveBuff(buffResId);
                }
            }
        }
        return (int)GameErrorCode.EC_NONE;
    }

    /// <summary>
    /// Returns the pawn itself, a weapon's owner pawn through its weaponManager, or null for
    /// anything else or a weapon with no manager.
    /// </summary>
    public FPawn GetPawn(object buffObj)
    {
        FPawn pawn = null;
        if (buffObj is FPawn)
        {
            pawn = buffObj as FPawn;
        }
        else if (buffObj is FWeapon)
        {
            FWeapon weapon = buffObj as FWeapon;
            if (weapon == null || weapon.weaponManager == null)
            {
                return null;
            }
            pawn = weapon.weaponManager.OwnerPawn;
        }
        return pawn;
    }

    //获取挂在目标身上的所有buff
    public List<FBuffBase> GetBuffListOnTarget(object target)
    {
        // Clears and refills the shared scratch list with every non-null buff whose target is this
        // object.
        targetBuffList.Clear();
        int size = buffList.Count;
        FBuffBase buffTemp = null;
        for (int i = 0; i < size; i++)
        {
            buffTemp = buffList[i];
            if (buffTemp == null)
            {
                continue;
            }

            if (buffTemp.GetBuffTarget() == target)
            {
                targetBuffList.Add(buffTemp);
            }
        }
        return targetBuffList;
    }
}
