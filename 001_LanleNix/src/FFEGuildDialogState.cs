/*
 * Runs the guild pop-up dialog as a front-end state. Entering opens the dialog whose index arrives
 * as the enter parameter, and exiting closes the dialog manager. While the state listens, guild
 * events are forwarded to whichever dialogs exist. AttachEvent and DetachEvent register and remove
 * the same eleven event keys. Nearly every handler first checks that the HUD's _guildDialogManager
 * field is set, and most also test the target dialog object before using it, so events for dialogs
 * not yet created are dropped silently.
 */
using UnityEngine;

/// <summary>
/// 公会弹窗 状态
/// </summary>
public class FFEGuildDialogState : FFEStateBase
{
    /// <summary>
    /// 公会弹窗索引
    /// </summary>
    public enum DialogDefine
    {
        /// <summary>
        /// Members take default values in declaration order, Setting = 0 through SelfGift = 9.
        /// ShowDialog receives these as ints, so reordering or inserting members changes which
        /// dialog a given index opens.
        /// </summary>
        Setting,

        Ranking,

        Notice,

        ApplyList,

        Create,

        Admin,

        IconView,

        Rule,

        Sign,

        SelfGift
    }



    public FFEGuildDialogState()
    {

    }


    /// <summary>
    /// Fails without opening anything when the HUD or guild manager singleton is missing. Otherwise
    /// paramEnter must unbox to int, since it is cast straight to the dialog index.
    /// </summary>
    public override bool OnEnter()
    {

        if (null == FFrontEndHUD.Instance)
        {
            return false;
        }

        if (null == FGuildManager.Instance)
        {
            return false;
        }

        FFrontEndHUD.Instance.GuildDialogManager.ShowDialog((int) paramEnter);
        return true;
    }


    /// <summary>
    /// Closes the manager with no null checks, so this relies on FFrontEndHUD.Instance still being
    /// set when the state exits.
    /// </summary>
    public override void OnExit()
    {
        FFrontEndHUD.Instance.GuildDialogManager.Close();
    }

    public override void AttachEvent()
    {

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_RANK_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_ICON_SELECT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_ADD_MEMBER_TIP);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_LOG_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_DIALOG_CLOSE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_EXPERIENCE_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_REFRESH_PLAYER_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_RANK_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_ICON_SELECT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_ADD_MEMBER_TIP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_LOG_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_DIALOG_CLOSE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_EXPERIENCE_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_REFRESH_PLAYER_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD);
    }

    /// <summary>
    /// Routes each registered key to a refresh on the matching dialog. It returns false for every
    /// key, including keys it does not list.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EGVT_GUILD_RANK_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogRank)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogRank.RefreshGuildRankData();
                    }
                }

                break;
            case FEventDefine.EGVT_REFRESH_PLAYER_INFO:
                // Only a player-info refresh tagged with the value 2 in param1 updates the rank
                // icons, and only while the rank dialog is visible. When param1 is non-null it
                // must unbox to int.
                if (null != param1 && (int)param1 == 2)
                {
                    if (FFrontEndHUD.Instance._guildDialogManager != null)
                    {
                        if (FFrontEndHUD.Instance.GuildDialogManager.DialogRank)
                        {
                            if (FFrontEndHUD.Instance.GuildDialogManager.DialogRank.gameObject.activeSelf)
                            {
                                FFrontEndHUD.Instance.GuildDialogManager.DialogRank.RefreshItemIcon();
                            }
                        }
                    }

                }
                break;
            // Guild experience changes refresh only the rank dialog's self member data, not the
            // whole rank list.
            case FEventDefine.EGVT_GUILD_EXPERIENCE_UPDATE:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogRank)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogRank.RefreshSelfMemberData();
                    }
                }
                break;
            case FEventDefine.EGVT_GUILD_APPLY_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogApply)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogApply.RefreshData();
                    }
                }
                break;
            // The chosen icon index arrives as a boxed int in param1. The icon picker is closed
            // first, then the index is pushed to the create and setting dialogs, each only if it
            // exists.
            case FEventDefine.EGVE_GUILD_ICON_SELECT:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if(FFrontEndHUD.Instance.GuildDialogManager.DialogIconView)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogIconView.OnCloseBtnClick();
                    }

                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogCreate)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogCreate.SetGuildIconIndex((int)param1);
                    }
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogSetting)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogSetting.SetGuildIconIndex((int)param1);
                    }
                }
                break;
            case FEventDefine.EGVE_GUILD_ADD_MEMBER_TIP:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    FFrontEndHUD.Instance.GuildDialogManager.ShowDialog((int)FFEGuildDialogState.DialogDefine.IconView);
                }
                break;
            case FEventDefine.EGVE_GUILD_LOG_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogApply)
                    {
                        FFrontEndHUD.Instance.GuildDialogManager.DialogApply.LogRefreshData();
                    }
                }
                break;
            // Closing the guild dialog hides the guild main panel, resets the front-end state to
            // FFEMainPageState and clears the guild manager's isFired flag.
            // FFEGuildPanelState.OnEnter checks that same flag.
            case FEventDefine.EGVT_GUILD_DIALOG_CLOSE:
                if (FFrontEndHUD.Instance._guildMainPanel != null)
                {
                    FFrontEndHUD.Instance.GuildMainPanel.gameObject.SetActive(false);
                }
                FFEStateManager.Instance.ResetState(typeof(FFEMainPageState));
                FGuildManager.Instance.isFired = false;
                break;
            // Settings refresh is applied only while the setting dialog is active.
            case FEventDefine.EGVT_GUILD_SETTING_STATE_REFRESH:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.DialogSetting)
                    {
                        if (FFrontEndHUD.Instance.GuildDialogManager.DialogSetting.gameObject.activeSelf)
                        {
                            FFrontEndHUD.Instance.GuildDialogManager.DialogSetting.RefreshPanel();
                        }
                    }
                }
                break;
            // Both liveness gift events refresh the gift panel only while it is active.
            case FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.giftPanel)
                    {
                        if (FFrontEndHUD.Instance.GuildDialogManager.giftPanel.gameObject.activeSelf)
                        {
                            FFrontEndHUD.Instance.GuildDialogManager.giftPanel.RefreshPanel();
                        }
                    }
                }

                break;
            case FEventDefine.EGVT_GUILD_GET_LIVENESS_GIFT_AWARD:
                if (FFrontEndHUD.Instance._guildDialogManager != null)
                {
                    if (FFrontEndHUD.Instance.GuildDialogManager.giftPanel)
                    {
                        if (FFrontEndHUD.Instance.GuildDialogManager.giftPanel.gameObject.activeSelf)
                        {
                            FFrontEndHUD.Instance.GuildDialogManager.giftPanel.RefreshPanel();

                            // The award is shown only when param1 is set, and it must then be a
                            // CSGuildGetLivenessGiftRsp or the cast throws.
                            if(null != param1)
                            {
                                FFrontEndHUD.Instance.GuildDialogManager.giftPanel.ShowAward((protocol.CSGuildGetLivenessGiftRsp)param1);
                            }   
                        }
                    }
                }
                break;
        }

        return false;
    }
}
