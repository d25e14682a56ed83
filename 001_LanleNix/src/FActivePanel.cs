/*
 * Runs the activity panel. It shows cached notice and activity data at once when present,
 * otherwise a loading message, and always asks the shared loader to refresh. The loader reports
 * back through a nested listener that holds the panel weakly and fills the tabs via SetData. The
 * toggle handlers track the selected tab, fill a tab on first show, and decide whether the banner
 * image layout is visible. Closing the panel cancels the pending listener and unloads it.
 */
using System;
using System.Linq;
using LitJson;
using UnityEngine;

public class FActivePanel : MonoBehaviour
{
    /// <summary>
    /// Invoked first in OnCloseBtnClicked, before the loader listener is cancelled and the panel
    /// unloaded.
    /// </summary>
    public Action OnPanelCloseListener;
    #region 成员变量
    public GameObject LoadingLayout;
    public UILabel LoadingLabel;


    public FActiveTab NoticeTab;   // 公告
    public FActiveTab ActiveTab;   // 活动栏
    public UIToggle NoticeToggle;
    public UIToggle ActiveToggle;
    FActiveDetal[] _notice;
    FActiveDetal[] _active;

    public FActiveImgLayout BannerLayout;
    /// <summary>
    /// Set only once received data holds at least one banner; until then OnShowContentChanged
    /// leaves the banner layout untouched.
    /// </summary>
    bool _needShowBanner;

    FActiveTab _curSelectTab;
    LoadActiveInfoEndListener _dataListener;
    #endregion

    #region 数据接口
    /// <summary>
    /// Marks that details have been applied, so a later failed refresh does not replace the content
    /// with the failure message.
    /// </summary>
    bool _hasData;
    public void ShowPanel(bool isNotice = false)
    {
        gameObject.SetActive(true);
        if (isNotice)
        {
            NoticeToggle.value = true;
        }
        else
        {
            ActiveToggle.value = true;
        }

        if (null != FGlobalMiscData.Instance.ActiveDetalIdx)
        {
            _hasData = true;
            SetData(FGlobalMiscData.Instance.ActiveDetalIdx);
        }
        else
        {
            LoadingLayout.SetActive(true);
            LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(408);
        }
        // The refresh starts even when cached data was shown. Load ignores a listener that is
        // already waiting, so reopening before a reply arrives does not register it twice.
        FNotieInfoLoader.Instance.Load(_dataListener);
        
    }

    public void SetData(FActiveDetasIndex activeDetalIndexs)
    {
        if (null == activeDetalIndexs)
        {
            return;
        }

        // A tab is cleared only when the new data has entries for it. An empty or missing array
        // keeps the old rows, but _notice or _active is still replaced.
        if ((null != activeDetalIndexs.Notice) &&
            (0 != activeDetalIndexs.Notice.Count()))
        {
            NoticeTab.Clear();
        }
        if ((null != activeDetalIndexs.Active) &&
            (0 != activeDetalIndexs.Active.Count()))
        {
            ActiveTab.Clear();   
        }

        _notice = activeDetalIndexs.Notice;
        _active = activeDetalIndexs.Active;
        if ((null != activeDetalIndexs.Banner) && 
            (activeDetalIndexs.Banner.Count > 0))
        {
            _needShowBanner = true;
            BannerLayout.SetData(activeDetalIndexs.Banner);
        }

        // Re-running the selected tab's handler lets it fill from the new arrays. Before any tab
        // is selected, the data is only stored.
        if (null == _curSelectTab)
        {
            return;
        }

        if (_curSelectTab == NoticeTab)
        {
            OnToggleNotice();
        }
        else if (_curSelectTab == ActiveTab)
        {
            OnToggleActive();
        }
    }
    #endregion

    #region 事件监听
    public void OnToggleNotice()
    {
        // When a toggle callback reports its toggle turning off, the handler does nothing. A
        // direct call with no current toggle proceeds.
        if ((null != UIToggle.current) && (!UIToggle.current.value))
        {
            return;
        }

        // Leaving the activity tab hides the banner before the notice tab is filled.
        if ((null != _curSelectTab) && (_curSelectTab == ActiveTab))
        {
            OnShowContentChanged(true, NoticeTab);
        }
        _curSelectTab = NoticeTab;
        // A tab is filled at most once per initialisation: missing data or an already initialised
        // tab returns before SetData.
        if (null == _notice || NoticeTab.IsInit)
        {
            return;
        }
        NoticeTab.SetData(_notice, true);
        OnShowContentChanged(true, NoticeTab);
    }

    public void OnToggleActive()
    {
        if ((null != UIToggle.current) && (!UIToggle.current.value))
        {
            return;
        }

        // Coming from the notice tab while the activity tab shows no content brings the banner
        // back.
        if ((null != _curSelectTab) &&
            (_curSelectTab == NoticeTab) &&
            (!ActiveTab.IsShowContent))
        {
            OnShowContentChanged(false, ActiveTab);
        }

        _curSelectTab = ActiveTab;
        if (null == _active || ActiveTab.IsInit)
        {
            return;
        }
        // ClickSelectToClose is enabled only for the activity tab, which is also filled with false
        // where the notice tab gets true.
        ActiveTab.ClickSelectToClose = true;
        ActiveTab.SetData(_active, false);
        OnShowContentChanged(false, ActiveTab);
    }

    public void OnCloseBtnClicked()
    {
        if (null != OnPanelCloseListener)
        {
            OnPanelCloseListener();
        }

        FNotieInfoLoader.Instance.CancelListener(_dataListener);
        FFrontEndUILoader.Instance.OnUnloadUI(gameObject, true);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_InitProcess_Refresh, null, null);
    }

    void OnShowContentChanged(bool isShow, FActiveTab fActiveTab)
    {
        if (!_needShowBanner)
        {
            return;
        }

        // The banner is visible only for the activity tab while it has no content shown. For
        // example, the activity tab reporting content shown (true) hides it, as does any notice
        // tab call.
        if ((fActiveTab == ActiveTab) && !isShow)
        {
            BannerLayout.gameObject.SetActive(true);
        }
        else
        {
            BannerLayout.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 系统消息
    void Awake()
    {
        // Registers the panel globally so the jump paths in this panel and the content layout can
        // close it; OnDestroy clears the registration.
        FFrontEndHUD.Instance.ActivePanel = this;
        _dataListener = new LoadActiveInfoEndListener(this);
        // Only the activity tab's content changes are forwarded here; the notice tab's delegate is
        // only cleared, in OnDestroy.
        ActiveTab.OnShowContentChanged = OnShowContentChanged;

        BannerLayout.OnUrlClickedListener = OnUrlClickedListener;
    }

    void OnUrlClickedListener(string url)
    {
        if (FActiveUrlJumper.GotoUrl(url))
        {
            FFrontEndHUD.Instance.ActivePanel.OnCloseBtnClicked();
        }
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ActivePanel = null;
        }
        OnPanelCloseListener = null;
        NoticeTab.OnShowContentChanged = null;
        ActiveTab.OnShowContentChanged = null;

        BannerLayout.OnUrlClickedListener = null;
    }

    private class LoadActiveInfoEndListener : FNotieInfoLoader.ILoadListener
    {
        /// <summary>
        /// A weak reference lets the loader keep this listener without keeping the panel object
        /// reachable.
        /// </summary>
        WeakReference _reference;

        public LoadActiveInfoEndListener(FActivePanel imgView)
        {
            _reference = new WeakReference(imgView);
        }

        public void OnLoadEnd(bool isGetNew)
        {
            if (!_reference.IsAlive)
            {
                return;
            }

            FActivePanel tempTarget = (FActivePanel)_reference.Target;
            if (null == tempTarget)
            {
                return;
            }

            // A new download hides the loading layout and applies the stored details. A failure
            // shows message 407 only while nothing has been applied yet.
            if (isGetNew)
            {
                if(FGlobalMiscData.Instance.ActiveDetalIdx != null)
                {
                    tempTarget._hasData = true;
                    if (tempTarget.LoadingLayout.activeSelf)
                    {
                        tempTarget.LoadingLayout.SetActive(false);
                    }

                    tempTarget.SetData(FGlobalMiscData.Instance.ActiveDetalIdx);
                }
            }
            else
            {
                if (!tempTarget._hasData)
                {
                    tempTarget.LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(407);
                }
            }
        }
    }
    #endregion
}
