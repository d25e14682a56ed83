/*
 * Gives a pawn table-driven combat stats and a set of parallel attributes that react to game
 * events. When the server's pawn data is applied, the stats are set first, then weapons are built,
 * and then the attributes are copied from the parallel tables into parallelAttrs; each attribute's
 * trigger skill is built with the skill power set in the first step. Events routed through
 * OnFireEvent test each attribute's trigger value, probability and cooldown, and then either grant
 * buffs or cast a skill. Update ticks each millisecond cooldown against Time.time and reports
 * progress to the festival mode or the lansquenet manager, which InitPawnParrallelProp reads back
 * to restore state. Incoming damage is first cut by defend buffs, and death waits for the server
 * unless the client computes damage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using ResData = tdrStruct;

public abstract class FRefinablePawn : FPawn
{
    /// <summary>
    /// Min aliases the first slot and Max sits one past the last, so Max doubles as the slot count
    /// (5) for loops running from Min up to but not including Max.
    /// </summary>
    public enum EquipmentType
    {
        EquipmentType_Min       = 0,
        EquipmentType_Headgear  = EquipmentType_Min,
        EquipmentType_Clothes   = 1,
        EquipmentType_Trousers  = 2,
        EquipmentType_Shoes     = 3,
        EquipmentType_Glove     = 4,
        EquipmentType_Max       = 5,
    }

    /// <summary>
    /// Follows the same Min/Max convention as EquipmentType: five values, indexed 0 through 4.
    /// </summary>
    public enum MaterialType
    {
        MaterialType_Min                    = 0,
        MaterialType_Fragment_White         = MaterialType_Min,
        MaterialType_Fragment_Green         = 1,
        MaterialType_Fragment_Blue          = 2,
        MaterialType_Fragment_Purple        = 3,
        MaterialType_Fragment_Organge       = 4,
        MaterialType_Max                    = 5,
    }

    [HideInInspector]
    public int lansquenetGID = 0;
    public int PVPLadderLevel            // only use in server
    {
        get { return pvpLadderLevel; }
        set { pvpLadderLevel = value; }
    }
    private int pvpLadderLevel = 0;    // 小兵等级(PVP中是Ladder等级)
    [HideInInspector]
    public bool isAIPlayer = false;

    protected int gradeLevel = 1;   // 魂石等级
    protected int survival = 0;   // 人物生存属性
    protected int criticalLevel = 0;    // 暴击等级
    protected int agility = 0;          // 人物敏捷属性
    protected int weaponKnowledge = 0;  // 武器专精属性
    protected int tacticsKnowledge = 0; // 战术专精属性
    protected int skillPower = 0;   // 技能威力
    public int SkillPower
    {
        get { return skillPower; }
    }

    protected float skillCDFactor = 100f;  // 技能CD削减百分比
    protected float switchSpeedFactor = 0;    // 枪械换枪速度百分比
    protected float reloadSpeedFactor = 0;    //  枪械换弹速度加成
    protected float moveSpeedFactor = 1;    //  移动速度加成
    public float criticalPercent = 0f;   // 战术专精暴击率百分比

    public float SkillCDFactor
    {
        get { return skillCDFactor; }
    }
    /// <summary>
    /// Gate returned by ParallelCanUse. It is written while the attributes load, cleared when an
    /// attribute is used, and set again when an invisible-event attribute's cooldown ends.
    /// </summary>
    protected bool bParallelCanUse = false;

    [HideInInspector]
    public bool isRebornDespawn = false;

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Loads the parallel attributes for a resource id at a quality tier. The tier picks the row
    /// astParallels[quality-1], with qualities below 1 treated as 1. Each referenced attribute is
    /// copied into parallelAttrs, so runtime state such as iIsActive never writes back into the
    /// shared table record. In PVP only lansquenet PK loads them.
    /// </summary>
    protected virtual void InitPawnParrallelProp(int resid, int quality)
    {
        // 目前战术技能属性都在 Table ResParallel里, 从服务器取得 战术技能已经升级的信息
        if (FGlobalMiscData.Instance.IsPVPMode() && !FPVPManger.Instance.IsLansquenetPK())
        {
            return;
        }
        ResData.ResParallel resParallel = FTableMgr.Instance.parallelTable.FindRecord(resid);

        if (resParallel == null)
        {
            FDebug.Log("[FRefinablePawn]::InitPawnParrallelProp parallels attr is null resid = " + resid);
            return;
        }
        // Qualities above iTotal have no row. For example, with iTotal 3, quality 4 leaves the
        // previous parallelAttrs untouched, because this return comes before the Clear.
        if (quality > resParallel.iTotal)
        {
            return;
        }
        ResData.Parallels parallel = resParallel.astParallels[Mathf.Max(1, quality) - 1];
        if (parallel == null)
        {
            return;
        }

        // The list is cleared only after a valid row is found, so a failed lookup keeps any
        // attributes that were already loaded.
        parallelAttrs.Clear();

        ResData.ResParallelAttr parallelAttr = null;
        ResData.ResParallelAttr tempParallelAttr = null;
        ParallelAttrStateData tmpParallelState = null;
        for (int i = 0; i < parallel.iParallelNum; i++)
        {
            parallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(parallel.ParallelIDs[i]);
            // An id of 0 marks an empty table entry and is skipped, the same as a missing record.
            if (parallelAttr == null || parallelAttr.iID == 0)
            {
                continue;
            }
            tempParallelAttr = new ResData.ResParallelAttr();

            FWeaponUtil.Instance.ParallelAttrCopy(parallelAttr, tempParallelAttr);
            if (tempParallelAttr != null)
            {
                // A fresh copy starts inactive, meaning off cooldown, unless saved state below
                // says otherwise.
                tempParallelAttr.iIsActive = 0;

                // Each trigger skill is registered with the weapon manager here, using the current
                // skillPower, so the stats must be initialised before this call.
                if (tempParallelAttr.iTriggerSkillID != 0)
                {
                    InitParallelSkill(tempParallelAttr.iTriggerSkillID);
                }

                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    if (this.IsPlayerControlledPawn())
                    {
                        if (FGameManager.Instance.PvpFestivalMgr.curFestivalMode != null)
                        {
                            tmpParallelState = FGameManager.Instance.PvpFestivalMgr.curFestivalMode.GetParallelStateData(this.GetResId());
                        }
                    }
                }
                else
                {
                    // Outside PVP, saved state is looked up by lansquenetGID. Inside PVP, only
                    // player-controlled pawns in an active festival mode get saved state, and
                    // other PVP pawns keep the fresh inactive copy.
                    tmpParallelState = FLansquenetManager.Instance.GetParallelStateData(lansquenetGID);
                }

                if (tmpParallelState != null)
                {
                    // Rebuilds the trigger time so that elapsed time is preserved. The clock is
                    // floored to whole seconds first: at Time.time 12.7 with passedTime 3000, the
                    // result is 12000 - 3000 = 9000 ms.
                    tempParallelAttr.iLastTriggerTime = Mathf.FloorToInt(Time.time) * 1000 - tmpParallelState.passedTime;
                    tempParallelAttr.iIsActive = tmpParallelState.isActive ? 1 : 0;
                }

                // Each attribute overwrites bParallelCanUse, so the last attribute in the list
                // decides the initial gate. Only an invisible-event attribute that is off cooldown
                // leaves it true.
                if (tempParallelAttr.iTriggerEventID == (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE)
                {
                    if (tempParallelAttr.iIsActive == 0)
                    {
                        bParallelCanUse = true;
                    }
                    else
                    {
                        bParallelCanUse = false;
                    }
                }
                else
                {
                    bParallelCanUse = false;
                }

                parallelAttrs.Add(tempParallelAttr);
            }
        }
        // Fired asynchronously once loading finishes, including when the list ends up empty.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GameEvent_LansquenetParallelAttrUseSuccess, this);
    }

    /// <summary>
    /// Tests the game-mode bitmask against the current mode. Team PVE shares the challenge bit. For
    /// example, a flag with only the LEVEL and PVP bits set passes in level mode and fixed PVP, but
    /// fails in challenge, team PVE, free-move or any other mode.
    /// </summary>
    protected bool IsValidAvatarParallelPropInGameMode(int gameModeFlag)
    {
        bool result = false;
        if (FGlobalMiscData.Instance.IsLevelMode())
        {
            if ((gameModeFlag & (int)GameModeMask.GAME_MODE_LEVEL) != 0)
            {
                result = true;
            }
        }
        else if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if ((gameModeFlag & (int)GameModeMask.GAME_MODE_CHLG) != 0)
            {
                result = true;
            }
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            if ((gameModeFlag & (int)GameModeMask.GAME_MODE_CHLG) != 0)
            {
                result = true;
            }
        }
        else if (FGlobalMiscData.Instance.IsFixPVP())
        {
            if ((gameModeFlag & (int)GameModeMask.GAME_MODE_PVP) != 0)
            {
                result = true;
            }
        }
        else if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if ((gameModeFlag & (int)GameModeMask.GAME_MODE_FREEMOVE) != 0)
            {
                result = true;
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    protected virtual void InitPawnAvatarParallelProp()
    {
        
    }

    /// <summary>
    /// Runs every loaded attribute whose trigger event matches. Each candidate must be off cooldown
    /// (or have no cooldown), pass a random roll, and pass its event-specific test; it then either
    /// grants buffs or casts its skill. data1 carries the event payload: the source pawn for low
    /// health, or a level for the level event.
    /// </summary>
    protected override void OnTriggerPawnParallelEffect(ParaAttrTriggerData triggerData, object data1 = null, object data2 = null)
    {
        if (this.isDead)
        {
            return;
        }

        int eventID = triggerData.eventID;
        // 对象事件 但不是自己
        if (eventID == (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE && triggerData.pawnID != this.PawnID)
        {
            return;
        }

        int attrCount = parallelAttrs.Count;
        if (attrCount == 0)
        {
            return;
        }

        ResData.ResParallelAttr parallelAttr = null;
        for (int i = 0; i < attrCount; i++)
        {
            parallelAttr = parallelAttrs[i];
            if (parallelAttr == null || parallelAttr.iTriggerEventID != eventID)
            {
                continue;
            }

            // An attribute with a positive cooldown that is still active is skipped. An attribute
            // with iCDTime 0 can fire again even while it is marked active.
            if (parallelAttr.iCDTime > 0 && parallelAttr.iIsActive == 1)
            {
                continue;
            }

            // Random.value lies in [0,1], so fProbability 0.3 passes about 30% of the time, 1
            // always passes, and 0 passes only when Random.value is exactly 0.
            if (UnityEngine.Random.value > parallelAttr.fProbability)
            {
                continue;
            }

            switch (eventID)
            {
                case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LOWHEALTH:
                    {
                        FPlayerPawn csSrcPawn = data1 as FPlayerPawn;
                        if (csSrcPawn == null)
                        {
                            FDebug.Log("[FRefinablePawn]::OnTriggerPawnParallelEffect srcPawn is null!");
                            // A missing source pawn stops the whole loop, not just this attribute.
                            return;
                        }

                        if (parallelAttr.iTriggerDataNum > 0)
                        {
                            // With a point-scale value, the threshold is a fraction of max health.
                            // With fValue 0.3 and maxHealth 1000, the attribute fires only at
                            // Health 300 or below. Otherwise fValue is compared directly as hit
                            // points.
                            if (parallelAttr.astTriggerData[0].iValueType == (int)TRIG_VALUE_TYPE.TRIG_TYPE_POINT_SCALE)
                            {
                                if ((csSrcPawn.Health) > (parallelAttr.astTriggerData[0].fValue * csSrcPawn.maxHealth))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if ((csSrcPawn.Health) > parallelAttr.astTriggerData[0].fValue)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    break;
                case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LV:
                    {
                        // The payload is unboxed as an int, so the sender must pass an int.
                        // NotifyTriggerParrallelAttr does this for the level event.
                        int level = (int)data1;
                        if (parallelAttr.iTriggerDataNum > 0)
                        {
                            // The attribute fires once the level reaches fValue. For example,
                            // fValue 10 passes at level 10 and above. With no trigger data, every
                            // level passes.
                            if (level < parallelAttr.astTriggerData[0].fValue)
                            {
                                continue;
                            }
                        }
                    }
                    break;
                // Entering a level has no extra condition. It falls through to the buff step,
                // which always applies it automatically.
                case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_ENTERLEVEL:
                    {

                    }
                    break;
                case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE:
                    {
                        if (parallelAttr.iTriggerSkillID != 0)
                        {
                            // For a human-controlled pawn in PVP, the cast is refused with a tip
                            // while another skill runs, while the weapon manager rejects this
                            // skill, or in the two skill-id bands checked below. In the upper band
                            // the refusal applies while reloading; in the lower band it applies
                            // when no enemy is found. Each refusal ends the whole handler.
                            if (FGlobalMiscData.Instance.IsPVPMode() && this.IsHummanControlled())
                            {
                                if (weaponManager.IsInSkillState() || !weaponManager.CanUseSkillById(parallelAttr.iTriggerSkillID))
                                {
                                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700556), 2f); //使用战术不可用
                                    return;
                                }

                                // check lightning target
                                if (parallelAttr.iTriggerSkillID >= 7011 && parallelAttr.iTriggerSkillID <= 7020)    // 雷神步卡
                                {
                                    List<FPawn> enemyList = new List<FPawn>();
                                    FMatchMsgDispatcher.FindEnemey(enemyList, teamNum, 10);
                                    if (enemyList.Count <= 0)
                                    {
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700557), 2f); //战场上暂时无敌人
                                        return;
                                    }
                                }
                                else if (parallelAttr.iTriggerSkillID >= 7031 && parallelAttr.iTriggerSkillID <= 7040)    // 狂热战士卡, 圣战武僧
                                {
                                    if (weaponManager.currentWeapon != null && weaponManager.currentWeapon.Reloading)
                                    {
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700556), 2f); //使用战术不可用
                                        return;
                                    }
                                }
                            }

                            //# 特殊处理
                            if (controller && ParallelCanUse())
                            {
                                playSkillSound();

                                bParallelCanUse = false;
                                parallelAttr.iIsActive = 1;
                                // Marks the attribute active, using milliseconds rounded from
                                // Time.time, so UpdatePawnParallelAttr and GetParallelAttrCDInfo
                                // can measure the cooldown.
                                parallelAttr.iLastTriggerTime = Mathf.RoundToInt(Time.time * 1000f);
                                controller.UseSkillByID(parallelAttr.iTriggerSkillID, this.gameObject);
                                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_LansquenetParallelAttrUseSuccess, this);
                            }
                            return;
                        }
                    }
                    break;
                // Unknown event ids never fire anything.
                default:
                    {
                        continue;
                    }
            }

            //为自己添加buff
            bParallelCanUse = true;
            if (eventID == (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_ENTERLEVEL || parallelAttr.nManualTrigger == 0)
            {
                AddParallelAttrBuff();
            }
            else
            {
                // For a manual attribute on a non-enter-level event, only the use event is fired.
                // The gate stays open so the buffs can be applied later through
                // AddParallelAttrBuff.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_LansquenetParallelAttrUseSuccess, this);
            }
        }
    }

    #region 装备系统相关属性
    public override void SetArmorSysInfo(ArmerEquipSchemeDetail detailInfo)
    {
        armorDetails = detailInfo;      // 部分冗余, 外部猪队装备系统需求
    }

    /// <summary>
    /// Applies each equipped armor entry: an optional item grant on level start, then every buff
    /// listed in its config. bReborn is true when called from PlayerReborn, which keeps the item
    /// grant from being repeated on each respawn.
    /// </summary>
    protected override void EuipAmorSysProp(bool bReborn = false)
    {
        // 在这里通知一下装备系统, 连击上限局内传不，PK的时候也要初始化
        if ((FGameManager.Instance != null) && (this.controller is FPlayerController))
        {
            // Only a pawn driven by FPlayerController notifies the desert-star manager, and this
            // happens before any armor entry is processed.
            FGameManager.Instance.DesertStar.OnInitArmorProp(this.armorSysInfoList);
        }
			
        int count = armorSysInfoList.Count;
        ArmerInfo armorInfo = null;
        ResData.ResArmorSystem armorSysData = null;
        ResData.ResBuffCfg buffData = null;
        BuffDataMsg	msgData;

        for (int i = 0; i < count; i++)
        {
            armorInfo = armorSysInfoList[i];
            if (armorInfo == null || armorInfo.iArmerResId <= 0)
            {
                continue;
            }
				
            armorSysData = FTableMgr.Instance.resArmorSysCfg.FindRecord(armorInfo.iArmerResId);
            if( armorSysData == null ) continue;
            // 每个关卡初始时候添加装备物品
            if ( !bReborn && (armorSysData.iTakeItemResID != 0)  && (this.controller is FPlayerController) )
            {
                FGlobalPlayerData.Instance.SetArmorSysAddItem(armorSysData.iTakeItemResID, armorSysData.nTakeItemNum);
                FGlobalPlayerData.Instance.InitLevelItems();
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GameEvent_UpdateItemLeft);
            }
            else
            {
                FGlobalPlayerData.Instance.ResetArmorSysAddItem();
            }
				
            for( int buffIdx = 0; buffIdx < armorSysData.Buffs.Length; buffIdx ++)
            {
                // Buff ids of 0 or less mark unused slots in the config's buff array.
                if( armorSysData.Buffs[buffIdx] <= 0 ) continue;
					
                buffData = FTableMgr.Instance.buffCfgTable.FindRecord( armorSysData.Buffs[buffIdx] );
                if ( buffData == null )
                {
                    continue;
                }
					
                msgData = new BuffDataMsg();
                msgData.targetList.Clear();
                msgData.buffID = buffData.iID;
                msgData.buffTargetType = buffData.iTargetType;
					
                // Weapon buffs go to every non-skill gun in the weapon manager, and self buffs go
                // to this pawn. Any other target type is still fired, but with an empty target
                // list.
                if (buffData.iTargetType == (int)BUFF_TARGET_TYPE.BUFF_TARGET_WEAPON)
                {
                    for (int j = 0; j < weaponManager.guns.Length; j++)
                    {
                        FWeaponKeyBinder kb = weaponManager.guns[j];

                        if (kb == null || kb.bSkillWeapon)
                        {
                            continue;
                        }

                        msgData.targetList.Add(kb.gun);
                    }
                }
                else if (buffData.iTargetType == (int)BUFF_TARGET_TYPE.BUFF_TARGET_SELF)
                {
                    msgData.targetList.Add(this);
                }
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msgData, new FBuffSrcInfo(BuffSrcType.EN_BUFF_SRC_TYPE_ARMOR, 0, GetID()));
            }
        }
    }

    #endregion

    #region 装备属性相关接口
    /// <summary>
    /// Only expedition mode restricts use. There, use is blocked while GetParallelAttrCDInfo
    /// reports time left on an active cooldown.
    /// </summary>
    private bool ParallelCanUseInExpedition()
    {
        if (FGlobalMiscData.Instance.IsExpeditionMode())      // 远征可以触发
        {
            int totalTime = 0;
            int leftTime = 0;
            if (GetParallelAttrCDInfo(out totalTime, out leftTime))
            {
                if (leftTime > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Use requires a living pawn, at least one loaded attribute, no expedition cooldown still
    /// running, and the gate to be open.
    /// </summary>
    public bool ParallelCanUse()
    {
        if (isDead)
        {
            return false;
        }

        if (parallelAttrs == null || parallelAttrs.Count <= 0)
        {
            return false;
        }

        if (!ParallelCanUseInExpedition())
        {
            return false;
        }
        return bParallelCanUse;
    }

    /// <summary>
    /// Puts every loaded attribute on cooldown from the current time and closes the gate. It
    /// returns false only when nothing is loaded.
    /// </summary>
    public bool SetParallelUsed()
    {
        int Count = parallelAttrs.Count;

        if (Count == 0)
        {
            return false;
        }

        bParallelCanUse = false;
        for (int i = 0; i < Count; i++)
        {
            ResData.ResParallelAttr tempParallelAttr1 = parallelAttrs[i];
            if (tempParallelAttr1 == null)
            {
                continue;
            }
            tempParallelAttr1.iIsActive = 1;
            tempParallelAttr1.iLastTriggerTime = Mathf.RoundToInt(Time.time * 1000f);
        }
        return true;
    }

    /// <summary>
    /// Only the first iBuffNum entries of each attribute's buff array are checked, and never past
    /// the array length.
    /// </summary>
    public bool IsThisPawnParallelBuff(int buffResId)
    {
        if (buffResId <= 0)
        {
            return false;
        }

        int Count = parallelAttrs.Count;

        if (Count == 0)
        {
            return false;
        }

        for (int i = 0; i < Count; i++)
        {
            ResData.ResParallelAttr tempParallelAttr = parallelAttrs[i];
            if (tempParallelAttr == null)
            {
                continue;
            }

            for (int j = 0; j < tempParallelAttr.iBuffNum && j < tempParallelAttr.Buffs.Length; j++)
            {
                if (tempParallelAttr.Buffs[j] == buffResId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Reports the cooldown of the last active attribute in the list, in milliseconds. For example,
    /// iCDTime 8000 with iLastTriggerTime 20000 at Time.time 23.0 gives totalTime 8000 and leftTime
    /// 5000. It returns true whenever attributes are loaded, even when none is active and both
    /// values stay 0.
    /// </summary>
    public bool GetParallelAttrCDInfo(out int totalTime, out int leftTime)
    {
        totalTime = 0;
        leftTime = 0;
        int Count = parallelAttrs.Count;

        if (Count == 0)
        {
            return false;
        }
        ResData.ResParallelAttr tempParallelAttr = null;
        for (int i = 0; i < Count; i++)
        {
            tempParallelAttr = parallelAttrs[i];
            if (tempParallelAttr == null)
            {
                continue;
            }
            if (tempParallelAttr.iIsActive == 1)
            {
                totalTime = tempParallelAttr.iCDTime;
                // leftTime can be zero or negative once the cooldown has passed but before Update
                // has marked the attribute inactive.
                leftTime =  tempParallelAttr.iCDTime - (Mathf.RoundToInt(Time.time * 1000f) - tempParallelAttr.iLastTriggerTime);
            }
        }
        return true;
    }

    /// <summary>
    /// Wraps one skill id into the single-entry list that InitBotSkill expects, scaled by the
    /// current skillPower. Nothing happens before the weapon manager exists.
    /// </summary>
    protected void InitParallelSkill(int skillID)
    {
        if (weaponManager == null)
        {
            return;
        }

        List<ResData.SoldierSkill> skillList = new List<ResData.SoldierSkill>();

        ResData.SoldierSkill tempSkill = new ResData.SoldierSkill();
        tempSkill.iSkillID = skillID;
        skillList.Add(tempSkill);
        weaponManager.InitBotSkill(skillList, skillPower);
    }

    public virtual void playSkillSound()
    {
    }

    /// <summary>
    /// Applies the buffs of every loaded attribute at once. Running it closes the gate, which
    /// blocks a second call until an invisible-event attribute's cooldown ends and reopens it, or
    /// until the gate is set true again elsewhere.
    /// </summary>
    public void AddParallelAttrBuff()
    {
        if (!ParallelCanUse())
        {
            return;
        }

        int Count = parallelAttrs.Count;

        if (Count == 0)
        {
            return;
        }

        playSkillSound();
        bParallelCanUse = false;
        // The use event fires before any buff is sent, so listeners see the gate already closed.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_LansquenetParallelAttrUseSuccess, this);

        BuffDataMsg msgData = null;
        ResData.ResBuffCfg buffData = null;
        ResData.ResParallelAttr tempParallelAttr = null;
        for (int i = 0; i < Count; i++)
        {
            tempParallelAttr = parallelAttrs[i];
            if (tempParallelAttr == null)
            {
                continue;
            }

            tempParallelAttr.iIsActive = 1;
            tempParallelAttr.iLastTriggerTime = Mathf.RoundToInt(Time.time * 1000f);

            // Each of the first iBuffNum buff ids is resolved through the buff config table. Ids
            // with no record are skipped.
            for (int j = 0; j < tempParallelAttr.iBuffNum; j++)
            {
                msgData = new BuffDataMsg();
                if (msgData == null)
                {
                    continue;
                }

                msgData.source = this;
                msgData.buffID = tempParallelAttr.Buffs[j];

                buffData = FTableMgr.Instance.buffCfgTable.FindRecord(msgData.buffID);
                if (buffData == null)
                {
                    continue;
                }

                msgData.buffTargetType = buffData.iTargetType;

                switch(msgData.buffTargetType)
                {
                    // Halo-style buffs are handed to OnHaloPawnBuffProcess and spread to other
                    // pawns. Ordinary buffs target this pawn, and a non-simulated pawn with a PVP
                    // skill manager also sends the manual-use request to the server.
                    case (int)BUFF_TARGET_TYPE.BUFF_TARGET_SELF:
                        {
                            if (IsPawnHaloBuff(buffData))
                            {
                                OnHaloPawnBuffProcess(buffData);
                            }
                            else
                            {
                                msgData.targetList.Add(this);
                                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msgData, new FBuffSrcInfo(BuffSrcType.EN_BUFF_SRC_TYPE_PARALLEL, tempParallelAttr.iID, GetID()));
                                if (!IsSimPawn() && controller != null && controller.pvpSkillMananger != null)
                                {
                                    controller.pvpSkillMananger.SendUseManualParallelReq(tempParallelAttr.iID, GetID());
                                }
                            }
                        }
                        break;
                    // Same split for weapon buffs: ordinary ones target every non-skill gun this
                    // pawn holds. Without a weapon manager the buff is dropped.
                    case (int)BUFF_TARGET_TYPE.BUFF_TARGET_WEAPON:
                        {
                            if (IsPawnHaloBuff(buffData))
                            {
                                OnHaloPawnBuffProcess(buffData);
                            }
                            else if (weaponManager)
                            {                                                                
                                for (int k = 0; k < weaponManager.guns.Length; k++)
                                {
                                    var kb = weaponManager.guns[k];

                                    if (kb == null || kb.bSkillWeapon)
                                    {
                                        continue;
                                    }

                                    msgData.targetList.Add(kb.gun);
                                }
                                if (!IsSimPawn() && controller != null && controller.pvpSkillMananger != null)
                                {
                                    controller.pvpSkillMananger.SendUseManualParallelReq(tempParallelAttr.iID, GetID());
                                }
                                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msgData, new FBuffSrcInfo(BuffSrcType.EN_BUFF_SRC_TYPE_PARALLEL, tempParallelAttr.iID, GetID()));
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Counts as a halo when the buff type is the armor type or the subtype is the bot halo. Such
    /// buffs are spread beyond this pawn instead of applied only to it.
    /// </summary>
    protected bool IsPawnHaloBuff(ResData.ResBuffCfg cfg)
    {
        if (cfg == null)
        {
            return false;
        }

        if (cfg.iType == (int)BUFF_TYPE.BUFF_TYPE_ARLMOR)
        {
            return true;
        }

        if (cfg.iSubType == (int)BUFF_HALO_SUB_TYPE.BUFF_SUB_TYPE_HALO_BOT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a single buff message with a shared target list. The bot-halo subtype targets every
    /// non-null entry in FBotPawn.BotList. Weapon buffs target the local player's non-skill guns
    /// plus each lansquenet's current weapon. Any other buff targets the local player pawn and each
    /// lansquenet pawn.
    /// </summary>
    protected void OnHaloPawnBuffProcess(ResData.ResBuffCfg cfg)
    {
        if (cfg == null)
        {
            return;
        }

        BuffDataMsg msgData = null;
        if (cfg.iSubType == (int)BUFF_HALO_SUB_TYPE.BUFF_SUB_TYPE_HALO_BOT)
        {
            int count = FBotPawn.BotList.Count; 

            FBotPawn pawn = null;
            msgData = new BuffDataMsg();
            if (msgData == null)
            {
                return;
            }
            msgData.buffID = cfg.iID;
            msgData.buffTargetType = (int)BUFF_TARGET_TYPE.BUFF_TARGET_SELF;
            msgData.source = this;

            for (int i = 0; i < count; i++)
            {
                pawn = FBotPawn.BotList[i];
                if (pawn == null)
                {
                    continue;
                }
                msgData.targetList.Add(pawn);
            }

        }
        else
        {
            msgData = new BuffDataMsg();

            if (msgData == null)
            {
                return;
            }

            msgData.buffID = cfg.iID;


            if (cfg.iTargetType == (int)BUFF_TARGET_TYPE.BUFF_TARGET_WEAPON)
            {
                msgData.buffTargetType = (int)BUFF_TARGET_TYPE.BUFF_TARGET_WEAPON;
                msgData.source = this;

                // The targets come from the local player controller, not from this pawn, so when
                // there is no local pawn the message goes out with an empty list.
                if (FPlayerController.Instance && FPlayerController.Instance.MyPawn)
                {
                    if (FPlayerController.Instance.MyPawn.weaponManager)
                    {
                        for (int i = 0, count = FPlayerController.Instance.MyPawn.weaponManager.guns.Length; i < count; i++)
                        {
                            var kb = FPlayerController.Instance.MyPawn.weaponManager.guns[i];

                            if (kb == null || kb.bSkillWeapon)
                            {
                                continue;
                            }

                            msgData.targetList.Add(kb.gun);
                        }
                    }

                    FLansquenetController lc = null;
                    for (int i = 0; i < FPlayerController.Instance.lansquenets.Count; i++)
                    {
                        lc = FPlayerController.Instance.lansquenets[i] as FLansquenetController;
                        if (lc == null)
                        {
                            continue;
                        }
                        if (lc.MyPawn.weaponManager)
                        {
                            msgData.targetList.Add(lc.MyPawn.weaponManager.currentWeapon);
                        }
                    }
                }
            }
            else
            {
                msgData.buffTargetType = (int)BUFF_TARGET_TYPE.BUFF_TARGET_SELF;
                msgData.source = this;
                if (FPlayerController.Instance)
                {
                    msgData.targetList.Add(FPlayerController.Instance.MyPawn);
                    
                    FLansquenetController lc = null;
                    for (int i = 0; i < FPlayerController.Instance.lansquenets.Count; i++)
                    {
                        lc = FPlayerController.Instance.lansquenets[i] as FLansquenetController;
                        if (lc == null)
                        {
                            continue;
                        }
                        msgData.targetList.Add(lc.MyPawn);
                    }
                }
            }
        }

        if (msgData != null)
        {
            // Halo buffs are sent with a parallel source id of 0, not the attribute id used in
            // AddParallelAttrBuff.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msgData, new FBuffSrcInfo(BuffSrcType.EN_BUFF_SRC_TYPE_PARALLEL, 0, this.GetID()));
        }
    }

    /// <summary>
    /// Ends the cooldown of an active attribute once more than iCDTime milliseconds have passed.
    /// For example, iLastTriggerTime 10000 and iCDTime 5000 end at Time.time 15.2, since 5200 &gt;
    /// 5000. Each tick also reports progress so that InitPawnParrallelProp can restore it.
    /// </summary>
    protected void UpdatePawnParallelAttr()
    {
        if (parallelAttrs == null || this.isDead)
        {
            return;
        }
        int Count = parallelAttrs.Count;
        ResData.ResParallelAttr tempParallelAttr = null;
        for (int i = 0; i < Count; i++)
        {
            tempParallelAttr = parallelAttrs[i];
            if (tempParallelAttr == null || tempParallelAttr.iCDTime <= 0 || tempParallelAttr.iIsActive == 0)
            {
                continue;
            }

            int CDTimePass = Mathf.RoundToInt(Time.time * 1000f) - tempParallelAttr.iLastTriggerTime;

            if (CDTimePass > tempParallelAttr.iCDTime)
            {
                tempParallelAttr.iIsActive = 0;
                if (tempParallelAttr.iTriggerEventID == (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE)
                {
                    // Only an invisible-event attribute reopens the gate when its cooldown ends.
                    // Attributes fired by other events stay closed until their next trigger sets
                    // the gate again.
                    bParallelCanUse = true;
                }
                if (FGameManager.Instance.PvpFestivalMgr.curFestivalMode != null)
                {
                    if (this.IsPlayerControlledPawn())
                    {
                        // The festival mode is sent the absolute trigger time, keyed by resource
                        // id, while the lansquenet manager below is sent the elapsed milliseconds,
                        // keyed by lansquenetGID. The last argument tells whether the cooldown is
                        // still running.
                        FGameManager.Instance.PvpFestivalMgr.curFestivalMode.UpdateLanParallelAttrStateInfo(this.GetResId(), tempParallelAttr.iLastTriggerTime, false);
                    }
                }
                else
                {
                    FLansquenetManager.Instance.UpdateLanParallelAttrStateInfo(lansquenetGID, CDTimePass, false);
                }
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_LansquenetParallelAttrUseSuccess, this);
            }
            else
            {
                if (FGameManager.Instance.PvpFestivalMgr.curFestivalMode != null)
                {
                    if (this.IsPlayerControlledPawn())
                    {
                        FGameManager.Instance.PvpFestivalMgr.curFestivalMode.UpdateLanParallelAttrStateInfo(this.GetResId(), tempParallelAttr.iLastTriggerTime, true);
                    }
                }
                else
                {
                    FLansquenetManager.Instance.UpdateLanParallelAttrStateInfo(lansquenetGID, CDTimePass, true);
                }
            }
        }
    }

    /// <summary>
    /// Simulated pawns skip the cooldown tick, so their attributes stay active until something else
    /// resets them.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (!IsSimPawn())
        {
            UpdatePawnParallelAttr();
        }
    }

    public override void SetPawnWeaponHitPercent(int percent)
    {
        if (weaponManager != null)
        {
            // The hit value is AIHitPercent scaled by the given factor and rounded. For example,
            // AIHitPercent 60 with percent 2 gives 120.
            weaponManager.SetRefinablePawnWeaponParam(switchSpeedFactor, reloadSpeedFactor, Mathf.RoundToInt(AIHitPercent * percent));
        }
    }

    /// <summary>
    /// In team games, a player-controlled death stops momentum, records a refinable killer, greys
    /// the camera, and in PVP turns the camera toward the killer's head.
    /// </summary>
    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        if (IsDied())
        {
            FDebug.LogWarning(this + " Can't died more than once!");
            return;
        }

        if (FGlobalMiscData.Instance.IsTeamGame() && controller is FPlayerController)
        {
            FPlayerController pCtrl = controller as FPlayerController;
            // remove momentum
            lastMomentum = Vector3.zero;
			
            // remember killer
            if( killer is FRefinablePawn)
                pCtrl.lastKiller = killer as FRefinablePawn;
			
            pCtrl.CameraController.SetGrayCameraState(true);
            // PVP专用
            if (FGlobalMiscData.Instance.IsPVPMode() && killer != null && killer != this)
            {
                FDebug.LogWarning("killer=" + killer + ",killerPawnId=" + killer.GetID() + "killerPosition=" + killer.GetHeadPostion());
                pCtrl.CameraController.LookAtTarget(this.GetEyePosition(), killer.GetHeadPostion());
            }
        }

        //PVP减伤只在服务端做，客户端会收到每次伤害同步，然后在里面判断一次是否死亡
        //处理致命伤也只在服务端做，客户端只管收到hp0就死亡
        if (!FPVPManger.IsClientCalcuDamage())
        {
            // When the server computes damage, a local death is turned back into 1 HP and ignored.
            // Only a death the server has notified sets Health to 0 and runs the base death logic.
            if (!bServerNotifyDied)
            {
                Health = 1;     // 客户端血量保留1点，表示未死亡
                return;
            }
            else
            {
                Health = 0;
            }
        }
        base.Died(damageType, bServerNotifyDied);
    }
    
    //伤害分为两步：计算防御力减伤 =>  计算折叠盾吸收，其中计算防御力减伤只在服务器做，否则本地计算会导致客户端服务器死亡HP表现不一致
    public override int GetFinalDamage(int damage, DamageType damageType, FPawn attacker = null, float weaponSunder = 0f)
    {
        // Defend buffs reduce the damage before the base class applies its own final-damage rules.
        damage = OnBuffEffect(attacker, damage, damageType);
        return base.GetFinalDamage(damage, damageType, attacker, weaponSunder);
    }

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0f)
    {
        return base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
    }

    /// <summary>
    /// Converts an event id into a trigger message broadcast to every listening pawn. Low health
    /// passes this pawn as the payload, level and invisible pass value, and enter-level is sent
    /// asynchronously with 0. Unknown ids send nothing.
    /// </summary>
    public void NotifyTriggerParrallelAttr(int eventID, int value)
    {
        ParaAttrTriggerData tData;
        switch (eventID)
        {
            case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LOWHEALTH:
                {
                    tData = new ParaAttrTriggerData((int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LOWHEALTH, PawnID);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_TriggerPawnParallelAttr, tData, this);
                }
                break;
            case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LV:
                {
                    tData = new ParaAttrTriggerData((int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_LV, PawnID);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_TriggerPawnParallelAttr, tData, value);
                }
                break;
            case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_ENTERLEVEL:
                {
                    tData = new ParaAttrTriggerData((int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_ENTERLEVEL, PawnID);
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GameEvent_TriggerPawnParallelAttr, tData, 0);
                }
                break;
            case (int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE:
                {
                    tData = new ParaAttrTriggerData((int)PARA_ATTR_EVENT.PARA_ATTR_EVENT_INVISBILE, PawnID);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_TriggerPawnParallelAttr, tData, value);
                }
                break;
        }
    }

    /// <summary>
    /// Reduces incoming damage with defend buffs. A bullet-defend buff on the weapon owner applies
    /// to all damage types. For bullets, a weapon-type defend buff is then computed from the raw
    /// damage, and a helmet buff is applied on top of that result. Every step is floored and
    /// clamped at 0.
    /// </summary>
    protected int OnBuffEffect(FPawn instigatedBy, int damage, DamageType damageType)
    {
        int healthDamage = damage;
        // 子弹伤害通用BUFF加成
        int controlId = (int)BuffImmuneType.BuffImmuneType_Physical;
        // The weapon-type lookup below is keyed to this pawn, while this lookup goes through
        // weaponManager.OwnerPawn, so the weapon manager must exist before any damage is taken.
        FBuffBase buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_BULLET_DEFEND, weaponManager.OwnerPawn, out controlId);
        if (buff != null)
        {
            if (buff.DeltaValueType == ValueType.VALUE_TYPE_INT)
            {
                // An int buff subtracts a flat amount and any other type subtracts a fraction. For
                // example, damage 100 with an int value of 30 gives 70, and with a value of 0.3
                // also gives 70.
                healthDamage = Mathf.Max(0, Mathf.FloorToInt(damage - buff.DeltaValue));
            }
            else
            {
                healthDamage = Mathf.Max(0, Mathf.FloorToInt(damage - damage * buff.DeltaValue));
            }
        }
        // Without an attacker holding a current weapon, only the bullet-defend step applies.
        if (instigatedBy == null || instigatedBy.weaponManager == null || instigatedBy.weaponManager.currentWeapon == null)
        {
            return healthDamage;
        }
        
        if (damageType == DamageType.DAMAGETYPE_BULLET)
        {
            int weaponType = FWeaponUtil.Instance.GetWeaponType(instigatedBy.weaponManager.currentWeapon.weaponResId);
            // 攻击方武器类型BUFF
            switch (weaponType)
            {
                case (int)WeaponType.WEAPONTYPE_RIFLE:
                    buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_RIFLE_DEFEND, this, out controlId);
                    break;
                case (int)WeaponType.WEAPONTYPE_SNIPER:
                    buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_SNIPER_DEFEND, this, out controlId);
                    break;
                case (int)WeaponType.WEAPONTYPE_HEAVY:
                    buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_HEAVY_DEFEND, this, out controlId);
                    break;
                case (int)WeaponType.WEAPONTYPE_SHOTGUN:
                    buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_SHOTGUN_DEFEND, this, out controlId);
                    break;
                default:
                    break;
            }
            
            // Note that the ratio and flat branches here are the reverse of the bullet-defend
            // check above. A ratio buff of 0.2 turns 100 damage into 80, whatever the
            // bullet-defend step produced.
            if (buff != null)
            {
                // [CAUTION] 这里毫无逻辑可言，,全是TABLE 数值配置BUG, 如果没有严格控制，BUFF叠加的效果会严重失控
                // 这里就当前版本，不考虑不同等级的buff, BUFF_SUB_TYPE就当做全局唯一看待，以后的话如果有问题，还要进行优化
                if (buff.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                {
                    healthDamage = Mathf.Max(0, Mathf.FloorToInt(damage - damage * buff.DeltaValue));
                }
                else
                {
                    healthDamage = Mathf.Max(0, Mathf.FloorToInt(damage - buff.DeltaValue));
                }
            }
            // 被攻击者头盔BUFF，武器类型BUFF和头盔BUFF可叠加
            buff = FBuffMgr.Instance.GetBuffBySubType((int)BUFF_SUB_TYPE.BUFF_SUB_TYPE_HELMET_DEFEND, this, out controlId);
            // The helmet stacks on the weapon-type result. For example, 80 with a flat 10 gives
            // 70, and 80 with a ratio of 0.25 gives 60.
            if (buff != null)
            {
                if (buff.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                {
                    healthDamage = Mathf.Max(0, Mathf.FloorToInt(healthDamage - healthDamage * buff.DeltaValue));
                }
                else
                {
                    healthDamage = Mathf.Max(0, Mathf.FloorToInt(healthDamage - buff.DeltaValue));
                }
            }
        }
        
        return healthDamage;
    }

    // 和个人系统相关联的属性
    protected virtual void InitRefinablePawnAttribute(FCharactorAttrCalculator attrCalculator)
    {
        // 继承自副本中关于Pawn属性初始化
        this.maxHealth = (int)attrCalculator.maxHealth;               // 角色总血量的初始化
        Health = maxHealth;

        this.armorValue = (int)attrCalculator.finalArmor;               // 角色护甲的初始化
        this.skillPower = attrCalculator.skillPower;                // 技能威力的初始化

        this.switchSpeedFactor = attrCalculator.switchSpeedFactor;          // 换枪速度提升比率
        // Stores the complement of the calculator's reload value. For example, 0.2 is stored as
        // 0.8.
        this.reloadSpeedFactor = 1.0f - attrCalculator.reloadSpeedFactor;   
        // The crit rate is kept as a percentage. For example, 0.15 is stored as 15; GetPawnCrit
        // divides it back.
        this.criticalPercent = attrCalculator.CriticalRate * 100f;          // 暴击率的初始化 = 暴击 / 总暴击 

        this.skillCDFactor = attrCalculator.skillCDFactor;            // 技能CD削减
        this.moveSpeedFactor = attrCalculator.moveSpeedFactor;          // 战术->移动速度提升

        this.AIHitPercent = attrCalculator.AIHitRate * 100;             //  命中率相关操作，和角色无关
        this.SheildValue = 0;
        this.MaxSheildValue = 2000; //初始化最大盾，和ShieldController里面的2000吻合

        maxHealthBaseValue = maxHealth;
        this.MaxSheildBaseValue = MaxSheildValue;
        this.armorBaseValue = armorValue;
        this.AIHitPercentBaseValue = AIHitPercent;
    }
    /// <summary>
    /// Loads stats straight from a pawn table row, with none of the conversions the calculator
    /// overload applies. MaxSheildBaseValue copies whatever MaxSheildValue already holds, because
    /// this overload never sets it.
    /// </summary>
    protected void InitRefinablePawnAttribute( ResData.ResPawnData resPawnData)
    {
        this.level = resPawnData.iLevel;
        this.maxHealth = (int)resPawnData.fMaxHealth;
        Health = maxHealth;

        this.switchSpeedFactor = resPawnData.fSwitchSpeedFactor;
        this.reloadSpeedFactor = resPawnData.fReloadSpeedFactor;
        this.criticalPercent = resPawnData.fCriticalPercent;

		this.skillCDFactor = resPawnData.fSkillCDPercent;
        this.moveSpeedFactor = resPawnData.fMoveSpeedPercent;
		
        this.armorValue = resPawnData.fArmor;
        this.skillPower = (int)resPawnData.fSkillPower;

        this.AIHitPercent = resPawnData.fAIHitPercent;

        this.AIAvoidSpeedPercent = resPawnData.fAIAvoidSpeedPercent;
        this.AIAttackFrequencyPercent = resPawnData.fAIAttackFrequencyPercent;

        maxHealthBaseValue = maxHealth;
        this.MaxSheildBaseValue = MaxSheildValue;
        this.armorBaseValue = armorValue;
        this.AIHitPercentBaseValue = AIHitPercent;
    }

    /// <summary>
    /// Agility raises both AI percentages from a base of 100 by a tenth of a point per agility
    /// point. For example, agility 50 gives 105.
    /// </summary>
    public override void SetPawnAgility(int value)
    {
        agility = value;
        AIAvoidSpeedPercent = 100 + agility * 0.1f;
        AIAttackFrequencyPercent = 100 + agility * 0.1f;
    }
    public override int GetPawnAgility()
    {
        return agility;
    }

    /// <summary>
    /// Scales a fraction to the stored percentage. For example, 0.25 is stored as 25 and
    /// GetPawnCrit returns 0.25.
    /// </summary>
    public override void SetPawnCrit(float value)
    {
        criticalPercent = value * 100.0f;
    }
    public override float GetPawnCrit()
    {
        return criticalPercent/100.0f;
    }

    /// <summary>
    /// The base class handles every event first and its result is returned unchanged. Only trigger
    /// events whose first parameter is a ParaAttrTriggerData go on to OnTriggerPawnParallelEffect,
    /// with the second parameter as the payload.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        bool bRet = true;
        bRet = base.OnFireEvent(key, param1, param2);
        ParaAttrTriggerData param;
        if (param1 is ParaAttrTriggerData)
        {
            param = (ParaAttrTriggerData)param1;
        }
        else
        {
            return bRet;
        }

        switch(key)
        {
            case FEventDefine.GameEvent_TriggerPawnParallelAttr:
                {
                    OnTriggerPawnParallelEffect(param, param2);
                }
                break;
            default:
                break;
        }
        return bRet;
    }

    /// <summary>
    /// Builds the pawn from the server's enter data in a fixed order: stats, then weapons, then
    /// parallel attributes, then skills. Skills and attribute trigger skills read skillPower, so
    /// the stats must come first.
    /// </summary>
    protected virtual void InitPropertiesByServerNotifyData()
    {
        if (serverNotifyData == null)
        {
            FFileLogger.LogError("serverNotifyData is null!");
            return;
        }

        FServerNotifyPawnData pawnEnterData = serverNotifyData;

        //1、血量、技能威力、各种
        //2、武器
        //3、佣兵信息
        //4、解锁系统中的物品

        //1、英雄相关 attribute：
        InitRefinablePawnAttribute(pawnEnterData.GetAttrCalculater());

        //2-0、武器 正式  天赋会影响武器属性
        if (!pawnEnterData.isPartner)
        {
            bool bCreateSucced = false;
            if (pawnEnterData.mainWeaponDetail.iId > 0 || pawnEnterData.mainWeaponDetail.iResId > 0)
            {
                bCreateSucced = weaponManager.CreateWeaponByDetail(pawnEnterData.mainWeaponDetail);
            }
            // The sub weapon is skipped only for fixed-PVP AI whose main weapon was created.
            // Otherwise bCreateSucced ends up reflecting only the last creation attempted.
            if (pawnEnterData.subWeaponDetail.iId > 0 || pawnEnterData.subWeaponDetail.iResId > 0)
            {
                if (bCreateSucced && FGlobalMiscData.Instance.IsFixPVP() && pawnEnterData.isAI)
                {
                    //SNO喵霹雳弹固定上场，第二枪械为掩体枪械，暂时不创建
                }
                else
                {
                    bCreateSucced = weaponManager.CreateWeaponByDetail(pawnEnterData.subWeaponDetail);
                }
            }

            // If neither weapon detail has an id, or the last creation failed, the method stops
            // here. A non-partner pawn then gets no parallel attributes and no skills.
            if (!bCreateSucced)
            {
                FFileLogger.LogError("#######CreateWeapon Failed#######");
                return;
            }

            // 因为ai动作都差不多了，所以默认值是35
            if (weaponManager.currentWeapon != null)
            {
                weaponManager.currentWeapon.SetBotHitPercent(35);
            }

            controller.CheckWeaponHand(null);
        }
        //3、佣兵信息   加天赋
        if (pawnEnterData.lansquenetData != null)
        {
            int newResid = pawnEnterData.GetResId();    // 原佣兵resid
            // In PVP the lansquenet id is mapped through its base record to the parallel-table
            // key. If there is no record, the original id is used.
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                ResData.ResLansquenetBase basedata = FTableMgr.Instance.lansquenetBaseTable.FindRecord(pawnEnterData.GetResId());
                if (basedata != null)
                {
                    newResid = FPVPUtil.GetLansParallelKey(basedata);   //  战术技能resid
                }
                else
                {
                    FFileLogger.LogError("lansId=" + pawnEnterData.GetResId() + "not exited!");
                }
            }
            InitPawnParrallelProp(newResid, pawnEnterData.GetQuality());
            
			//关于AI精灵所用技能:因为精灵需要无敌，设状态后出招打的话不会有伤害，所以直接调用他的战术技能接口就行了
			if( pawnEnterData.isPartner && (this.controller is FAIController_SnowFox)) 
			{
				//get skillId
				int skillId = 0;
				// The last attribute with a trigger skill wins, and if none has one the AI gets 0.
				for( int i = 0; i < this.parallelAttrs.Count; i ++ )
				{
					ResData.ResParallelAttr parallelAttr = this.parallelAttrs[i];
					if ( parallelAttr != null && parallelAttr.iTriggerSkillID > 0 )
					{
						skillId = parallelAttr.iTriggerSkillID;
					}
				}
				FAIController_SnowFox aiSnowFox = this.controller as FAIController_SnowFox;
				if( aiSnowFox != null )
				{
					aiSnowFox.inSkillId = skillId;
				}
			}
        }

        //4、解锁物品   GunSlot_1为主枪  GunSlot_2为副枪
        if (pawnEnterData.playerGID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (!pawnEnterData.isPartner)
            {
                InitPlayerSkill();
            }
        }
        else if (FPVPManger.DISABLE_LANS_PK_DELAY_CREATE_SKILL)
        {
            //使用部分技能， 佣兵1技能weaponslot=2，英雄技能weaponslot＝1， 影响手雷键， 佣兵会两个手雷键
            if (!pawnEnterData.isPartner)
            {
                InitPlayerSkill();
            }
        }
    }

    /// <summary>
    /// Resets a respawned pawn: jump state, spawn state, timed invincibility, mode buffs and the
    /// team marker. In PVP, a non-human enemy's health bar is shown. Armor props are re-applied in
    /// reborn mode so no item grant repeats, and the reborn event fires last.
    /// </summary>
    public void PlayerReborn(float invisbileDuration)
    {
        this.isJumping = false;
        if (this.controller)
        {
            this.jumpStartHeight = this.controller.transform.position.y;
        }

        this.OnSpawned();
        this.SetInvincible(true, invisbileDuration, EInvincibleReason.INVINCIBLE_REASON_GAME);

        AddDoubleClipBuff();

        // Only a teammate of the local player's pawn updates its team mark.
        if (this.myTeamMark != null && FPlayerController.Instance != null
            && this.teamNum == FPlayerController.Instance.MyPawn.teamNum && this.controller)
        {
            myTeamMark.OnFPawnReborn(this.controller.transform.position);
        }
        
        this.Killer = null;

        if ( !IsHummanControlled() && FGlobalMiscData.Instance.IsPVPMode() && null != HealthBar )
        {
            if (!( this.controller is FPlayerController))
            {
                HealthBar.SetEnemyBloodVisible(true);
            }
        }
        // 装备物品会自动添加
        //装备系统属性 给pawn添加属性
        this.EuipAmorSysProp(true);
				
        // 复活触发pawn连击状态
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_PawnReborn, this.controller, null);
    }

    // 双枪Buff
    protected void AddDoubleClipBuff()
    {
        // Picks one weapon buff id by mode: team PVE for the player-controlled pawn, or a festival
        // sub-level of the give-gold-by-score type. In every other case no buff is added.
        if (weaponManager == null)
        {
            return;
        }

        int resId = 0;
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.TeamPVE && this.controller is FPlayerController)
        {
            resId = 8003;
        }
        else if (FFestivalManager.IsFestivaling)
        {
            var curLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (curLevel != null && curLevel.levelType == ELevelType.GiveGoldByScore)
            {
                resId = 8011;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        AddWeaponBuff(resId);
    }

    /// <summary>
    /// The health bar is refreshed so the displayed level and name follow the new ladder level.
    /// </summary>
    public void SetPVPLadderLevel(int newLadderLevel)
    {
        pvpLadderLevel = newLadderLevel;
        var hp = GetComponent<FHealthBar>();

        if (hp != null)
        {
            hp.RefreshLevel();
            hp.RefreshName();
        }
    }

    protected override bool IsNeedRecycleWeapon()
    {
        return false;
    }

    protected virtual ResData.ResSkillBase GetPawnAvatarSkill()
    {
        return null;
    }

    protected bool IsSnowFox()
    {
        if (controller is FAIController_SnowFox)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Collects the skill list from one of three sources. In standalone PVE on a special-item
    /// level, it uses that level's items only. In standalone or team PVE otherwise, it uses stored
    /// pass items plus any SKILL_ITEM entry that is not already stored. In other modes it uses a
    /// fixed table-id list, one id longer in free-move. Snow-fox AI skips all of this and reports
    /// success.
    /// </summary>
    public bool InitPlayerSkill()
    {
        if (IsSnowFox())
        {
            return true;
        }

        List<tdrStruct.ResSkillBase> slist = new List<tdrStruct.ResSkillBase>();

        // common skills
        ResData.ResSpecialLevelDesc specialLevelData = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (FGlobalMiscData.Instance.IsStandalonePVEMode() && specialLevelData != null && specialLevelData.iIsOnlyUseSpecialItem == 1)
        {
            for (int i = 0; i < specialLevelData.iItemTypeCount; i++)
            {
                if (specialLevelData.astItems[i].iItemID != 0)
                {
                    ResData.ResSkillBase tData = FRoleManager.GetSkillByItemResId(specialLevelData.astItems[i].iItemID);
                    if (tData != null)
                    {
                        slist.Add(tData);
                    }
                }
            }
        }
        else if (FGlobalMiscData.Instance.IsStandalonePVEMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            List<int> skillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
            for (int i = 0; i < skillItems.Count; i++)
            {
                if (skillItems[i] != 0)
                {
                    ResData.ResSkillBase tData = FRoleManager.GetSkillByItemResId(skillItems[i]);
                    if (tData != null)
                    {
                        slist.Add(tData);
                    }
                }
            }

            for (int i = 0; i < FGlobalMiscData.Instance.SKILL_ITEM.Length; i++)
            {
                if (skillItems.IndexOf(FGlobalMiscData.Instance.SKILL_ITEM[i]) == -1)
                {
                    ResData.ResSkillBase tData = FRoleManager.GetSkillByItemResId(FGlobalMiscData.Instance.SKILL_ITEM[i]);
                    if (tData != null)
                    {
                        slist.Add(tData);
                    }
                }
            }
        }
        else
        {
            int[] skillList = null;
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                skillList = new int[] { 1003, 1002, 1001, 1006 };
            }
            else
            {
                skillList = new int[] { 1003, 1002, 1001 };
            }
            for (int i = 0; i < skillList.Length; i++)
            {
                ResData.ResSkillBase tData = FTableMgr.Instance.skillBaseTable.FindRecord(skillList[i]);
                if (tData != null)
                {
                    slist.Add(tData);
                }
            }
        }
        // The skill list and the avatar skill are both scaled by skillPower, so the stats must
        // already be loaded. The avatar skill is null unless a subclass overrides
        // GetPawnAvatarSkill.
        weaponManager.InitPlayerSkill(slist, skillPower, skillCDFactor);
        ResData.ResSkillBase avatarSkill = GetPawnAvatarSkill();
        weaponManager.InitAvartarSkill(avatarSkill, skillPower);

        // 通知goodsManager 重置一下CD
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameEvent_UpdateItemLeft, null, null);

        return true;
    }

    /// <summary>
    /// Server-provided data takes precedence, and the local skillPower is used only when no server
    /// data exists.
    /// </summary>
    public override int GetSkillPower()
    {
        if (serverNotifyData != null)
        {
            return serverNotifyData.GetSkillPower();
        }

        return skillPower;
    }

	/// <summary>
	/// A plain pairing of a level with a value.
	/// </summary>
	public struct EquimentNode
	{
		public int level;
		public float value;
		
		public EquimentNode(int eLevel, float eValue)
		{
			level = eLevel;
			value = eValue;
		}
	}

    #endregion
}
