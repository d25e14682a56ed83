/*
 * Shows a friend-message list and a blacklist as two tabs, each backed by its own
 * FMultiTierScrollView. Awake wires both tab clicks to OnTabChange, starts on the friend tab, and
 * grows each scroll panel's clip height by FLayoutConst.offsetH while moving the view by half that
 * amount. OnTabChange activates the chosen scroll view and rebinds it to the current
 * FFriendSysManager list count with row and key callbacks. Show re-applies the remembered tab and
 * updates the blacklist lock overlay. RefreshData refreshes only the tab that is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class FPersonelStateView : MonoBehaviour
{
    public GameObject tabFriendmsg;
    public GameObject tabBlacklist;
    public FMultiTierScrollView svFriendMsg;
    public FMultiTierScrollView svBlacklist;
    /// <summary>
    /// 本次需求，解锁条件并不满足才需要做锁定
    /// </summary>
    public GameObject blacklistLock;
    /// <summary>
    /// Remembers the last selected tab, so Show reopens it; it starts as the friend tab.
    /// </summary>
    private GameObject curTab;

    void Awake()
    {
        UIEventListener.Get(tabFriendmsg).onClick = OnTabChange;
        UIEventListener.Get(tabBlacklist).onClick = OnTabChange;
        curTab = tabFriendmsg;
        UIPanel panel = null;
        panel = svBlacklist.panel;
        // The clip height is the w component, so adding offsetH here extends the visible area by
        // exactly that height.
        Vector4 bcr = panel.baseClipRegion;
        bcr.w = bcr.w + FLayoutConst.offsetH;
        panel.baseClipRegion = bcr;
        FLayoutConst.Translate(svBlacklist.transform, 0, -FLayoutConst.offsetH * 0.5f);
        panel = svFriendMsg.panel;
        bcr = panel.baseClipRegion;
        bcr.w = bcr.w + FLayoutConst.offsetH;
        panel.baseClipRegion = bcr;
        FLayoutConst.Translate(svFriendMsg.transform, 0, -FLayoutConst.offsetH * 0.5f);
    }

    /// <summary>
    /// Both tab objects must be the ones wired in Awake; any other object only updates curTab and
    /// its toggle.
    /// </summary>
    void OnTabChange(GameObject go)
    {
        curTab = go;

        if (go == tabFriendmsg)
        {
            svFriendMsg.gameObject.SetActive(true);
            svBlacklist.gameObject.SetActive(false);
            svFriendMsg.BindDataSource(FFriendSysManager.Instance.FriendApplyList.Count, UpdateFriendApplyItem, UpdateFriendApplyKey);
        }
        else if (go == tabBlacklist)
        {
            svFriendMsg.gameObject.SetActive(false);
            svBlacklist.gameObject.SetActive(true);
            svBlacklist.BindDataSource(FFriendSysManager.Instance.blacklist.Count, UpdateBlackItemByIndex, UpdateBlacklistKey);
        }

        // Setting the toggle keeps the tab highlight in step when the tab is changed from code, as
        // Show does.
        UIToggle toggle = curTab.GetComponent<UIToggle>();
        if (toggle != null)
            toggle.value = true;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        OnTabChange(curTab);
        if (blacklistLock)
        {
            // The overlay follows CheckFuncLock for id 24; its click handler is attached the first
            // time Show finds it active.
            blacklistLock.SetActive(FGlobalMiscData.Instance.CheckFuncLock(24));
            if(blacklistLock.activeSelf && UIEventListener.Get(blacklistLock).onClick == null)
            {
                UIEventListener.Get(blacklistLock).onClick = OnBlacklistLockClick;
            }
        }
            
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void UpdateFriendApplyItem(Transform tran, int index)
    {
        List<protocol.CSOfflineEvent> applys = FFriendSysManager.Instance.FriendApplyList;
        // The list can shrink after binding, so indexes past its end leave the row unchanged;
        // bound with 5 and now 3, index 4 is skipped.
        if (index >= applys.Count) return;
        FAddFreindMsgItemView item = tran.gameObject.GetComponent<FAddFreindMsgItemView>();
        if (item != null) item.SetFriendApplyItem(applys[index]);
    }
    /// <summary>
    /// Every row gets key 1.
    /// </summary>
    int UpdateFriendApplyKey(int index)
    {
        return 1;
    }

    void UpdateBlackItemByIndex(Transform tran, int index)
    {
        List<protocol.CSBlackListItem> blacks = FFriendSysManager.Instance.blacklist;
        FBlacklistItem item = tran.GetComponent<FBlacklistItem>();
        if (item != null && blacks != null && index < blacks.Count) item.SetData(blacks[index]);
    }
    int UpdateBlacklistKey(int index)
    {
        return 1;
    }

    /// <summary>
    /// Refreshing only the active view keeps the hidden one from rebuilding rows.
    /// </summary>
    public void RefreshData()
    {
        if (curTab == tabFriendmsg)
            svFriendMsg.RefreshCurrent(FFriendSysManager.Instance.FriendApplyList.Count);
        else if (curTab == tabBlacklist)
            svBlacklist.RefreshCurrent(FFriendSysManager.Instance.blacklist.Count);
    }

    void OnBlacklistLockClick( GameObject go)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f, 0f, 0f);
    }
}
