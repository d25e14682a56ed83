/*
 * Drives a pop-up panel for levelling up one part of a weapon. Awake builds six material slots and
 * six part slots and then hides the panel. ShowWeaponWidgetUp stores the weapon detail and part
 * ID, refreshes the stat rows and material costs through OnConsumeDataChanged, refreshes the part
 * list, and opens the material pop-up for one slot. The level-up buttons send a request. When the
 * dispatcher fires COMMON_WIDGET_UP, the panel refreshes again and plays a short effect. That
 * effect compares the stored detail against the cached pre-upgrade detail held by the shared
 * consume info. The fields targetDetail, TargetWidgetID, needItemsCount and materialSlotIndex
 * carry state between these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;

public class UIPopWeaponWidgetUp : MonoBehaviour, IEventListener
{
    public UISprite       spWidgetIcon;
    public UILabel        labelWidgetName;
    public UIWeaponUpItemRender   renderLevel;
    public UIWeaponUpItemRender   renderPower;
    public UIWeaponUpItemRender   renderProp1;
    public UIWeaponUpItemRender   renderProp2;
    public UIButton               btnUpLevel;
    public UIButton               btnFastUpLevel;
    public UIGrid                 gdConsume;
    public FUIButton              fbtnConsumePrefab;
    public FUILabelIcon           labelIconMoney;
    public FUIPopMaterial         popDropItem;
    public UISprite               spUpMaxLevel;
    public GameObject             effectUpWidget;
    public UIGrid                 gdWidget;
    public FUIButton              widgetSlotPrefab;
    protected UIPlaySound         soundPlayer;

    [HideInInspector]
    public bool  bAutoClose = false;

    private FFrontEndHUD mHud;

    protected List<FUIButton>     listConsumeSlots;
    protected List<FUIButton>     listWidgetSlots;

    /// <summary>
    /// Part IDs are used as 1-based indexes (Part[id - 1], weaponWidgetNameList[id - 1]), so -1 and
    /// 0 both mean no part selected; OnConsumeDataChanged bails out for any value at or below zero.
    /// </summary>
    protected int                 targetWidgetID = -1;
    public int                    TargetWidgetID
    {
        get { return targetWidgetID; }
        set { targetWidgetID = value; }
    }

    protected WeaponDetail_TssSdt targetDetail;
    /// <summary>
    /// Filled by AddWeaponWidgetUpItem through an out parameter; ShowWeaponWidgetUp reads it right
    /// after the refresh to clamp the selected material slot.
    /// </summary>
    protected int                 needItemsCount;
    /// <summary>
    /// Index into listConsumeSlots of the material whose pop-up was last opened.
    /// </summary>
    protected int                 materialSlotIndex;
    public int                    MaterialSlotIndex
    {
        get { return materialSlotIndex; }
    }

    /// <summary>
    /// Part ID captured when the effect starts, so UpdateTextShow compares the same Part entry the
    /// effect is shown on.
    /// </summary>
    protected int playEffectWidgetID  = -1;
    private List<string> upListTextShow = new List<string>();


    void Awake()
    {
        // Registers itself on the HUD so other panels can reach it; OnDestroy clears the same
        // reference.
        mHud = FFrontEndHUD.Instance;
        if (mHud)
        {
            mHud.weaponPopWidgetUp = this;
        }

        soundPlayer = this.gameObject.GetComponent<UIPlaySound>();

        listConsumeSlots = new List<FUIButton>();
        listWidgetSlots = new List<FUIButton>();

        GameObject child = null;
        FUIButton item = null;
        // Each consume slot's GameObject name is its loop index, which OnConsumeSlotClicked parses
        // back with int.Parse to find the slot in listConsumeSlots.
        for (int i = 0; i < 6; i++)
        {
            if (gdConsume == null)
            {
                break;
            }
            child = NGUITools.AddChild(gdConsume.gameObject, fbtnConsumePrefab.gameObject);
            if (child == null)
            {
                continue;
            }
            child.name = i.ToString();
            item = child.GetComponent<FUIButton>();
            if (item == null)
            {
                continue;
            }
            item.SlotID = i;
            UIEventListener.Get(child).onClick = OnConsumeSlotClicked;
            listConsumeSlots.Add(item);
        }

        UIToggle toggle = null;
        for (int i = 0; i < 6; i++)
        {
            if (gdWidget == null)
            {
                break;
            }
            child = NGUITools.AddChild(gdWidget.gameObject, widgetSlotPrefab.gameObject);
            if (child == null)
            {
                continue;
            }
            child.name = i.ToString();
            item = child.GetComponent<FUIButton>();
            if (item == null)
            {
                continue;
            }
            toggle = child.GetComponent<UIToggle>();
            if (toggle)
            {
                // Giving every part slot the same non-zero NGUI toggle group makes them act as
                // radio buttons, so checking one unchecks the rest.
                toggle.group = 401;
            }
            // The slot ID is the part ID from the show list, not the index; the click handler
            // reads the index from the name and the part ID from SlotID.
            item.SlotID = FWeaponUtil.weaponWidgetIDShowList[i];
            UIEventListener.Get(child).onClick = OnWidgetSlotClicked;
            listWidgetSlots.Add(item);
        }

        if (effectUpWidget)
        {
            effectUpWidget.SetActive(false);
        }
        // Deactivating here hides the panel until ShowWeaponWidgetUp, and it also delays Unity's
        // Start, and so AttachEvent, until the panel is first shown.
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        DetachEvent();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.weaponPopWidgetUp = null;
        }
    }

    // Use this for initialization
	void Start () 
    {
        AttachEvent();
	}

	/// <summary>
	/// The caller must pass a non-null detail and a non-zero part ID. OnConsumeDataChanged has to
	/// run before the clamp below because it sets needItemsCount. For example, slotIndex 3 with two
	/// required materials falls back to 0.
	/// </summary>
	public void ShowWeaponWidgetUp(WeaponDetail_TssSdt detail, int widgetID,int slotIndex = 0)
    {
        if (detail == null || widgetID == 0)
        {
            return;
        }

        FDebug.Log("[UIPopWeaponWidgetUp]::ShowWeaponWidgetUp widgetID = " + widgetID);
        this.targetDetail = detail;
        this.TargetWidgetID = widgetID;
        // Refreshes the stat rows and material slots for the new target.
        OnConsumeDataChanged();
        SetWeaponWidgetsShow();

        this.gameObject.SetActive(true);

        //默认点击第一个
        if (slotIndex >= listConsumeSlots.Count || slotIndex >= needItemsCount)
        {
            slotIndex = 0;
        }
        if (listConsumeSlots.Count > 0)
        {
            FUIButton slot = null;
            for (int i = 0; i < listConsumeSlots.Count; i++)
            {
                slot = listConsumeSlots[i];
                if (slot != null)
                {
                    slot.SetToggleState(false);
                }
            }

            slot = listConsumeSlots[slotIndex];
            if (slot != null)
            {
                // Opens the material pop-up for the chosen slot's item resource ID, which
                // AddWeaponWidgetUpItem stored in slot.data.
                popDropItem.ShowUIPopMaterail(slot.data, OnDropItemPopStateChanged);
                slot.SetToggleState(true);
            }
        }
        materialSlotIndex = slotIndex;
    }

    /// <summary>
    /// Called from outside after another screen returns. It re-shows the panel only when the
    /// material pop-up asked for a full close, then refreshes counts and the pop-up.
    /// </summary>
    public void ReActivePopWidgetUp()
    {
        if (targetDetail == null || TargetWidgetID == 0)
        {
            return;
        }
        if (bAutoClose)
        {
            this.gameObject.SetActive(true);
        }

        OnConsumeDataChanged();
        if (popDropItem)
        {
            popDropItem.OnReActiveUIPopMaterail();
        }
    }

    /// <summary>
    /// Rebuilds all six part slots from the current detail: icon, property text, check state and a
    /// status marker chosen from the upgrade-check result.
    /// </summary>
    protected void SetWeaponWidgetsShow()
    {
        if (targetDetail == null)
        {
            return;
        }

        int showWidgetCount = listWidgetSlots.Count;
        FUIButton slot = null;
        UIToggle toggle = null;
        int slotID = 0;
        bool bIndicator = false;
        bool bIndictorEx = false;
        bool isCanBeNone = false;
        int weaponType = FWeaponUtil.Instance.GetWeaponType(targetDetail);
        for (int i = 0; i < showWidgetCount; i++)
        {
            slot = listWidgetSlots[i];
            if (slot == null)
            {
                continue;
            }

            slotID = FWeaponUtil.weaponWidgetIDShowList[i];
            slot.SlotID = slotID;

            toggle = slot.gameObject.GetComponent<UIToggle>();
            if (toggle)
            {
                // NGUI ignores setting a grouped toggle to false unless optionCanBeNone is on, so
                // it is enabled just for this assignment and then turned off again so the user
                // cannot uncheck every slot.
                toggle.optionCanBeNone = true;
                if (slot.SlotID == TargetWidgetID)
                {
                    toggle.value = true;
                }
                else
                {
                    toggle.value = false;
                }
                toggle.optionCanBeNone = false;
            }

            slot.UIIconPath = FWeaponUtil.Instance.GetWidgetIconPath(weaponType, slotID);
            slot.UITextFeildEx = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.weaponWidgetPropList[slotID - 1]);

            // Result 0 or 2 shows the status text and the spIndicator and spIndicatorExBk markers;
            // 1 shows only spIndicatorEx with no text; any other result shows the level, for
            // example "LV5" when Part[slotID - 1] is 5.
            int ret = FWeaponUtil.Instance.IsWeaponWigetCanUpgrade(targetDetail.iId, slotID, false);
            if (ret == 0 || ret == 2)
            {
                slot.UITextFeild = FTableMgr.Instance.GetPopMsgStr(615);
                bIndictorEx = false;
                isCanBeNone = true;
                bIndicator = true;
            }
            else if (ret == 1)
            {
                slot.UITextFeild = string.Empty;
                bIndicator = false;
                bIndictorEx = true;
                isCanBeNone = false;
            }
            else
            {
                slot.UITextFeild = "LV" + targetDetail.Part[slotID - 1].ToString();
                bIndictorEx = false;
                isCanBeNone = false;
                bIndicator = false;
            }

            if (slot.spIndicator)
            {
                slot.spIndicator.gameObject.SetActive(bIndicator);
            }
            if (slot.spIndicatorEx)
            {
                slot.spIndicatorEx.gameObject.SetActive(bIndictorEx);
            }
            if (slot.spIndicatorExBk)
            {
                slot.spIndicatorExBk.gameObject.SetActive(isCanBeNone);
            }
            slot.gameObject.SetActive(true);
        }

        if (gdWidget)
        {
            gdWidget.Reposition();
        }
    }

    /// <summary>
    /// Maps the upgrade-check result onto the max-level sprite and the level-up button. Results -1
    /// and 1 disable the button, 1 also shows the max sprite, and 0, 2 and 3 enable it. Any other
    /// value leaves the defaults of sprite hidden and button enabled.
    /// </summary>
    protected void OnWidgetMaxLevel()
    {
        if (targetDetail == null)
        {
            return;
        }
        int ret = FWeaponUtil.Instance.IsWeaponWigetCanUpgrade(targetDetail.iId, TargetWidgetID, false);
        bool bShowMax = false;
        bool bShowbtnUp = true;
        switch (ret)
        {
            case -1:
                bShowMax = false;
                bShowbtnUp = false;
                break;
            case 0:
                bShowMax = false;
                bShowbtnUp = true;
                break;
            case 1:
                bShowMax = true;
                bShowbtnUp = false;
                break;
            case 2:
            case 3:
                bShowMax = false;
                bShowbtnUp = true;
                break;
            default:
                break;
        }
        
        if (spUpMaxLevel)
        {
            spUpMaxLevel.gameObject.SetActive(bShowMax);
        }
        if (btnUpLevel)
        {
            btnUpLevel.isEnabled = bShowbtnUp;
        }
    }


    /// <summary>
    /// 由命令返回之后调用
    /// </summary>
    protected void OnConsumeDataChanged()
    {
        // Also returns early when TargetWidgetID is -1, which is its initial value.
        if (targetDetail == null || TargetWidgetID <= 0)
        {
            return;
        }
        int  weaponType = FWeaponUtil.Instance.GetWeaponType(targetDetail);

        FDebug.Log("[UIPopWeaponWidgetUp]::OnConsumeDataChanged");
        // Clears the effect text list; on an upgrade response, OnPlayEffect refills it after this
        // refresh.
        ResetTextShow();

        if (labelWidgetName)
        {
            labelWidgetName.text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.weaponWidgetNameList[TargetWidgetID - 1]);
        }
        if (spWidgetIcon)
        {
            spWidgetIcon.spriteName = FWeaponUtil.Instance.GetWidgetIconPath(weaponType, TargetWidgetID);
        }
        
        int lvl = FWeaponUtil.Instance.GetWeaponWidgetLvl(targetDetail,TargetWidgetID);
        // Result 0 is the only state in which the "after" columns below get a next-level value.
        int upgradeState = FWeaponUtil.Instance.IsWeaponWigetCanUpgrade(targetDetail.iId, TargetWidgetID, false);

        ///1、 显示等级数据
        if (renderLevel)
        {
            renderLevel.PropertyName = FTableMgr.Instance.GetPopMsgStr(153) + ":";
            renderLevel.PropertyValue = lvl.ToString();
            // The next level is shown only when an upgrade is possible right now (upgradeState 0).
            // Otherwise the "after" column stays empty.
            if (upgradeState == 0)
            {
                renderLevel.PropertyUpValue = (lvl + 1).ToString();
            }
            else
            {
                renderLevel.PropertyUpValue = string.Empty;
            }
        }

        ///2、 显示战斗力
        if (renderPower)
        {
            int powerUpValue = FWeaponUtil.Instance.GetWeaponBattlePower(targetDetail, 0, 0, TargetWidgetID);
            int powerCurValue = FWeaponUtil.Instance.GetWeaponBattlePower(targetDetail, true);
            renderPower.PropertyName = FTableMgr.Instance.GetPopMsgStr(130) + ":";
            renderPower.PropertyValue = powerCurValue.ToString();
            // The power "after" value is shown only when it is higher than the current power and
            // an upgrade is available now.
            if (powerUpValue > powerCurValue && upgradeState ==0)
            {
                renderPower.PropertyUpValue = powerUpValue.ToString();
            }
            else
            {
                renderPower.PropertyUpValue = string.Empty;
            }
        }
        ValueType valueType = ValueType.VALUE_TYPE_INT;
        float propValueCur = 0f;
        float propValueBefore = 0f;
        float propUpValue = 0f;
        string propUpText = string.Empty;
        float propValue = 0f;
        string propValueText = string.Empty;
        int attrID = 1;
        // levelUp stays equal to lvl unless an upgrade is available. For lvl 3 with state 0 the
        // property rows compare level 3 with 4; otherwise both columns show the level-3 value.
        int levelUp = lvl;
        if (upgradeState == 0)
        {
            levelUp++;
        }
        ///2、 显示增加部件所增加的属性
        {
            attrID = FWeaponUtil.Instance.GetWeaponWidgetEffectAttrID(targetWidgetID);
            // Multiplier applied to the part's returned value for renderProp2; the out values used
            // by renderProp1 are not scaled by it.
            float addtion = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(targetDetail, attrID);
            //升级前属性数值
            propValue = FWeaponUtil.Instance.GetWeaponWidgetUpValue(targetDetail, targetWidgetID, lvl, out valueType, out propValueBefore);
            propValue *= addtion;
            //升级后属性数值
            propUpValue = FWeaponUtil.Instance.GetWeaponWidgetUpValue(targetDetail, targetWidgetID, levelUp, out valueType, out propValueCur);
            propUpValue *= addtion;

            // renderProp1 uses the out values from the two lookups, always formatted as integers.
            propValueText = FWeaponUtil.Instance.GetFormatValueString(propValueBefore, ValueType.VALUE_TYPE_INT);
            propUpText = FWeaponUtil.Instance.GetFormatValueString(propValueCur, ValueType.VALUE_TYPE_INT);
        }

        //renderProp1 表示不改变属性
        if (renderProp1)
        {
            renderProp1.PropertyValue = propValueText;
            renderProp1.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[0]);
            renderProp1.PropertyUpValue = propUpText;
        }
        // renderProp2 uses the scaled return values and the property name at attrID - 1, so attrID
        // is treated as 1-based.
        propValueText = FWeaponUtil.Instance.GetFormatValueString(propValue, valueType);
        propUpText = FWeaponUtil.Instance.GetFormatValueString(propUpValue, valueType);
        //renderProp2 表示增加的属性
        if (renderProp2)
        {
            renderProp2.PropertyValue = propValueText;
            renderProp2.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[attrID - 1]);
            renderProp2.PropertyUpValue = propUpText;
        }

        ///3\ 显示材料的数目
        AddWeaponWidgetUpItem();
    }




    /// <summary>
    /// 增加升级材料栏
    /// </summary>
    protected void AddWeaponWidgetUpItem()
    {
        if (targetDetail == null || TargetWidgetID == 0)
        {
            return;
        }

        tdrStruct.ResWeaponType rwt = FTableMgr.Instance.weaponTypeTable.FindRecord(targetDetail.iResId);
        if (rwt == null)
        {
            return;
        }
        int lvl = FWeaponUtil.Instance.GetWeaponWidgetLvl(targetDetail, this.TargetWidgetID);
        int goldNeeded = 0;
        //需要材料的数量;
        needItemsCount = 0;
        // needItemsCount comes back through the out parameter and decides how many of the six
        // slots are shown; goldNeeded feeds the money label below.
        Item[] items = FWeaponUtil.Instance.GetWidgetUpgradeNeedItems(rwt.iWeaponType, this.TargetWidgetID, lvl, out goldNeeded, out needItemsCount);
        if (items == null)
        {
            return;
        }
        FUIButton slot = null;
        FMaterialProp objMaterial = null;
        ResItemInfo pItemInfo = null;
        // Slots at or past needItemsCount are hidden. Each visible slot shows "owned/needed" in
        // red when short and green otherwise; a missing material shows as red "0/needed".
        for (int i = 0; i < 6; i++)
        {
            slot = listConsumeSlots[i];
            if (slot == null)
            {
                continue;
            }
            if (i >= needItemsCount)
            {
                slot.SetVisible(false);
            }
            else
            {
                slot.SetVisible(true);
                pItemInfo = FTableMgr.Instance.itemDescTable.FindRecord(items[i].iItemResID);
                if (pItemInfo == null)
                {
                    // When the item record is missing, the slot stays visible but keeps its
                    // previous data and icon.
                    continue;
                }
                objMaterial = StorageModule.Instance.GetMaterialInfo(items[i].iItemResID);
                slot.data = items[i].iItemResID;
                if (objMaterial == null)
                {
                    slot.UITextFeildEx = "[ff0000]" + 0.ToString() + "/" + items[i].iItemCount.ToString() + "[-]";
                }
                else
                {
                    string str = string.Empty;
                    // The owned count is capped for display, so owning 1200 with 5 needed shows
                    // "999+/5" in green; the red/green choice still uses the real count.
                    if (objMaterial.count <= 999)
                    {
                        str = objMaterial.count.ToString();
                    }
                    else
                    {
                        str = "999+";
                    }
                    if (objMaterial.count < items[i].iItemCount)
                    {
                        slot.UITextFeildEx = "[ff0000]" + str + "/" + items[i].iItemCount.ToString() + "[-]";
                    }
                    else
                    {
                        slot.UITextFeildEx = "[00ff00]" + str + "/" + items[i].iItemCount.ToString() + "[-]";
                    }
                }
                if(pItemInfo != null)
                {
                    slot.UIIconPath = FTableMgr.BytesToString(ref pItemInfo.szSmallIconPath);
                }
                if (slot.spIndicatorExBk)
                {
                    slot.spIndicatorExBk.spriteName = StorageModule.Instance.GetQualityBgImg(pItemInfo.iColor);
                }
            }
        }

        if (gdConsume)
        {
            gdConsume.Reposition();
        }


        if (labelIconMoney)
        {
            labelIconMoney.TextShow = goldNeeded.ToString();
            // Zero or negative cost shows a plain "0"; a cost above the player's gold is red and
            // any other cost is white.
            if (goldNeeded <= 0)
            {
                labelIconMoney.TextShow = "0";
            }
            else if (goldNeeded > FGlobalPlayerData.Instance.Gold)
            {
                labelIconMoney.TextShow = "[ff0000]" + goldNeeded.ToString() + "[-]";
            }
            else
            {
                labelIconMoney.TextShow = "[ffffff]" + goldNeeded.ToString() + "[-]";
                
            }

        }

    }

    #region CLIENT AND SERVER EVENT
    /// <summary>
    /// Called from Start; the listener is removed in OnDestroy.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.COMMON_WIDGET_UP);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.COMMON_WIDGET_UP);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// COMMON_WIDGET_UP is the only key handled; the method returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        FDebug.Log("[UIPopWeaponWidgetUp]::OnFireEvent key = " + key);
        switch (key)
        {
            case FEventDefine.COMMON_WIDGET_UP:
                OnWeaponWidgetRspUpgrade();
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// The order matters here. Stats are refreshed first, then the upgrade panel is told, then the
    /// part slots are rebuilt so levels and markers match the new detail, then the material pop-up
    /// is refreshed, and only then is the effect built from the new detail.
    /// </summary>
    protected void OnWeaponWidgetRspUpgrade()
    {
        FDebug.Log("[UIPopWeaponWidgetUp]::OnWeaponWidgetRspUpgrade");
        OnConsumeDataChanged();

        if (mHud && mHud.weaponUIUpgradePre)
        {
            mHud.weaponUIUpgradePre.OnPopWidgetUpDataChanged();
        }

        ///升级后需要重新设置，记录最新的信息，如果不设置，升级部件会产生异常现象
        /// 例如：强化属性显示的等级值不正确，部件获取时不能按照获取属性规则添加属性
        SetWeaponWidgetsShow();

        //弹出框数据做相应的刷新
        if (popDropItem)
        {
            popDropItem.OnReActiveUIPopMaterail();
        }
        OnPlayEffect();
    }

    protected void OnPlayEffect()
    {
        // Stops when the part ID is larger than the number of part slots, so no effect is played
        // for IDs outside the list.
        if (TargetWidgetID > listWidgetSlots.Count)
        {
            return;
        }
        //播放特效
        playEffectWidgetID = TargetWidgetID;
        UpdateTextShow();
        FUIButton slot = null;
        for (int i = 0; i < 6; i++)
        {
            slot = listWidgetSlots[i];
            if (slot == null)
            {
                continue;
            }
            if (slot.SlotID == playEffectWidgetID)
            {
                slot.ActiveEffect(true, this.upListTextShow);
                // Schedules the matching hide by method name after 1.5 seconds; the string must
                // match OnHideUpWidgetEffect exactly, and both click and close handlers cancel it.
                Invoke("OnHideUpWidgetEffect", 1.5f);
                break;
            }
        }

        if (effectUpWidget)
        {
            // Deactivating and then reactivating restarts anything on the effect object that plays
            // on enable, even if it is still active from a previous upgrade.
            effectUpWidget.gameObject.SetActive(false);
            effectUpWidget.gameObject.SetActive(true);
        }

        if (soundPlayer)
        {
            soundPlayer.Play();
        }
    }
    #endregion

    /// <summary>
    /// Turns off the effect on all six part slots and the shared effect object, then clears the
    /// gain text so the next effect starts empty.
    /// </summary>
    protected void OnHideUpWidgetEffect()
    {
        FUIButton slot = null;
        for (int i = 0; i < 6; i++)
        {
            slot = listWidgetSlots[i];
            if (slot == null)
            {
                continue;
            }
            slot.ActiveEffect(false, null);
        }
        if (effectUpWidget)
        {
            effectUpWidget.gameObject.SetActive(false);
        }
        ResetTextShow();
    }
    #region GUI EVENT

    protected void OnConsumeSlotClicked(GameObject slot)
    {
        if (slot == null)
        {
            return;
        }

        if (popDropItem == null)
        {
            return;
        }

        // The GameObject name is the index assigned in Awake, so int.Parse turns it straight back
        // into a list index.
        int slotIndex = int.Parse(slot.name);
        FUIButton item = null;
        if (slotIndex >= listConsumeSlots.Count)
        {
            return;
        }
        item = listConsumeSlots[slotIndex];
        if (item == null)
        {
            return;
        }
        item.SetToggleState(true);
        materialSlotIndex = slotIndex;
        popDropItem.ShowUIPopMaterail(item.data, OnDropItemPopStateChanged);
    }

    protected void OnWidgetSlotClicked(GameObject slot)
    {
        if (slot == null)
        {
            return;
        }

        // Cancels a pending delayed hide from an earlier upgrade effect before switching to
        // another part.
        CancelInvoke("OnHideUpWidgetEffect");
        int slotIndex = int.Parse(slot.name);
        FUIButton item = null;
        if (slotIndex >= listWidgetSlots.Count)
        {
            return;
        }
        item = listWidgetSlots[slotIndex];
        if (item == null)
        {
            return;
        }

        int slotID = item.SlotID;
        // Switching parts reuses ShowWeaponWidgetUp with the default slot index 0, which reloads
        // the stats and material slots for the new part.
        ShowWeaponWidgetUp(targetDetail, slotID);

        item = listConsumeSlots[0];
        if (slot == null)
        {
            return;
        }

        // When the material pop-up is already open, it is pointed at the first material of the
        // newly chosen part.
        if (popDropItem.gameObject.activeSelf)
        {
            popDropItem.ShowUIPopMaterail(item.data, OnDropItemPopStateChanged);
        }
    }

    protected void OnBtnUpLevelClicked()
    {
        if (targetDetail == null)
        {
            return;
        }
        FDebug.Log("[UIPopWeaponWidgetUp]::OnBtnUpLevelClcked");
        string msg;
        // Passes true here, where the display refreshes pass false. Only result 0 sends a request;
        // 1, 3 and 4 show a tip, and 2 goes to the gold check.
        int ret = FWeaponUtil.Instance.IsWeaponWigetCanUpgrade(targetDetail.iId, TargetWidgetID, true);
        if (ret == 0)
        {
            UpgradeConsumeInfo consume = FWeaponUtil.Instance.GetConsumeListInfo();
            if (consume == null || targetDetail == null)
            {
                return;
            }
            // The target weapon ID is stored on the shared consume info before sending;
            // UpdateTextShow later reads the cached detail from the same object.
            consume.iTarget = targetDetail.iId;

            //发送命令 
            FWeaponUtil.Instance.HandleReqWeaponOp(protocol.MsgID.MSGID_WEAPON_PART_LEVELUP_REQ,
                                                   targetDetail.iId,
                                                   TargetWidgetID,
                                                   0);//命令类型为0表示升级部件
        }
        else if (ret == 1)
        {
            //部件等级已经最大，可以显示提示
            msg = FTableMgr.Instance.GetPopMsgStr(50040); 
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else if (ret == 2)
        {
            //升级金钱不够;检查金钱是否充足
            FGlobalPlayerData.Instance.CheckIsGoldEnough(FGlobalPlayerData.Instance.Gold + 10, true);
        }
        else if (ret == 3)
        {
            msg = FTableMgr.Instance.GetPopMsgStr(50004);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else if (ret == 4)
        {
            msg = FTableMgr.Instance.GetPopMsgStr(50005);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else
        {

        }
    }


    protected void OnFastUpBtnClicked()
    {
        if (targetDetail == null)
        {
            return;
        }
        string msg = string.Empty;
        // This check uses its own codes: 1 goes to the gold check, 2, 3 and 4 show tips, and any
        // other value, including 0 and negatives, sends the same level-up request.
        int ret = FWeaponUtil.Instance.OnFastAddWidgetUp(targetDetail, this.TargetWidgetID);
        if (ret == 1)
        {
            //升级金钱不够;弹出支付界面
            FGlobalPlayerData.Instance.CheckIsGoldEnough(FGlobalPlayerData.Instance.Gold + 10, true);
        }
        else if (ret == 2)
        {
            msg = FTableMgr.Instance.GetPopMsgStr(50005);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else if (ret == 3)
        {
            msg = FTableMgr.Instance.GetPopMsgStr(50004);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else if (ret == 4)
        {
            //部件等级已经最大，可以显示提示
            msg = FTableMgr.Instance.GetPopMsgStr(50040);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg);
        }
        else
        {
            UpgradeConsumeInfo consume = FWeaponUtil.Instance.GetConsumeListInfo();
            if (consume == null)
            {
                return;
            }
            consume.iTarget = targetDetail.iId;

            //发送命令 
            FWeaponUtil.Instance.HandleReqWeaponOp(protocol.MsgID.MSGID_WEAPON_PART_LEVELUP_REQ,
                                                   targetDetail.iId,
                                                   TargetWidgetID,
                                                   0);//命令类型为0表示升级部件
        }
    }



    public void OnBtnCloseClicked()
    {
        // A manual close clears the auto-reopen flag, so ReActivePopWidgetUp will not bring the
        // panel back.
        bAutoClose = false;
        this.OnHidePopWidgetUp();
        if (popDropItem)
        {
            popDropItem.HideUIPopMaterail();
        }
        OnHideUpWidgetEffect();
        // Cancelling after the direct hide stops a pending delayed call from firing on the closed
        // panel.
        CancelInvoke("OnHideUpWidgetEffect");
    }

    /// <summary>
    /// 隐藏强化界面
    /// </summary>
    public void OnHidePopWidgetUp()
    {
        // The upgrade panel is told about changes before this panel is deactivated.
        if (mHud && mHud.weaponUIUpgradePre)
        {
            mHud.weaponUIUpgradePre.OnPopWidgetUpDataChanged();
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Callback from the material pop-up; isOpen is not read. closeAll true marks the panel for
    /// reactivation, and any other call clears that mark.
    /// </summary>
    protected void OnDropItemPopStateChanged(bool isOpen, bool closeAll = false)
    {
        if (closeAll)
        {
            bAutoClose = true;
            return;
        }
        bAutoClose = false;
    }

    void OnClick()
    {
        // NGUI sends OnClick to the object under the pointer, so clicking this panel's own
        // collider closes it.
        if (UICamera.lastHit.collider)
        {
            OnBtnCloseClicked();
        }
    }

    #endregion


    protected void ResetTextShow()
    {
        if (upListTextShow == null)
        {
            return;
        }
        upListTextShow.Clear();
    }

    protected void AddTextShow(string text)
    {
        if (upListTextShow == null)
        {
            return;
        }
        upListTextShow.Add(text);
    }

    protected void UpdateTextShow()
    {
        // Needs a captured part ID; Part[playEffectWidgetID - 1] would go out of range for 0.
        if (targetDetail == null || playEffectWidgetID == 0)
        {
            return;
        }

        // The cached detail on the shared consume info is the "before" side of every comparison
        // here; without it no gain text is produced.
        UpgradeConsumeInfo consume = FWeaponUtil.Instance.GetConsumeListInfo();
        if (consume == null || consume.cacheWeaponDetail == null)
        {
            return;
        }

        string text = string.Empty;
        //检查部件等级是否增加
        int diff = targetDetail.Part[playEffectWidgetID - 1] - consume.cacheWeaponDetail.Part[playEffectWidgetID - 1];
        if (diff > 0)
        {
            //等级属性
            text = FTableMgr.Instance.GetPopMsgStr(153) + "+" + diff.ToString();
            AddTextShow(text);
        }

        //检查战斗力是否增加
        int powerBefore = FWeaponUtil.Instance.GetWeaponBattlePower(consume.cacheWeaponDetail, true);
        int powerAfter = FWeaponUtil.Instance.GetWeaponBattlePower(targetDetail, true);
        if (powerAfter - powerBefore > 0)
        {
            //战斗力属性
            text = FTableMgr.Instance.GetPopMsgStr(130) + "+" + (powerAfter - powerBefore).ToString();
            AddTextShow(text);
        }

        ValueType valueType = ValueType.VALUE_TYPE_INT;
        float attrValueBefore = 0f;
        float attrValueAfter = 0f;
        //检查攻击力是否增加
        attrValueBefore = FWeaponUtil.Instance.GetWeaponAttrValue(consume.cacheWeaponDetail, 1, out valueType,true);
        attrValueAfter = FWeaponUtil.Instance.GetWeaponAttrValue(targetDetail, 1, out valueType,true);
        // The attack gain uses the integer parts, so 10.9 to 11.2 counts as +1 and 10.2 to 10.8
        // counts as nothing.
        int diffAttrIntValue = Mathf.FloorToInt(attrValueAfter) - Mathf.FloorToInt(attrValueBefore);
        if (diffAttrIntValue > 0)
        {
            //攻击力属性
            text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[0]) + "+" + diffAttrIntValue.ToString();
            AddTextShow(text);
        }

        //检查部件提升的属性是否增加
        int attrID = FWeaponUtil.Instance.GetWeaponWidgetEffectAttrID(targetWidgetID);
        float addtion = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(consume.cacheWeaponDetail, attrID);
        attrValueBefore = FWeaponUtil.Instance.GetWeaponAttrValue(consume.cacheWeaponDetail, attrID, out valueType,false);
        attrValueBefore *= addtion;
        attrValueAfter = FWeaponUtil.Instance.GetWeaponAttrValue(targetDetail, attrID, out valueType,false);
        attrValueAfter *= addtion;
        // Scales by 10 to the power (valueType - 1), compares the floored magnitudes, and divides
        // back for display. If valueType's underlying value were 3, a change from 1.234 to 1.5
        // gives 150 - 123 = 27, shown as 0.27.
        float multiple = Mathf.Pow(10,(float)valueType - 1);
        int diffWidgetAttrIntValue = Mathf.FloorToInt( Mathf.Abs(attrValueAfter) * multiple) - Mathf.FloorToInt(Mathf.Abs(attrValueBefore) * multiple);
        if (diffWidgetAttrIntValue != 0)
        {
            // These two attributes are shown without the added "+" sign.
            if (attrID == (int)e_attr.SHARP_BACK || attrID == (int)e_attr.TOTEM_SURROUND)
            {
                 text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[attrID - 1]) + FWeaponUtil.Instance.GetFormatValueString(
                                       diffWidgetAttrIntValue / multiple,
                                       valueType);
            }
            else
            {
                text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[attrID - 1]) + "+" + FWeaponUtil.Instance.GetFormatValueString(
                                        diffWidgetAttrIntValue / multiple,
                                        valueType);
            }
            AddTextShow(text);
        }
    }

    #region 元宝不足的时候
    /// <summary>
    /// Opens the shop on its item-bag tab. When access to the shop system is disabled, it shows a
    /// tip and stays on this screen.
    /// </summary>
    public void onGoToStoreClick()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) ==
                FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024));
            return;
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropBag);
    }
    #endregion
}
