/*
 * Shows the seven-day login reward panel. The panel turns the login manager's weekly reward config
 * into seven FLoginGiftItem slots and marks each slot as already claimed, today's, or still ahead,
 * based on the current login day. Clicking the claim button plays a stamp animation on today's
 * slot and sends the claim request. One second later the panel hides itself and fires
 * SHOW_LOGIN_CHOOSE so the login flow moves on. The same event is fired straight away when there
 * is no reward data to show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// One day slot in the login reward panel. The panel sets condition before calling SetData, because
/// SetData reads it to decide whether day-7 artwork is used.
/// </summary>
public class FLoginGiftItem : MonoBehaviour
{
    public FUIItem item;
    [Tooltip("第七天专用Icon")]
    public UITexture weaponIcon;

    public GameObject awarded;
    public GameObject curDay;
    public UIWidget inner;

    [Tooltip("QQ会员")]
    public GameObject qqVip;
    [Tooltip("微信用户")]
    public GameObject wxVip;

    /// <summary>
    /// Day number this slot stands for. The panel compares it with the login day to choose the
    /// slot's state, and the value 7 turns on the large day-7 icon.
    /// </summary>
    [HideInInspector]
    public int condition; //第几天领取
    private TweenScale twnsca;
    
    /// <summary>
    /// The stamp tween starts disabled, so it only plays when PlayAward restarts it, not when
    /// SetAwarded just shows the mark.
    /// </summary>
    private void Awake()
    {
        twnsca = awarded.GetComponent<TweenScale>();
        if (twnsca != null)
        {
            twnsca.enabled = false;
        }
    }

    /// <summary>
    /// Clears both VIP badges and the awarded and current-day marks first, so the slot starts
    /// plain. Only the QQ badge can come back on here; the WeChat badge always stays off.
    /// </summary>
    public void SetData(int num, int resId, int revId = 0, bool vipQQ = false)
    {
		qqVip.SetActive(false);
		wxVip.SetActive(false);

        if(item != null)
            item.SetData(resId, revId, num, 1, -1);

        // Day-7 artwork needs item.res, which is filled by the item.SetData call above.
        if (condition == 7)
        {
            SetDay7Data(resId);
        }

        qqVip.SetActive(vipQQ);
        wxVip.SetActive(false);
        awarded.SetActive(false);
        curDay.SetActive(false);
    }

    public void SetCurDay(bool isCuyDay)
    {
        curDay.SetActive(isCuyDay);
    }

    /// <summary>
    /// Lowers the inner alpha to 0.6 for a claimed slot. Passing false leaves the alpha at whatever
    /// value it already had.
    /// </summary>
    public void SetAwarded(bool isAwarded)
    {
        awarded.SetActive(isAwarded);
        if (isAwarded)
        {
            inner.alpha = 0.6f;
        }
    }

    /// <summary>
    /// Swaps the normal item icon for a larger texture on the day-7 slot. It does nothing when
    /// there is no weaponIcon widget or no item resource.
    /// </summary>
    private void SetDay7Data(int resId)
    {
        if (weaponIcon == null || item.res == null)
        {
            return;
        }

        // Weapons and weapon pieces use a wide 256x128 image moved down 18 units. The two listed
        // item-piece ids use a 180x180 image at the centre. Every other type keeps the normal
        // icon.
        switch (item.res.iType)
        {
            case (int)CLIENT_ITEM_OBJECT_TYPE.OBJECT_TYPE_WEAPON:
                ResWeaponType weaponRes = FTableMgr.Instance.weaponTypeTable.FindRecord(resId);
                if (weaponRes != null)
                {
                    FResourceMgr.Instance.LoadTexture(weaponIcon, FTableMgr.BytesToString(ref weaponRes.stWeaponIconPath.szItemIconPath2));
                    item.itemIcon.gameObject.SetActive(false);
                    weaponIcon.gameObject.SetActive(true);
                    //武器的位置与道具差异较大，需要单独调整
                    weaponIcon.transform.localPosition = new Vector3(0, -18);
                    weaponIcon.width = 256;
                    weaponIcon.height = 128;
                }
                break;
            // A weapon piece looks up the weapon it composes into (iComposeID), so it shows that
            // weapon's image.
            case (int)CLIENT_ITEM_OBJECT_TYPE.OBJECT_TYPE_ITEM_WEAPON_PIECE:
                ResWeaponType weaponPieceRes = FTableMgr.Instance.weaponTypeTable.FindRecord(item.res.iComposeID);
                if (weaponPieceRes != null)
                {
                    FResourceMgr.Instance.LoadTexture(weaponIcon, FTableMgr.BytesToString(ref weaponPieceRes.stWeaponIconPath.szItemIconPath2));
                    item.itemIcon.gameObject.SetActive(false);
                    weaponIcon.gameObject.SetActive(true);
                    weaponIcon.transform.localPosition = new Vector3(0, -18);
                    weaponIcon.width = 256;
                    weaponIcon.height = 128;
                }
                break;
            // Only these two piece ids get the large icon; any other piece keeps the normal item
            // icon.
            case (int)CLIENT_ITEM_OBJECT_TYPE.OBJECT_TYPE_ITEM_PIECE:
                if (item.res.iItemResId == 10001 || item.res.iItemResId == 10002)
                {
                    FResourceMgr.Instance.LoadTexture(weaponIcon, FTableMgr.BytesToString(ref item.res.szLargeIconPath));
                    item.itemIcon.gameObject.SetActive(false);
                    weaponIcon.gameObject.SetActive(true);
                    //单个物品图片资源已经跟背景图混合了，这边不用调整
                    weaponIcon.transform.localPosition = new Vector3(0, 0);
                    weaponIcon.width = 180;
                    weaponIcon.height = 180;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ResetToBeginning restarts the scale tween from its first frame each time, so the stamp
    /// animates even if it has played before.
    /// </summary>
    public void PlayAward()
    {
        awarded.SetActive(true);
        if (twnsca != null)
        {
            twnsca.ResetToBeginning();
            twnsca.enabled = true;
        }
    }
}

/// <summary>
/// Fills and shows the seven-day login reward slots and handles the claim click.
/// </summary>
public class FLoginGiftPanel : MonoBehaviour
{
    public FLoginGiftItem item1;
    public FLoginGiftItem item2;
    public FLoginGiftItem item3;
    public FLoginGiftItem item4;
    public FLoginGiftItem item5;
    public FLoginGiftItem item6;
    public FLoginGiftItem item7;

    public UILabel labTips;

    public GameObject btnGetAward;
    public UILabel vipQQ;

    private FLoginGiftItem curDay;

    /// <summary>
    /// Holds the slots in day order, item1 through item7. Reward config entry i fills list[i].
    /// </summary>
    private List<FLoginGiftItem> list=new List<FLoginGiftItem>();

    /// <summary>
    /// Registers the panel with the HUD and builds the slot list before hiding the panel, so Show
    /// can index list straight away.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.loginGiftPanel = this;
        transform.localPosition = new Vector3(0, 0, 0);
        UIEventListener.Get(btnGetAward).onClick = OnBtnGetAward;

        list.Add(item1);
        list.Add(item2);
        list.Add(item3);
        list.Add(item4);
        list.Add(item5);
        list.Add(item6);
        list.Add(item7);

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.loginGiftPanel = null;
        }
    }

    /// <summary>
    /// Needs both the weekly reward config and the sign-in data from the login manager. Without
    /// them the panel is never shown, and the login flow moves on at once.
    /// </summary>
    public void Show()
    {
        protocol.RoleTotalLoginRewardInfo config = FGameRoot.Instance.loginMgr.weekSignReward;
        protocol.LoginRewardInfo data = FGameRoot.Instance.loginMgr.weekSignData;

        // A config with zero entries is handled the same way as missing data: hide and move on.
        if (data == null || config == null || config.iArgListCount <= 0)
        {
            Hide();

            FFileLogger.Log("[FLoginGiftPanel]::Show weekSignData == null || weekSignReward == null || weekSignReward.iArgListCount <= 0");
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SHOW_LOGIN_CHOOSE, null);
            return;
        }

        int resId = 0;
        int revId = 0;
        int amount = 0;
        bool isPlatVip = false;
		bool big = false;

        //有任一个id为qq，判断为PLATE_QQ
		if (MSDK.Instance != null &&
			MSDK.Instance.loginRetInfo.platform == PlatformType.QQ &&
            FGameRoot.Instance.loginMgr.isPlatVip != 0 && 
            !FGlobalMiscData.Instance.isAppleReview) 
        {
            // The QQ VIP bonus label appears only for QQ logins with a nonzero VIP flag, and never
            // while isAppleReview is set. It shows the bonus as a percent, for example platVipAdd
            // 10 gives 10%.
            isPlatVip = true;
            vipQQ.text = FGameRoot.Instance.loginMgr.platVipAdd+"%";
            vipQQ.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            vipQQ.transform.parent.gameObject.SetActive(false);
        }
        
        // resId, amount and big are reset for each entry; revId is not reset inside the loop.
        for (int i = 0; i < config.iArgListCount; i++)
        {
            resId = 0;
            amount = 0;
			big = false;
            // Only the first positive reward field counts, checked in this order: diamonds (1001),
            // money (1000), physical (1002), score (1007), then the first item in the item list.
            // For example, iDiamond 0 with iMoney 500 gives resId 1000, amount 500 and big set to
            // true.
            if (config.astArgList[i].iDiamond > 0)
            {
                resId = 1001;
                amount = config.astArgList[i].iDiamond;
				big = true;
            }
            else if (config.astArgList[i].iMoney > 0)
            {
                resId = 1000;
                amount = config.astArgList[i].iMoney;
				big = true;
            }
            else if (config.astArgList[i].iPhysical > 0)
            {
                resId = 1002;
                amount = config.astArgList[i].iPhysical;
            }
            else if (config.astArgList[i].iScore > 0)
            {
                resId = 1007;
                amount = config.astArgList[i].iScore;
            }
            else if (config.astArgList[i].iItemListCount > 0)
            {
                resId = config.astArgList[i].astItemList[0].iItemID;
                revId = config.astArgList[i].astItemList[0].iItemLevel;
                amount = config.astArgList[i].astItemList[0].iItemNum;
            }

            // condition is assigned even when no reward is found, so SetSelectDay can still mark
            // the slot.
            list[i].condition = config.astArgList[i].iCon1;
            // An entry with no positive reward field leaves resId at 0, so its slot is not
            // refilled.
            if (resId > 0)
			{
                // The QQ badge is passed only for diamond or money rewards, and only when the
                // player counts as a platform VIP.
                list[i].SetData(amount, resId, revId, (isPlatVip&&big));
            }
        }

        SetSelectDay(data.iLoginDay);

        RefreshIDIP();
        gameObject.SetActive(true);
        btnGetAward.collider.enabled = true;
    }

    public void Hide()
    {
        if (FFrontEndHUD.Instance._itemTips != null)
        {
            FFrontEndHUD.Instance.ItemTips.Hide();
        }

        // 这个面板不需要 停止 NGUITool.SetActiveHierarchy, 交由UnloadManager管理
        FFrontEndUILoader.Instance.OnUnloadUI(gameObject);
    }

    /// <summary>
    /// 刷新IDIP活动描述
    /// </summary>
    public void RefreshIDIP()
    {
        SetActivityDesc(FGameRoot.Instance.idipActiveMgr.GetActivityCfg(WFActivityType.ACTIVITY_TYPE_WEEK_LOGIN_REWARD, 0));
    }

    /// <summary>
    /// The login day is clamped to 1–7. For day 3, slots with condition 1 and 2 are marked claimed,
    /// slot 3 becomes the current day, and slots 4–7 are cleared. A slot with condition 0 also
    /// falls through to cleared.
    /// </summary>
    private void SetSelectDay(int dayIndex = 1)
    {
        if (dayIndex < 1)
        {
            dayIndex = 1;
        }

        if (dayIndex > 7)
        {
            dayIndex = 7;
        }

        // If no slot matches the day, curDay is not assigned here, and the claim click then has no
        // slot to animate.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].condition > 0 && list[i].condition < dayIndex)//小于今天的显示已领取
            {
                list[i].SetAwarded(true);
            }
            else if (list[i].condition == dayIndex)
            {
                list[i].SetCurDay(true);
                curDay = list[i];
            }
            else
            {
                list[i].SetAwarded(false);
            }
        }
    }
    
    /// <summary>
    /// Hides the tips label when there is no activity config or either time string is null.
    /// Otherwise it shows both dates as yyyy.MM.dd inside message template 1000022.
    /// </summary>
    private void SetActivityDesc(ActivityCfg cfg)
    {
        if (null == cfg)
        {
            labTips.gameObject.SetActive(false);
            return;
        }

        string beginStr = FTableMgr.BytesToString(ref cfg.szBeginTime);
        string endStr = FTableMgr.BytesToString(ref cfg.szEndTime);

        if (null == beginStr || null == endStr)
        {
            labTips.gameObject.SetActive(false);
            return;
        }
        else
        {
            FFileLogger.Log("[SetActivityDesc] begin: " + beginStr);
            FFileLogger.Log("[SetActivityDesc] end: " + endStr);
        }

        // DateTime.Parse reads the strings with the current culture's date format.
        DateTime begintime = DateTime.Parse(beginStr);
        DateTime endtime = DateTime.Parse(endStr);

        labTips.text = String.Format(FTableMgr.Instance.GetPopMsgStr(1000022), begintime.ToString("yyyy.MM.dd"), endtime.ToString("yyyy.MM.dd"));
        labTips.gameObject.SetActive(true);
    }

    /// <summary>
    /// The button collider is turned off before the request is sent, so a second click cannot send
    /// another claim while the panel waits to close.
    /// </summary>
    private void OnBtnGetAward(GameObject btn)
    {
        if (curDay != null)
        {
            curDay.PlayAward();
        }
        btnGetAward.collider.enabled = false;

        FGameRoot.Instance.loginMgr.HandleGetLoginGiftReq();

        // The one-second delay lets the stamp animation play before the panel unloads.
        this.Invoke("DelayHide", 1.0f);
    }

    private void DelayHide()
    {
        Hide();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SHOW_LOGIN_CHOOSE, null);
    }
}
