/*
 * Shows the recommended guild list as a front-end state, with the top-left bar's back button wired
 * to leave this state. While active, it refreshes the whole list or a single entry on list events.
 * It also forwards icon choices to the guild creation dialog held by the list panel.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 公会推荐列表 状态
/// </summary>
public class FFEGuildRecomListState : FFEStateBase
{
    public FFEGuildRecomListState()
    {

    }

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

        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(204), null);
        }

        FFrontEndHUD.Instance.GuildListPanel.Show();

        return true;
    }

    public override void OnExit()
    {
        // A true paramExit, which must unbox to bool, leaves the list open. Otherwise the list is
        // closed if it exists.
        if (null != paramExit)
        {
            if ((bool)paramExit)
                return;
        }

        if (FFrontEndHUD.Instance._guildListPanel != null)
        {
            FFrontEndHUD.Instance.GuildListPanel.Close();
        }
    }

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_LIST_ITEM_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_ICON_SELECT);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_LIST_ITEM_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_ICON_SELECT);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Both list updates are ignored while the list panel is inactive. The item update
            // needs a boxed ulong in param1 for RefreshItemOneByGID.
            case FEventDefine.EGVE_GUILD_LIST_UPDATE:
                if (FFrontEndHUD.Instance._guildListPanel != null && FFrontEndHUD.Instance.GuildListPanel.gameObject.activeSelf)
                {
                    FFrontEndHUD.Instance.GuildListPanel.RefreshData();
                }

                break;
            case FEventDefine.EGVE_GUILD_LIST_ITEM_UPDATE:
                if (FFrontEndHUD.Instance._guildListPanel != null && FFrontEndHUD.Instance.GuildListPanel.gameObject.activeSelf)
                {
                    FFrontEndHUD.Instance.GuildListPanel.RefreshItemOneByGID((ulong)param1);
                }
                break;
            // Only an active creation dialog takes the icon. The boxed int index is applied first,
            // then the icon picker is closed.
            case FEventDefine.EGVE_GUILD_ICON_SELECT:
                if(FFrontEndHUD.Instance != null)
                {
                    if(FFrontEndHUD.Instance._guildListPanel != null)
                    {
                        if (FFrontEndHUD.Instance._guildListPanel.CreateDialog != null)
                        {
                            if(FFrontEndHUD.Instance._guildListPanel.CreateDialog.gameObject.activeSelf)
                            {
                                FFrontEndHUD.Instance._guildListPanel.CreateDialog.SetGuildIconIndex((int)param1);

                                if(FFrontEndHUD.Instance._guildListPanel.CreateDialog.DialogIconView != null)
                                {
                                    FFrontEndHUD.Instance._guildListPanel.CreateDialog.DialogIconView.OnCloseBtnClick();
                                }
                            }
                        }
                    }
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Back button handler; it calls ExitState instead of resetting to the main page.
    /// </summary>
    private void OnBackToLastMenu()
    {
        FFEStateManager.Instance.ExitState();
    }
}
