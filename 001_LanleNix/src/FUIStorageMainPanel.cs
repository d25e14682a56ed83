/*
 * Drives a storage screen that shows one of six item categories in a single shared FScrollView,
 * changing its cell size, grid shape and item prefab whenever the top tab changes. A tab callback
 * stores the chosen index, a Refresh…Data method rebuilds the id lists for that category from
 * StorageModule, and a Refresh…Panel method binds the count of the selected list to the scroll
 * view. The scroll view then calls back for each shown cell, and OnCallbackUpdateItemByIndex
 * routes by the current tab to an Update…Slot method that reads the same list by index. The lists
 * and the tab index fields therefore have to match the count last bound. Entering and leaving the
 * screen slide the tab bars and the container with position tweens in a coroutine, and leaving
 * exits the front-end state only once the tween time has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using protocol;

/// <summary>
/// Registers itself on FFrontEndHUD in Awake and clears that reference in OnDestroy, so other code
/// reaches the panel through the HUD while it exists.
/// </summary>
public class FUIStorageMainPanel : MonoBehaviour
{
    /// <summary>
    /// OnStorageToggleChange casts the toggle's int to this enum and uses the same int to index
    /// StorageTab.ToggleTabs, so the enum order must match the toggle order; for example index 2
    /// selects Storage_Parts.
    /// </summary>
    public enum StorageTabType
    {
        Storage_Weapon,
        Storage_Lansquenet,
        Storage_Parts,
        Storage_Consume,
        Storage_Material,
        Storage_MainPlayer,
    }

    /// <summary>
    /// Used for both the weapon and the lansquenet sub-tabs. The typed values cast to 1 through 4,
    /// the same codes that RefreshWeaponData and RefreshLansquenetData switch on, so
    /// Weapon_ChongFeng (1) selects the lists filled by case 1.
    /// </summary>
    public enum WeaponTabType
    {
        Weapon_All,
        Weapon_ChongFeng,
        Weapon_JuJi,
        Weapon_SanDan,
        Weapon_JiGuan,
    }

    /// <summary>
    /// Each tab assigns one of these prefabs to ListScrollView.itemPrefab before calling ReInit, so
    /// the grid builds cells of the matching slot type.
    /// </summary>
    public Transform WeaponSlotPrefab;
    public Transform PlayerSlotPrefab;
    public Transform PartsSlotPrefab;
    public Transform PropSlotPrefab;
    public Transform MainRolePrefab;
    public Transform AvatarPrefab;
    public Transform WeaponSkinSlotPrefab;

    /// <summary>
    /// Slides horizontally on enter and exit: it starts or ends 1200 units to the right of its
    /// saved home position.
    /// </summary>
    public UIWidget StorageContainer;
    /// <summary>
    /// Shared by every tab; RefreshStoragePanel and OnSkinToggleChange rewrite its cell size,
    /// visible rows and columns, prefab and position on each switch.
    /// </summary>
    public FScrollView ListScrollView;

    /// <summary>
    /// Awake gives each tab bar its own toggle group, 2 for this bar and 1, 3, 4 and 5 for the
    /// others, and points its onTabChange at the matching handler.
    /// </summary>
    public FUIStorageTabBar StorageTab;
    public FUIStorageTabBar WeaponTab;
    public FUIStorageTabBar LansquenetTab;
    public FUIStorageTabBar fragileTab;
    public FUIStorageTabBar skinTab;
    /// <summary>
    /// Holds the count of composable fragments from RefreshPartsData; it is shown only while
    /// fragileTabType is not 0.
    /// </summary>
    public UILabel ComposeNumLabel;

    /// <summary>
    /// Both count labels read "(count/limit)" with fixed limits of 300 for weapons and 50 for
    /// lansquenets.
    /// </summary>
    public UILabel WeaponNumLabel;
    public UILabel LansquenetNumLabel;
    [Tooltip("武器的新提示")]
    public GameObject weaponNewerTips;
    [Tooltip("武器的推荐提示")]
    public GameObject weaponRecommTips;
    [Tooltip("武器类型页签的新提示")]
    public GameObject[] weaponSubTypeNewerTips;
    [Tooltip("武器类型页签的推荐提示")]
    public GameObject[] weaponSubTypeRecommTips;
    [Tooltip("其它兑换页签的推荐提示")]
    public GameObject otherExchangeTips;
    [Tooltip("佣兵的新提示")]
    public GameObject lansqNewerTips;
    [Tooltip("佣兵的推荐提示")]
    public GameObject lansqRecommTips;
    /// <summary>
    /// Walked in step with lansqSubTypeRecommTips in the same way as the weapon arrays; element i
    /// stands for lansquenet sub-type i + 1.
    /// </summary>
    [Tooltip("佣兵类型页签的新提示")]
    public GameObject[] lansqSubTypeNerweTips;
    [Tooltip("佣兵类型页签的推荐提示")]
    public GameObject[] lansqSubTypeRecommTips;
    /// <summary>
    /// SetPartsPointTips turns this dot on when either fragile dot below is due, and the two dots
    /// separately when their tab has not been clicked.
    /// </summary>
    [Tooltip("碎片可合成小红点提示")]
    public GameObject storagePointDot;
    [Tooltip("普通碎片可合成小红点提示")]
    public GameObject normalFragPointDot;
    [Tooltip("组件可合成小红点提示")]
    public GameObject advanceFragPointDot;
    [Tooltip("皮肤提示")]
    public UILabel skinTips;
    /// <summary>
    /// RefreshWeaponBatchBtnShow hides this button when function 23 is locked or forbidden, and
    /// shows it otherwise.
    /// </summary>
    public GameObject weaponBatchBtn;

    /// <summary>
    /// Opened by OnExpandTypeBtnClick only when the decompose system is not disabled; ShowPanel and
    /// OnShrinkTypeBtnClick close it.
    /// </summary>
    public GameObject ObjectExpandPanel;
    //碎片Tab
    public GameObject AdvanceFragTab;
    public GameObject fragTab;

    /// <summary>
    /// mAllGunWeaponList holds every owned weapon GID that has resource info, in the sorted order;
    /// the next four lists are subsets of it by weapon type 1 to 4 in the same order.
    /// </summary>
    private List<int> mAllGunWeaponList = new List<int>();
    private List<int> mChongFengList = new List<int>();
    private List<int> mJuJiList = new List<int>();
    private List<int> mSanDanList = new List<int>();
    private List<int> mJiGuanList = new List<int>();

    /// <summary>
    /// Lansquenet GIDs split the same way, by the iSubType of each lansquenet's item description.
    /// </summary>
    private List<int> mAllLansquenetList = new List<int>();
    private List<int> mLansquenetChFList = new List<int>();
    private List<int> mLansquenetJuJiList = new List<int>();
    private List<int> mLansquenetSanDanList = new List<int>();
    private List<int> mLansquenetJiGuanList = new List<int>();

    /// <summary>
    /// mAllPartsList holds owned fragile resource ids and is shown when fragileTabType is not 0;
    /// mAllPartsExList holds the fixed purple and blue resource ids and is shown when it is 0.
    /// </summary>
    private List<int> mAllPartsList = new List<int>();
    private List<int> mAllPartsExList = new List<int>();

    private List<int> mAllConsumerList = new List<int>();
    private List<int> mAllMaterialList = new List<int>();

    /// <summary>
    /// Avatar ids for skin tab 0 and weapon skin ids for the other skin tab; both are rebuilt
    /// together by RefreshMainPlayerAvatarData.
    /// </summary>
    private List<int> mAllMainPlayerList = new List<int>();
    private List<int> mAllWeaponSkinList = new List<int>();

    /// <summary>
    /// Current top tab and sub-tab selections; ShowPanel without history resets all three to these
    /// starting values.
    /// </summary>
    private StorageTabType mStorageTabIndex = StorageTabType.Storage_Weapon;
    private WeaponTabType mWeaponTabIndex = WeaponTabType.Weapon_All;
    private WeaponTabType mLansquenetTabIndex = WeaponTabType.Weapon_All;
    /// <summary>
    /// 0 selects the list of fixed resource ids and the compose dialog on click; any other value
    /// selects owned fragments and the detail dialog. It starts at 1.
    /// </summary>
    protected int fragileTabType = 1;
    [Tooltip("是否记录scrollview位置")]
    public bool isSaveScrollPosi = true;
    /// <summary>
    /// 0 shows avatars with the 250 by 410 grid; any other value shows weapon skins with the 385 by
    /// 205 grid.
    /// </summary>
    protected int skinTabType = 0;

    /// <summary>
    /// Length of each slide tween in seconds; leaving waits this long plus 0.01 seconds before
    /// exiting the state.
    /// </summary>
    float cutSceneDuration = 0.4f;
    /// <summary>
    /// Home positions recorded the first time each object tweens in; Vector3.zero means none has
    /// been recorded yet, which StartTweenPos tests for.
    /// </summary>
    private Vector3 WeaponTabPos = Vector3.zero;
    private Vector3 SContainerPos = Vector3.zero;
    private Vector3 StorageTabPos = Vector3.zero;

    /// <summary>
    /// True while PlayCutSceneAnimation runs, so OnReturn ignores the button during a slide.
    /// </summary>
    private bool isPlayAnimation = false;
    public StorageTabType StorageTabIndex
    {
        get { return mStorageTabIndex; }
        set { mStorageTabIndex = value; }
    }
    public WeaponTabType WeaponTabIndex
    {
        get { return mWeaponTabIndex; }
        set { mWeaponTabIndex = value; }
    }
    public WeaponTabType LansquenetTabIndex
    {
        get { return mLansquenetTabIndex; }
        set { mLansquenetTabIndex = value; }
    }

    /// <summary>
    /// Passed as the start index when binding weapon and lansquenet lists; ShowPanel resets it to 0
    /// after its first refresh.
    /// </summary>
    [HideInInspector]
    public int listMoveIndex = 0;

    /// <summary>
    /// Function 23 gates the batch button. When it is locked or forbidden the button hides and
    /// WeaponTab moves to x = 100, keeping its y and z, to fill the gap; the else branch only shows
    /// the button again and leaves the tab's x as it is.
    /// </summary>
    public void RefreshWeaponBatchBtnShow()
    {
        if (weaponBatchBtn)
        {
            if (FGlobalMiscData.Instance.CheckFuncLock(23) ||
                FGlobalMiscData.Instance.CheckFuncForbid(23))
            {
                weaponBatchBtn.SetActive(false);

                //武器tab的位置
                Vector3 posi = WeaponTab.gameObject.transform.localPosition;
                WeaponTab.gameObject.transform.localPosition = new Vector3(100, posi.y, posi.z);
            }
            else
            {
                weaponBatchBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// With isHistory true the stored tab indexes are kept and the panel is rebuilt on them;
    /// otherwise the indexes return to the weapon tab with all sub-types before the rebuild, and
    /// the tab bars are reset to match.
    /// </summary>
    public void ShowPanel(bool isHistory = false)
    {
        isSaveScrollPosi = true;
        gameObject.SetActive(true);
        RefreshWeaponBatchBtnShow();
        if (ObjectExpandPanel)
        {
            ObjectExpandPanel.SetActive(false);
        }

        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(500));
        }

        if (isHistory)
        {
            RefreshStoragePanel();
        }
        else
        {
            mStorageTabIndex = StorageTabType.Storage_Weapon;
            mWeaponTabIndex = WeaponTabType.Weapon_All;
            mLansquenetTabIndex = WeaponTabType.Weapon_All;

            RefreshStoragePanel();

            if (null != StorageTab)
            {
                StorageTab.Reset();
            }

            if (null != WeaponTab)
            {
                WeaponTab.Reset();
            }

            if (null != LansquenetTab)
            {
                // The bar is activated only for the Reset call and hidden again, since the weapon
                // tab just selected does not show the lansquenet bar.
                LansquenetTab.gameObject.SetActive(true);
                LansquenetTab.Reset();
                LansquenetTab.gameObject.SetActive(false);
            }
        }

        // The bind inside RefreshStoragePanel above has already used the previous value; this
        // reset affects later weapon and lansquenet binds.
        listMoveIndex = 0;
        // Slides the tab bars and container in from their offsets; isPlayAnimation stays true
        // until the coroutine has started the tweens.
        StartCoroutine(PlayCutSceneAnimation(true));
    }

    /// <summary>
    /// On low-memory devices the whole UI object is handed to the loader to unload; otherwise it is
    /// only deactivated and unused assets are released.
    /// </summary>
    public void HidePanel()
    {
        if (FSystemSetting.IsLowMemory())
        {
            FFrontEndUILoader.Instance.OnUnloadUI(this.gameObject, false);
        }
        else
        {
            gameObject.SetActive(false);
            FGameRoot.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// The string overload of StartCoroutine passes sub boxed as object, and ChangeStorageToggle
    /// unboxes it with an int cast.
    /// </summary>
    public void OnStorageToggleChangeDelay(int sub)
    {
        StartCoroutine("ChangeStorageToggle", sub);
    }

    /// <summary>
    /// Waits one frame and then two end-of-frame points before switching tabs, so the switch
    /// happens after the current frame's UI work.
    /// </summary>
    public IEnumerator ChangeStorageToggle(object value)
    {
        yield return 0;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        OnStorageToggleChange((int)value);
    }

    /// <summary>
    /// Choosing the tab that is already current returns at once, so nothing is rebuilt. The
    /// matching toggle is set on when the index is in range, so a call from code also shows the tab
    /// as selected; a missing toggle or an index out of range skips only that step.
    /// </summary>
    public void OnStorageToggleChange(int index)
    {
        if ((int)mStorageTabIndex == index)
        {
            return;
        }
        mStorageTabIndex = (StorageTabType)index;
        if (StorageTab.ToggleTabs.Length > index && null != StorageTab.ToggleTabs[index])
        {
            UIToggle toggle = StorageTab.ToggleTabs[index].GetComponent<UIToggle>();
            if (toggle)
            {
                toggle.value = true;
            }
        }
        RefreshStoragePanel();
    }

    /// <summary>
    /// Only rebinds: RefreshWeaponData already split every weapon type into its list, so switching
    /// the sub-tab only changes which count is bound.
    /// </summary>
    public void OnWeaponToggleChange(int index)
    {
        if ((int)mWeaponTabIndex == index)
        {
            return;
        }
        mWeaponTabIndex = (WeaponTabType)index;
        RefreshWeaponPanel();
    }

    /// <summary>
    /// Like OnWeaponToggleChange, this only rebinds from the lansquenet lists already built.
    /// </summary>
    public void OnLansquenetToggleChange(int index)
    {
        if ((int)mLansquenetTabIndex == index)
        {
            return;
        }
        mLansquenetTabIndex = (WeaponTabType)index;
        RefreshLansquenetPanel();
    }

    /// <summary>
    /// The parts data holds both lists, so switching only rebinds and toggles the compose count
    /// label.
    /// </summary>
    public void OnFragileToggleChange(int index)
    {
        if (fragileTabType == index)
        {
            return;
        }
        fragileTabType = index;
        RefreshPartsPanel();
    }

    /// <summary>
    /// Acts only while the advanced dot is showing: it records the click in StorageModule and
    /// recomputes all three dots, so the top storage dot can go off as well.
    /// </summary>
    private void OnClickAdvanceFragTab(GameObject btn)
    {
        if (null != advanceFragPointDot && advanceFragPointDot.gameObject.activeSelf)
        {
            StorageModule.Instance.SetLocalLocalAdFragClick();
            SetPartsPointTips();
        }
    }

    /// <summary>
    /// Same as OnClickAdvanceFragTab for the normal fragment dot and its stored click flag.
    /// </summary>
    private void OnClickFragTab(GameObject btn)
    {
        if (null != normalFragPointDot && normalFragPointDot.gameObject.activeSelf)
        {
            StorageModule.Instance.SetLocalLocalFragClick();
            SetPartsPointTips();
        }
    }

    /// <summary>
    /// Sets the grid to the same layout RefreshStoragePanel uses for that skin tab. ReInit runs
    /// after the prefab and sizes are set and before binding, so the cells are built from the new
    /// prefab.
    /// </summary>
    public void OnSkinToggleChange(int index)
    {
        if (skinTabType == index)
        {
            return;
        }
        skinTabType = index;
        if (skinTabType == 0)
        {
            ListScrollView.cellWidth = 250;
            ListScrollView.cellHeight = 410;
            ListScrollView.enableShowRow = 1;
            ListScrollView.enableShowColumn = 5;
            ListScrollView.itemPrefab = this.AvatarPrefab;
        }
        else
        {
            ListScrollView.cellWidth = 385;
            ListScrollView.cellHeight = 205;
            ListScrollView.enableShowRow = 2;
            ListScrollView.enableShowColumn = 4;
            ListScrollView.itemPrefab = this.WeaponSkinSlotPrefab;
        }
        ListScrollView.ReInit();
        RefreshMainPlayerPanel();
    }

    #region OnClickEvent
    /// <summary>
    /// The target GID and start stage are written to static fields of the upgrade state before
    /// ReplaceState, so they are already set when the state switch happens.
    /// </summary>
    public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
    {
        FDebug.Log("FUIStorageMainPage  Click Weapon Slot id = " + slot.GetWeaponGID());

        FFEWeaponUpPreState.targetWeaponGID = slot.GetWeaponGID();
        FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE_CAB;
        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState), null);
    }

    /// <summary>
    /// The slot's GID is stored both as the lansquenet to display and as the actor to show before
    /// the upgrade state replaces this one.
    /// </summary>
    public void OnClickLanquenetSlot(FUIStoragePlayerSlot slot)
    {
        FDebug.Log("FUIStorageMainPage  Click Lanquenet Slot id = " + slot.GetPlayerGID());

        FLansquenetManager.Instance.DisplayLansquenetGID = slot.GetPlayerGID();
        FUIActorUtil.Instance.NowShowGid = slot.GetPlayerGID();
        FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetUpgradeState), null);
    }

    /// <summary>
    /// A null slot is ignored; otherwise the avatar id and an entry type are stored on the avatar
    /// state before switching to it.
    /// </summary>
    public void OnClickAvatarCard(FUIStoragePlayerSlot slot)
    {
        if (slot == null)
        {
            return;
        }
        FFECharacterAvatarState.targetAvatarID = slot.GetAvatarID();
        FFECharacterAvatarState.enterType = FFECharacterAvatarState.EnterType.EnterType_Other;
        FFEStateManager.Instance.ReplaceState(typeof(FFECharacterAvatarState), null);
    }

    /// <summary>
    /// Does nothing when the HUD has no storage dialog. With fragileTabType 0 the id comes from the
    /// fixed resource list and opens the compose dialog; otherwise it opens the part detail dialog.
    /// </summary>
    public void OnClickPartsSlot(int nID)
    {
        FDebug.Log("FUIStorageMainPage  Click Parts Slot id = " + nID);

        if (FFrontEndHUD.Instance.uiStorageDialog == null)
            return;

        if (fragileTabType == 0)
        {
            FFrontEndHUD.Instance.uiStorageDialog.ShowDialog(FUIStorageDialogMgr.DialogType.Weapon_ComposeEx, nID);
        }
        else
        {
            FFrontEndHUD.Instance.uiStorageDialog.ShowDialog(FUIStorageDialogMgr.DialogType.Detail_Part, nID);
        }
    }

    /// <summary>
    /// Opens the props detail for the slot's resource id only when the storage dialog exists;
    /// consume and material slots both use this handler.
    /// </summary>
    public void OnClickPropsSlot(FUIStoragePropsSlot slot)
    {
        FDebug.Log("FUIStorageMainPage  Click Props Slot id = " + slot.GetPropResID());

        if (FFrontEndHUD.Instance.uiStorageDialog != null)
        {
            FFrontEndHUD.Instance.uiStorageDialog.ShowDialog(FUIStorageDialogMgr.DialogType.Detail_Props, slot.GetPropResID());
        }
    }

    /// <summary>
    /// Logs the slot's skin instance id and passes its mWeaponAvatarInsID field to the weapon skin
    /// detail, if that panel exists.
    /// </summary>
    public void OnClickWeaponSkinSlot(FUIStorageWeaponSkinSlot slot)
    {
        FDebug.Log("FUIStorageMainPage Click Weapon Skin Slot id =" + slot.GetWeaponSkinInsID());
        if (FFrontEndHUD.Instance.UIStorageWeaponSkinDetail != null)
        {
            FFrontEndHUD.Instance.UIStorageWeaponSkinDetail.Show(slot.mWeaponAvatarInsID);
        }
    }
    #endregion

    public void OnBtnExchangeStoreClicked()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEExchangeState), null);
    }

    /// <summary>
    /// When the decompose system is disabled, a tip shows for 2 seconds and the panel stays closed.
    /// </summary>
    public void OnExpandTypeBtnClick()
    {
        var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponDecompose);
        if (state == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400025), 2f);
            return;
        }
        if (ObjectExpandPanel)
        {
            ObjectExpandPanel.SetActive(true);
        }
    }

    public void OnShrinkTypeBtnClick()
    {
        if (ObjectExpandPanel)
        {
            ObjectExpandPanel.SetActive(false);
        }
    }

    /// <summary>
    /// The select pane is configured with the batch-sale mode and the main role GID before the
    /// state switch.
    /// </summary>
    public void OnBtnBatchSale()
    {
        isSaveScrollPosi = false;
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_BatchSale, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState), null);
    }

    /// <summary>
    /// Same flow as OnBtnBatchSale with the batch-decompose mode.
    /// </summary>
    public void OnBtnBatchDecompose()
    {
        isSaveScrollPosi = false;
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_BatchDecompose, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState), null);
    }

    /// <summary>
    /// Registers with the HUD, wires every tab bar and the fragment tab clicks, widens the scroll
    /// clip region, and ends by deactivating the panel so it appears only through ShowPanel. The
    /// sub-tab bars start hidden, and RefreshStoragePanel shows the one the current tab needs.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD fhud = FFrontEndHUD.Instance;
        if (fhud)
        {
            fhud.uiStorageMainPanel = this;
        }

        if (null != WeaponTab)
        {
            WeaponTab.SetToggleGroup(1);
            WeaponTab.onTabChange = OnWeaponToggleChange;
        }

        if (null != StorageTab)
        {
            StorageTab.SetToggleGroup(2);
            StorageTab.onTabChange = OnStorageToggleChange;
        }

        if (null != LansquenetTab)
        {
            LansquenetTab.SetToggleGroup(3);
            LansquenetTab.onTabChange = OnLansquenetToggleChange;
            LansquenetTab.gameObject.SetActive(false);
        }

        if (fragileTab)
        {
            fragileTab.SetToggleGroup(4);
            fragileTab.onTabChange = OnFragileToggleChange;
            fragileTab.gameObject.SetActive(false);
        }

        if (skinTab)
        {
            skinTab.SetToggleGroup(5);
            skinTab.onTabChange = OnSkinToggleChange;
            skinTab.gameObject.SetActive(false);
        }

        if (AdvanceFragTab)
        {
            UIEventListener.Get(AdvanceFragTab).onClick = OnClickAdvanceFragTab;
        }

        if (fragTab)
        {
            UIEventListener.Get(fragTab).onClick = OnClickFragTab;
        }

        //扩大scrollview的显示范围，不扩值，cell的格子没办法滑出显示范围
        Vector4 scrollbarRect = this.ListScrollView.panel.baseClipRegion;
        // z is the width of the NGUI clip region, widened by offsetW on each side; for example
        // offsetW 40 turns a width of 1200 into 1280.
        scrollbarRect.z = scrollbarRect.z + FLayoutConst.offsetW * 2;
        this.ListScrollView.panel.baseClipRegion = scrollbarRect;

        // The skin tip text is read once here; the label stays hidden until the avatar skin tab
        // shows it.
        skinTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.SKIN_TIPS);
        skinTips.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the HUD's reference so it does not keep pointing at a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.uiStorageMainPanel = null;
        }
    }

    /// <summary>
    /// The single update callback shared by the weapon, lansquenet, parts, consume and material
    /// tabs. Main-player binds UpdateMainPlayerSlot or UpdateWeaponSkinSlot directly, so its case
    /// has nothing to do.
    /// </summary>
    private void OnCallbackUpdateItemByIndex(Transform item, int dataIndex)
    {
        switch (mStorageTabIndex)
        {
            case StorageTabType.Storage_Weapon:
                {
                    UpdateWeaponSlot(item, dataIndex);
                }
                break;
            case StorageTabType.Storage_Lansquenet:
                {
                    UpdateLansquenetSlot(item, dataIndex);
                }
                break;
            case StorageTabType.Storage_Parts:
                {
                    UpdatePartsSlot(item, dataIndex);
                }
                break;
            case StorageTabType.Storage_Consume:
                {
                    UpdateConsumeSlot(item, dataIndex);
                }
                break;
            case StorageTabType.Storage_Material:
                {
                    UpdateMaterialSlot(item, dataIndex);
                }
                break;
            case StorageTabType.Storage_MainPlayer:
                break;
        }
    }


    // 点击控件ReturnBtn之后，执行此方法
    void OnReturn()
    {
        // A return during a running slide is ignored, so two exit coroutines cannot overlap and
        // call ExitState twice.
        if (isPlayAnimation)
        {
            return;
        }

        FFrontEndHUD.Instance.uiStorageDialog.CloseDialog();

        // Coroutines cannot start on an inactive GameObject, so the panel is reactivated before
        // starting the exit slide.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        StartCoroutine(PlayCutSceneAnimation(false));
    }

    /// <summary>
    /// Rebuilds and rebinds only the current tab without touching the scroll view layout; the parts
    /// tab also recomputes its dots.
    /// </summary>
    public void RefreshStorageData()
    {
        switch (mStorageTabIndex)
        {
            case StorageTabType.Storage_Weapon:
                {
                    RefreshWeaponData();
                    RefreshWeaponPanel();
                }
                break;
            case StorageTabType.Storage_Lansquenet:
                {
                    RefreshLansquenetData();
                    RefreshLansquenetPanel();
                }
                break;
            case StorageTabType.Storage_Parts:
                {
                    RefreshPartsData();
                    RefreshPartsPanel();
                    SetPartsPointTips();
                }
                break;
            case StorageTabType.Storage_Consume:
                {
                    RefreshConsumeData();
                    RefreshConsumePanel();
                }
                break;
            case StorageTabType.Storage_Material:
                {
                    RefreshMaterialData();
                    RefreshMaterialPanel();
                }
                break;
            case StorageTabType.Storage_MainPlayer:
                {
                    RefreshMainPlayerAvatarData();
                    RefreshMainPlayerPanel();
                }
                break;
        }
    }

    /// <summary>
    /// Every sub-tab bar, the compose label and the skin tip are hidden first, and each case then
    /// shows only what its tab needs. Within each case the prefab and cell sizes are set before
    /// ReInit, and ReInit comes before the data rebuild and bind, so cells are built with the right
    /// layout before any index is requested.
    /// </summary>
    void RefreshStoragePanel()
    {
        if (null != WeaponTab)
        {
            WeaponTab.gameObject.SetActive(false);
        }
        if (null != LansquenetTab)
        {
            LansquenetTab.gameObject.SetActive(false);
        }
        if (null != ComposeNumLabel)
        {
            ComposeNumLabel.gameObject.SetActive(false);
        }
        if (fragileTab)
        {
            fragileTab.gameObject.SetActive(false);
        }
        if (skinTab)
        {
            skinTab.gameObject.SetActive(false);
        }
        if (skinTips)
        {
            skinTips.gameObject.SetActive(false);
        }
        //Tips
        RefreshStorageTips();
        // Each case also sets the top-left panel's return handler and title, using message 500,
        // 246, 247, 248, 249 or 276 by tab.
        switch (mStorageTabIndex)
        {
            case StorageTabType.Storage_Weapon:
                {
                    if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                    {
                        FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(500));
                    }

                    ListScrollView.itemPrefab = WeaponSlotPrefab;
                    ListScrollView.cellWidth = 385;
                    ListScrollView.cellHeight = 205;
                    ListScrollView.enableShowRow = 2;
                    ListScrollView.enableShowColumn = 4;
                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -60);

                    if (null != WeaponTab)
                    {
                        WeaponTab.gameObject.SetActive(true);
                    }

                    RefreshWeaponData();
                    RefreshWeaponPanel();
                }
                break;
            case StorageTabType.Storage_Lansquenet:
                {
                    if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                    {
                        FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(246));
                    }

                    ListScrollView.itemPrefab = PlayerSlotPrefab;
                    ListScrollView.cellWidth = 250;
                    ListScrollView.cellHeight = 410;
                    ListScrollView.enableShowRow = 1;
                    ListScrollView.enableShowColumn = 5;
                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -50);

                    // A TweenPosition left from an earlier exit slide is removed so it cannot move
                    // the bar, and the anchors are set back to fixed offsets of -128 and -57.
                    if (null != LansquenetTab)
                    {
                        UITweener tw = LansquenetTab.GetComponent<UITweener>();
                        if (tw != null)
                        {
                            Destroy(tw);
                        }
                        UIRect rect = LansquenetTab.GetComponent<UIRect>();
                        if (rect)
                        {
                            rect.bottomAnchor.absolute = -128;
                            rect.topAnchor.absolute = -57;
                        }

                        LansquenetTab.gameObject.SetActive(true);
                    }

                    RefreshLansquenetData();
                    RefreshLansquenetPanel();
                }
                break;
            case StorageTabType.Storage_Parts:
                {
                    if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                    {
                        FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(247));
                    }

                    // Despite its name, isFuncForbid is true when function 13 is not forbidden,
                    // and only then is the fragile sub-tab bar shown.
                    bool isFuncForbid = true;
                    if (FGlobalMiscData.Instance.CheckFuncForbid(13))
                    {
                        isFuncForbid = false;
                    }
                    if (fragileTab)
                    {
                        fragileTab.gameObject.SetActive(true && isFuncForbid);
                        if (otherExchangeTips)
                        {
                            // The exchange tip shows only for a non-null, non-empty list; null or
                            // empty hides it.
                            List<int> itemIDList = FBusinessMgr.Instance.OnTipUserToOtherExchange();
                            if (itemIDList != null && itemIDList.Count > 0)
                                otherExchangeTips.gameObject.SetActive(true);
                            else
                                otherExchangeTips.gameObject.SetActive(false);
                        }
                    }

                    ListScrollView.itemPrefab = PartsSlotPrefab;
                    ListScrollView.cellWidth = 380;
                    ListScrollView.cellHeight = 205;
                    ListScrollView.enableShowRow = 2;
                    ListScrollView.enableShowColumn = 4;
                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -60);

                    RefreshPartsData();
                    RefreshPartsPanel();
                }
                break;
            case StorageTabType.Storage_Consume:
                {
                    if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                    {
                        FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(248));
                    }

                    // Consume and material share the props prefab and a 3-row, 6-column grid of
                    // 250 by 134 cells.
                    ListScrollView.itemPrefab = PropSlotPrefab;
                    ListScrollView.cellWidth = 250;
                    ListScrollView.cellHeight = 134;

                    ListScrollView.enableShowRow = 3;
                    ListScrollView.enableShowColumn = 6;
                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -50);

                    RefreshConsumeData();
                    RefreshConsumePanel();
                }
                break;
            case StorageTabType.Storage_Material:
                {
                    if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                    {
                        FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(249));
                    }

                    ListScrollView.itemPrefab = PropSlotPrefab;
                    ListScrollView.cellWidth = 250;
                    ListScrollView.cellHeight = 134;

                    ListScrollView.enableShowRow = 3;
                    ListScrollView.enableShowColumn = 6;
                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -50);

                    RefreshMaterialData();
                    RefreshMaterialPanel();
                }
                break;
            case StorageTabType.Storage_MainPlayer:
                {
                    if (skinTab)
                    {
                        skinTab.gameObject.SetActive(true);
                    }
                    // Skin tab 0 shows the tip and the 1-row, 5-column avatar grid; other values
                    // hide the tip and use the 2-row, 4-column weapon skin grid. Both set the same
                    // title.
                    if (skinTabType == 0)
                    {
                        if (skinTips)
                        {
                            skinTips.gameObject.SetActive(true);
                        }
                        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                        {
                            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(276));
                        }

                        ListScrollView.cellWidth = 250;
                        ListScrollView.cellHeight = 410;
                        ListScrollView.enableShowRow = 1;
                        ListScrollView.enableShowColumn = 5;
                        ListScrollView.itemPrefab = AvatarPrefab;
                    }
                    else
                    {
                        if (skinTips)
                        {
                            skinTips.gameObject.SetActive(false);
                        }
                        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.leftTopPanel)
                        {
                            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(460), FTableMgr.Instance.GetPopMsgStr(276));
                        }

                        ListScrollView.cellWidth = 385;
                        ListScrollView.cellHeight = 205;
                        ListScrollView.enableShowRow = 2;
                        ListScrollView.enableShowColumn = 4;
                        ListScrollView.itemPrefab = WeaponSkinSlotPrefab;
                    }

                    ListScrollView.ReInit();
                    ListScrollView.transform.localPosition = new Vector3(4, -50);

                    RefreshMainPlayerAvatarData();
                    RefreshMainPlayerPanel();
                }
                break;
        }
    }

    /// <summary>
    /// Ids with no weapon resource info are skipped entirely, so they appear in no list and are not
    /// counted. A weapon type outside 1 to 4 lands only in the full list; for example a weapon of
    /// type 3 goes into both the full list and mSanDanList.
    /// </summary>
    private void RefreshWeaponData()
    {
        mAllGunWeaponList.Clear();
        mChongFengList.Clear();
        mJuJiList.Clear();
        mSanDanList.Clear();
        mJiGuanList.Clear();

        List<int> list = StorageModule.Instance.GetOwnWeaponList();
        // Sorts the list returned by GetOwnWeaponList in place; every list built below keeps that
        // descending order.
        StorageModule.Instance.SortWeaponListByDesc(list);
        for (int i = 0; i < list.Count; i++)
        {
            var Info = FWeaponUtil.Instance.GetWeaponResInfo(list[i]);
            if (Info == null)
                continue;

            mAllGunWeaponList.Add(list[i]);

            switch (Info.iWeaponType)
            {
                case 1:
                    mChongFengList.Add(list[i]);
                    break;
                case 2:
                    mJuJiList.Add(list[i]);
                    break;
                case 3:
                    mSanDanList.Add(list[i]);
                    break;
                case 4:
                    mJiGuanList.Add(list[i]);
                    break;
            }
        }
    }

    /// <summary>
    /// Builds text such as "(42/300)" for 42 weapons that passed the filter in RefreshWeaponData.
    /// </summary>
    void RefreshWeaponNumAndAll()
    {
        if (null != mAllGunWeaponList)
        {
            WeaponNumLabel.text = "(" + mAllGunWeaponList.Count + "/" + 300 + ")";
        }
        else
        {
            WeaponNumLabel.text = "(" + 0 + "/" + 300 + ")";
        }
    }

    void RefreshLansquenetNumAndAll()
    {
        if (null != mAllLansquenetList)
        {
            LansquenetNumLabel.text = "(" + mAllLansquenetList.Count + "/" + 50 + ")";
        }
        else
        {
            LansquenetNumLabel.text = "(" + 0 + "/" + 50 + ")";
        }
    }

    /// <summary>
    /// The count bound here comes from the same switch on mWeaponTabIndex that UpdateWeaponSlot
    /// uses for lookups, so both must name the same list for each sub-tab.
    /// </summary>
    private void RefreshWeaponPanel()
    {
        RefreshWeaponNumAndAll();
        switch (mWeaponTabIndex)
        {
            case WeaponTabType.Weapon_All:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mAllGunWeaponList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_ChongFeng:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mChongFengList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_JuJi:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mJuJiList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_SanDan:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mSanDanList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_JiGuan:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mJiGuanList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes the recommendation lists in StorageModule before reading them. Every tip is
    /// cleared and then at most one of recommended or new is shown at each level, with recommended
    /// taking priority: a sub-type that is both recommended and new shows only the recommended tip,
    /// because of the continue. The fragment dots are refreshed at the end.
    /// </summary>
    public void RefreshStorageTips()
    {
        StorageModule.Instance.RefreshRecommendLansquenetList();
        StorageModule.Instance.RefreshRecommendWeaponList(0, 0);
        //武器的提示
        if (weaponRecommTips)
        {
            weaponRecommTips.SetActive(false);
        }
        if (weaponNewerTips)
        {
            weaponNewerTips.SetActive(false);
        }
        if (StorageModule.Instance.IsRecommendWeaponType())
        {
            if (weaponRecommTips)
            {
                weaponRecommTips.SetActive(true);
            }
        }
        else if (StorageModule.Instance.IsNewWeaponType())
        {
            if (weaponNewerTips)
            {
                weaponNewerTips.SetActive(true);
            }
        }

        //武器类型子页签的提示
        for (int i = 0; i < weaponSubTypeNewerTips.Length; i++)
        {
            if (weaponSubTypeNewerTips[i])
            {
                weaponSubTypeNewerTips[i].SetActive(false);
            }
            if (weaponSubTypeRecommTips[i])
            {
                weaponSubTypeRecommTips[i].SetActive(false);
            }

            // Tip index i maps to sub-type i + 1, so element 0 stands for type 1.
            if (StorageModule.Instance.IsRecommendWeaponSubType(i + 1))
            {
                if (weaponSubTypeRecommTips[i])
                {
                    weaponSubTypeRecommTips[i].SetActive(true);
                }
                continue;
            }
            if (StorageModule.Instance.IsNewWeaponSubType(i + 1))
            {
                if (weaponSubTypeNewerTips[i])
                {
                    weaponSubTypeNewerTips[i].SetActive(true);
                }
            }
        }


        //佣兵的类型
        if (lansqRecommTips)
        {
            lansqRecommTips.SetActive(false);
        }
        if (lansqNewerTips)
        {
            lansqNewerTips.SetActive(false);
        }
        if (StorageModule.Instance.IsRecommendLansquenetType())
        {
            if (lansqRecommTips)
            {
                lansqRecommTips.SetActive(true);
            }
        }
        else if (StorageModule.Instance.IsNewLansquenetType())
        {
            if (lansqNewerTips)
            {
                lansqNewerTips.SetActive(true);
            }
        }

        for (int i = 0; i < lansqSubTypeNerweTips.Length; i++)
        {
            if (lansqSubTypeNerweTips[i])
            {
                lansqSubTypeNerweTips[i].SetActive(false);
            }
            if (lansqSubTypeRecommTips[i])
            {
                lansqSubTypeRecommTips[i].SetActive(false);
            }

            if (StorageModule.Instance.IsRecommendLansquenetSubType(i + 1))
            {
                if (lansqSubTypeRecommTips[i])
                {
                    lansqSubTypeRecommTips[i].SetActive(true);
                }
                continue;
            }
            if (StorageModule.Instance.IsNewLansquenetSubType(i + 1))
            {
                if (lansqSubTypeNerweTips[i])
                {
                    lansqSubTypeNerweTips[i].SetActive(true);
                }
            }
        }
        SetPartsPointTips();
    }
    /// <summary>
    /// A dataIndex beyond the selected list leaves the cell unchanged. The click handler is set on
    /// every update, so whatever entry a cell is showing opens the weapon behind it.
    /// </summary>
    private void UpdateWeaponSlot(Transform item, int dataIndex)
    {
        switch (mWeaponTabIndex)
        {
            case WeaponTabType.Weapon_All:
                {
                    if (dataIndex < mAllGunWeaponList.Count)
                    {
                        int nWeaponGID = mAllGunWeaponList[dataIndex];

                        FUIStorageWeaponSlot codeSlot = item.GetComponent<FUIStorageWeaponSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickWeaponSlot;
                            codeSlot.SetWeaponInfo(nWeaponGID);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_ChongFeng:
                {
                    if (dataIndex < mChongFengList.Count)
                    {
                        int nWeaponGID = mChongFengList[dataIndex];

                        FUIStorageWeaponSlot codeSlot = item.GetComponent<FUIStorageWeaponSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickWeaponSlot;
                            codeSlot.SetWeaponInfo(nWeaponGID);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_JuJi:
                {
                    if (dataIndex < mJuJiList.Count)
                    {
                        int nWeaponGID = mJuJiList[dataIndex];

                        FUIStorageWeaponSlot codeSlot = item.GetComponent<FUIStorageWeaponSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickWeaponSlot;
                            codeSlot.SetWeaponInfo(nWeaponGID);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_SanDan:
                {
                    if (dataIndex < mSanDanList.Count)
                    {
                        int nWeaponGID = mSanDanList[dataIndex];

                        FUIStorageWeaponSlot codeSlot = item.GetComponent<FUIStorageWeaponSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickWeaponSlot;
                            codeSlot.SetWeaponInfo(nWeaponGID);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_JiGuan:
                {
                    if (dataIndex < mJiGuanList.Count)
                    {
                        int nWeaponGID = mJiGuanList[dataIndex];

                        FUIStorageWeaponSlot codeSlot = item.GetComponent<FUIStorageWeaponSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickWeaponSlot;
                            codeSlot.SetWeaponInfo(nWeaponGID);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Entries without lansquenet info or detail are skipped, and the type comes from the item
    /// description of the detail's resource id. The lists hold the lansquenet GIDs, not the
    /// resource ids.
    /// </summary>
    private void RefreshLansquenetData()
    {
        mAllLansquenetList.Clear();
        mLansquenetChFList.Clear();
        mLansquenetJuJiList.Clear();
        mLansquenetSanDanList.Clear();
        mLansquenetJiGuanList.Clear();

        List<int> list = StorageModule.Instance.GetOwnLansquenetList();
        StorageModule.Instance.SortLansListByDesc(list);
        for (int i = 0; i < list.Count; i++)
        {
            var lanInfo = StorageModule.Instance.GetLansqueneInfo(list[i]);
            if (lanInfo == null)
                continue;
            if (lanInfo.lansquenetDetail == null)
                continue;
            var info = StorageModule.Instance.GetLocalItemDescByResID(lanInfo.lansquenetDetail.iResId);
            if (info != null)
            {
                mAllLansquenetList.Add(list[i]);
                switch (info.iSubType)
                {
                    case 1:
                        mLansquenetChFList.Add(list[i]);
                        break;
                    case 2:
                        mLansquenetJuJiList.Add(list[i]);
                        break;
                    case 3:
                        mLansquenetSanDanList.Add(list[i]);
                        break;
                    case 4:
                        mLansquenetJiGuanList.Add(list[i]);
                        break;
                }
            }
        }
    }

    private void RefreshLansquenetPanel()
    {
        // Like RefreshWeaponPanel, the bound count must come from the same list
        // UpdateLansquenetSlot selects for mLansquenetTabIndex.
        RefreshLansquenetNumAndAll();
        switch (mLansquenetTabIndex)
        {
            case WeaponTabType.Weapon_All:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mAllLansquenetList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_ChongFeng:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mLansquenetChFList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_JuJi:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mLansquenetJuJiList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_SanDan:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mLansquenetSanDanList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
            case WeaponTabType.Weapon_JiGuan:
                {
                    if (null != ListScrollView)
                    {
                        ListScrollView.BindDataSource(mLansquenetJiGuanList.Count, OnCallbackUpdateItemByIndex, listMoveIndex);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Each lansquenet cell gets its GID with the last three arguments fixed at false, 0 and false,
    /// plus the click handler that opens the upgrade state.
    /// </summary>
    private void UpdateLansquenetSlot(Transform item, int dataIndex)
    {
        switch (mLansquenetTabIndex)
        {
            case WeaponTabType.Weapon_All:
                {
                    if (dataIndex < mAllLansquenetList.Count)
                    {
                        int nPlayerGID = mAllLansquenetList[dataIndex];

                        FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickLanquenetSlot;
                            codeSlot.SetPlayerInfo(nPlayerGID, false, 0, false);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_ChongFeng:
                {
                    if (dataIndex < mLansquenetChFList.Count)
                    {
                        int nPlayerGID = mLansquenetChFList[dataIndex];

                        FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickLanquenetSlot;
                            codeSlot.SetPlayerInfo(nPlayerGID, false, 0, false);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_JuJi:
                {
                    if (dataIndex < mLansquenetJuJiList.Count)
                    {
                        int nPlayerGID = mLansquenetJuJiList[dataIndex];

                        FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickLanquenetSlot;
                            codeSlot.SetPlayerInfo(nPlayerGID, false, 0, false);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_SanDan:
                {
                    if (dataIndex < mLansquenetSanDanList.Count)
                    {
                        int nPlayerGID = mLansquenetSanDanList[dataIndex];

                        FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickLanquenetSlot;
                            codeSlot.SetPlayerInfo(nPlayerGID, false, 0, false);
                        }
                    }
                }
                break;
            case WeaponTabType.Weapon_JiGuan:
                {
                    if (dataIndex < mLansquenetJiGuanList.Count)
                    {
                        int nPlayerGID = mLansquenetJiGuanList[dataIndex];

                        FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
                        if (codeSlot != null)
                        {
                            codeSlot.onClickSlot = OnClickLanquenetSlot;
                            codeSlot.SetPlayerInfo(nPlayerGID, false, 0, false);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// An owned id is kept only if it has a positive count, an item description, the fragile
    /// storage type and a sub-type from 1 to 4.
    /// </summary>
    private void RefreshPartsData()
    {
        mAllPartsList.Clear();
        mAllPartsExList.Clear();
        List<int> list = StorageModule.Instance.GetOwnFragileList();
        StorageModule.Instance.SortPartsListByDesc(list);
        int composeRealySize = 0;
        for (int i = 0; i < list.Count; i++)
        {
            var penInfo = StorageModule.Instance.GetBasePropInfoByResID(list[i]);
            if (penInfo == null)
                continue;
            if (penInfo.count <= 0)
                continue;
            var info = StorageModule.Instance.GetLocalItemDescByResID(list[i]);
            if (info == null)
                continue;

            if (penInfo.type != ENM_STORAGE_TYPE.STORAGE_TYPE_FRAGILE)
                continue;

            if (info.iSubType == 1 ||
                info.iSubType == 2 ||
                info.iSubType == 3 ||
                info.iSubType == 4)
            {
                mAllPartsList.Add(list[i]);

                // Counts fragments with enough pieces to compose; for example a count of 30
                // against iNeedCount 20 adds 1, while 19 adds nothing.
                if (penInfo.count >= info.iNeedCount)
                {
                    composeRealySize++;
                }
            }
        }
        
        if (null != ComposeNumLabel)
        {
            ComposeNumLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(600), composeRealySize);
        }
        // The fixed list is filled with all purple resource ids and then all blue ones, whether or
        // not any are owned.
        for (int i = 0; i < StorageModule.mRawPurpleResID.Length; i++)
        {
            mAllPartsExList.Add(StorageModule.mRawPurpleResID[i]);
        }

        for (int i = 0; i < StorageModule.mRawBlueResID.Length; i++)
        {
            mAllPartsExList.Add(StorageModule.mRawBlueResID[i]);
        }
    }

    /// <summary>
    /// Parts binds without listMoveIndex. The compose count label shows only with owned fragments,
    /// not with the fixed list.
    /// </summary>
    private void RefreshPartsPanel()
    {
        if (null == ListScrollView)
            return;

        if (fragileTabType == 0)
        {
            ListScrollView.BindDataSource(mAllPartsExList.Count, OnCallbackUpdateItemByIndex);
        }
        else
        {
            ListScrollView.BindDataSource(mAllPartsList.Count, OnCallbackUpdateItemByIndex);
        }


        if (null != ComposeNumLabel)
        {
            if (fragileTabType == 0)
            {
                ComposeNumLabel.gameObject.SetActive(false);
            }
            else
            {
                ComposeNumLabel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Every dot starts off and stays off unless a case turns it on. Common_Composed and
    /// Advance_Composed each light only their own fragment dot plus the storage dot while that tab
    /// is unclicked. Composed_All handles each fragment dot on its own and lights the storage dot
    /// if either is unclicked; for example, with the normal tab clicked and the advanced tab not,
    /// normal is off and advanced and storage are on.
    /// </summary>
    private void SetPartsPointTips()
    {
        if (StorageModule.Instance == null)
            return;
        var composed = StorageModule.Instance.CheckIsComposedWeapon();
        bool isNormalShow = false;
        bool isAdvanceShow = false;
        bool isStorageShow = false;
        switch (composed)
        {
            case StorageModule.FragileComposed.Common_Composed:
                {
                    if (!StorageModule.Instance.isLocalFragClick())
                    {
                        isNormalShow = true;
                        isAdvanceShow = false;
                        isStorageShow = true;
                    }
                    break;
                }
            case StorageModule.FragileComposed.Advance_Composed:
                {
                    if (!StorageModule.Instance.isLocalADFragClick())
                    {
                        isNormalShow = false;
                        isAdvanceShow = true;
                        isStorageShow = true;
                    }
                    break;
                }
            case StorageModule.FragileComposed.Composed_All:
                {
                    if (!StorageModule.Instance.isLocalFragClick())
                    {
                        isNormalShow = true;
                    }

                    if (!StorageModule.Instance.isLocalADFragClick())
                    {
                        isAdvanceShow = true;
                    }

                    if (!StorageModule.Instance.isLocalADFragClick() || !StorageModule.Instance.isLocalFragClick())
                    {
                        isStorageShow = true;
                    }
                    
                    break;
                }
            case StorageModule.FragileComposed.Composed_Null:
                {
                    isNormalShow = false;
                    isAdvanceShow = false;
                    isStorageShow = false;
                    break;
                }
        }
        if (storagePointDot)
        {
            storagePointDot.SetActive(isStorageShow);
        }
        if (normalFragPointDot)
        {
            normalFragPointDot.SetActive(isNormalShow);
        }
        if (advanceFragPointDot)
        {
            advanceFragPointDot.SetActive(isAdvanceShow);
        }
    }

    /// <summary>
    /// The list is chosen by fragileTabType, and the same value is passed to the slot so it can
    /// show the matching kind of entry; an index beyond the list leaves the cell unchanged.
    /// </summary>
    private void UpdatePartsSlot(Transform item, int dataIndex)
    {
        int size = 0;
        if (fragileTabType == 0)
        {
            size = mAllPartsExList.Count;
        }
        else
        {
            size = mAllPartsList.Count;
        }

        if (dataIndex >= size)
            return;

        int nResID = 0;
        if (fragileTabType == 0)
        {
            nResID = mAllPartsExList[dataIndex];
        }
        else
        {
            nResID = mAllPartsList[dataIndex];
        }

        FUIStoragePartsSlot codeSlot = item.GetComponent<FUIStoragePartsSlot>();
        if (codeSlot != null)
        {
            codeSlot.onClickSlot = OnClickPartsSlot;
            codeSlot.SetPropsInfo(nResID, fragileTabType);
        }
    }

    /// <summary>
    /// Sorting runs only when the list has entries. Chests and keys, zero counts and items not of
    /// consume storage type are left out.
    /// </summary>
    private void RefreshConsumeData()
    {
        mAllConsumerList.Clear();
        List<int> list = StorageModule.Instance.GetOwnConsumeList();
        if (null != list && list.Count > 0)
        {
            StorageModule.Instance.SortItemListByFullNum(list);
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (StorageModule.Instance.IsChestOrKey(list[i]))
                continue;
            var info = StorageModule.Instance.GetBasePropInfoByResID(list[i]);
            if (info == null)
                continue;
            if (info.count <= 0)
                continue;
            if (info.type == ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME)
            {
                mAllConsumerList.Add(list[i]);
            }
        }
    }

    /// <summary>
    /// Consume binds without a start index, so the list starts from the top.
    /// </summary>
    private void RefreshConsumePanel()
    {
        if (null != ListScrollView)
        {
            ListScrollView.BindDataSource(mAllConsumerList.Count, OnCallbackUpdateItemByIndex);
        }
    }

    /// <summary>
    /// Consume cells hold resource ids and open the props detail dialog on click.
    /// </summary>
    private void UpdateConsumeSlot(Transform item, int dataIndex)
    {
        if (dataIndex < mAllConsumerList.Count)
        {
            int nPropsGID = mAllConsumerList[dataIndex];

            FUIStoragePropsSlot codeSlot = item.GetComponent<FUIStoragePropsSlot>();
            if (codeSlot != null)
            {
                codeSlot.onClickSlot = OnClickPropsSlot;
                codeSlot.SetPropsInfo(nPropsGID, false, 0);
            }
        }
    }

    /// <summary>
    /// Keeps materials with a positive count and the material storage type, in the descending order
    /// from the sort.
    /// </summary>
    private void RefreshMaterialData()
    {
        mAllMaterialList.Clear();
        List<int> list = StorageModule.Instance.GetOwnMaterialList();
        StorageModule.Instance.SortMaterailListByDesc(list);
        for (int i = 0; i < list.Count; i++)
        {
            var info = StorageModule.Instance.GetBasePropInfoByResID(list[i]);
            if (info == null)
                continue;
            if (info.count <= 0)
                continue;
            if (info.type == ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL)
            {
                mAllMaterialList.Add(list[i]);
            }
        }
    }

    private void RefreshMaterialPanel()
    {
        if (null != ListScrollView)
        {
            // Sorts the filtered list again right before binding, so the bound order is the one
            // the slots read.
            StorageModule.Instance.SortMaterailListByDesc(mAllMaterialList);
            ListScrollView.BindDataSource(mAllMaterialList.Count, OnCallbackUpdateItemByIndex);
        }
    }

    private void UpdateMaterialSlot(Transform item, int dataIndex)
    {
        if (dataIndex < mAllMaterialList.Count)
        {
            int nPropsGID = mAllMaterialList[dataIndex];

            FUIStoragePropsSlot codeSlot = item.GetComponent<FUIStoragePropsSlot>();
            if (codeSlot != null)
            {
                codeSlot.onClickSlot = OnClickPropsSlot;
                codeSlot.SetPropsInfo(nPropsGID, false, 0);
            }
        }
    }

    /// <summary>
    /// The list returned by PlayerAvatorInfo is sorted in place with ComparePiFuFunc. Null entries
    /// and avatars without local info are left out. Weapon skins keep only states 1 and 2 and are
    /// not sorted.
    /// </summary>
    private void RefreshMainPlayerAvatarData()
    {
        mAllMainPlayerList.Clear();
        mAllWeaponSkinList.Clear();
        List<SkinOne> skinOne = StorageModule.Instance.PlayerAvatorInfo;
        skinOne.Sort(ComparePiFuFunc);
        tdrStruct.ResAvatarType nRessavatar = null;
        int m = skinOne.Count;
        for (int i = 0; i < m; i++)
        {
            if (skinOne[i] == null)
            {
                continue;
            }
            nRessavatar = StorageModule.Instance.GetLocalAvatarInfo(skinOne[i].iAvatarID);
            if (nRessavatar == null)
            {
                continue;
            }
            mAllMainPlayerList.Add(skinOne[i].iAvatarID);
        }

        //刷新武器皮肤列表
        List<WeaponSkinInfo> weaponSkinInfo = StorageModule.Instance.WeaponAvatarInfoList;
        for (int i = 0; i < weaponSkinInfo.Count; i++)
        {
            if (weaponSkinInfo[i] == null)
            {
                continue;
            }
            if (weaponSkinInfo[i].chState == 1
                || weaponSkinInfo[i].chState == 2)
            {
                mAllWeaponSkinList.Add(weaponSkinInfo[i].iId);
            }
        }
    }

    /// <summary>
    /// Orders worn skins (chState 2) first, then available ones (chState 1), then the rest, and
    /// within a group the higher iAvatarID first. For example, a with state 1 and id 5 against b
    /// with state 0 and id 9 returns -1, so a goes first; two worn skins with ids 12 and 7 put 12
    /// first. If either argument is null it returns 0.
    /// </summary>
    public static int ComparePiFuFunc(SkinOne a, SkinOne b)
    {
        if (a == null || b == null)
        {
            return 0;
        }

        bool aIsWear = false;
        bool aIsAvailable = false;
        if (a != null)
        {
            if (a.chState == 2)
            {
                aIsAvailable = true;
                aIsWear = true;
            }

            else if (a.chState == 1)
            {
                aIsAvailable = true;
            }
        }

        bool bIsWear = false;
        bool bIsAvailable = false;
        if (b != null)
        {
            if (b.chState == 2)
            {
                bIsAvailable = true;
                bIsWear = true;
            }

            else if (b.chState == 1)
            {
                bIsAvailable = true;
            }
        }

        if (aIsWear && !bIsWear)
        {
            return -1;
        }
        if (bIsWear && !aIsWear)
        {
            return 1;
        }

        if (aIsAvailable && !bIsAvailable)
        {
            return -1;
        }
        if (bIsAvailable && !aIsAvailable)
        {
            return 1;
        }

        if (a.iAvatarID > b.iAvatarID)
        {
            return -1;
        }
        if (b.iAvatarID > a.iAvatarID)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Each skin tab binds its own update callback instead of OnCallbackUpdateItemByIndex, and the
    /// skin tip shows only on the avatar tab.
    /// </summary>
    private void RefreshMainPlayerPanel()
    {
        if (null != ListScrollView)
        {
            bool isAva = false;
            if (skinTabType == 0)
            {
                isAva = true;
                ListScrollView.BindDataSource(mAllMainPlayerList.Count, UpdateMainPlayerSlot);
            }
            else
            {
                isAva = false;
                ListScrollView.BindDataSource(mAllWeaponSkinList.Count, UpdateWeaponSkinSlot);
            }
            if (skinTips)
            {
                skinTips.gameObject.SetActive(isAva);
            }
        }
    }

    /// <summary>
    /// Avatar cells get the avatar id and open the avatar state on click.
    /// </summary>
    private void UpdateMainPlayerSlot(Transform item, int dataIndex)
    {
        if (dataIndex < mAllMainPlayerList.Count)
        {
            int nAvatarID = mAllMainPlayerList[dataIndex];

            FUIStoragePlayerSlot codeSlot = item.GetComponent<FUIStoragePlayerSlot>();
            if (codeSlot != null)
            {
                codeSlot.onClickSlot = OnClickAvatarCard;
                codeSlot.SetAvatarData(nAvatarID);
            }
        }
    }

    /// <summary>
    /// Weapon skin cells get the skin's iId and open the skin detail on click.
    /// </summary>
    private void UpdateWeaponSkinSlot(Transform item, int dataIndex)
    {
        if (dataIndex < mAllWeaponSkinList.Count)
        {
            int nWeaponSkinInsID = mAllWeaponSkinList[dataIndex];

            FUIStorageWeaponSkinSlot codeSlot = item.GetComponent<FUIStorageWeaponSkinSlot>();
            if (codeSlot != null)
            {
                codeSlot.onClickSlot = OnClickWeaponSkinSlot;
                codeSlot.SetSkinInfo(nWeaponSkinInsID);
            }
        }
    }

    /// <summary>
    /// The 0.01 second wait comes before any tween starts. On enter, a lansquenet bar that is still
    /// hidden is not tweened; its leftover tweener is removed and its anchors reset instead.
    /// Entering slides the tab bars down from 150 above, the storage tab up from 150 below and the
    /// container in from 1200 to the right; exit reverses this, waits 0.41 seconds with the default
    /// duration and then leaves the front-end state.
    /// </summary>
    IEnumerator PlayCutSceneAnimation(bool isEnter = true)
    {
        isPlayAnimation = true;
        yield return new WaitForSeconds(0.01f);
        if (null != WeaponTab)
        {
            // Repeats the batch-button layout rule so the tab's home x is 100 whenever function 23
            // is locked or forbidden.
            if (FGlobalMiscData.Instance.CheckFuncLock(23) ||
                FGlobalMiscData.Instance.CheckFuncForbid(23))
            {
                //武器tab的位置
                Vector3 posi = WeaponTab.gameObject.transform.localPosition;
                WeaponTab.gameObject.transform.localPosition = new Vector3(100, posi.y, posi.z);
            }

            StartTweenPos(WeaponTab.gameObject, isEnter, ref WeaponTabPos, new Vector3(0, 150, 0));
        }

        if (null != LansquenetTab)
        {
            if (isEnter && !LansquenetTab.gameObject.activeSelf)
            {
                UITweener tw = LansquenetTab.GetComponent<UITweener>();
                if (tw != null)
                {
                    Destroy(tw);
                }
                UIRect rect = LansquenetTab.GetComponent<UIRect>();
                if (rect)
                {
                    rect.bottomAnchor.absolute = -128;
                    rect.topAnchor.absolute = -57;
                }
            }
            else
            {
                StartTweenPos(LansquenetTab.gameObject, isEnter, ref WeaponTabPos, new Vector3(0, 150, 0));
            }
        }

        if (null != StorageContainer)
        {
            StartTweenPos(StorageContainer.gameObject, isEnter, ref SContainerPos, new Vector3(1200, 0, 0));
        }

        if (null != StorageTab)
        {
            StartTweenPos(StorageTab.gameObject, isEnter, ref StorageTabPos, new Vector3(0, -150, 0));
        }

        if (!isEnter)
        {
            yield return new WaitForSeconds(cutSceneDuration + 0.01f);
            FFEStateManager.Instance.ExitState();
        }
        // On enter the flag clears as soon as the tweens have started, without waiting for them to
        // finish.
        isPlayAnimation = false;
    }

    /// <summary>
    /// Begin sets up a TweenPosition of cutSceneDuration on the object. The home position is
    /// captured on enter only while the ref field is still zero, so an object whose real home is
    /// the origin is read again on every enter. For example, a home of (0,300,0) with offset
    /// (0,150,0) tweens from (0,450,0) to (0,300,0) on enter and back on exit.
    /// </summary>
    void StartTweenPos(GameObject obj, bool isEnter, ref Vector3 targetPos, Vector3 offset)
    {
        TweenPosition tweenPosition = null;
        tweenPosition = UITweener.Begin<TweenPosition>(obj, cutSceneDuration);
        if (isEnter && targetPos == Vector3.zero)
        {
            targetPos = obj.transform.localPosition;
        }

        Vector3 realOffset = targetPos + offset;
        if (isEnter)
        {
            tweenPosition.from = realOffset;
            tweenPosition.to = targetPos;
        }
        else
        {
            tweenPosition.from = targetPos;
            tweenPosition.to = realOffset;
        }
    }
}
