/*
 * Shows the list from businessMgr.GetCDGift in a scroll view, along with VIP/level limit labels.
 * While enabled, it listens for the global activity post-change event and reloads the list each
 * time the event fires, so the rows update without a new SetWelfareInfo call. SetWelfareInfo loads
 * the list only for the WF_IDIP_ACT_CDGIFT type, then refreshes the limit labels.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 礼包打折
/// </summary>
public class FWelfareInfoCDMode : MonoBehaviour, IEventListener
{
    public FScrollView welFareAwardsScrollView;
    public UITexture welfareTexture;
    public UILabel tips;
    public UILabel vipLimit;
    public UILabel levelLimit;

	/// <summary>
	/// Holds the last list returned by GetCDGift; the row callback indexes into it by position.
	/// </summary>
	private List<FShopItemInfo> curList;

    private void Awake()
    {
        if (tips)
        {
            tips.text = FTableMgr.Instance.GetPopMsgStr(50200);
        }
    }

    /// <summary>
    /// Listening is tied to the enabled state, so a hidden panel does not rebuild on activity
    /// changes; OnDestroy repeats the detach.
    /// </summary>
    void OnEnable() { AttachEvent(); }
    void OnDisable() { DetachEvent(); }
    void OnDestroy() { DetachEvent(); }
    public int GetListenerPriority(uint eventKey) { return -1; }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EngineGameEvent_GLOBAL_ACTIVITY_POSTCHANGE);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EngineGameEvent_GLOBAL_ACTIVITY_POSTCHANGE);
    }
    /// <summary>
    /// Returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key) {
            case FEventDefine.EngineGameEvent_GLOBAL_ACTIVITY_POSTCHANGE:
                UpdateCDGiftWelfareInfo();
                break;
            default:
                break;
        }
        return false;
    }

    #region 福利信息通用接口

    /// <summary>
    /// Unlike the award mode, no widgets are hidden first and the limits are refreshed after the
    /// list. Any other activity type leaves the scroll view as it was.
    /// </summary>
    public void SetWelfareInfo(FIdipAct idipAct)
    {
        if ( idipAct == null || null == idipAct.cfg ) {
            FFileLogger.LogError("FWelfareInfo::SetWelfareInfo() dicShowActive is error");
            return;
        }
        protocol.WFActivityType activityType = (protocol.WFActivityType)idipAct.cfg.chType;
        switch (activityType) {
            case protocol.WFActivityType.WF_IDIP_ACT_CDGIFT:
                UpdateCDGiftWelfareInfo();
                break;
        }

        RefreshLimit(idipAct.cfg);
    }

    //福利顶部的标题
    private void SetWelfareTexture(string path)
    {
        if (null == welfareTexture) {
            FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareTexture() welfareTexture is null");
            return;
        }
        welfareTexture.enabled = false;
        FResourceMgr.Instance.LoadTexture(welfareTexture, path);
        welfareTexture.enabled = true;
    }

	
    private void UpdateCDGiftWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_07"));
		curList = FGameRoot.Instance.businessMgr.GetCDGift();
		// A null list skips binding; the header texture has already been set by then.
		if(curList == null)
        {
			return;
        }
        welFareAwardsScrollView.BindDataSource(curList.Count, UpdateWelfareCDGiftItem);
    }

    public void UpdateWelfareCDGiftItem(Transform tran, int index)
    {
        // Rows without FWelfareCDItem are skipped; other rows receive their index and their list
        // entry.
        FWelfareCDItem item = tran.GetComponent<FWelfareCDItem>();
        if (item != null) {
            item.SetData(index, curList[index]);
        }
    }

    #endregion

    //显示VIP与等级跳转条件
    private void RefreshLimit(protocol.ActivityCfg cfg)
    {
        // Uses the same label rules as the award mode's limit refresh, but computes no jump flag.
        vipLimit.gameObject.SetActive(false);
        levelLimit.gameObject.SetActive(false);
        if (null == cfg) {
            return;
        }

        //VIP
        if (cfg.chCompassableMaxVIPLevel != 0) {
            vipLimit.gameObject.SetActive(true);
            //只有最大VIPLevel
            if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel) {
                string temp = string.Format(FTableMgr.Instance.GetPopMsgStr(1118),cfg.chCompassableMaxVIPLevel);
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700406), temp);
                
            } else {
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1117),
                    cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel);
            }
        }

        //角色等级
        if (cfg.chCompassableMaxLevel != 0) {
            levelLimit.gameObject.SetActive(true);

            if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel) {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMaxLevel);
            } else {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408),
                                        cfg.chCompassableMinLevel+"~"+cfg.chCompassableMaxLevel);
            }
        }
    }
}
