/*
 * Shows the list of friends who can be hired as battle helpers before a stage, lets the player
 * pick one, and starts the stage along the path the current game mode needs. Show resets the
 * selection and the click lock, and rebuilds infolist from the friend manager's power-rank list
 * followed by filtered recommended friends. It then binds infolist to the scroll view, whose items
 * report picks through SetSelectedFriendGid. OnClickEnterGame checks the selection and the lock,
 * then after the curtain calls EnterGame, which either sends a hire or start request or enters
 * directly. Server replies come back through OnFireEvent, which continues to DoEnterGame or
 * releases the lock. curSelectedFriendGid, curSelectItem and isClickStart are shared by all of
 * these paths.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using protocol;

public class FHireFriendPanel : MonoBehaviour, IEventListener
{
    public UIButton ButtonEnterGame;
    public GameObject btnOK;
    public FScrollView scrollView;
    public UISprite scrollViewBG;
    public TweenPosition twnPosSV;
    [Tooltip("点击特效")] public GameObject EffectClick;
    [Tooltip("游客帐号提示")]
    public UILabel LabelGuestTips;
    public GameObject friendPanel; //好友界面

    /// <summary>
    /// Cached in Awake; DoEnterGame does nothing past its logging and setup when this is null.
    /// </summary>
    FFrontEndHUD mHUD;
    /// <summary>
    /// Rebuilt on every RefreshFriendList; UpdateItemByIndex indexes it directly, so the count
    /// bound to the scroll view must match its size.
    /// </summary>
    List<protocol.PowerRankExt> infolist;           //手动组装的Friends列表， 包括系统自带的hiredList
    /// <summary>
    /// Zero means no helper chosen; set by SetSelectedFriendGid and overwritten by the gid carried
    /// in the hire-success event.
    /// </summary>
    ulong curSelectedFriendGid = 0;                 //当前选中的好友GID
    FHireFriendItem curSelectItem = null;           //选择的好友movie Item
    /// <summary>
    /// InitPos replaces the default with the slide tween's duration plus 0.1 seconds.
    /// </summary>
    float refreshSVDelay = 0.5f;                    //因为滑动列表item之后有一层遮罩要移动，SV内容尺寸有变化，所有要延时刷一次
    /// <summary>
    /// Set by InitPos in Start; until then OnEnable does not replay the slide tween, so the first
    /// showing uses the tween InitPos starts itself.
    /// </summary>
    bool isInitPos = false;
    [HideInInspector]
    public bool isClickStart = false;  //是否点击了开始按钮，防止重复点击    

    #region init
    /// <summary>
    /// Events are attached here and detached only in OnDestroy, so the panel keeps receiving them
    /// while hidden; the tween stays off until InitPos has adjusted its positions.
    /// </summary>
    void Awake()
    {
        mHUD = FFrontEndHUD.Instance;
        mHUD.hireFriendPanel = this;
        twnPosSV.enabled = false;
        AttachEvent();
        Hide();

        if (LabelGuestTips)
        {
            LabelGuestTips.gameObject.SetActive(false);
        }        
    }

    void OnEnable()
    {
        // The back button callback is rebound to OnReturn every time the panel becomes active,
        // since other panels share the same left-top panel.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(292));
        }
        //展示动画
        if (isInitPos)
        {
            // Rewinding first makes the slide-in play from its start on every re-enable, not just
            // the first one.
            twnPosSV.ResetToBeginning();
            twnPosSV.enabled = true;
        }
    }

    /// <summary>
    /// 用于调整ScrollView位置
    /// </summary>
    void Start()
    {
        // Start runs once per object, so the width and clip offsets are applied only one time.
        InitPos();
    }

    void OnDestroy()
    {
        DetachEvent();
        // The back-reference is cleared only while the HUD singleton still exists.
        if(FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.hireFriendPanel = null;
        }
    }
    #endregion

    public void Show()
    {
        //进入界面时，检测缓存的节日Mode是否与地图相符合，不相符合则清除掉; 主线/摸金 男孩不需要考虑节日
        FFestivalManager.Instance.Reset();

        //刷新参战助手列表
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            // Both the guest and logged-in branches hide the guest tips label; the only difference
            // is that guests get a scroll view with scrolling disabled.
            if (LabelGuestTips)
            {
                LabelGuestTips.gameObject.SetActive(false);
            }

            if (scrollView && scrollView.scrollView)
            {
                scrollView.scrollView.enabled = false;
            }
        }
        else
        {
            if (LabelGuestTips)
            {
                LabelGuestTips.gameObject.SetActive(false);
            }

            if (scrollView && scrollView.scrollView)
            {
                scrollView.scrollView.enabled = true;
            }
        }//登陆账号时检查好友助手数据； 否则不显示助手好友

        //初始化确定按钮，进关卡按钮
        btnOK.SetActive(false);
        ButtonEnterGame.gameObject.SetActive(true);
        // Expedition mode reached from the team state swaps the enter-game button for the OK
        // button, which only hires the helper and returns.
        if (FGlobalMiscData.Instance.IsExpeditionMode()
            && FFEStateManager.Instance.GetPrevState() == typeof(FFETeamState))
        {
            btnOK.SetActive(true);
            ButtonEnterGame.gameObject.SetActive(false);
        }

        //点击开始按钮特效
        isClickStart = false;
        // Cancelling the pending timeout keeps an earlier click's 10 s timer from clearing the
        // lock during this new showing.
        CancelInvoke("OnClickCoolTimer");

        //reset old data
        curSelectItem = null;
        // The panel and the managers are all reset so a helper picked in an earlier visit is not
        // carried into this stage.
        curSelectedFriendGid = 0;
        FLansquenetManager.Instance.battleFriendId = 0;
        FFriendSysManager.Instance.OnResetHireFriendDeatil();
        FLansquenetManager.Instance.isHireGuangsSuBoy = false;

        //activePanel
        RefreshFriendList();
        // The list is bound before activation, and the scroll view is toggled afterwards so it
        // lays out with the new content.
        gameObject.SetActive(true);

        //与原型不同，可滚动区域是拉出来的，暂用这个方案
        DelayRefreshSV();
    }

    public void Hide()
    {
        // Unused assets are released each time the panel is hidden.
        FGameRoot.UnloadUnusedAssets();

        if (EffectClick)
        {
            EffectClick.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
    #region UI data & events
    /// <summary>
    /// 联系人
    /// </summary>
    private void RefreshFriendList()
    {
        //Copy List，防止批量刷时未更新的当前数据
        infolist = new List<protocol.PowerRankExt>();
        // Only ullGID, iPrice, dwUpTime and iCD are copied into new objects, so the displayed
        // entries are separate from the manager's list.
        for (int i = 0; i < FFriendSysManager.Instance.powerRankList.Count; ++i)
        {
            protocol.PowerRankExt info = new protocol.PowerRankExt();
            info.ullGID = FFriendSysManager.Instance.powerRankList[i].ullGID;
            info.iPrice = FFriendSysManager.Instance.powerRankList[i].iPrice;
            info.dwUpTime = FFriendSysManager.Instance.powerRankList[i].dwUpTime;
            info.iCD = FFriendSysManager.Instance.powerRankList[i].iCD;
            infolist.Add(info);
        }

        // Friends are ordered by CompareFriendPowerFunc, highest combined power and fire score
        // first.
        if (infolist != null && infolist.Count > 0)
        {
            infolist.Sort(CompareFriendPowerFunc);
        }

        //补充圈友助手列表
        List<protocol.FriendNewBaseInfo> recommendHireFriends = FFriendSysManager.Instance.GetRecommendBranchFriendList(RecommendFriendListType.HIRE);
        FFileLogger.Log("[FHireFriendPanel]:RefreshFriendList recommendHireFriends Count = " + recommendHireFriends.Count);
        List<protocol.PowerRankExt> recommendHireFriendInfolist = new List<PowerRankExt>();
        for (int i = 0; i < recommendHireFriends.Count; i++)
        {
            // A recommended entry is dropped and logged if its GID is below 10000, if either info
            // block is missing, or if either name is empty; for example GID 9999 never reaches the
            // list.
            if (recommendHireFriends[i].ullGID < 10000)
            {
                FFileLogger.LogWarning("[FHireFriendPanel]:RefreshFriendList recommendHireFriends GID is Invalid = " + recommendHireFriends[i].ullGID);
                continue;
            }

            if (recommendHireFriends[i].stMsdkFriendInfo == null)
            {
                FFileLogger.LogWarning("[FRankManager]:RefreshFriendList recommendHireFriends msdk is null. GID=" + recommendHireFriends[i].ullGID);
                continue;
            }

            if (recommendHireFriends[i].stRoleBaseInfo == null)
            {
                FFileLogger.LogWarning("[FRankManager]:RefreshFriendList recommendHireFriends stRoleBaseInfo is null. GID=" + recommendHireFriends[i].ullGID);
                continue;
            }

            if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendHireFriends[i].stMsdkFriendInfo.szNickName)))
            {
                FFileLogger.LogWarning("[FRankManager]:RefreshFriendList recommendHireFriends msdk szNickName is empty.GID=" + recommendHireFriends[i].ullGID);
                continue;
            }

            if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendHireFriends[i].stRoleBaseInfo.szName)))
            {
                FFileLogger.LogWarning("[FRankManager]:RefreshFriendList recommendHireFriends stRoleBaseInfo szName is empty.GID=" + recommendHireFriends[i].ullGID);
                continue;
            }

            // Only the GID is stored; the recommended comparer looks up scores by GID.
            protocol.PowerRankExt recomInfo = new PowerRankExt();
            recomInfo.ullGID = recommendHireFriends[i].ullGID;

            recommendHireFriendInfolist.Add(recomInfo);
        }

        //从大到小赛选推荐好友
        recommendHireFriendInfolist.Sort(CompareRecoFriendPowerFunc);

        // Recommended helpers are appended after all friends, so a friend scoring 100 still
        // appears above a recommended helper scoring 5000.
        infolist.AddRange(recommendHireFriendInfolist);       

        //程序自动显示Friend列表，通过UpdateItemByIndex回调刷新数据
        scrollView.BindDataSource(infolist.Count, UpdateItemByIndex);
        
    }
    
    //程序通过这个回调来刷新数据  
    private void UpdateItemByIndex(Transform item, int index)
    {
        // Called for each visible row; SetSelect receives the current gid so a reused row shows
        // the right highlight for whatever entry it now holds.
        FHireFriendItem itemObj = item.GetComponent<FHireFriendItem>();
        if (itemObj != null)
        {
            itemObj.setItemInfo(infolist[index]);
            itemObj.SetSelect(curSelectedFriendGid);
        }
    }
    /// <summary>
    /// 处理玩家的选择 
    /// </summary>
    /// <param name="confirm">确认前往哪个界面</param>
    private void OnUserChoiceProcess(bool confirm)
    {
        // The confirm flag is ignored; any answer to the popup moves to the team state.
        FFEStateManager.Instance.ReplaceState(typeof(FFETeamState), null, null);
    }
    /// <summary>
    /// 点击按钮方法
    /// </summary>
    public void OnClickEnterGame()
    {
        //选择助手界面： 如果没有选择指定助手，不可进行后续操作
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            // Expedition mode needs both a gid and a selected item; otherwise tip 605 is shown for
            // 2 seconds and nothing starts.
            if (curSelectedFriendGid <= 0 || curSelectItem == null)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(605), 2.0f);
                return;
            }
        }

        // The returns below keep this lock; it is released by the 10 s timer, a GameStart_Fail
        // event or the next Show.
        if (isClickStart) { return; }
        isClickStart = true;

        //防止状态出问题导致玩家再也请求不到，设置一个超时时间
        Invoke("OnClickCoolTimer", 10f);

        // When the low-power dialog is needed, the start stops here.
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
        {
            return;
        }
        //进入场景前检测身上武器属性
        int gid = StorageModule.Instance.GetMainRoleGID();
        int curWeaponType = FUIActorUtil.Instance.GetActorWeaponEquipInfo(gid);//当前主武器类型
        // A main weapon type of 1 or 2 stops entry and shows an OK popup whose callback goes to
        // the team state.
        if (curWeaponType == 1 || curWeaponType == 2) {
            string tips = FTableMgr.Instance.GetPopMsgStr(50029);
            tips = string.Format(tips, FTableMgr.Instance.GetPopMsgStr(114));
            FPopMsgMgr.Instance.Show(tips, POPMSG_TYPE.OK, string.Empty, OnUserChoiceProcess);
            return;
        }

        //播放贴在屏幕上的特效
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_Chanllenge_EnterGame, null);
        if (EffectClick)
        {
            EffectClick.gameObject.SetActive(true);
        }

        // 开始出战
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            // The curtain runs for 1.5 s and EnterGame fires 0.3 s into it; without a curtain the
            // click only plays the effect.
            FFrontEndHUD.Instance.uiStageCurtain.PushStageNull(1.5f);
            Invoke("EnterGame", 0.3f);
        }
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    public void OnClickBtnOK()
    {
        // The hire reply arrives as Lobby_Hire_Friend_Success; in expedition mode that handler
        // stores the helper and exits the state.
        if (curSelectedFriendGid != 0)
        {
            FFriendSysManager.Instance.ReqHireFriend(curSelectedFriendGid);
        }
    }

    /// <summary>
    /// True enters the game at once; false switches to the storage state (normal state, major
    /// select mode) and fires the storage tutorial event.
    /// </summary>
    private void OnCheckIsStorageFullCall(bool isTrue)
    {
        if (isTrue)
        {
            EnterGame();
        }
        else
        {
            StorageStatePare passPare = new StorageStatePare();
            passPare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), passPare, null);

            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_HIREFRIENDS_EnterStorage, null);
        }
    }
    #endregion

    #region EnterGame
    /// <summary>
    /// Challenge modes go to gamebleMgr with gid 0 for VS, or to HandleChlgStart. Online non-test
    /// play starts the festival flow, hires the selected helper (continued in OnFireEvent), or
    /// requests a start with no helper. Offline or test-level play enters directly.
    /// </summary>
    void EnterGame()
    {
        FFileLogger.Log("---FHireFriendPanel.EnterGame");

        if (EffectClick)
        {
            EffectClick.gameObject.SetActive(false);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_CLICK_ENTERGAME, null);

        //在这里清除附加属性，包括：IsNeedTest这个变量需要清除掉
        FLansquenetManager.Instance.ClearParallelAttrState();

        if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                FGameRoot.Instance.gamebleMgr.HandleStartGameReq(0);
            }
            else
            {
                HandleChlgStart();
            }
        }
        else
        {
            //按正常好友助手流程进入主线挑战
            if (LoginControl.NET_TOGGLE && !FTestCasePanel.TestLevelData)
            {
                if(FFestivalManager.IsFestivaling)//节日玩法流程
                {
                    if (FFestivalManager.Instance != null)
                    {
                        FFestivalManager.Instance.StartGame(FFestivalManager.EStartGameState.HireFriend, 0);
                        // The gid is handed to the festival manager after its StartGame call.
                        FFestivalManager.Instance.CurSelectedFriendGid = curSelectedFriendGid;
                    }
                }
                else if (curSelectItem != null)
                {
                    FFriendSysManager.Instance.ReqHireFriend(curSelectedFriendGid);
                }
                else
                {
                    FGameRoot.Instance.levelMgr.HandleGameStartReq(0);
                }
            }//联网模式判断
            else
            {
                DoEnterGame();
            }
        }
    }

    /// <summary>
    /// The new challenge mode passes the gid as is, including 0. The older challenge mode hires
    /// first when a helper is chosen and otherwise requests a start with 0.
    /// </summary>
    private void HandleChlgStart()
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.StartGame(curSelectedFriendGid);
        }
        else
        {
            if (curSelectedFriendGid > 0)
            {
                FFriendSysManager.Instance.ReqHireFriend(curSelectedFriendGid);
            }
            else
            {
                FGameRoot.Instance.levelMgr.HandleGameStartReqChlg(0);
            }
        }
    }

    /// <summary>
    /// Releases the click lock and drops any pending timeout so that it cannot fire later.
    /// </summary>
    void OnClickCoolTimer()
    {
        isClickStart = false;
        CancelInvoke("OnClickCoolTimer");
    }

    /// <summary>
    /// Final entry step, reached from Lobby_GameStart_Success or directly when offline. It needs
    /// both the sublevel and the section of the current level ID to exist.
    /// </summary>
    void DoEnterGame()
    {
        //如果是节日，SelectNormalTeamState 已经处理转场进入副本
        if (FFestivalManager.IsFestivaling) return;

        FFileLogger.Log("---FHireFriendPanel.DoEnterGame()");

        FGlobalMiscData.Instance.bEnterFromFrontEnd = true;
        FGlobalPlayerData.Instance.InitLevelItems();

        if (mHUD)
        {
            FSubLevel subLevelData = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            int iSection = FSection.GetSectionIDFromSublevelID(FGlobalMiscData.ProgressInfo.CurLevelID);
            FSection section = FSectionMgr.Instance.GetSection(iSection);

            if (subLevelData != null && section != null)
            {
                // When a story applies, this panel and both side panels are hidden and the story
                // is shown; the level is not entered here.
                if (FGlobalMiscData.ProgressInfo.IsLevelStoryShow(true, FGlobalMiscData.ProgressInfo.CurLevelID))
                {
                    FFileLogger.Log("---FHireFriendPanel.IsLevelStoryShow() = true");

                    mHUD.storyPanel.gameObject.SetActive(true);
                    this.gameObject.SetActive(false);

                    if (mHUD.leftBottomPanel)
                    {
                        mHUD.leftBottomPanel.SetActiveState(false);
                    }
                    if (mHUD.leftTopPanel)
                    {
                        mHUD.leftTopPanel.SetActiveState(false);
                    }

                    mHUD.storyPanel.ShowStory(FGlobalMiscData.ProgressInfo.CurLevelID);
                }
                else
                {
                    // Four fixed level IDs each move a matching waiting tutorial phase to its
                    // active phase before entry; for example level 1001004 in
                    // TUTORIAL_WAITGRENADES turns the tutorial on, marks it PROCESSING and sets
                    // GRENADES_USAGE.
                    FFileLogger.Log("---FHireFriendPanel.IsLevelStoryShow() = false");

                    //update battle state.
                    if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001004 &&
                        FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WAITGRENADES)
                    {
                        FGlobalMiscData.TutorialDisabled = false;
                        FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                        FGlobalMiscData.TutorialPhase = TutorialPhase.GRENADES_USAGE;
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001006 &&
                        FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_FOCUSATTACKWAIT)
                    {
                        FGlobalMiscData.TutorialDisabled = false;
                        FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_FOCUSATTACK;
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001007 &&
                        FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HEALSKILLWAIT)
                    {
                        FGlobalMiscData.TutorialDisabled = false;
                        FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_HEALSKILL;
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001008 &&
                        FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_RPGSKILLWAIT)
                    {
                        FGlobalMiscData.TutorialDisabled = false;
                        FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;
                        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_RPGSKILL;
                    }

                    FGameRoot.Instance.levelMgr.DoEnterGame(true);
                }
            }
            else
            {
                FDebug.LogError("Load Level is null.");
            }
        }
    }
    #endregion

    /// <summary>
    /// Leaves the current front-end state and takes the player back.
    /// </summary>
    void OnReturn()
    {
        FFEStateManager.Instance.ExitState(null, null);
    }

    #region util
    /// <summary>
    /// Ignored while the click lock is held. The previous item gets SetSelect with the new gid so
    /// it can compare and update its highlight; the gid is also mirrored to battleFriendId.
    /// </summary>
    public void SetSelectedFriendGid(FHireFriendItem item, ulong friendGid)
    {
        if (isClickStart) { return; }
        curSelectedFriendGid = friendGid;
        if (curSelectItem != null)
        {
            curSelectItem.SetSelect(friendGid);
        }
        curSelectItem = item;
        FLansquenetManager.Instance.battleFriendId = friendGid;
    }

    /// <summary>
    /// Counts infolist entries whose GID the friend manager reports as a friend, so entries added
    /// from the recommended list only count if IsFriend says so; returns 0 before the first
    /// refresh.
    /// </summary>
    public int GetHireFriendCount()
    {
        if (infolist == null)
        {
            return 0;
        }

        int friendCount = 0;
        for (int i = 0; i < infolist.Count; i++)
        {
            if (infolist[i] == null)
            {
                continue;
            }

            if (FFriendSysManager.Instance.IsFriend(infolist[i].ullGID))
            {
                friendCount++;
            }
        }

        return friendCount;
    }
    #endregion

    #region event interface
    /// <summary>
    /// DetachEvent must remove exactly these seven keys, or the dispatcher keeps a reference after
    /// destruction.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Hire_Friend_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Hire_Friend_Success);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_GameStart_Success);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_UPGRADE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_DELETE);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_GameStart_Fail);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_ChlgSession_Start);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Hire_Friend_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Hire_Friend_Success);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_GameStart_Success);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_FRIEND_UPGRADE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_FRIEND_DELETE);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_GameStart_Fail);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_ChlgSession_Start);
    }

    // 接收事件  
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Returns false for every key.
        switch (key)
        {
            // Received but ignored.
            case LobbyUIEventDefs.Lobby_Hire_Friend_Change:
                break;
            //选择角色
            case LobbyUIEventDefs.Lobby_Hire_Friend_Success:
                // param1 carries the hired gid as a boxed ulong. The first matching mode wins, in
                // this order: expedition, new challenge, challenge, festival, then the normal
                // level start.
                if (param1 != null)
                {
                    curSelectedFriendGid = (ulong)param1;
                    if (FGlobalMiscData.Instance.IsExpeditionMode())
                    {
                        FGameRoot.Instance.expeditionMgr.hireFriend.gid = curSelectedFriendGid;
                        FGameRoot.Instance.expeditionMgr.hireFriend.isBattle = true;
                        FGameRoot.Instance.expeditionMgr.hireFriend.isHire = true;
                        FFEStateManager.Instance.ExitState(null, null);
                    }
                    else if (FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        FChallengeNewManager.Instance.OnStartGameReq(curSelectedFriendGid);
                    }
                    else if (FChallengeManager.IsChlging)
                    {
                        FGameRoot.Instance.levelMgr.HandleGameStartReqChlg(curSelectedFriendGid);
                    }
                    else if (FFestivalManager.IsFestivaling)
                    {
                        FGameRoot.Instance.festivalManager.DoEnterGame();
                    }
                    else
                    {
                        FGameRoot.Instance.levelMgr.HandleGameStartReq(curSelectedFriendGid);
                    }
                }
                break;
            //点击进入按钮
            case LobbyUIEventDefs.Lobby_GameStart_Success:
                DoEnterGame();
                break;

            //请求更新好友列表
            case GameLogicEventDefs.EVENT_FRIEND_UPGRADE:
            case GameLogicEventDefs.EVENT_FRIEND_DELETE:
                // Either friend change rebuilds infolist and rebinds the scroll view.
                RefreshFriendList();
                break;

            case LobbyUIEventDefs.Lobby_GameStart_Fail:
                // A failed start releases the click lock at once, not after the 10 s timeout.
                OnClickCoolTimer();
                break;
            //挑战模式时，点击“开始战斗”
            case LobbyUIEventDefs.Lobby_ChlgSession_Start:
                HandleChlgStart();
                break;

            default:
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Every event key gets the same priority, 0.
        return 0;
    }

    #endregion

    /// <summary>
    /// 刷新SV，将NGUI控件初始化
    /// </summary>
    void InitPos()
    {
        // With offsetW 200, off is 100, so the background widens by 100. Then off becomes 50: the
        // clip region widens by 50, and tween from.x and to.x both become the old from.x minus 50,
        // so x does not change while the tween plays.
        isInitPos = true;
        float off = FLayoutConst.offsetW * 0.5f;
        scrollViewBG.width += (int)off;
        off = off * 0.5f;
        Vector4 vec = scrollView.panel.baseClipRegion;
        vec.z += off;
        scrollView.panel.baseClipRegion = vec;
        twnPosSV.to.x = twnPosSV.from.x = twnPosSV.from.x - off;
        refreshSVDelay = twnPosSV.duration + 0.1f;
        twnPosSV.ResetToBeginning();
        twnPosSV.enabled = true;
    }

    /// <summary>
    /// 延迟刷新ScrollView
    /// </summary>
    void DelayRefreshSV()
    {
        // Turning the scroll view off and on in the same frame reruns its OnDisable/OnEnable, so
        // it rebuilds its layout with the new item count.
        scrollView.gameObject.SetActive(false);
        scrollView.gameObject.SetActive(true);
    }

    /// <summary>
    /// 按照战力与火力之和从高到低排序
    /// </summary>
    public static int CompareFriendPowerFunc(PowerRankExt a, PowerRankExt b)
    {
        // Score is power cast to int plus fire, and higher scores sort first; for example a = 300
        // + 50 = 350 and b = 400 + 0 gives 1, so b goes before a. Equal scores return 0, and
        // List.Sort does not keep their previous order.
        uint aValue = FFriendSysManager.Instance.GetFriendPowerScore(a.ullGID);
        uint bValue = FFriendSysManager.Instance.GetFriendPowerScore(b.ullGID);
        int aFire = FFriendSysManager.Instance.GetFriendFireScore(a.ullGID);
        int bFire = FFriendSysManager.Instance.GetFriendFireScore(b.ullGID);
        int aScore = (int)aValue + aFire;
        int bScore = (int)bValue + bFire;
        if (aScore < bScore)
        {
            return 1;
        }
        else if (aScore > bScore)
        {
            return -1;
        }
        return 0;
    }

    public static int CompareRecoFriendPowerFunc(PowerRankExt a, PowerRankExt b)
    {
        // Same ordering as CompareFriendPowerFunc, but scores come from the recommended-friend
        // lookups.
        uint aValue = FFriendSysManager.Instance.GetRecommendFriendPowerScore(a.ullGID);
        uint bValue = FFriendSysManager.Instance.GetRecommendFriendPowerScore(b.ullGID);
        int aFire = FFriendSysManager.Instance.GetRecommendFriendFireScore(a.ullGID);
        int bFire = FFriendSysManager.Instance.GetRecommendFriendFireScore(b.ullGID);
        int aScore = (int)aValue + aFire;
        int bScore = (int)bValue + bFire;
        if (aScore < bScore)
        {
            return 1;
        }
        else if (aScore > bScore)
        {
            return -1;
        }
        return 0;
    }

    #region 出击按钮处的手指点击引导
    
    /// <summary>
    /// 出击按钮处的手指点击引导
    /// </summary>
    private GameObject _mTutorialHelp = null;

    /// <summary>
    /// An existing finger guide is just reactivated. Otherwise the prefab named by the
    /// UITutorialFingerClick default is loaded and added as a child of the enter button; a missing
    /// button, path or asset returns without showing anything.
    /// </summary>
    public void ShowTutorialTips()
    {
        if (ButtonEnterGame == null)
        {
            return;
        }

        if (_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(true);
            return;
        }

        string resPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
        if (string.IsNullOrEmpty(resPath))
        {
            return;
        }
        var loadReq = FResourceMgr.CreateLoadReq(resPath, ELoadResType.UI_InGame, null, null);
        FResourceMgr.Instance.Load(loadReq, false);
        if (loadReq == null
            || loadReq.asset == null)
        {
            return;
        }
        _mTutorialHelp = NGUITools.AddChild(ButtonEnterGame.gameObject, loadReq.asset as GameObject);
    }

    /// <summary>
    /// Only deactivates the guide, keeping the instance for the next ShowTutorialTips.
    /// </summary>
    public void HideTutoiralTips()
    {
        if (_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the instance and clears the field, so the next ShowTutorialTips loads the prefab
    /// again.
    /// </summary>
    public void DestroyTutorialTips()
    {
        if (_mTutorialHelp)
        {
            GameObject.DestroyObject(_mTutorialHelp.gameObject);
            _mTutorialHelp = null;
        }
    }
    #endregion
}
