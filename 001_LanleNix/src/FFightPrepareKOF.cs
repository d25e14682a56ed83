/*
 * Runs the preparation screen for a KOF-style PvP match: a grid of skill items built from the shop
 * table, a grid of mercenaries with one entry per resId (the strongest owned or free copy), bottom
 * slots showing the chosen mercenaries and items, and the off-hand weapon icon. The shared state
 * is tokenSoldier, the mercenary-and-weapon slot list held by FPVPManger. Slot changes go to the
 * server through HandleKOFChangeReq, which disables the start button. Event_KOF_Cfg_Update then
 * drives UpdateKOFCfg, which re-syncs the grids and re-enables the button. Show calls Init before
 * any refresh, because Init creates PrepareItemList and pads tokenSoldier to
 * MAX_TOKEN_SOLDIER_COUNT entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using protocol;
using tsf4g_tdr_csharp;
using UnityEngine;

/// <summary>
/// Registers itself as an event listener in Awake and stays registered until OnDestroy, so
/// OnFireEvent is called while the panel is hidden too and has to check activeSelf itself.
/// </summary>
public class FFightPrepareKOF : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Init, Show and MoveEndCallback set this flag to false; no method of this class sets it to
    /// true.
    /// </summary>
    public bool isItemFlying = false;
	/// <summary>
	/// Init, Show and MoveSoldierEndCallback set this flag to false; no method of this class sets
	/// it to true.
	/// </summary>
	public bool isSoldierFlying = false;
    /// <summary>
    /// Upper bound of the bottom-slot loop in UpdateChosenSoldier; slots whose index is at or above
    /// MAX_TOKEN_SOLDIER_COUNT are skipped inside that loop.
    /// </summary>
    public const int SOLDIER_SLOT_LIMIT_COUNT = 5;
    /// <summary>
    /// When true, Show rebuilds the mercenary grid from scratch. OnClickChangeOffHandWeapon clears
    /// it, so returning from weapon selection keeps the existing grid and the weaponGid values on
    /// its entries. The back and exit paths set it to true again.
    /// </summary>
    public Boolean isNeedRefresh = true;


    [Tooltip("任命列表")]
    public UIGrid soldierRoot;
    public GameObject SoldierObject;

    [Tooltip("出阵佣兵")]
    public UITexture[] showSoldierList;
    [Tooltip("佣兵槽位锁")]
    public UISprite Lock04;
    public UISprite Lock05;
    [Tooltip("佣兵位次底图")]
    public UILabel fourth;
    public UILabel fifth;
    [Tooltip("副手武器图标")]
    public UITexture SubWeaponIcon;
    public UISprite subweaponNone;

    /// <summary>
    /// One entry per distinct mercenary resId, in the same order as the children of soldierRoot.
    /// RefreshFreeLansInPrepareList relies on that order when it removes an entry together with the
    /// child at the same index.
    /// </summary>
    public System.Collections.Generic.List<FFightPrepareSoldierSlot> PrepareSoldierList;

    /// <summary>
    /// Holds the same list object as FPVPManger.Instance.tokenSoldier, so padding in Init and
    /// writes in AddToSoldier change the manager's list as well. An iLansID of 0 marks an empty
    /// slot.
    /// </summary>
    public System.Collections.Generic.List<LansOptKOFBrief> tokenSoldier;
    public UIGrid itemRoot;
    public GameObject ItemObject;
    /// <summary>
    /// The three bottom item icons. UpdateCarriedItem writes indexes 0 to 2 without a length check.
    /// </summary>
    public UITexture[] showItemList;

    //移动道具图标
    public UITexture MoveTexture;
    //移动佣兵图标
    public UITexture MoveSoldierTexture;

    public UIButton BtnStartGame_1V1;

    public GameObject tutorialFinger;

    public GameObject SkillDetail;

    public UISprite skillIcon;

    public UILabel skillName;

    public UILabel skillDesc;

    //刚点击的Item，移动的时候用。
    private FFightPrepareSoldierSlot nowClickSoldier;

    //刚点击的Item，移动的时候用。
    private FFightPrepareItem nowClickItem;

    /// <summary>
    /// Stays null until the first Init; OnDisable can run before that, which is why it checks for
    /// null.
    /// </summary>
    private System.Collections.Generic.List<FFightPrepareItem> PrepareItemList;

    private FFrontEndHUD mHud;

    /// <summary>
    /// Makes the grid building and event wiring in Init run only once, even though Show calls Init
    /// every time.
    /// </summary>
    private bool initialized;

    private void Awake()
    {
        // Hide at the end of Awake deactivates the panel immediately, so OnDisable fires here
        // before Init has built PrepareItemList. Start is then deferred until Show first activates
        // the object.
        mHud = FFrontEndHUD.Instance;
        if (mHud != null)
        {
            mHud.fightPrepareKOF = this;
        }
        AttachEvent();
        Hide();
    }

    private void Start()
    {
        // Start runs only after Show has already called Init, so its own Init call returns at the
        // initialized guard; the HUD registration is simply repeated.
        mHud = FFrontEndHUD.Instance;
        if (mHud != null)
        {
            mHud.fightPrepareKOF = this;
        }
        Init();
    }

    //级联关闭
    private void OnDisable()
    {
        // Hides the click effect of every item whenever the panel is deactivated, so no item keeps
        // it after the panel closes.
        if (PrepareItemList != null)
        {
            for (int i = 0; i < PrepareItemList.Count; i++)
            {
                PrepareItemList[i].HideClickEffect();
            }
        }
    }

    /// <summary>
    /// 加载一个道具预设件
    /// </summary>
    /// <param name="prefab">预设</param>
    /// <param name="itemIdx">第几个道具</param>
    /// <param name="info">道具信息</param>
    private void LoadItemPrefab(GameObject prefab, System.String assignName, int itemIdx, tdrStruct.ResShopCfg info)
    {
        // Skips shop rows that contain no items. Only the first entry of astItems supplies the
        // resource id; the shop row id is passed along with it.
        if (prefab == null || info == null || info.iItemCount <= 0) return;
        GameObject go = GameObject.Instantiate(prefab);
        // Setting transform.parent keeps the clone's world transform, so the local position and
        // scale are reset afterwards to let the grid lay it out at its normal size.
        go.transform.parent = itemRoot.transform;
        go.name = assignName;
        go.SetActive(true);
        FFightPrepareItem item = go.GetComponent<FFightPrepareItem>();
        item.setItemInfo(itemIdx, info.astItems[0].iResID, info.iID);
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        PrepareItemList.Add(item);
    }

    /// <summary>
    /// Creates one grid entry and looks up the weapon it currently carries. The search goes through
    /// the token slots and matches either the exact gid or a slot whose mercenary has the same
    /// resId. A token slot holding a different copy of the same mercenary therefore still supplies
    /// its weapon.
    /// </summary>
    private void LoadSoldierPrefab(GameObject prefab, System.String assignName, int itemIdx, int Gid, int resId)
    {
        if (prefab == null) return;
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.parent = soldierRoot.transform;
        go.name = assignName;
        go.SetActive(true);
        FFightPrepareSoldierSlot item = go.GetComponent<FFightPrepareSoldierSlot>();
        Int32 weaponId = 0;
        // Indexes tokenSoldier up to MAX_TOKEN_SOLDIER_COUNT, which relies on Init having padded
        // the list to that length.
        for (int k = 0; k < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; k++)
        {
            if (tokenSoldier[k].iLansID == Gid)
            {
                weaponId = tokenSoldier[k].iLansWeaponID;
                break;
            }
            FTempLansquenetData lansData = FPVPManger.Instance.findLansData(tokenSoldier[k].iLansID);
            if (lansData != null && lansData.resId == resId)
            {
                weaponId = tokenSoldier[k].iLansWeaponID;
                break;
            }
        }

        // A weapon id with no weapon detail, including 0 when no slot matched, is normalised to 0
        // before it reaches the slot.
        if (FWeaponUtil.Instance.GetWeaponDetail(weaponId) == null)
        {
            weaponId = 0;
        }

        // Gives the slot a back-reference to this panel.
        item.kofPanel = this;
        item.setItemInfo(itemIdx, Gid, weaponId);
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        PrepareSoldierList.Add(item);
    }

    private void Init()
    {
        isItemFlying = false;
		isSoldierFlying = false;
        // The flying flags are reset before this guard, so every Show clears them even though the
        // rest of Init runs only once.
        if (initialized) return;
        initialized = true;


        // 本地缓存的装备地道具
        PrepareItemList = new System.Collections.Generic.List<FFightPrepareItem>();
        RecordTable<tdrStruct.ResShopCfg> shopTable = FTableMgr.Instance.shopCfg;
        for (int i = 0; i < shopTable.Count; i++)
        {
            tdrStruct.ResShopCfg tbItem = shopTable.GetRecord(i);
            // Keeps only shop rows of store type 1 that are flagged iIsUseForSkill. The table row
            // index i becomes both the item index and the GameObject name suffix.
            if (tbItem.chStoreType == 1)
            {
                if (tbItem.iIsUseForSkill == 1)
                {
                    System.String goName = "FFightPrepareItem" + i;
                    LoadItemPrefab(ItemObject, goName, i, tbItem);
                }
            }
        }
        // The template itself is hidden after cloning; each clone was activated individually in
        // LoadItemPrefab.
        ItemObject.SetActive(false);

        itemRoot.Reposition();

        //更新出阵道具按钮
        for (int i = 0; i < showItemList.Length; i++)
        {
            // All bottom item icons share one handler, which tells them apart by GameObject name.
            UIEventListener.Get(showItemList[i].gameObject).onClick = OnClickBottomItem;
        }

        tokenSoldier = FPVPManger.Instance.tokenSoldier;
        // Pads the shared list with empty briefs until it has MAX_TOKEN_SOLDIER_COUNT entries. For
        // example, two entries with a limit of 3 get one empty brief added, so every later loop
        // over the slot count stays in range.
        while (tokenSoldier.Count < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT)
        {
            LansOptKOFBrief one = new LansOptKOFBrief();
            one.iLansID = 0;
            one.iLansWeaponID = 0;
            tokenSoldier.Add(one);
        }
        if (showSoldierList != null)
        {
            // Slot count 3 hides the fourth and fifth slots behind lock sprites, 4 locks only the
            // fifth, and 5 opens all of them. Any other value leaves the scene's default
            // visibility.
            switch (StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT)
            {
                case 3:
                    Lock04.gameObject.SetActive(true);
                    Lock05.gameObject.SetActive(true);
                    fourth.gameObject.SetActive(false);
                    fifth.gameObject.SetActive(false);
                    showSoldierList[3].gameObject.SetActive(false);
                    showSoldierList[4].gameObject.SetActive(false);
                    break;
                case 4:
                    Lock04.gameObject.SetActive(false);
                    Lock05.gameObject.SetActive(true);
                    fourth.gameObject.SetActive(true);
                    fifth.gameObject.SetActive(false);
                    showSoldierList[3].gameObject.SetActive(true);
                    showSoldierList[4].gameObject.SetActive(false);
                    break;
                case 5:
                    Lock04.gameObject.SetActive(false);
                    Lock05.gameObject.SetActive(false);
                    fourth.gameObject.SetActive(true);
                    fifth.gameObject.SetActive(true);
                    showSoldierList[3].gameObject.SetActive(true);
                    showSoldierList[4].gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            // Only unlocked slots get the bottom-soldier handler; the lock sprites get
            // OnClickLockedSlot instead.
            for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
            {
                UIEventListener.Get(showSoldierList[i].gameObject).onClick = OnClickBottomSoldier;
            }

            UIEventListener.Get(Lock04.gameObject).onClick = OnClickLockedSlot;
            UIEventListener.Get(Lock05.gameObject).onClick = OnClickLockedSlot;
        }
        // Both the weapon icon and its empty placeholder open the weapon selection, so the
        // selection can be reached whether or not a weapon is set.
        UIEventListener.Get(SubWeaponIcon.gameObject).onClick = OnClickChangeOffHandWeapon;
        UIEventListener.Get(subweaponNone.gameObject).onClick = OnClickChangeOffHandWeapon;
    }



    void RefreshPrepareSoldierList()
    {
        // DestroyImmediate is required for this loop: it detaches the child at once, so childCount
        // drops on each pass. A deferred Destroy would leave childCount unchanged and the loop
        // would never end.
        PrepareSoldierList.Clear();
        while (soldierRoot.transform.childCount > 0)
        {
            DestroyImmediate(soldierRoot.transform.GetChild(0).gameObject);
        }

        System.Collections.Generic.List<Int32> tempList = new System.Collections.Generic.List<Int32>();
        tempList = StorageModule.Instance.GetOwnLansquenetList();

        bool isFreeLans = false;
        Int32 freePower = 0;
        System.Collections.Generic.List<FTempLansquenetData> tempFightList = new System.Collections.Generic.List<FTempLansquenetData>();
        FTempLansquenetData tempItem = null;
        // Merges owned mercenaries by resId and keeps the higher BattlePower. For example, two
        // owned copies of one resId with 500 and 800 leave only the 800 copy. On a tie, the copy
        // seen first stays.
        for (int i = 0; i < tempList.Count; i++)
        {
            tempItem = FLansquenetManager.Instance.FindLansquenetData(tempList[i], 0);
            freePower = tempItem.attrCalculator.BattlePower;
            isFreeLans = false;
            for (int j = 0; j < tempFightList.Count; j++)
            {
                if (tempFightList[j].resId == tempItem.resId)
                {
                    isFreeLans = true;
                    if (tempFightList[j].attrCalculator.BattlePower < freePower)
                    {
                        tempFightList[j] = tempItem;
                    }
                    break;
                }
            }
            if (isFreeLans == false)
            {
                tempFightList.Add(tempItem);
            }
        }

        // Free mercenaries are merged the same way, and null entries are skipped. A free copy
        // replaces an owned one only when it is strictly stronger, so owned 800 against free 800
        // keeps the owned copy.
        for (int i = 0; i < FPVPManger.Instance.freeLansCount; i++)
        {
            tempItem = FPVPManger.Instance.freeLansData[i];
            if (tempItem == null)
            {
                continue;
            }
            freePower = tempItem.attrCalculator.BattlePower;
            isFreeLans = false;
            for (int j = 0; j < tempFightList.Count; j++)
            {
                if (tempItem.resId == tempFightList[j].resId)
                {
                    isFreeLans = true;
                    if (freePower > tempFightList[j].attrCalculator.BattlePower)
                    {
                        tempFightList[j] = tempItem;
                    }
                    break;
                }
            }
            if (isFreeLans == false)
            {
                tempFightList.Add(tempItem);
            }
        }

        SoldierObject.SetActive(false);
        // Sorts by descending BattlePower; the sorted position becomes each entry's item index and
        // name suffix.
        tempFightList.Sort(new SoldierCompare());
        for (int i = 0; i < tempFightList.Count; i++)
        {
            System.String goName = "FFightPrepareSoldier" + i;
            LoadSoldierPrefab(SoldierObject, goName, i, tempFightList[i].lansquenetGID, tempFightList[i].resId);
        }
        soldierRoot.Reposition();
    }

    //刷新出战佣兵列表中自由佣兵的情况。
    public void RefreshFreeLansInPrepareList()
    {
        // For each grid entry, tempData is the owned record for its gid and tempLans is
        // FPVPManger's record. An owned entry switches to a same-resId free copy only if that copy
        // is strictly stronger. An entry not found as owned, and unknown to findLansData, falls
        // back to the strongest owned copy of its resId; without one it is removed.
        for (int i = 0; i < PrepareSoldierList.Count; i++)
        {
            FTempLansquenetData tempData = FLansquenetManager.Instance.FindLansquenetData(PrepareSoldierList[i].itemGId, 0);
            FTempLansquenetData tempFreeData = FPVPManger.Instance.findFreeData(PrepareSoldierList[i].itemResId);
            FTempLansquenetData tempLans = FPVPManger.Instance.findLansData(PrepareSoldierList[i].itemGId);
            if (tempData != null)
            {
                if (tempFreeData != null && tempData.attrCalculator.BattlePower < tempFreeData.attrCalculator.BattlePower)
                {
                    PrepareSoldierList[i].itemGId = tempFreeData.lansquenetGID;
                    PrepareSoldierList[i].itemResId = tempFreeData.resId;
                    // If a token slot holds this mercenary type, a change request moves that slot
                    // to the new gid and keeps the entry's current weapon. Only the first matching
                    // slot is changed.
                    for (int j = 0; j < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; j++)
                    {
                        FTempLansquenetData tempItem = FPVPManger.Instance.findLansData(tokenSoldier[j].iLansID);
                        if (tempItem != null && tempItem.resId == tempFreeData.resId)
                        {
                            this.HandleKOFChangeReq(j, tempFreeData.lansquenetGID, PrepareSoldierList[i].weaponGid);
                            break;
                        }
                    }
                }
            }
            else
            {
                if (tempLans == null)
                {
                    System.Collections.Generic.List<Int32> tempList = new System.Collections.Generic.List<Int32>();
                    tempList = StorageModule.Instance.GetOwnLansquenetList();
                    FTempLansquenetData tempFightData = null;
                    for (int k = 0; k < tempList.Count; k++)
                    {
                        FTempLansquenetData item = FLansquenetManager.Instance.FindLansquenetData(tempList[k], 0);
                        if (item != null && item.resId == PrepareSoldierList[i].itemResId)
                        {
                            if (tempFightData == null || tempFightData.attrCalculator.BattlePower < item.attrCalculator.BattlePower)
                            {
                                tempFightData = item;
                            }
                        }
                    }
                    if (tempFightData != null)
                    {
                        PrepareSoldierList[i].itemGId = tempFightData.lansquenetGID;
                        PrepareSoldierList[i].itemResId = tempFightData.resId;
                        for (int j = 0; j < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; j++)
                        {
                            FTempLansquenetData tempItem = FPVPManger.Instance.findLansData(tokenSoldier[j].iLansID);
                            if (tempItem != null && tempItem.resId == tempFightData.resId)
                            {
                                this.HandleKOFChangeReq(j, tempFightData.lansquenetGID, PrepareSoldierList[i].weaponGid);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Removes the list entry and the child at the same index, which keeps both
                        // sequences aligned. The index is stepped back because RemoveAt shifts the
                        // next entry into this position.
                        PrepareSoldierList.RemoveAt(i);
                        DestroyImmediate(soldierRoot.transform.GetChild(i).gameObject);
                        i -= 1;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Handler for Event_KOF_Cfg_Update. The token list is read again from the manager before use,
    /// so this method always works on the manager's current list.
    /// </summary>
    public void UpdateKOFCfg()
    {
        tokenSoldier = FPVPManger.Instance.tokenSoldier;

        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
        {
            // Clears the weapon from whichever grid entry currently holds this slot's weapon id.
            // The weapon then ends up only on the entry matching this slot's mercenary type.
            Int32 index = IndexofWeaponArmed(tokenSoldier[i].iLansWeaponID);
            if (index > -1)
            {
                PrepareSoldierList[index].weaponGid = 0;
            }
            FTempLansquenetData tempData = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
            if (tempData == null)
            {
                continue;
            }
            // Every grid entry with the token's resId is marked selected and given the slot's
            // weapon. Token slots that findLansData cannot resolve were skipped by the continue
            // above.
            for (int j = 0; j < PrepareSoldierList.Count; j++)
            {
                if (PrepareSoldierList[j].itemResId == tempData.resId)
                {
                    PrepareSoldierList[j].isSelected = true;
                    PrepareSoldierList[j].weaponGid = tokenSoldier[i].iLansWeaponID;
                }
            }
        }
        this.RefreshFreeLansInPrepareList();
        this.UpdateChosenSoldier();

        if (BtnStartGame_1V1 != null)
        {
            // Re-enables the start button that HandleKOFChangeReq disables when it sends a change
            // request.
            BtnStartGame_1V1.isEnabled = true;
        }
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnBackClicked,
                    FTableMgr.Instance.GetPopMsgStr(281));
        }
        // Reads a per-user server setting with default 0; OnClickContinueTutorial sets the same
        // key to 1. While the stored value is 0 or less, the tutorial panel's close callback is
        // hooked here.
        Int32 isfinished = (Int32)FGlobalMiscData.Instance.GetUserSvrData(8.ToString(), 0);
        if (isfinished <= 0 && null != FFrontEndHUD.Instance.ToturialClickClosePanelLansKOF)
        {
            FFrontEndHUD.Instance.ToturialClickClosePanelLansKOF.ClickCloseCallBack = OnClickContinueTutorial;
        }
        if (BtnStartGame_1V1 != null)
        {
            // The start button's first NGUI delegate is retargeted by method name, so one button
            // runs either the normal or the select-mercenary flow. OnBtnStartClicked and
            // OnBtnStartSelectLansPK are referenced here only as strings, so renaming them
            // silently breaks the button.
            if (BtnStartGame_1V1.onClick.Count > 0)
            {
                if (FPVPManger.Instance.IsSelectLansPK())
                {
                    BtnStartGame_1V1.onClick[0].methodName = "OnBtnStartSelectLansPK";
                }
                else
                {
                    BtnStartGame_1V1.onClick[0].methodName = "OnBtnStartClicked";
                }
            }
            else
            {
                FDebug.LogError("BtnStartGame_1V1 onClick is not exited!");
            }
        }
    }

    void OnDestroy()
    {
        // Removes the listeners attached in Awake and clears the HUD's reference to this panel.
        DetachEvent();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.fightPrepareKOF = null;
        }
    }


    //关闭
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    //打开
    public void Show()
    {
        // Each Show resets the flags and calls Init before any refresh. The grid is rebuilt only
        // when isNeedRefresh is set. Both fly textures are hidden afterwards, so an interrupted
        // animation does not leave one on screen.
        isItemFlying = false;
		isSoldierFlying = false;
        this.gameObject.SetActive(true);
        Init();
        if (isNeedRefresh)
        {
            RefreshPrepareSoldierList();
        }
        UpdateCarriedItem();
        UpdateChosenSoldier();
        if (MoveTexture)
        {
            MoveTexture.gameObject.SetActive(false);
        }
        if (MoveSoldierTexture)
        {
            MoveSoldierTexture.gameObject.SetActive(false);
        }
    }


    public void OnClickChangeOffHandWeapon(GameObject go)
    {


        // Nothing happens without a HUD. Otherwise isNeedRefresh is cleared first so the grid is
        // kept on return, the tutorial finger is hidden, the storage pane is set to KOF
        // weapon-change mode, and the state is switched.
        if (FFrontEndHUD.Instance != null)
        {
            isNeedRefresh = false;
            if (tutorialFinger)
            {
                tutorialFinger.SetActive(false);

            }
            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_KOF_Change, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
        }
    }

    //点击按钮
    public void OnBtnBackClicked()
    {
        // Requests a full grid rebuild the next time the panel is shown, then leaves the state.
        isNeedRefresh = true;
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Checks in order: every slot has a mercenary, and if not a tip is shown and the method stops;
    /// the off-hand weapon is valid, and if not a tip is shown, the tutorial finger appears, and
    /// the method stops. If any slot lacks a weapon, an OK/NO prompt hands the decision to
    /// StartKOFGame. Otherwise the match starts at once with the same steps StartKOFGame runs.
    /// </summary>
    public void OnBtnStartClicked()
    {
        bool result = true;
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansID == 0)
            {
                result = false;
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700552), 2f);
                return;
            }
        }

        WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(FPVPManger.Instance.kofSubWeaponID);

        if (weaponDetail == null)
        {
            result = false;
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700592), 2f);
            if (tutorialFinger)
            {
                tutorialFinger.SetActive(true);
            }
            return;
        }


        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansWeaponID == 0)
            {
                result = false;
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700553),
                    POPMSG_TYPE.OK_NO, string.Empty, this.StartKOFGame);
                break;
            }
        }

        if (result)
        {
            FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
            FPVPManger.Instance.roomType = RoomType.ET_PvpRoomMgrType_KoOFPVP;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.TYPE_KOF_RECOMMEND;
            // In team PvP the screen only closes and asks for a grid rebuild on the next Show;
            // otherwise it joins the match.
            if (!FPVPManger.Instance.IsTeamPVP)
                FPVPManger.Instance.JoinPVPGameWrapper(0);
            else
            {

                isNeedRefresh = true;
                FFEStateManager.Instance.ExitState();
            }
        }
    }

    /// <summary>
    /// Runs the same three checks as OnBtnStartClicked, but a confirmed or weapon-complete start
    /// goes through StartSelectLansPKGame with the select-mercenary room type.
    /// </summary>
    public void OnBtnStartSelectLansPK()
    {
        bool result = true;
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansID == 0)
            {
                result = false;
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700552), 2f);
                return;
            }
        }

        WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(FPVPManger.Instance.kofSubWeaponID);

        if (weaponDetail == null)
        {
            result = false;
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700592), 2f);
            if (tutorialFinger)
            {
                tutorialFinger.SetActive(true);
            }
            return;
        }

        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansWeaponID == 0)
            {
                result = false;
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700553),
                    POPMSG_TYPE.OK_NO, string.Empty, this.StartSelectLansPKGame);
                break;
            }
        }

        if (result)
        {
            StartSelectLansPKGame(true);
        }
    }

    /// <summary>
    /// Callback of the OK/NO prompt; when the answer is false, nothing happens and the player stays
    /// on the screen.
    /// </summary>
    public void StartKOFGame(Boolean confirmed)
    {
        if (confirmed)
        {
            FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
            FPVPManger.Instance.roomType = RoomType.ET_PvpRoomMgrType_KoOFPVP;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.TYPE_KOF_RECOMMEND;
            if (!FPVPManger.Instance.IsTeamPVP)
                FPVPManger.Instance.JoinPVPGameWrapper(0);
            else
            {
                isNeedRefresh = true;
                FFEStateManager.Instance.ExitState();
            }
        }
    }

    /// <summary>
    /// Same flow as StartKOFGame, with the select-mercenary room type and match subtype.
    /// </summary>
    public void StartSelectLansPKGame(Boolean confirmed)
    {
        if (confirmed)
        {
            FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
            FPVPManger.Instance.roomType = RoomType.ET_PvpRoomMgrType_PublicTest_1v1_SelectLans_1Pk;
            FPVPManger.Instance.matchSubType = PVPMatchSubType.TYPE_KOF_RECOMMEND_SELECT_LANS;
            if (!FPVPManger.Instance.IsTeamPVP)
                FPVPManger.Instance.JoinPVPGameWrapper(0);
            else
            {
                isNeedRefresh = true;
                FFEStateManager.Instance.ExitState();
            }
        }
    }

    public void OnClickContinueTutorial()
    {

        // Writes 1 to the same setting key that OnEnable reads and uploads it, so later OnEnable
        // calls stop hooking the tutorial close callback.
        FGlobalMiscData.Instance.SetUserSvrDataDic(8.ToString(), 1);
        FGlobalMiscData.Instance.UploadUserSetting();
    }

    public void ShowSkillDetail(Int32 LansResID)
    {
        if (SkillDetail)
        {
            // The panel is shown before the lookups, so any missing record below returns early and
            // leaves the panel showing its previous text.
            this.SkillDetail.SetActive(true);

            tdrStruct.ResLansquenetBase lansBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(LansResID);

            if (lansBase == null) { return; }

            // Follows a chain of lookups: mercenary base row, then parallel key, then parallel
            // row, then its first group, then that group's first parallel id, then the attribute
            // row with icon, name and description.
            var parallelKey = FPVPUtil.GetLansParallelKey(lansBase);

            var parallel = FTableMgr.Instance.parallelTable.FindRecord(parallelKey);

            if (parallel == null) { return; }

            var parallels = parallel.astParallels[0];

            if (parallels == null) { return; }


            var parallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(parallels.ParallelIDs[0]);

            if (parallelAttr == null) { return; }

            skillIcon.spriteName = FTableMgr.BytesToString(ref parallelAttr.szIconPath);
            skillName.text = FTableMgr.BytesToString(ref parallelAttr.szName);

            string desc = FTableMgr.BytesToString(ref parallelAttr.szDesc);
            // Table text stores line breaks as a literal backslash followed by n; they are turned
            // into real newlines for the label.
            skillDesc.text = desc.Replace("\\n", "\n");

        }
    }

    public void HideSkillDetail()
    {
        if (SkillDetail)
        {
            this.SkillDetail.SetActive(false);
        }
    }

    #region 屬性面板設置

    //关联事件
    public void AttachEvent()
    {
        // Called once from Awake; the listeners stay attached across Hide and Show and are removed
        // only in OnDestroy.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVNET_USERINFO_REFRESH);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_PVP_KOF_ATTR_CHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_KOF_Cfg_Update);
    }

    //取消关联
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVNET_USERINFO_REFRESH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_PVP_KOF_ATTR_CHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_KOF_Cfg_Update);
        
    }

    //事件响应
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Each event is handled only while the panel is active. A user-info refresh redraws the
        // items and returns true, an attribute change returns true without doing any work, and a
        // config update runs UpdateKOFCfg and then returns false.
        if (key == FEventDefine.EVNET_USERINFO_REFRESH
            && this.gameObject.activeSelf)
        {
            UpdateCarriedItem();
            return true;
        }
        if (key == FEventDefine.EVENT_PVP_KOF_ATTR_CHANGE
            && this.gameObject.activeSelf)
        {
            return true;
        }
        if (key == GameLogicEventDefs.Event_KOF_Cfg_Update
            && this.gameObject.activeSelf)
        {
            this.UpdateKOFCfg();
        }
        return false;
    }

    //设置优先级
    public int GetListenerPriority(uint eventKey)
    {
        // All three events get the same priority, 0.
        return 0;
    }
    #endregion
    #region 道具拖拽

    /// <summary>
    /// 更新道具列表
    /// </summary>
    public void UpdateCarriedItem()
    {
        //道具刷新
        for (int i = 0; i < PrepareItemList.Count; ++i)
        {
            // Items that fail CheckSkillItem are hidden, and the rest are shown and refreshed
            // before the grid is laid out again.
            if (!CheckSkillItem(PrepareItemList[i].itemResId))
            {
                PrepareItemList[i].gameObject.SetActive(false);
            }
            else
            {
                PrepareItemList[i].gameObject.SetActive(true);
                PrepareItemList[i].UpdateInfo();
            }
        }
        itemRoot.Reposition();
        //玩家选择
        System.Collections.Generic.List<Int32> nowSelectList = StorageModule.Instance.GetSkillItems(ELevelType.TeamPVP);
        // Only the first three selected items are drawn. A bottom icon whose index has no
        // selection is left unchanged, so it keeps whatever icon it showed before.
        for (int i = 0; i < 3; ++i)
        {
            if (i < nowSelectList.Count)
            {
                FUICommon.SetItemIcon(nowSelectList[i], showItemList[i], 0);
            }
        }
    }

    /// <summary>
    /// 更新部队列表
    /// </summary>
    public void UpdateChosenSoldier()
    {
        for (int i = 0; i < PrepareSoldierList.Count; ++i)
        {
            // The Unity bool test skips entries whose GameObject has been destroyed.
            if (PrepareSoldierList[i])
            {
                PrepareSoldierList[i].gameObject.SetActive(true);
                PrepareSoldierList[i].UpdateInfo();
            }
        }

        soldierRoot.Reposition();

        //底部出战佣兵初始化
        for (Int32 i = 0; i < SOLDIER_SLOT_LIMIT_COUNT; ++i)
        {
            if (i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT)
            {
                // Shows the slot mercenary's resId icon, or icon 0 when the slot is empty or its
                // gid cannot be resolved.
                FTempLansquenetData tempItem = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
                if (tempItem != null)
                {
                    FUICommon.SetItemIcon(tempItem.resId, showSoldierList[i]);
                }
                else
                {
                    FUICommon.SetItemIcon(0, showSoldierList[i]);
                }
            }
        }
        if (SubWeaponIcon)
        {
            WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(FPVPManger.Instance.kofSubWeaponID);

            if (weaponDetail != null)
            {
                tdrStruct.ResItemInfo itemDesc = null;
                // A weapon's skin avatar id, when not 0, takes precedence over its base resource
                // id for the icon. With no weapon detail or no matching item row, the placeholder
                // is shown instead.
                if (weaponDetail.iSkinAvatarId != 0)
                {
                    itemDesc = FTableMgr.Instance.itemDescTable.FindRecord(weaponDetail.iSkinAvatarId);
                }
                else
                {
                    itemDesc = FTableMgr.Instance.itemDescTable.FindRecord(weaponDetail.iResId);
                }
                if (itemDesc != null)
                {
                    String imageName = FTableMgr.BytesToString(ref itemDesc.szSmallIconPath);
                    FUICommon.LoadUITexture(imageName, SubWeaponIcon);
                    SubWeaponIcon.gameObject.SetActive(true);
                    subweaponNone.gameObject.SetActive(false);
                }
                else
                {
                    SubWeaponIcon.gameObject.SetActive(false);
                    subweaponNone.gameObject.SetActive(true);
                }
            }
            else
            {
                SubWeaponIcon.gameObject.SetActive(false);
                subweaponNone.gameObject.SetActive(true);
            }
        }
    }

    //点击后飞的物体，因为深度问题
    public void MoveSpriteFromClickToBottom(FFightPrepareItem clickItem, int bottomIndex)
    {
        if (clickItem == null) { return; }

        // The clicked item is stored before the bounds check. With an out-of-range index, the
        // method returns before the tween exists, so MoveEndCallback never runs for that click.
        nowClickItem = clickItem;

        Vector3 screenPos = clickItem.propIcon.transform.position;

        if (showItemList.Length <= bottomIndex) { return; }

        var targetPos = showItemList[bottomIndex].transform.position;

        FUICommon.SetItemIcon(clickItem.itemResId, MoveTexture, 0);

        MoveTexture.gameObject.SetActive(true);

        // Flies the item icon in world space from the clicked icon to the bottom slot over 0.2
        // seconds; the finish callback is added as a one-shot delegate.
        var move = FUICommon.MoveToWorldtype(MoveTexture.transform, screenPos, targetPos, 0.2f);

        EventDelegate.Add(move.onFinished, MoveEndCallback, true);
    }

    /// <summary>
    /// The item is added to the chosen skill items only after the animation ends, so the bottom
    /// icon changes when the flying icon arrives.
    /// </summary>
    public void MoveEndCallback()
    {
        isItemFlying = false;
        if (MoveTexture)
        {
            MoveTexture.gameObject.SetActive(false);
        }
        if (nowClickItem)
        {
            nowClickItem.AddtoSkillitem();
        }
    }

    //上阵点击后飞的物体，因为深度问题
    public void MoveSoldierFromClickToBottom(FFightPrepareSoldierSlot clickItem, int bottomIndex)
    {
        if (clickItem == null) { return; }

        // Stored before the bounds check, just like nowClickItem in MoveSpriteFromClickToBottom.
        nowClickSoldier = clickItem;

        Vector3 screenPos = clickItem.propIcon.transform.position;

        if (showSoldierList.Length <= bottomIndex) { return; }

        var targetPos = showSoldierList[bottomIndex].transform.position;

        FUICommon.SetItemIcon(clickItem.itemResId, MoveSoldierTexture, 0);

        MoveSoldierTexture.gameObject.SetActive(true);

        var move = FUICommon.MoveToWorldtype(MoveSoldierTexture.transform, screenPos, targetPos, 0.2f);

        EventDelegate.Add(move.onFinished, MoveSoldierEndCallback, true);
    }

    public void MoveSoldierEndCallback()
    {
		isSoldierFlying = false;
        if (MoveSoldierTexture)
        {
            MoveSoldierTexture.gameObject.SetActive(false);
        }
        // Adds the stored mercenary slot once the animation ends.
        if (nowClickSoldier)
        {
            nowClickSoldier.AddtoSkillitem();
        }
    }



    public void OnClickBottomItem(GameObject object1)
    {
        // Maps GameObject names to slots: "icon02" goes to 1, "icon03" goes to 2, and any other
        // name goes to 0.
        Int32 chosenIndex = 0;
        if (object1.name == "icon02")
        {
            chosenIndex = 1;
        }
        else if (object1.name == "icon03")
        {
            chosenIndex = 2;
        }
        System.Collections.Generic.List<Int32> nowSelectList = StorageModule.Instance.GetSkillItems(ELevelType.TeamPVP);
        Int32 resId = 0;
        if (chosenIndex < nowSelectList.Count)
        {
            resId = nowSelectList[chosenIndex];
        }
        if (resId == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(288), 2f);
        }
        else
        {
            // An empty bottom slot shows a tip. Otherwise every grid item with the selected resId
            // gets TakeItem, which can be more than one item.
            for (int i = 0; i < PrepareItemList.Count; i++)
            {
                if (PrepareItemList[i].itemResId == resId)
                {
                    PrepareItemList[i].TakeItem();
                }
            }
        }
    }

    public void OnClickBottomSoldier(GameObject object1)
    {
        // Maps names "icon02" to "icon05" to slots 1 to 4; any other name goes to slot 0.
        Int32 chosenIndex = 0;
        if (object1.name == "icon02")
        {
            chosenIndex = 1;
        }
        else if (object1.name == "icon03")
        {
            chosenIndex = 2;
        }
        else if (object1.name == "icon04")
        {
            chosenIndex = 3;
        }
        else if (object1.name == "icon05")
        {
            chosenIndex = 4;
        }
        int gid = 0;
        // A mapped index at or above the slot count is treated as an empty slot and shows the tip.
        if (chosenIndex < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT)
        {
            gid = tokenSoldier[chosenIndex].iLansID;
        }
        if (gid == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700551), 2f);
        }
        else
        {
            FTempLansquenetData tokenLansData = FPVPManger.Instance.findLansData(gid);
            for (int i = 0; i < PrepareSoldierList.Count; i++)
            {
                // Matches grid entries either by exact gid or by the resId of the token's
                // mercenary, because the grid may hold a different copy of the same type.
                if (PrepareSoldierList[i].itemGId == gid ||
                    (tokenLansData != null && PrepareSoldierList[i].itemResId == tokenLansData.resId))
                {
                    PrepareSoldierList[i].TakeItem();
                }
            }
        }
    }

    /// <summary>
    /// Has no body, so a click on a locked slot's sprite does nothing.
    /// </summary>
    public void OnClickLockedSlot(GameObject go)
    {

    }

    private Boolean CheckSkillItem(Int32 nResID)
    {
        // An item with no local description passes the check. Book cards and skins always fail it;
        // LONG_MA, YL and HJT items fail only while their system access is disabled; every other
        // subtype passes.
        tdrStruct.ResItemInfo iteminfo = StorageModule.Instance.GetLocalItemDescByResID(nResID);
        if (iteminfo != null)
        {
            if (iteminfo.iSubType == (Int32)EN_ITEM_SUB_TYPE.EN_SUBTYPE_LONG_MA)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerSL) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (Int32)EN_ITEM_SUB_TYPE.EN_SUBTYPE_BOOKCARD)
            {
                return false;
            }
            else if (iteminfo.iSubType == (Int32)EN_ITEM_SUB_TYPE.EN_SUBTYPE_YL)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerYLB) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (Int32)EN_ITEM_SUB_TYPE.EN_SUBTYPE_HJT)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerHJT) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (Int32)EN_ITEM_SUB_TYPE.EN_SUBTYPE_SKINLING)
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// A non-negative index overwrites that slot. The default of -1 fills the first empty slot, and
    /// when every slot is full nothing changes. No server request is sent here; only the local list
    /// and the bottom icons change.
    /// </summary>
    public void AddToSoldier(Int32 gid, Int32 index = -1)
    {
        if (index >= 0)
        {
            tokenSoldier[index].iLansID = gid;
        }
        else
        {
            for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
            {
                if (tokenSoldier[i].iLansID == 0)
                {
                    tokenSoldier[i].iLansID = gid;
                    break;
                }
            }
        }
        this.UpdateChosenSoldier();
    }

    public Boolean isFullTokenSoldier()
    {
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansID == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 0 both when slot 0 is empty and when every slot is full, so callers need
    /// isFullTokenSoldier to tell the two cases apart.
    /// </summary>
    public int GetEmptySoldierIndex()
    {
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (tokenSoldier[i].iLansID == 0)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Clears only the first slot that holds this gid or a mercenary of the same resId, by
    /// requesting mercenary 0 and weapon 0. The tokenSoldier list itself is not changed here;
    /// UpdateKOFCfg reads it again when the config update arrives.
    /// </summary>
    public void RemoveTokenSoldiers(int gid)
    {
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            FTempLansquenetData tempData = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
            FTempLansquenetData tempGidData = FPVPManger.Instance.findLansData(gid);

            if (tokenSoldier[i].iLansID == gid ||
                (tempGidData != null && tempData != null && tempData.resId == tempGidData.resId))
            {
                this.HandleKOFChangeReq(i, 0, 0);
                break;
            }
        }
    }

    /// <summary>
    /// A slot counts as a match by exact gid, or by resid when the slot's mercenary can be
    /// resolved.
    /// </summary>
    public Boolean IsSoldierIsToken(Int32 gid, Int32 resid)
    {
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; ++i)
        {
            if (gid == tokenSoldier[i].iLansID)
            {
                return true;
            }
            FTempLansquenetData tempItem = FPVPManger.Instance.findLansData(tokenSoldier[i].iLansID);
            if (tempItem != null && tempItem.resId == resid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first non-destroyed grid entry carrying this weapon gid, or -1 when there is
    /// none.
    /// </summary>
    public Int32 IndexofWeaponArmed(Int32 weaponId)
    {
        for (Int32 i = 0; i < PrepareSoldierList.Count; i++)
        {
            if (PrepareSoldierList[i] && weaponId == PrepareSoldierList[i].weaponGid)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Builds a change request for one slot; roleId and weaponId of 0 clear the slot. The start
    /// button is disabled first, so no match can start until UpdateKOFCfg re-enables it.
    /// </summary>
    public void HandleKOFChangeReq(Int32 index, Int32 roleId, Int32 weaponId)
    {
        CSPVPLansOptKOFChgReq req = new CSPVPLansOptKOFChgReq();
        if (null == req)
        {
            FDebug.LogError("[FFightPrepareKOF]::HandleKOFChangeReq CSPVPLansOptKOFChgReq data is null.");
            return;
        }
        FDebug.Log("SendKOFWeaponReqReplace index:" + index + ",roleID: " + roleId + ",weaponGID:" + weaponId);
        req.stPVPLansOptList.iIndex = index;
        req.stPVPLansOptList.stTarget.iLansID = roleId;
        req.stPVPLansOptList.stTarget.iLansWeaponID = weaponId;
        if (BtnStartGame_1V1 != null)
        {
            BtnStartGame_1V1.isEnabled = false;
        }

        FNetMsgManager.Instance.SendMsgToServer(PDU.PVP_LANS_OPT_KOF_CHG_REQ, req);
    }
    #endregion

    /// <summary>
    /// Sorts mercenaries by descending BattlePower, with nulls at the end.
    /// </summary>
    class SoldierCompare : System.Collections.Generic.IComparer<FTempLansquenetData>
    {
        public int Compare(FTempLansquenetData x, FTempLansquenetData y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (y == null)
                {
                    return -1;
                }
                else
                {
                    // A positive result puts x after y. For example, x at 500 and y at 800 gives
                    // 800 - 500 = 300, so the 800 entry comes first.
                    int retval = y.attrCalculator.BattlePower - x.attrCalculator.BattlePower;
                    return retval;
                }
            }
        }
    }
}
