/*
 * Drives the in-game pause panel. Awake wires the buttons, hides the panel and fills the labels
 * for the current mode once through InitShowInfo; Show then refreshes task progress, the tab, the
 * toggles and the alarm tasks each time the panel opens. From Awake until OnDestroy the panel
 * listens for the pause event and, in standalone PVE, passes it on to the player controller's
 * OnClickPause. Continue and the Android back button resume the game. Quit either asks for
 * confirmation first or ends the session through QuitGame, whose path depends on the active mode.
 * A shared one-second click lock guards the voice-chat and title toggles, and a counter numbers
 * the voice-chat requests sent to the match server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FGamePause : MonoBehaviour, IEventListener
{
    // [FT-251]右上角退出游戏
    private const int QUIT_MULTI_PVE_DOUBLE_CHECK_TIPS_ID = 700143;

    public UIEventListener buttonQuit;
    public UIEventListener buttonContinue;
    public UIEventListener buttonAdd;
    public UIEventListener buttonSub;
    public UISlider ctrlSlider;
    public UILabel descTitle;
    public UILabel descTitle2;
    public UILabel ctrlValue;
    public UILabel turorialTask;

    public UILabel levelName;

    public UILabel[] taskList;

    public UISprite[] taskIcons;

    public UILabel chlgScore;

    public UILabel dailyTaskName;

    public UILabel dailyTaskContent;

    public UILabel dailyTaskValue;

    public GameObject dailyTaskDone;

    public GameObject dailyTask;

    public GameObject normalTask;
    public UILabel TitleLabel;

    public FToggleBtn togAllowMultiTalk;
    public GameObject MultiTalkLayout;
    public GameObject MultiTalkExplainLayout;

    public GameObject taskWidget;

    public GameObject togNormal;
    public GameObject togAlarm;
    public GameObject normalPanel;
    public GameObject alarmPanel;
    public UILabel[] alarmTaskDesc;
    public UILabel[] alarmTaskState;
    /// <summary>
    /// True between Show and the calls that hide the panel (OnContinue and the challenge branches
    /// of QuitGame); GetPaused exposes it.
    /// </summary>
    private bool isPause = false;

    [Tooltip("任务星星图名")]
    public string[] starSpriteName;

    public FToggleBtn toggleTitleVisible;

    /// <summary>
    /// Sequence number for voice-chat requests; post-incremented, so the first request goes out
    /// with 0.
    /// </summary>
    uint curSequence = 0;

    /// <summary>
    /// Click lock shared by the voice-chat and title toggles; while one of them is locked for its
    /// second, clicks on the other are ignored as well.
    /// </summary>
    bool isClick = false;

    public UIEventListener buttonBahamute;

    private void Awake()
    {
        // Registers this panel on the HUD only when both the controller and its HUD exist;
        // otherwise the HUD keeps no reference.
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.gamePause = this;
        }

        if (togNormal != null)
        {
            UIEventListener.Get(togNormal).onClick = OnTogglePanelClick;
        }
        if (togAlarm != null)
        {
            UIEventListener.Get(togAlarm).onClick = OnTogglePanelClick;
        }

        buttonQuit.onClick = OnQuit;
        buttonContinue.onClick = OnContinue;
        buttonAdd.onPress = OnAdd;
        buttonSub.onPress = OnSub;
        // The extra button stays usable only under the Taiwan locale and outside Apple review;
        // every other case hides it.
        if (null != buttonBahamute && CalsariaLocale.Taiwan == GMSDKLocalization.locale)
        {
            if (!FGlobalMiscData.Instance.isAppleReview)
            {
                buttonBahamute.onClick = OnBahamute;
            }
            else
            {
                buttonBahamute.gameObject.SetActive(false);
            }
        }
        else if (buttonBahamute)
        {
            buttonBahamute.gameObject.SetActive(false);
        }

        if (MultiTalkLayout != null)
        {
            // All five checks must pass for the voice-chat row to appear: team PVE, not a guest
            // login, allowed by the server, and allowed by both user settings.
            if (FGlobalMiscData.Instance.IsTeamPVEMode() &&
                (!FGlobalMiscData.Instance.IsGuestLogin) &&
                FGlobalMiscData.Instance.IsServerAllowMultiTalk() &&
                FGlobalMiscData.Instance.IsUserAllowMultiTalk() &&
                FGlobalMiscData.Instance.IsUserAllowMultiTalk_SingleMatch())
            {
                MultiTalkLayout.SetActive(true);
                UIEventListener.Get(togAllowMultiTalk.gameObject).onClick = OnToggleClick;
            }
            else
            {
                MultiTalkLayout.SetActive(false);
            }
        }

        if (toggleTitleVisible)
        {
            UIEventListener.Get(toggleTitleVisible.gameObject).onClick = OnToggleTitleVisibel;
        }

        // Hiding the object does not stop this method, so the remaining setup still runs while the
        // panel starts closed until Show.
        gameObject.SetActive(false);
        levelName.gameObject.SetActive(false);
        normalTask.SetActive(false);
        dailyTask.SetActive(false);
        turorialTask.gameObject.SetActive(false);
        chlgScore.gameObject.SetActive(false);
        // Subscribes before InitShowInfo; the labels set there are static for the session, and
        // per-open data comes from RefreshShowData in Show.
        AttachEvent();
        InitShowInfo();        
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public void Show()
    {
        FFileLogger.Log("Show Pause Panel");
        // Refreshes progress before the panel becomes visible, so it never shows stale values from
        // the last open.
        RefreshShowData();
        isPause = true;
        gameObject.SetActive(true);
        if (togNormal != null)
        {
            // Always resets to the normal tab on open, even if the alarm tab was selected last
            // time.
            OnTogglePanelClick(togNormal);
        }
        if (FPlayerController.Instance.MyWeaponManager != null && FPlayerController.Instance.MyWeaponManager.currentWeapon != null)
        {
            FPlayerController.Instance.MyWeaponManager.currentWeapon.OnGameEnd();
        }
        if (togAllowMultiTalk != null && FGameManager.Instance.TeamPVEBotMgr != null && FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            FTeamPVEGameRoleInfo data = FGameManager.Instance.TeamPVEBotMgr.GetPVETeammate(FPlayerController.Instance.CharactorId);
            if (data != null)
            {
                // Any voice state other than Shutdown counts as on; if the teammate record is
                // missing, the toggle keeps its previous state.
                togAllowMultiTalk.SetToggle(data.GetVoipState() != EVoipState.Shutdown);
            }
        }

        if (toggleTitleVisible)
        {
            // The title toggle appears only in team PVE or PVP and only while the title system is
            // enabled; it starts from the global IsAtGameShowTitle flag.
            if (FGlobalMiscData.Instance.IsTeamPVEMode() || FGlobalMiscData.Instance.IsPVPMode())
            {
                if (FTitleManager.Instance.IsEnabelTitleSystem())
                {
                    toggleTitleVisible.gameObject.SetActive(true);
                    toggleTitleVisible.SetToggle(FGlobalMiscData.IsAtGameShowTitle);
                }
                else
                {
                    toggleTitleVisible.gameObject.SetActive(false);
                }
            }
            else
            {
                toggleTitleVisible.gameObject.SetActive(false);
            }
        }
        // Runs last, so it can hide the alarm tab after OnTogglePanelClick has already selected
        // the normal one.
        InitAlarmInfo();
    }

    public bool GetPaused()
    {
        return isPause;
    }

    void RefreshShowData()
    {
        // The order of checks matters: new challenge mode is tested before expedition and the old
        // challenge flag, so a session that matches several is refreshed by the first. Team PVE
        // deliberately refreshes nothing here; its text is set once in InitTeamPVEDesc.
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            RefreshNewChlgDesc();
        }
        else if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            RefreshExpeditionDesc();
        }
        else if (FChallengeManager.IsChlging)
        {
            RefreshChlgDesc();
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            RefreshPVPDesc();
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
        }
        else
        {
            RefreshLevelTaskDesc();
        }
    }

    void RefreshLevelTaskDesc()
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;
        List<FTask> taskList = tm.tasks;
        if (taskList == null)
            return;
        // j counts only tasks that are not fail conditions, so labels stay contiguous. Example:
        // tasks [fail, B, C] with two labels put B in slot 0 and C in slot 1.
        int j = 0;
        for (int i = 0; i < taskList.Count; ++i)
        {
            if (taskList[i].AsFailCond)
                continue;
            // Tasks beyond the number of labels are skipped but still counted; taskIcons must have
            // at least as many entries as the labels that get used.
            if (this.taskList.Length > j)
            {
                this.taskList[j].gameObject.SetActive(true);
                this.taskList[j].text = taskList[i].Desc;
                if (taskList[i].IsComplete)
                {
                    this.taskIcons[j].spriteName = starSpriteName[0];
                }
                else
                {
                    this.taskIcons[j].spriteName = starSpriteName[1];
                }
            }
            j++;
        }
    }

    void RefreshChlgDesc()
    {
        if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            // The shown level number is passedIdx + 2; for example, passedIdx 0 displays 2.
            this.levelName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(216), (FChallengeManager.levels4Show.passedIdx + 2).ToString());
        }
        else
        {
            this.levelName.text = FTableMgr.Instance.GetPopMsgStr(217);
        }

        FSubLevel level = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (level != null)
        {
            // The running total score is looked up by the current sublevel's type; if the sublevel
            // is missing, the score label keeps its old text.
            int nomalTotalScore = FGlobalPlayerData.Instance.GetChlgRealtimeTotalScore(level.levelType);
            chlgScore.text = string.Format(FTableMgr.Instance.GetPopMsgStr(218), nomalTotalScore);
        }

        FDailyTask task = FTaskSysMgr.Instance.GetChlgTask();
        // With no challenge task, fixed fallback texts are shown and both the done mark and the
        // progress value are hidden.
        if (task == null)
        {
            dailyTaskContent.text = FTableMgr.Instance.GetPopMsgStr(219);
            dailyTaskName.text = FTableMgr.Instance.GetPopMsgStr(220);
            dailyTaskName.gameObject.SetActive(true);
            dailyTaskDone.SetActive(false);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        // The title is formatted with iParam1 and the content with iTotalNum; the config strings
        // are stored as bytes and converted first.
        dailyTaskName.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szTitle), task.cfg.iParam1);
        dailyTaskName.gameObject.SetActive(true);
        dailyTaskContent.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szContent), task.net.iTotalNum);
        // A completed task shows only the done mark and skips the progress types below.
        if (task.state)
        {
            dailyTaskDone.SetActive(true);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        switch (task.cfg.iDailyTypeID)
        {
            //以下有值类型
            case (int)tdrStruct.TaskType.ScoreAchieve:
            case (int)tdrStruct.TaskType.KillMonsterNum:
            case (int)tdrStruct.TaskType.KillMonsterByWeapon:
            case (int)tdrStruct.TaskType.SubUseWeapon:
            case (int)tdrStruct.TaskType.CollectRedDiamond:
            case (int)tdrStruct.TaskType.ScoreRatio:
            case (int)tdrStruct.TaskType.KillMonsterWithSkill:
                // These progress types read showProcessNum through FTaskNeedShowInGame.
                dailyTaskValue.text = (task as FTaskNeedShowInGame).showProcessNum + "/" + task.net.iTotalNum;
                // The done and value conditions are exact opposites, so exactly one of them is
                // visible. Example: progress 5 of 5 with passedIdx -1 still shows "5/5" and no
                // done mark, because no level has been passed yet.
                dailyTaskDone.SetActive((task as FTaskNeedShowInGame).showProcessNum >= task.net.iTotalNum && FChallengeManager.levels4Show.passedIdx >= 0);
                dailyTaskValue.gameObject.SetActive((task as FTaskNeedShowInGame).showProcessNum < task.net.iTotalNum || FChallengeManager.levels4Show.passedIdx < 0);
                break;
            default:
                // Any other type is only logged, and the done mark and value keep whatever state
                // they had before.
                FDebug.LogError("task type is error:" + task.cfg.iDailyTypeID);
                break;
        }
    }

    void RefreshExpeditionDesc()
    {
        // Expedition indices are zero-based, so index 0 is displayed as 1. The whole task widget
        // is hidden in this mode.
        this.levelName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700632), FGameRoot.Instance.expeditionMgr.curExpeditionIdx + 1);
        taskWidget.SetActive(false);
    }

    void RefreshNewChlgDesc()
    {
        if (!FChallengeNewManager.Instance.IsCurrentAwardLevel())
        {
            // Battle levels use CurrentBattleLevelIndex + 1, and the award level shows a fixed
            // text instead.
            this.levelName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(216), (FChallengeNewManager.Instance.CurrentBattleLevelIndex + 1).ToString());
        }
        else
        {
            this.levelName.text = FTableMgr.Instance.GetPopMsgStr(217);
        }

        chlgScore.text = string.Format(FTableMgr.Instance.GetPopMsgStr(218), FChallengeNewManager.Instance.GetRealtimeTotalScore());

        FDailyTask task = FTaskSysMgr.Instance.GetChlgTask();
        if (task == null)
        {
            dailyTaskContent.text = FTableMgr.Instance.GetPopMsgStr(219);
            dailyTaskName.text = FTableMgr.Instance.GetPopMsgStr(220);
            dailyTaskName.gameObject.SetActive(true);
            dailyTaskDone.SetActive(false);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        dailyTaskName.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szTitle), task.cfg.iParam1);
        dailyTaskName.gameObject.SetActive(true);
        dailyTaskContent.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szContent), task.net.iTotalNum);
        if (task.state)
        {
            dailyTaskDone.SetActive(true);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        switch (task.cfg.iDailyTypeID)
        {
            //以下有值类型
            case (int)tdrStruct.TaskType.ScoreAchieve:
            case (int)tdrStruct.TaskType.KillMonsterNum:
            case (int)tdrStruct.TaskType.KillMonsterByWeapon:
            case (int)tdrStruct.TaskType.SubUseWeapon:
            case (int)tdrStruct.TaskType.CollectRedDiamond:
            case (int)tdrStruct.TaskType.ScoreRatio:
            case (int)tdrStruct.TaskType.KillMonsterWithSkill:
                dailyTaskValue.text = (task as FTaskNeedShowInGame).showProcessNum + "/" + task.net.iTotalNum;
                // Same exclusive pair as in RefreshChlgDesc, except that completion is shown only
                // once CurrentLevelIndex is at least 1.
                dailyTaskDone.SetActive((task as FTaskNeedShowInGame).showProcessNum >= task.net.iTotalNum && FChallengeNewManager.Instance.CurrentLevelIndex >= 1);
                dailyTaskValue.gameObject.SetActive((task as FTaskNeedShowInGame).showProcessNum < task.net.iTotalNum || FChallengeNewManager.Instance.CurrentLevelIndex < 1);
                break;
            default:
                FDebug.LogError("task type is error:" + task.cfg.iDailyTypeID);
                break;
        }
    }

    void RefreshPVPDesc()
    {
        // A manual room has no daily task, so fixed texts replace it and both the done mark and
        // the value stay hidden.
        if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {
            dailyTaskContent.text = FTableMgr.Instance.GetPopMsgStr(744);
            dailyTaskName.text = FTableMgr.Instance.GetPopMsgStr(221);
            dailyTaskName.gameObject.SetActive(true);
            dailyTaskDone.SetActive(false);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }

        bool isHappyMode = FPVPManger.Instance.IsHappyMode();
        // Happy mode reads its own task and uses its own fallback name when that task is missing.
        FDailyTask task = isHappyMode ? FTaskSysMgr.Instance.GetHappyModeTask() : FTaskSysMgr.Instance.GetPVPTask();
        if (task == null)
        {
            dailyTaskContent.text = FTableMgr.Instance.GetPopMsgStr(219);
            dailyTaskName.text = isHappyMode ? FTableMgr.Instance.GetPopMsgStr(700638) : FTableMgr.Instance.GetPopMsgStr(221);
            dailyTaskName.gameObject.SetActive(true);
            dailyTaskDone.SetActive(false);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        dailyTaskName.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szTitle), task.cfg.iParam1);
        dailyTaskName.gameObject.SetActive(true);
        dailyTaskContent.text = string.Format(FTableMgr.BytesToString(ref task.cfg.szContent), task.net.iTotalNum);
        if (task.state)
        {
            dailyTaskDone.SetActive(true);
            dailyTaskValue.gameObject.SetActive(false);
            return;
        }
        switch (task.cfg.iDailyTypeID)
        {
            //以下有值类型
            case (int)tdrStruct.TaskType.PVPScoreAchieve:
            case (int)tdrStruct.TaskType.UseRoleFightPVP:
            case (int)tdrStruct.TaskType.WinRatePVP:
            case (int)tdrStruct.TaskType.PVPWin:
            case (int)tdrStruct.TaskType.PVPMonsterFlow:
                // These types display the client-side showProcessNum, and done and value are
                // mutually exclusive, with no level condition.
                dailyTaskValue.text = (task as FTaskNeedShowInGame).showProcessNum + "/" + task.net.iTotalNum;
                dailyTaskDone.SetActive((task as FTaskNeedShowInGame).showProcessNum >= task.net.iTotalNum);
                dailyTaskValue.gameObject.SetActive((task as FTaskNeedShowInGame).showProcessNum < task.net.iTotalNum);
                break;
            case (int)tdrStruct.TaskType.PVPKillMonsterNum:
                // This type displays the server's iProgresssNum instead of showProcessNum.
                dailyTaskValue.text = task.net.iProgresssNum + "/" + task.net.iTotalNum;
                dailyTaskDone.SetActive(task.net.iProgresssNum >= task.net.iTotalNum);
                dailyTaskValue.gameObject.SetActive(task.net.iProgresssNum < task.net.iTotalNum);
                break;
            default:
                FDebug.LogError("task type is error:" + task.cfg.iDailyTypeID);
                break;
        }
    }

    void InitShowInfo()
    {
        // The slider and the input system are both set from the saved move factor before any mode
        // text is filled.
        InitInputParam();
        // The new challenge mode is the first branch of the else-if chain below, so no later
        // branch runs with it. Its own Init call sets the level name and shows the daily task.
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            InitNewChlgShowInfo();
        }
        else if (FChallengeManager.IsChlging)
        {
            InitChlgShowInfo();
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            InitPVPShowInfo();
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // Team PVE first gets the normal level labels, then InitTeamPVEDesc overrides the task
            // area and the titles.
            InitLevelShowInfo();
            InitTeamPVEDesc();
        }
        else
        {
            InitLevelShowInfo();
            CheckIsTurorialLevel();
        }
    }

    void InitInputParam()
    {
        // Keeps the slider and the input system in step with the stored setting, so the first
        // OnValueChange continues from the same value.
        ctrlSlider.value = FSystemSetting.MoveInputFactor;
        FGameRoot.Instance.inputSystem.AdjustCtrlFactor(FSystemSetting.MoveInputFactor);
    }

    void InitLevelShowInfo()
    {
        int cur_lID = FGlobalMiscData.ProgressInfo.CurLevelID;
        FSubLevel level = FSectionMgr.Instance.GetSublevel(cur_lID);
        if (level != null)
        {
            // Builds "[chapter-sub name]". Example: chapter 3 and subLevelId 1020005 give 1020005
            // % 1000 % 1000 = 5, so the label reads "[3-5 name]".
            levelName.text = "[";
            // For these four fixed level IDs, only "[name]" is shown, without chapter or sublevel
            // numbers.
            if (cur_lID != 1000001 && cur_lID != 1000002 && cur_lID != 1000003 && cur_lID != 1000004)
            {
                levelName.text += FGlobalMiscData.ProgressInfo.CurChapterIndex.ToString() + "-";

                if (level.isElite)
                {
                    // Elite levels are numbered from requiredSubLevelID through a pop message
                    // format instead of their own subLevelId.
                    levelName.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), level.requiredSubLevelID % 1000 % 1000);
                }
                else
                {
                    levelName.text += (level.subLevelId % 1000 % 1000).ToString() + " ";
                }
                
            }
            levelName.text += level.name + "]";
            descTitle.text = FTableMgr.Instance.GetPopMsgStr(223);
            // descTitle2 is optional and always mirrors descTitle.
            if(descTitle2 != null)
                descTitle2.text = descTitle.text;
        }
        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(224);
        }
        normalTask.SetActive(true);
        levelName.gameObject.SetActive(true);
    }

    void InitChlgShowInfo()
    {
        if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            this.levelName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(216), (FChallengeManager.levels4Show.passedIdx + 2).ToString());
        }
        else
        {
            this.levelName.text = FTableMgr.Instance.GetPopMsgStr(217);
        }

        // Challenge modes use the daily task block, so every normal task label is hidden.
        for (int i = 0; i < taskList.Length; ++i)
        {
            taskList[i].gameObject.SetActive(false);
        }
        descTitle.text = FTableMgr.Instance.GetPopMsgStr(220);
        if (descTitle2 != null)
            descTitle2.text = descTitle.text;
        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(224);
        }
        chlgScore.gameObject.SetActive(true);
        levelName.gameObject.SetActive(true);
        dailyTask.SetActive(true);
    }

    void InitNewChlgShowInfo()
    {
        if (!FChallengeNewManager.Instance.IsCurrentAwardLevel())
        {
            this.levelName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(216), (FChallengeNewManager.Instance.CurrentBattleLevelIndex + 1).ToString().ToString());
        }
        else
        {
            this.levelName.text = FTableMgr.Instance.GetPopMsgStr(217);
        }

        for (int i = 0; i < taskList.Length; ++i)
        {
            taskList[i].gameObject.SetActive(false);
        }
        descTitle.text = FTableMgr.Instance.GetPopMsgStr(220);
        if (descTitle2 != null)
            descTitle2.text = descTitle.text;
        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(224);
        }
        chlgScore.gameObject.SetActive(true);
        levelName.gameObject.SetActive(true);
        dailyTask.SetActive(true);
    }

    void InitPVPShowInfo()
    {
        descTitle.text = FTableMgr.Instance.GetPopMsgStr(221);
        if (descTitle2 != null)
            descTitle2.text = descTitle.text;
        dailyTask.SetActive(true);
        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(225);
        }
    }

    void OnQuit(GameObject go)
    {        
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // Team PVE and matched PVP both use QuitTeamPveDoubleCheck as the confirmation
            // callback; the game ends only if the player confirms.
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(QUIT_MULTI_PVE_DOUBLE_CHECK_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, QuitTeamPveDoubleCheck);
        }
        else if(FGlobalMiscData.Instance.IsPVPMode() && !FPVPManger.Instance.RoomMgr.IsInManualRoom() && !FPVPManger.Instance.IsObMode() && !FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(50208), POPMSG_TYPE.OK_NO, string.Empty, QuitTeamPveDoubleCheck);
        }
        else
        {
            QuitGame();
        }

    }

    public void QuitTeamPveDoubleCheck(bool isQuit)
    {
        // A refusal does nothing, and the pause panel stays open.
        if(isQuit)
        {
            QuitGame();
        }

    }

    /// <summary>
    /// 退出游戏操作
    /// </summary>
    void QuitGame()
    {
        // These three end-of-logic steps run for every branch below, including the challenge
        // branches that return early.
        FGlobalMiscData.Instance.OnGameLogicEnd();
        FGlobalMiscData.Instance.CalcuPauseTime();
        FTaskManager.NotifyGameEnd(null);
        if (FChallengeManager.IsChlging)
        {
            // In the old challenge mode the panel is hidden before the guard, so it closes even
            // when no end request is sent.
            isPause = false;
            gameObject.SetActive(false);
            if (FGameManager.Instance != null)
            {
                // During a revive pause or while the end result is shown, no end request is sent.
                if (FGameManager.Instance.IsInChlgRevivePause || FGameManager.Instance.IsInChlgEndResult)
                {
                    FFileLogger.Log("CHALLENGE: InChlgRevivePause or InChlgEndResult, DO NOT Send ChlgEndReq");
                    return;
                }
                // The score is calculated and the level result saved before ChlgGameEndReq_C2S,
                // and the countdown UI is turned off afterwards.
                FGameManager.Instance.CalculateChlgScoreAndMoney();
                FGameManager.Instance.SaveChlgLevelResult(FChallengeManager.curLevelIdx);
                FGameManager.Instance.ChlgGameEndReq_C2S(false, true);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(false));
            }
        }
        else if (FFestivalManager.IsFestivaling)
        {
            isPause = false;
            gameObject.SetActive(false);
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterFestival);
        }
        else if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            // Unlike the old challenge branch, this guard runs before the panel is hidden, so a
            // blocked quit leaves the panel open.
            if (FChallengeNewManager.Instance.IsInChlgRevivePause || FGameManager.Instance.IsInChlgEndResult)
            {
                FFileLogger.Log("IsChallengeNewMode: InChlgRevivePause or InChlgEndResult, DO NOT Send ChlgEndReq");
                return;
            }
            isPause = false;
            gameObject.SetActive(false);
            FChallengeNewManager.Instance.OnExitChallengeLevel(FGlobalMiscData.ProgressInfo.CurLevelID, false);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(false));
        }
        else
        {
            FPlayerController player = FPlayerController.Instance;
            if (player != null)
            {
                // Any other mode returns to the main menu through the player controller; if no
                // controller exists, nothing more happens.
                player.QuitToMainMenu(EExitGameType.EnterMode);
            }
        }
    }

    void OnContinue(GameObject go)
    {//继续游戏
        isPause = false;
        gameObject.SetActive(false);
        // In the old challenge mode during a revive pause or end result, the panel closes but time
        // is not resumed.
        if (FChallengeManager.IsChlging && FGameManager.Instance != null)
        {
            if (FGameManager.Instance.IsInChlgRevivePause || FGameManager.Instance.IsInChlgEndResult)
            {
                FFileLogger.Log("CHALLENGE: InChlgRevivePause or InChlgEndResult, DO NOT Restore Time");
                return;
            }
        }
        FGameRoot.ResumeGame(1);
        // After ResumeGame, the GamePause event is fired synchronously with no parameters.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameLogicEvent_GamePause, null);
        if (FTestCasePanel.EnableGM && FGameRoot.Instance != null && FGameRoot.Instance.debugPanel != null)
        {
            // With the GM panel enabled, each resume flips the debug HUD's visibility.
            FGameRoot.Instance.debugPanel.ShowHUD = !FGameRoot.Instance.debugPanel.ShowHUD;
        }
    }

    private void OnAdd(GameObject go, bool isPressed)
    {
        // Reacts only to press-down, so each press moves the factor by exactly 0.01 and the
        // release is ignored.
        if (isPressed)
        {
            ctrlSlider.value += 0.01f;
            OnValueChange();
        }
    }

    private void OnSub(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            ctrlSlider.value -= 0.01f;
            OnValueChange();
        }
    }

    public void OnValueChange()
    {
        // The label shows the factor times 100, truncated toward zero. Example: 0.456 is shown as
        // 45.
        ctrlValue.text = ((int)(ctrlSlider.value * 100)).ToString();
        // The new factor is saved to the settings first and then pushed to the input system.
        FSystemSetting.MoveInputFactor = ctrlSlider.value;
        FGameRoot.Instance.inputSystem.AdjustCtrlFactor(FSystemSetting.MoveInputFactor);
    }

    void CheckIsTurorialLevel()
    {
        FSubLevel lvlInfo= null;
        // In these four fixed levels, quitting and the control slider are removed, and Continue is
        // centred by setting its local x to 0.
        if (FGlobalMiscData.ProgressInfo.CurLevelID == 1000001 || FGlobalMiscData.ProgressInfo.CurLevelID == 1000002 || FGlobalMiscData.ProgressInfo.CurLevelID == 1000003 || FGlobalMiscData.ProgressInfo.CurLevelID == 1000004)
        {
            buttonQuit.gameObject.SetActive(false);
            ctrlSlider.gameObject.SetActive(false);

            Vector3 new_position = buttonContinue.transform.localPosition;
            new_position.x = 0;
            buttonContinue.transform.localPosition = new_position;

            for (int i = 0; i < taskList.Length; ++i)
            {
                taskList[i].gameObject.SetActive(false);
            }

            // The level description replaces the hidden task labels, but only if the sublevel is
            // found.
            lvlInfo = FGameRoot.Instance.sectionMgr.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (lvlInfo != null)
            {
                turorialTask.gameObject.SetActive(true);

                turorialTask.text = lvlInfo.desc;
            }
        }
    }
    void InitTeamPVEDesc()
    {
        for (int i = 0; i < taskList.Length; ++i)
        {
            // Unlike the other loops over taskList, this one tolerates empty slots.
            if (taskList[i])
            {
                taskList[i].gameObject.SetActive(false);
            }
        }

        // The description comes from the team PVE map ID instead of the progress level ID, and the
        // level name is cleared so that only this text shows.
        FSubLevel lvlInfo = FGameRoot.Instance.sectionMgr.GetSublevel(FTeamPVEMgr.Instance.curMapID);
        if (lvlInfo != null && turorialTask)
        {
            turorialTask.gameObject.SetActive(true);
            turorialTask.text = lvlInfo.desc;
            levelName.text = string.Empty;
        }

        if (TitleLabel != null)
        {
            TitleLabel.text = FTableMgr.Instance.GetPopMsgStr(226);
        }
        if (descTitle)
        {
            descTitle.text = FTableMgr.Instance.GetPopMsgStr(227);
        }
        if (descTitle2 != null)
            descTitle2.text = descTitle.text;
    }
    void InitAlarmInfo()
    {
        // 0 means no alarm style; it stays 0 when FAlarmMgr has no instance.
        tdrStruct.RandTaskType alarmStyle = 0;

        if (FAlarmMgr.Instance != null)
        {
            alarmStyle = FAlarmMgr.Instance.GetAlarmTaskStyle();
        }
        
        // The alarm tab is hidden when there is no style or the style does not match the mode:
        // TEAM_PVE for team PVE, PVP for PVP, CHLG for either challenge mode, and SinglePVE for
        // level mode.
        if (FAlarmMgr.Instance == null ||alarmStyle == 0 ||
            (FGlobalMiscData.Instance.IsTeamPVEMode() && alarmStyle != tdrStruct.RandTaskType.TEAM_PVE) ||
            (FGlobalMiscData.Instance.IsPVPMode() && alarmStyle != tdrStruct.RandTaskType.PVP) ||
            ((FGlobalMiscData.Instance.IsChallengeNewMode() || FGlobalMiscData.Instance.IsChlgMode()) && alarmStyle != tdrStruct.RandTaskType.CHLG) ||
            (FGlobalMiscData.Instance.IsLevelMode() && alarmStyle != tdrStruct.RandTaskType.SinglePVE))
        {
            if (togAlarm != null)
            {
                togAlarm.SetActive(false);
            }
            if (alarmPanel != null)
            {
                alarmPanel.SetActive(false);
            }
            return;
        }

        // Every alarm label is hidden first, so slots without a task stay hidden after this open.
        if (alarmTaskDesc != null && alarmTaskDesc.Length > 0)
        {
            for (int i = 0; i < alarmTaskDesc.Length; i++)
            {
                if (alarmTaskDesc[i] != null)
                {
                    alarmTaskDesc[i].gameObject.SetActive(false);
                }
            }
        }
        if (alarmTaskState != null && alarmTaskState.Length > 0)
        {
            for (int i = 0; i < alarmTaskState.Length; i++)
            {
                if (alarmTaskState[i] != null)
                {
                    alarmTaskState[i].gameObject.SetActive(false);
                }
            }
        }

        List<FRandTask> taskList = FAlarmMgr.Instance.listTask;
        if (taskList == null ||taskList.Count == 0)
        {
            return;
        }

        // Task i fills label i, tasks beyond the label count are ignored, and a null task leaves
        // its slot hidden.
        for (int i = 0; i < taskList.Count; i++)
        {
            FRandTask task = taskList[i];
            if (task == null)
            {
                continue;
            }
            if (alarmTaskDesc != null && i < alarmTaskDesc.Length && alarmTaskDesc[i] != null)
            {
                try
                {
                    // If formatting with iParam2 throws, the error is logged and the unformatted
                    // content is shown instead.
                    alarmTaskDesc[i].text = string.Format(FTableMgr.BytesToString(ref task.cfg.szContent), task.cfg.iParam2);
                }
                catch (System.Exception ex)
                {
                    FDebug.Log("FGamePause::set alarmTaskDesc error. szContent:" + FTableMgr.BytesToString(ref task.cfg.szContent) + "iParam2:"+task.cfg.iParam2 + " exception:" + ex.ToString());
                    alarmTaskDesc[i].text = FTableMgr.BytesToString(ref task.cfg.szContent);
                }
                
                alarmTaskDesc[i].gameObject.SetActive(true);
            }
            if (alarmTaskState != null && i < alarmTaskState.Length && alarmTaskState[i] != null)
            {
                // The state label picks between two pop message strings, depending on task.state.
                bool taskState = task.state;
                if (taskState)
                {
                    alarmTaskState[i].text = FTableMgr.Instance.GetPopMsgStr(700527);
                }
                else
                {
                    alarmTaskState[i].text = FTableMgr.Instance.GetPopMsgStr(207);
                }

                alarmTaskState[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Shows the panel that matches the clicked tab and hides the other one; any other object only
    /// gets its toggle set.
    /// </summary>
    void OnTogglePanelClick(GameObject btn)
    {
        if (btn == null) return;

        if (btn == togNormal)
        {
            if (normalPanel != null)
            {
                normalPanel.SetActive(true);
            }
            if (alarmPanel != null)
            {
                alarmPanel.SetActive(false);
            }
        }
        else if (btn == togAlarm)
        {
            if (normalPanel != null)
            {
                normalPanel.SetActive(false);
            }
            if (alarmPanel != null)
            {
                alarmPanel.SetActive(true);
            }
        }
        if (btn != null)
        {
            // Setting the UIToggle keeps the tab's checked look in step with the panel, which
            // matters when Show calls this method directly.
            UIToggle toggle = btn.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.value = true;
            }
        }
    }

    #region IEventListener

    public virtual void AttachEvent()
    {
        // Subscribed from Awake until OnDestroy, so pause events arrive even while the panel is
        // hidden.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.ClientLogicEvent_PauseGame);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ClientLogicEvent_PauseGame);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // The pause is ignored during a revive pause in either challenge mode and while a
            // challenge end result is shown.
            case FEventDefine.ClientLogicEvent_PauseGame:
                {
                    if (FChallengeManager.IsChlging && FGameManager.Instance != null && FGameManager.Instance.IsInChlgRevivePause)
                    {
                        return false;
                    }
                    else if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsInChlgRevivePause)
                    {
                        return false;
                    }
                    FFileLogger.Log("FGamePause.OnFireEvent IsChlging is " + FChallengeManager.IsChlging);
                    if (FGameManager.Instance != null)
                    {
                        FFileLogger.Log("FGamePause.OnFireEvent IsInChlgEndResult is " + FGameManager.Instance.IsInChlgEndResult);
                    }
                    else
                    {
                        FFileLogger.Log("FGamePause FGameManager.Instance is Null");
                    }
                    if ((FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode()) && FGameManager.Instance != null && FGameManager.Instance.IsInChlgEndResult)
                    {
                        return false;
                    }

                    
                    // Only standalone PVE forwards the event, and only while the game has not
                    // ended and no challenge message is being retried.
                    if (FGlobalMiscData.Instance.IsStandalonePVEMode())
                    {
                        FPlayerController player = FPlayerController.Instance;
                        if (player != null)
                        {
                            bool isChlgTry = FGameManager.Instance != null ? FGameManager.Instance.isChlgMsgTrying : false;
                            if (!FGlobalMiscData.Instance.bGameEnd && !isChlgTry)
                            {
                                player.OnClickPause();
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
        // Always returns false, whether or not the pause was forwarded.
        return false;
    }

    #endregion IEventListener

    [ContextMenu("SendVoipInGameActiveReq")]
    void SendVoipInGameActiveReq(bool isOpen)
    {
        protocol.CSMatchReq msg = new protocol.CSMatchReq();
        // The operation is set before construct so the request body matches the voice-chat
        // operation; the character ID goes in both the common header and the body.
        msg.chOperation = (sbyte)EMatchOpType.EMT_VOIP_IN_GAME_ACTIVE_REQ;
        msg.stMatchDataReq.construct(msg.chOperation);
        msg.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
        msg.stMatchCommon.wCharacterId = FPlayerController.Instance.CharactorId;

        msg.dwSequence = curSequence++;

        msg.stMatchDataReq.stVoipInGameActiveReq.wCharacterId = FPlayerController.Instance.CharactorId;
        // The flag is encoded as 1 for on and 0 for off.
        msg.stMatchDataReq.stVoipInGameActiveReq.chIsActive = (sbyte)(isOpen ? 1 : 0);

        FMatchMsgManager.Instance.SendMsgToServer((int)protocol.MsgID.E_CS_MATCH, msg);
    }

    void OnToggleClick(GameObject btn)
    {
        // The lock is released by DelayTogClick one second later; Invoke finds it by name, so
        // renaming that method breaks the unlock.
        if(isClick)
        {
            return;
        }
        isClick = true;
        Invoke("DelayTogClick", 1.0f);

        FToggleBtn toggle = btn.GetComponent<FToggleBtn>();
        // The toggle flips locally first; the request is sent only in team PVE and only for the
        // voice-chat toggle.
        toggle.Toggle();
        bool toggleState = toggle.isOpened;
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            if (toggle == togAllowMultiTalk)
            {
                SendVoipInGameActiveReq(toggleState);
            }
        }
    }

    void DelayTogClick()
    {
        isClick = false;
    }

    public void OnMultiTalkExplainBtnClicked()
    {
        MultiTalkExplainLayout.SetActive(true);
    }

    public void OnCloseMulTiTalkExplainBtnClicked()
    {
        MultiTalkExplainLayout.SetActive(false);
    }

    void OnToggleTitleVisibel(GameObject go)
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        Invoke("DelayTogClick", 1.0f);

        FToggleBtn toggle = go.GetComponent<FToggleBtn>();
        toggle.Toggle();
        bool toggleState = toggle.isOpened;
        // The global flag is updated before the event, so listeners read the new value.
        FGlobalMiscData.IsAtGameShowTitle = toggleState;        
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ClientLogicEvent_ChangeAllTitleState, null);
    }

    void OnBahamute(GameObject go)
    {
        // Opens a fixed web page in the system browser.
        Application.OpenURL("http://forum.gamer.com.tw/A.php?bsn=28690");
    }

    public void onAndroidBackButtonClicked()
    {
        // Behaves exactly like pressing Continue; null is passed because OnContinue never reads
        // its argument.
        OnContinue(null);
    }
}
