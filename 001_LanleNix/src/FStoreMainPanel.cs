/*
 * Runs the store screen. It picks a main tab and a sub tab, fills a shared list of shop items for
 * that sub tab, and binds the list to one of several scroll views placed in the scene, or hands
 * the page to the lottery or daily view. Show sets the store mode and the newer-player flag first.
 * It then calls OnMainTabChange, which resolves the tab through GetShowType, rebuilds the main tab
 * list and cascades into OnSubTabChange, RefreshListSubTab and RefreshStoreSVList. RefreshShowData
 * and RefreshPoiont let outside code redraw the open page after its data changes.
 */
using UnityEngine;
using System.Collections.Generic;
using tsf4g_tdr_csharp;

/// <summary>
/// A MonoBehaviour that Awake registers on FFrontEndHUD as StoreMainPanel and OnDestroy
/// unregisters. Its serialized fields must be wired in the scene, because Awake dereferences both
/// list views and every entry of svStoreItems.
/// </summary>
public class FStoreMainPanel : MonoBehaviour
{
    /// <summary>
    /// Both tab lists are filled through index callbacks, UpdateMainTabByIndex and
    /// UpdateSubTabByIndex, after BindDataSource is given the length of the array currently held in
    /// mainTabsData or subTabsData.
    /// </summary>
    public FListView lvMainTab;
    public FListView lvSubTab;

    /// <summary>
    /// Only the Lottery main tab uses this view. RefreshListSubTab shows it and hides the sub tab
    /// list and the scroll root, and every other main tab hides it again.
    /// </summary>
    public FLotteryView lottery;
    /// <summary>
    /// Shown only through GetDailyItems for the PropDaily sub tab. It is hidden by the lottery
    /// branch and by every RefreshStoreSVList pass that binds a normal item list.
    /// </summary>
    public FDailyView dailyView;

    public GameObject scrollViewRoot;
    /// <summary>
    /// There is one view per EScrollIndex value, and each is picked by casting the enum to int. The
    /// array therefore needs at least seven entries, with daily at index 6. Awake hides them all,
    /// and RefreshStoreSVList activates only curScrollView.
    /// </summary>
    public FScrollView[] svStoreItems;

    public GameObject Marquee;

    /// <summary>
    /// These tweens are reset to the start by Show before the panel is activated, played forward by
    /// OnFadeIn and played in reverse by OnFadeOut.
    /// </summary>
    public UITweener[] tweener;
    /// <summary>
    /// Shown when a bound item list is empty, outside Apple review mode. OnMainTabChange hides it
    /// first so that it never carries over from the previous tab.
    /// </summary>
    public UILabel EmptyTips;

    /// <summary>
    /// Holds the array currently bound to lvMainTab. UpdateMainTabByIndex reads it and
    /// RefreshPoiont rebinds from it, so it stays null until the first OnMainTabChange.
    /// </summary>
    private EShopTabType[] mainTabsData;
    /// <summary>
    /// Holds the sub tab array for the current main tab. It is not reassigned for Lottery, or for
    /// Prop in the VIP store, where RefreshListSubTab returns early.
    /// </summary>
    private EShopTabType[] subTabsData;

    //新手的一级菜单
    private EShopTabType[] nMainTabs = new EShopTabType[]{
        EShopTabType.PropNewer,
        EShopTabType.Lottery,
        EShopTabType.PropWeapon,
        EShopTabType.PropLansquent,
        EShopTabType.PropBag,
        EShopTabType.Prop,
        EShopTabType.PropSkin
    };

    /// <summary>
    /// The normal-mode main tabs once the newer window has passed. The list matches nMainTabs
    /// without PropNewer, which is why OnMainTabChange sends None and PropNewer to Lottery, the
    /// first entry here.
    /// </summary>
    private EShopTabType[] MainTabs = new EShopTabType[]{
        EShopTabType.Lottery,
        EShopTabType.PropWeapon,
        EShopTabType.PropLansquent,
        EShopTabType.PropBag,
        EShopTabType.Prop,
        EShopTabType.PropSkin
    };

    /// <summary>
    /// True from a Show call made with vipStore until OnReturn clears it. Every item getter
    /// compares it with FShopItemInfo.isVIP.
    /// </summary>
    public bool IsVipStore
    {
        get
        {
            return isVipStore;
        }
    }

    //VIP商城的一级菜单
    private EShopTabType[] vipMainTabs = new EShopTabType[]{
        EShopTabType.PropWeapon,
        EShopTabType.PropLansquent,
        EShopTabType.PropBag,
        EShopTabType.PropSkin
    };

    /// <summary>
    /// In each sub tab array, the first entry is what GetShowType selects when only the main tab is
    /// requested. For example, asking for PropWeapon selects sub tab PropWeapon, which
    /// RefreshStoreSVList serves with the unfiltered GetAllWeaponItems.
    /// </summary>
    private EShopTabType[] newerSubTabs = new EShopTabType[]{
        EShopTabType.PropNewerWeapon,
        EShopTabType.PropNewerLansquenet,
        EShopTabType.PropNewerBag
    };

    private EShopTabType[] weaponSubTabs = new EShopTabType[]{
        EShopTabType.PropWeapon,
        EShopTabType.PropWeaponSubMachine,
        EShopTabType.PropWeaponSniper,
        EShopTabType.PropWeaponShortGun,
        EShopTabType.PropWeaponMachine,
    };

    private EShopTabType[] lansquentSubTabs = new EShopTabType[]{
        EShopTabType.PropLansquent,
        EShopTabType.PropLansAssault,
        EShopTabType.PropLansSniper,
        EShopTabType.PropLansShortGun,
        EShopTabType.PropLansMachine
    };

    /// <summary>
    /// RefreshListSubTab hides the sub tab list for PropSkin, so PropRoleSkin is shown unless a
    /// caller passes PropWeaponSkin directly.
    /// </summary>
    private EShopTabType[] skinSubTabs = new EShopTabType[]{
        EShopTabType.PropRoleSkin,
        EShopTabType.PropWeaponSkin
    };

    /// <summary>
    /// Selecting PropDaily does not fill listStoreItem. GetDailyItems shows dailyView instead.
    /// </summary>
    private EShopTabType[] itemSubTabs = new EShopTabType[]{
        EShopTabType.PropConsum,
        EShopTabType.PropDaily
    };

    private EShopTabType[] propBagSubTabs = new EShopTabType[]{
        EShopTabType.PropBag,
        EShopTabType.PropBagEquipment,
        EShopTabType.PropBagParts,
        EShopTabType.PropBagExp,
        EShopTabType.PropBagSpecial
    };

    /// <summary>
    /// Starts at PropNewer and keeps its value across Show calls, so Show with None reopens the
    /// last tab after OnMainTabChange applies its fallbacks.
    /// </summary>
    private EShopTabType curMainTab = EShopTabType.PropNewer;
    /// <summary>
    /// Chooses which getter fills listStoreItem in RefreshStoreSVList. GetShowType writes it
    /// alongside curMainTab, and OnSubTabChange writes it alone.
    /// </summary>
    private EShopTabType curSubTab;
    /// <summary>
    /// The view that the last getter assigned. RefreshStoreSVList hides it first and shows it after
    /// binding. A getter whose source list is null returns before assigning, so the previous view
    /// stays current.
    /// </summary>
    private FScrollView curScrollView;

    /// <summary>
    /// Rewritten on every Show and cleared by OnReturn. Because getters keep items only where isVIP
    /// equals this flag, the VIP store and the normal store show disjoint items.
    /// </summary>
    private bool isVipStore = false;
    /// <summary>
    /// Recomputed by CheckIsNewer on every Show, and it is always false while isVipStore is set.
    /// </summary>
    private bool isNewer = false;     //是否为新手

    /// <summary>
    /// Gives the positions in svStoreItems. weapon is 0 and the rest follow in order, so daily is
    /// 6. Several sub tabs share one view, for example every weapon filter uses index 0.
    /// </summary>
    private enum EScrollIndex
    {
        weapon = 0,
        lansqunent,
        propBag,
        roleSkin,
        weaponSkin,
        consum,
        daily,
    }

    /// <summary>
    /// A shared buffer that RefreshStoreSVList clears and one getter fills. The item callbacks read
    /// it by index, so its contents must match the count passed to BindDataSource or
    /// RefreshCureentEx.
    /// </summary>
    private List<FShopItemInfo> listStoreItem = new List<FShopItemInfo>();

    /// <summary>
    /// Registers the panel with the HUD, then adjusts the layout once by the FLayoutConst offsets
    /// before any Show call.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.StoreMainPanel = this;

        UIWidget widget = lvMainTab.GetComponent<UIWidget>();
        if (widget != null)
        {
            // Widens the tab strip by the horizontal offset on both sides, for example by 2 ×
            // offsetW in total.
            widget.width += (int)FLayoutConst.offsetW * 2;  
        }

        widget = lvSubTab.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.width += (int)FLayoutConst.offsetW * 2;  
        }

        // Each scroll panel is expanded by the same width and moved down by half the vertical
        // offset. Each view starts hidden so that only the one chosen later becomes visible.
        for (int i = 0; i < svStoreItems.Length; i++)
        {
            FLayoutConst.ExpandSize(svStoreItems[i].panel, FLayoutConst.offsetW * 2, 0);
            FLayoutConst.Translate(svStoreItems[i].transform, 0, -FLayoutConst.offsetH * 0.5f);
            svStoreItems[i].gameObject.SetActive(false);
        }

        // The main tab list moves down by a full vertical offset and the sub tab list moves up by
        // one.
        FLayoutConst.Translate(lvMainTab.transform, 0, -FLayoutConst.offsetH);
        FLayoutConst.Translate(lvSubTab.transform, 0, FLayoutConst.offsetH);
    }

    void OnDisable()
    {
        // Runs each time Hide deactivates the panel, releasing assets the store no longer
        // references.
        Resources.UnloadUnusedAssets();
    } 

    void OnDestroy()
    {
        // Unity's overloaded bool check also treats an already destroyed HUD as false, so teardown
        // order does not matter here.
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.StoreMainPanel = null;
        }
    }

    void OnReturn()
    {
        
        // Re-enables repeating, which RefreshListSubTab disables for item pages, before the
        // tutorial event fires and the panel fades out.
        FGameRoot.Instance.popUIMgr.EnableReapting();

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_ShopSystem_Operating, FTutorialWeaponSelect.ShopSysOp.TSOP_Click_ReturnBack, null);

        OnFadeOut();
        // Cleared so that a later Show without vipStore cannot inherit VIP mode, even though Show
        // also overwrites it.
        isVipStore = false;
        
        // Leaves through the curtain's fade when one exists, and otherwise exits the front-end
        // state directly.
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ExitStageFade();
        }
        else
        {
            FFEStateManager.Instance.ExitState();
        }
    }

    public void Show(EShopTabType showType = EShopTabType.None, bool vipStore = false)
    {
        // Must be set before CheckIsNewer and OnMainTabChange, because both read it. The title is
        // the same popup string, prefixed with "VIP" in VIP mode.
        isVipStore = vipStore;
        if (isVipStore)
        {
            if (FFrontEndHUD.Instance._leftTopPanel)
                FFrontEndHUD.Instance._leftTopPanel.SetData(OnReturn, "VIP" + FTableMgr.Instance.GetPopMsgStr(490));
        }
        else
        {
            if (FFrontEndHUD.Instance._leftTopPanel)
                FFrontEndHUD.Instance._leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(490));
        }
        
        CheckIsNewer();
        // With None, the previous curMainTab is kept and becomes the request.
        if (showType != EShopTabType.None)
        {
            curMainTab = showType;
        }

        // Tweens are reset while the panel is still in its prior state, so activation does not
        // show a frame at the end pose.
        OnResetTweenToStart();
        gameObject.SetActive(true);

        OnMainTabChange(curMainTab);

        // The fade-in is deferred through FrameInvote with a count of 3 rather than started here.
        FLayoutConst.FrameInvote(3, OnFadeIn);

        // Scrolling is switched off while the panel opens. EnableDelay, handed to FrameInvote with
        // a count of 20, turns the same two components back on.
        if (curScrollView)
        {
            curScrollView.scrollView.enabled = false;
            curScrollView.enabled = false;
        }
        FLayoutConst.FrameInvote(20, EnableDelay);
    }

    public void Hide()
    {
        // Deactivating the panel also triggers OnDisable and its asset unload.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets isNewer from the configured window after role creation. Example: created at 1000 with
    /// iValue 604800 and a server time of 500000 gives 605800, which is not below 500000, so
    /// isNewer is true. A missing config record or VIP mode forces false.
    /// </summary>
    private void CheckIsNewer()
    {
        tdrStruct.ResGlobalCfg resGlobalCfg = FTableMgr.Instance.globalCfg.FindRecord((int)FDataDefine.GlobalCfgFieldDef.ShopNewerLastTime); 
        // The sum is formed as int and then converted to uint before it is compared with the
        // server time.
        if (isVipStore || resGlobalCfg == null || (uint)((int)FGlobalPlayerData.Instance.roleCreateTime + resGlobalCfg.iValue) < FGlobalPlayerData.Instance.NowServerTime)
        {
            isNewer = false;
        }
        else
        {
            isNewer = true;
        }
    }

    public void OnMainTabChange(EShopTabType showType)
    {
        //如果设置的界面类型和商城的模式不匹配（VIP）（普通）， 设置为默认界面
        if (isVipStore)
        {
            // The VIP store has no newer, lottery or plain Prop main tab. None, 0, Prop, Lottery and
            // PropNewer fall back to its first tab, PropWeapon. Sub tabs pass through and are
            // mapped to their main tab by GetShowType.
            if (showType == EShopTabType.None || showType == 0 || showType == EShopTabType.Prop || showType == EShopTabType.PropNewer || showType == EShopTabType.Lottery)
            {
                showType = vipMainTabs[0];
            }
        }
        else if (isNewer)
        {
            // In newer mode, only None is remapped, to PropNewer. Lottery and other tabs pass
            // through unchanged.
            if(showType == EShopTabType.None)
            {
                showType = nMainTabs[0];
            }
        }
        else if(showType == EShopTabType.None || showType == EShopTabType.PropNewer)
        {
            showType = MainTabs[0];
        }

        if (EmptyTips)
        {
            EmptyTips.gameObject.SetActive(false);
        }
            
        // define showType -> main sub  relation
        GetShowType(showType);

        RefreshListMainSub(isVipStore);

        // The sub tab chosen by GetShowType is applied at once, so each main tab change also
        // refreshes the items.
        OnSubTabChange(curSubTab);
    }

    public void OnSubTabChange(EShopTabType subTab)
    {
        // A sub tab click changes only curSubTab. curMainTab is left as it is, so the sub tab must
        // belong to the current main tab's array.
        curSubTab = subTab;

        RefreshListSubTab();
    }

    /// <summary>
    /// Picks VIP, newer or normal main tabs in that priority, matching the fallbacks in
    /// OnMainTabChange.
    /// </summary>
    private void RefreshListMainSub(bool isVip = false)
    {
        if (isVip)
        {
            mainTabsData = vipMainTabs;
        }
        else if (isNewer)
        {
            mainTabsData = nMainTabs;
        }
        else
        {
            mainTabsData = MainTabs;
        }

        lvMainTab.BindDataSource(mainTabsData.Length, UpdateMainTabByIndex);
    }

    private void UpdateMainTabByIndex(Transform trans, int index)
    {
        FMainTab mainTab = trans.GetComponent<FMainTab>();

        // The index guard skips list cells beyond the bound array, for example the seventh cell
        // when the four VIP tabs are bound.
        if (mainTab != null
            && index < mainTabsData.Length)
        {
            mainTab.SetData(mainTabsData[index], isVipStore);
            mainTab.SetSelect(curMainTab == mainTab.tabType);
        }
    }

    private void RefreshListSubTab()
    {
        // Chooses the sub tab array for the current main tab. A main tab not listed keeps the
        // previous subTabsData.
        switch (curMainTab)
        {
            case EShopTabType.PropNewer:
                subTabsData = newerSubTabs;
                break;
            // Lottery takes the whole page. The sub tab list, scroll root and daily view are
            // hidden, repeating is enabled, and the method returns before any item list is built.
            case EShopTabType.Lottery:
                lottery.Show();
                FGameRoot.Instance.popUIMgr.EnableReapting();
                dailyView.Hide();
                lvSubTab.gameObject.SetActive(false);
                scrollViewRoot.SetActive(false);
                return;
            case EShopTabType.PropWeapon:
                subTabsData = weaponSubTabs;
                break;
            case EShopTabType.PropLansquent:
                subTabsData = lansquentSubTabs;
                break;
            case EShopTabType.PropSkin:
                subTabsData = skinSubTabs;
                break;
            case EShopTabType.Prop:
                // In the VIP store, the Prop main tab returns without changing the lists or the
                // visible scroll view.
                if (isVipStore)
                {
                    return;
                }
                subTabsData = itemSubTabs;
                break;
            case EShopTabType.PropBag:
                subTabsData = propBagSubTabs;
                break;
        }

        // visible or not
        lvSubTab.gameObject.SetActive(true);

		if( EShopTabType.PropSkin == curMainTab )
		{
			lvSubTab.gameObject.SetActive(false);
		}

        // not repeating before lottery page
        FGameRoot.Instance.popUIMgr.DisableReapting();
        lottery.Hide();

        if (subTabsData != null)
        {
            lvSubTab.BindDataSource(subTabsData.Length, UpdateSubTabByIndex);
        }

        // Runs with isReset true, so the chosen view is rebound from index 0.
        RefreshStoreSVList();
    }

    private void UpdateSubTabByIndex(Transform trans, int index)
    {
        FSubTab subTab = trans.GetComponent<FSubTab>();

        if (subTab != null
            && index < subTabsData.Length)
        {
            // Passes the index and total so that each sub tab can style itself by position; the
            // selection highlight compares against curSubTab.
            subTab.SetData(subTabsData[index], index, subTabsData.Length);
            subTab.SetSelect(curSubTab == subTab.tabType);
        }
    }

    /// <summary>
    /// When isReset is true, the chosen view is rebound from index 0. When it is false,
    /// RefreshCureentEx is called with the new count, which RefreshShowData uses after purchases or
    /// data changes.
    /// </summary>
    private void RefreshStoreSVList(bool isReset = true)
    {
        // The list is cleared before the switch, so a sub tab with no getter case, or a getter
        // that returns early, leaves it empty.
        listStoreItem.Clear();

        if (curScrollView)
        {
            curScrollView.gameObject.SetActive(false);
        }

        // Each case fills listStoreItem and sets curScrollView. The bag sub tabs share the propBag
        // view, and every weapon filter shares the weapon view.
        switch (curSubTab)
        {
            case EShopTabType.PropWeapon:
                GetAllWeaponItems();
                break;
            case EShopTabType.PropLansquent:
                GetAllLansquenetItems();
                break;
            case EShopTabType.PropBag:
                GetAllPropBagItems();
                break;
            case EShopTabType.Lottery:
                // Lottery has no item list. Returning keeps the current view hidden and skips the
                // empty tip.
                return;
            case EShopTabType.PropNewerWeapon:
                GetNewerWeaponItems();
                break;
            case EShopTabType.PropNewerLansquenet:
                GetNewerLansquenetItems();
                break;
            case EShopTabType.PropNewerBag:
                GetNewerBagItems();
                break;
            case EShopTabType.PropWeaponSubMachine:
                GetWeaponSubMachineItems();
                break;
            case EShopTabType.PropWeaponSniper:
                GetWeaponSniperItems();
                break;
            case EShopTabType.PropWeaponShortGun:
                GetWeaponShortGunItems();
                break;
            case EShopTabType.PropWeaponMachine:
                GetWeaponMachineItems();
                break;
            case EShopTabType.PropWeaponFragment:
                GetWeaponFragmentItems();
                break;
            case EShopTabType.PropLansAssault:
                GetLansAssaultItems();
                break;
            case EShopTabType.PropLansSniper:
                GetLansSniperItems();
                break;
            case EShopTabType.PropLansShortGun:
                GetLansShortGunItems();
                break;
            case EShopTabType.PropLansMachine:
                GetLansMachineItems();
                break;
            case EShopTabType.PropRoleSkin:
                GetRoleSkinItems();
                break;
            case EShopTabType.PropWeaponSkin:
                GetWeaponSkinItems();
                break;
            case EShopTabType.PropConsum:
                GetConsumItems();
                break;

            case EShopTabType.PropDaily:
                GetDailyItems();
                // This returns instead of breaking, because GetDailyItems already showed its own
                // view and the scroll root. Binding, dailyView.Hide and the empty tip are skipped.
                return;
            case EShopTabType.PropBagEquipment:
                GetPropBagEquipmentItems();
                break;
            case EShopTabType.PropBagParts:
                GetPropBagPartsItems();
                break;
            case EShopTabType.PropBagExp:
                GetPropBagExpItems();
                break;
            case EShopTabType.PropBagSpecial:
                GetPropBagSpecial();
                break;
        }

        // Every item-list path hides the daily view, so switching away from PropDaily clears it.
        dailyView.Hide();

        if (isReset)
        {
            if (curScrollView)
            {
                // The propBag view's cells are FPropBagItem, so both bag paths, the PropBag main
                // tab and the newer bag sub tab, use the bag callback. Every other view's cells go
                // through UpdatePropItemByIndex.
                if (curMainTab == EShopTabType.PropBag
                    || curSubTab == EShopTabType.PropNewerBag)
                {
                    curScrollView.BindDataSource(listStoreItem.Count, UpdatePropBagItemByIndex, 0);
                }
                else
                {
                    curScrollView.BindDataSource(listStoreItem.Count, UpdatePropItemByIndex, 0);
                }
                curScrollView.gameObject.SetActive(true);
            }
        }
        else
        {
            if (curScrollView)
            {
                // Updates the existing view with the new count instead of rebinding from 0.
                curScrollView.RefreshCureentEx(listStoreItem.Count);
                curScrollView.gameObject.SetActive(true);
            }
        }

        // The tip is left as it is in Apple review mode. Otherwise it is shown when the count is
        // 0, for example after IsFilter removes every consumable.
        if (FGlobalMiscData.Instance.isAppleReview == false && EmptyTips)
        {
            if (listStoreItem.Count <= 0)
            {
       
                EmptyTips.gameObject.SetActive(true);
            }
            else
            {
                EmptyTips.gameObject.SetActive(false);
            }
        }

        // The root is always re-activated here, since the lottery branch may have hidden it.
        scrollViewRoot.SetActive(true);
    }

    /// <summary>
    /// Restores the two components that Show disabled. If curScrollView has changed since then, the
    /// newer view is the one re-enabled.
    /// </summary>
    private void EnableDelay()
    {
        if (curScrollView)
        {
            curScrollView.scrollView.enabled = true;
            curScrollView.enabled = true;
        }
    }

    private void UpdatePropItemByIndex(Transform tran, int index)
    {
        FPropItem propItem = tran.GetComponent<FPropItem>();

        if (propItem != null
            && index < listStoreItem.Count)
        {
            // Passes the position with the item so that the cell can lay itself out by index.
            propItem.SetData(index, listStoreItem[index]);
        }
    }

    private void UpdatePropBagItemByIndex(Transform tran, int index)
    {
        FPropBagItem propBagItem = tran.GetComponent<FPropBagItem>();

        if (propBagItem != null
            && index < listStoreItem.Count)
        {
            propBagItem.SetData(index, listStoreItem[index]);
        }
    }

    /// <summary>
    /// All three newer getters read the same newer list and differ only in the BuyType they keep
    /// and the view they select.
    /// </summary>
    private void GetNewerWeaponItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetNewerShopItemList();
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.BuyType buyType = 0;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp == null)
            {
                continue;
            }

            // The type is taken from idip when present, with cfg as the fallback. Null entries are
            // skipped.
            if (temp.idip != null)
            {
                buyType = (protocol.BuyType)temp.idip.chShopType;
            }
            else if (temp.cfg != null)
            {
                buyType = (protocol.BuyType)temp.cfg.chShopType;
            }

            if (buyType == protocol.BuyType.ITEM_TYPE_WEAPON)
            {
                listStoreItem.Add(treeShopItem[i]);
            }
        }

        // Even newer items use the shared weapon view, so newer and normal weapon pages differ
        // only in content.
        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    private void GetNewerLansquenetItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetNewerShopItemList();
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.BuyType buyType = 0;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp == null)
            {
                continue;
            }

            if (temp.idip != null)
            {
                buyType = (protocol.BuyType)temp.idip.chShopType;
            }
            else if (temp.cfg != null)
            {
                buyType = (protocol.BuyType)temp.cfg.chShopType;
            }

            if (buyType == protocol.BuyType.ITEM_TYPE_LANSQUENT)
            {
                listStoreItem.Add(treeShopItem[i]);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }
    
    private void GetNewerBagItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetNewerShopItemList();
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.BuyType buyType = 0;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp == null)
            {
                continue;
            }

            if (temp.idip != null)
            {
                buyType = (protocol.BuyType)temp.idip.chShopType;
            }
            else if (temp.cfg != null)
            {
                buyType = (protocol.BuyType)temp.cfg.chShopType;
            }

            // Newer bag items are those of type ITEM_TYPE_GIFT. They are drawn with FPropBagItem,
            // because RefreshStoreSVList checks for PropNewerBag.
            if (buyType == protocol.BuyType.ITEM_TYPE_GIFT)
            {
                listStoreItem.Add(treeShopItem[i]);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    /// <summary>
    /// Keeps every weapon of the current store mode, with no subtype filter. This serves the
    /// PropWeapon sub tab.
    /// </summary>
    private void GetAllWeaponItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    /// <summary>
    /// The weapon sub tab getters repeat GetAllWeaponItems and also require a resource row whose
    /// iSubType equals one WeaponSubType value. Items without res are dropped.
    /// </summary>
    private void GetWeaponSubMachineItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Submachine)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    private void GetWeaponSniperItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Sniper)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    private void GetWeaponShortGunItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Shortgun)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    private void GetWeaponMachineItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.MachineGun)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weapon];
    }

    private void GetWeaponFragmentItems()
    {

    }

    /// <summary>
    /// Keeps every item of type ITEM_TYPE_LANSQUENT in the current store mode, shown in the
    /// lansqunent view.
    /// </summary>
    private void GetAllLansquenetItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_LANSQUENT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }

    private void GetLansAssaultItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_LANSQUENT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            // The lansquenet filters reuse FDataDefine.WeaponSubType values, such as Assault here,
            // against the resource's iSubType.
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Assault)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }

    private void GetLansSniperItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_LANSQUENT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Sniper)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }

    private void GetLansShortGunItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_LANSQUENT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.Shortgun)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }

    private void GetLansMachineItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_LANSQUENT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && temp.res != null && temp.res.iSubType == (int)FDataDefine.WeaponSubType.MachineGun)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.lansqunent];
    }

    /// <summary>
    /// The role skin and weapon skin getters filter only by store mode, each into its own view:
    /// roleSkin is index 3 and weaponSkin is index 4.
    /// </summary>
    private void GetRoleSkinItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_ROLE_SKIN);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.roleSkin];
    }

    private void GetWeaponSkinItems()
    {       
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_WEAPON_SKIN);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.weaponSkin];
    }

    /// <summary>
    /// Keeps consumables of the current store mode unless IsFilter rejects their shop config.
    /// </summary>
    private void GetConsumItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_CONSUME);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];
            if (temp.isVIP == isVipStore && !IsFilter(temp.cfg))
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.consum];
    }

    // IsFilter
    private bool IsFilter(tdrStruct.ResShopCfg cfg)
    {
        if(cfg!=null
            && cfg.iID==(int)FDataDefine.FEGoodsID.Expand_2)
        {
            // 这里条商品会在游戏中提前展示
            return true;
        }      

        if(cfg!=null
            && cfg.iID==(int)FDataDefine.FEGoodsID.Expand_3)
        {
            // 原来的slot开放方式
            if(StorageModule.Instance.IsUnlockLansquenetSlot(3)
                || StorageModule.Instance.GetConsumeInfo((int)FVipTable.eVipAttribute.LansquenetSlot_3)!=null)
            {
                return true;
            }
              
            // 现在的slot开放方式
            tdrStruct.ResLansquenetLatticeUnlock slotCfg =  FTableMgr.Instance.lansUnLockCfg.FindRecord(3); 

            if(slotCfg!=null 
                && FGlobalPlayerData.Instance.VipLevel >= slotCfg.iUnlockVipLevel)
            {
                return true;    
            }          
        }
        return false;
    }

    /// <summary>
    /// This fills no list. It shows dailyView, points curScrollView at the daily view and activates
    /// it with the scroll root, and RefreshStoreSVList returns right after.
    /// </summary>
    private void GetDailyItems()
    {
        dailyView.Show();
        curScrollView = svStoreItems[(int)EScrollIndex.daily];
        if (curScrollView)
        {
            curScrollView.gameObject.SetActive(true);
        }
        scrollViewRoot.SetActive(true);
    }

    /// <summary>
    /// Keeps every gift package of the current store mode except the two exchange types for
    /// activity and endless, whatever the package type.
    /// </summary>
    private void GetAllPropBagItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_GIFT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.GiftPackageType packageType = 0;
        for (int i = 0; i < treeShopItem.Count; i++)
        {
            temp = treeShopItem[i];

            // The package type is read from idip when present, with cfg as the fallback, as in the
            // newer getters.
            if (temp.idip != null)
            {
                packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
            }
            else if (temp.cfg != null)
            {
                packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
            }

            if (temp.isVIP == isVipStore
                && packageType != protocol.GiftPackageType.GIFT_EXCHANG_ACTIVITY
                && packageType != protocol.GiftPackageType.GIFT_EXCHANG_ENDLESS)
            {
                listStoreItem.Add(temp);
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    private void GetPropBagEquipmentItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_GIFT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.GiftPackageType packageType = 0;
        // The bag sub tabs choose their accepted package types by store mode. The VIP branch adds
        // a VIP-only type where the normal branch adds a NEWER type, and the two share the base
        // type.
        if (isVipStore)
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                // VIP equipment accepts EQUIPMENT_VIP and EQUIPMENT. The normal branch accepts
                // EQUIPMENT_NEWER and EQUIPMENT.
                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_EQUIPMENT_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_EQUIPMENT))
                {
                    listStoreItem.Add(temp);
                }
            }
        }
        else
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_EQUIPMENT_NEWER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_EQUIPMENT))
                {
                    listStoreItem.Add(temp);
                }
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    private void GetPropBagPartsItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_GIFT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.GiftPackageType packageType = 0;
        if (isVipStore)
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                // The VIP parts set is the normal set of four weapon-part package types plus
                // PART_VIP.
                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_PART_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GATLING
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GRENADELAUNCHER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_HOMINGROCKET
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_AUXILIARYFIRE))
                {
                    listStoreItem.Add(temp);
                }
            }
        }
        else
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_GATLING
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GRENADELAUNCHER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_HOMINGROCKET
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_AUXILIARYFIRE))
                {
                    listStoreItem.Add(temp);
                }
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    private void GetPropBagExpItems()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_GIFT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.GiftPackageType packageType = 0;
        if (isVipStore)
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                // The VIP experience page accepts OFFICER_VIP and EXPERIENCE. The normal page
                // accepts the three officer grades and EXPERIENCE.
                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_OFFICER_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_EXPERIENCE))
                {
                    listStoreItem.Add(temp);
                }
            }
        }
        else
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_LIGHT_OFFICER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_LIEUTENANT_OFFICER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GENERAL_OFFICER
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_EXPERIENCE))
                {
                    listStoreItem.Add(temp);
                }
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    private void GetPropBagSpecial()
    {
        List<FShopItemInfo> treeShopItem = FBusinessMgr.Instance.GetShopItemList((int)protocol.BuyType.ITEM_TYPE_GIFT);
        if (treeShopItem == null)
        {
            return;
        }

        FShopItemInfo temp = null;
        protocol.GiftPackageType packageType = 0;
        if (isVipStore)
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                // Both branches accept SPECIAL_VIP and GEMSTONE_VIP. The VIP branch adds GEMSTONE
                // and the normal branch adds GEMSTONE_NEWER.
                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_SPECIAL_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GEMSTONE_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GEMSTONE))
                {
                    listStoreItem.Add(temp);
                }
            }
        }
        else
        {
            for (int i = 0; i < treeShopItem.Count; i++)
            {
                temp = treeShopItem[i];

                if (temp.idip != null)
                {
                    packageType = (protocol.GiftPackageType)temp.idip.chGiftPackageType;
                }
                else if (temp.cfg != null)
                {
                    packageType = (protocol.GiftPackageType)temp.cfg.chGiftPackageType;
                }

                if (temp.isVIP == isVipStore
                    && (packageType == protocol.GiftPackageType.GIFT_EXCHANG_SPECIAL_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GEMSTONE_VIP
                    || packageType == protocol.GiftPackageType.GIFT_EXCHANG_GEMSTONE_NEWER))
                {
                    listStoreItem.Add(temp);
                }
            }
        }

        curScrollView = svStoreItems[(int)EScrollIndex.propBag];
    }

    /// <summary>
    /// Maps any tab value to a main tab and sub tab pair. A main tab selects its array's first
    /// entry; a sub tab selects itself and its owning main tab. Values not listed leave both
    /// unchanged.
    /// </summary>
    private void GetShowType(EShopTabType showType)
    {
        // In VIP mode, a raw 0 becomes PropWeapon. OnMainTabChange already remaps 0 for VIP, so
        // this matters only for direct callers.
        if (isVipStore && showType == 0)
        {
            showType = EShopTabType.PropWeapon;
        }

        switch (showType)
        {
            // main
            case EShopTabType.PropNewer:
                curMainTab = showType;
                curSubTab = newerSubTabs[0];
                break;

            case EShopTabType.Lottery:
                // Lottery is both main tab and sub tab, which makes RefreshStoreSVList return at
                // its Lottery case if that case is ever reached.
                curMainTab = curSubTab = showType;
                break;

            case EShopTabType.PropWeapon:
                curMainTab = showType;
                curSubTab = weaponSubTabs[0];
                break;

            case EShopTabType.PropLansquent:
                curMainTab = showType;
                curSubTab = lansquentSubTabs[0];
                break;

            case EShopTabType.PropSkin:
                curMainTab = showType;
                curSubTab = skinSubTabs[0];
                break;

            case EShopTabType.Prop:
                curMainTab = showType;
                curSubTab = itemSubTabs[0];
                break;

            case EShopTabType.PropBag:
                curMainTab = showType;
                curSubTab = propBagSubTabs[0];
                break;

            // sub type

            case EShopTabType.PropWeaponSubMachine:
            case EShopTabType.PropWeaponSniper:
            case EShopTabType.PropWeaponShortGun:
            case EShopTabType.PropWeaponMachine:
            case EShopTabType.PropWeaponFragment:
                // Example: a request for PropWeaponSniper gives curSubTab PropWeaponSniper and
                // curMainTab PropWeapon, so the weapon tab is highlighted with the sniper filter
                // applied.
                curSubTab = showType;
                curMainTab = EShopTabType.PropWeapon;
                break;

            case EShopTabType.PropLansAssault:
            case EShopTabType.PropLansSniper:
            case EShopTabType.PropLansShortGun:
            case EShopTabType.PropLansMachine:
                curSubTab = showType;
                curMainTab = EShopTabType.PropLansquent;
                break;

            case EShopTabType.PropWeaponSkin:
            case EShopTabType.PropRoleSkin:
                curSubTab = showType;
                curMainTab = EShopTabType.PropSkin;
                break;

            case EShopTabType.PropConsum:
            case EShopTabType.PropDaily:
                curSubTab = showType;
                curMainTab = EShopTabType.Prop;
                break;

            case EShopTabType.PropBagEquipment:
            case EShopTabType.PropBagParts:
            case EShopTabType.PropBagExp:
            case EShopTabType.PropBagSpecial:
                curSubTab = showType;
                curMainTab = EShopTabType.PropBag;
                break;

            case EShopTabType.PropNewerWeapon:
            case EShopTabType.PropNewerLansquenet:
            case EShopTabType.PropNewerBag:
                curSubTab = showType;
                curMainTab = EShopTabType.PropNewer;
                break;
        }
    }

    #region   refresh data

    /// <summary>
    /// Refreshes each detail popup that is currently active, then refreshes the item list without
    /// resetting it, so the open page updates in place.
    /// </summary>
    public void RefreshShowData()
    {
        if (FFrontEndHUD.Instance._propWeaponDetail
          && FFrontEndHUD.Instance._propWeaponDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propWeaponDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propLeaseWeaponDetail
            && FFrontEndHUD.Instance._propLeaseWeaponDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propLeaseWeaponDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propRoleDetail
          && FFrontEndHUD.Instance._propRoleDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propRoleDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propGiftDetail
            && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propGiftDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propConsumDetail
            && FFrontEndHUD.Instance._propConsumDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propConsumDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propWeaponSkinDetail
          && FFrontEndHUD.Instance.PropWeaponSkinDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propWeaponSkinDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propGiftDetail
          && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propGiftDetail.RefreshData();
        }

        if (FFrontEndHUD.Instance._propBagDetail
          && FFrontEndHUD.Instance._propBagDetail.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance._propBagDetail.RefreshData();
        }

        // Passes false so that RefreshCureentEx updates the current view with the new count
        // instead of rebinding from index 0.
        RefreshStoreSVList(false);
    }

    /// <summary>
    /// Rebinds the main tabs from the current array, so each tab cell redraws. It does nothing
    /// before the first OnMainTabChange sets mainTabsData.
    /// </summary>
    public void RefreshPoiont()
    {
        if (mainTabsData != null)
        {
            lvMainTab.BindDataSource(mainTabsData.Length, UpdateMainTabByIndex);
        }
    }


    /// <summary>
    /// Returns each tween to its start pose. Show calls this before activating the panel.
    /// </summary>
    private void OnResetTweenToStart()
    {
        for (int i = 0; i < tweener.Length; i++)
        {
            tweener[i].OnResetToStart();
        }
    }

    /// <summary>
    /// Plays the tweens forward. Show schedules this through FrameInvote after activation.
    /// </summary>
    private void OnFadeIn()
    {
        for (int i = 0; i < tweener.Length; i++)
        {
            tweener[i].PlayForward();
        }
    }

    /// <summary>
    /// Plays the tweens in reverse. OnReturn calls this before leaving the store.
    /// </summary>
    private void OnFadeOut()
    {
        for (int i = 0; i < tweener.Length; i++)
        {
            tweener[i].PlayReverse();
        }
    }

    #endregion

}
