/*
 * Drives two parts of the pre-battle UI: a soldier entry for a lineup panel and a vehicle stage
 * preparation screen. FFightPrepareSoldierSlot keeps a soldier's global id, resource id and weapon
 * id. It asks kofPanel to add, swap or remove that soldier in the token lineup, and redraws its
 * own labels and icons in UpdateInfo. FFightPrepareVehicle builds its skill-item entries from the
 * shop table once, in Init, and fills vehicle, weapon and blessing text on Show. It listens for
 * carried-item and blessing events, and sends a game-start request whose response handler enters
 * the level or its story. Show must call Init before UpdateCarriedItem, because PrepareItemList is
 * null until then.
 */
using System.Collections.Generic;
using UnityEngine;
using RSshopItem = tdrStruct.ResShopCfg;
using TD = tdrStruct;
using PListDetail = protocol.PlayListDetail;
using CSMsgBody = protocol.CSMsgBody;


/// <summary>
/// One selectable soldier entry; kofPanel must be assigned before setItemInfo, TakeItem or
/// UpdateInfo run, since all of them call into it without a null check.
/// </summary>
public class FFightPrepareSoldierSlot : MonoBehaviour
{
    public UIButton ButtonBuy;

    public UITexture propIcon;
    public UISprite skillIcon;
    public UITexture weaponIcon;
    public UISprite selectedSprite;
    public UILabel itemName;
    public UILabel power;
    public UILabel weaponPower;
    public UILabel txtWeaponTip;

    public UISprite freeIcon;

    /// <summary>
    /// Global id of the soldier; matched against iLansID of kofPanel's token slots, and values of 0
    /// or below make UpdateInfo draw nothing.
    /// </summary>
    public int itemGId;
    /// <summary>
    /// Resource id copied from the FPVPManger record in setItemInfo; if that lookup returns null
    /// the previous value is kept.
    /// </summary>
    public int itemResId;
    /// <summary>
    /// Weapon id shown for this soldier; 0 makes TakeItem search the bag for a weapon and makes
    /// UpdateInfo show the tip instead of an icon.
    /// </summary>
    public int weaponGid;
    /// <summary>
    /// Written only by UpdateInfo from kofPanel.IsSoldierIsToken; TakeItem uses it to choose
    /// between adding and removing.
    /// </summary>
    public bool isSelected;

    public FFightPrepareKOF kofPanel;

    /// <summary>
    /// True when FPVPManger knows the soldier but FLansquenetManager has no record for it, as
    /// decided in UpdateInfo.
    /// </summary>
    public bool isFree = false;

    void Awake()
    {

    }

    void Start()
    {
        // Holding the skill icon shows the skill detail and releasing it hides it, through
        // OnPressed.
        UIEventListener.Get(skillIcon.gameObject).onPress = OnPressed;
    }

    public void setItemInfo(int index, int GId, int weaponID)
    {
        itemGId = GId;
        FTempLansquenetData data = FPVPManger.Instance.findLansData(GId);
        if (data != null)
        {
            itemResId = data.resId;
        }
        weaponGid = weaponID;

        // Scans the token slots in order. It stops without change at the first slot that already
        // holds this exact soldier. Otherwise, at the first slot whose soldier shares this resId,
        // it swaps in this soldier and weapon. Example: slot 0 holds gid 5 with resId 100 and this
        // entry is gid 7 with resId 100, so slot 0 is changed to gid 7.
        for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
        {
            if (itemGId == kofPanel.tokenSoldier[i].iLansID)
            {
                break;
            }

            FTempLansquenetData soldierTempInfo = FPVPManger.Instance.findLansData(kofPanel.tokenSoldier[i].iLansID);
            // With no FPVPManger record for this soldier, data is null and no slot is ever
            // swapped.
            if (data != null && soldierTempInfo != null && data.resId == soldierTempInfo.resId)
            {
                kofPanel.HandleKOFChangeReq(i, itemGId, weaponGid);
                break;
            }
        }

        UpdateInfo();
    }

    public void AddtoSkillitem()
    {
        // Passes -1 as the weapon argument.
        kofPanel.AddToSoldier(itemGId, -1);
    }

    /// <summary>
    /// Toggles lineup membership. An unselected soldier goes into the first empty token slot; a
    /// selected one is removed by its global id.
    /// </summary>
    public void TakeItem()
    {

        if (!isSelected)
        {
            // 首先判断下是否满员
            if (kofPanel.isFullTokenSoldier())
            {
                // 最大参战士兵数量为{0}
                string str = string.Format(FTableMgr.Instance.GetPopMsgStr(700554), StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, str);
                return;
            }

            // Requests are ignored while kofPanel reports a soldier in flight, so a second click
            // cannot overlap the first.
            if (kofPanel.isSoldierFlying)
                return;

            //替换武器
            int emptyIdx = kofPanel.GetEmptySoldierIndex();
            int weaponID = weaponGid;

            // With no weapon equipped, picks the strongest owned weapon whose type equals the
            // soldier's item subtype. Weapons already held by a token soldier, or set as
            // kofSubWeaponID, are skipped. Because power only rises when a weapon is selected, a
            // stronger equipped weapon does not raise the bar. Example: A (400), B (500, equipped)
            // and C (450) give C.
            if (weaponID == 0)
            {
                //没有装备武器，查找背包最高攻击的该类武器替换
                TD.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(itemResId);
                if (itemInfo != null)
                {
                    List<int> weapons = StorageModule.Instance.GetOwnWeaponList();
                    WeaponDetail_TssSdt selected = null;
                    // Starts at 0 and the test is strictly greater, so weapons with 0 power are
                    // never chosen and on a tie the earlier list entry wins.
                    int power = 0;
                    for (int index = 0; index < weapons.Count; index++)
                    {
                        WeaponDetail_TssSdt weapon = FWeaponUtil.Instance.GetWeaponDetail(weapons[index]);
                        if (weapon == null) continue;

                        int weaponPower = FWeaponUtil.Instance.GetWeaponBattlePower(weapon, 0, 0, 0);
                        if (FWeaponUtil.Instance.GetWeaponType(weapon) == itemInfo.iSubType && weaponPower > power)
                        {
                            bool isEquiped = false;
                            for (int i = 0; i < FPVPManger.Instance.tokenSoldier.Count; i++)
                            {
                                if (FPVPManger.Instance.tokenSoldier[i].iLansWeaponID == weapons[index])
                                {
                                    isEquiped = true;
                                    break;
                                }
                            }

                            if (weapons[index] == FPVPManger.Instance.kofSubWeaponID)
                            {
                                isEquiped = true;
                            }

                            if (isEquiped) continue;
                            
                            selected = weapon;
                            power = weaponPower;
                        }
                    }
                    // If nothing matched, weaponID stays 0 and the change request is sent without
                    // a weapon.
                    if (selected != null)
                    {
                        weaponID = selected.iId;
                    }
                }
            }

            kofPanel.HandleKOFChangeReq(emptyIdx, itemGId, weaponID);
        }
        else
        {
            // Removal is also blocked while a soldier is flying.
            if (kofPanel.isSoldierFlying)
                return;

            kofPanel.RemoveTokenSoldiers(itemGId);
        }
    }

    public void OnClickChangeWeapon()
    {
        FDebug.Log("replace button clicked! weaponid" + weaponGid);

        if (FFrontEndHUD.Instance != null)
        {
            // Clears the panel's refresh flag before leaving, so that panel does not redraw while
            // the weapon selection screen is open.
            if (kofPanel)
                kofPanel.isNeedRefresh = false;
            // The select pane is told both the mode and this soldier's global id, so the chosen
            // weapon can be tied back to this soldier.
            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_KOF_Change, itemGId);
            // 跳转到选择武器页面

            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState), null);
        }
    }

    public void OnPressed(GameObject go, bool isPress)
    {
        if (isPress)
        {
            kofPanel.ShowSkillDetail(itemResId);
        }
        else
        {   
            kofPanel.HideSkillDetail();
        }
    }

    /// <summary>
    /// Rebuilds every visual from itemGId and weaponGid and also recomputes isFree and isSelected,
    /// so it must run after either id changes.
    /// </summary>
    public void UpdateInfo()
    {
        if (itemGId > 0)
        {
            FTempLansquenetData lansquenetData = FPVPManger.Instance.findLansData(itemGId);

            if (FLansquenetManager.Instance.FindLansquenetData(itemGId, 0) == null &&
                lansquenetData != null)
            {
                isFree = true;

                if (freeIcon)
                    freeIcon.gameObject.SetActive(true);
            }
            else
            {
                isFree = false;

                if (freeIcon)
                    freeIcon.gameObject.SetActive(false);
            }

            if (lansquenetData != null)
            {
                if (propIcon)
                {
                    FUICommon.SetItemIcon(lansquenetData.resId, propIcon, 0, null);
                }
                if (itemName)
                {
                    itemName.text = lansquenetData.roleName;
                }
                if (power)
                {
                    power.text = lansquenetData.attrCalculator.BattlePower.ToString();
                }
            }

            // Loads the weapon's 2D icon and reads req.asset right after Load; if no asset is
            // returned the texture is cleared. weaponIcon and txtWeaponTip are used without null
            // checks, so both must be assigned.
            WeaponDetail_TssSdt weaponDesc = FWeaponUtil.Instance.GetWeaponDetail(weaponGid);
            if (weaponDesc != null)
            {
                string weaponIconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponDesc.iResId, weaponDesc.iSkinAvatarId);

                FLoadReq req = FResourceMgr.CreateLoadReq(weaponIconPath);
                FResourceMgr.Instance.Load(req);
                if (req != null && req.asset != null)
                {
                    weaponIcon.mainTexture = req.asset as Texture;
                }
                else
                {
                    weaponIcon.mainTexture = null;
                }

                txtWeaponTip.gameObject.SetActive(false);
                weaponIcon.gameObject.SetActive(true);
                if (weaponPower)
                {
                    int power = FWeaponUtil.Instance.GetWeaponBattlePower(weaponDesc, 0, 0, 0);
                    weaponPower.text = power.ToString();
                }
            }
            else
            {
                // With no weapon the tip text replaces the icon and the power label reads 0.
                weaponIcon.gameObject.SetActive(false);
                txtWeaponTip.gameObject.SetActive(true);
                if (weaponPower)
                {
                    weaponPower.text = "0";
                }
            }

            if (kofPanel.IsSoldierIsToken(itemGId, itemResId))
            {
                isSelected = true;
                selectedSprite.gameObject.SetActive(true);
            }
            else
            {
                isSelected = false;
                selectedSprite.gameObject.SetActive(false);
            }

            // Follows a chain of tables to find the skill icon: base record, then parallel key,
            // then parallel record, then its first entry, then that entry's first attribute id,
            // then the attribute's icon path. Any missing link returns early and leaves the
            // previous sprite name on skillIcon.
            TD.ResLansquenetBase data = FTableMgr.Instance.lansquenetBaseTable.FindRecord(itemResId);
            if (null == data) return;
            int parallelKey = FPVPUtil.GetLansParallelKey(data);
            TD.ResParallel recordParallel = FTableMgr.Instance.parallelTable.FindRecord(parallelKey);
            if (null == recordParallel) return;
            TD.Parallels addition = recordParallel.astParallels[0];
            if (null == addition) return;
            TD.ResParallelAttr parallelAattr = FTableMgr.Instance.parallelAttrTable.FindRecord(addition.ParallelIDs[0]);
            if (null == parallelAattr) return;
            skillIcon.spriteName = FTableMgr.BytesToString(ref parallelAattr.szIconPath);
           
        }
    }
}

/// <summary>
/// Vehicle stage preparation screen; it registers itself on the HUD in Awake and clears that
/// reference in OnDestroy.
/// </summary>
public class FFightPrepareVehicle : MonoBehaviour, IEventListener
{
    public UILabel vehicleNameLabel;
    public UILabel vehicleDescLabel;
    public UILabel weaponNameLabel;
    public UILabel weaponDescLabel;
    public UILabel LabelBlessing;
    public GameObject BllessingObject;
    public UILabel BlessingDesc;
    public UILabel BlessingPrice;
    //点击购买祝福包效果
    public GameObject buyBlessEffectGo;

    /// <summary>
    /// Grid that holds the entries built by LoadItemPrefab; Reposition is called after entries are
    /// added or hidden.
    /// </summary>
    public UIGrid itemRoot;
    public GameObject ItemObject;

    /// <summary>
    /// Set by MoveSpriteFromClickToBottom and read by MoveEndCallback when the flight tween ends.
    /// </summary>
    FFightPrepareItem nowClickItem;

    /// <summary>
    /// Bottom carried-item slots; UpdateCarriedItem fills the first three, and OnClickBottomItem
    /// tells them apart by object name.
    /// </summary>
    public UITexture[] showItemList;
    public UITexture MoveTexture;
    public Transform ButtonStartGame;
    /// <summary>
    /// Null until the first Init, which is why OnDisable checks it.
    /// </summary>
    List<FFightPrepareItem> PrepareItemList;
    FFrontEndHUD mHud;
    /// <summary>
    /// Cleared by Init, Show and MoveEndCallback; nothing in this class sets it to true.
    /// </summary>
    public bool isItemFlying = false;

    // Use this for initialization
    void Awake()
    {
        // Registers with the HUD and the event dispatcher before hiding. The listeners therefore
        // stay attached while the screen is inactive, and OnFireEvent checks activeSelf.
        mHud = FFrontEndHUD.Instance;
        mHud.fightPrepareVehicle = this;

        AttachEvent();

        Hide();
    }

    void Start()
    {
        // Init is guarded by the initialized flag, so this call does nothing more than reset
        // isItemFlying if Show already ran it.
        Init();
    }

    void OnDisable()
    {
        if (PrepareItemList != null)
        {
            for (int i = 0; i < PrepareItemList.Count; i++)
            {
                PrepareItemList[i].HideClickEffect();
            }
        }
    }

    /// <summary>
    /// Skips a null prefab or config, or a config with no items. The entry gets the config's first
    /// item resId and the config id.
    /// </summary>
    void LoadItemPrefab(GameObject prefab, string assignName, int itemIdx, TD.ResShopCfg info)
    {
        if (prefab == null || info == null || info.iItemCount <= 0)
            return;
        GameObject go = Instantiate(prefab);
        // Setting transform.parent keeps the world transform, so the local position and scale are
        // reset below to sit the entry at the grid origin.
        go.transform.parent = itemRoot.transform;
        go.name = assignName;
        // The prefab must carry an FFightPrepareItem component, since the result is used without a
        // null check.
        FFightPrepareItem soldierSlot = go.GetComponent<FFightPrepareItem>();
        soldierSlot.setItemInfo(itemIdx, info.astItems[0].iResID, info.iID);
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        PrepareItemList.Add(soldierSlot);
    }

    bool initialized = false;

    void Init()
    {
        // Resets the flight flag on every call, even when the list was already built.
        isItemFlying = false;
        if (initialized)
            return;

        initialized = true;

        PrepareItemList = new List<FFightPrepareItem>();

        RecordTable<RSshopItem> allItems = FTableMgr.Instance.shopCfg;

        for (int index = 0; index < allItems.Count; index++)
        {
            RSshopItem item = allItems.GetRecord(index);
            // Keeps only shop records with these two field values. Each entry is named after its
            // table index, so record 12 becomes FFightPrepareItem12.
            if (item.chStoreType == 1 && item.iIsUseForSkill == 2)
            {
                string gameObjectName = "FFightPrepareItem" + index;
                LoadItemPrefab(ItemObject, gameObjectName, index, item);
            }
        }
        itemRoot.Reposition();

        for (int i = 0; i < showItemList.Length; i++)
        {
            UIEventListener.Get(showItemList[i].gameObject).onClick = OnClickBottomItem;
        }

        //更新祝福包信息
        int curBlessSysType = FGlobalPlayerData.Instance.GetBlessSysTypeOfCurrentLevel();
        // A negative bless type means the current level has none, and the price and description
        // labels are left as they are.
        if (curBlessSysType >= 0)
        {
            List<FShopItemInfo> infoList = FBusinessMgr.Instance.GetShopItemList(8);
            if (infoList != null)
            {
                // Takes the first shop entry whose subtype matches the level's bless type; if none
                // matches, only an error is logged.
                bool finded = false;
                for (int i = 0; i < infoList.Count; i++)
                {
                    if (infoList[i].cfg.chSubType == curBlessSysType)
                    {
                        finded = true;
                        if (BlessingPrice != null)
                        {
                            BlessingPrice.text = infoList[i].cfg.iPrice.ToString();
                        }

                        if (BlessingDesc != null)
                        {
                            BlessingDesc.text = FTableMgr.BytesToString(ref infoList[i].cfg.szDesc);
                        }

                        break;
                    }
                }

                if (!finded)
                {
                    FDebug.LogError("ShopItemInfo is not exist, subType=" + curBlessSysType);
                }
            }
        }
    }

    void OnEnable()
    {
        // The back button is rewired each time the screen becomes active, so leaving returns
        // through OnBtnBackClicked.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnBackClicked, FTableMgr.Instance.GetPopMsgStr(281));
    }

    void OnDestroy()
    {
        DetachEvent();

        // The HUD may already be gone during teardown, so its reference is cleared only if it
        // still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.fightPrepareVehicle = null;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Activating first lets OnEnable wire the back button. Init then runs so PrepareItemList
    /// exists before UpdateCarriedItem. If there is no vehicle data, the method returns before the
    /// labels, carried items or blessing are filled.
    /// </summary>
    public void Show()
    {
        if(buyBlessEffectGo)
            buyBlessEffectGo.SetActive(false);

        isItemFlying = false;

        gameObject.SetActive(true);

        Init();

        // Vehicle
        FTempVehicleData dataVehicle = FVehicleManager.Instance.GetVehicleData();

        if (dataVehicle == null)
        {
            FDebug.LogError("FFightPrepareVehicle vehicleData==null");
            return;
        }

        if (vehicleNameLabel)
        {
            // Example: a vehicle named Tank at level 3 shows as "[Tank] Lv3".
            vehicleNameLabel.text = "[" + dataVehicle.Name + "]" + " Lv" + dataVehicle.Level.ToString();
        }

        if (vehicleDescLabel)
        {
            vehicleDescLabel.text = FTableMgr.Instance.GetPopMsgStr(172) + " " + dataVehicle.GetPower(dataVehicle.Level);
        }

        // Weapon
        if (weaponNameLabel)
        {
            weaponNameLabel.text = "[" + FTableMgr.Instance.GetPopMsgStr(173) + "]";
        }

        if (weaponDescLabel)
        {
            weaponDescLabel.text = FTableMgr.Instance.GetPopMsgStr(139) + " " + dataVehicle.RocketDamage.ToString();
        }

        UpdateCarriedItem();

        BllessingObject.SetActive(false);
        UpdateBlessingInfo();

        if (MoveTexture)
        {
            MoveTexture.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The blessing block stays hidden unless the level has blessing info and the blessing table
    /// has a record for its id.
    /// </summary>
    public void UpdateBlessingInfo()
    {
        // 首先关闭，默认不开启祝福包，后续再判断
        if (BllessingObject != null)
        {
            BllessingObject.SetActive(false);
        }

        FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();
        if (blessingInfo == null)
        {
            return;
        }

        //获取祝福表配置
        TD.ResWarBlessingCfg warblessdesc = FTableMgr.Instance.warblesscfg.FindRecord((int)blessingInfo.iID);
        if (warblessdesc == null) return;

        if (BllessingObject != null)
        {
            BllessingObject.SetActive(true);
        }

        if (LabelBlessing != null)
        {
            // Appends the value formatted as a whole number and a percent sign, so a description
            // "Attack +" with value 15 shows "Attack +15%".
            LabelBlessing.text = string.Format("{0}{1:D1}%",
                FTableMgr.BytesToString(ref warblessdesc.szDesc), blessingInfo.iValue);
        }
    }

    public void OnBtnBackClicked()
    {
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Start is refused without a vehicle. If any storage is full, the player is asked whether to
    /// tidy storage or fight anyway. PushStageNull runs only on this direct path; the storage
    /// prompt's confirm branch calls GameStartReq_C2S without it.
    /// </summary>
    public void OnBtnStartClicked()
    {
        if (FVehicleManager.Instance.GetVehicleData() == null)
        {
            //还没有战车
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700049), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(102));
            return;
        }

        if (StorageModule.Instance.IsAnyStorageFull())
        {
            FPopMsgMgr.Instance.Show(500011,
            POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsStorageFullCall,
            FTableMgr.Instance.GetPopMsgStr(291), // "整理仓库"
            FTableMgr.Instance.GetPopMsgStr(208)); // "开始战斗"
            return;
        }

        FFrontEndHUD.Instance.uiStageCurtain.PushStageNull();
        GameStartReq_C2S();
    }

    void OnCheckIsStorageFullCall(bool isTrue)
    {
        // A true answer starts the game; any other answer switches to the storage screen in its
        // normal state.
        if (isTrue == true)
        {
            GameStartReq_C2S();
        }
        else
        {
            StorageStatePare storageStatePare = new StorageStatePare();
            storageStatePare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), storageStatePare);

            return;
        }
    }


    void DoEnterGame()
    {
        // Both flags are set before the HUD check, so they change even if the method returns at
        // the next step.
        FGlobalMiscData.Instance.bEnterFromFrontEnd = true;
        FGlobalPlayerData.Instance.InitLevelItems();

        if (!mHud)
            return;

        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        int curSection = FSection.GetSectionIDFromSublevelID(FGlobalMiscData.ProgressInfo.CurLevelID);
        FSection section = FSectionMgr.Instance.GetSection(curSection);
        if (subLevel != null && section != null)
        {
            // When the level's story is due, this screen and both side panels are hidden and the
            // story panel takes over. Otherwise the game is entered directly.
            if (FGlobalMiscData.ProgressInfo.IsLevelStoryShow(true, FGlobalMiscData.ProgressInfo.CurLevelID))
            {
                mHud.storyPanel.gameObject.SetActive(true);

                this.gameObject.SetActive(false);


                if (mHud.leftBottomPanel)
                    mHud.leftBottomPanel.SetActiveState(false);
                if (mHud.leftTopPanel)
                    mHud.leftTopPanel.SetActiveState(false);

                mHud.storyPanel.ShowStory(FGlobalMiscData.ProgressInfo.CurLevelID);
            }
            else
            {
                FGlobalMiscData.Instance.EnterGameInner();
            }
        }
        else
        {
            FDebug.LogError("Load Level is null.");
        }
    }

    /// <summary>
    /// Checks storage, the main role's lineup entry and the level record. It stops if the top panel
    /// is missing or reports too little power for the level cost. It then sends a start request
    /// holding only the main role and the carried skill items. Each failed check logs or returns
    /// without sending anything.
    /// </summary>
    public void GameStartReq_C2S()
    {
        StorageModule storeMudule = StorageModule.Instance;
        if (storeMudule == null)
        {
            FDebug.LogError("storage is null");
            return;
        }

        PListDetail mainRole = storeMudule.GetPlayerWeaponTakenInfo(storeMudule.GetMainRoleGID());
        if (mainRole == null)
        {
            FDebug.LogError("main role is null");
            return;
        }

        TD.ResSubLevelDesc level = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (level == null)
        {
            FDebug.LogError("Level is null");
            return;
        }

        FGlobalMiscData.Instance.BeaconUploadVigorType = "PrepareVehicle";

        //验证体力值ENTER
        if (FFrontEndHUD.Instance.leftTopPanel == null ||
            FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(level.iCost) == false)
        {
            return;
        }

        protocol.CSGameStartReq req = new protocol.CSGameStartReq();
        req.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;

        req.astPlayList[0] = mainRole;
        req.iPlayListCount = 1;

        req.chItemCnt = 0;
        ELevelType eType;
        // Challenge mode wins over the sublevel's own type; a missing sublevel falls back to Pass,
        // and the chosen type selects which carried-item list is sent.
        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            eType = ELevelType.Challenge;
        }
        else
        {
            FSubLevel level1 = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (level1 == null)
                eType = ELevelType.Pass;
            else
                eType = level1.levelType;
        }
        // 获取当前携带的技能物品
        List<int> idList = StorageModule.Instance.GetSkillItems(eType);

        // Reads indexes 0 to 2 of idList, so that list must hold at least three entries. Empty ids
        // are skipped and chItemCnt only counts added items, so items are packed from index 0.
        // Example: ids 0, 301, 302 give two items at positions 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            if (idList[i] <= 0)
            {
                continue;
            }

            protocol.CSItemEntry item = new protocol.CSItemEntry();
            item.iResId = idList[i];
            // 如果物品是可转移由本地仓库提供，则携带且消耗instid
            FBaseProp prop = StorageModule.Instance.GetBaseItem(item.iResId);
            // If storage has no instance of the item, count and instance id keep their defaults
            // and only the resource id is sent.
            if (prop != null)
            {
                item.nCnt = (short)prop.count;
                item.iInstId = prop.gID;
            }

            req.astItems[req.chItemCnt] = item;
            req.chItemCnt++;
        }

        // Removing before adding keeps exactly one GiveTaskWeapon subscription however many times
        // a start is requested.
        storeMudule.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storeMudule.onWeaponAdded += FTaskManager.GiveTaskWeapon;

        // Same pattern for the response handler, so repeated start clicks do not make one response
        // run DoEnterGame twice.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_GAME_START_RSP, GameStartRsp_S2C);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_GAME_START_RSP, GameStartRsp_S2C);

        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_GAME_START_REQ, req);
    }

    public bool GameStartRsp_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        // The handler unregisters itself first, so it serves only the response to the request that
        // registered it.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_GAME_START_RSP, GameStartRsp_S2C);

        protocol.CSGameStartRsp rsp = pkg.stGameStartRsp;

        if (rsp == null)
        {
            FDebug.LogError("recv incorrect resp from server");
            return false;
        }

        // The already-in-game error is treated as handled and returns true without entering the
        // level.
        if (rsp.iEno == protocol.protocolMacros.PVE_ERR_ALREADY_IN_GAME)
        {
            return true;
        }

        if (rsp.iEno != 0)
        {
            // Other errors show a tip only if the popup table has a type for that error code;
            // either way the method returns false.
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2);
            }
            return false;
        }

        // The response sequence number is stored as the battle id before entering the game.
        FGlobalMiscData.Instance.BattleId = rsp.ullTCPSequency;

        DoEnterGame();

        return true;
    }

    public void OnClickUpgradeVehicle()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleUpgradeState));
    }

    public void OnClickUpgradeWeapon()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleWeaponUpState));
    }
    
    public void OnClickBuyBlessing()
    {
        if (buyBlessEffectGo)
        {
            // Turning the effect off and on restarts it on every click.
            buyBlessEffectGo.SetActive(false);
            buyBlessEffectGo.SetActive(true);
        }

        // The tutorial event fires before the shop list is checked, so it is sent even when no
        // purchase follows.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UI_BUYBLESSING, null, null);

        List<FShopItemInfo> infoList = FBusinessMgr.Instance.GetShopItemList(8);
        if (infoList == null || infoList.Count <= 0)
        {
            FDebug.Log("BUY_TYPE_WAR_BLESSING is null");
            return;
        }

        int curBlessSysType = FGlobalPlayerData.Instance.GetBlessSysTypeOfCurrentLevel();
        if (curBlessSysType >= 0)
        {
            bool finded = false;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].cfg.chSubType == curBlessSysType)//该条目是否在表中
                {
                    finded = true;
                    // Buys one unit of the first shop entry whose subtype matches the level's
                    // bless type, using that entry's shop type, id, price and price type.
                    FBusinessMgr.Instance.HandleBuyReq(infoList[i].cfg.chShopType, infoList[i].cfg.iID, infoList[i].cfg.iPrice, infoList[i].cfg.chPriceType, 1);
                    break;
                }
            }

            if (!finded)
            {
                FDebug.LogError("ShopItemInfo is not exist, subType=" + curBlessSysType);
            }
        }
    }

    /// <summary>
    /// Same lookup as UpdateBlessingInfo, but it logs a missing table record. It also scales the
    /// label from 10 times down to normal size over 0.3 seconds with a bounce, then plays the
    /// effect.
    /// </summary>
    public void ShowWarBlessing()
    {
        if (BllessingObject != null)
        {
            BllessingObject.SetActive(false);
        }

        FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();

        if (blessingInfo == null) return;

        TD.ResWarBlessingCfg blessitem = FTableMgr.Instance.warblesscfg.FindRecord((int)blessingInfo.iID);
        if (blessitem == null)
        {
            FDebug.LogError("bless item is not exist, id=" + blessingInfo.iID);
            return;
        }

        if (BllessingObject != null)
        {
            BllessingObject.SetActive(true);
        }

        if (LabelBlessing)
        {
            LabelBlessing.text = string.Format("{0}{1:D1}%",
                FTableMgr.BytesToString(ref blessitem.szDesc), blessingInfo.iValue);

            //表格渐变动画
            LabelBlessing.transform.localScale = new Vector3(10, 10, 1);
            TweenScale script = TweenScale.Begin(LabelBlessing.gameObject, 0.3f, Vector3.one);
            if (script)
            {
                script.method = UITweener.Method.BounceIn;
            }
        }

        //特效
        PlayBlessingEffect();
    }

    void PlayBlessingEffect()
    {
        // The effect is anchored on the start button and is skipped when the top panel is absent.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.PlayBlessingEffect(ButtonStartGame);
    }
    #region 事件监听

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.CarriedItem_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.WARBLESS_CHANGE);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.CarriedItem_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.WARBLESS_CHANGE);
    }


    /// <summary>
    /// Events are handled only while this object is active; returning true marks the event as
    /// handled and false passes it on.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == GameLogicEventDefs.CarriedItem_Change
            && this.gameObject.activeSelf == true)
        {
            UpdateCarriedItem();
            return true;
        }
        else if (key == GameLogicEventDefs.WARBLESS_CHANGE
            && this.gameObject.activeSelf == true)
        {
            ShowWarBlessing();
            return true;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion


    /// <summary>
    /// Hides entries whose skill is switched off and refreshes the rest, then fills the bottom
    /// slots from the vehicle carried-item list. Slots beyond that list's length keep their old
    /// icons. PrepareItemList must already be built by Init.
    /// </summary>
    public void UpdateCarriedItem()
    {
        for (int i = 0; i < PrepareItemList.Count; i++)
        {
            if (!CheckSkillItem(PrepareItemList[i].itemResId))
            {
                PrepareItemList[i].gameObject.SetActive(false);
                continue;
            }

            PrepareItemList[i].gameObject.SetActive(true);
            PrepareItemList[i].UpdateInfo();
        }

        itemRoot.Reposition();

        List<int> ids=StorageModule.Instance.GetSkillItems(ELevelType.Vehicle);
        for (int i =0;i < 3;i++)
        {
            if (i < ids.Count) {
                FUICommon.SetItemIcon(ids[i], showItemList[i], 0, null);
            }
        }
    }

    /// <summary>
    /// nowClickItem is recorded before the bottom index is range-checked, so an out-of-range index
    /// leaves it set without starting a flight.
    /// </summary>
    public void MoveSpriteFromClickToBottom(FFightPrepareItem clickItem, int bottomIndex)
    {
        if (clickItem == null) return;

        nowClickItem = clickItem;
        //来源技能ICON
        Vector3 VerFrom = clickItem.propIcon.transform.position;
        //目标的位置
        if (showItemList.Length <= bottomIndex)
            return;
        Vector3 VerTarget = showItemList[bottomIndex].transform.position;

        FUICommon.SetItemIcon(clickItem.itemResId, MoveTexture, 0, null);

        MoveTexture.gameObject.SetActive(true);

        TweenPosition tp = FUICommon.MoveToWorldtype(MoveTexture.transform, VerFrom, VerTarget, 0.2f);
        // The finish callback is added as one-shot, so each flight triggers MoveEndCallback once.
        EventDelegate.Add(tp.onFinished, MoveEndCallback, true);
    }

    public void MoveEndCallback()
    {
        isItemFlying = false;

        if (MoveTexture)
        {
            MoveTexture.gameObject.SetActive(false);
        }

        // The clicked entry is added to the carried items only after the flight ends.
        if (nowClickItem)
        {
            nowClickItem.AddtoSkillitem();
        }
    }

    public void OnClickBottomItem(GameObject object1) //object 点击的对象
    {
        // Slots named icon02 and icon03 map to indexes 1 and 2; any other name maps to index 0.
        int index = 0;

        if (object1.name == "icon02")
        {
            index = 1;
        }
        else if (object1.name == "icon03")
        {
            index = 2;
        }

        List<int> skillids= StorageModule.Instance.GetSkillItems(ELevelType.Vehicle);
        int skillID = 0;
        if (index < skillids.Count)
        {
            skillID = skillids[index];
        }

        // An empty or missing slot id shows a tip instead of calling any entry.
        if (skillID == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(288), 2);
            return;
        }

        // Every entry with the matching resource id gets TakeItem, not just the first.
        for (int j = 0; j < PrepareItemList.Count; j++)
        {
            if (PrepareItemList[j].itemResId == skillID)
            {
                PrepareItemList[j].TakeItem();
            }
        }
    }

    /// <summary>
    /// Item subtypes 10, 9 and 8 are each gated by their own system access switch and hidden when
    /// it is disabled. Items with no local description, or any other subtype, count as available.
    /// </summary>
    private bool CheckSkillItem(int nResID)
    {
        TD.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(nResID);
        if (itemInfo != null)
        {
            if (itemInfo.iSubType == 10)//火箭推进器
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_VehicleJXKR) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (itemInfo.iSubType == 9)//自爆小蜜蜂
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_VehicleZJXB) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (itemInfo.iSubType == 8)//空中支援
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_VehicleKZZY) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
        }

        return true;
    }
}
