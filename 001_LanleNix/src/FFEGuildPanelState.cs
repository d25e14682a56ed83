/*
 * Drives the guild main panel as a front-end state and keeps its member-list view across visits.
 * On exit, SaveData snapshots into FFEStateManager whether the member list is open, its tab, its
 * right-border item index, and the scroll view's clip offset and position. On entry, LoadData
 * reads that snapshot back and OnEnter reopens the member list where it was. While active, the
 * state listens for guild events and refreshes the matching parts of the main panel. A true exit
 * parameter leaves the panel shown, and a set isFired flag sends the view straight back to the
 * main page.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 公会面板 状态
/// </summary>
public class FFEGuildPanelState : FFEStateBase
{

    /// <summary>
    /// Snapshot set only by LoadData and read in OnEnter. SaveData builds its own local copy and
    /// does not assign this field.
    /// </summary>
    private FGuildStateData data;

    /// <summary>
    /// Per-visit view data stored through SaveCurStateData. Any field SaveData cannot fill keeps
    /// the default declared here, for example listEndIndex 0 and the Job tab.
    /// </summary>
    public class FGuildStateData
    {
        public object paramEnter;
        public int listEndIndex = 0;
        public bool isOpenMember = false;
        public Vector2 clipOffset;
        public Vector3 svLocalPos;
        public FUIGuildMemberPanel.TogState memberTogState = FUIGuildMemberPanel.TogState.Job;
    }

    public FFEGuildPanelState()
    {
            
    }


    public override bool OnEnter()
    {
        // When isFired is set, no UI work is done: the state resets to the main page, clears the
        // flag and still reports success.
        if (FGuildManager.Instance.isFired)
        {
            FFEStateManager.Instance.ResetState(typeof(FFEMainPageState));
            FGuildManager.Instance.isFired = false;
            return true;
        }

        if (null == FFrontEndHUD.Instance)
        {
            return false;
        }

        if (null == FGuildManager.Instance)
        {
            return false;
        }

        // LoadData must run before the panel is shown, since it may replace paramEnter and
        // supplies the data read just below.
        LoadData();

        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
            
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(204),null );
        }

        FFrontEndHUD.Instance.GuildMainPanel.Show();
        // The member list is restored only if it was open at the last save. For example, a save
        // with listEndIndex 12 reopens the saved tab, sets listMoveIndex to 12 and moves the
        // scroll view back to the saved clip offset and local position.
        if (data != null && data.isOpenMember)
        {
            FFrontEndHUD.Instance.GuildMainPanel.HandOpenGuildMember(data.memberTogState);
            if(FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel != null)
            {
                FScrollView sv = FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel.scrollView;
                FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel.listMoveIndex = data.listEndIndex;
                if (sv != null)
                {
                    sv.MoveScrollView(data.clipOffset, data.svLocalPos);
                }
            }
        }

        return true;
    }

    public override void OnExit()
    {
        // Saving happens before the paramExit check, so the snapshot is kept even when the panel
        // stays open.
        SaveData();

        // When set, paramExit must unbox to bool. A value of true skips all hiding and leaves the
        // main panel, the top-left bar and chat as they are.
        if (null != paramExit)
        {
            if ((bool)paramExit)
                return;
        }

        if (FFrontEndHUD.Instance._guildMainPanel != null)
        {
            FFrontEndHUD.Instance.GuildMainPanel.gameObject.SetActive(false);
        }

        if(FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
        if (FFrontEndHUD.Instance._chatPanel != null)
        {
            FFrontEndHUD.Instance._chatPanel.Hide();
        }
    }


    /// <summary>
    /// Registers eleven keys, eight with AttachListenerNow and three with AttachListenerNext.
    /// DetachEvent removes the same keys with the matching Now or Next call.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_DIALOG_CLOSE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE_ALL);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE);

        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_GUILD_ADD_MEMBER_APPLY_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_GUILD_DILATATION_POINT_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGVT_GUILD_USE_DILATATION_POINT);

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_DIALOG_CLOSE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE_ALL);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE);

        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.EGVT_GUILD_ADD_MEMBER_APPLY_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.EGVT_GUILD_DILATATION_POINT_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.EGVT_GUILD_USE_DILATATION_POINT);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD);
    }

    /// <summary>
    /// Maps each key to a refresh on the main panel. Most cases are guarded by the _guildMainPanel
    /// field, so nothing runs before the panel exists. It returns false for every key.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance.GuildMainPanel.RefreshMemberData();
                    FFrontEndHUD.Instance.GuildMainPanel.RefreshBaseInfo();
                }
                break;
            case FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance.GuildMainPanel.RefreshBaseInfo();
                }
                break;
            case FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance._guildMainPanel.RefreshMemberData();
                }
                break;
            // Unlike the other cases, this one needs no panel: it resets to the main page and
            // clears isFired, the same handling the dialog state gives this event.
            case FEventDefine.EGVT_GUILD_DIALOG_CLOSE:
                FFEStateManager.Instance.ResetState(typeof(FFEMainPageState));
                FGuildManager.Instance.isFired = false;
                break;
            // param1 must unbox to ulong; it is passed to RefreshMemberItemOne.
            case FEventDefine.EGVE_GUILD_MEMBER_ITEM_STATE_UPDATE_ALL:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance._guildMainPanel.RefreshMemberItemOne((ulong)param1);
                }
                break;
            case FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance._guildMainPanel.RefreshApplyDot();
                }
                break;
            case FEventDefine.EGVT_GUILD_ADD_MEMBER_APPLY_UPDATE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance._guildMainPanel.RefreshShareBtn();
                }
                break;
            case FEventDefine.EGVT_GUILD_DILATATION_POINT_UPDATE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance.GuildMainPanel.RefreshBaseInfo();
                }
                break;
            // After the member count, the dilatation points and the dilatation panel are
            // refreshed, a positive int in param1 shows message 700447 formatted with that number.
            // For example, 3 fills the format argument with 3, while 0, a negative value or null
            // shows no tip.
            case FEventDefine.EGVT_GUILD_USE_DILATATION_POINT:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance._guildMainPanel.RefreshMemberNum();
                    FFrontEndHUD.Instance._guildMainPanel.RefreshDilatationPoint();

                    if(FFrontEndHUD.Instance._guildMainPanel.guildDilatationPanel != null)
                    {
                        FFrontEndHUD.Instance._guildMainPanel.guildDilatationPanel.RefreshPanel();

                        if(null != param1)
                        {
                            int num = (int)param1;
                            if(num >0)
                            {
                                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700447), num), 2f, 0f, 0f);
                            }
                        }
                    }
                }
                break;
            // Both gift events only update the gift point display, and only while the main panel
            // is active.
            case FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT:
                if(null != FFrontEndHUD.Instance._guildMainPanel)
                {
                    if(FFrontEndHUD.Instance._guildMainPanel.gameObject.activeSelf)
                    {
                        FFrontEndHUD.Instance._guildMainPanel.RefreshGiftPoint();
                    }
                }
                break;
            case FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD:
                if (null != FFrontEndHUD.Instance._guildMainPanel)
                {
                    if (FFrontEndHUD.Instance._guildMainPanel.gameObject.activeSelf)
                    {
                        FFrontEndHUD.Instance._guildMainPanel.RefreshGiftPoint();
                    }
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Takes whatever the state manager holds for the current state. Only an FGuildStateData is
    /// accepted, replacing data and paramEnter; anything else leaves both unchanged.
    /// </summary>
    private void LoadData()
    {
        object state1 = FFEStateManager.Instance.LoadCurStateData();
        if (null != state1)
        {
            if (state1 is FGuildStateData)
            {
                data = state1 as FGuildStateData;
                paramEnter = data.paramEnter;
            }
        }
    }

    /// <summary>
    /// Always saves a new snapshot. Without a HUD, main panel or member panel, only paramEnter is
    /// kept and every other field stays at its default.
    /// </summary>
    private void SaveData()
    {
        FGuildStateData data = new FGuildStateData();
        data.paramEnter = paramEnter;
        if(FFrontEndHUD.Instance != null)
        {
            if(FFrontEndHUD.Instance.GuildMainPanel != null)
            {
                if(FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel != null)
                {
                    data.isOpenMember = FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel.gameObject.activeSelf;

                    FScrollView sv = FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel.scrollView;
                    // The index, tab, clip offset and position are captured only inside this
                    // scroll-view check, so without a scroll view they keep their defaults even if
                    // the member list was open.
                    if(sv != null)
                    {
                        data.listEndIndex = sv.GetRightBorderItemIndex();

                        data.memberTogState = FFrontEndHUD.Instance.GuildMainPanel.guildMemberPanel.curState;
                        data.clipOffset = sv.panel.clipOffset;
                        data.svLocalPos = sv.scrollView.transform.localPosition;

                    }
                }
            }
        }

        FFEStateManager.Instance.SaveCurStateData(data);
    }

    /// <summary>
    /// Back button handler installed in OnEnter. It resets to FFEMainPageState instead of calling
    /// ExitState as the recommended-list state does.
    /// </summary>
    private void OnBackToLastMenu()
    {
        FFEStateManager.Instance.ResetState(typeof(FFEMainPageState));
    }
}
