/*
 * Drives a panel that shows the second description set. The entry tagged 2 fills the header title,
 * text and award texture, and the other entries fill item slots in order. Awake subscribes to
 * YearFestivalDesc and YearFestivalProcess. OnEnable clears isNeedShowYearPanel and requests both
 * the descriptions and the progress, and each event refreshes its part. Show marks the panel as
 * opened, fills it from cached data and closes the detail popup, while ShowDetail fills that popup
 * for one entry.
 */
using UnityEngine;
using System;
using protocol;

public class FUIYearActTwoPanel : MonoBehaviour, IEventListener
{
    public UILabel titleLabel;
    public UILabel timeLabel;
    public UILabel descLabel;
    public FYearActTwoItem[] actItems;
    public UILabel detailTimeLabel;
    public UILabel detailTargetLabel;
    public UILabel detailTitleLabel;
    public UILabel detailAwardLabel;
    public UITexture awardTexture;
    public GameObject btnCloseDetail;
    public GameObject detailInfoGo;

    public GameObject btnReturn;

    void Awake()
    {
        FFrontEndHUD.Instance.YearActTwoPanel = this;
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
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.YearFestivalProcess);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.YearFestivalDesc);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.YearFestivalProcess);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.YearFestivalDesc:
                UpdateDescInfo();
                break;
            case FEventDefine.YearFestivalProcess:
                UpdateTotalProcess();
                break;
        }
        return false;
    }

    void OnEnable()
    {
        FYearFestivalMgr.Instance.isNeedShowYearPanel = false;
        FYearFestivalMgr.Instance.HandleGetYearDescReq(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC2);
        // Progress is requested alongside the descriptions. When YearFestivalProcess fires,
        // UpdateTotalProcess has every item refresh itself.
        FYearFestivalMgr.Instance.HandleGetYearProcessReq();
    }

    public void Show()
    {
        FGlobalMiscData.IsYearFestivalTwoOpened = true;
        UpdateDescInfo();
        UpdateTotalProcess();
        SetTime(timeLabel);
        if (detailInfoGo)
        {
            detailInfoGo.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The parameter hides the field of the same name, so one method can fill either the panel time
    /// or the detail time. It returns early, leaving the label unchanged, when the activity, its
    /// act list, the first act or that act's config is missing.
    /// </summary>
    public void SetTime(UILabel timeLabel)
    {
        FIDIPActiveBase activityBase = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WF_ANNIVERSARY_TWO);
        if (null == activityBase)
            return;
        if (null == activityBase.listAct || activityBase.listAct.Count <= 0)
            return;
        FIdipAct actInfo = activityBase.listAct[0];
        if (null == actInfo || null == actInfo.cfg)
            return;
        ActivityCfg actCfg = actInfo.cfg;
        if (timeLabel)
        {
            // Adds the seconds since the Unix epoch to the epoch converted to local time, then
            // shows the start and end month and day around a dash.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwBeginTimeStamp);
            DateTime endTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(actCfg.dwEndTimeStamp);
            timeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), startTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), startTime.Day)
                + "-"
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime.Month)
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime.Day);
        }
    }

    public void UpdateDescInfo()
    {
        CSAnniversaryDesc[] descArr = FYearFestivalMgr.Instance.GetActDesc(CSAnniversaryOp.ANNIVERSARYACT_C_GET_DESC2);
        if (descArr == null)
        {
            return;
        }
        // Entries tagged 2 go to the header and take no slot, so index counts filled slots only.
        // Example: tags 2, 1, 1 with two slots put the first entry in the header and the other two
        // in slots 0 and 1. One more entry without tag 2 would log an error and stop the loop.
        int index = 0;
        for (int i = 0; i < descArr.Length; i++)
        {
            if (descArr[i].iTagID == 2)
            {
                SetBaseInfo(descArr[i]);
            }
            else
            {
                if (index >= actItems.Length)
                {
                    FDebug.LogError("descinfo length is error:" + descArr.Length);
                    break;
                }
                if (null != actItems[index])
                {
                    actItems[index].SetItem(descArr[i]);
                    index++;
                }
            }
        }
    }

    public void UpdateTotalProcess()
    {
        // Null slots are skipped; each remaining item updates its own progress.
        for (int i = 0; i < actItems.Length; i++)
        {
            if (null != actItems[i])
            {
                actItems[i].UpdateProcess();
            }
        }
    }

    public void SetBaseInfo(CSAnniversaryDesc descInfo)
    {
        if (titleLabel)
        {
            titleLabel.text = FTableMgr.BytesToString(ref descInfo.szTitle);
        }
        if (descLabel)
        {
            descLabel.text = FTableMgr.BytesToString(ref descInfo.szContext1);
        }

        // An empty icon name skips loading and keeps the current texture.
        string textureStr = FTableMgr.BytesToString(ref descInfo.szIconName);
        if (awardTexture && !textureStr.Equals(string.Empty))
        {
            FLoadReq req = FResourceMgr.CreateLoadReq(textureStr);
            FResourceMgr.Instance.Load(req, false);
            // The texture is applied only if the request holds an asset once Load returns;
            // otherwise the old texture stays.
            if (req != null && req.asset != null)
            {
                awardTexture.mainTexture = req.asset as Texture;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void ShowDetail(CSAnniversaryDesc descInfo)
    {
        if (null == descInfo)
        {
            return;
        }
        if (detailAwardLabel)
        {
            detailAwardLabel.text = FTableMgr.BytesToString(ref descInfo.szContext1);
        }
        if (detailTargetLabel)
        {
            detailTargetLabel.text = FTableMgr.BytesToString(ref descInfo.szContext2);
        }
        // The detail time shows the whole activity's range from its config, not this entry's own
        // times.
        SetTime(detailTimeLabel);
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
        // Fires BackToDeskTop synchronously, then clears isNeedShowYearPanel and hides the panel.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BackToDeskTop, null, null);
        FYearFestivalMgr.Instance.isNeedShowYearPanel = false;
        Hide();
    }
}
