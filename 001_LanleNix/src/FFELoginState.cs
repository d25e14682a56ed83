using UnityEngine;

/// <summary>
/// Front-end state for login. On first entry it marks the player logged in and shows the channel
/// panel. Once a channel is chosen, OnUpdate polls the login manager each frame until the weekly
/// and monthly sign-in data are ready, then replaces this state with the main page. On later
/// entries it goes straight to the main page. RefreshData sends a one-time batch of lobby requests,
/// task notifications and timers.
/// </summary>
public class FFELoginState : FFEStateBase
{
    /// <summary>
    /// Guards RefreshData so its requests run at most once per instance of this state.
    /// </summary>
    private bool isRefreshData = false;
    /// <summary>
    /// Set by the channel-change event; until then OnUpdate does nothing.
    /// </summary>
    private bool loginEnable;
    /// <summary>
    /// Readiness flags set in OnUpdate and never cleared here, so once true they stay true.
    /// </summary>
    private bool weekSignEnable;
    private bool monthSignEnable;

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_CONNECT_TO_SERVER);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_CREATE_ROLE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_CHANGE_CHN);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_CREATE_ROLE_OPEN);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_OPEN_LOGIN);
        FGameRoot.rootEventDispatcher.UpdateTree();
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_CONNECT_TO_SERVER);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_CREATE_ROLE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_CHANGE_CHN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_CREATE_ROLE_OPEN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_OPEN_LOGIN);
    }

    public override void OnUpdate()
    {
        if (loginEnable)
        {
            // Weekly data that is unclaimed with at least one login day needs the reward data
            // before it counts as ready; any other case, including no weekly data yet, counts as
            // ready at once. For example, iReceived 0 and iLoginDay 3 with a null reward keeps
            // waiting.
            if (FGameRoot.Instance.loginMgr.weekSignData != null && FGameRoot.Instance.loginMgr.weekSignData.iReceived == 0 && FGameRoot.Instance.loginMgr.weekSignData.iLoginDay >= 1)
            {
                if (FGameRoot.Instance.loginMgr.weekSignReward != null)
                {
                    weekSignEnable = true;
                }
            }
            else
            {
                weekSignEnable = true;
            }

            if (FGameRoot.Instance.loginMgr.monthSignInfo != null)
            {
                monthSignEnable = true;
            }

            // The main page replaces this state only when both flags are set, and this is checked
            // again every frame until then.
            if (weekSignEnable == true && monthSignEnable == true)
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.EnterInit);
            }
        }
    }

    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
        // Disables the pop-up UI manager on entry; this state does not enable it again.
        FGameRoot.Instance.popUIMgr.Disable();
        
        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
        
        // First login resets the exit-game type so no earlier exit action carries over, marks the
        // login done, and shows the channel panel. A later entry goes to the main page and
        // refreshes data.
        if (!FGlobalMiscData.Instance.isLogin)
        {
            FGlobalMiscData.Instance.exitGameType = EExitGameType.None;
            FGlobalMiscData.Instance.isLogin = true;
            FFrontEndHUD.Instance.channelPanel.Show();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.EnterInit);
            RefreshData();
        }
        
        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance._channelPanel)
        {
            FFrontEndHUD.Instance.channelPanel.Close();
        }
        if (FFrontEndHUD.Instance._createRolePanel)
        {
            FFrontEndHUD.Instance.createRolePanel.Close();
        }
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // Events carrying a match connection in param2 are logged and ignored before the key is
        // looked at.
        if (param2 is FMatchGCPConnection)
        {
            FDebug.LogWarning(this + " Received PVPConnectionMsg, param2=" + param2+",key="+key);
            return false;
        }
        switch (key)
        {
            case FEventDefine.UIEVENT_CONNECT_TO_SERVER:
                FGameRoot.Instance.loginMgr.Login(ELoginType.Connect_Login);
                break;

            case FEventDefine.UIEVENT_CREATE_ROLE:
                // param1 is cast to string and passed on.
                FGameRoot.Instance.loginMgr.HandleCreateRoleReq((string)param1);
                break;

            case FEventDefine.UIEVENT_CHANGE_CHN:
                // Stores the channel picked on the channel panel, then turns on OnUpdate polling
                // and the one-time refresh.
                FGlobalMiscData.LastLoginId = FFrontEndHUD.Instance.channelPanel.curSelectChnId;
                loginEnable = true;
                RefreshData();
                break;

            case FEventDefine.UIEVENT_CREATE_ROLE_OPEN:
                if (FFrontEndHUD.Instance.createRolePanel != null)
                {
                    FFrontEndHUD.Instance.createRolePanel.Show();
                }
                break;

            case FEventDefine.UIEVENT_OPEN_LOGIN:
                break;
        }
        return false;
    }

    private void RefreshData()
    {
        // Requests are sent only once and only when NET_TOGGLE is on. With it off nothing is sent
        // and isRefreshData stays false, so a later call can still run them.
        if (isRefreshData == false && LoginControl.NET_TOGGLE)
        {
            isRefreshData = true;
            FGameRoot.Instance.lotteryMgr.HandleLotteryRoleInfoReq();
            FGameRoot.Instance.idipActiveMgr.HandleActityReq(0);

            // Fires one asynchronous daily-task notification per id in this list, nine in all.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 36, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 37, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 33, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 38, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 34, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 35, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 30, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 31, null, null, true), null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, 39, null, null, true), null);
            
            FGameRoot.Instance.businessMgr.StartShopItemStateTimer();
            FFestivalManager.Instance.StartFestivalReqTimer();
            
            //start to update idip by ten minutes
            FWelfareMgr.Instance.StartUpdateIdipByTenMin();
            FMailManager.Instance.PopWaitMail();
        }
    }
}
