/*
 * Shows two ranking tabs for the alarm task: friends by daily speed and area by daily speed. Each
 * activation runs RefreshShow, which rebuilds the friend id list from the friend system and
 * FAlarmMgr, sorts it, and binds both scroll views to a row count and a per-row fill callback.
 * Area rows come straight from FAlarmMgr.areaSpeedRankList. Show sends the area rank request first
 * when none has been made. Tab clicks swap which of the two panels is visible.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FUIAlarmTaskRank : MonoBehaviour
{
	public GameObject friendPanel;
	public GameObject areaPanel;
	public GameObject friendTab;
	public GameObject areaTab;

    /// <summary>
    /// The last tab clicked; set to the friend tab in Awake, and again whenever RefreshShow finds
    /// it null.
    /// </summary>
    GameObject curTab;
	public FScrollView friendDayScrollView;
    public FScrollView areaDayScrollView;

    AlarmRankRoleType curType;

    // 好友本周排行用的id列表
    public List<UInt64> friendWeekRankList = new List<UInt64>();
    // 好友当日排行用的id列表
    public List<UInt64> friendDayRankList = new List<UInt64>();

    void Awake()
	{
		if (friendTab)
		{
			UIEventListener.Get(friendTab).onClick = OnClickRankTab;
		}

		if (areaTab)
		{
			UIEventListener.Get(areaTab).onClick = OnClickRankTab;
		}

		curTab = friendTab;

    }
 

	void OnEnable()
	{
        // Runs on every activation, including through Show, so both lists are rebuilt each time
        // the panel opens.
        RefreshShow();
	}

    public void RefreshShow()
    {
        // 刷新好友列表
        RefreshFriendRankList();

        // 好友排行
        RefreshFriDayRankData();
        // 地区排行
        RefreshAreaDayRankData();

        if (curTab == null)
        {
            curTab = friendTab;
        }
    }

    void OnClickRankTab(GameObject go)
	{
		// Both panels are hidden first; a click on anything other than the two tabs leaves both
		// hidden and curTab unchanged.
		if (friendPanel)
		{
			friendPanel.gameObject.SetActive(false);
		}
		if (areaPanel )
		{
			areaPanel.gameObject.SetActive(false);
		}

        if (go == friendTab)
        {
            curType = AlarmRankRoleType.friend;
            if (friendPanel)
            {
                friendPanel.gameObject.SetActive(true);
            }

            curTab = go;
        }
        else if (go == areaTab )
        {
            curType = AlarmRankRoleType.Area;
            if (areaPanel)
            {
                areaPanel.gameObject.SetActive(true);
            }

            curTab = go;
        }
	}

    // 刷新好友列表
    void RefreshFriendRankList()
    {
        // Rebuilt from scratch: friends with a positive iAlarmFinishSpeed, plus the player when
        // FAlarmMgr reports a positive speed time for them.
        friendDayRankList.Clear();

        List<protocol.FriendNewBaseInfo> lis = FFriendSysManager.Instance.FriendInfoList;
        for(int i = 0; i < lis.Count; i ++)
        {
            // 自己
            if (lis[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
            {
                // The player is skipped here and added once below from FAlarmMgr data, so they
                // never appear twice.
                continue;
            }

            // 是否已经通关
            if (lis[i].stRoleBaseInfo != null
                && lis[i].stRoleBaseInfo.iAlarmFinishSpeed > 0)
            {
                friendDayRankList.Add(lis[i].ullGID);
            }
        }

        UInt64 selfGid = FGlobalPlayerData.Instance.PlayerGid;
        int selfSpeed = FAlarmMgr.Instance.GetFriSpeedTime(selfGid);
        int selfTimes = FAlarmMgr.Instance.GetFriTimes(selfGid);
        // 自己通关的话
        if (selfSpeed > 0)
        {
            friendDayRankList.Add(selfGid);
        }

        if (friendDayRankList.Count > 0)
        {
            // Sorted by FAlarmMgr.GetFriSpeedTime, not by the iAlarmFinishSpeed values used for
            // filtering.
            friendDayRankList.Sort(CompareFriSpeed);
        }
    }

    // 跟新个人排行中某项的数据
    void UpdateListFriWeekByIndex(Transform tran, int index)
    {
        if (index >= friendWeekRankList.Count)
        {
            return;
        }
        FAlarmRankItem item = tran.GetComponent<FAlarmRankItem>();
        if (item != null)
        {
            item.SetFriData(index, friendWeekRankList[index], AlarmRankSelfType.Times);
        }
    }

    // 好友当日排行
    public void RefreshFriDayRankData()
    {
        if (friendDayScrollView)
        {
            // The list must already be rebuilt so that the bound count matches it.
            friendDayScrollView.BindDataSource(friendDayRankList.Count, UpdateListFriDayByIndex);
        }
    }

    void UpdateListFriDayByIndex(Transform tran, int index)
    {
        // Rows past the current list are left unchanged.
        if (index >= friendDayRankList.Count)
        {
            return;
        }
        FAlarmRankItem item = tran.GetComponent<FAlarmRankItem>();
        if (item != null)
        {
            item.SetFriData(index, friendDayRankList[index], AlarmRankSelfType.Speed);
        }
    }
    void UpdateListAreaWeekByIndex(Transform tran, int index)
    {
        if (index >= FAlarmMgr.Instance.areaTimesRankList.Count)
        {
            return;
        }
        List<CSSinglePlayerRankData> rank = FAlarmMgr.Instance.areaTimesRankList;
        FAlarmRankItem item = tran.GetComponent<FAlarmRankItem>();
        if (item != null)
        {
            item.SetAreaData(index, rank[index].ullPlayerID, FTableMgr.BytesToString(ref rank[index].szName), rank[index].dwPlayerScore, AlarmRankSelfType.Times);
        }
    }
    public void RefreshAreaDayRankData()
    {
        if (areaDayScrollView)
        {
            // Binds areaSpeedRankList as it stands now; calling RefreshShow again rebinds after
            // that list changes.
            areaDayScrollView.BindDataSource(FAlarmMgr.Instance.areaSpeedRankList.Count, UpdateListAreaDayByIndex);
        }
    }
    void UpdateListAreaDayByIndex(Transform tran, int index)
    {
        if (index >= FAlarmMgr.Instance.areaSpeedRankList.Count )
        {
            return;
        }

        List<CSSinglePlayerRankData> rank = FAlarmMgr.Instance.areaSpeedRankList;
        FAlarmRankItem item = tran.GetComponent<FAlarmRankItem>();
        if (item != null)
        {
            item.SetAreaData(index, rank[index].ullPlayerID, FTableMgr.BytesToString(ref rank[index].szName), rank[index].dwPlayerScore, AlarmRankSelfType.Speed);
        }
    }

	public void Show()
	{
        // Requests area ranks only while isReqAreaRank is false. Activation then runs OnEnable and
        // RefreshShow, which bind whatever area data is already held.
        if (!FAlarmMgr.Instance.isReqAreaRank)
        {
            FAlarmMgr.Instance.HandleAreaRankReq();
        }
        gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

    #region 好友排 序
    int CompareFriTimes(UInt64 au, UInt64 bu)
    {
        int a = FAlarmMgr.Instance.GetFriTimes(au);
        int b = FAlarmMgr.Instance.GetFriTimes(bu);

        if (a > b)
        {
            return -1;
        }
        else if (a == b)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Ascending order, so the smaller speed time comes first: 30 against 45 returns -1, ranking 30
    /// above 45. Equal times return 0, and List.Sort gives no fixed order between them.
    /// </summary>
    int CompareFriSpeed(UInt64 au, UInt64 bu)
    {
        int a = FAlarmMgr.Instance.GetFriSpeedTime(au);
        int b = FAlarmMgr.Instance.GetFriSpeedTime(bu);

        if (a > b)
        {
            return 1;
        }
        else if (a == b)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
    #endregion
}
