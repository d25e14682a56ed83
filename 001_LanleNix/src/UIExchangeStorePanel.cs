/*
 * Drives an exchange store panel with three tabs: exp items, weapon parts filtered by a weapon
 * sub-tab, and activity items. A tab handler sets the scroll view's cell layout and prefab,
 * RefreshStoreItemData filters the business manager's exchange table into exchangeItemList, and
 * OnShowSubStore binds that list to the tab's slot filler. Clicking a slot opens a detail pane
 * through OnShowExchangeDetail, which fills the pooled raw-material buttons made in Awake and
 * selects one through OnExchangeInfoChanged, recording whether the player owns enough.
 * OnExchangeBtnClicked checks the daily limit and any shortage before sending the request, and
 * server push events redraw the detail or the whole tab. targetExchangeResid, rawChoosedResID and
 * exchangeItemType are the shared state that links these steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Registers itself on FFrontEndHUD from Awake to OnDestroy, and listens to three purchase push
/// events from Start to OnDestroy.
/// </summary>
public class UIExchangeStorePanel : MonoBehaviour, IEventListener
{
	#region Define
	/// <summary>
	/// Delay in seconds before EnterPVPFestival runs after the player accepts the shortage prompt;
	/// GotoPVPFestival passes it to Invoke.
	/// </summary>
	public const float UI_Trans_Delay_Time = 0.1f;//Ui过渡间隔
	/// <summary>
	/// Size of the raw-material button pool built in Awake. An exchange entry with more raw
	/// materials than the pool holds shows only as many as listRawMat contains, because
	/// OnShowExchangeDetail stops at listRawMat.Count.
	/// </summary>
	protected const int				MAX_ITEM_NUM					= 8;
	#endregion

	#region UI
	/// <summary>
	/// Shared by all three tabs. Each tab handler rewrites its cell size, visible rows and columns,
	/// and prefab, then calls ReInit before the data is bound.
	/// </summary>
	public FScrollView scrollView		= null;

	/// <summary>
	/// Root of the detail pane. OnShow, OnHide and the close button hide it, and it is shown at the
	/// end of a successful OnShowExchangeDetail.
	/// </summary>
	public Transform exchangeTran			= null;
    /// <summary>
    /// Template that Awake clones up to MAX_ITEM_NUM times under gdRawItem.
    /// </summary>
    public GameObject RawItemPrefab = null;
	public UIGrid gdRawItem = null;
	public UITexture txuExchangeIcon = null;
    public UISprite spExchangeQuality = null;
    public UILabel labelExchangeName = null;
    public UILabel labelExchangeDesc = null;
    public UILabel lableCosumeName = null;
    public UILabel lableCosumeCount = null;
    /// <summary>
    /// Tab red dots for exchange tags 1, 2 and 3 in that order; ShowRedPointTip switches them.
    /// </summary>
    public UISprite redPointHitExp = null;
    public UISprite redPointHitWidget = null;
    public UISprite redPointHitActive = null;

    public Transform expItemPrefab = null;
    public FUIStorageTabBar tabWeaponPartBar = null;
    public Transform weaponPartItemPrefab = null;

    /// <summary>
    /// Tab toggles. OnShow resets all three and then turns on the one for the current tab.
    /// </summary>
    public UIToggle toggleExp = null;
    public UIToggle toggleWeaponPart = null;
    public UIToggle toggleActivity = null;
    public UILabel labelDetailTip = null;

    public Transform tranPacket = null;
    /// <summary>
    /// Slots for gift-pack contents. ShowPacketItemsDetail fills at most Length of them.
    /// </summary>
    public FUIItem[] resPacketItems = null;

	/// <summary>
	/// Raw material currently chosen in the detail pane. 0 means no choice, and
	/// OnShowExchangeDetail then falls back to the entry's first raw material.
	/// </summary>
	protected int rawChoosedResID = 0;
	/// <summary>
	/// Item whose detail is open. The buy-store push handler uses it to redraw the pane, and
	/// OnExchangeBtnClicked uses it as the request target.
	/// </summary>
	protected int targetExchangeResid = 0;
	/// <summary>
	/// Weapon sub-tab filter for RefreshStoreItemData. Nothing resets it on a tab switch, so coming
	/// back to weapon parts keeps the last sub-tab.
	/// </summary>
	protected FUIStorageMainPanel.WeaponTabType weaponTabIndex = FUIStorageMainPanel.WeaponTabType.Weapon_All;
	#endregion
	#region Data
	//Data
	protected List<FUIButton>		listRawMat 						= new List<FUIButton>();
	/// <summary>
	/// Resource ids shown in the current tab, in store-table order. The slot fillers index into it
	/// by scroll position.
	/// </summary>
	protected List<int>				exchangeItemList				= new List<int>();
    /// <summary>
    /// Starts as Null, and OnShow replaces Null with Exp. RefreshStoreItemData, OnShowSubStore and
    /// OnFireEvent all branch on it, so the tab handlers set it before refreshing.
    /// </summary>
    private ExChangeItemType exchangeItemType = ExChangeItemType.ExChangeItemType_Null;
    /// <summary>
    /// Time.time of the last OnShow or periodic data request; Update measures its 600-second
    /// interval from here.
    /// </summary>
    private float lastUpdateDataTime = 0;
    /// <summary>
    /// OnExchangeInfoChanged sets this from the owned count against the needed count, but only when
    /// lableCosumeCount is assigned; otherwise it keeps its old value. OnExchangeBtnClicked reads
    /// it only on the activity tab.
    /// </summary>
    protected bool isActivityItemEnough = true;
    #endregion
    #region life
    // Use this for initialization
    void Awake()
	{
		// Builds the raw-button pool once. A missing grid stops the build entirely. A clone
		// without an FUIButton stays in the grid but is not pooled, so listRawMat can hold fewer
		// than MAX_ITEM_NUM buttons.
		GameObject alias = null;
		FUIButton fb = null;
        UIToggle ut = null;
		for(int i = 0; i < MAX_ITEM_NUM; i++)
		{
			if(gdRawItem == null)
				break ;

            alias = NGUITools.AddChild(gdRawItem.gameObject, RawItemPrefab);
			if(alias == null)
				continue;

            ut = alias.GetComponent<UIToggle>();
            // Puts every clone in toggle group 1 so one raw material appears selected at a time.
            if (ut) ut.group = 1;//保证显示选择的状态

            alias.SetActive(true);
            // Each clone is named after its pool index, from 0 up to MAX_ITEM_NUM - 1.
            alias.name = i.ToString();

            fb = alias.GetComponent<FUIButton>();
            if(fb == null)
				continue;
			// The click goes through OnRawItemClicked, which reads the SlotID that
			// OnShowExchangeDetail writes later.
			UIEventListener.Get(alias).onClick = OnRawItemClicked;
			listRawMat.Add(fb);
		}
		
		if(gdRawItem)
		{
			gdRawItem.Reposition();
		}

        if (FFrontEndHUD.Instance)
        {
            // Paired with the reset in OnDestroy, so the HUD field points at this panel only while
            // it exists.
            FFrontEndHUD.Instance.exchangeStorePanel = this;
        }
    }

	void Start()
	{
		// Subscribing here and unsubscribing in OnDestroy keeps the listener registered while the
		// object is only disabled. That is why OnFireEvent checks activeSelf first.
		AttachEvent();
	}

	void OnDestroy()
	{
		DetachEvent();

        if (FFrontEndHUD.Instance)
            FFrontEndHUD.Instance.exchangeStorePanel = null;
    }
    #endregion
    #region Event
    public void AttachEvent()
	{
		// Subscribes to a store purchase result, a weapon compose and an activity compose;
		// OnFireEvent handles each one.
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseBuyStore);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeWeapon);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeActivity);
    }

	public void DetachEvent()
	{
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseBuyStore);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeWeapon);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeActivity);
    }

	/// <summary>
	/// Every event key gets priority 0.
	/// </summary>
	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	void OnEnable()
	{
        // Each time the panel is enabled, it rebinds the HUD's top-left back button to
        // OnUIReturnBtnClicked and sets a title from the pop message table.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnUIReturnBtnClicked, FTableMgr.Instance.GetPopMsgStr(746));
        }
    }

	public bool OnFireEvent(uint key, object param1, object param2)
	{
        // Events that arrive while the panel is inactive are dropped, and the method returns true
        // just as it does for handled events.
        if (base.gameObject.activeSelf == false)
        {
            return true;
        }

		switch(key)
		{
            case FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseBuyStore:
                {
                    // param1 carries the compose response. If it is any other type, the cast gives
                    // null and the event does nothing.
                    protocol.CSOtherComposeRsp rspComposeInfo = param1 as protocol.CSOtherComposeRsp;
                    if (rspComposeInfo != null)
                    {
                        // if is packet show packet's contaner item
                        if (rspComposeInfo.bIsGiftPack > 0 && rspComposeInfo.iRetCode == 0)
                        {
                            ShowPacketItemsDetail(rspComposeInfo.iGiftNum, rspComposeInfo.astGiftList);
                        }
                        // Redraws the detail for the same target whatever the result code, so
                        // owned counts are read again from storage.
                        OnShowExchangeDetail(targetExchangeResid);
                    }
                }
                break;
            case FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeWeapon:
                {
                    // A weapon compose rebuilds the view only while the weapon-part tab is open.
                    // Passing Null keeps that tab.
                    if (exchangeItemType == ExChangeItemType.ExChangeItemType_WeaponPart)
                        OnShow(ExChangeItemType.ExChangeItemType_Null);
                }
			break;
            case FEventDefine.ENUM_IDIPCloud_PushN2C_PurchaseComposeActivity:
                {
                        // An activity compose rebuilds whichever tab is current.
                        OnShow(ExChangeItemType.ExChangeItemType_Null);
                }
                break;
            default:
			break;
		}

		return true;
	}
	#endregion
	public void OnUIReturnBtnClicked()
	{
        // Leaves the current front-end state. OnEnable wires this method to the HUD back button.
        FFEStateManager.Instance.ExitState();
    }

	/// <summary>
	/// Returns the panel to the list view of showType, or of the remembered tab when showType is
	/// Null. It closes the detail pane and gift popup and redraws the red dots first. For example,
	/// OnShow() after a weapon compose keeps WeaponPart and runs OnWeaponPartToggleClick again.
	/// </summary>
	public void OnShow(ExChangeItemType showType = ExChangeItemType.ExChangeItemType_Null)
	{
        if (exchangeTran)
        {
            exchangeTran.gameObject.SetActive(false);
        }

        ShowPacketDetail(false);

        ShowRedPointTip();

        // Restarts the 600-second interval checked in Update.
        lastUpdateDataTime = Time.time;
        if (showType != ExChangeItemType.ExChangeItemType_Null)
        {
            exchangeItemType = showType;
        }
        if(exchangeItemType == ExChangeItemType.ExChangeItemType_Null)
        {
            exchangeItemType = ExChangeItemType.ExChangeItemType_Exp;
        }

        // NGUI will not switch off a grouped toggle while optionCanBeNone is false. The flag is
        // opened for the reset and closed right after, so the user still cannot deselect every
        // tab.
        if (toggleExp)
        {
            toggleExp.optionCanBeNone = true;
            toggleExp.value = false;
            toggleExp.optionCanBeNone = false;
        }
        if (toggleWeaponPart)
        {
            toggleWeaponPart.optionCanBeNone = true;
            toggleWeaponPart.value = false;
            toggleWeaponPart.optionCanBeNone = false;
        }
        if (toggleActivity)
        {
            toggleActivity.optionCanBeNone = true;
            toggleActivity.value = false;
            toggleActivity.optionCanBeNone = false;
        }

        // Turns on the matching toggle and then calls that tab's handler directly, which sets the
        // layout, filters the data and binds the list.
        if (exchangeItemType == ExChangeItemType.ExChangeItemType_Exp)
        {
            if (toggleExp)
            {
                toggleExp.value = true;
            }
            OnExpCardToggleClick();
        }
        else if(exchangeItemType == ExChangeItemType.ExChangeItemType_WeaponPart)
        {
            if (toggleWeaponPart)
            {
                toggleWeaponPart.value = true;
            }
            OnWeaponPartToggleClick();
        }
        else if (exchangeItemType == ExChangeItemType.ExChangeItemType_Activity)
        {
            if (toggleActivity)
            {
                toggleActivity.value = true;
            }
            OnActivityToggleClick();
        }
        else
        {
        }
    }

    /// <summary>
    /// Gets the ids the business manager wants hinted and looks up each one's exchange entry. A
    /// tab's red dot is lit if any hinted entry has that tab's tag: 1 for exp, 2 for weapon, 3 for
    /// activity. Ids with no entry are skipped, and a null list clears all three dots.
    /// </summary>
    protected void ShowRedPointTip()
    {
        List<int> tipList = FBusinessMgr.Instance.OnTipUserToOtherExchange();
        bool bExp = false;
        bool bWeapon = false;
        bool bActivity = false;
        if (tipList != null)
        {
            int count = tipList.Count;
            protocol.CSRawMatExchange matExchageInfo = null;
            for (int i = 0; i < count; i++)
            {
                matExchageInfo = FBusinessMgr.Instance.GetExchangeMatInfo(tipList[i]);
                if (matExchageInfo == null)
                {
                    continue;
                }

                if (matExchageInfo.iTagID == 1)
                {
                    bExp = true;
                }
                else if (matExchageInfo.iTagID == 2)
                {
                    bWeapon = true;
                }
                else if (matExchageInfo.iTagID == 3)
                {
                    bActivity = true;
                }
            }
        }

        if (redPointHitExp)
            redPointHitExp.gameObject.SetActive(bExp);
        if (redPointHitWidget)
            redPointHitWidget.gameObject.SetActive(bWeapon);
        if (redPointHitActive)
            redPointHitActive.gameObject.SetActive(bActivity);
    }

    /// <summary>
    /// Binds the list count to the current tab's slot filler and makes the panel active. With a
    /// Null type nothing is bound, but the panel still becomes active.
    /// </summary>
    protected void OnShowSubStore()
	{
        if (exchangeItemType == ExChangeItemType.ExChangeItemType_Exp)
        {
            scrollView.BindDataSource(exchangeItemList.Count, SetExpSlotData);
        }
        else if (exchangeItemType == ExChangeItemType.ExChangeItemType_WeaponPart)
        {
            scrollView.BindDataSource(exchangeItemList.Count, SetWeaponPartSlotData);
        }
        else if (exchangeItemType == ExChangeItemType.ExChangeItemType_Activity)
        {
            scrollView.BindDataSource(exchangeItemList.Count, SetActivitySlotData);
        }
        this.gameObject.SetActive(true);
    }

	/// <summary>
	/// Hides the detail pane first and then the whole panel. The event listener stays attached, and
	/// OnFireEvent ignores events while hidden.
	/// </summary>
	public void OnHide()
	{
        if (exchangeTran)
        {
            exchangeTran.gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
	}

    /// <summary>
    /// Tab identities. Null is the starting value, and OnShow reads it as "keep the current tab".
    /// </summary>
    public enum ExChangeItemType
    {
        ExChangeItemType_Null = 0,
        ExChangeItemType_Exp,
        ExChangeItemType_WeaponPart,
        ExChangeItemType_Activity,
    }

	/// <summary>
	/// Rebuilds exchangeItemList for the current tab in table order. The list is cleared first, so
	/// missing store data leaves the tab empty. Entries that are null, or whose item has no record
	/// in the description table, are skipped.
	/// </summary>
	public void RefreshStoreItemData()
	{
		exchangeItemList.Clear();

		if (FBusinessMgr.Instance.ExchangeStoreTableData == null)
		{
			return;
		}

		// The scan is bounded by iCount, not by the length of the entry array.
		int count = FBusinessMgr.Instance.ExchangeStoreTableData.iCount;
		protocol.CSRawMatExchange matInfo = null;
		tdrStruct.ResItemInfo itemInfo = null;
        if (exchangeItemType == ExChangeItemType.ExChangeItemType_Exp)
        {
            for (int i = 0; i < count; ++i)
            {
                matInfo = FBusinessMgr.Instance.ExchangeStoreTableData.astExchangeEntry[i];
                if (matInfo == null || matInfo.iTagID != 1)
                {
                    continue;
                }

                itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(matInfo.iExchangeResID);
                if (itemInfo == null)
                {
                    continue;
                }

                {
                    // The exp tab keeps tag 1 entries whose item type is 3 and whose sub type is
                    // 5, 6 or 7.
                    if (itemInfo.iType == 3)
                    {
                        if (itemInfo.iSubType == 5 ||
                            itemInfo.iSubType == 6 ||
                            itemInfo.iSubType == 7
                            )
                        {
                            exchangeItemList.Add(matInfo.iExchangeResID);
                        }
                    }
                }
            }
        }
        else if (exchangeItemType == ExChangeItemType.ExChangeItemType_WeaponPart)
        {
            for (int i = 0; i < count; ++i)
            {
                matInfo = FBusinessMgr.Instance.ExchangeStoreTableData.astExchangeEntry[i];
                if (matInfo == null || matInfo.iTagID != 2)
                {
                    continue;
                }

                itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(matInfo.iExchangeResID);
                if (itemInfo == null)
                {
                    continue;
                }

                // The weapon tab keeps tag 2 fragile or material items and then narrows them by
                // sub type. All takes 6 to 29, and each weapon sub-tab takes a band of six. For
                // example, sub type 14 shows under All and under Weapon_JuJi (12 to 17), but not
                // under the other sub-tabs.
                if (itemInfo.iType == tdrStruct.tdrStructMacros.RESID_TYPE_FRAGILE || itemInfo.iType == tdrStruct.tdrStructMacros.RESID_TYPE_MATERIAL)
                {
                    switch (weaponTabIndex)
                    {
                        case FUIStorageMainPanel.WeaponTabType.Weapon_All:
                            {
                                if (itemInfo.iSubType >= 6 && itemInfo.iSubType <= 29)
                                {
                                    exchangeItemList.Add(matInfo.iExchangeResID);
                                }
                            }
                            break;
                        case FUIStorageMainPanel.WeaponTabType.Weapon_ChongFeng:
                            {
                                if (itemInfo.iSubType >= 6
                                    && itemInfo.iSubType <= 11)
                                {
                                    exchangeItemList.Add(matInfo.iExchangeResID);
                                }
                            }
                            break;
                        case FUIStorageMainPanel.WeaponTabType.Weapon_JuJi:
                            {
                                if (itemInfo.iSubType >= 12
                                    && itemInfo.iSubType <= 17)
                                {
                                    exchangeItemList.Add(matInfo.iExchangeResID);
                                }
                            }
                            break;
                        case FUIStorageMainPanel.WeaponTabType.Weapon_SanDan:
                            {
                                if (itemInfo.iSubType >= 18
                                    && itemInfo.iSubType <= 23)
                                {
                                    exchangeItemList.Add(matInfo.iExchangeResID);
                                }
                            }
                            break;
                        case FUIStorageMainPanel.WeaponTabType.Weapon_JiGuan:
                            {
                                if (itemInfo.iSubType >= 24
                                    && itemInfo.iSubType <= 29)
                                {
                                    exchangeItemList.Add(matInfo.iExchangeResID);
                                }
                            }
                            break;
                        // Any other tab index adds nothing, which leaves the list empty.
                        default:
                            break;
                    }
                }
            }
        }
        else if(exchangeItemType == ExChangeItemType.ExChangeItemType_Activity)
        {
            for (int i = 0; i < count; ++i)
            {
                matInfo = FBusinessMgr.Instance.ExchangeStoreTableData.astExchangeEntry[i];
                if (matInfo == null)
                {
                    continue;
                }

                itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(matInfo.iExchangeResID);
                if (itemInfo == null)
                {
                    continue;
                }
                // The activity tab needs only tag 3 and an existing item record; there is no type
                // filter.
                if (matInfo.iTagID == 3)
                {
                    exchangeItemList.Add(matInfo.iExchangeResID);
                }
            }
        }
    }

    /// <summary>
    /// Scroll view callback that fills one activity cell from exchangeItemList[index] and ignores
    /// indexes past the end. SlotID and the click handler are set before the record lookup. A cell
    /// whose item has no record can therefore still be clicked, but gets no icon or text.
    /// </summary>
    protected void SetActivitySlotData(Transform item, int index)
    {
        if ((item == null) || index >= exchangeItemList.Count)
        {
            return;
        }

        FUIButton fb = item.gameObject.GetComponent<FUIButton>();
        if (fb == null)
        {
            return;
        }
        fb.gameObject.SetActive(true);
        fb.SlotID = exchangeItemList[index];
        fb.OnRegSlotCallBack(OnItemClicked);

		tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(exchangeItemList[index]);
		if (itemInfo == null)
        {
            return;
        }

		fb.UIIconPath = FTableMgr.BytesToString(ref itemInfo.szSmallIconPath);

        fb.UITextFeild = FTableMgr.BytesToString(ref itemInfo.szItemName);
        if (fb.spIndicator)
        {
            protocol.CSRawMatExchange exchangeDetail = FBusinessMgr.Instance.GetExchangeMatInfo(exchangeItemList[index]);
            if(exchangeDetail == null)
            {
                return;
            }
            // Frame colour: if the target has level-1 weapon data, the weapon's quality after
            // ReviseWeaponDetail with the entry's revision id decides it; otherwise the item's
            // color does. A failed revision returns early and also skips the daily-limit labels
            // below.
            WeaponDetail_TssSdt weaponLevelData = FWeaponUtil.Instance.GetWeaponLevelDetail(exchangeDetail.iExchangeResID, 1);
            if (weaponLevelData != null)
            {
                if (!FWeaponUtil.Instance.ReviseWeaponDetail(weaponLevelData, exchangeDetail.iExchangeRevID))
                {
                    return;
                }
                fb.spIndicator.spriteName = StorageModule.Instance.GetQualityLineImgName(weaponLevelData.bQuality);
            }
            else
            {
                fb.spIndicator.spriteName = StorageModule.Instance.GetQualityLineImgName(itemInfo.iColor);
            }
        }
        // Daily limit: with iMaxUseTime 5 and iTime 2, the cell shows 3 remaining and 5 max. Uses
        // above the max are clamped to 0 remaining. A max of 0, or no usage info, hides both
        // labels.
        bool isDailyUsed = false;
        protocol.CSItemComposeUsedTime exchangeUsedInfo = FBusinessMgr.Instance.GetOntherExchangeDailyInfo(exchangeItemList[index]);
        if (exchangeUsedInfo != null)
        {
            if (exchangeUsedInfo.iMaxUseTime > 0)
            {
                isDailyUsed = true;
                fb.UITextFeildEx = Mathf.Max(0, exchangeUsedInfo.iMaxUseTime - exchangeUsedInfo.iTime).ToString();
                fb.UITextFeild3 = exchangeUsedInfo.iMaxUseTime.ToString();
            }
            else
            {
                isDailyUsed = false;
            }
            if (fb.labelTextFeildEx)
            {
                fb.labelTextFeildEx.gameObject.SetActive(isDailyUsed);
            }
            if (fb.labelTextFeild3)
            {
                fb.labelTextFeild3.gameObject.SetActive(isDailyUsed);
            }
        }
        else
        {
            if (fb.labelTextFeildEx)
            {
                fb.labelTextFeildEx.gameObject.SetActive(false);
            }
            if (fb.labelTextFeild3)
            {
                fb.labelTextFeild3.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills a weapon-part cell the same way as the activity filler, except that the frame colour
    /// comes straight from the item record's color with no weapon lookup.
    /// </summary>
    protected void SetWeaponPartSlotData(Transform item, int index)
    {
        if ((item == null) || index >= exchangeItemList.Count)
        {
            return;
        }

        FUIButton fb = item.gameObject.GetComponent<FUIButton>();
        if (fb == null)
        {
            return;
        }
        fb.gameObject.SetActive(true);
        fb.SlotID = exchangeItemList[index];
        fb.OnRegSlotCallBack(OnItemClicked);

        tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(exchangeItemList[index]);
        if (itemInfo == null)
        {
            return;
        }

        fb.UIIconPath = FTableMgr.BytesToString(ref itemInfo.szSmallIconPath);
        fb.UITextFeild = FTableMgr.BytesToString(ref itemInfo.szItemName);
        if (fb.spIndicator)
        {
            fb.spIndicator.spriteName = StorageModule.Instance.GetQualityLineImgName(itemInfo.iColor);
        }
        bool isDailyUsed = false;
        // Same daily-limit display as the activity cell: remaining uses are clamped at 0, and both
        // labels are hidden when there is no limit.
        protocol.CSItemComposeUsedTime exchangeUsedInfo = FBusinessMgr.Instance.GetOntherExchangeDailyInfo(exchangeItemList[index]);
        if (exchangeUsedInfo != null)
        {
            if (exchangeUsedInfo.iMaxUseTime > 0)
            {
                isDailyUsed = true;
                fb.UITextFeildEx = Mathf.Max(0, exchangeUsedInfo.iMaxUseTime - exchangeUsedInfo.iTime).ToString();
                fb.UITextFeild3 = exchangeUsedInfo.iMaxUseTime.ToString();
            }
            else
            {
                isDailyUsed = false;
            }
            if (fb.labelTextFeildEx)
            {
                fb.labelTextFeildEx.gameObject.SetActive(isDailyUsed);
            }
            if (fb.labelTextFeild3)
            {
                fb.labelTextFeild3.gameObject.SetActive(isDailyUsed);
            }
        }
        else
        {
            if (fb.labelTextFeildEx)
            {
                fb.labelTextFeildEx.gameObject.SetActive(false);
            }
            if (fb.labelTextFeild3)
            {
                fb.labelTextFeild3.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills an exp cell with the large icon and shows its minus button. The click is registered
    /// through OnRegCallBack rather than OnRegSlotCallBack, and no daily-limit counts are shown.
    /// </summary>
    protected void SetExpSlotData(Transform item, int index)
	{

        if ((item == null) || index >= exchangeItemList.Count)
        {
            return;
        }

        FUIButton fb = item.gameObject.GetComponent<FUIButton>();
        if (fb == null)
        {
            return;
        }
        fb.gameObject.SetActive(true);
        if(fb.btnMinus)
        {
            fb.btnMinus.gameObject.SetActive(true);
        }
        fb.SlotID = exchangeItemList[index];
        fb.OnRegCallBack(OnItemClicked);

		tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(exchangeItemList[index]);
		if (itemInfo == null)
        {
            return;
        }

		fb.UIIconPath = FTableMgr.BytesToString(ref itemInfo.szLargeIconPath);
        fb.UITextFeild = FTableMgr.BytesToString(ref itemInfo.szItemName);
        if (fb.spIndicator)
        {
            fb.spIndicator.spriteName = StorageModule.Instance.GetQualityLineImgName(itemInfo.iColor);
        }
        if (fb.spIndicatorEx)
        {
            // The extra indicator marks cells whose id is in the same hint list that drives the
            // tab red dots. The scan continues after a match, which only sets the same flag again.
            List<int> tipList = FBusinessMgr.Instance.OnTipUserToOtherExchange();
            if (tipList != null && tipList.Count > 0)
            {
                bool findFlag = false;
                for (int i = 0; i < tipList.Count; i++)
                {
                    if (exchangeItemList[index] == tipList[i])
                    {
                        findFlag = true;
                        fb.spIndicatorEx.gameObject.SetActive(true);
                    }
                }

                if (!findFlag)
                {
                    fb.spIndicatorEx.gameObject.SetActive(false);
                }
            }
            else
            {
                fb.spIndicatorEx.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clearing the raw choice first makes the detail pick the new item's first raw material,
    /// instead of keeping one chosen for an earlier item.
    /// </summary>
    private void OnItemClicked(int slotID)
    {
        rawChoosedResID = 0;
        OnShowExchangeDetail(slotID);
    }

    /// <summary>
    /// Uses 309x403 cells in one row of four with the exp prefab, and hides the weapon sub-tab bar.
    /// exchangeItemType is set before RefreshStoreItemData and OnShowSubStore because both branch
    /// on it, and ReInit runs after the layout fields are written.
    /// </summary>
    public void OnExpCardToggleClick()
    {
        if(scrollView == null)
        {
            return;
        }

        if (tabWeaponPartBar != null)
        {
            tabWeaponPartBar.gameObject.SetActive(false);
        }

        scrollView.cellWidth = 309f;
        scrollView.cellHeight = 403f;
        scrollView.enableShowRow = 1;
        scrollView.enableShowColumn = 4;
        scrollView.itemPrefab = expItemPrefab;
        exchangeItemType = ExChangeItemType.ExChangeItemType_Exp;
        scrollView.ReInit();
        if (labelDetailTip)
        {
            labelDetailTip.text = FTableMgr.Instance.GetPopMsgStr(700495);
        }
        RefreshStoreItemData();
        OnShowSubStore();
    }

    /// <summary>
    /// Uses 250x130 cells in three rows of four and shows the sub-tab bar. The bar is put in toggle
    /// group 1 and its changes go to OnWeaponPartToggleChange. The filter uses the weaponTabIndex
    /// already stored.
    /// </summary>
    public void OnWeaponPartToggleClick()
    {
        if (scrollView == null)
        {
            return;
        }

        scrollView.cellWidth = 250f;
        scrollView.cellHeight = 130f;
        scrollView.enableShowRow = 3;
        scrollView.enableShowColumn = 4;
        scrollView.itemPrefab = weaponPartItemPrefab;
        exchangeItemType = ExChangeItemType.ExChangeItemType_WeaponPart;
        scrollView.ReInit();
        if (tabWeaponPartBar != null)
        {
            tabWeaponPartBar.SetToggleGroup(1);
            tabWeaponPartBar.onTabChange = OnWeaponPartToggleChange;
            tabWeaponPartBar.gameObject.SetActive(true);
        }
        if (labelDetailTip)
        {
            labelDetailTip.text = FTableMgr.Instance.GetPopMsgStr(700495);
        }
        RefreshStoreItemData();
        OnShowSubStore();
    }

    /// <summary>
    /// Shares the weapon-part layout and prefab, but hides the sub-tab bar and shows a different
    /// tip string.
    /// </summary>
    public void OnActivityToggleClick()
    {
        if (scrollView == null)
        {
            return;
        }

        if (tabWeaponPartBar != null)
        {
            tabWeaponPartBar.gameObject.SetActive(false);
        }

        scrollView.cellWidth = 250f;
        scrollView.cellHeight = 130f;
        scrollView.enableShowRow = 3;
        scrollView.enableShowColumn = 4;
        scrollView.itemPrefab = weaponPartItemPrefab;
        exchangeItemType = ExChangeItemType.ExChangeItemType_Activity;
        scrollView.ReInit();
        if (labelDetailTip)
        {
            labelDetailTip.text = FTableMgr.Instance.GetPopMsgStr(700496);
        }
        RefreshStoreItemData();
        OnShowSubStore();
    }

	/// <summary>
	/// Ignores a repeat of the current sub-tab. Otherwise it takes the bar's index directly as the
	/// WeaponTabType value, filters again and rebinds.
	/// </summary>
	protected void OnWeaponPartToggleChange(int index)
	{
		if(weaponTabIndex == (FUIStorageMainPanel.WeaponTabType)index)
		{
			return ;
		}
		weaponTabIndex = (FUIStorageMainPanel.WeaponTabType)index;
		RefreshStoreItemData();
		OnShowSubStore();
	}

    //receive input
    protected void OnRawItemClicked(GameObject slot)
    {
        // slot is a pooled raw button whose SlotID is the raw item's resource id, written by
        // OnShowExchangeDetail.
        FDebug.Log("OnRawItemClicked slot = " + slot);
        if (slot == null)
        {
            return;
        }
        FUIButton fb = slot.GetComponent<FUIButton>();
        if (fb == null)
        {
            return;
        }
        OnExchangeInfoChanged(fb.SlotID);
    }

	/// <summary>
	/// Opens the detail pane for resid. The target is stored before validation, so even a failed
	/// lookup changes what the exchange button and the buy-store event refer to. It then fills
	/// icon, frame, name and description, one pooled button per raw material, hides the spare
	/// buttons, and selects the earlier choice or the first raw material.
	/// </summary>
	protected void OnShowExchangeDetail(int resid)
	{
		targetExchangeResid = resid;
		protocol.CSRawMatExchange exchangeData = FBusinessMgr.Instance.GetExchangeMatInfo(targetExchangeResid);
		if(exchangeData == null)
		{
			return ;
		}

		tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(targetExchangeResid);
		if(itemInfo == null)
		{
			return ;
		}
		if(txuExchangeIcon)
		{
			FUICommon.SetItemIconByPath(txuExchangeIcon, FTableMgr.BytesToString(ref itemInfo.szSmallIconPath));
		}
        if (spExchangeQuality)
        {
            WeaponDetail_TssSdt weaponLevelData = FWeaponUtil.Instance.GetWeaponLevelDetail(exchangeData.iExchangeResID, 1);
            if (weaponLevelData != null)
            {
                if (!FWeaponUtil.Instance.ReviseWeaponDetail(weaponLevelData, exchangeData.iExchangeRevID))
                {
                    // A failed weapon revision stops here. The raw buttons stay unchanged and the
                    // pane keeps its earlier visibility.
                    return;
                }
                spExchangeQuality.spriteName = StorageModule.Instance.GetQualityLineImgName(weaponLevelData.bQuality);
            }
            else
            {
                spExchangeQuality.spriteName = StorageModule.Instance.GetQualityLineImgName(itemInfo.iColor);
            }
        }
		if(labelExchangeDesc)
		{
			labelExchangeDesc.text = FTableMgr.BytesToString(ref itemInfo.szDescription);
		}
		if(labelExchangeName)
		{
			labelExchangeName.text = FTableMgr.BytesToString(ref itemInfo.szItemName);
		}

        FUIButton fb = null;
        int rawOwnCount = 0;
        FBaseProp baseProp = null;
		// From here on, itemInfo is reused for each raw material.
		for(int i = 0; i < exchangeData.iCount; ++i)
		{
			if(i >= listRawMat.Count)
			{
				break;
			}

			fb = listRawMat[i];
			if(fb == null)
			{
				continue;
			}

			itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(exchangeData.astExchangeDetail[i].iRawResID);
			if(itemInfo == null)
			{
				continue;
			}

            baseProp = null;
            // The owned count comes from storage by item type. Types other than consume, fragile
            // or material count as 0.
            switch (itemInfo.iType)
            {
                case tdrStruct.tdrStructMacros.RESID_TYPE_CONSUME:
                    baseProp = StorageModule.Instance.GetConsumeInfo(itemInfo.iItemResId);
                    break;
                case tdrStruct.tdrStructMacros.RESID_TYPE_FRAGILE:
                    baseProp = StorageModule.Instance.GetFragileInfo(itemInfo.iItemResId);
                    break;
                case tdrStruct.tdrStructMacros.RESID_TYPE_MATERIAL:
                    baseProp = StorageModule.Instance.GetMaterialInfo(itemInfo.iItemResId);
                    break;
                default:
                    break;
            }
            if (baseProp == null)
            {
                rawOwnCount = 0;
            }
            else
            {
                rawOwnCount = baseProp.count;
            }

            fb.SlotID = itemInfo.iItemResId;
            fb.UITextFeild = FTableMgr.BytesToString(ref itemInfo.szItemName);
            // Both labels show the owned count, for example "X3" when three are owned.
            fb.UITextFeildEx = "X" + rawOwnCount.ToString();
            fb.UITextFeild3 = "X" + rawOwnCount.ToString();
            if (fb.spIndicatorEx)
            {
                // Tag 3 entries get an empty badge sprite. Others pick a badge by the raw item's
                // sub type minus 5, so sub type 6 uses entry 1.
                if (exchangeData.iTagID == 3)
                {
                    fb.spIndicatorEx.spriteName = "";
                }
                else
                {
                    fb.spIndicatorEx.spriteName = FWeaponUtil.mWeaponTypeFlag[itemInfo.iSubType - 5];
                }
            }
            if (fb.spIndicator)
            {
                fb.spIndicator.spriteName = StorageModule.Instance.GetQualityLineImgName(itemInfo.iColor);
                fb.spIndicator.gameObject.SetActive(true);
            }

            // Highlights the button for rawChoosedResID. When it is 0, no button matches.
            if (fb.SlotID == rawChoosedResID)
            {
                fb.SetToggleState(true);
            }
            else
            {
                fb.SetToggleState(false);
            }
            fb.gameObject.SetActive(true);
        }

		// Hides pooled buttons beyond the entry's raw count. If iCount is at least the pool size,
		// this loop does nothing.
		for(int i = exchangeData.iCount; i < listRawMat.Count; ++i)
		{
			fb = listRawMat[i];
			if(fb == null)
			{
				continue;
			}

			fb.gameObject.SetActive(false);
		}

		// Reposition runs after the visibility changes so the grid lays out the current set of
		// buttons.
		if(gdRawItem)
		{
			gdRawItem.Reposition();
		}

        // With no earlier choice, the entry's first raw material becomes the selection.
        if (rawChoosedResID == 0)
        {
            OnExchangeInfoChanged(exchangeData.astExchangeDetail[0].iRawResID);
        }
        else
        {
            OnExchangeInfoChanged(rawChoosedResID);
        }
        if (exchangeTran)
        {
            exchangeTran.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Closing the detail refreshes the scroll view's current cells with the list count, hides the
	/// pane and recomputes the tab red dots.
	/// </summary>
	public void OnBtnCloseClicked()
    {
        if (scrollView)
        {
            scrollView.RefreshCurrent(exchangeItemList.Count);
        }

        if (exchangeTran)
        {
            exchangeTran.gameObject.SetActive(false);
        }

        ShowRedPointTip();
    }

    /// <summary>
    /// Stores rawResid as the chosen raw material and shows its name in its quality colour and the
    /// count the target needs. If rawResid is not one of the target's raw materials, only the field
    /// changes. Example: needing 10 while owning 4 shows "[ff0000]X10[-]", which is NGUI red
    /// markup, and marks the item as not enough. Owning 10 or more shows a plain "X10".
    /// </summary>
    protected void OnExchangeInfoChanged(int rawResid)
    {
        rawChoosedResID = rawResid;
        protocol.CSRawMatExchange exchangeData = FBusinessMgr.Instance.GetExchangeMatInfo(targetExchangeResid);
        if (exchangeData == null)
        {
            return;
        }

        protocol.CSExchangeDetail csExchangeDetail = null;
        for (int i = 0; i < exchangeData.iCount; ++i)
        {
            if(exchangeData.astExchangeDetail[i].iRawResID == rawResid)
            {
                csExchangeDetail = exchangeData.astExchangeDetail[i];
                break;
            }
        }
        if(csExchangeDetail == null)
        {
            return;
        }
        tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(csExchangeDetail.iRawResID);
        if (itemInfo == null)
        {
            return;
        }
        Color nameColor = StorageModule.Instance.GetColorVaule(itemInfo.iColor);
        if (lableCosumeName)
        {
            lableCosumeName.text = FTableMgr.BytesToString(ref itemInfo.szItemName);
            lableCosumeName.color = nameColor;
        }

        if (lableCosumeCount)
        {
            FBaseProp baseProp = null;
            switch (itemInfo.iType)
            {
                case tdrStruct.tdrStructMacros.RESID_TYPE_CONSUME:
                    baseProp = StorageModule.Instance.GetConsumeInfo(itemInfo.iItemResId);
                    break;
                case tdrStruct.tdrStructMacros.RESID_TYPE_FRAGILE:
                    baseProp = StorageModule.Instance.GetFragileInfo(itemInfo.iItemResId);
                    break;
                case tdrStruct.tdrStructMacros.RESID_TYPE_MATERIAL:
                    baseProp = StorageModule.Instance.GetMaterialInfo(itemInfo.iItemResId);
                    break;
                default:
                    break;
            }
            int rawOwnCount = 0;
            if (baseProp != null)
            {
                rawOwnCount = baseProp.count;
            }
            if (rawOwnCount < csExchangeDetail.iNeedRawCount)
            {
                lableCosumeCount.text = "[ff0000]X" + csExchangeDetail.iNeedRawCount + "[-]";
                isActivityItemEnough = false; 
            }
            else
            {
                lableCosumeCount.text = "X" + csExchangeDetail.iNeedRawCount;
                isActivityItemEnough = true;
            }
        }
    }

	/// <summary>
	/// Shows a popup and stops when the target has a positive daily max with no uses left, for
	/// example max 3 with 3 used. On the activity tab with too few raw items, it shows a yes/no
	/// prompt whose answer goes to GotoPVPFestival. Otherwise it sends the exchange request for the
	/// chosen raw material and the target.
	/// </summary>
	public void OnExchangeBtnClicked()
	{
        protocol.CSItemComposeUsedTime exchangeUsedInfo = FBusinessMgr.Instance.GetOntherExchangeDailyInfo(targetExchangeResid);
        if (exchangeUsedInfo != null)
        {
            if (exchangeUsedInfo.iMaxUseTime > 0 && exchangeUsedInfo.iMaxUseTime - exchangeUsedInfo.iTime <= 0)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(protocol.protocolMacros.WEAPON_ERR_DAILY_LIMIT_TIMES), POPMSG_TYPE.OK);
                return;
            }
        }

        if (exchangeItemType == ExChangeItemType.ExChangeItemType_Activity && !isActivityItemEnough)
        {
            string strNeedName = string.Empty;
            string strComposeActivityTips = FTableMgr.Instance.GetPopMsgStr(700500);
            tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(rawChoosedResID);
            if (itemInfo != null)
            {
                strNeedName = itemInfo.szItemName;
            }
            // The pop message is used as a format string with the raw item's name as its argument.
            // With no record, the name is empty.
            strComposeActivityTips = string.Format(strComposeActivityTips,strNeedName);
            FPopMsgMgr.Instance.Show(strComposeActivityTips, POPMSG_TYPE.OK_NO, string.Empty, GotoPVPFestival);
        }
        else
        {
            FWeaponUtil.Instance.OnOtherReqExchange(rawChoosedResID, targetExchangeResid);
        }
    }

    /// <summary>
    /// Only a yes answer goes on. Invoke finds EnterPVPFestival by its name string, so renaming
    /// that method breaks this call without any compile error.
    /// </summary>
    private void GotoPVPFestival(bool isGo)
    {
        if(!isGo)
        {
            return;
        }

        Invoke("EnterPVPFestival", UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Switches to the festival battle state when the festival manager exists and reports the
    /// battle open; otherwise it shows a popup.
    /// </summary>
    public void EnterPVPFestival()
    {
        if (FFestivalManager.Instance && FFestivalManager.Instance.IsFestivalBattleOpen())
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEFestivalBattleNewState));
        }
        else
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(887), POPMSG_TYPE.OK, string.Empty);
        }
    }
    /// <summary>
    /// Once 600 seconds of Time.time have passed since OnShow or the last request, asks for fresh
    /// store data. Unity calls Update only while the component is enabled and its object is active.
    /// </summary>
    void Update()
    {
        if(Time.time - lastUpdateDataTime < 600.0f)
        {
            return;
        }
        lastUpdateDataTime = Time.time;
        UpdateExchangeStoreData();
    }

    /// <summary>
    /// Passes the flag to the business manager; the Update path sends the default, false.
    /// </summary>
    private void UpdateExchangeStoreData(bool bInstance = false)
    {
        FBusinessMgr.Instance.UpdateExchangeStoreData(bInstance);
    }

    /// <summary>
    /// Shows the gift-pack contents. It hides every slot, fills the first min(slots, count) from
    /// contents, and opens the popup. With 6 slots and a count of 9, six items show. A count of 0
    /// or null contents returns before anything is hidden, and a negative count closes the popup.
    /// </summary>
    protected void ShowPacketItemsDetail(int count, protocol.ItemNode[] contents)
    {
        if (resPacketItems == null)
        {
            return;
        }
        if (count == 0 || contents == null)
        {
            return;
        }
        FUIItem fui = null;
        int itemLength = resPacketItems.Length;
        for (int j = 0; j < itemLength; ++j)
        {
            fui = resPacketItems[j];
            if (fui)
            {
                fui.gameObject.SetActive(false);
            }
        }
        int showItemCount = Mathf.Min(itemLength, count);
        if (showItemCount <= 0)
        {
            ShowPacketDetail(false);
            return;
        }
        protocol.ItemNode node = null;
        for (int j = 0; j < showItemCount; ++j)
        {
            fui = resPacketItems[j];
            if (fui == null)
            {
                continue;
            }
            node = contents[j];
            if (node == null)
            {
                continue;
            }
            // The node's ids are cast to int for SetData.
            fui.SetData((int)node.dwResID, (int)node.dwRevID, node.wNum);
        }
        ShowPacketDetail(true);
    }

    public void OnClosePacketDetailBtnClicked()
    {
        ShowPacketDetail(false);
    }

    /// <summary>
    /// The only place that switches the gift-pack popup; OnShow, the close button and
    /// ShowPacketItemsDetail all go through it.
    /// </summary>
    protected void ShowPacketDetail(bool bShow)
    {
        if (tranPacket)
        {
            tranPacket.gameObject.SetActive(bShow);
        }
    }
}
