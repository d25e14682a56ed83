/*
 * Festival panel that shows the daily red packet, the fixed gift packs with their progress, the
 * accumulated count, the activity dates and rules, and a gift detail popup. Awake registers the
 * panel with the HUD, wires the buttons and subscribes to the manager's two events. Each time the
 * panel is enabled it requests fresh activity detail; the detail event redraws every slot from the
 * manager's cache, and the gift event shows the received reward. Show also draws at once from
 * whatever is already cached, so older data appears until the reply arrives.
 */
using UnityEngine;
using System;

public class FSpringFestivalPanel : MonoBehaviour,IEventListener
{
    [Tooltip("活动时间")]
    public UILabel timeLabel;
    [Tooltip("活动规则")]
    public UILabel ruleLabel;
    [Tooltip("返回按钮")]
    public UIButton btnReturn;
    [Tooltip("关闭礼包详情按钮")]
    public GameObject btnDetailClose;
    //同上
    public GameObject btnDetailConfirm;
    [Tooltip("随机红包")]
    public FSpringFestivalGift redPacket;
    [Tooltip("固定礼包列表")]
    public FSpringFestivalGift[] giftList;
    [Tooltip("礼包详情面板")]
    public GameObject detailPanel;
    [Tooltip("礼包奖励物品列表")]
    public FUIItem[] itemList;
    [Tooltip("红包内容")]
    public UILabel giftContent;
    public GameObject animation;
    public UILabel gumulativeGifts;

    void Awake()
    {
        FFrontEndHUD.Instance.SpringFestivalPanel = this;

        //添加按钮监听
        if (btnReturn)
        {
            UIEventListener.Get(btnReturn.gameObject).onClick = OnClickReturnBtn;
        }
        if (btnDetailClose)
        {
            UIEventListener.Get(btnDetailClose).onClick = OnClickDetailCloseBtn;
        }
        if (btnDetailConfirm)
        {
            UIEventListener.Get(btnDetailConfirm).onClick = OnClickDetailCloseBtn;
        }

        AttachEvent();
    }

    void Start()
    {
        
    }

    void OnDisable()
    {

    }

    void OnEnable()
    {
        // Runs on every activation, including the one triggered by Show, so each opening sends a
        // new detail request.
        FSpringFestivalMgr.Instance.HandleGetActivityDetailReq();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    #region IEvent
    public int GetListenerPriority(uint eventKey)
    {
        // The same priority is returned for every event key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVT_FESTIVAL_GET_GIFT_RSP);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_FESTIVAL_GET_GIFT_RSP);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch(key)
        {
            case FEventDefine.EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP:
                updateActivityDetail();
                break;
            case FEventDefine.EVT_FESTIVAL_GET_GIFT_RSP:
                PlayGetGiftAnimation((protocol.NewyearRewardItem)param1);
                break;
            default:
                break;
        }
        // Returns false for both handled events and unknown keys.
        return false;
    }
    #endregion

    #region PUBLIC

    public void Show()
    {
        FSpringFestivalMgr.Instance.springPanelShowed = true;
        gameObject.SetActive(true);
        // Uses the cached detail, which may be null before the first reply; updateActivityDetail
        // then does nothing.
        updateActivityDetail();
        SetTime();
        SetRule();
        if (detailPanel)
        {
            detailPanel.SetActive(false);
        }
    }

    public void ShowGiftDetail(protocol.CSNewyearGiftpack giftPack)
    {
        if(giftPack == null || detailPanel == null || itemList == null)
        {
            return;
        }

        // Fills the first min(item count, slot count) slots; e.g. 3 items and 5 slots fill slots 0
        // to 2, and the loop below hides 3 and 4. If the pack has more items than slots, the
        // extras are not shown.
        for (int i = 0, icount = Math.Min(giftPack.iItemsCount, itemList.Length); i < icount; ++i)
        {
            itemList[i].SetData(giftPack.astItems[i].iID, giftPack.astItems[i].iRevID, giftPack.astItems[i].iNum, 0, -1);
            itemList[i].gameObject.SetActive(true);
        }
        for (int i = giftPack.iItemsCount; i < itemList.Length; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        detailPanel.SetActive(true);
    }

    #endregion

    #region PRIVATE

    void updateActivityDetail()
    {
        protocol.CSNewyearActivityRsp detail = FGameRoot.Instance.springFestivalMgr.GetActDetail();
        if (detail == null)
        {
            return;
        }

        //红包
        redPacket.setItem(0, (protocol.CSNewyearGiftState)detail.bTheDayGiftState);

        //礼包
        for (int i = 0; i < giftList.Length; i++)
        {
            // Each pack after the first receives its predecessor, so its progress bar covers only
            // the span between the two thresholds; the first gets null and measures from 0. Packs
            // are read by slot index, so astGiftpacks must have at least as many entries as
            // giftList.
            if (i > 0)
            {
                giftList[i].setItem(detail.astGiftpacks[i], detail.iCumulativeGifts, detail.astGiftpacks[i - 1]);
            }
            else
            {
                giftList[i].setItem(detail.astGiftpacks[i], detail.iCumulativeGifts, null);
            }
        }
        //累计数目
        if (gumulativeGifts)
        {
            gumulativeGifts.text = string.Format(FTableMgr.Instance.GetPopMsgStr(933), detail.iCumulativeGifts);
        }
    }

    void PlayGetGiftAnimation(protocol.NewyearRewardItem item)
    {
        if (giftContent)
        {
            // e.g. item id 5 with count 3 shows "5*3".
            giftContent.text = item.iID.ToString() + "*" + item.iNum.ToString();
        }
        if (animation)
        {
            // The animation object is only switched on here; nothing in this class switches it
            // off.
            animation.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private protocol.ActivityCfg GetActCfg()
    {
        //春节的cfg
        FIDIPActiveBase actBase = FGameRoot.Instance.idipActiveMgr.GetActivity(protocol.WFActivityType.SpringFestival);
        if (actBase == null)
        {
            return null;
        }
        if (actBase.listAct == null || actBase.listAct.Count <= 0)
        {
            return null;
        }
        // Only the first configured entry of the activity supplies the dates.
        FIdipAct act = actBase.listAct[0];
        if (act == null || act.cfg == null)
        {
            return null;
        }
        return act.cfg;
    }

    void SetTime()
    {
        protocol.ActivityCfg cfg = GetActCfg(); 
        if (cfg == null)
        {
            return;
        }

        if (timeLabel)
        {
            // endTime holds the begin date and endTime1 the end date, both taken as the local
            // epoch plus seconds; only month and day are shown, as begin month and day, a dash,
            // then end month and day, using the table's format strings.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            DateTime endTime = startTime.AddSeconds(cfg.dwBeginTimeStamp);
            DateTime startTime1 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            DateTime endTime1 = startTime1.AddSeconds(cfg.dwEndTimeStamp);
            timeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime.Month) + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime.Day) + "-"
                + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Month_Tips_ID), endTime1.Month) + string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID), endTime1.Day);
        }
    }

    void SetRule()
    {
        if (ruleLabel)
        {
            ruleLabel.text = FTableMgr.Instance.GetPopMsgStr(700619);
        }
    }
    #endregion

    #region BUTTON
    public void OnClickReturnBtn(GameObject go)
    {
        // The event goes out before the panel hides, so listeners receive it while the panel is
        // still active.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVT_HIDE_ACTIVITY_PANEL, null, null);
        Hide();
    }

    public void OnClickDetailCloseBtn(GameObject go)
    {
        if (detailPanel)
        {
            detailPanel.SetActive(false);
        }
    }
    #endregion

}
