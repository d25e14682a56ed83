/*
 * Keeps one AccessState per SystemType feature gate and answers UI queries about whether a feature
 * is open, hidden or disabled. Awake fills the table with every SystemType below TYPE_MAX set to
 * FSAS_DISABLE. RefreshAccessByTutorial then rewrites every entry from the tutorial phase, the
 * highest passed level, level score records and challenge progress, all read from other global
 * objects. CheckAccessState and CheckAccessSkillByResType only read the table, and SetAccessState
 * overwrites single entries until the next refresh replaces them. The component is reached through
 * FGameRoot rather than through a static field of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FSysAccessController : MonoBehaviour
{
    /// <summary>
    /// Each value is a key of m_dirAccessStates. Only values below TYPE_MAX get an entry at
    /// startup, so a member added after TYPE_MAX would read as FSAS_NONE and be refused by
    /// SetAccessState until a refresh writes it directly.
    /// </summary>
    public enum SystemType
    {
        TYPE_WeaponUpgrade = 0,        //武器升级
        TYPE_WeaponUpQulity = 1,                                              //武器提升品质
        TYPE_WeaponCompUpgrade = 2,                                           //部件升级
        TYPE_WeaponMainSelect = 3,                                            //更换主部件
        TYPE_WeaponSubSelect = 4,                                             //更换辅部件

        TYPE_PlayerPropertyUpgrade = 5,        //角色属性强化
        TYPE_PlayerEquipUpgrade = 6,           //角色装备强化

        TYPE_LansqUpgrade = 7,      //使魔升级
        TYPE_LansqUpQulity = 8,     // 使魔提升品质
        TYPE_LansqPropertyUpgrade = 9,         //使魔属性强化
        TYPE_LansqEquipUpgrade = 10,           //使魔装备强化
        TYPE_SKILL_PlayerSL = 11,              //角色技能-疾风斩 
        TYPE_SKILL_PlayerJH = 12,              //角色技能-惊狐步
        TYPE_SKILL_PlayerYLB = 13,             //角色技能-逆鳞幻
        TYPE_SKILL_PlayerHJT = 14,             //角色技能-缓急条
        TYPE_SKILL_VehicleJXKR = 15,           //载具技能-机械空弩
        TYPE_SKILL_VehicleZJXB = 16,           //载具技能-追击箭矢
        TYPE_SKILL_VehicleKZZY = 17,           //载具技能-坤之震炎


        TYPE_SKILL_ReLiveCoin = 18,                  //选章信仰

        TYPE_SKILL_SkipChlg = 19,                             //剧情关卡跳过次数入口

        TYPE_SKILL_SkipChlgTimes = 20,     //跳过剧情关卡的次数消耗体力的UI控制,同属性激活判断，换个名字主要是以后方便改动

        TYPE_TaskSystem = 21,        //任务系统

        TYPE_LotterySystem = 22,        //抽奖系统

        TYPE_ShopSystem = 23,        //商店系统

        TYPE_StorageSystem = 24,        //库存系统

        TYPE_PropsSell = 25,            //物品卖出

        TYPE_WeaponDecompose = 26,        //武器分解

        TYPE_GameMode_Challenge = 27,  //游戏模式:剧情

        TYPE_GameMode_PVP = 28,        //游戏模式: PVP

        TYPE_GameMode_Freemove = 29,   //自由移动

        TYPE_GameMode_Freemove_Match = 30,   //自由移动匹配入口

        TYPE_Storage_Lock = 31,        //库存界面

        TYPE_Chat_Lock = 32,        //聊天系统 ---> 针对因为多少未通过关 而是否能聊天做判断

        TYPE_PVE_UILock = 33,
        /// <summary>
        /// Members from here on take implicit values that continue from 33, so this one is 34,
        /// TYPE_Expedition is 37 and TYPE_MAX is 38.
        /// </summary>
        TYPE_PVE_Inner_UILock,
        TYPE_Chlg_Fight,
        TYPE_SKILL_PlayerUVA,        //角色技能-用武之宇
        TYPE_Expedition,            //远征
        TYPE_MAX,
    }

    public enum TipsID
    {
        TIPS_WeaponUpgrade = 400011,        //武器升级
        TIPS_WeaponUpQulity = 400012,                                              //武器提升品质
        TIPS_WeaponCompUpgrade = 400013,                                           //部件升级
        TIPS_WeaponMainSelect = 400014,                                            //更换主部件
        TIPS_WeaponSubSelect = 400015,                                             //更换辅部件

        TIPS_PlayerPropertyUpgrade = 400016,        //角色属性强化
        TIPS_PlayerEquipUpgrade = 400017,           //角色装备强化

        TIPS_LansqUpgrade = 400018,         //使魔升级
        TIPS_LansqUpQulity = 400019,        //使魔提升品质
        TIPS_LansqPropertyUpgrade = 400020,           //使魔属性强化
        TIPS_LansqEquipUpgrade = 400021,              //使魔装备强化
        /// <summary>
        /// Seven skill tips share the value 0, so they are equal as values, and converting 0 back
        /// into a name may give any of them.
        /// </summary>
        TIPS_SKILL_PlayerSL = 0,              //角色技能-疾风斩 
		TIPS_SKILL_PlayerJH = 0,              //角色技能-惊狐步
        TIPS_SKILL_PlayerYLB = 0,              //角色技能-逆鳞幻
		TIPS_SKILL_PlayerHJT = 0,              //角色技能-缓急条
        TIPS_SKILL_VehicleJXKR = 0,           //载具技能-机械空弩
		TIPS_SKILL_VehicleZJXB = 0,           //载具技能-追击箭矢
		TIPS_SKILL_VehicleKZZY = 0,           //载具技能-坤之震炎
        TIPS_TaskSystem = 400022,        //任务系统
        TIPS_LotterySystem = 400023,     //抽奖系统
        TIPS_ShopSystem = 400024,        //商店系统
        TIPS_PropsSell = 400025,         //物品出售  
        TIPS_StorageSystem = 400026,        //库存系统
        TIPS_GameMode_Challenge = 400027,   //游戏模式:剧情
        TIPS_GameMode_PVP = 400028,             //游戏模式: PVP
        TIPS_GameMode_Freemove = 400044,        //自由移动模式
        TIPS_GameMode_Freemove_Match = 400046,        //自由移动匹配入口
        TIPS_Chat_Lock = 400048,        //聊天系统 ---> 针对因为多少未通过关 而是否能聊天做判断
        TIPS_PVE_UILock = 401003,//PVE UI 锁定提示
        TIPS_Chlg_Fight = 401014,//单挑
        TIPS_Expedition = 700642,//远征
        TIPS_Material_Not_Enougg = 50016,      // 素材不足
        TIPS_Is_Max_Level = -50004,            // 已经达到了最大等级
    }

    /// <summary>
    /// 系统访问状态
    /// </summary>
    public enum AccessState
    {
        /// <summary>
        /// FSAS_NONE means no restriction. CheckAccessState and CheckAccessSkillByResType also
        /// return it for keys or subtypes they do not know, so an unknown feature counts as open
        /// rather than locked.
        /// </summary>
        FSAS_NONE = 0,            //启用
        FSAS_HIDE = 1,            //隐藏
        FSAS_DISABLE = 2,         //禁用
    }

    /// <summary>
    /// 保存系统访问状态Dic容器
    /// </summary>
    Dictionary<SystemType, AccessState> m_dirAccessStates;

    /// <summary>
    /// 单件对象
    /// </summary>
    static public FSysAccessController Instance
    {
        get
        {
            // Every read goes through FGameRoot.Instance, so this returns whatever component
            // FGameRoot holds in sysAccessController; the class keeps no static reference of its
            // own.
            return FGameRoot.Instance.sysAccessController;
        }
    }

    void Awake()
    {
        // The table is built in Awake, so other components can query it from their Start. A
        // CheckAccessState or SetAccessState call made before this runs would throw, because
        // m_dirAccessStates is still null.
        InitAccessState();
    }

    void Start ()
    {
		
	}
	

    public void InstanceInit()
    {

    }
    

    //初始化系统访问状态
    void InitAccessState()
    {
        // A fresh dictionary is made on each call, so running this again resets every gate to
        // disabled and drops any earlier SetAccessState changes.
        m_dirAccessStates = new Dictionary<SystemType, AccessState>();


        //认定默认所有系统0级之前为State.FSAS_DISABLE；
        for (int i = 0; i < (UInt32)SystemType.TYPE_MAX; ++i)
        {
            // Keys 0 through TYPE_MAX - 1 (38 entries) are added once each, and the counter loops
            // in RefreshAccessByTutorial rely on Count matching this range when they cast i back
            // to SystemType.
            m_dirAccessStates.Add((SystemType)i, AccessState.FSAS_DISABLE);
        }
    }

    //检测访问状态
    public AccessState CheckAccessState(SystemType type)
    {
        // Keys that are not in the table, such as TYPE_MAX or an integer cast outside the range,
        // fall through to FSAS_NONE instead of disabled.
        if (m_dirAccessStates.ContainsKey(type))
        {
            return m_dirAccessStates[type];
        }

        return AccessState.FSAS_NONE;
    }

    public AccessState CheckAccessSkillByResType(int nSubType)
    {
        // Maps an equipment subsort id to the gate of its skill and returns that gate's state. For
        // example, SUBSORT_ALL_XYSL reads TYPE_SKILL_ReLiveCoin and SUBSORT_ALL_UVASKILLEEQ reads
        // TYPE_SKILL_PlayerUVA.
        switch (nSubType)
        {
            case (int)GameData.EquipSubsort.SUBSORT_ALL_FHJEQ: //styleJ 破斩
                return CheckAccessState(SystemType.TYPE_SKILL_PlayerHJT);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_LXEEQ: //styleE 悬锋
                return CheckAccessState(SystemType.TYPE_SKILL_PlayerJH);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_QTEEQ: //styleD 寂灭
                return CheckAccessState(SystemType.TYPE_SKILL_PlayerSL);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_JHEEQ: //styleA 幻影
                return CheckAccessState(SystemType.TYPE_SKILL_PlayerYLB);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_YKZHQ: //styleFC
                return CheckAccessState(SystemType.TYPE_SKILL_VehicleKZZY);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_ZJXB: //styleFB
                return CheckAccessState(SystemType.TYPE_SKILL_VehicleJXKR);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_JXKR: //styleFA
                return CheckAccessState(SystemType.TYPE_SKILL_VehicleJXKR);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_XYSL: //信仰
                return CheckAccessState(SystemType.TYPE_SKILL_ReLiveCoin);

            case (int)GameData.EquipSubsort.SUBSORT_ALL_UVASKILLEEQ: //styleUVA
                return CheckAccessState(SystemType.TYPE_SKILL_PlayerUVA);

            // Subsorts with no skill gate are never blocked.
            default:
                return AccessState.FSAS_NONE;
        }
    }


    //设置指定类型访问状态
    public bool SetAccessState(SystemType type, AccessState state)
    {
        // Only existing keys are updated. An unknown type is not added, and the false return tells
        // the caller that nothing changed. Any value set here lasts only until the next
        // RefreshAccessByTutorial rewrites the table.
        if (m_dirAccessStates.ContainsKey(type))
        {
            m_dirAccessStates[type] = state;

            return true;
        }

        return false;
    }

    /// <summary>
    /// 引导开启功能
    /// </summary>
    public void RefreshAccessByTutorial()
    {
        // There are two paths. When the tutorial phase is at least TUTORIAL_PHASE_FINISHED and
        // MaxPassedLevelID is at least 1001008, every gate starts open and a few are derived
        // again. Otherwise every gate starts disabled and gates open one by one. Both paths then
        // apply the same level, flag, challenge and score-record checks, so a rule changed in one
        // path must also be changed in the other.
        if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_FINISHED &&
            FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 1001008)
        {

            // Opens every gate first. The checks below must come after this loop, because in this
            // path they are the only steps that close gates again. Count is 38 here, so i covers
            // every SystemType key.
            for (int i = 0; i < m_dirAccessStates.Count; ++i)
            {
                m_dirAccessStates[(SystemType)i] = AccessState.FSAS_NONE;
            }
            // For example, MaxPassedLevelID 2001002 keeps PVP and free move disabled, while
            // 2001003 leaves them open. TYPE_Chat_Lock has no check in this path, so it stays open
            // from the loop.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < 2001003)
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_PVP] = AccessState.FSAS_DISABLE;
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove] = AccessState.FSAS_DISABLE;
            }
            // The match entry opens only when the free-move tutorial flag is set and the phase is
            // at least TUTORIAL_PHASE_63. If either fails, DISABLE is written over the open value
            // from the loop.
            if (FGlobalMiscData.Instance.IsFreeMoveTutorialPassed && FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_63)
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove_Match] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove_Match] = AccessState.FSAS_DISABLE;
            }
            // Unlike PVP, this gate is written both ways, so it never keeps the value left by the
            // loop.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 3001005)
            {
                m_dirAccessStates[SystemType.TYPE_PVE_UILock] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_PVE_UILock] = AccessState.FSAS_DISABLE;
            }
            // One flag controls both the ReLiveCoin skill gate and the inner PVE UI gate.
            if (FGlobalMiscData.Instance.IsTutorialPVEUnLock)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_ReLiveCoin] = AccessState.FSAS_NONE;
                m_dirAccessStates[SystemType.TYPE_PVE_Inner_UILock] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_ReLiveCoin] = AccessState.FSAS_DISABLE;
                m_dirAccessStates[SystemType.TYPE_PVE_Inner_UILock] = AccessState.FSAS_DISABLE;
            }
            // When StorageModule has no instance this block is skipped, and TYPE_SKILL_SkipChlg
            // keeps the value given earlier in this method.
            if(StorageModule.Instance != null)
            {
                // If the FUNC_JUMP_CHLG_NORMAL function is locked or forbidden, progress comes
                // from the static FChallengeManager.historicMaxLevelIdx. Otherwise it comes from
                // FChallengeNewManager.Instance.HistoricMaxLevelIdx.
                if(FGlobalMiscData.Instance.CheckFuncLock((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL) || FGlobalMiscData.Instance.CheckFuncForbid((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL))
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvNum();
                    // The threshold is (jump level number - 1) * 3. For example, if
                    // GetChlgJumpLvNum returns 4, the gate needs a historic index of at least 9; a
                    // return of 1 gives a threshold of 0.
                    if (FChallengeManager.historicMaxLevelIdx >= (nChlgJumpLvNum - 1) * 3)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_DISABLE;
                    }
                }
                else
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvNum();
                    if (FChallengeNewManager.Instance.HistoricMaxLevelIdx >= (nChlgJumpLvNum - 1) * 3)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_DISABLE;
                    }
                }
                
            }
            // This uses the same source switch as the block above, but the times gate compares the
            // index directly with a minimum. The new-manager path reads its minimum from
            // GetNewChlgJumpLvTImeNeedMinNum instead of GetChlgJumpLvTImeNeedMinNum. For example,
            // a minimum of 5 opens the gate once the index reaches 5.
            if (StorageModule.Instance != null)
            {
                if (FGlobalMiscData.Instance.CheckFuncLock((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL) || FGlobalMiscData.Instance.CheckFuncForbid((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL))
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvTImeNeedMinNum();
                    if (FChallengeManager.historicMaxLevelIdx >= nChlgJumpLvNum)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_DISABLE;
                    }
                }
                else
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetNewChlgJumpLvTImeNeedMinNum();
                    if (FChallengeNewManager.Instance.HistoricMaxLevelIdx >= nChlgJumpLvNum)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_DISABLE;
                    }
                }
            }
            // These three gates depend on whether levelMgr has a score record for a fixed id, not
            // on MaxPassedLevelID. Each one is written both ways.
            if (FGameRoot.Instance.levelMgr.HasScoreRecord(1002008) == true)
            {
                m_dirAccessStates[SystemType.TYPE_Chlg_Fight] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_Chlg_Fight] = AccessState.FSAS_DISABLE;
            }

            if (FGameRoot.Instance.levelMgr.HasScoreRecord(1002006) == true)
			{
				m_dirAccessStates[SystemType.TYPE_SKILL_PlayerUVA] = AccessState.FSAS_NONE;
			}
			else 
			{
				m_dirAccessStates[SystemType.TYPE_SKILL_PlayerUVA] = AccessState.FSAS_DISABLE;
			}

            if(FGameRoot.Instance.levelMgr.HasScoreRecord(2002002) == true)
            {
                m_dirAccessStates[SystemType.TYPE_Expedition] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_Expedition] = AccessState.FSAS_DISABLE;
            }
        }
        else
        {
            // Closes every gate, including any set through SetAccessState, before the
            // tutorial-phase checks below open them again.
            for (int i = 0; i < m_dirAccessStates.Count; ++i)
            {
                m_dirAccessStates[(SystemType)i] = AccessState.FSAS_DISABLE;
            }

            // These three gates are open in this path whatever the progress.
            m_dirAccessStates[SystemType.TYPE_PlayerPropertyUpgrade] = AccessState.FSAS_NONE;
            m_dirAccessStates[SystemType.TYPE_LansqPropertyUpgrade] = AccessState.FSAS_NONE;
            m_dirAccessStates[SystemType.TYPE_StorageSystem] = AccessState.FSAS_NONE; //库存系统

            // Each check from here through the SKILL5 test only opens gates, so a failed condition
            // leaves its gate disabled from the loop above.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 1001001)
            {
                m_dirAccessStates[SystemType.TYPE_TaskSystem] = AccessState.FSAS_NONE; //任务系统
            }

            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_FINISH_ARMS_PROPERTY_STEP)
            {
                m_dirAccessStates[SystemType.TYPE_WeaponUpgrade] = AccessState.FSAS_NONE; // 武器强化
                m_dirAccessStates[SystemType.TYPE_WeaponUpQulity] = AccessState.FSAS_NONE;
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_STORAGE_LOCK)
            {
                m_dirAccessStates[SystemType.TYPE_Storage_Lock] = AccessState.FSAS_NONE;
            }
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 1001003)
            {
                m_dirAccessStates[SystemType.TYPE_PlayerEquipUpgrade] = AccessState.FSAS_NONE; // 角色装备升级
                m_dirAccessStates[SystemType.TYPE_LansqEquipUpgrade] = AccessState.FSAS_NONE; // 使魔装备升级
                m_dirAccessStates[SystemType.TYPE_WeaponCompUpgrade] = AccessState.FSAS_NONE; // 武器组件升级
                m_dirAccessStates[SystemType.TYPE_LansqUpgrade] = AccessState.FSAS_NONE;      // 使魔升级
                m_dirAccessStates[SystemType.TYPE_LansqUpQulity] = AccessState.FSAS_NONE;
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SKILL2)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerSL] = AccessState.FSAS_NONE; // 角色技能-疾风斩
            }

            if (FGlobalMiscData.tutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SHOP_OPEN)
            {
                m_dirAccessStates[SystemType.TYPE_ShopSystem] = AccessState.FSAS_NONE;    //商店系统
                m_dirAccessStates[SystemType.TYPE_PropsSell] = AccessState.FSAS_NONE;//物品出售
                m_dirAccessStates[SystemType.TYPE_WeaponDecompose] = AccessState.FSAS_NONE; //武器分解
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SWITCH_PARTS)
            {
                m_dirAccessStates[SystemType.TYPE_WeaponMainSelect] = AccessState.FSAS_NONE;    // 更换武器主部件
                m_dirAccessStates[SystemType.TYPE_WeaponSubSelect] = AccessState.FSAS_NONE;     // 更换武器辅部件
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SKILL3)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerJH] = AccessState.FSAS_NONE; // 角色技能-惊狐步
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SKILL4)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerYLB] = AccessState.FSAS_NONE; // 角色技能-逆鳞幻
            }
            if (FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_SKILL5)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerHJT] = AccessState.FSAS_NONE; // 角色技能-缓急条
            }
            // Once MaxPassedLevelID reaches 1001008, this loop opens every gate even though the
            // phase test at the top failed, which overrides all the phase checks above. The checks
            // that follow then close specific gates again.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 1001008)
            {
                for (int i = 0; i < m_dirAccessStates.Count; ++i)
                {
                    m_dirAccessStates[(SystemType)i] = AccessState.FSAS_NONE;
                }
            }
            // Chat is only checked in this path. For example, MaxPassedLevelID 2001000 disables it
            // even after the open-all loop, while 2001001 leaves it as set before.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < 2001001)
            {
                m_dirAccessStates[SystemType.TYPE_Chat_Lock] = AccessState.FSAS_DISABLE;
            }
            // From here on the steps repeat the overrides of the first path in the same order, so
            // both copies must stay in step.
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < 2001003)
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_PVP] = AccessState.FSAS_DISABLE;
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove] = AccessState.FSAS_DISABLE;
            }

            if (FGlobalMiscData.Instance.IsFreeMoveTutorialPassed && FGlobalMiscData.TutorialPhase >= LoopGuideQuene.TutorialPhaseID.TUTORIAL_PHASE_63)
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove_Match] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_GameMode_Freemove_Match] = AccessState.FSAS_DISABLE;
            }
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID >= 3001005)
            {
                m_dirAccessStates[SystemType.TYPE_PVE_UILock] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_PVE_UILock] = AccessState.FSAS_DISABLE;
            }
            if (FGlobalMiscData.Instance.IsTutorialPVEUnLock)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_ReLiveCoin] = AccessState.FSAS_NONE;
                m_dirAccessStates[SystemType.TYPE_PVE_Inner_UILock] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_ReLiveCoin] = AccessState.FSAS_DISABLE;
                m_dirAccessStates[SystemType.TYPE_PVE_Inner_UILock] = AccessState.FSAS_DISABLE;
            }
            if (StorageModule.Instance != null)
            {
                if (FGlobalMiscData.Instance.CheckFuncLock((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL) || FGlobalMiscData.Instance.CheckFuncForbid((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL))
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvNum();
                    if (FChallengeManager.historicMaxLevelIdx >= (nChlgJumpLvNum - 1) * 3)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_DISABLE;
                    }
                }
                else
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvNum();
                    if (FChallengeNewManager.Instance.HistoricMaxLevelIdx >= (nChlgJumpLvNum - 1) * 3)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlg] = AccessState.FSAS_DISABLE;
                    }
                }
            }
            if (StorageModule.Instance != null)
            {
                if (FGlobalMiscData.Instance.CheckFuncLock((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL) || FGlobalMiscData.Instance.CheckFuncForbid((int)EGuideCondition.FUNC_JUMP_CHLG_NORMAL))
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetChlgJumpLvTImeNeedMinNum();
                    if (FChallengeManager.historicMaxLevelIdx >= nChlgJumpLvNum)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_DISABLE;
                    }
                }
                else
                {
                    Int32 nChlgJumpLvNum = StorageModule.Instance.GetNewChlgJumpLvTImeNeedMinNum();
                    if (FChallengeNewManager.Instance.HistoricMaxLevelIdx >= nChlgJumpLvNum)
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_NONE;
                    }
                    else
                    {
                        m_dirAccessStates[SystemType.TYPE_SKILL_SkipChlgTimes] = AccessState.FSAS_DISABLE;
                    }
                }
            }
            // Score-record gates are written both ways, so they can close a gate that the open-all
            // loop opened.
            if (FGameRoot.Instance.levelMgr.HasScoreRecord(1002008) == true)
            {
                m_dirAccessStates[SystemType.TYPE_Chlg_Fight] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_Chlg_Fight] = AccessState.FSAS_DISABLE;
            }

            if (FGameRoot.Instance.levelMgr.HasScoreRecord(1002006) == true)
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerUVA] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_SKILL_PlayerUVA] = AccessState.FSAS_DISABLE;
            }

            if (FGameRoot.Instance.levelMgr.HasScoreRecord(2002002) == true)
            {
                m_dirAccessStates[SystemType.TYPE_Expedition] = AccessState.FSAS_NONE;
            }
            else
            {
                m_dirAccessStates[SystemType.TYPE_Expedition] = AccessState.FSAS_DISABLE;
            }
        }
    }
}
