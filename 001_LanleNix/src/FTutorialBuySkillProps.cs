/*
 * Runs a front-end tutorial that teaches the player to buy and then carry one of four skill items
 * on the fight-prepare page. Which item it teaches depends on level progress and the global
 * tutorial phase. Events drive each step: entering the fight-prepare page starts either the buy
 * flow (TutorialReady, CommonBuy_NewStart, CommonBuy_Start, HandleBuySkillItem, CommonBuy_Select)
 * or the carry flow (CommonSkill_Enter), and a true item-check-enter event moves from buying to
 * carrying. FGlobalMiscData.TutorialPhase is the state shared by every step: it goes from BUY…WAIT
 * to BUY…, then to …WAIT, and EndTutorial advances the chain. The inherited mask, finger, bubble
 * and dialog widgets are built lazily in TutorialReady, so it must run before any highlight step.
 */
using System.Collections.Generic;
using GameData;
using UnityEngine;

/// <summary>
/// 购买道具引导，操作说明如下：
///  1.突袭模式中 
///     ①移除携带的道具（满栏不能购买）
///     ②关卡任务失败后，下次进入遇到特殊阶段开始购买引导目标道具
///     ③购买完成后引导投放技能目标点
///     ④结束引导教程
/// </summary>
public class FTutorialBuySkillProps : FTutorialPhase
{
    /// <summary>
    /// Failure kinds taken by HandleBuySkillItemError; that handler takes the same path for every
    /// value.
    /// </summary>
    public enum BuyERROR
    {
        ERROR_GOLD,
        ERROR_DIAMOND,
        ERROR_NET,
    }

    private enum BuySkillPropsUsagePhase
    {
        PHASE_START,
        PHASE_END,
    }
    
    /// <summary>
    /// The skill the current flow teaches. CommonBuy_Start maps it to item subtype 3, 4, 1 or 2,
    /// and CommonBuy_Select maps it to the matching Select* bubble text. CommonSkill_Enter maps it
    /// to skill id 3031, 3041, 3011 or 3021.
    /// </summary>
    private enum BuySkillCommonType
    {
        BSCT_GRENADES = 0,
        BSCT_FOCUSATTACK = 1,
        BSCT_HEAL = 2,
        BSCT_RPG = 3,
    }

    #region Const String
    /// <summary>
    /// Text ids rather than text: the receiving UI gets the int, and the Chinese comment beside
    /// each id shows its text.
    /// </summary>
    const int string_assist_GrenadesID = 300039; //"选中技能会消耗金币，噢噢，金币不足哭唧唧";
    const int string_assist_FocusAttackID = 300061; //"选中技能会消耗星钻，噢噢~星钻不足哭唧唧";
    const int string_assist_HealID = 300065;//"选中技能会消耗金币，噢噢，金币不足哭唧唧";
    const int string_assist_RPGID = 300071;//"选中技能会消耗金币，噢噢，金币不足哭唧唧";
    const int string_BuyGrenadesID = 300040; //"你身上没有装备\n[ff9f3b]甜蜜陷阱\n[-]小哒最拿手的阴招。\n如图所示将[ed7504]\"甜蜜陷阱\"\n[-]放入技能卡槽，然后购买";
    const int string_BuyFocusAttackID = 300062; //"你身上没有装备\n[ff9f3b]专注狙击\n[-]最拿手的大招，一击必杀。\n如图所示将[ed7504]\"专注狙击\"\n[-]放入技能卡槽，然后购买";
    const int string_BuyHealID = 300066;//"你身上没有装备\n[ff9f3b]瑜伽冥想\n[-]最拿手的治疗技能。\n如图所示将[ed7504]\"瑜伽冥想\"\n[-]放入技能卡槽，然后购买";
    const int string_BuyRPGID = 300072;//"你身上没有装备\n[ff9f3b]火箭筒\n[-]最拿手的高爆炸药。\n如图所示将[ed7504]\"火箭筒\"\n[-]放入技能卡槽，然后购买";
    const int string_SelectGrenadesID = 300041; //"点击对应技能卡槽下的\"放入卡槽\"按钮";
    const int string_SelectFocusAttackID = 300063; //"点击对应技能卡槽下的\"放入卡槽\"按钮";
    const int string_SelectHealID = 300067;//"点击对应技能卡槽下的\"放入卡槽\"按钮";
    const int string_SelectRPGID = 300073;//"点击对应技能卡槽下的\"放入卡槽\"按钮";
    const int string_EnterGameID = 300042; //"赶紧把\n[ed7504]\"甜蜜陷阱\"\n[-]放到指定坐标扔出去叭！"

    #endregion

    /// <summary>
    /// Starts as NONE. HandleUIPageChange sets PROCESSING when it schedules a flow; until then
    /// Update and the take and buy handlers do nothing.
    /// </summary>
    UsagePhaseStatus mCurPhaseStatus = UsagePhaseStatus.NONE;
    /// <summary>
    /// Cached HUD singleton, filled on the first TutorialReady call.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;
    /// <summary>
    /// Set only at the end of a successful TutorialReady, so every entry point checks it to prepare
    /// once. If the HUD was missing it stays false, and the next entry tries again.
    /// </summary>
    private bool mParamInit = false;
    /// <summary>
    /// The prepare-page item CommonBuy_Start picks as the first with the taught subtype.
    /// CommonBuy_Select highlights it, HandleTakeSkillItem turns its scroll view back on, and
    /// ErrorCloseTutorialPanel gives it back its collider.
    /// </summary>
    FFightPrepareItem selectItem = null;
    /// <summary>
    /// Written by HandleUIPageChange and HandleTakeSkillItem, and read by CommonBuy_NewStart and
    /// CommonSkill_Enter after their delay.
    /// </summary>
    BuySkillCommonType mCurBuySkillType = BuySkillCommonType.BSCT_GRENADES;
    /// <summary>
    /// While true, CommonSkill_Enter does not add the skill by itself. It is cleared only when the
    /// first preparation runs without removing skills, and CommonSkill_Enter sets it again once the
    /// skill id is found among the carried items.
    /// </summary>
    bool isCheckGrenades = true;

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);
    }

    public override void Update()
    {
        // Base per-frame work is skipped until a page change has started a flow.
        if (mCurPhaseStatus != UsagePhaseStatus.PROCESSING)
            return;

        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void AttachEvent()
    {
        // Registers the four keys OnFireEvent switches on, and DetachEvent removes the same four.
        // A new key must be added in both places, or it stays attached after detach.
        base.AttachEvent();

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_TUTORIAL_UI_PAGECHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_TUTORIAL_ITEM_CHECK_ENTER);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_REWARD_GET_GOLD);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_TUTORIAL_ITEM_CHECK);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_TUTORIAL_UI_PAGECHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_TUTORIAL_ITEM_CHECK_ENTER);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_REWARD_GET_GOLD);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_TUTORIAL_ITEM_CHECK);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // Only the page-change and item-check-enter cases do work here. Every key still reaches
        // the base handler, and its result is returned.
        switch (key)
        {
            case FEventDefine.E_TUTORIAL_UI_PAGECHANGE:
                HandleUIPageChange(param1);
                break;
            //Take 技能
            case FEventDefine.E_TUTORIAL_ITEM_CHECK_ENTER:
                // param1 is unboxed as a bool, so this event must carry one; only true starts the
                // take step.
                if((bool)param1) {
                    HandleTakeSkillItem();
                }
                break;
            //购买金币
            case FEventDefine.E_REWARD_GET_GOLD:
                break;
            case FEventDefine.E_TUTORIAL_ITEM_CHECK:
                break;
        }

        return base.OnFireEvent(key, param1, param2);
    }

    /// <summary>
    /// 准备引导参数
    /// </summary>
    private void TutorialReady(bool isRemoveSkill = true)
    {
        // Falls back to the HUD singleton. Without a HUD nothing can be highlighted, so the
        // tutorial ends and mParamInit stays false.
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        if (mFrontEndHUD == null)
        {
            FDebug.Log("[FTutorialBuySkillProps]:TutorialReady FFrontEndHUD is null. TutorialEnd.");
            EndTutorial();
            return;
        }

        // Each helper widget is created under the main UI camera on first use, then closed, hidden
        // or cleared, so every flow starts from an empty overlay.
        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }

        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }        
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }

        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        if (mUIFingerClick == null)
        {
            CreateUIFingerClick(null);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        DebugLogTakeSkillItem("ReadyBegin");
        //移除带入技能
        if (isRemoveSkill) {
            List<int> skillIds = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
            for (int i = 0; i < skillIds.Count; i++)
            {
                tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(skillIds[i]);
                if( itemInfo == null ) continue ;
                tdrStruct.ResSkillBase skillbase = null;
                // The phase picks the subtype: 3 for grenades, 4 for focus attack, 1 for heal, 2
                // for RPG. Any other phase leaves skillbase null, so this pass removes nothing. A
                // match also needs a skill record from FRoleManager.
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADESWAIT)
                {
                    if (itemInfo.iSubType == 3)
                    {
                        skillbase = FRoleManager.GetSkillByItemResId(itemInfo.iItemResId);
                    }
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT)
                {
                    if (itemInfo.iSubType == 4)
                    {
                        skillbase = FRoleManager.GetSkillByItemResId(itemInfo.iItemResId);
                    }
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT)
                {
                    if (itemInfo.iSubType == 1)
                    {
                        skillbase = FRoleManager.GetSkillByItemResId(itemInfo.iItemResId);
                    }
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT)
                {
                    if (itemInfo.iSubType == 2)
                    {
                        skillbase = FRoleManager.GetSkillByItemResId(itemInfo.iItemResId);
                    }
                }

                if (skillbase != null)
                {
                    StorageModule.Instance.RemoveCarryitems(skillIds[i], ELevelType.Pass);
                    FFileLogger.Log("[FTutorialBuySkillProps]:Ready RemoveCarryitems =" + skillIds[i]);
                    // Stops at the first match, so this pass removes at most one item.
                    break;
                }
            }

            // Counts the positive ids and remembers the last one whose table record is type 3,
            // subtype 4. With a count of 3 or more, that item is removed if one was found,
            // otherwise the id at index 0. For example, three positive ids with no subtype-4
            // record remove the first id.
            int count = 0;
            int exitFocusAttackId = 0;
            for (int i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] > 0)
                {
                    tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(skillIds[i]);
                    if (itemInfo != null && itemInfo.iType == 3 && itemInfo.iSubType == 4)
                    {
                        exitFocusAttackId = skillIds[i];
                    }
                    ++count;
                }
            }
            if (count >= 3)
            {
                if (exitFocusAttackId > 0)
                {
                    StorageModule.Instance.RemoveCarryitems(exitFocusAttackId, ELevelType.Pass);
                    FFileLogger.Log("[FTutorialBuySkillProps]:Ready 2RemoveCarryitems =" + exitFocusAttackId);
                }
                else {
                    StorageModule.Instance.RemoveCarryitems(skillIds[0], ELevelType.Pass);
                    FFileLogger.Log("[FTutorialBuySkillProps]:Ready 3RemoveCarryitems =" + skillIds[0]);
                }
            }

            // Refreshes the carried slots on the page so the removals show.
            if (mFrontEndHUD.fightPrepare != null)
            {
                mFrontEndHUD.fightPrepare.UpdateCarriedItem();
            }
        }

        // Marks preparation done and hides the fight-prepare page's own tutorial tips, with the
        // flag turned off so they are not shown again.
        mParamInit = true;
        FGlobalMiscData.Instance.IsShowUITutorialTips = false;
        if (FFrontEndHUD.Instance._fightPrepare != null)
        {
            FFrontEndHUD.Instance.fightPrepare.HideTutoiralTips();
        }
        DebugLogTakeSkillItem("ReadyEnd");
    }

    private void ErrorCloseTutorialPanel()
    {
        // The bail-out used whenever a target cannot be found or highlighted. It makes the chosen
        // item clickable again, restores the highlighted widgets, hides the mask and then runs
        // EndTutorial.
        if (selectItem != null && selectItem.collider != null)
        {
            selectItem.collider.enabled = true;
        }
        ResetUIPanelWidget(true);
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        EndTutorial();
    }

    /// <summary>
    /// 教程结束
    /// </summary>
    private void EndTutorial()
    {
        // Advances only from the four BUY…WAIT phases, each time pausing and disabling tutorials.
        // Grenades moves to WAITGETSNIPER, heal to BUYFOCUSATTACKWAIT and focus attack to
        // BUYRPGSKILLWAIT. RPG finishes with DONE and TUTORIAL_END. Any other phase, including the
        // BUY… and …WAIT phases set during a flow, is left as it is.
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADESWAIT)
        {
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
            FGlobalMiscData.TutorialDisabled = true;
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT)
        {
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
            FGlobalMiscData.TutorialDisabled = true;
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT)
        {
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
            FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
            FGlobalMiscData.TutorialDisabled = true;
        }
        else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT)
        {
            FGlobalMiscData.TutorialDisabled = true;
            FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        }
    }

    /// <summary>
    /// 恢复界面元素
    /// </summary>
    void ResetUIPanelWidget(bool isResetGrid=false)
    {
        // Hides the bubble and finger and calls RestoreUIWidget. It runs before each new highlight
        // and on exits, so at most one target is pointed at.
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
        RestoreUIWidget();
    }

    private void HandleUIPageChange(object param)
    {
        // param is compared as a Type object, so senders must pass typeof(...) of the page state.
        // Entering the fight-prepare page checks four level-progress pairs in turn. The handler
        // returns from the first pair that matches, even when neither phase branch inside it
        // fires.
        if (param == typeof(FFEFightPrepareState))
        {
            //购买投掷爆炸物
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001003 && FGlobalMiscData.ProgressInfo.CurLevelID == 1001004 && !FChallengeManager.IsChlging)
            {
                //突袭关卡3的投掷道具献词
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADESWAIT)
                {
                    // Sets this skill's system access to FSAS_NONE before the buy flow starts. The
                    // other three buy branches do the same for their own system type.
                    FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerSL, FSysAccessController.AccessState.FSAS_NONE);

                    mCurBuySkillType = BuySkillCommonType.BSCT_GRENADES;
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady();
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    // CommonBuy_NewStart is passed to TimeOutFunction with 1f. PROCESSING is set
                    // in the same call, so the take and buy handlers are active for the steps that
                    // follow.
                    TimeOutFunction(1f, new VoidDelegate(this.CommonBuy_NewStart), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                //突袭关卡3的投掷道具无需献词，防止冗余教程。
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WAITGRENADES)
                {
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady(false);
                        isCheckGrenades = false;
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    mCurBuySkillType = BuySkillCommonType.BSCT_GRENADES;
                    TimeOutFunction(1f, new VoidDelegate(this.CommonSkill_Enter), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                return;
            }

            //焦点射击
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001005 && FGlobalMiscData.ProgressInfo.CurLevelID == 1001006)
            {
                FFileLogger.Log("---FTutorialBuySkillProps.MaxPassedLevelID:" + FGlobalMiscData.ProgressInfo.MaxPassedLevelID + ",CurLevelID:" + FGlobalMiscData.ProgressInfo.CurLevelID);
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT)
                {
                    FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerJH, FSysAccessController.AccessState.FSAS_NONE);

                    mCurBuySkillType = BuySkillCommonType.BSCT_FOCUSATTACK;
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady();
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    TimeOutFunction(1f, new VoidDelegate(this.CommonBuy_NewStart), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_FOCUSATTACKWAIT)
                {
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady(false);
                        isCheckGrenades = false;
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    mCurBuySkillType = BuySkillCommonType.BSCT_FOCUSATTACK;
                    TimeOutFunction(0.5f, new VoidDelegate(this.CommonSkill_Enter), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                return;
            }

            //购买治疗技能
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001006 && FGlobalMiscData.ProgressInfo.CurLevelID == 1001007)
            {
                FFileLogger.Log("---FTutorialBuySkillProps.MaxPassedLevelID:" + FGlobalMiscData.ProgressInfo.MaxPassedLevelID + ",CurLevelID:" + FGlobalMiscData.ProgressInfo.CurLevelID);
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT)
                {
                    FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerYLB, FSysAccessController.AccessState.FSAS_NONE);

                    mCurBuySkillType = BuySkillCommonType.BSCT_HEAL;
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady();
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    TimeOutFunction(1f, new VoidDelegate(this.CommonBuy_NewStart), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HEALSKILLWAIT)
                {
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady(false);
                        isCheckGrenades = false;
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    mCurBuySkillType = BuySkillCommonType.BSCT_HEAL;
                    TimeOutFunction(0.5f, new VoidDelegate(this.CommonSkill_Enter), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                return;
            }

            //购买RPG技能
            if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID == 1001007 && FGlobalMiscData.ProgressInfo.CurLevelID == 1001008)
            {
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT)
                {
                    FSysAccessController.Instance.SetAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerHJT, FSysAccessController.AccessState.FSAS_NONE);

                    mCurBuySkillType = BuySkillCommonType.BSCT_RPG;
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady();
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    TimeOutFunction(1f, new VoidDelegate(this.CommonBuy_NewStart), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_RPGSKILLWAIT)
                {
                    //准备教程参数
                    if (!mParamInit)
                    {
                        TutorialReady(false);
                        isCheckGrenades = false;
                    }
                    if (mMaskPanel)
                    {
                        mMaskPanel.SetMaskNull();
                    }
                    mCurBuySkillType = BuySkillCommonType.BSCT_RPG;
                    TimeOutFunction(0.5f, new VoidDelegate(this.CommonSkill_Enter), true);
                    mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
                }
                return;
            }
        }
        else if (param == typeof(FFEHireFriendState))
        {
            // Leaving for the hire-friend page moves a flow still in a BUY… phase to its …WAIT
            // phase, which the carry branches above look for on the next fight-prepare entry. The
            // overlay is then cleared.
            if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADES)
            {
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGRENADES;
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACK)
            {
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_FOCUSATTACKWAIT;
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILL)
            {
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HEALSKILLWAIT;
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILL)
            {
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_RPGSKILLWAIT;
            }

            ResetUIPanelWidget();
            if (mMaskPanel)
            {
                mMaskPanel.HidePanel();
            }
        }
    }

    private void HandleTakeSkillItem()
    {
        // The player took the item during a buy phase. A report id for that skill is sent, and
        // CommonSkill_Enter moves on to the start-game highlight. Outside PROCESSING only the
        // scroll restore below runs.
        if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
        {
            if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADES)
            {
                FPlayerReportMgr.SendPlayerReport(7002); //玩家take Grenade技能
                mCurBuySkillType = BuySkillCommonType.BSCT_GRENADES;
                CommonSkill_Enter();
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACK)
            {
                FPlayerReportMgr.SendPlayerReport(40001); //玩家take 专注突击技能
                mCurBuySkillType = BuySkillCommonType.BSCT_FOCUSATTACK;
                CommonSkill_Enter();
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILL)
            {
                FPlayerReportMgr.SendPlayerReport(50001); //玩家take 治疗技能
                mCurBuySkillType = BuySkillCommonType.BSCT_HEAL;
                CommonSkill_Enter();
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILL)
            {
                FPlayerReportMgr.SendPlayerReport(60001); //玩家take RPG技能
                mCurBuySkillType = BuySkillCommonType.BSCT_RPG;
                CommonSkill_Enter();
            }

            DebugLogTakeSkillItem("TakeSkill");
        }

        // Undoes the scroll lock that CommonBuy_Start placed on the selected item.
        if (selectItem != null)
        {
            //恢复游戏界面技能列表Scollview的滑动特性(在Take的时候恢复滑动)
            UIDragScrollView scrollView = selectItem.GetComponent<UIDragScrollView>();
            if (scrollView != null && scrollView.scrollView != null)
            {
                scrollView.scrollView.enabled = true;
            }
        }
    }

    private void HandleBuySkillItem()
    {
        // Runs at the end of CommonBuy_Start, after that method has set a BUY… phase. It sends the
        // buy report for that skill and highlights the item through CommonBuy_Select.
        if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
        {
            if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADES)
            {
                FPlayerReportMgr.SendPlayerReport(7001); //玩家buy Grenade技能
                CommonBuy_Select(BuySkillCommonType.BSCT_GRENADES);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACK)
            {
                FPlayerReportMgr.SendPlayerReport(40002); //玩家buy 专注突击技能
                CommonBuy_Select(BuySkillCommonType.BSCT_FOCUSATTACK);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILL)
            {
                FPlayerReportMgr.SendPlayerReport(50002); //玩家buy 治疗技能
                CommonBuy_Select(BuySkillCommonType.BSCT_HEAL);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILL)
            {
                FPlayerReportMgr.SendPlayerReport(60002); //玩家buy RPG技能
                CommonBuy_Select(BuySkillCommonType.BSCT_RPG);
            }

            DebugLogTakeSkillItem("BuySkill");
        }

    }

    private void HandleBuySkillItemError(BuyERROR error)
    {
        // Same branch choice as HandleBuySkillItem but without the reports. The error value does
        // not change the path, so a failed purchase shows the item highlight again.
        if (mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
        {
            if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADES)
            {
                CommonBuy_Select(BuySkillCommonType.BSCT_GRENADES);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACK)
            {
                CommonBuy_Select(BuySkillCommonType.BSCT_FOCUSATTACK);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILL)
            {
                CommonBuy_Select(BuySkillCommonType.BSCT_HEAL);
            }
            else if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILL)
            {
                CommonBuy_Select(BuySkillCommonType.BSCT_RPG);
            }
        }
    }

    private void DebugLogTakeSkillItem(string logTitle)
    {
        // Logs the phase, game mode and carried Pass ids. For example, carried {3031, 0, 0} logs
        // "items=3031 0 0 ".
        FFileLogger.Log("[Tutorial]: DebugLogTakeSkillItem +" + logTitle + " phase=" + FGlobalMiscData.TutorialPhase
                    + " GameMode=" + FGlobalMiscData.Instance.gameMode);
        List<int> takeSkillItem = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        string takeItemStr = "items=";
        for (int i = 0; i < takeSkillItem.Count; i++)
        {
            takeItemStr += (takeSkillItem[i].ToString() + " ");
        }
        FFileLogger.Log("[Tutorial]: TakeItemID " + takeItemStr);
    }

    //trycombine 通用购买道具
    void CommonBuy_NewStart()
    {
        // Prepares first if no entry point has done so yet.
        if (!mParamInit)
        {
            TutorialReady();
        }
        //由RPG购买页面上移变更引起物品栏列表及计数滑动列表显示Bug
        if (mCurBuySkillType == BuySkillCommonType.BSCT_RPG && 
            FFrontEndHUD.Instance.fightPrepare != null && FFrontEndHUD.Instance.fightPrepare.itemRoot != null)
        {
            UIGrid uiGrid = FFrontEndHUD.Instance.fightPrepare.itemRoot;
            if (uiGrid != null)
            {
                var itemPos = uiGrid.transform.localPosition;
                uiGrid.transform.localPosition = new Vector3(itemPos.x, itemPos.y + uiGrid.cellHeight, itemPos.z);
                uiGrid.repositionNow = true;
            }
        }
        CommonBuy_Start(mCurBuySkillType);
    }
    void CommonBuy_Start(BuySkillCommonType type)
    {
        // Needs the fight-prepare page; without it the tutorial closes. The type sets the subtype
        // to search for and the BUY… phase, and status becomes PROCESSING before the search.
        if (mFrontEndHUD.fightPrepare == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }

        selectItem = null;
        int subId = 0;
        int speakId = string_BuyGrenadesID;
        if (type == BuySkillCommonType.BSCT_GRENADES)
        {
            subId = 3;
            speakId = string_BuyGrenadesID;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYGRENADES;
        }
        else if (type == BuySkillCommonType.BSCT_FOCUSATTACK)
        {
            subId = 4;
            speakId = string_BuyFocusAttackID;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACK;
        }
        else if (type == BuySkillCommonType.BSCT_HEAL)
        {
            subId = 1;
            speakId = string_BuyHealID;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYHEALSKILL;
        }
        else if (type == BuySkillCommonType.BSCT_RPG)
        {
            subId = 2;
            speakId = string_BuyRPGID;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYRPGSKILL;
        }

        FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
        List<FFightPrepareItem> itemList = mFrontEndHUD.fightPrepare.PrepareItemList;
        // Picks the first prepare-page item whose table subtype equals subId. If no item matches,
        // the tutorial closes instead of pointing at nothing.
        for(int i = 0; i < itemList.Count; i++) {
            tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(itemList[i].itemResId);
            if (itemInfo.iSubType == subId)
            {
                selectItem = itemList[i];
                break;
            }            
        }
        if (selectItem == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }

        //屏蔽游戏界面技能列表Scollview的滑动特性(在Take的时候恢复滑动)
        UIDragScrollView scrollView = selectItem.GetComponent<UIDragScrollView>();
        if (scrollView != null && scrollView.scrollView != null)
        {
            scrollView.scrollView.enabled = false;
        }
        HandleBuySkillItem();
    }
    void CommonBuy_Select(BuySkillCommonType type)
    {
        // Clears the previous highlight, makes the item clickable and highlights it. A missing
        // item or a failed highlight ends the tutorial.
        ResetUIPanelWidget();

        if (selectItem == null)
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (selectItem.collider != null)
        {
            selectItem.collider.enabled = true;
        }
        if (!HighlightUIWidget(selectItem.transform))
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (mMaskPanel)
        {
            UIWidget highlightWidget = selectItem.GetComponent<UIWidget>();
            if (highlightWidget)
            {
                // GetSides returns the widget's left, top, right and bottom edge midpoints in mask
                // space. The mask hole is that box grown by 30 on each side and rounded: sides at
                // x -50 and 50 and y 40 and -40 give left -80, top 70, right 80, bottom -70. The
                // bubble's bottom-right pivot sits on the top-edge midpoint.
                Vector3[] sides = highlightWidget.GetSides(mMaskPanel.transform);
                int left = Mathf.RoundToInt(sides[0].x - 30f);
                int top = Mathf.RoundToInt(sides[1].y + 30f);
                int right = Mathf.RoundToInt(sides[2].x + 30f);
                int bottom = Mathf.RoundToInt(sides[3].y - 30f);
                mMaskPanel.SetMaskRect(left, top, right, bottom);

                if (type == BuySkillCommonType.BSCT_GRENADES)
                {
                    if (mUIPaopaoTips)
                    {
                        mUIPaopaoTips.ShowPaopao(string_SelectGrenadesID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(sides[1].x, sides[1].y, 0f));
                    }
                }
                else if (type == BuySkillCommonType.BSCT_FOCUSATTACK)
                {
                    if (mUIPaopaoTips)
                    {
                        mUIPaopaoTips.ShowPaopao(string_SelectFocusAttackID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(sides[1].x, sides[1].y, 0f));
                    }
                }
                else if (type == BuySkillCommonType.BSCT_HEAL)
                {
                    if (mUIPaopaoTips)
                    {
                        mUIPaopaoTips.ShowPaopao(string_SelectHealID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(sides[1].x, sides[1].y, 0f));
                    }
                }
                else if (type == BuySkillCommonType.BSCT_RPG)
                {
                    if (mUIPaopaoTips)
                    {
                        mUIPaopaoTips.ShowPaopao(string_SelectRPGID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(sides[1].x, sides[1].y, 0f));
                    }
                }
            }
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(selectItem.gameObject);
        }
    }
    void CommonSkill_Enter()
    {
        int skillId = 0;
        // Prepares without removing items if nothing has prepared yet, and clears isCheckGrenades
        // in that case only.
        if (!mParamInit)
        {
            //准备教程参数
            TutorialReady(false);
            isCheckGrenades = false;
        }
        
        // Sets the …WAIT phase and the skill id for the type. These are the phases
        // HandleUIPageChange checks when the page is entered again.
        if (mCurBuySkillType == BuySkillCommonType.BSCT_GRENADES)
        {
            skillId = 3031;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_WAITGRENADES;
        }
        else if (mCurBuySkillType == BuySkillCommonType.BSCT_FOCUSATTACK)
        {
            skillId = 3041;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_FOCUSATTACKWAIT;
        }
        else if (mCurBuySkillType == BuySkillCommonType.BSCT_HEAL)
        {
            skillId = 3011;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HEALSKILLWAIT;
        }
        else if (mCurBuySkillType == BuySkillCommonType.BSCT_RPG)
        {
            skillId = 3021;
            FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_RPGSKILLWAIT;

            //在购买RPG时隐藏该道具
            List<FFightPrepareItem> itemList = mFrontEndHUD.fightPrepare.PrepareItemList;
            for (int i = 0; i < itemList.Count; i++)
            {
                tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(itemList[i].itemResId);
                if (itemInfo.iSubType == 13)
                {
                    if (itemList[i] != null)
                    {
                        itemList[i].gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }

        // If the skill id is already carried, the flag turns true and nothing is added. Otherwise,
        // once preparation has cleared the flag, the skill goes into the first empty slot. Indices
        // above 2 fold to 0, so it always lands in slot 0 to 2; for example, carried {3011, 0,
        // 3021} puts it at index 1.
        List<int> takeSkillItem = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < takeSkillItem.Count; i++) {
            if (takeSkillItem[i] == skillId) {
                isCheckGrenades = true;
            }
        }
        if(!isCheckGrenades) {
            int slotIndex = GetFreeSlotIndex();
            if (slotIndex > 2)
            {
                slotIndex = 0;
            }
            StorageModule.Instance.AddToSkillItem(skillId, slotIndex);
            if (mFrontEndHUD.fightPrepare)
            {
                mFrontEndHUD.fightPrepare.UpdateCarriedItem();
            }
        }
        // The start-game button is highlighted the same way as the item, with a 30-unit margin. If
        // it cannot be highlighted, the tutorial ends.
        ResetUIPanelWidget(true);
        if (!HighlightUIWidget(mFrontEndHUD.fightPrepare.ButtonStartGame))
        {
            ErrorCloseTutorialPanel();
            return;
        }
        if (mMaskPanel)
        {
            UIWidget highlightWidget = mFrontEndHUD.fightPrepare.ButtonStartGame.GetComponent<UIWidget>();
            if (highlightWidget)
            {
                Vector3[] sides = highlightWidget.GetSides(mMaskPanel.transform);
                int left = Mathf.RoundToInt(sides[0].x - 30f);
                int top = Mathf.RoundToInt(sides[1].y + 30f);
                int right = Mathf.RoundToInt(sides[2].x + 30f);
                int bottom = Mathf.RoundToInt(sides[3].y - 30f);
                mMaskPanel.SetMaskRect(left, top, right, bottom);
            }
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.fightPrepare.ButtonStartGame.gameObject);
            // After Show, the finger's local position is set to (55, 0, 0).
            mUIFingerClick.transform.localPosition = new Vector3(55f, 0, 0);
        }
    }

    private int GetFreeSlotIndex()
    {
        // Returns the index of the first zero id in the carried Pass list. A list with no zero and
        // an empty list both return 0.
        List<int> takeSkillItem = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < takeSkillItem.Count; i++)
        {
            if (takeSkillItem[i] == 0)
            {
                return i;
            }
        }
        return 0;
    }
}
