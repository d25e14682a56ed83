/*
 * Drives a read-only panel that lists the third description set in item slots, shows the
 * activity's date range, and opens a detail popup for one entry. Awake wires the buttons and
 * subscribes to YearFestivalDesc. OnEnable clears FYearFestivalMgr.isNeedShowYearPanel and
 * requests the descriptions, and the event refills the slots through UpdateDescInfo. Show marks
 * the panel as opened, fills it from cached data, sets the dates and starts with the detail popup
 * closed.
 */
using UnityEngine;
using System;
using protocol;

public class FUIYearActThreePanel : MonoBehaviour, IEventListener
{
    public FYearActThreeItem[] actItems;
    public UILabel detailTimeLabel;
    public UILabel detailTargetLabel;
    public UILabel detailAwardLabel;
    public UILabel detailTitleLabel;
    public UILabel timeLabel;
    public GameObject btnCloseDetail;
    public GameObject detailInfoGo;

    public GameObject btnReturn;

    void Awake()
    {
        // Registers the panel on the HUD. The listener attached below stays attached until
        // OnDestroy, even while the panel is hidden.
        FFrontEndHUD.Instance.YearActThreePanel = this;
        UIEventListener.Get(btnReturn).onClick = OnReturnClick;
        UIEventListener.Get(btnCloseDetail).onClick = OnCloseDetailClick;
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.YearFestivalDesc);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.YearFestivalDesc);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.YearFestivalDesc:
                UpdateDescInfo();
                break;
        }
        return false;
    }

    void OnEnable()
    {
        // isNeedShowYearPanel is cleared each time the panel is enabled, and again in
        // OnReturnClick.
        FYearFestivalMgr.Instance.isNeedShowYearPanel = false;
        FYearFestivalMgr.Instance.HandleGetYearDescReq(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC3);
    }

    public void Show()
    {
        FGlobalMiscData.IsYearFestivalThreeOpened = true;
        UpdateDescInfo();

        SetTime();

        if (detailInfoGo)
        {
            detailInfoGo.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    public void UpdateDescInfo()
    {
        CSAnniversaryDesc[] descArr = FYearFestivalMgr.Instance.GetActDesc(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC3);
        if (descArr == null)
        {
            return;
        }
        // index counts filled slots separately from i, and the loop stops once every slot is used,
        // so extra entries are dropped. Example: 5 entries and 3 slots put entries 0 to 2 into
        // slots 0 to 2.
        int index = 0;
        for (int i = 0; i < descArr.Length; i++)
        {
            if (index >= actItems.Length)
            {
                break;
            }
            if (null != actItems[index])
            {
                actItems[index].SetItem(descArr[i]);
                index++;
            }
        }
    }

    /// <summary>
    /// Returns the config of the first act listed for WF_ANNIVERSARY_THREE. It returns null when
    /// the activity, its list, that entry or its config is missing.
    /// </summary>
    ActivityCfg GetActCfg()
    {
        FIDIPActiveBase activityBase = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WF_ANNIVERSARY_THREE);
        if (null == activityBase)
            return null;
        if (null == activityBase.listAct || activityBase.listAct.Count <= 0)
            return null;
        FIdipAct actInfo = activityBase.listAct[0];
        if (null == actInfo || null == actInfo.cfg)
            return null;
        ActivityCfg actCfg = actInfo.cfg;
        return actCfg;
    }

    void SetTime()
    {
        ActivityCfg actCfg = GetActCfg();
        // With no config, the time label keeps its old text.
        if (null == actCfg)
        {
            return;
        }
        if (timeLabel)
        {
            // Adds the seconds since the Unix epoch to the epoch converted to local time. Only the
            // month and day are shown, with start and end joined by a dash.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwBeginTimeStamp);
            DateTime endTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwEndTimeStamp);
            timeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), startTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), startTime.Day)
                + "-"
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime.Day);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike the panel label, the detail times come from this entry's own iBeginTime and iEndTime,
    /// not from the activity config. A null entry changes nothing.
    /// </summary>
    public void ShowDetail(CSAnniversaryDesc descInfo)
    {
        if (null == descInfo)
        {
            return;
        }
        if (detailTargetLabel)
        {
            detailTargetLabel.text = FTableMgr.BytesToString(ref descInfo.szContext2);
        }
        if (detailTimeLabel)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(descInfo.iBeginTime);
            DateTime endTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(descInfo.iEndTime);
            detailTimeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), startTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), startTime.Day)
                + "-"
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime.Day);
        }
        if (detailTitleLabel)
        {
            detailTitleLabel.text = FTableMgr.BytesToString(ref descInfo.szTitle);
        }
        if (detailInfoGo)
        {
            detailInfoGo.SetActive(true);
        }
    }

    public void OnCloseDetailClick(GameObject go)
    {
        if (detailInfoGo)
        {
            detailInfoGo.SetActive(false);
        }
    }
    public void OnReturnClick(GameObject go)
    {
        // Fires BackToDeskTop synchronously before clearing the flag and hiding the panel.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BackToDeskTop, null, null);
        FYearFestivalMgr.Instance.isNeedShowYearPanel = false;
        Hide();
    }
}
