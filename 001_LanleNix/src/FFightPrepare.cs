/*
 * Drives the pre-battle preparation screen: it builds one row per skill-shop entry once, shows the
 * carried weapons, the level's blessing and the revive item, and sends button presses on to
 * purchases or front-end state changes. Awake registers the component with the HUD singleton,
 * subscribes to dispatcher events and deactivates the object, so Start, and with it Init, runs
 * only on the first activation and then calls Show. Show recomputes everything that depends on the
 * current game mode, and UpdateCarriedItem is the shared refresh path reached from Show and from
 * the item-update event; it reads PrepareItemList, which Init fills. The revive item's buy-one or
 * buy-ten mode lives in the static FGlobalMiscData.MultiPveBuyReliveBiTypeId, so Init, the toggle
 * handlers and the buy handler all read and write that one value. Tutorial finger and bubble hints
 * are created on demand and held in private fields so that later calls can reuse, hide or drop
 * them.
 */
using System.Collections.Generic;
using protocol;
using tdrStruct;
using UnityEngine;

public class FFightPrepare : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Shop record id used when the revive item buy mode is BUY_ONE; GetReliveBiShopCfgByType and
    /// OnClickBuyReliveBi both map that mode to this id.
    /// </summary>
    public const int RELIVEBI_ONE_SHOP_ID = 50012;
    /// <summary>
    /// Shop record id used when the revive item buy mode is BUY_TEN, chosen by the same two methods
    /// as the one-item id.
    /// </summary>
    public const int RELIVEBI_TEN_SHOP_ID = 50013;

    /// <summary>
    /// Item resource id of the revive item, used to look up its name, set its icon and read the
    /// stored count shown on two labels.
    /// </summary>
    public const int RELIVEBI_RES_ID = 3201;
    public FUITeamWeaponSlot MainWeaponInfo;
    public FUITeamWeaponSlot SubWeaponInfo;
    public GameObject SubWeaponLock;
    public UILabel LabelBlessing;
    public GameObject BllessingObject;
    public UIButton ButtonBlessingItem;
    public UILabel BlessingDesc;
    public UILabel BlessingPrice;
    public GameObject btnStart;
    /// <summary>
    /// Replaced by a new list in Init and filled by LoadItemPrefab in sorted shop order, so index i
    /// matches the i-th skill-shop entry after sorting.
    /// </summary>
    public List<FFightPrepareItem> PrepareItemList;
    /// <summary>
    /// Bottom slot icons; Init binds each to OnClickBottomItem, UpdateCarriedItem fills the first
    /// three, and MoveSpriteFromClickToBottom uses one as the flight target.
    /// </summary>
    public UITexture[] showItemList;

    /// <summary>
    /// The int values are what FGlobalMiscData.MultiPveBuyReliveBiTypeId stores, so code compares
    /// that int against these members cast to int.
    /// </summary>
    public enum ReliveBiBuyTypeId : int
    {
        BUY_ONE = 0,
        BUY_TEN = 1
    }

    public UIGrid itemRoot;
    public GameObject ItemObject;
    public GameObject BlessingGO;
    public GameObject buyBlessEffectGO;

    public GameObject reLiveBiGO;
    public GameObject reLiveBiBuyBtn;
    public GameObject reLiveBiOneGo;
    public GameObject reLiveBiOneToggleOnGo;
    public GameObject reLiveBiOneToggleOffGo;
    public GameObject reLiveBiDownGo;
    public UILabel reLiveBiDownNum;
    public GameObject buyReLiveBiEffectGo;

    public UILabel reLiveBiDesc;
    public UILabel reLiveBiPrice;
    public UILabel reLiveBiName;
    public UILabel reLiveBiNum;
    public UITexture reLiveBiIcon;
    public UISprite reLiveBiPriceTypeSprite;

    public Transform ButtonStartGame;
    public GameObject ButtonEnsureGo;
    public UILabel ensureBtnLabel;
    public GameObject ButtonTeam;
    public UIScrollView scrollView;
    /// <summary>
    /// Shared icon that flies from a clicked row to a bottom slot; MoveEndCallback and Show both
    /// deactivate it.
    /// </summary>
    public UITexture MoveTexture;

    // 武器方案组件
    public FUIWeaponPlanGroup weaponPlanGroup;
    
    public FFightPrepareJumpLVItem jumplvItem;
    public FFightPrepareJumpLVTimesItem jumplvTimesItem;

    private FFrontEndHUD mHud;
    /// <summary>
    /// Local position of the scroll view captured in Init; ResetScrollViewPos moves the view back
    /// to it.
    /// </summary>
    private Vector3 baseScrollViewPos = Vector3.zero;
    /// <summary>
    /// Cleared in Init, in Show and when a flight tween ends in MoveEndCallback.
    /// </summary>
    public bool isItemFlying = false;
    /// <summary>
    /// Finger hint under the start button, created on first ShowTutorialTips and kept until
    /// DestroyTutorialTips.
    /// </summary>
    private GameObject _mTutorialHelp = null;
    /// <summary>
    /// Finger hint under the ensure button, destroyed by Unity five seconds after it is created.
    /// </summary>
    private GameObject _mTutorialPVEHelp = null;
    /// <summary>
    /// At most one bubble hint at a time; CreatePaopaoTips returns early while this is set and
    /// HidePaopaoTips clears it.
    /// </summary>
    private FUITutorialPaopao mUIPaopaoTips = null; 

    /// <summary>
    /// Runs before Start; the HUD back-reference lets other code reach this screen through
    /// FFrontEndHUD.Instance.fightPrepare.
    /// </summary>
    void Awake()
    {
        mHud = FFrontEndHUD.Instance;

        if (mHud != null)
        {
            mHud.fightPrepare = this;
        }

        AttachEvent();
        // Deactivating here means Start, and so Init, waits until some caller activates the object
        // for the first time.
        Hide();
    }
    void Start()
    {
        Init();
        Show();
    }
    /// <summary>
    /// Clears click effects on every row whenever the screen is deactivated, Hide included.
    /// </summary>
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
    /// Detaches the same six events AttachEvent registered and clears the HUD back-reference so it
    /// does not point at a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.fightPrepare = null;
        }
    }
    
    /// <summary>
    /// Clones the row template, parents it under the grid and passes the first item of the shop
    /// entry's astItems as the row's resource id, so each entry needs at least one item.
    /// </summary>
    void LoadItemPrefab(GameObject prefab, string assignName, int itemIdx, ResShopCfg info)
    {
        GameObject item = Instantiate(prefab);
        item.SetActive(true);
        // Assigning transform.parent keeps the world position in Unity, which is why local
        // position and scale are reset to zero and one below.
        item.transform.parent = itemRoot.transform;
        item.name = assignName;
        FFightPrepareItem itemScript = item.GetComponent<FFightPrepareItem>();
        itemScript.setItemInfo(itemIdx, info.astItems[0].iResID, info.iID);
        
        item.transform.localPosition = new Vector3(0, 0, 0);
        item.transform.localScale = new Vector3(1, 1, 1);        

        PrepareItemList.Add(itemScript);
    }

    /// <summary>
    /// Runs once from Start; the rows it creates are never rebuilt later, and Show only toggles and
    /// refreshes them.
    /// </summary>
    private void Init()
    {
        UIEventListener.Get(reLiveBiOneGo).onClick = OnToggleReliveTypeClick;
        isItemFlying = false;
        // A fresh list here drops any serialized entries, so PrepareItemList holds only the rows
        // this method clones.
        PrepareItemList = new List<FFightPrepareItem>();
        RecordTable<ResShopCfg> shoplist = FTableMgr.Instance.shopCfg;

        List<ResShopCfg> itemShopList = new List<ResShopCfg>();
        for (int i = 0; i < shoplist.Count; i++)
        {
            ResShopCfg shopinfo = shoplist.GetRecord(i);
            // Only shop records with store type 1 that are flagged for skill use become
            // preparation rows.
            if (shopinfo.chStoreType == 1 && shopinfo.iIsUseForSkill == 1)
            {
                itemShopList.Add(shopinfo);
            }
        }
 
        // Sorts ascending by iFightPrepareOrder through CompareFightPrepareOrder; List.Sort is not
        // stable, so entries with equal order may come out in any relative order.
        itemShopList.Sort(CompareFightPrepareOrder);
        for (int i = 0; i < itemShopList.Count; i++)
        {
			// Rows are named FFightPrepareItem0, FFightPrepareItem1 and so on, following the
			// sorted position.
			string gbName = "FFightPrepareItem" + i.ToString();
            LoadItemPrefab(ItemObject, gbName, i, itemShopList[i]);
        }

        // Lays out the new grid children at once; Show later restacks only the active rows through
        // RePosItems.
        itemRoot.Reposition();

        for (int i = 0; i < showItemList.Length; i++)
        {
            UIEventListener.Get(showItemList[i].gameObject).onClick = OnClickBottomItem;
        }

        if (scrollView != null)
        {
            // Stored before any scrolling so ResetScrollViewPos has a fixed base position.
            baseScrollViewPos = scrollView.transform.localPosition;
        }

        // Shows the revive item for the buy mode kept from earlier, for example BUY_TEN if the
        // player last picked ten.
        UpdateReliveBi(FGlobalMiscData.MultiPveBuyReliveBiTypeId);

        // The on and off markers are exact opposites, so exactly one is visible when both objects
        // exist.
        if (null != reLiveBiOneToggleOnGo && null != reLiveBiOneToggleOffGo)
        {
            reLiveBiOneToggleOnGo.SetActive(FGlobalMiscData.MultiPveBuyReliveBiTypeId == (int)ReliveBiBuyTypeId.BUY_ONE);
            reLiveBiOneToggleOffGo.SetActive(FGlobalMiscData.MultiPveBuyReliveBiTypeId != (int)ReliveBiBuyTypeId.BUY_ONE);
        }
    }
    
    /// <summary>
    /// A negative subtype from GetBlessSysTypeOfCurrentLevel means the level has no blessing, and
    /// the labels are left as they are.
    /// </summary>
    void InitBattleBlessInfo()
    {
        int subTypeOfBless = FGlobalPlayerData.Instance.GetBlessSysTypeOfCurrentLevel();
        if (subTypeOfBless >= 0)
        {
            List<FShopItemInfo> shopItemList = FBusinessMgr.Instance.GetShopItemList((int)ResShopShopTypeOfChar._SHOP_TYPE_WAR_BLESSING_);
            // With no war-blessing shop list the labels stay unchanged and nothing is logged.
            if (shopItemList == null) return;

            bool isExist = false;
            for (int i = 0; i < shopItemList.Count; i++)
            {
                // The first shop entry whose subtype matches the level's blessing supplies the
                // price and description; later matches are ignored.
                if (shopItemList[i].cfg.chSubType == subTypeOfBless)
                {
                    isExist = true;
                    if (BlessingPrice != null)
                    {
                        BlessingPrice.text = shopItemList[i].cfg.iPrice.ToString();
                    }
                    if (BlessingDesc != null)
                    {
                        BlessingDesc.text = FTableMgr.BytesToString(ref shopItemList[i].cfg.szDesc);
                    }
                    break;
                }
            }

            // Reached when the shop list has no entry for the level's subtype; the labels keep
            // whatever text they had.
            if (!isExist) FDebug.LogError("ShopItemInfo is not exist, subType=" + subTypeOfBless);
        }
    }
    
    /// <summary>
    /// Maps buy mode 0 to the one-item shop record and 1 to the ten-item record; any other value
    /// logs an error and returns null.
    /// </summary>
    private ResShopCfg GetReliveBiShopCfgByType(int reliveBiType)
    {
        ResShopCfg resShopCfg = null;
        switch (reliveBiType)
        {
            case (int)ReliveBiBuyTypeId.BUY_ONE:
            {
                resShopCfg = FTableMgr.Instance.shopCfg.FindRecord(RELIVEBI_ONE_SHOP_ID);
            }
                break;
            case (int)ReliveBiBuyTypeId.BUY_TEN:
            {
                resShopCfg = FTableMgr.Instance.shopCfg.FindRecord(RELIVEBI_TEN_SHOP_ID);
            }
                break;
            default:
            {
                FFileLogger.LogError("FFightprepare::GetReliveBiShopCfgByType() error buy relivebi type id：" + FGlobalMiscData.MultiPveBuyReliveBiTypeId);
            }
                break;
        }

        return resShopCfg;
    }

    // 初始化丹药信息
    private void UpdateReliveBi(int reliveBiType)
    {
        // Returns without touching any label when the shop record for the mode is missing, so the
        // panel keeps the previous mode's text.
        ResShopCfg priceCfg = GetReliveBiShopCfgByType(reliveBiType);
        if (null == priceCfg)
        {
            FFileLogger.LogError("FFightPrepare::InitReliveBi() relivebi's resShopCfg is null");
            return;
        }

        // The name comes from the item table by resource id, so it stays the same for both buy
        // modes, while price and description come from the mode's shop record.
        if (null != reLiveBiName)
        {
            ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(RELIVEBI_RES_ID);
            if (null != itemInfo)
            {
                reLiveBiName.text = FTableMgr.BytesToString(ref itemInfo.szItemName);
            }
        }

        if (null != reLiveBiPrice)
        {
            string priceStr = priceCfg.iPrice.ToString();
            reLiveBiPrice.text = priceStr;
        }

        if (null != reLiveBiPriceTypeSprite)
        {
            // Price type 1 selects the gold icon and every other price type the diamond icon.
            string spriteName = (priceCfg.chPriceType == 1) ? "T_Icon_Gold_01" : "T_Icon_Diamond_01";
            reLiveBiPriceTypeSprite.spriteName = spriteName;
        }

        if (null != reLiveBiDesc)
        {
            string desc = FTableMgr.BytesToString(ref priceCfg.szDesc);
            reLiveBiDesc.text = desc;
        }

        if (null != reLiveBiIcon)
        {
            FUICommon.SetItemIcon(RELIVEBI_RES_ID, reLiveBiIcon, 0);
        }

        if (null != reLiveBiNum)
        {
            int reliveBiCount = StorageModule.Instance.GetItemCount(RELIVEBI_RES_ID);
            // Counts above 999 are capped for display: 1200 shows "999+", while 999 shows "999".
            reLiveBiNum.text = (reliveBiCount > 999) ? "999+" : reliveBiCount.ToString();
        }

        if (null != reLiveBiDownNum)
        {
            int reliveBiCount = StorageModule.Instance.GetItemCount(RELIVEBI_RES_ID);
            reLiveBiDownNum.text = (reliveBiCount > 999) ? "999+" : reliveBiCount.ToString();
        }
    }

    /// <summary>
    /// Explicit comparisons give -1, 0 or 1 in ascending iFightPrepareOrder without subtracting, so
    /// large values cannot overflow.
    /// </summary>
    public int CompareFightPrepareOrder(ResShopCfg a, ResShopCfg b)
    {
        if (a.iFightPrepareOrder < b.iFightPrepareOrder)
        {
            return -1;
        }
        else if (a.iFightPrepareOrder > b.iFightPrepareOrder)
        {
            return 1;
        }
        return 0;
    }

	/// <summary>
	/// Runs on each activation, so the left-top panel's back button is rebound to this screen
	/// whenever it becomes visible.
	/// </summary>
	void OnEnable()
    {
        
		if (FFrontEndHUD.Instance.leftTopPanel != null)
		{
			// Hands the back callback and a title taken from pop message 281 to the shared panel.
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnBackClicked, FTableMgr.Instance.GetPopMsgStr(281),null);
		}
	}

    /// <summary>
    /// Also deactivates the row template; clones are activated one by one in LoadItemPrefab, so the
    /// template itself is never shown.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
        // The template must stay in the scene, because RePosItems uses its local position as the
        // top of the list.
        ItemObject.SetActive(false);
    }

    /// <summary>
    /// The mode-dependent setup runs before the object is activated, and the data refreshes run
    /// after it, in the order below.
    /// </summary>
    public void Show()
    {
        // Clears the festival start state, so only a new press of the start button sets it again.
        FFestivalManager.Instance.CurState = FFestivalManager.EStartGameState.None;
        
        // The plan group shows only when the access check for TYPE_SKILL_ReLiveCoin returns 0 and
        // the plan function is not disabled.
        if(weaponPlanGroup)
        {
            // 根据配置与开放情况显示/隐藏
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_ReLiveCoin) == 0
                && !FWeaponPlanMgr.Instance.IsFuncDisable())
            {
                weaponPlanGroup.gameObject.SetActive(true);
                weaponPlanGroup.ShowWeaponPlanGroup();
            }
            else
            {
                weaponPlanGroup.gameObject.SetActive(false);
            }
        }

        if (buyBlessEffectGO)
        {
            buyBlessEffectGO.SetActive(false);
        }

        if (buyReLiveBiEffectGo)
        {
            buyReLiveBiEffectGo.SetActive(false);
        }

        if (ButtonTeam)
        {
            // The team button is hidden during a team game.
            ButtonTeam.SetActive(!FGlobalMiscData.Instance.IsTeamGame());
        }

        InitBtnStartGame();
        InitBattleBlessInfo();

        isItemFlying = false;
        // The blessing panel is hidden in PVP and festival modes; both revive panels appear only
        // in team PVE mode.
        BlessingGO.SetActive(!(FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsFestivalMode()));
        reLiveBiGO.SetActive(FGlobalMiscData.Instance.IsTeamPVEMode());
        reLiveBiDownGo.SetActive(FGlobalMiscData.Instance.IsTeamPVEMode());
        if(jumplvItem)
        {
            // The jump-level item shows when skipping is not locked and either a challenge is
            // running in challenge mode or the new challenge mode is on; the times item below uses
            // the same test with its own disable flag.
            if(!FGlobalMiscData.Instance.IsSkipChlgLock && ((FChallengeManager.IsChlging && FGlobalMiscData.Instance.IsChlgMode()) || FGlobalMiscData.Instance.IsChallengeNewMode()))
            {
                jumplvItem.Show();
            }
            else
            {
                jumplvItem.Hide();
            }
        }
        if (jumplvTimesItem)
        {
            if (!FGlobalMiscData.Instance.IsSkipChlgTimesDisable && ((FChallengeManager.IsChlging && FGlobalMiscData.Instance.IsChlgMode()) || FGlobalMiscData.Instance.IsChallengeNewMode()))
            {
                jumplvTimesItem.Show();
            }
            else
            {
                jumplvTimesItem.Hide();
            }
        }
        FFileLogger.Log("[FFEFightPrepare]::Show");
        // Activation here triggers OnEnable, which rebinds the back button, and on the first
        // activation Start then runs Init and Show once more.
        this.gameObject.SetActive(true);
        UpdateWeaponInfo();
        UpdateCarriedItem();
        UpdateBlessingInfo();
        // Must follow UpdateCarriedItem, which may hide rows; RePosItems stacks only the rows that
        // are still active.
        RePosItems(itemRoot.transform);
        // Toggling the scroll view off and on makes its components go through OnDisable and
        // OnEnable, so they recompute after the rows moved.
        RefreshScrollView();
        MoveTexture.gameObject.SetActive(false);
        HidePVETutorialFingerTips();
        HidePaopaoTips();
    }

    /// <summary>
    /// Without a weapon setting for the main role both weapon slots keep their previous display.
    /// </summary>
    void UpdateWeaponInfo()
    {
        int gid = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail setting = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (setting != null)
        {
            if (MainWeaponInfo)
            {
                MainWeaponInfo.SetWeaponInfo(setting.iMainHandID);
            }
            if (SubWeaponInfo)
            {
                // The sub-weapon lock is shown unless the sub-select access state is FSAS_NONE.
                SubWeaponLock.SetActive(!(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect) ==
                    FSysAccessController.AccessState.FSAS_NONE));
                SubWeaponInfo.SetWeaponInfo(setting.iOffHandID);
            }
        }
    }

    /// <summary>
    /// Deactivates and reactivates the scroll view object only when it exists; nothing else about
    /// the view changes.
    /// </summary>
    void RefreshScrollView()
    {
        if (scrollView != null)
        {
            scrollView.gameObject.SetActive(false);
            scrollView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Exactly one of the ensure and start buttons ends up active: team PVE and PVP use the ensure
    /// button, every other mode uses the start button.
    /// </summary>
    void InitBtnStartGame()
    {
        // In team PVE the ensure label reads pop message 100 while in an invite and 775 otherwise;
        // PVP also uses 100.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            if (FTeamPVEMgr.Instance.IsInTeamPVEInvite)
            {
                if (ensureBtnLabel)
                {
                    ensureBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(100);
                }

                ButtonEnsureGo.SetActive(true);
                ButtonStartGame.gameObject.SetActive(false);
            }
            else
            {
                if (ensureBtnLabel)
                {
                    ensureBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(775);
                }

                ButtonEnsureGo.SetActive(true);
                ButtonStartGame.gameObject.SetActive(false);
            }
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (ensureBtnLabel)
            {
                ensureBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(100);
            }

            ButtonEnsureGo.SetActive(true);
            ButtonStartGame.gameObject.SetActive(false);
        }
        else
        {
            // Non-team, non-PVP modes go through OnBtnStartClicked instead of OnBtnEnsureClicked.
            ButtonEnsureGo.SetActive(false);
            ButtonStartGame.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stacks the active children downward from the template's position, one cellHeight apart,
    /// skipping hidden rows so they leave no gaps.
    /// </summary>
    private void RePosItems(Transform items)
    {
        int activeItemIndex = 0;
        foreach (Transform item in items)
        {
            if (item.gameObject.activeSelf)
            {
                // For example, with cellHeight 100 the third active row sits at the template's y
                // minus 200.
                item.localPosition = ItemObject.transform.localPosition + new Vector3(0, -itemRoot.cellHeight * activeItemIndex, 0);
                ++activeItemIndex;
            }
        }

        itemRoot.Reposition();
    }

    /// <summary>
    /// Moves the scroll view back to its base position while adding the same distance to the
    /// panel's clip offset.
    /// </summary>
    void ResetScrollViewPos()
    {
        if (scrollView != null)
        {
            scrollView.Press(true);

            Vector2 offest = scrollView.panel.clipOffset;
            // If the view sits at y 120 and the base is 100, the clip offset's y grows by 20 as
            // the transform moves down by 20.
            offest.y = offest.y + (scrollView.transform.localPosition.y - baseScrollViewPos.y);
            scrollView.panel.clipOffset = offest;

            scrollView.transform.localPosition = baseScrollViewPos;
        }
    }

    /// <summary>
    /// Hides the blessing object first and shows it again only when both the level's blessing info
    /// and its table record exist.
    /// </summary>
    public void UpdateBlessingInfo()
    {
        if (BllessingObject != null)
        {
            BllessingObject.SetActive(false);
        }

        FBlessingInfo blessinginfo = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();
        if (blessinginfo == null)
        {
            return;
        }

        tdrStruct.ResWarBlessingCfg warblesscfg = FTableMgr.Instance.warblesscfg.FindRecord((int)blessinginfo.iID);
        if (warblesscfg == null)
        {
            return;
        }

        if (BllessingObject != null)
        {
            BllessingObject.SetActive(true);
        }

        if (LabelBlessing != null)
        {
            // D1 pads the value to at least one digit, so a value of 15 appends "15%" directly
            // after the description text.
            LabelBlessing.text = string.Format("{0}{1:D1}%", FTableMgr.BytesToString(ref warblesscfg.szDesc), blessinginfo.iValue);
        }
    }

    // 返回
    public void OnBtnBackClicked()
    {
        // Leaves the current front-end state, going back to whatever state came before.
        FFEStateManager.Instance.ExitState();
    }

    // 回主页
    public void OnBtnHomeClicked()
    {
        // Replaces the current state with the main page.
        FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState));
    }

    // 开始游戏
    public void OnBtnStartClicked()
    {
        // 是否存在武器过期场景
        int uniqueInstiId = FUIActorUtil.Instance.CheckTeamValid();
        // The main role check runs only when CheckTeamValid returns a nonzero id; if that id is
        // the main role GID, the expired weapon popup is shown and the start
        // is cancelled.
        if (0 != uniqueInstiId)
        {
            // The check uses the main role's GID, the same one used for the weapon slots.
            int gid = StorageModule.Instance.GetMainRoleGID();
            if (uniqueInstiId == gid)
            {
                FPopMsgMgr.Instance.Show(999, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
                return;
            }
        }

        // The modes are tested in order (expedition, festival, PVP, then the default), and each
        // branch returns, so only one start path runs.
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            FGameRoot.Instance.expeditionMgr.StartGame();
            return;
        }
        
        if (FFestivalManager.IsFestivaling)
        {
            if (FFestivalManager.Instance != null)
            {
                FFestivalManager.Instance.StartGame(FFestivalManager.EStartGameState.FightPrepare);
            }
            
            return;
        }

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            FFEStateManager.Instance.ExitState();
            return;
        }

        // Uses the stage curtain fade when the HUD and curtain exist and falls back to a direct
        // state replacement otherwise.
        if (mHud != null && mHud.uiStageCurtain != null)
        {
            mHud.uiStageCurtain.ReplaceStageFade(typeof(FFEHireFriendState));
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEHireFriendState));
        }

        // The arena tutorial event fires only on this default path, after the state change was
        // requested.
        FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_PLAYERARENA_FORSHOW);
    }

    public void OnBtnEnsureClicked()
    {
        // Every exception in this handler is logged rather than passed on, so a failed step leaves
        // the screen open.
        try
        {
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                FFEStateManager.Instance.ExitState();
                return;
            }

            // Carried skill items are stored before the weapon and network checks, so they are
            // saved even if a later check stops the start.
            StorageModule.Instance.StoreCarriedSkillItem();
            if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
            {
                return;
            }

            // A network delay at or above the team PVE ban value blocks matching with tip 700125.
            if (FPVPManger.Instance.GetNetDelay() >= FTeamPVEMgr.Instance.netDelayBan)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700125), 2, 0, 0);
                return;
            }

            // Outside an invite the handler checks the closed state and the level's entry rules
            // before it matches; inside an invite it exits the state.
            if (FTeamPVEMgr.Instance.IsInTeamPVEInvite == false)
            {
                if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2, 0, 0);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_INTELLECT_PVEONLY, TutorialDoingState.WRONG);
                    return;
                }

                if (false == FTeamPVEMgr.Instance.IsCanEnterLevel(FTeamPVEMgr.Instance.curMapID))
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_INTELLECT_PVEONLY, TutorialDoingState.WRONG);
                    return;
                }
                FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_INTELLECT_PVEONLY, TutorialDoingState.NORMAL);
                // With the multi-talk tips panel, matching waits for
                // MULTITALK_CALLBACK_SingleMatchGame; guests and players without multi-talk take
                // the network tips branch instead.
                if (!FGlobalMiscData.Instance.IsGuestLogin && FGlobalMiscData.Instance.IsServerAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk())
                {
                    FFrontEndHUD.Instance.MultiTalkTipsPanel.Show(MULTITALK_CALLBACK_SingleMatchGame);
                }
                else if (!FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_SingleMatchGame))
                {
                    // Reached when ShowMultPVENetTips returns false; when it returns true,
                    // CALLBACK_SingleMatchGame is left to start the match.
                    FTeamPVEMgr.Instance.SingleMatchGame();
                }
            }
            else
            {
                // Inside an invite the tutorial is told the step was wrong and the screen exits.
                FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_INTELLECT_PVEONLY, TutorialDoingState.WRONG);
                FFEStateManager.Instance.ExitState();
            }
            // Reached only by paths that did not return early, so failed checks keep the hints
            // visible.
            HidePVETutorialFingerTips();
            HidePaopaoTips();
        }
        catch (System.Exception ex)
        {
            FFileLogger.LogError("OnBtnEnsureClicked error:" + ex.ToString());
        }
    }

    /// <summary>
    /// Opens the upgrade screen for the main-hand weapon, or the weapon selection if the weapon has
    /// no detail or has expired.
    /// </summary>
    public void OnWeaponMainUpgradeClicked()
    {
        PlayListDetail setting = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (setting != null)
        {
            if (mHud)
            {
                int weaponGid = setting.iMainHandID;
                WeaponDetail_TssSdt tdrDetail = FWeaponUtil.Instance.GetWeaponDetail(weaponGid);
                // A missing detail goes to selection, the same as an expired weapon.
                if (null == tdrDetail)
                {
                    OnWeaponMainSelectClicked();
                    return;
                }

                bool isExpired = FWeaponUtil.Instance.IsWeaponExpired(tdrDetail.iId);
                if (isExpired)
                {
                    OnWeaponMainSelectClicked();
                    return;
                }

                // The upgrade state's static target and start type are set before the state
                // change.
                FFEWeaponUpPreState.targetWeaponGID = setting.iMainHandID;
                FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
                FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
            }
        }
    }

    public void OnWeaponMainSelectClicked()
    {
        // A disabled main-select system shows tip 400014 and stops there.
        if (FSysAccessController.AccessState.FSAS_DISABLE ==
            FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponMainSelect))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400014), 2, 0, 0);
            return;
        }

        if (mHud)
        {
            // Configures the shared storage pane to replace the main role's main-hand weapon
            // before switching to the selection state.
            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(
                StorageSelectMode.Weapon_Replace, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
        }
    }

    /// <summary>
    /// Same flow as the main-hand upgrade, for the off-hand weapon, with fallback to
    /// OnWeaponSubSelectClicked.
    /// </summary>
    public void OnWeaponSubUpgradeClicked()
    {
        PlayListDetail setting = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (setting != null)
        {
            if (mHud)
            {
                int weaponGid = setting.iOffHandID;
                WeaponDetail_TssSdt tdrDetail = FWeaponUtil.Instance.GetWeaponDetail(weaponGid);
                if (null == tdrDetail)
                {
                    OnWeaponSubSelectClicked();
                    return;
                }

                bool isExpired = FWeaponUtil.Instance.IsWeaponExpired(tdrDetail.iId);
                if (isExpired)
                {
                    OnWeaponSubSelectClicked();
                    return;
                }

                FFEWeaponUpPreState.targetWeaponGID = setting.iOffHandID;
                FFEWeaponUpPreState.startType = UpgradeStage.STAGE_UPGRADE_PRE;
                FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpPreState));
            }
        }
    }

    /// <summary>
    /// Same as main selection, but uses the sub-select access check, tip 400015 and the vice select
    /// mode.
    /// </summary>
    public void OnWeaponSubSelectClicked()
    {
        if (FSysAccessController.AccessState.FSAS_DISABLE ==
            FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponSubSelect))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400015), 2, 0, 0);
            return;
        }

        if (mHud)
        {
            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(
                StorageSelectMode.Weapon_Replace, StorageModule.Instance.GetMainRoleGID(), SelectMode.SelectModeVice);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
        }
    }

    public void OnClickPlayerInfo()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
    }

    /// <summary>
    /// The effect and the tutorial event fire before any shop check, so they play even when nothing
    /// gets bought.
    /// </summary>
    public void OnClickBuyBlessing()
    {

        // Turning the effect off and on restarts it even if it is still playing.
        if (buyBlessEffectGO)
        {
            // Play EFFECT
            buyBlessEffectGO.SetActive(false);
            buyBlessEffectGO.SetActive(true);
        }
        
        FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_BUY_BLESS);

        List<FShopItemInfo> shopItemList = FBusinessMgr.Instance.GetShopItemList((int)ResShopShopTypeOfChar._SHOP_TYPE_WAR_BLESSING_);
        // A null or empty war-blessing shop list stops the purchase with only a debug log.
        if (shopItemList == null || shopItemList.Count <= 0)
        {
            FDebug.Log("BUY_TYPE_WAR_BLESSING is null");
            return;
        }

        // A negative subtype means no blessing for this level, and no request is sent.
        int subTypeOfBless = FGlobalPlayerData.Instance.GetBlessSysTypeOfCurrentLevel();
        if (subTypeOfBless >= 0)
        {
            bool isExist = false;
            for (int i = 0; i < shopItemList.Count; i++)
            {
                if (shopItemList[i].cfg.chSubType == subTypeOfBless)
                {
                    isExist = true;
                    FBusinessMgr.Instance.HandleBuyReq(shopItemList[i].cfg.chShopType, shopItemList[i].cfg.iID, shopItemList[i].cfg.iPrice, shopItemList[i].cfg.chPriceType);
                    break;
                }
            }

            if (!isExist) FDebug.LogError("ShopItemInfo is not exist, subType=" + subTypeOfBless);
        }
        
    }

    /// <summary>
    /// Flips the mode: while it is BUY_TEN (1) the argument is true and the mode becomes BUY_ONE;
    /// while it is BUY_ONE the argument is false and it becomes BUY_TEN.
    /// </summary>
    public void OnToggleReliveTypeClick(GameObject go)
    {
        OnToggleReliveType(FGlobalMiscData.MultiPveBuyReliveBiTypeId != (int)ReliveBiBuyTypeId.BUY_ONE);
    }

    public void OnToggleReliveType(bool isOne)
    {
        // Writes the shared static first, so UpdateReliveBi and the markers below both read the
        // new mode.
        FGlobalMiscData.MultiPveBuyReliveBiTypeId =
            isOne ? (int)ReliveBiBuyTypeId.BUY_ONE : (int)ReliveBiBuyTypeId.BUY_TEN;
        UpdateReliveBi(FGlobalMiscData.MultiPveBuyReliveBiTypeId);

        if (null != reLiveBiOneToggleOnGo && null != reLiveBiOneToggleOffGo)
        {
            reLiveBiOneToggleOnGo.SetActive(FGlobalMiscData.MultiPveBuyReliveBiTypeId == (int)ReliveBiBuyTypeId.BUY_ONE);
            reLiveBiOneToggleOffGo.SetActive(FGlobalMiscData.MultiPveBuyReliveBiTypeId != (int)ReliveBiBuyTypeId.BUY_ONE);
        }
    }

    /// <summary>
    /// Buys the revive item in the current buy mode; the effect and tutorial event happen before
    /// the network check.
    /// </summary>
    public void OnClickBuyReliveBi()
    {
        if (buyReLiveBiEffectGo)
        {
            // Play EFFECT
            buyReLiveBiEffectGo.SetActive(false);
            buyReLiveBiEffectGo.SetActive(true);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent((int)FEventDefine.TUTORIAL_BUY_RELIVEBI);

        // With the network toggle off, only an error is logged.
        if (false == LoginControl.NET_TOGGLE)
        {
            FFileLogger.LogError("FFightprepare::OnClickBuyReliveBi() LoginControl.NET_TOGGLE is false");
            return;
        }

        ResShopCfg resShopCfg = GetReliveBiShopCfgByType(FGlobalMiscData.MultiPveBuyReliveBiTypeId);
        if (null == resShopCfg)
        {
            FFileLogger.LogError("FFightprepare::OnClickBuyReliveBi() cfg is null, type:" + FGlobalMiscData.MultiPveBuyReliveBiTypeId);
            return;
        }

        // The shop id passed in follows the same mode-to-id mapping GetReliveBiShopCfgByType used
        // to find the record.
        FBusinessMgr.Instance.HandleBuyReq(resShopCfg.chShopType, FGlobalMiscData.MultiPveBuyReliveBiTypeId == (int)ReliveBiBuyTypeId.BUY_ONE ? RELIVEBI_ONE_SHOP_ID : RELIVEBI_TEN_SHOP_ID, resShopCfg.iPrice, resShopCfg.chPriceType);
    }

    /// <summary>
    /// Same visibility rules as UpdateBlessingInfo, plus an entrance animation and the HUD blessing
    /// effect; it is reached through the blessing-update event.
    /// </summary>
    public void ShowWarBlessing()
    {
        if (BllessingObject != null)
        {
            BllessingObject.SetActive(false);
        }

        FBlessingInfo blessinginfo = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();
        if (blessinginfo == null)
        {
            return;
        }

        tdrStruct.ResWarBlessingCfg warblesscfg = FTableMgr.Instance.warblesscfg.FindRecord((int)blessinginfo.iID);
        if (warblesscfg == null)
        {
            return;
        }

        if (BllessingObject != null)
        {
            BllessingObject.SetActive(true);
        }

        if (LabelBlessing)
        {
            LabelBlessing.text = string.Format("{0}{1:D1}%", FTableMgr.BytesToString(ref warblesscfg.szDesc), blessinginfo.iValue);
            // The label starts ten times larger and TweenScale brings it back to scale one over
            // 0.3 seconds with a bounce-in curve.
            LabelBlessing.transform.localScale = new Vector3(10, 10, 1);
            TweenScale scale = TweenScale.Begin(LabelBlessing.gameObject, 0.3f, Vector3.one);
            if (scale)
            {
                scale.method = UITweener.Method.BounceIn;
            }
        }

        PlayBlessingEffect();
    }

    /// <summary>
    /// Only runs when the HUD's left-top panel exists; it passes the label's transform to the
    /// panel's effect.
    /// </summary>
    void PlayBlessingEffect()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            LabelBlessing.gameObject.SetActive(true);
            FFrontEndHUD.Instance.leftTopPanel.PlayBlessingEffect(LabelBlessing.transform);
        }
    }

    /// <summary>
    /// Six events are registered with AttachListenerNext; DetachEvent removes the same six.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PLAYERFIGHT_UPDATE_ITEM);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PLAYERFIGHT_UPDATE_BLESSING);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CHLL_CAN_NOT_CHLLPVP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PLAYERFIGHT_SHOW_MESSAGE_BOX);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UPDATE_WEAPON_MAIN_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CLOSE_NET_UPDATE_WEAPON);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PLAYERFIGHT_UPDATE_ITEM);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PLAYERFIGHT_UPDATE_BLESSING);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHLL_CAN_NOT_CHLLPVP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PLAYERFIGHT_SHOW_MESSAGE_BOX);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UPDATE_WEAPON_MAIN_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CLOSE_NET_UPDATE_WEAPON);
    }

    /// <summary>
    /// Returns true only for a handled event while this object is active; keys with no case here,
    /// and inactive cases, return false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.PLAYERFIGHT_UPDATE_ITEM:
            {
                // While the screen is hidden the item update is skipped; Show calls
                // UpdateCarriedItem again anyway.
                if (base.gameObject.activeSelf)
                {
                    UpdateCarriedItem();
                    return true;
                }
            }
                break;
            case FEventDefine.PLAYERFIGHT_UPDATE_BLESSING:
            {
                if (base.gameObject.activeSelf)
                {
                    ShowWarBlessing();
                    return true;
                }
            }
                break;
            case FEventDefine.CHLL_CAN_NOT_CHLLPVP:
            {
                if (base.gameObject.activeSelf)
                {
                    if(jumplvItem)
                    {
                        StorageModule.Instance.SetChlgJumpLvCarried(true);
                        jumplvItem.RefreshInfo();
                        return true;
                    }
                }
            }
                break;
            case FEventDefine.PLAYERFIGHT_SHOW_MESSAGE_BOX:
            {
                if (base.gameObject.activeSelf)
                {
                    // param1 must hold a boxed int pop message id, because it is unboxed directly.
                    FPopMsgMgr.Instance.Show((int)param1, POPMSG_TYPE.TIPS);
                    return true;
                }
            }
                break;
            case FEventDefine.CLOSE_NET_UPDATE_WEAPON:
            {
                // The weapon refresh runs whether or not the screen is active, and it still
                // returns false.
                UpdateWeaponInfo();
            }
                break;
        }

        return false;
    }

    /// <summary>
    /// Gives every event key the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Decides for each row whether it is shown, hidden or locked, then refreshes the bottom slots,
    /// the revive counts and the jump items.
    /// </summary>
    public void UpdateCarriedItem()
    {
        // The level type stays Tutorial unless festival mode finds a sublevel for the current
        // level id.
        ELevelType levelType = ELevelType.Tutorial;
        if (FGlobalMiscData.Instance.IsFestivalMode())
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (subLevel != null)
            {
                levelType = subLevel.levelType;
            }
        }

        bool unlockedOnce = false;
        for (int i = 0; i < PrepareItemList.Count; ++i)
        {
            tdrStruct.ResItemInfo iteminfo = StorageModule.Instance.GetLocalItemDescByResID(PrepareItemList[i].itemResId);
            // Lucky eggs are hidden and removed from the carried items unless this is standalone
            // PVE and not a GiveGoldByScore level.
            if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_LUCKYEGG_)
            {
                if ((!FGlobalMiscData.Instance.IsStandalonePVEMode()) || (levelType == ELevelType.GiveGoldByScore))
                {
                    PrepareItemList[i].gameObject.SetActive(false);
                    StorageModule.Instance.RemoveCarryitems(iteminfo.iItemResId, levelType);
                    continue;
                }
            }
            // The UVA item is hidden and removed in PVP or in GiveGoldByScore levels.
            if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_UVA_)
            {
                if (FGlobalMiscData.Instance.IsPVPMode() || (levelType == ELevelType.GiveGoldByScore))
                {
                    PrepareItemList[i].gameObject.SetActive(false);
                    StorageModule.Instance.RemoveCarryitems(iteminfo.iItemResId, levelType);
                    continue;
                }
            }
            // Each locked subtype picks its own hint; any other subtype keeps pop message 283.
            if (false == CheckSkillItem(PrepareItemList[i].itemResId))
            {
                string unlockHint = FTableMgr.Instance.GetPopMsgStr(283);
                switch (iteminfo.iSubType)
                {
                    case (int)ItmSpeciesOfChar._ITEM_SHIELD_:
                        unlockHint = FTableMgr.Instance.GetPopMsgStr(284);
                        break;
                    case (int)ItmSpeciesOfChar._ITEM_LUCKYEGG_:
                        unlockHint = FTableMgr.Instance.GetPopMsgStr(285);
                        break;
                    case (int)ItmSpeciesOfChar._ITEM_BANANA_:
                        unlockHint = FTableMgr.Instance.GetPopMsgStr(286);
                        break;
                    case (int)ItmSpeciesOfChar._ITEM_BABA_:
                        unlockHint = FTableMgr.Instance.GetPopMsgStr(287);
                        break;
                    case (int)ItmSpeciesOfChar._ITEM_UVA_:
                        unlockHint = FTableMgr.Instance.GetPopMsgStr(879);
                        break;
                    default:
                        break;
                }

                // Only the first locked row stays visible with its lock and hint; for rows A
                // unlocked, B locked and C locked, A shows, B shows locked and C is hidden.
                if (unlockedOnce)
                {
                    PrepareItemList[i].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    PrepareItemList[i].transform.FindChild("Lock").gameObject.SetActive(true);
                    PrepareItemList[i].transform.FindChild("Lock/Label").GetComponent<UILabel>().text = unlockHint;
                    unlockedOnce = true;
                }
            }
            else
            {
                Transform lockTransform = PrepareItemList[i].transform.FindChild("Lock");
                if (lockTransform != null)
                {
                    // An expedition that has started shows the lock on unlocked rows without its
                    // label, so they appear locked with no hint.
                    if (FGlobalMiscData.Instance.IsExpeditionMode() && FGameRoot.Instance.expeditionMgr.expeditionState != null && FGameRoot.Instance.expeditionMgr.expeditionState.iStartTime > 0)
                    {
                        lockTransform.gameObject.SetActive(true);
                        Transform labelTransform = lockTransform.FindChild("Label");
                        if (labelTransform != null)
                        {
                            labelTransform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        lockTransform.gameObject.SetActive(false);
                    }
                }
                
                PrepareItemList[i].gameObject.SetActive(true);
            }

            // Reached only by rows not skipped by continue, whether shown as locked or unlocked.
            PrepareItemList[i].UpdateInfo();
        }

        // The first three pass-level skill items set the bottom icons; slots past the list's
        // length keep their previous icon.
        List<int> sklist = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < 3; i++)
        {
            if (i < sklist.Count)
            {
                FUICommon.SetItemIcon(sklist[i], showItemList[i], 0);
            }
        }

        // The same 999 cap as in UpdateReliveBi, so counts stay current after purchases.
        if (null != reLiveBiNum)
        {
            int reliveBiCount = StorageModule.Instance.GetItemCount(RELIVEBI_RES_ID);
            reLiveBiNum.text = (reliveBiCount > 999) ? "999+" : reliveBiCount.ToString();
        }

        if (null != reLiveBiDownNum)
        {
            int reliveBiCount = StorageModule.Instance.GetItemCount(RELIVEBI_RES_ID);
            reLiveBiDownNum.text = (reliveBiCount > 999) ? "999+" : reliveBiCount.ToString();
        }
        // The jump items refresh only during a challenge or in the new challenge mode; the times
        // item refreshes only while it is active.
        if(jumplvItem)
        {
            if(FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                jumplvItem.RefreshIsLocked();
            }
        }
        if(jumplvTimesItem)
        {
            if(FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                if(jumplvTimesItem.gameObject.activeSelf)
                {
                    jumplvTimesItem.RefreshInfo();
                }
            }
        }
    }

    /// <summary>
    /// Goes straight to level selection instead of leaving the state.
    /// </summary>
    public void BackClick()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
    }
    public void GoTeamOnClick()
    {
        // The team panel's isPop flag is set before switching to the team state.
        FFrontEndHUD.Instance.teamPanel.isPop = true;
        FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
    }

    /// <summary>
    /// Returns false only when the item is one of the five listed subtypes and its system access is
    /// FSAS_DISABLE; a missing item or any other subtype returns true.
    /// </summary>
    private bool CheckSkillItem(int nResID)
    {
        tdrStruct.ResItemInfo iteminfo = StorageModule.Instance.GetLocalItemDescByResID(nResID);
        if (iteminfo != null)
        {
            if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_SHIELD_)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerSL) ==
                    FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_LUCKYEGG_)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerJH) ==
                    FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_BANANA_)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerYLB) ==
                    FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_BABA_)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerHJT) ==
                    FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
            else if (iteminfo.iSubType == (int)ItmSpeciesOfChar._ITEM_UVA_)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_SKILL_PlayerUVA) ==
                    FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Once an expedition has started, the bottom slots are blocked with tip 700424.
    /// </summary>
    public void OnClickBottomItem(GameObject object1)
    {
        if (FGlobalMiscData.Instance.IsExpeditionMode() && FGameRoot.Instance.expeditionMgr.expeditionState != null && FGameRoot.Instance.expeditionMgr.expeditionState.iStartTime > 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700424), 2, 0, 0);
            return;
        }

        // The slot index comes from the clicked object's name: icon02 gives 1, icon03 gives 2, and
        // any other name gives 0.
        int index = 0;
        if (object1.name == "icon02")
        {
            index = 1;

        }
        else if (object1.name == "icon03")
        {
            index = 2;
        }

        // A slot past the list's end leaves skillItemID at 0, which shows tip 288.
        List<int> list = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        int skillItemID = 0;
        if (index < list.Count)
        {
            skillItemID = list[index];
        }

        if (skillItemID == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(288), 2, 0, 0);
        }
        else
        {
            // TakeItem is called on every row whose resource id matches, not just the first one.
            for (int i = 0; i < PrepareItemList.Count; i++)
            {
                if (PrepareItemList[i].itemResId == skillItemID)
                {
                    PrepareItemList[i].TakeItem();
                }
            }
        }
    }

    /// <summary>
    /// Needs nowClickItem, which MoveSpriteFromClickToBottom sets before it starts the tween.
    /// </summary>
    public void MoveEndCallback()
    {
        isItemFlying = false;
        MoveTexture.gameObject.SetActive(false);
        nowClickItem.AddtoSkillitem();
    }

    /// <summary>
    /// The row whose icon is flying; MoveEndCallback adds it to the skill items when the flight
    /// ends.
    /// </summary>
    private FFightPrepareItem nowClickItem;

    /// <summary>
    /// The clicked row is stored before the slot index is checked, so an out-of-range index still
    /// replaces nowClickItem without starting a flight.
    /// </summary>
    public void MoveSpriteFromClickToBottom(FFightPrepareItem clickItem, int bottomIndex)
    {
        if (clickItem == null)
        {
            return;
        }

        nowClickItem = clickItem;
        Vector3 startpos = clickItem.propIcon.transform.position;

        if (showItemList.Length <= bottomIndex)
        {
            return;
        }
 
        Vector3 endpos = showItemList[bottomIndex].transform.position;

        FUICommon.SetItemIcon(clickItem.itemResId, MoveTexture, 0);

        MoveTexture.gameObject.SetActive(true);
        // The flight uses world positions over 0.2 seconds, and MoveEndCallback is added to the
        // tween's finish handlers.
        TweenPosition tween = FUICommon.MoveToWorldtype(MoveTexture.transform, startpos, endpos, 0.2f);
        EventDelegate.Add(tween.onFinished, MoveEndCallback);


    }

    /// <summary>
    /// Reuses the existing hint when there is one; otherwise it loads the prefab named by the
    /// UITutorialFingerClick default and attaches it under the start button.
    /// </summary>
    public void ShowTutorialTips()
    {
        if(ButtonStartGame == null)
            return;

        if(_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(true);
        }
        else
        {
            string strPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
            if (string.IsNullOrEmpty(strPath))
                return;

            FLoadReq loadReq = FResourceMgr.CreateLoadReq(strPath, ELoadResType.UI_InGame);
            FResourceMgr.Instance.Load(loadReq);

            // The asset is read right after Load; if it is still null, no hint is created.
            if(loadReq == null || loadReq.asset == null)
                return;

            // The hint sits 55 units to the right inside the start button.
            _mTutorialHelp = NGUITools.AddChild(ButtonStartGame.gameObject,loadReq.asset as GameObject);
            if (_mTutorialHelp)
            {
                _mTutorialHelp.transform.localPosition = new Vector3(55, 0, 0);
            }
        }
    }

    /// <summary>
    /// Only deactivates the hint, so ShowTutorialTips can show the same instance again.
    /// </summary>
    public void HideTutoiralTips()
    {
        if(_mTutorialHelp != null)
        {
            _mTutorialHelp.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the hint and clears the field, so the next ShowTutorialTips loads it again.
    /// </summary>
    public void DestroyTutorialTips()
    {
        if(_mTutorialHelp)
        {
            GameObject.DestroyObject(_mTutorialHelp.gameObject);
            _mTutorialHelp = null;
        }
    }

    /// <summary>
    /// Each weapon slot that exists closes its display material.
    /// </summary>
    public void CloseWeaponShowMat()
    {
        if (null != MainWeaponInfo)
        {
            MainWeaponInfo.CloseShowMat();
        }
        if (null != SubWeaponInfo)
        {
            SubWeaponInfo.CloseShowMat();
        }
    }

    /// <summary>
    /// A slot is restored only when the storage module has weapon info for its weapon; otherwise it
    /// is left as it is.
    /// </summary>
    public void RestoreWeaponShowMat()
    {
        int gid = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail setting = StorageModule.Instance.GetPlayerWeaponTakenInfo(gid);
        if (setting == null)
        {
            return;
        }

        if (MainWeaponInfo)
        {
            FWeaponProp weaponProp = StorageModule.Instance.GetWeaponInfo(setting.iMainHandID);
            if (null != weaponProp)
            {
                MainWeaponInfo.RestoreShowMat(weaponProp.weaponDetail);
            }
        }

        if (SubWeaponInfo)
        {
            FWeaponProp weaponProp = StorageModule.Instance.GetWeaponInfo(setting.iOffHandID);
            if (null != weaponProp)
            {
                SubWeaponInfo.RestoreShowMat(weaponProp.weaponDetail);
            }
        }
    }

    /// <summary>
    /// Creates the hint under the ensure button on first use, or reactivates it while it still
    /// exists.
    /// </summary>
    public void ShowPVETutorialFingerTips()
    {
        if (_mTutorialPVEHelp == null)
        {
            string strPath = FDefaultValues.Instance.GetString("UITutorialFingerClick");
            if (string.IsNullOrEmpty(strPath))
                return;

            FLoadReq loadReq = FResourceMgr.CreateLoadReq(strPath, ELoadResType.UI_InGame);
            if (loadReq != null)
            {
                FResourceMgr.Instance.Load(loadReq);
            }

            if (loadReq == null || loadReq.asset == null || ButtonEnsureGo == null)
                return;

            _mTutorialPVEHelp = NGUITools.AddChild(ButtonEnsureGo, loadReq.asset as GameObject);
            if (_mTutorialPVEHelp)
            {
                _mTutorialPVEHelp.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            // After this timed destroy, Unity's overloaded null comparison treats the field as
            // null, so the next call creates a new hint.
            Destroy(_mTutorialPVEHelp, 5.0f);
        }
        else
        {
            _mTutorialPVEHelp.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivates the ensure-button hint without destroying it.
    /// </summary>
    private void HidePVETutorialFingerTips()
    {
        if (_mTutorialPVEHelp != null)
        {
            _mTutorialPVEHelp.SetActive(false);
        }
    }

    /// <summary>
    /// Also used as the Invoke target of CreatePaopaoTips, so calling it by hand or from the timer
    /// both end at the same cleanup.
    /// </summary>
    public void HidePaopaoTips()
    {
        // Cancels any pending timed call first, so a hidden bubble leaves no timer behind to fire
        // later.
        CancelInvoke("HidePaopaoTips");
        if (null == mUIPaopaoTips)
        {
            return;
        }

        mUIPaopaoTips.HidePaopao();
        mUIPaopaoTips.SetTutorial(null);
        mUIPaopaoTips = null;
    }

    /// <summary>
    /// While a bubble exists, later requests are ignored until HidePaopaoTips clears it.
    /// </summary>
    public void CreatePaopaoTips(FTutorialPhase tutorial, int id)
    {
        if (null != mUIPaopaoTips)
        {
            return;
        }

        GameObject go = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPaopao"));
        if (go != null)
        {
            GameObject widget = AddWidgetToUI(null, go, Vector3.zero, Quaternion.identity, Vector3.one);
            if (widget)
            {
                mUIPaopaoTips = widget.GetComponent<FUITutorialPaopao>();
                if (mUIPaopaoTips)
                {
                    mUIPaopaoTips.SetTutorial(tutorial);
                    mUIPaopaoTips.ShowPaopao(id,FUITutorialPaopao.Pivot.BottomRight, new Vector3(0, 0, 0));
                    // After it is shown, the bubble is moved under the ensure button and placed 55
                    // units above it.
                    mUIPaopaoTips.SetParent(ButtonEnsureGo.transform);
                    mUIPaopaoTips.gameObject.transform.localPosition = new Vector3(0, 55, 0);
                    
                    // Cancelling before Invoke means only one five-second hide timer is pending at
                    // a time.
                    CancelInvoke("HidePaopaoTips");
                    Invoke("HidePaopaoTips", 5.0f);
                }
            }
        }
    }

    /// <summary>
    /// Returns null for an empty path or when the load leaves no asset; otherwise it returns the
    /// loaded asset as a GameObject.
    /// </summary>
    GameObject LoadPrefabResource(string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
        {
            return null;
        }

        FLoadReq loadReq = FResourceMgr.CreateLoadReq(prefab, ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(loadReq);

        if (loadReq != null && loadReq.asset != null)
        {
            return loadReq.asset as GameObject;
        }
        return null;
    }

    /// <summary>
    /// Logs and returns null when the prefab or its clone is missing.
    /// </summary>
    GameObject AddWidgetToUI(GameObject target, GameObject prefab, Vector3 pos, Quaternion rot, Vector3 scale)
    {
        if (prefab == null)
        {
            FDebug.LogError("[FTutorialPhase]:AddWidgetToUI prefab is null.");
            return null;
        }
        GameObject widget = NGUITools.AddChild(target, prefab);
        if (widget == null)
        {
            FDebug.LogError("[FTutorialPhase]:AddWidgetToUI instance is null, create failed.");
            return null;
        }

        // The clone takes the prefab's name, and the given local position, rotation and scale are
        // applied.
        widget.name = prefab.name;
        widget.transform.localPosition = pos;
        widget.transform.localRotation = rot;
        widget.transform.localScale = scale;

        return widget;
    }

    /// <summary>
    /// Starts single matching only when the tips dialog reports true.
    /// </summary>
    void CALLBACK_SingleMatchGame(bool isTrue)
    {
        if (isTrue)
        {
            FTeamPVEMgr.Instance.SingleMatchGame();
        }
    }

    /// <summary>
    /// Runs after the multi-talk panel and follows the same network-tips branch as the direct path
    /// in OnBtnEnsureClicked.
    /// </summary>
    void MULTITALK_CALLBACK_SingleMatchGame()
    {
        if (!FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_SingleMatchGame))
        {
            FTeamPVEMgr.Instance.SingleMatchGame();
        }
    }
}
