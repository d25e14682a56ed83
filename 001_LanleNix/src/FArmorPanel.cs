/*
 * Runs the armor screen. A slot choice (head or chest) and an attribute choice (attack or defense)
 * together pick which armor list is fetched, sorted and bound to one of two scroll views. Show
 * resets both choices, checks whether the armor tutorial should start, and binds the list. The tab
 * handlers change the choices through property setters, which rebind the list only when the value
 * actually changes. Dispatcher events refresh the list, the equip panel and the buy dialog, or
 * open the buy dialog and result tips. In tutorial mode, every data lookup goes to
 * TutorialArmorDataSource instead of ArmorDataSource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;

public class FArmorPanel : MonoBehaviour, IEventListener
{
    #region UI面板对应的组件
    public FEquipArmorPanel EquipArmorPanel;
    public FBuyArmorPanel BuyArmorPanel;
    public UIToggle AttackArmorToggle;      //点攻击Toggle
    public UIToggle TouKuiArmorToggle;       //点头盔Toggle
    public UIToggle DefenceToggle;          //点防御Toggle
    public GameObject AttackArmorTabBtnUp;
    public GameObject DefenceTabBtnUp;
    public GameObject ZhuangJiaClickGameObject;
    public GameObject ZhuangJiaNormalGameObject;
    public GameObject TouKuiClickGameObject;
    public GameObject TouKuiNormalGameObject;
    public FScrollView AttackArmorScrollView;
    public FScrollView DefenseArmorScrollView;
    public UILabel TitleLabel;
    public GameObject chestArmorObj;
    public GameObject denfenseTabObj;
    public GameObject rightBg;
    public GameObject leftBg;
    public GameObject helmetArea;
    public GameObject chestArea;

    private string _HeadArmorTitle;
    /// <summary>
    /// The title is loaded lazily from pop message 748 on first read and cached after that; an
    /// empty result is fetched again on the next read.
    /// </summary>
    private string HeadArmorTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_HeadArmorTitle))
            {
                _HeadArmorTitle = FTableMgr.Instance.GetPopMsgStr(748);
            }
            return _HeadArmorTitle;
        }
    }

    private string _ClothArmorTitle;
    /// <summary>
    /// The title is cached the same way as HeadArmorTitle, from pop message 749.
    /// </summary>
    private string ClothArmorTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_ClothArmorTitle))
            {
                _ClothArmorTitle = FTableMgr.Instance.GetPopMsgStr(749);
            }
            return _ClothArmorTitle;
        }
    }
    #endregion

    #region 当前界面数据

    private ARMOR_SYSTEM_TYPE _CurSelectType = ARMOR_SYSTEM_TYPE.ASTYPE_HEAD;
    /// <summary>
    /// The order in the setter matters. SelectDefaultType may overwrite _CurSelectAttrType
    /// directly, skipping the attribute setter, so that it matches the armor equipped in the new
    /// slot. InitData then binds the list for that final slot and attribute pair, and only then
    /// does the equip panel refresh.
    /// </summary>
    private ARMOR_SYSTEM_TYPE CurSelectType
    {
        get
        {
            return _CurSelectType;
        }
        set
        {
            if (value != _CurSelectType)
            {
                _CurSelectType = value;
                SelectDefaultType();

                InitData();
                EquipArmorPanel.RefreshCurSelectArmor(_CurSelectType);
            }
        }
    }

    private ARMOR_SYSTEM_ATTRTYPE _CurSelectAttrType = ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK;
    /// <summary>
    /// The setter only rebinds data. Scroll view and tab visibility are switched by the toggle
    /// handlers before they assign this property.
    /// </summary>
    private ARMOR_SYSTEM_ATTRTYPE CurSelectAttrType
    {
        get
        {
            return _CurSelectAttrType;
        }
        set
        {
            if (value != _CurSelectAttrType)
            {
                _CurSelectAttrType = value;

                InitData();
            }
        }
    }
    #endregion

    /// <summary>
    /// 当前是否显示，在数据接收等消息下，避免不必要的流程处理
    /// </summary>
    private bool _isShow;
    /// <summary>
    /// This is the sorted list that BindArmorDataByItem indexes into. The count passed to each
    /// scroll view bind or refresh comes from this list, so it is replaced immediately before each
    /// of those calls.
    /// </summary>
    private List<ArmorInfo> _curArmorInfoList;

    #region 引导相关
    /// <summary>
    /// This flag picks the data source in InitData, RefreshData and SelectDefaultType, and is
    /// passed down to the child panels and items.
    /// </summary>
    private bool _isTutorialMode;
    #endregion

    #region Monobehaviour接口

    /// <summary>
    /// Listeners are attached here, before the object is deactivated, so events still arrive while
    /// the panel is hidden; they are detached only in OnDestroy.
    /// </summary>
    private void Awake()
    {
        FFrontEndHUD.Instance.ArmorPanel = this;
        AttachEvent();
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        DetachEvent();
        // The HUD singleton is checked for null because it may already be destroyed when this
        // panel is torn down.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ArmorPanel = null;
        }
    }

    private void OnEnable()
    {
        // Each activation re-points the shared top-left bar's back button at ReturnBtnClick, with
        // title message 747.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(ReturnBtnClick, FTableMgr.Instance.GetPopMsgStr(747), null);
        }
    }
    #endregion

    #region 事件处理

    /// <summary>
    /// AttachEvent and DetachEvent both loop over this one array, so every key attached is also
    /// detached.
    /// </summary>
    private uint[] eventKeyArray = new uint[]
    {
        FEventDefine.GVIE_ARMOR_DATA_RECV, 
        FEventDefine.GVIE_ARMOR_INFO_REFRESH,
        FEventDefine.GVIE_ARMOR_TIP_ONCLICK,
        FEventDefine.GVIE_UPDATE_DEFAULT_ARMOR,
        FEventDefine.GVIE_ARMOR_CHANGE_RESULT
    };

    //--------------------------------------------------------------------
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Every case returns false.
        switch (key)
        {
            // Both views are refreshed to zero items before the list is dropped, so neither view
            // asks BindArmorDataByItem for an index into the cleared list.
            case FEventDefine.GVIE_ARMOR_DATA_RECV:
                AttackArmorScrollView.RefreshCurrent(0);
                DefenseArmorScrollView.RefreshCurrent(0);
                _curArmorInfoList = null;
                break;
            // RefreshData does nothing while the panel is hidden. If the buy panel reports it
            // should close, it is hidden and then still has RefreshData called on it.
            case FEventDefine.GVIE_ARMOR_INFO_REFRESH:
                RefreshData();
                if (_isShow)
                {
                    EquipArmorPanel.RefreshCurEquipScheme(_CurSelectType);
                }              
                if (BuyArmorPanel.IsShow)
                {
                    if (BuyArmorPanel.IsNeedClose())
                    {
                        BuyArmorPanel.Hide();
                    }
                    BuyArmorPanel.RefreshData();
                }
                break;
            case FEventDefine.GVIE_ARMOR_TIP_ONCLICK:
                // The event payload is cast directly, so param1 must be an ArmorInfo.
                ShowBuyArmorDialog((ArmorInfo)param1);
                break;
            case FEventDefine.GVIE_UPDATE_DEFAULT_ARMOR:
                // SelectDefaultType runs first so that the refreshed list uses the attribute of
                // the newly equipped armor.
                SelectDefaultType();
                RefreshData();
                if (_isShow)
                {
                    EquipArmorPanel.RefreshCurEquipScheme(_CurSelectType);
                }
                break;
            case FEventDefine.GVIE_ARMOR_CHANGE_RESULT:
                if (_isShow && param1 is ArmorInfo)
                {
                    ArmorInfo armorInfo = (ArmorInfo)param1;

                    string amorMsg;
                    // Unlimited-time armor always gets message 902, and param2 is not read in that
                    // case. Otherwise param2 must be a bool: true selects 899 and false selects
                    // 900. The tip is shown for 2 seconds as message, bracketed armor name, then
                    // message 103.
                    if (armorInfo.IsUnlimitedTime)        //永驻装备
                    {
                        amorMsg = FTableMgr.Instance.GetPopMsgStr(902);
                    }
                    else if ((bool)param2)    //Buy
                    {
                        amorMsg = FTableMgr.Instance.GetPopMsgStr(899);
                    }
                    else //Upgrade
                    {
                        amorMsg = FTableMgr.Instance.GetPopMsgStr(900);
                    }


                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format("{0}【{1}】{2}", amorMsg, armorInfo.ExInfo.Name, FTableMgr.Instance.GetPopMsgStr(103)), 2.0f);
                }
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Every key gets the same priority, 0.
        return 0;
    }

    //---------------------------------------------------------------------
    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    #endregion

    public void ReturnBtnClick()
    {
        // The tutorial is notified before the state exits, while the panel is still active.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GVIE_TUTORIAL_SYNCHOR, TutorialClick.BUTTON_AROMR_RETURN);
        FFEStateManager.Instance.ExitState(null, null);
    }

    public void SetTutorialMode(bool isTutorialMode)
    {
        _isTutorialMode = isTutorialMode;
        EquipArmorPanel.SetTutorialMode(isTutorialMode);
        BuyArmorPanel.SetTutorialMode(isTutorialMode);

        // Leaving tutorial mode also tears down the tutorial data source. Hide calls this with
        // false on every close.
        if (!_isTutorialMode)
        {
            TutorialArmorDataSource.UnInit();
        }
    }

    public void Show()
    {
        // CheckTutorial must run before InitData so that _isTutorialMode already selects the right
        // data source.
        CheckTutorial();
        _isShow = true;
        gameObject.SetActive(true);
        // Backing fields are written directly so the setters' SelectDefaultType and InitData side
        // effects do not run here. The attribute therefore starts at attack even if the equipped
        // head armor is defense.
        _CurSelectAttrType = ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK;
        _CurSelectType = ARMOR_SYSTEM_TYPE.ASTYPE_HEAD;
        AttackArmorToggle.value = true;
        TouKuiArmorToggle.value = true;
        TitleLabel.text = HeadArmorTitle;
        EquipArmorPanel.RefreshCurEquipScheme(_CurSelectType);
        InitData();
    }

    private void CheckTutorial()
    {
        // The conditions short-circuit, so CreateTutorial is only called when the tutorial is not
        // yet unlocked and the server allows armor. Setting the unlock flag afterwards makes later
        // Show calls skip this block while the flag stays true.
        if (!FGlobalMiscData.Instance.IsTutorialArmorEquipUnlock &&
            FGlobalMiscData.Instance.IsServerAllowArmor() &&
            FTutorialManager.Instance && FTutorialManager.Instance.CreateTutorial(FTutorialType.ArmorEquip))
        {
            SetTutorialMode(true);
            FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)tdrStruct.SWITCHTYPE.SWT_NEW_ARMOR, true);
            FGlobalMiscData.Instance.IsTutorialArmorEquipUnlock = true;
        }
    }

    public void Hide()
    {
        _isShow = false;
        gameObject.SetActive(false);
        // Hiding the panel also closes the buy dialog and exits tutorial mode.
        BuyArmorPanel.Hide();
        SetTutorialMode(false);
    }

    /// <summary>
    /// 点击攻击TabBtn
    /// </summary>
    public void OnToggleAttackArmorTabBtn()
    {
        // The tutorial event fires before the guard, so it is sent even for the callback of a
        // toggle that is being switched off.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_Choose_ArmorAttack, null, null);

        // A non-null current toggle with a false value is the one being turned off. Returning here
        // lets only the toggle being turned on apply its state. With no current toggle, for
        // example on a direct call, the body always runs.
        if (UIToggle.current != null && !UIToggle.current.value)
        {
            return;
        }

        DefenseArmorScrollView.gameObject.SetActive(false);
        AttackArmorScrollView.gameObject.SetActive(true);
        AttackArmorTabBtnUp.gameObject.SetActive(true);
        DefenceTabBtnUp.gameObject.SetActive(false);
        // This assignment rebinds the list only when the attribute differs from the current one.
        CurSelectAttrType = ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK;
    }

    /// <summary>
    /// 点击防御TabBtn
    /// </summary>
    public void OnToggleDefenseArmorTabBtn()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_Choose_ArmorDenfense, null, null);

        if (UIToggle.current != null && !UIToggle.current.value)
        {
            return;
        }

        AttackArmorScrollView.gameObject.SetActive(false);
        DefenseArmorScrollView.gameObject.SetActive(true);
        AttackArmorTabBtnUp.gameObject.SetActive(false);
        DefenceTabBtnUp.gameObject.SetActive(true);
        CurSelectAttrType = ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF;
    }

    public void OnToggleTouKuiTabBtn()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_Choose_HeadArmor, null, null);

        if (UIToggle.current != null && !UIToggle.current.value)
        {
            return;
        }

        ZhuangJiaClickGameObject.gameObject.SetActive(false);
        ZhuangJiaNormalGameObject.gameObject.SetActive(true);
        TouKuiClickGameObject.gameObject.SetActive(true);
        TouKuiNormalGameObject.gameObject.SetActive(false);
        // The slot setter may also switch the attribute toggles and scroll views to match the
        // equipped armor before rebinding.
        CurSelectType = ARMOR_SYSTEM_TYPE.ASTYPE_HEAD;
        TitleLabel.text = HeadArmorTitle;
    }
    
    /// <summary>
    /// 点击装甲TabBtn
    /// </summary>
    public void OnToggleZhuangJiaTabBtn()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_Choose_ChestArmor, null, null);

        if (UIToggle.current != null && !UIToggle.current.value)
        {
            return;
        }

        ZhuangJiaClickGameObject.gameObject.SetActive(true);
        ZhuangJiaNormalGameObject.gameObject.SetActive(false);
        TouKuiClickGameObject.gameObject.SetActive(false);
        TouKuiNormalGameObject.gameObject.SetActive(true);
        CurSelectType = ARMOR_SYSTEM_TYPE.ASTYPE_CLOTH;
        TitleLabel.text = ClothArmorTitle;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // While hidden, nothing is fetched; Show binds fresh data on open.
        if (!_isShow)
        {
            return;
        }

        _curArmorInfoList = _isTutorialMode ?
       TutorialArmorDataSource.Instance.GetArmorData(CurSelectType, CurSelectAttrType) : ArmorDataSource.Instance.GetArmorData(CurSelectType, CurSelectAttrType);
        // A null or empty list still binds the view with a count of 0, which clears any previous
        // items.
        if (_curArmorInfoList == null || _curArmorInfoList.Count == 0)
        {
            switch (CurSelectAttrType)
            {
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK:
                    AttackArmorScrollView.BindDataSource(0, BindArmorDataByItem);
                    break;
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF:
                    DefenseArmorScrollView.BindDataSource(0, BindArmorDataByItem);
                    break;
            }
        }
        else
        {
            // The list is sorted in place before binding so that item indices follow the display
            // order. Only the scroll view for the current attribute is rebound.
            _curArmorInfoList.Sort(ComparisonArmorInfo);
            switch (CurSelectAttrType)
            {
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK:
                    AttackArmorScrollView.BindDataSource(_curArmorInfoList.Count, BindArmorDataByItem);
                    break;
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF:
                    DefenseArmorScrollView.BindDataSource(_curArmorInfoList.Count, BindArmorDataByItem);
                    break;
            }
        }

    }

    /// <summary>
    /// The ordering is: unlimited-time armor first, then owned before not owned, then higher ResId
    /// first. For example, two owned unlimited pieces with ResId 5 and 9 give 5 &gt; 9 as false, so
    /// the result is 1 and 9 comes first. An unlimited piece always precedes a timed one, whatever
    /// the ownership.
    /// </summary>
    private int ComparisonArmorInfo(ArmorInfo x, ArmorInfo y)
    {
        //x永驻 y永驻
        if (x.IsUnlimitedTime && y.IsUnlimitedTime)
        {
            if ((x.UserHave && y.UserHave) || (!x.UserHave && !y.UserHave))
            {
                return x.ResId > y.ResId ? -1 : 1;
            }
            if (x.UserHave && !y.UserHave)
            {
                return -1;
            }
            if (!x.UserHave && y.UserHave)
            {
                return 1;
            }
        }
        else if (x.IsUnlimitedTime && !y.IsUnlimitedTime)//x永驻
        {
            return -1;
        }
        else if (!x.IsUnlimitedTime && y.IsUnlimitedTime)
        {
            return 1;
        }
        else
        {
            if ((x.UserHave && y.UserHave) || (!x.UserHave && !y.UserHave))
            {
                return x.ResId > y.ResId ? -1 : 1;
            }
            if (x.UserHave && !y.UserHave)
            {
                return -1;
            }
            if (!x.UserHave && y.UserHave)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// This mirrors InitData but calls RefreshCurrent, which only updates the count. It keeps the
    /// BindArmorDataByItem callback from the last bind instead of binding a new one.
    /// </summary>
    private void RefreshData()
    {
        if (!_isShow)
        {
            return;
        }

        _curArmorInfoList = _isTutorialMode ?
       TutorialArmorDataSource.Instance.GetArmorData(CurSelectType, CurSelectAttrType) : ArmorDataSource.Instance.GetArmorData(CurSelectType, CurSelectAttrType);

        if (_curArmorInfoList == null || _curArmorInfoList.Count == 0)
        {
            switch (CurSelectAttrType)
            {
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK:
                    AttackArmorScrollView.RefreshCurrent(0);
                    break;
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF:
                    DefenseArmorScrollView.RefreshCurrent(0);
                    break;
            }
        }
        else
        {
            _curArmorInfoList.Sort(ComparisonArmorInfo);
            switch (CurSelectAttrType)
            {
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK:
                    AttackArmorScrollView.RefreshCurrent(_curArmorInfoList.Count);
                    break;
                case ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF:
                    DefenseArmorScrollView.RefreshCurrent(_curArmorInfoList.Count);
                    break;
            }
        }
    }

    /// <summary>
    /// 更新装备数据
    /// </summary>
    /// <param name="item"></param>
    /// <param name="dataIndex"></param>
    private void BindArmorDataByItem(Transform item, int dataIndex)
    {
        // dataIndex indexes _curArmorInfoList, so the count given to the scroll view must match
        // that list. Tutorial mode is set before SetData.
        FArmorItem armorItem = item.GetComponent<FArmorItem>();
        armorItem.SetTutorialMode(_isTutorialMode);
        armorItem.SetData(_curArmorInfoList[dataIndex]);
    }

    private void ShowBuyArmorDialog(ArmorInfo armorInfo)
    {
        // Tip clicks received while the panel is hidden are ignored.
        if (!_isShow)
        {
            return;
        }

        BuyArmorPanel.Show(armorInfo);
    }

    /// <summary>
    /// 选择初始的部位
    /// </summary>
    private void SelectDefaultType()
    {
        // The attribute is taken from the armor currently equipped in the selected slot; with
        // nothing equipped, the attribute, views and toggles stay as they are. The backing field
        // is written directly, so no rebind happens here and callers follow with InitData or
        // RefreshData. The tab highlight objects are not changed by this method.
        ArmorInfo curEquipArmorInfo = _isTutorialMode ?
            TutorialArmorDataSource.Instance.GetCurEquipArmor(CurSelectType) : ArmorDataSource.Instance.GetCurEquipArmor(CurSelectType);
        if (curEquipArmorInfo != null)
        {
            _CurSelectAttrType = curEquipArmorInfo.ArmorAttr;
            DefenseArmorScrollView.gameObject.SetActive(_CurSelectAttrType == ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF);
            AttackArmorScrollView.gameObject.SetActive(_CurSelectAttrType == ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK);
            AttackArmorToggle.value = _CurSelectAttrType == ARMOR_SYSTEM_ATTRTYPE.ASAT_ATK;
            DefenceToggle.value = _CurSelectAttrType == ARMOR_SYSTEM_ATTRTYPE.ASAT_DEF;
        }
    }
}
