/*
 * Drives one storage selection screen whose contents depend on a mode set beforehand by
 * SetSelectModeConfig: weapon, lansquenet, consumable or avatar lists for replacing, upgrading,
 * raising quality, batch sale or batch decompose. ShowPanel hides the side panels, calls one Show
 * method that configures the shared scroll view's prefab and grid, rebuilds filtered id lists from
 * StorageModule and binds them, then tweens the widgets in. Slot click callbacks route by
 * mCurrentMode to the matching side panel, and the top tab bar only changes which pre-built
 * sub-list the slot callbacks read. OnReturn tweens everything out and exits the front-end state
 * once the tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

public class FUIStorageSelectPanel:MonoBehaviour {
	/// <summary>
	/// Tab indices for the top bar; Weapon_All is 0, so the other members line up with item
	/// sub-type values 1 to 4, which RefreshWeaponData and RefreshLansquenetData compare against
	/// when sorting ids into per-tab lists.
	/// </summary>
	public enum WeaponTabType{
		Weapon_All,
		Weapon_ChongFeng,
		Weapon_JuJi,
		Weapon_SanDan,
		Weapon_JiGuan,
	}

	[Tooltip("武器道具的槽位Prefab")]
	public Transform WeaponSlotPrefab;
	[Tooltip("佣兵道具的槽位Prefab")]
	public Transform PlayerSlotPrefab;
	[Tooltip("道具的槽位Prefab")]
	public Transform PropSlotPrefab;
	[Tooltip("皮肤槽位Prefab")]
	public Transform AvatarSlotPrefab;
	[Tooltip("道具显示列表容器")]
	public UIWidget StorageContainer;
	[Tooltip("道具显示列表")]
	public FScrollView ListScrollView;
	[Tooltip("顶部类型选菜单")]
	public FUIStorageTabBar WeaponTab;
	[Tooltip("选择替换面板")]
	public FUIStorageReplacePanel SelectReplacePanel;
	public FUIStorageUpgradePanel SelectUpgradePanel;
	public FUIStorageuUpQualityPanel SelectUpQualityPanel;
	public FUIStorageAvatarSelectPanel SelectAvatarPanel;
	public FUIStorageBatchSalePanel batchSalePanel;
	public UILabel NumLabel;
	[Tooltip("页签的新提示")]
	public GameObject[] subTypeNewerTips;
	[Tooltip("页签的推荐提示")]
	public GameObject[] subTypeRecommTips;
	/// <summary>
	/// The active tab; every slot callback and panel refresh reads it to pick which sub-list to
	/// index, so it must match the list the scroll view was last bound with.
	/// </summary>
	private WeaponTabType mTopTypeTabIndex = WeaponTabType.Weapon_All;
	/// <summary>
	/// Chosen by SetSelectModeConfig before ShowPanel; nearly every method branches on it,
	/// including filtering, slot rendering and click routing.
	/// </summary>
	private StorageSelectMode mCurrentMode = StorageSelectMode.Weapon_Replace;
	/// <summary>
	/// Role the screen was opened for; in Weapon_KOF_Change the value 0 means the sub-weapon rather
	/// than a soldier.
	/// </summary>
	private int mRoleGID = 0;
	/// <summary>
	/// Id of the currently equipped item being replaced, handed to SelectReplacePanel and used when
	/// computing recommendations.
	/// </summary>
	private int mSrcGID = 0;
	private SelectMode mWeaponSelectMode = SelectMode.SelectModeMajor;
	/// <summary>
	/// True from the start of a cut-scene coroutine until it finishes, so OnReturn ignores repeated
	/// presses during the exit tween.
	/// </summary>
	private bool isPlayAnimation = false;
	/// <summary>
	/// Weapon picked in Weapon_UpQuality mode while the confirmation popup is open; read back by
	/// OnCheckWeaponUpQuality and reset to 0 afterwards.
	/// </summary>
	private int iSelectWeaponGid = 0;

	/// <summary>
	/// Result of IsChooseAllQualityWeapon for a quality filter: no weapon of that quality, all of
	/// them already in the batch list, or at least one not yet in it.
	/// </summary>
	public enum WeaponQualityChooseAll{//武器列表的品质检查
		Null_Weapon=0,
		All_Choose=1,
		NotAll_Choose=2,
	}

	#region 数据列表
	/// <summary>
	/// Filtered weapon ids for the current mode; the four lists after it are subsets split by
	/// weapon type, all rebuilt together by RefreshWeaponData.
	/// </summary>
	private List<int> mAllGunWeaponList = new List<int>();
	private List<int> mChongFengList = new List<int>();
	private List<int> mJuJiList = new List<int>();
	private List<int> mSanDanList = new List<int>();
	private List<int> mJiGuanList = new List<int>();
	/// <summary>
	/// Lansquenet counterparts of the weapon lists, rebuilt together by RefreshLansquenetData.
	/// </summary>
	private List<int> mAllLansquenetList = new List<int>();
	private List<int> mLansquenetChFList = new List<int>();
	private List<int> mLansquenetJuJiList = new List<int>();
	private List<int> mLansquenetSanDanList = new List<int>();
	private List<int> mLansquenetJiGuanList = new List<int>();
	/// <summary>
	/// Candidates for the substitution mode, filled by RefreshSubStitutionLansquenetData and read
	/// by UpdateSubLansquenetSlot.
	/// </summary>
	private List<int> mSubLansquenetList = new List<int>();
	/// <summary>
	/// Consumable resource ids (not instance ids) shown in upgrade modes, filled by
	/// RefreshConsumeData.
	/// </summary>
	private List<int> mAllConsumerList = new List<int>();
	/// <summary>
	/// Avatar ids in the order produced by ComparePiFuFunc.
	/// </summary>
	private List<int> mAllAvatarList = new List<int>();
	/// <summary>
	/// Avatar whose slot toggle is drawn on; -1 at start and 0 after closing, both of which match
	/// no id taken from the list here.
	/// </summary>
	private int curSelectAvatarID = -1;
	#endregion

	//过场动画持续时间
    private const float CutSceneDuration = 0.4f;
	/// <summary>
	/// Resting local positions for the cut-scene tweens; zero means not captured yet, and
	/// StartTweenPos records the real position on the first enter.
	/// </summary>
	private Vector3 ReplacePanelPos = Vector3.zero;
	private Vector3 UpgradePanelPos = Vector3.zero;
	private Vector3 UpQualityPanelPos = Vector3.zero;
	private Vector3 WeaponTabPos = Vector3.zero;
	private Vector3 SContainerPos = Vector3.zero;

	/// <summary>
	/// Stores the mode, role and main/vice choice only; nothing is shown until ShowPanel reads
	/// them, so this must be called first.
	/// </summary>
	public void SetSelectModeConfig( StorageSelectMode mode, int nRoleGID = 0, SelectMode select = SelectMode.SelectModeMajor) {
		mCurrentMode = mode;
		mRoleGID = nRoleGID;
		mWeaponSelectMode = select;
	}

	/// <summary>
	/// Activates the panel, hides every side panel so only the one chosen by the mode's Show method
	/// becomes visible, resets the tab tips, dispatches on mCurrentMode and starts the enter tween.
	/// </summary>
	public void ShowPanel() {
        gameObject.SetActive(true);
		//隐藏其他的面板
		if (SelectReplacePanel) {
			SelectReplacePanel.gameObject.SetActive(false);
		}
		if (SelectUpgradePanel) {
			SelectUpgradePanel.gameObject.SetActive(false);
		}
		if (SelectUpQualityPanel) {
			SelectUpQualityPanel.gameObject.SetActive(false);
		}
		if (SelectAvatarPanel) {
			SelectAvatarPanel.gameObject.SetActive(false);
		}
		if (batchSalePanel) {
			batchSalePanel.gameObject.SetActive(false);
		}
		// Both tip arrays are indexed by the same i, so subTypeRecommTips needs at least as many
		// entries as subTypeNewerTips.
		for (int i = 0; i < subTypeNewerTips.Length; ++i) {
			subTypeRecommTips[i].SetActive(false);
			subTypeNewerTips[i].SetActive(false);
		}
		// Each case reconfigures the shared scroll view and binds its own slot callback; an
		// unlisted mode only activates the panel and plays the tween.
		switch (mCurrentMode) {
		case StorageSelectMode.Weapon_Replace:
            ShowWeaponReplace(mRoleGID, mWeaponSelectMode);
			break;
		case StorageSelectMode.Lanquenet_Replace:
			ShowLanquenetReplace(mRoleGID);
			break;
		case StorageSelectMode.Weapon_Upgrade:
			ShowWeaponUpgrade();
			break;
		case StorageSelectMode.Lanquenet_Upgrade:
			ShowLansquenetUpgrade();
			break;
		case StorageSelectMode.Lanquenet_Substitution:
			ShowLansquenetSubstitution ();
			break;
		case StorageSelectMode.Weapon_UpQuality:
			ShowWeaponUpQuality();
			break;
		case StorageSelectMode.Lanquenet_UpQuality:
			ShowLansquenetUpQuality();
			break;
		case StorageSelectMode.Vehicle_Upgrade:
			ShowVehicleUpgrade();
			break;
		case StorageSelectMode.Avatar_Select:
			ShowAvatarChange();
			break;
		case StorageSelectMode.Weapon_BatchSale:
			ShowWeaponBatchSale();
			break;
		case StorageSelectMode.Weapon_BatchDecompose:
			ShowWeaponBatchDecompose();
			break;
		case StorageSelectMode.Weapon_KOF_Change:
			ShowKOFWeaponReplace(mRoleGID, mWeaponSelectMode);
			break;
		case StorageSelectMode.Weapon_SubLan_Change:
			ShowSubLansWeaponReplace (mRoleGID,mWeaponSelectMode);
			break;
		default:
			break;
		}

        // Started after the Show call so the tweens pick up widget states the Show methods just
        // set; in enter mode it leaves the state machine alone.
        StartCoroutine(PlayCutSceneAnimation(true));
	}

	/// <summary>
	/// Hides side panels and re-enables every tab toggle because the replace modes may have
	/// disabled all but one; deactivating the object also stops any running cut-scene coroutine.
	/// </summary>
	public void ClosePanel() {
		if (SelectReplacePanel) {
			SelectReplacePanel.HidePanel();
		}
		if (SelectUpgradePanel) {
			SelectUpgradePanel.HidePanel();
		}
		if (SelectUpQualityPanel) {
			SelectUpQualityPanel.HidePanel();
		}
		if (WeaponTab != null) {
			WeaponTab.EnableAllToggle();
        }
		curSelectAvatarID = 0;
        gameObject.SetActive(false);
    }


	/// <summary>
	/// Returns the live list field, not a copy, so a caller that edits it changes what the panel
	/// renders until the next RefreshWeaponData; an unmatched value falls back to the full list.
	/// </summary>
	public List<int> GetWeaponListByType(WeaponTabType type = WeaponTabType.Weapon_JuJi){//用于背包菜单从大到小排序之后通过位置来选择武器
		switch(type){
		case WeaponTabType.Weapon_All:
			return mAllGunWeaponList;
		case WeaponTabType.Weapon_ChongFeng:
			return mChongFengList;
		case WeaponTabType.Weapon_JiGuan:
			return mJiGuanList;
		case WeaponTabType.Weapon_JuJi:
			return mJuJiList;
		case WeaponTabType.Weapon_SanDan:
			return mSanDanList;
		}
		return mAllGunWeaponList;
	}


	/// <summary>
	/// Switches an upgrade screen between its consumable grid and its weapon or lansquenet grid; in
	/// other modes it does nothing.
	/// </summary>
	public void SetPanelSlotListType(bool isConsumer = true) {
		if (mCurrentMode != StorageSelectMode.Lanquenet_Upgrade &&
		    mCurrentMode != StorageSelectMode.Weapon_Upgrade) {
			return;
		}

		// Consumables use 250x134 cells, 3 rows by 6 columns, and hide the tab bar since they are
		// not split by weapon type.
		if (isConsumer) {
			if (WeaponTab != null) {
				WeaponTab.gameObject.SetActive(false);
			}
			
			ListScrollView.itemPrefab = PropSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 134;
			ListScrollView.enableShowRow = 3;
			ListScrollView.enableShowColumn = 6;
			ListScrollView.ReInit();
			
			RefreshConsumeData();
			RefreshConsumePanel();
		}
		else {
			// Weapons use 385x205 cells in 2 rows of 4, lansquenets 250x400 in 1 row of 5; ReInit
			// must follow the prefab and size changes before data is bound.
			if (WeaponTab != null) {
				WeaponTab.gameObject.SetActive(true);
			}
			if (mCurrentMode == StorageSelectMode.Weapon_Upgrade) {
				ListScrollView.itemPrefab = WeaponSlotPrefab;
				ListScrollView.cellWidth = 385;
				ListScrollView.cellHeight = 205;
				ListScrollView.enableShowRow = 2;
				ListScrollView.enableShowColumn = 4;
				ListScrollView.ReInit();
				
				RefreshWeaponData();
				RefreshWeaponPanel();
			}
			else if (mCurrentMode == StorageSelectMode.Lanquenet_Upgrade) {
				ListScrollView.itemPrefab = PlayerSlotPrefab;
				ListScrollView.cellWidth = 250;
				ListScrollView.cellHeight = 400;
				ListScrollView.enableShowRow = 1;
				ListScrollView.enableShowColumn = 5;
				ListScrollView.ReInit ();
				
				RefreshLansquenetData();
				RefreshLansquenetPanel();
			}
		}
	}
	/// <summary>
	/// Scans only the current filtered weapon list; for example with two weapons of quality 3 where
	/// one is already in the batch list, the scan stops at the missing one and returns
	/// NotAll_Choose.
	/// </summary>
	public WeaponQualityChooseAll IsChooseAllQualityWeapon(int quality){
		if (mAllGunWeaponList == null) {
			return WeaponQualityChooseAll.Null_Weapon;
		}
		if (mAllGunWeaponList.Count == 0) {
			return WeaponQualityChooseAll.Null_Weapon;
		}
		bool isChoose = false;
		bool isNotAll = false;
		// Weapons whose detail cannot be found are skipped and count neither as chosen nor as
		// missing.
		for (int i = 0; i < mAllGunWeaponList.Count; ++i) {
			WeaponDetail_TssSdt singleWeapon = FWeaponUtil.Instance.GetWeaponDetail(mAllGunWeaponList[i]);
			if (singleWeapon==null) {
				continue;
			}
			if (singleWeapon.bQuality == quality) {
				isChoose = true;
				if (!FWeaponUtil.Instance.IsBatchWeaponListContain(mAllGunWeaponList[i])) {
					isNotAll = true;
					break;
				}
			}
		}
		if (!isChoose) {
			return WeaponQualityChooseAll.Null_Weapon;
		}
		if (isNotAll) {
			return WeaponQualityChooseAll.NotAll_Choose;
		}
		return WeaponQualityChooseAll.All_Choose;
	}
	/// <summary>
	/// Adds every listed weapon of the given quality to the batch selection and returns how many
	/// matched, counting each match whether or not it was already selected.
	/// </summary>
	public int ChooseBatchWeaponByQuality(int quality){
		int num = 0;
		if (mAllGunWeaponList == null) {
			return num;
		}
		if (mAllGunWeaponList.Count == 0) {
			return num;
		}
		for (int i = 0; i < mAllGunWeaponList.Count; ++i) {
			WeaponDetail_TssSdt singleWeapon = FWeaponUtil.Instance.GetWeaponDetail(mAllGunWeaponList[i]);
			if (singleWeapon==null) {
				continue;
			}
			if (singleWeapon.bQuality == quality) {
				FWeaponUtil.Instance.AddSingleBatchWeapon(mAllGunWeaponList[i]);
				++num;
			}
		}
		return num;
	}
	/// <summary>
	/// Reverse of ChooseBatchWeaponByQuality; removes matching weapons from the batch selection
	/// without reporting a count.
	/// </summary>
	public void UnChooseBatchWeaponByQuality(int quality){
		if (mAllGunWeaponList == null) {
			return;
		}
		if (mAllGunWeaponList.Count == 0) {
			return;
		}
		for (int i = 0; i < mAllGunWeaponList.Count; ++i) {
			WeaponDetail_TssSdt singleWeapon = FWeaponUtil.Instance.GetWeaponDetail(mAllGunWeaponList[i]);
			if (singleWeapon==null) {
				continue;
			}
			if (singleWeapon.bQuality == quality) {
				FWeaponUtil.Instance.DelSingleBatchWeapon(mAllGunWeaponList[i]);
			}
		}
	}
	/// <summary>
	/// Same as the quality variant but groups qualities by StorageModule's colour index, so several
	/// quality values can match one colour.
	/// </summary>
	public void ChooseBatchWeaponByQualityColor(int qualityColor){
		if (mAllGunWeaponList == null) {
			return;
		}
		if (mAllGunWeaponList.Count == 0) {
			return;
		}
		for (int i = 0; i < mAllGunWeaponList.Count; ++i) {
			WeaponDetail_TssSdt singleWeapon = FWeaponUtil.Instance.GetWeaponDetail(mAllGunWeaponList[i]);
			if (singleWeapon==null) {
				continue;
			}
			// The colour index is derived per weapon from its quality and compared with the
			// requested index.
			int quaColor = StorageModule.Instance.GetColorIndexByQuality(singleWeapon.bQuality);
			if (quaColor == qualityColor) {
				FWeaponUtil.Instance.AddSingleBatchWeapon(mAllGunWeaponList[i]);
			}
		}
	}
	public void UnChooseBatchWeaponByQualityColor(int qualityColor){
		if (mAllGunWeaponList == null) {
			return;
		}
		if (mAllGunWeaponList.Count == 0) {
			return;
		}
		for (int i = 0; i < mAllGunWeaponList.Count; ++i) {
			WeaponDetail_TssSdt singleWeapon = FWeaponUtil.Instance.GetWeaponDetail(mAllGunWeaponList[i]);
			if (singleWeapon==null) {
				continue;
			}
            int quaColor = StorageModule.Instance.GetColorIndexByQuality(singleWeapon.bQuality);
			if (quaColor == qualityColor) {
                FWeaponUtil.Instance.DelSingleBatchWeapon(mAllGunWeaponList[i]);
			}
		}
	}
	/// <summary>
	/// Redraws the visible weapon slots and the batch panel after the batch selection changes;
	/// skipped while the panel is inactive.
	/// </summary>
	public void RefreshWeaponBatchSale(){
		if (!this.gameObject.activeSelf) {
			return;
		}
		// Passing true calls RefreshCurrent with the count instead of rebinding, so the slots are
		// redrawn rather than the data source being bound again.
		RefreshWeaponPanel(true);
		if (batchSalePanel != null) {
			batchSalePanel.RefreshPanel();
		}
	}
	#region 批量回收分解界面
	/// <summary>
	/// Decompose differs from sale only in the flag passed to batchSalePanel and in the filters
	/// RefreshWeaponData applies for this mode.
	/// </summary>
	private void ShowWeaponBatchDecompose() {
		gameObject.SetActive(true);

		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn,
			                                           FTableMgr.Instance.GetPopMsgStr(500),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex( (int)mTopTypeTabIndex );
		}
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}

		// The batch selection is cleared before the list is built so no slot is drawn as selected
		// from a previous visit.
		FWeaponUtil.Instance.ClearSelectedBatchWeapon();
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (batchSalePanel != null) {
			batchSalePanel.ShowPanel(true);
		}
	}
	#endregion
	#region 批量回收界面
	/// <summary>
	/// Opens on the All tab with the weapon grid and an emptied batch selection; locked and
	/// unsellable weapons are filtered out in RefreshWeaponData.
	/// </summary>
	private void ShowWeaponBatchSale(){
		gameObject.SetActive(true);
		
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn,
			                                           FTableMgr.Instance.GetPopMsgStr(500),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex( (int)mTopTypeTabIndex );
		}
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}
        
		FWeaponUtil.Instance.ClearSelectedBatchWeapon();
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (batchSalePanel != null) {
			batchSalePanel.ShowPanel(false);
		}
	}
	#endregion
	#region 我的武器界面
	//显示装备替换界面
	private void ShowWeaponReplace(int nRoleGID, SelectMode select) {
		gameObject.SetActive(true);
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(500),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		// The source weapon is the role's off-hand or main-hand id depending on the select mode;
		// if no record exists mSrcGID keeps its previous value.
		PlayListDetail playerWeaponTakenInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(nRoleGID);
		if (playerWeaponTakenInfo != null) {
			if (select == SelectMode.SelectModeVice) {
				mSrcGID = playerWeaponTakenInfo.iOffHandID;
			}else{
				mSrcGID = playerWeaponTakenInfo.iMainHandID;
			}
		}
		
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		// For any role other than the main role the tab is forced to that lansquenet's weapon
		// type, cast straight from the table value, and every other tab is disabled; ClosePanel
		// and OnReturn re-enable them.
		if (StorageModule.Instance.GetMainRoleGID() != nRoleGID) {
			FTempLansquenetData expt = FLansquenetManager.Instance.FindLansquenetData(nRoleGID);
			if (expt != null) {
				ResLansquenetBase rt = FTableMgr.Instance.lansquenetBaseTable.FindRecord(expt.resId);
				if (rt != null) {
					mTopTypeTabIndex = (WeaponTabType)rt.iWeaponType;
				}
			}
			if (WeaponTab != null) {
				WeaponTab.DisabelAllToggleExcept((int)mTopTypeTabIndex);
			}
		}else{
			mTopTypeTabIndex = WeaponTabType.Weapon_All;
		}
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex((int)mTopTypeTabIndex);
		}
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}
		// Tips are computed before the list is built and use mSrcGID and the tab chosen above.
		RefreshStorageTips();
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (SelectReplacePanel != null) {
			// The replace panel receives the source id, mode, role and main/vice choice to compare
			// against the slot the user clicks.
			SelectReplacePanel.ShowPanel(mSrcGID, StorageSelectMode.Weapon_Replace,nRoleGID,select);
		}
	}
	//显示装备替换界面
	private void ShowKOFWeaponReplace(int nRoleGID, SelectMode select) {
		gameObject.SetActive(true);
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(500),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		// The source weapon is looked up in the KOF prepare list by matching the soldier's id; if
		// none matches, mSrcGID keeps its earlier value.
		List<FFightPrepareSoldierSlot> ss =  FFrontEndHUD.Instance.fightPrepareKOF.PrepareSoldierList;
		for (int i = 0; i < ss.Count; i++) {
			if (ss[i].itemGId == nRoleGID ){
				mSrcGID = ss[i].weaponGid;
				break;
			}
		}
		
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		FTempLansquenetData expt = FPVPManger.Instance.findLansData(nRoleGID);
		if (expt != null) {
			ResLansquenetBase rt = FTableMgr.Instance.lansquenetBaseTable.FindRecord(expt.resId);
			if (rt != null) {
				mTopTypeTabIndex = (WeaponTabType)rt.iWeaponType;
			}
		}
		if (WeaponTab != null && nRoleGID != 0) {//佣兵只能选武器的種類，火炮可以全選
			WeaponTab.DisabelAllToggleExcept((int)mTopTypeTabIndex);
		}
		// Role id 0 stands for the KOF sub-weapon slot: the source becomes the stored sub-weapon
		// id, the tab returns to All, and the toggle restriction above was skipped for it.
		if (nRoleGID == 0) {
			mSrcGID = FPVPManger.Instance.kofSubWeaponID;
			mTopTypeTabIndex = WeaponTabType.Weapon_All;
		}

		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex((int)mTopTypeTabIndex);
		}
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (SelectReplacePanel != null) {
			SelectReplacePanel.ShowPanel(mSrcGID, StorageSelectMode.Weapon_KOF_Change,nRoleGID,select);
		}
	}
	//显示分队长替换武器界面
	private void ShowSubLansWeaponReplace(int nRoleGID, SelectMode select) {
		gameObject.SetActive(true);
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(500),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		
		// Without current substitution info the method returns after the HUD is set, leaving the
		// list and side panel unconfigured, though ShowPanel still starts the enter tween.
		SubstituteLansquentInfo info = FLansquenetManager.Instance.GetNowSubsiteInfo ();
		if (info == null) {
			FDebug.LogError("info is null");
			return;
		}
		mSrcGID = info.weaponGid;
		
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		FTempLansquenetData expt = FLansquenetManager.Instance.FindLansquenetData(info.lansGid);
		if (expt != null) {
			ResLansquenetBase rt = FTableMgr.Instance.lansquenetBaseTable.FindRecord(expt.resId);
			if (rt != null) {
				mTopTypeTabIndex = (WeaponTabType)rt.iWeaponType;
			}
		}
		// The restriction uses the weapon type of the substitution info's lansquenet, not of
		// nRoleGID.
		if (WeaponTab != null && nRoleGID != 0) {//佣兵只能选武器的種類，火炮可以全選
			WeaponTab.DisabelAllToggleExcept((int)mTopTypeTabIndex);
		}
		
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex((int)mTopTypeTabIndex);
		}
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (SelectReplacePanel != null) {
			SelectReplacePanel.ShowPanel(mSrcGID, StorageSelectMode.Weapon_SubLan_Change,nRoleGID,select);
		}
	}
	#endregion
	#region 我的佣兵列表

	//显示佣兵行李面板
	private void ShowLanquenetReplace(int nRoleGID) {
		gameObject.SetActive(true);
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(246),
			                                           FTableMgr.Instance.GetPopMsgStr(278));
		}
		// For lansquenet replacement the role id itself is the source.
		mSrcGID = nRoleGID;
		RefreshStorageTips();
		//重设滚动条 start
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = PlayerSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 400;
			ListScrollView.enableShowRow = 1;
			ListScrollView.enableShowColumn = 5;
			ListScrollView.ReInit ();
		}
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(true);
			WeaponTab.SetToggleTitle(StorageModule.mItemLansqTypeStr);
			WeaponTab.ActiveToggleIndex(0);
		}
		//重设滚动条 end

		RefreshLansquenetData();
		RefreshLansquenetPanel();

		if (SelectReplacePanel != null) {
			SelectReplacePanel.ShowPanel(mSrcGID, StorageSelectMode.Lanquenet_Replace);
		}
	}
	#endregion
	#region 强化选择面板
	//装备强化界面
	private void ShowWeaponUpgrade() {
		gameObject.SetActive(true);
		//左上角回退按钮  
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(460),
			                                           FTableMgr.Instance.GetPopMsgStr(500));
		}
		// Seeds the selection lists from the pending consume info before the grid is bound, so
		// already chosen items are drawn as selected.
		RefreshUpgradeSelectedInfo();
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive(false);
		}
		// Weapon upgrade starts on the consumable grid; SetPanelSlotListType(false) switches it to
		// weapons later.
		SetPanelSlotListType(true);
		if (SelectUpgradePanel != null) {
			SelectUpgradePanel.ShowPanel();
		}
	}
	//显示佣兵升品界面
	private void ShowLansquenetUpgrade() {
		gameObject.SetActive (true);
		//左上角回退按钮
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData (OnReturn, 
			                                            FTableMgr.Instance.GetPopMsgStr (460), 
			                                            FTableMgr.Instance.GetPopMsgStr (248));
		}
		//重设滚动条 start
		if (ListScrollView != null) {
			// Same consumable cell size as SetPanelSlotListType but 4 columns instead of 6.
			ListScrollView.itemPrefab = PropSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 134;
			ListScrollView.enableShowRow = 3;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit ();
		}
		RefreshConsumeData ();
		RefreshConsumePanel ();
		if (SelectUpQualityPanel != null) {
			SelectUpQualityPanel.ShowPanel (StorageSelectMode.Lanquenet_Upgrade);
		}
	}

	/// <summary>
	/// Lists spare lansquenets for substitution with the tab bar hidden, so UpdateSubLansquenetSlot
	/// reads mSubLansquenetList directly regardless of tab.
	/// </summary>
	private void ShowLansquenetSubstitution()
	{
		gameObject.SetActive (true);
		//左上角回退按钮
		if( FFrontEndHUD.Instance.leftTopPanel != null )
		{
			FFrontEndHUD.Instance.leftTopPanel.SetData( OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(246), 
			                                           FTableMgr.Instance.GetPopMsgStr(278) );
		}
		
		if (WeaponTab) {
			WeaponTab.gameObject.gameObject.SetActive(false);
		}
		
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		
		// Built before the scroll view is configured; the binding below uses its count.
		RefreshSubStitutionLansquenetData();
		
		//重设滚动条 start
		if( ListScrollView != null )
		{
			ListScrollView.itemPrefab = PlayerSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 400;
			ListScrollView.enableShowRow = 1;
			ListScrollView.enableShowColumn = 5;
			ListScrollView.ReInit();
		}
		if (ListScrollView != null) {
			ListScrollView.BindDataSource(mSubLansquenetList.Count,UpdateSubLansquenetSlot);
		}
		mSrcGID = 0;
		// The source is the lansquenet currently in the substitution slot, or 0 when there is no
		// info.
		SubstituteLansquentInfo info = FLansquenetManager.Instance.GetNowSubsiteInfo();
		if (info != null) {
			mSrcGID = info.lansGid;
		}
		if (SelectReplacePanel != null) {
			// The mode is set on the replace panel and also passed to ShowPanel.
			SelectReplacePanel.SetCurrentStorageSelectMode(StorageSelectMode.Lanquenet_Substitution);
			SelectReplacePanel.ShowPanel(mSrcGID, StorageSelectMode.Lanquenet_Substitution);
		}
	}

	/// <summary>
	/// Sorts owned lansquenets descending in substitution mode, then drops equipped ones, those
	/// without detail data and those already used as substitutes.
	/// </summary>
	private void RefreshSubStitutionLansquenetData() {
		mSubLansquenetList.Clear();
		
		List<int> mOwnLansqenetList = StorageModule.Instance.GetOwnLansquenetList();
		if (mCurrentMode == StorageSelectMode.Lanquenet_Substitution) {
			StorageModule.Instance.SortLansListByDesc(mOwnLansqenetList);
		}
		// i holds the count and j is the loop index.
		for( int i = mOwnLansqenetList.Count, j = 0; j < i; ++j)
		{
			if(StorageModule.Instance.IsEquipLanquenet(mOwnLansqenetList[j]))
			{
				continue;
			}
			FLansquenetProp pInfo = StorageModule.Instance.GetLansqueneInfo(mOwnLansqenetList[j]);
			if( pInfo == null || pInfo.lansquenetDetail == null)
			{
				continue;
			}
			if (FLansquenetManager.Instance.IsSubstitutionLanquenet (mOwnLansqenetList [j])) {
				continue;
			}
			mSubLansquenetList.Add(mOwnLansqenetList[j]);
		}
	}
	//武器升品界面
	private void ShowWeaponUpQuality() {
		gameObject.SetActive (true);
		// Copies each pending consume item into the selected weapon list, which UpdateWeaponSlot
		// reads in this mode to mark selected slots; the result of GetConsumeListInfo is used
		// without a null check.
		UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo ();
		for (int j = 0, jn = consumeInfo.itemToBeConsumeList.Count; j < jn; ++j) {
			FWeaponUtil.Instance.AddSingleWeapon (consumeInfo.itemToBeConsumeList [j]);
		}
		//左上角回退按钮
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData (OnReturn, 
			                                            FTableMgr.Instance.GetPopMsgStr (460), 
			                                            FTableMgr.Instance.GetPopMsgStr (500));
		}
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive (true);
			WeaponTab.SetToggleTitle (StorageModule.mItemWeaponTypeStr);
			WeaponTab.ActiveToggleIndex (0);
		}
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		//重设滚动条 start
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = WeaponSlotPrefab;
			ListScrollView.cellWidth = 385;
			ListScrollView.cellHeight = 205;
			ListScrollView.enableShowRow = 2;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit();
		}
		RefreshWeaponData();
		RefreshWeaponPanel();
		if (SelectUpQualityPanel) {
			SelectUpQualityPanel.ShowPanel(StorageSelectMode.Weapon_UpQuality);
		}
	}
	//显示佣兵升品界面
	private void ShowLansquenetUpQuality() {
		// Lansquenet quality raise uses the lansquenet grid; RefreshLansquenetData filters it to
		// valid material candidates for the lansquenet shown by FUIActorUtil.
		gameObject.SetActive (true);
		//左上角回退按钮
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData (OnReturn, 
			                                            FTableMgr.Instance.GetPopMsgStr (460), 
			                                            FTableMgr.Instance.GetPopMsgStr (246));
		}
		if (WeaponTab != null) {
			WeaponTab.gameObject.SetActive (true);
			WeaponTab.SetToggleTitle (StorageModule.mItemLansqTypeStr);
			WeaponTab.ActiveToggleIndex (0);
		}
		mTopTypeTabIndex = WeaponTabType.Weapon_All;
		//重设滚动条 start
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = PlayerSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 400;
			ListScrollView.enableShowRow = 1;
			ListScrollView.enableShowColumn = 5;
			ListScrollView.ReInit ();
		}
		RefreshLansquenetData();
		RefreshLansquenetPanel();
		if (SelectUpQualityPanel) {
			SelectUpQualityPanel.ShowPanel(StorageSelectMode.Lanquenet_UpQuality);
		}
	}
	//显示战车升级界面
	private void ShowVehicleUpgrade() {
		gameObject.SetActive (true);
		//左上角回退按钮
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData (OnReturn, 
			                                            FTableMgr.Instance.GetPopMsgStr (460), 
			                                            FTableMgr.Instance.GetPopMsgStr (248));
		}

		//重设滚动条 start
		if (ListScrollView != null) {
			// Vehicle upgrade shows only consumables of the Vehicle sub-type and routes clicks to
			// the quality panel's vehicle handlers.
			ListScrollView.itemPrefab = PropSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 134;
			ListScrollView.enableShowRow = 3;
			ListScrollView.enableShowColumn = 4;
			ListScrollView.ReInit ();
		}
		RefreshConsumeData ();
		RefreshConsumePanel ();
		if (SelectUpQualityPanel != null) {
			SelectUpQualityPanel.ShowPanel (StorageSelectMode.Vehicle_Upgrade);
		}
	}
	#endregion


	#region 皮肤显示界面管理
	/// <summary>
	/// Sorts the player's skin list in place with ComparePiFuFunc and keeps only ids with a local
	/// avatar record, preserving the sorted order.
	/// </summary>
	protected void RefreshAvatarData() {
		mAllAvatarList.Clear();
		List<SkinOne> tempList = StorageModule.Instance.PlayerAvatorInfo;
		if (tempList == null) {
			return;
		}
		// Sort mutates the list held by StorageModule, so its order changes for other readers too.
		tempList.Sort(ComparePiFuFunc);
		ResAvatarType resAvatarInfo = null;
		for (int i = tempList.Count, j = 0; j < i; ++j) {
			if (tempList[j] == null) {
				continue;
			}
			FFileLogger.Log("[FUIStorageSelectPanle]::RefreshAvatarData 1 iAvatarID = "+tempList[j].iAvatarID + " state = "+ tempList[j].chState);
			resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(tempList[j].iAvatarID);
			if (resAvatarInfo == null) {
				continue;
			}
			mAllAvatarList.Add(tempList[j].iAvatarID);
		}
	}

	//按照默认的顺序降序排列，当前佩戴中的显示在默认列表的第一位,HP状态的显示在第二位
	//降序顺序:当前佩戴装备 > HP装备 > 普通可佩戴装备 > 未拥有的装备
	public static int ComparePiFuFunc(protocol.SkinOne a, protocol.SkinOne b)
	{

		// Ranks state 2 first, then state 1, then everything else; ties fall to descending
		// iAvatarID. For example states 0, 2 and 1 with ids 5, 3 and 9 sort as 3, 9, 5.
		bool isUsingA = false;
		bool isHPA = false;
		if (a != null) {
			if (a.chState == 2) {//佩戴中
				isHPA = true; 
				isUsingA = true;
			} else if (a.chState == 1) {//HP状态
				isUsingA = true;
			} 
		}
		bool isUsingB = false;
		bool isHPB = false;
		if (b != null) {
			if (b.chState == 2) {
				isHPB = true;
				isUsingB = true;
			} else if (b.chState == 1) {
				isUsingB = true;
			}
		}

		// State 2 sets both flags, so this first pair of checks puts it ahead of state 1, which
		// only sets isUsing.
		if (isHPA && !isHPB) {
			return -1;
		}
		if (isHPB && !isHPA) {
			return 1;
		}
		    
		if (isUsingA && !isUsingB) {
			return -1;
		}
		if (isUsingB && !isUsingA) {
			return 1;
		}

		// Reached only when neither side has state 1 or 2; a null entry then sorts after a
		// non-null one and two nulls compare equal.
		if (a == null) {
			return b == null ? 0 : 1;
		}
		if (b == null) {
			return -1;
		}
		
		// Higher ids come first among entries of the same rank.
		if (a.iAvatarID > b.iAvatarID) {
			return -1;
		} else if (b.iAvatarID > a.iAvatarID) {
			return 1;
		}
		
		return 0;
	}

	/// <summary>
	/// Binds the avatar count and callback; the scroll view must already be configured for
	/// AvatarSlotPrefab.
	/// </summary>
	protected void RefreshAvatarSelectPanel()
	{
		
		if (ListScrollView != null )
		{
			ListScrollView.BindDataSource( mAllAvatarList.Count, UpdateAvatarSlot);
		}
	}

	/// <summary>
	/// Avatar slots reuse FUIStoragePlayerSlot; items past the list end or without that component
	/// are left untouched.
	/// </summary>
	protected void UpdateAvatarSlot( Transform item, int dataIndex )
	{
		if (item == null) {
			return;
		}
		if( dataIndex >= mAllAvatarList.Count )
		{
			return;
		}
		int avatarID = mAllAvatarList[dataIndex];
		FUIStoragePlayerSlot slot = item.GetComponent<FUIStoragePlayerSlot>();
		if (slot == null) {
			return;
		}

		// optionCanBeNone is enabled only while setting the value so the toggle group accepts
		// turning this toggle off, then it is restored.
		UIToggle uiToggle = item.GetComponent<UIToggle>();
		if (uiToggle) {
			uiToggle.optionCanBeNone = true;
			if (avatarID == curSelectAvatarID) {
				uiToggle.value = true;
			}else{
				uiToggle.value = false;
			}
			uiToggle.optionCanBeNone = false;
		}

		slot.onClickSlot = OnClickAvatarSlot;
		slot.SetAvatarData(avatarID);
	}

	/// <summary>
	/// Avatar selection hides the tab bar and shows avatar slots in 250x400 cells, 1 row of 5.
	/// </summary>
	protected void ShowAvatarChange ()
	{		
		if (WeaponTab != null ) {
			WeaponTab.gameObject.SetActive(false);
		}
		gameObject.SetActive(true);		
		//左上角回退按钮
		if (FFrontEndHUD.Instance.leftTopPanel != null) {
			FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, 
			                                           FTableMgr.Instance.GetPopMsgStr(460), 
			                                           FTableMgr.Instance.GetPopMsgStr(276));
		}

		//重设滚动条 start
		if (ListScrollView != null) {
			ListScrollView.itemPrefab = AvatarSlotPrefab;
			ListScrollView.cellWidth = 250;
			ListScrollView.cellHeight = 400;
			ListScrollView.enableShowRow = 1;
			ListScrollView.enableShowColumn = 5;
			ListScrollView.ReInit ();
		}
		RefreshAvatarData();
		RefreshAvatarSelectPanel();

		if (SelectAvatarPanel) {
			SelectAvatarPanel.ShowAvatarPanel();
		}
	}
	#endregion
	/// <summary>
	/// Routes a weapon click by mode; the replace modes fire a tutorial event first, and locked
	/// weapons in the upgrade, quality and batch modes show a tip instead of being picked.
	/// </summary>
	private void OnClickWeaponSlot(FUIStorageWeaponSlot slot) {
		if (slot == null) {
			return;
		}
		if (mCurrentMode == StorageSelectMode.Weapon_Replace ||
		    mCurrentMode == StorageSelectMode.Weapon_KOF_Change ||
		    mCurrentMode == StorageSelectMode.Weapon_SubLan_Change) {
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_WEAPONSELECT,FTutorialWeaponSelect.WeaponOp.TWOP_Click_SelectWeapon);
			SelectReplacePanel.OnClickWeaponSlot(slot);
		}else if (mCurrentMode == StorageSelectMode.Weapon_Upgrade) {
			if (slot.isLocked) {
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                    FTableMgr.Instance.GetPopMsgStr(700131), 2.0f, 0, 0);
				return;
			}
            SelectUpgradePanel.OnClickWeaponSlot(slot);
		}else if (mCurrentMode == StorageSelectMode.Weapon_UpQuality) {
					if (slot.isLocked) {
					FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, 
					                         FTableMgr.Instance.GetPopMsgStr (700131), 2.0f, 0, 0);
					return;
					}
					// In the quality-raise mode a weapon above level 1 asks for confirmation
					// through OnCheckWeaponUpQuality instead of being picked; its id is held in
					// iSelectWeaponGid until the answer arrives.
					WeaponDetail_TssSdt choosed = FWeaponUtil.Instance.GetWeaponDetail(slot.mWeaponGID);
					if (choosed != null && choosed.nLevel > 1) {
					iSelectWeaponGid = slot.mWeaponGID;
					FPopMsgMgr.Instance.Show (50069, POPMSG_TYPE.OK_NO, String.Empty,
					                          OnCheckWeaponUpQuality, null , null );
					}else{
					FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_WEAPONUPGRADE,FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_SelectWeapon);
					SelectUpQualityPanel.OnClickWeaponSlot(slot);
					}
		}
		else if (mCurrentMode == StorageSelectMode.Weapon_BatchSale ||
		         mCurrentMode == StorageSelectMode.Weapon_BatchDecompose) {//小菜单实现
			if (slot.isLocked) {
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
				                FTableMgr.Instance.GetPopMsgStr(700131), 2.0f, 0, 0);
				return;
			}
			batchSalePanel.OnClickWeaponSlot(slot);
		}
	}

	/// <summary>
	/// On confirmation it sets the weapon draw state's target and decompose type, then replaces the
	/// current front-end state with it; the stored id is cleared either way.
	/// </summary>
	protected void OnCheckWeaponUpQuality(bool bChoose){
		if (bChoose) {
			WeaponDetail_TssSdt choosed = FWeaponUtil.Instance.GetWeaponDetail(iSelectWeaponGid);
			FFEWeaponDrawState.targetDetail = choosed;
			FFEWeaponDrawState.decomposeType = WeaponDecomposeType.DecomposeTypeLearn;
			FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponDrawState));
		}
		iSelectWeaponGid = 0;
	}
	/// <summary>
	/// Replace mode forwards directly; quality-raise mode rejects locked lansquenets with a tip;
	/// other modes ignore the click.
	/// </summary>
	private void OnClickLanquenetSlot(FUIStoragePlayerSlot slot) {
		if (mCurrentMode == StorageSelectMode.Lanquenet_Replace) {
			SelectReplacePanel.OnClickLanquenetSlot(slot);
		} else if (mCurrentMode == StorageSelectMode.Lanquenet_UpQuality) {
			if (slot.isLocked) {
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
				                         FTableMgr.Instance.GetPopMsgStr(700132), 2.0f, 0, 0);
				return;
			}
			SelectUpQualityPanel.OnClickLansquenetSlot(slot);
		}
	}

	/// <summary>
	/// Clicks are forwarded only in substitution mode.
	/// </summary>
	private void OnClickSubLanquenetSlot(FUIStoragePlayerSlot slot) {
		if (slot == null) {
			return;
		}
		if (mCurrentMode == StorageSelectMode.Lanquenet_Substitution) {
			SelectReplacePanel.OnClickLanquenetSlot(slot);
		}
	}

	/// <summary>
	/// Records the clicked avatar so later slot refreshes draw its toggle on, then forwards to the
	/// avatar panel.
	/// </summary>
	private void OnClickAvatarSlot(FUIStoragePlayerSlot slot) {
		if (slot == null) {
			return;
		}
		if (mCurrentMode != StorageSelectMode.Avatar_Select) {
			return;
		}
		curSelectAvatarID = slot.targetAvatarID;
		if (SelectAvatarPanel) {
			SelectAvatarPanel.OnClickAvatarSlot( slot);
		}
	}
	/// <summary>
	/// The three upgrade modes use different handlers; Lanquenet_Upgrade and Vehicle_Upgrade both
	/// go to the quality panel.
	/// </summary>
	private void OnClickConsumerSlot(FUIStoragePropsSlot slot) {
		if (mCurrentMode == StorageSelectMode.Weapon_Upgrade) {
			SelectUpgradePanel.OnClickConsumeSlot(slot);
		} else if (mCurrentMode == StorageSelectMode.Lanquenet_Upgrade) {
			SelectUpQualityPanel.OnClickConsumeSlot(slot);
		} else if (mCurrentMode == StorageSelectMode.Vehicle_Upgrade) {
			SelectUpQualityPanel.OnClickConsumeSlotVehicle(slot);
		}
	}
	/// <summary>
	/// Quantity changes follow the same mode routing as consumable clicks.
	/// </summary>
	private void OnClickSubConsumerCount(FUIStoragePropsSlot slot) {
		if (mCurrentMode == StorageSelectMode.Weapon_Upgrade) {
			SelectUpgradePanel.OnConsumeCountChange(slot);
		} else if (mCurrentMode == StorageSelectMode.Lanquenet_Upgrade) {
			SelectUpQualityPanel.OnConsumeCountChange(slot);
		} else if (mCurrentMode == StorageSelectMode.Vehicle_Upgrade) {
			SelectUpQualityPanel.OnConsumeCountChangeVehicle(slot);
		}
	}

	/// <summary>
	/// Refreshes recommendation data, then shows one tip per tab; tip index i belongs to sub-type i
	/// + 1 because tab 0 is Weapon_All. Only the weapon replace mode passes the tab to the weapon
	/// recommendation.
	/// </summary>
	public void RefreshStorageTips() {
		StorageModule.Instance.RefreshRecommendLansquenetList();
		if (mCurrentMode == StorageSelectMode.Weapon_Replace) {
			StorageModule.Instance.RefreshRecommendWeaponList(mSrcGID, (int)mTopTypeTabIndex);
		} else {
			StorageModule.Instance.RefreshRecommendWeaponList(mSrcGID);
		}
		if (mCurrentMode == StorageSelectMode.Weapon_Replace) {
			for (int i = 0; i < subTypeNewerTips.Length; ++i) {
				if (subTypeNewerTips[i]) {
					subTypeNewerTips[i].SetActive(false);
				}
				if (subTypeRecommTips[i]) {
					subTypeRecommTips[i].SetActive(false);
				}
				// A recommended sub-type shows only the recommend tip; the new tip appears only
				// when it is not recommended.
				if (StorageModule.Instance.IsRecommendWeaponSubType(i + 1)) {
					if (subTypeRecommTips[i]) {
						subTypeRecommTips[i].SetActive(true);
					}
				} else if (StorageModule.Instance.IsNewWeaponSubType(i + 1)) {
					if (subTypeNewerTips[i]) {
						subTypeNewerTips[i].SetActive(true);
					}
				}
			}
		} else if (mCurrentMode == StorageSelectMode.Lanquenet_Replace) {
			for (int i = 0; i < subTypeNewerTips.Length; ++i) {
				if (subTypeNewerTips[i]) {
					subTypeNewerTips[i].SetActive(false);
				}
				if (subTypeRecommTips[i]) {
					subTypeRecommTips[i].SetActive(false);
				}
				if (StorageModule.Instance.IsRecommendLansquenetSubType(i + 1)) {
					if (subTypeRecommTips[i]) {
						subTypeRecommTips[i].SetActive(true);
					}
				} else if (StorageModule.Instance.IsNewLansquenetSubType(i + 1)) {
					if (subTypeNewerTips[i]) {
						subTypeNewerTips[i].SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Re-selecting the current tab does nothing; otherwise only the panel is rebound from the
	/// lists already built, with no refiltering.
	/// </summary>
	public void OnTopBarToggleChange(int index) {
		if ((int)mTopTypeTabIndex == index) {
			return;
		}
		mTopTypeTabIndex = (WeaponTabType)index;
		switch (mCurrentMode) {
		case StorageSelectMode.Weapon_Replace:
		case StorageSelectMode.Weapon_Upgrade:
		case StorageSelectMode.Weapon_UpQuality:
		case StorageSelectMode.Weapon_BatchSale:
		case StorageSelectMode.Weapon_BatchDecompose:
		case StorageSelectMode.Weapon_KOF_Change:
		case StorageSelectMode.Weapon_SubLan_Change:
			RefreshWeaponPanel();
			break;
		case StorageSelectMode.Lanquenet_Replace:
		case StorageSelectMode.Lanquenet_UpQuality:
			RefreshLansquenetPanel();
			break;
		}
	}


	/// <summary>
	/// Registers with the HUD, binds the tab bar callback and starts hidden, so ShowPanel is
	/// required before anything appears.
	/// </summary>
	private void Awake() {
		FFrontEndHUD fUIPane = FFrontEndHUD.Instance;
		if (fUIPane) {
			fUIPane.uiStorageSelectPane = this;
		}
		if (WeaponTab != null) {
			WeaponTab.SetToggleGroup( (int)FUIStorageTabBar.ToggleGroupId.StorageSelectPanel );
			WeaponTab.onTabChange = OnTopBarToggleChange;
			WeaponTab.gameObject.SetActive(false);
		}
		// In NGUI the z component of baseClipRegion is the width, so the clip area widens by the
		// layout offset on both sides.
		Vector4 region = ListScrollView.panel.baseClipRegion;
		region.z += FLayoutConst.offsetW * 2.0f;
		ListScrollView.panel.baseClipRegion = region;
        
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the HUD reference so it does not point at a destroyed panel.
	/// </summary>
	private void OnDestroy() {
		//清理全局备份
		if (FFrontEndHUD.Instance != null) {
			FFrontEndHUD.Instance.uiStorageSelectPane = null;
		}
	}

	private void Start() {
	}
	
	/// <summary>
	/// Ignored while a cut-scene is playing; reactivates the panel if needed so the exit coroutine
	/// can run, since a coroutine cannot be started on an inactive object.
	/// </summary>
	public void OnReturn() {
		if (isPlayAnimation) {
			return;
		}
		if (WeaponTab != null) {
			WeaponTab.EnableAllToggle();
			WeaponTab.gameObject.SetActive(false);
		}
		if (!gameObject.activeSelf) {
			gameObject.SetActive(true);
		}
		curSelectAvatarID = 0;
		// The exit coroutine ends by leaving the current front-end state, so closing finishes
		// about 0.41 seconds later.
		StartCoroutine(PlayCutSceneAnimation(false));
	}


	/// <summary>
	/// Clears both weapon and item selections, then adds every pending consume entry to each, so
	/// the two lists start out identical.
	/// </summary>
	private void RefreshUpgradeSelectedInfo() {
		FWeaponUtil.Instance.ClearSelectedWeapon();
		FWeaponUtil.Instance.ClearSelectedItem();
		UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
		if (consumeInfo != null ) {
			List<FBaseProp> propList = consumeInfo.itemToBeConsumeList;
			for (int j = 0; j < propList.Count; ++j) {
				FWeaponUtil.Instance.AddSingleWeapon(propList[j]);
			}
			for (int j = 0; j < propList.Count; ++j) {
				FWeaponUtil.Instance.AddSingleItem(propList[j]);
			}
		}
	}

	/// <summary>
	/// Checks a candidate against the lansquenet shown by FUIActorUtil; missing data on either side
	/// or a missing quality record logs an error and rejects it.
	/// </summary>
	private bool IsLansquenetUpQulity(int nGID) {//评价佣兵是否可以升品显示在背包
		int mainGID = FUIActorUtil.Instance.NowShowGid;
		FTempLansquenetData targetLansData = FLansquenetManager.Instance.FindLansquenetData(mainGID);
		if (targetLansData == null) {//客户端存储问题
			FDebug.LogError("targetLansData == null, nGID="+ nGID);
			return false;
		}
		FTempLansquenetData curlansData = FLansquenetManager.Instance.FindLansquenetData(nGID);
		if (curlansData == null) {//客户端存储问题
			FDebug.LogError("curlansData == null, , nGID="+ nGID);
			return false;
		}
		ResLansquenetQuality qualityData = FTableMgr.Instance.lansquenetQualityTable.FindRecord(targetLansData.quality);
		if (qualityData == null) {//数据配置问题
			FDebug.LogError("qualityData == null, targetLansData.quality="+ targetLansData.quality);
			return false;
		}
		
		// The candidate's quality must lie within the target quality's consume range; for example
		// a record with min 1 and max 2 accepts candidate quality 2 and rejects 3.
		if (curlansData.quality< qualityData.iMinConsumGrade ||
		    curlansData.quality> qualityData.iMaxConsumGrade) {//判断品阶是否满足要求
			return false;
		}
		if (curlansData.resId != targetLansData.resId) {//判断是不是同一个类型
			return false;
		}
		
		return true;
	}
	#region 武器背包管理
	/// <summary>
	/// Rebuilds the weapon lists for the current mode through a chain of filters; a weapon that
	/// passes them all goes into the full list and at most one type list.
	/// </summary>
	private void RefreshWeaponData() {//重画武器列表
		mAllGunWeaponList.Clear();
		mChongFengList.Clear();
		mJuJiList.Clear();
		mSanDanList.Clear();
		mJiGuanList.Clear();
		List<int> gunWeaponList = StorageModule.Instance.GetOwnWeaponList();
		// Replace and KOF modes sort descending, all other modes ascending; the sort is applied to
		// the list StorageModule returns.
		if (mCurrentMode == StorageSelectMode.Weapon_Replace ||
		    mCurrentMode == StorageSelectMode.Weapon_KOF_Change) {
			StorageModule.Instance.SortWeaponListByDesc(gunWeaponList);
		}else{
			StorageModule.Instance.SortWeaponListByAsc(gunWeaponList);
		}

		// Falls back to an empty list when the HUD or KOF prepare view is absent, so the KOF loop
		// below has nothing to match.
		List<LansOptKOFBrief> mTokenSoldier = new List<LansOptKOFBrief>();
		if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.fightPrepareKOF) {
			mTokenSoldier = FFrontEndHUD.Instance.fightPrepareKOF.tokenSoldier;
		}
		WeaponDetail_TssSdt wd = null;
		for (int i = 0; i < gunWeaponList.Count; ++i) {
			// In KOF mode, weapons already taken by other soldiers, equipped on this role, or used
			// as the KOF sub-weapon are hidden; other modes hide equipped weapons instead.
			if (mCurrentMode == StorageSelectMode.Weapon_KOF_Change){
				//主角武器在已选其他人的武器中/副武器在已选其他人武器中,则不显示
				bool inSelected = false;
				for (int i1 = 0; i1 < mTokenSoldier.Count; i1++) {
					if (gunWeaponList[i] == mTokenSoldier[i1].iLansWeaponID) {
						inSelected = true ;
						break;
					}
				}
				// This line reads fightPrepareKOF without the null check done above.
				FFightPrepareKOF ffkf = FFrontEndHUD.Instance.fightPrepareKOF;
				int index = ffkf.IndexofWeaponArmed(gunWeaponList[i]);
				if (index > -1 && ffkf.PrepareSoldierList[index].itemGId ==mRoleGID) {
					inSelected = true;	
				}
				if (FPVPManger.Instance.kofSubWeaponID == gunWeaponList[i]) {
					inSelected = true ;
				}
				if (inSelected) {
					continue;
				}
			}else if (StorageModule.Instance.IsEquipWeapon(gunWeaponList[i])) {
				continue;
			}
			wd = FWeaponUtil.Instance.GetWeaponDetail(gunWeaponList[i]);
			if (wd == null) {
				continue;
			}
			// Batch modes hide locked weapons; decompose also hides any weapon whose decompose
			// state is not 0.
			if((mCurrentMode == StorageSelectMode.Weapon_BatchSale||
			    mCurrentMode == StorageSelectMode.Weapon_BatchDecompose)&&
			   wd.isLocked != 0){//武器小菜单分支
				continue;
			}
			if (mCurrentMode == StorageSelectMode.Weapon_BatchDecompose) {//武器小菜单分支
				int state = FWeaponUtil.Instance.IsWeaponCanDecompose(wd);
				if (state != 0) {
					continue;
				}

			}
			// Material modes (upgrade and quality raise) also exclude the target weapon itself and
			// weapons that cannot serve as material.
			UpgradeConsumeInfo infoList = FWeaponUtil.Instance.GetConsumeListInfo();
			if (mCurrentMode != StorageSelectMode.Weapon_Replace &&
			    mCurrentMode != StorageSelectMode.Weapon_BatchSale&&
			    mCurrentMode != StorageSelectMode.Weapon_BatchDecompose&& 
			    mCurrentMode != StorageSelectMode.Weapon_KOF_Change &&
			    mCurrentMode != StorageSelectMode.Weapon_SubLan_Change) {
				if (gunWeaponList[i] == infoList.iTarget) {
					continue;
				}
				if (!FWeaponUtil.Instance.IsWeaonCanAsMaterail(wd)) {
					continue;
				}
			}
			if (mCurrentMode == StorageSelectMode.Weapon_BatchSale) {//小菜单分支
				if (!FWeaponUtil.Instance.IsWeaponCanSale(wd)) {
					continue;
				}
			}

			ResWeaponType tempWeaponType = FWeaponUtil.Instance.GetWeaponResInfo(gunWeaponList[i]);
			if (tempWeaponType == null) {//找不到描述，则认为是无效的道具
				continue;
			}
			// Quality raise keeps only weapons with the same parent quality as the target, quality
			// not above it, and the same weapon resource id.
			if (mCurrentMode == StorageSelectMode.Weapon_UpQuality) {
				int mainWeaponGID = infoList.iTarget;
				if (StorageModule.Instance.CompareWeaponByParentQuality(gunWeaponList[i], mainWeaponGID) != 0 ||
				    StorageModule.Instance.CompareWeaponByQuality(gunWeaponList[i], mainWeaponGID) > 0) {
					continue;
				}
				ResWeaponType resMainWeaponType = FWeaponUtil.Instance.GetWeaponResInfo(infoList.iTarget);
				if (resMainWeaponType == null) {
					continue;
				}
				if (resMainWeaponType.iWeaponResId != tempWeaponType.iWeaponResId) {
					continue;
				}
			}
			// Always true here since null entries were skipped above; a weapon type outside the
			// four tab values appears only in the All list.
			if (tempWeaponType != null) {
				mAllGunWeaponList.Add(gunWeaponList[i]);
				if (tempWeaponType.iWeaponType == (int)WeaponTabType.Weapon_ChongFeng) {
					mChongFengList.Add(gunWeaponList[i]);
				}else if (tempWeaponType.iWeaponType == (int)WeaponTabType.Weapon_JuJi) {
					mJuJiList.Add(gunWeaponList[i]);
				}else if (tempWeaponType.iWeaponType == (int)WeaponTabType.Weapon_SanDan) {
					mSanDanList.Add(gunWeaponList[i]);
				}else if (tempWeaponType.iWeaponType == (int)WeaponTabType.Weapon_JiGuan) {
					mJiGuanList.Add(gunWeaponList[i]);
				}
			}
		}
	}
	/// <summary>
	/// Shows the filtered count over a fixed 300, for example (12/300).
	/// </summary>
	private void RefreshWeaponNumAndAll(UILabel label) {
		if (label == null) {
			return;
		}
		if (mAllGunWeaponList != null) {
			label.text = "(" + mAllGunWeaponList.Count + "/" + 300 + ")";
		}else{
			label.text = "(" + 0 + "/" + 300 + ")";
		}
	}

	/// <summary>
	/// Same format for lansquenets with a fixed 50, for example (7/50).
	/// </summary>
	private void RefreshLansquenetNumAndAll(UILabel label) {
		if (label == null) {
			return;
		}
		if (mAllLansquenetList != null) {
			label.text = "(" + mAllLansquenetList.Count + "/" + 50 + ")";
		}else{
			label.text = "(" + 0 + "/" + 50 + ")";
		}
	}
	/// <summary>
	/// Picks the count for the active tab; any value outside the four types, including Weapon_All,
	/// uses the full list.
	/// </summary>
	private void RefreshWeaponPanel(bool isRefreshCurrent = false) {
		RefreshWeaponNumAndAll(NumLabel);
		int Num = 0;
		switch (mTopTypeTabIndex) {
		case WeaponTabType.Weapon_ChongFeng:
			Num = mChongFengList.Count;
			break;
		case WeaponTabType.Weapon_JuJi:
			// This tutorial event fires each time the panel refreshes with this tab active.
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.TUTORIAL_WEAPONSELECT,FTutorialWeaponSelect.WeaponOp.TWOP_ChangeStoragePage);
			Num = mJuJiList.Count;
			break;
		case WeaponTabType.Weapon_SanDan:
			Num = mSanDanList.Count;
			break;
		case WeaponTabType.Weapon_JiGuan:
			Num = mJiGuanList.Count;
			break;
		default:
			Num = mAllGunWeaponList.Count;
			break;
		}

		if (ListScrollView != null) {
			// RefreshCurrent redraws with the new count; otherwise the data source and slot
			// callback are bound.
			if (isRefreshCurrent) {
				ListScrollView.RefreshCurrent( Num );
			} else {
				ListScrollView.BindDataSource( Num, UpdateWeaponSlot);
			}
		}
	}

	/// <summary>
	/// Maps a scroll index to a weapon id through the active tab's list; an index past the end
	/// leaves the id at 0, which is still passed to the slot.
	/// </summary>
	private void UpdateWeaponSlot( Transform item, int dataIndex )
	{
		int weaponGID = 0;
		switch (mTopTypeTabIndex) {
		case WeaponTabType.Weapon_All:
			if (dataIndex < mAllGunWeaponList.Count) {
				weaponGID = mAllGunWeaponList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_ChongFeng:
			if (dataIndex < mChongFengList.Count) {
				weaponGID = mChongFengList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_JuJi:
			if (dataIndex < mJuJiList.Count) {
				weaponGID = mJuJiList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_SanDan:
			if (dataIndex < mSanDanList.Count) {
				weaponGID = mSanDanList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_JiGuan:
			if (dataIndex < mJiGuanList.Count) {
				weaponGID = mJiGuanList[dataIndex];
			}
			break;
		}
		FUIStorageWeaponSlot slot = item.GetComponent<FUIStorageWeaponSlot>();
		if (slot != null) {
			slot.onClickSlot = OnClickWeaponSlot;
			// Replace and KOF modes mark a slot only when it is the first entry of the selected
			// weapon list, so at most one is marked.
			if (mCurrentMode == StorageSelectMode.Weapon_Replace || 
			    mCurrentMode == StorageSelectMode.Weapon_KOF_Change) {
				//主角武器选的武器列表
				List<FBaseProp> record = FWeaponUtil.Instance.GetSelectedWeaponList();
				if (record.Count >0 && record[0].gID == weaponGID) {
					slot.SetWeaponInfo(weaponGID, true, 4, true, true);
				}else{
					slot.SetWeaponInfo(weaponGID, true, 4, false, true);
				}
			}else{
				// Batch modes compare against the batch id list and return early on a match.
				if(mCurrentMode == StorageSelectMode.Weapon_BatchSale||
				   mCurrentMode == StorageSelectMode.Weapon_BatchDecompose){
					List<int> selectedGIDList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();
					if(selectedGIDList != null){
						for (int i = 0; i < selectedGIDList.Count; ++i) {
							if (selectedGIDList[i] == weaponGID) {
								slot.SetWeaponInfo(weaponGID, true, 0, true, false);
								return;
							}
						}
					}
				}else{
					List<FBaseProp> selectedList = FWeaponUtil.Instance.GetSelectedItemList();
					// Quality raise marks from the selected weapon list, other modes from the
					// selected item list; both are compared by gID.
					if (mCurrentMode == StorageSelectMode.Weapon_UpQuality) {
						selectedList = FWeaponUtil.Instance.GetSelectedWeaponList();
					}
					for (int i = 0; i < selectedList.Count; ++i) {
						if (selectedList[i].gID == weaponGID) {
							slot.SetWeaponInfo(weaponGID, true, 0, true, false);
							return;
						}
					}
				}

				//靠他自己的字段判断武器是否可用
				//因为在战斗中会生成武器，但是这个时候还没有更新，
				//所以检查之前现判断服务器有没有 
				WeaponDetail_TssSdt sw = FWeaponUtil.Instance.GetWeaponDetail(weaponGID);
				// Unselected slots are drawn disabled only when the weapon detail says it is
				// locked; a missing detail is drawn enabled.
				if (sw != null) {
					if (sw.isLocked != 0) {//个体武器锁定
						slot.SetWeaponInfo(weaponGID, false, 0, false, false);
					} else {
						slot.SetWeaponInfo(weaponGID, true, 0, false, false);
					}
				}else{
					slot.SetWeaponInfo(weaponGID, true, 0, false, false);
				}
			}
		}
	}

	#endregion

	#region 佣兵背包管理
	/// <summary>
	/// Rebuilds lansquenet lists, dropping entries without info or detail and those equipped, then
	/// sorts the rest into type lists by item sub-type.
	/// </summary>
	private void RefreshLansquenetData() {
		mAllLansquenetList.Clear();
		mLansquenetChFList.Clear();
		mLansquenetJuJiList.Clear();
		mLansquenetSanDanList.Clear();
		mLansquenetJiGuanList.Clear();
		
		List<int> mOwnLansqenetList = StorageModule.Instance.GetOwnLansquenetList();
		// Replace mode sorts descending, every other mode ascending.
		if (mCurrentMode == StorageSelectMode.Lanquenet_Replace) {
			StorageModule.Instance.SortLansListByDesc(mOwnLansqenetList);
		}else{
			StorageModule.Instance.SortLansListByAsc(mOwnLansqenetList);
		}
		for( int i = 0; i < mOwnLansqenetList.Count; ++i)
		{
			FLansquenetProp pInfo = StorageModule.Instance.GetLansqueneInfo( mOwnLansqenetList[i] );
			if (pInfo == null) {
				continue;
			}
			if(pInfo.lansquenetDetail == null)
			{
				continue;
			}
			//装备中的过滤
			if(StorageModule.Instance.IsEquipLanquenet(mOwnLansqenetList[i]))
			{
				continue;
			}
			// Quality raise also drops the lansquenet being raised, those failing
			// IsLansquenetUpQulity, and those with a different item resource id.
			if (mCurrentMode == StorageSelectMode.Lanquenet_UpQuality) {
				if (FUIActorUtil.Instance.NowShowGid == mOwnLansqenetList[i]) {//原本的升品佣兵移除
					continue;
				}
				if (!IsLansquenetUpQulity(mOwnLansqenetList[i])){//不可升品的佣兵移除
					continue;
				}
				ResItemInfo nowTypeInfo = StorageModule.Instance.GetLocalLansItemDescByGID(FUIActorUtil.Instance.NowShowGid);
				ResItemInfo curTypeInfo = StorageModule.Instance.GetLocalLansItemDescByGID(mOwnLansqenetList[i]);
				if (curTypeInfo == null || nowTypeInfo == null) {
					continue;
				}
				if (curTypeInfo.iItemResId != nowTypeInfo.iItemResId) {//不是同类型的移除
					continue;
				}
			}

			// Entries without a local item description are dropped from every list.
			ResItemInfo tempResItem = StorageModule.Instance.GetLocalItemDescByResID( pInfo.lansquenetDetail.iResId );
			if( tempResItem != null )
			{
				mAllLansquenetList.Add(mOwnLansqenetList[i]);
				if (tempResItem.iSubType == (int)WeaponTabType.Weapon_ChongFeng) {
					mLansquenetChFList.Add(mOwnLansqenetList[i]);
				}else if (tempResItem.iSubType == (int)WeaponTabType.Weapon_JuJi) {
					mLansquenetJuJiList.Add(mOwnLansqenetList[i]);
				}else if (tempResItem.iSubType == (int)WeaponTabType.Weapon_SanDan) {
					mLansquenetSanDanList.Add(mOwnLansqenetList[i]);
				}else if (tempResItem.iSubType == (int)WeaponTabType.Weapon_JiGuan) {
					mLansquenetJiGuanList.Add(mOwnLansqenetList[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the count for the active tab the same way as RefreshWeaponPanel, but always rebinds.
	/// </summary>
	private void RefreshLansquenetPanel() {
		RefreshLansquenetNumAndAll(NumLabel);
		int Num = 0;
		switch (mTopTypeTabIndex) {
		case WeaponTabType.Weapon_ChongFeng:
			Num = mLansquenetChFList.Count;
			break;
		case WeaponTabType.Weapon_JuJi:
			Num = mLansquenetJuJiList.Count;
			break;
		case WeaponTabType.Weapon_SanDan:
			Num = mLansquenetSanDanList.Count;
			break;
		case WeaponTabType.Weapon_JiGuan:
			Num = mLansquenetJiGuanList.Count;
			break;
		default:
			Num = mAllLansquenetList.Count;
			break;
		}

		if (ListScrollView != null) {
			ListScrollView.BindDataSource(Num, UpdateLansquenetSlot);
		}
	}


	//更新分队长界面
	private void UpdateSubLansquenetSlot(Transform item, int dataIndex)
	{
		// This list is not split by tab, so the index is used directly.
		if( dataIndex >= mSubLansquenetList.Count )
		{
			return;
		}
		int tempGid = mSubLansquenetList[dataIndex];
		FUIStoragePlayerSlot slot = item.GetComponent<FUIStoragePlayerSlot>();
		if( slot == null )
		{
			return;
		}
		
		slot.onClickSlot = OnClickSubLanquenetSlot;
		slot.SetPlayerInfo( tempGid, true, 4, false, false, true );
	}
	
	/// <summary>
	/// Maps the index through the active tab's lansquenet list; an out-of-range index leaves the id
	/// at 0.
	/// </summary>
	private void UpdateLansquenetSlot(Transform item, int dataIndex) {
		int tempGid = 0;
		switch (mTopTypeTabIndex) {
		case WeaponTabType.Weapon_All:
			if (dataIndex < mAllLansquenetList.Count) {
				tempGid = mAllLansquenetList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_ChongFeng:
			if (dataIndex < mLansquenetChFList.Count) {
				tempGid = mLansquenetChFList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_JuJi:
			if (dataIndex < mLansquenetJuJiList.Count) {
				tempGid = mLansquenetJuJiList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_SanDan:
			if (dataIndex < mLansquenetSanDanList.Count) {
				tempGid = mLansquenetSanDanList[dataIndex];
			}
			break;
		case WeaponTabType.Weapon_JiGuan:
			if (dataIndex < mLansquenetJiGuanList.Count) {
				tempGid = mLansquenetJiGuanList[dataIndex];
			}
			break;
		}
		FUIStoragePlayerSlot slot = item.GetComponent<FUIStoragePlayerSlot>();
		if (slot != null) {
			slot.onClickSlot = OnClickLanquenetSlot;
			// In replace mode a slot is marked when it is the replace panel's target but not its
			// source.
			if (mCurrentMode == StorageSelectMode.Lanquenet_Replace) {
				if (SelectReplacePanel.GetTargetGID() == tempGid &&
				    tempGid != SelectReplacePanel.GetSourceGID()) {
					slot.SetPlayerInfo(tempGid, true, 4, true, false, true);
				}else{
					slot.SetPlayerInfo(tempGid, true, 4, false, false, true);
				}
			}else{
				// In other modes a slot is marked when it is in FUIActorUtil's eat list; otherwise
				// it is drawn disabled only if its detail says it is locked.
				List<int> ToEatLansquenet = FUIActorUtil.Instance.ToEatLansquenet;
				for (int i = 0; i < ToEatLansquenet.Count; ++i) {
					if(ToEatLansquenet[i] == tempGid) {
						slot.SetPlayerInfo(tempGid, true, 0, true, false, true);
						return;
					}
				}
				FLansquenetProp prop = StorageModule.Instance.GetLansqueneInfo(tempGid);
				if (prop != null) {
					if (prop.lansquenetDetail!=null && prop.lansquenetDetail.chIsLock != 0) {
						slot.SetPlayerInfo(tempGid, false, 0,false, false, true);
					} else {
						slot.SetPlayerInfo(tempGid, true, 0, false, false, true);
					}
				} else {
					slot.SetPlayerInfo(tempGid, true, 0, false, false, true);
				}
			}
		}
	}
	#endregion
	#region 消耗道具管理
	/// <summary>
	/// Collects owned consumables of the sub-type for the mode: weapon modes, vehicle upgrade, or
	/// lansquenet experience for every other mode.
	/// </summary>
	private void RefreshConsumeData() {
		mAllConsumerList.Clear();
		List<int> consumeList = StorageModule.Instance.GetOwnConsumeList();
		for (int i = 0; i < consumeList.Count; ++i) {
			FBaseProp pInfo = StorageModule.Instance.GetBasePropInfoByResID(consumeList[i]);
			ResItemInfo tempItem = StorageModule.Instance.GetLocalItemDescByResID(consumeList[i]);
			if (pInfo == null || tempItem == null) {
				continue;
			}

			// Entries with a negative count are skipped; a count of 0 is kept.
			if (pInfo.count < 0) {//无效道具
				continue;
			}
			// Weapon_Replace is listed here though its Show method does not load consumables.
			if (mCurrentMode == StorageSelectMode.Weapon_Replace || 
			    mCurrentMode == StorageSelectMode.Weapon_Upgrade ||
			    mCurrentMode == StorageSelectMode.Weapon_UpQuality) {
				if (pInfo.type == ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME && tempItem.iSubType == (int)FUIStoragePropsSlot.PropsType.Weapon_PingJiJuan) {
					mAllConsumerList.Add(consumeList[i]);
				}
			}else if (mCurrentMode == StorageSelectMode.Vehicle_Upgrade){
				if (pInfo.type == ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME && tempItem.iSubType == (int)FUIStoragePropsSlot.PropsType.Vehicle) {
					mAllConsumerList.Add(consumeList[i]);
				}
			}else{
				if (pInfo.type == ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME && tempItem.iSubType == (int)FUIStoragePropsSlot.PropsType.Lansquenet_EXP ) {
					mAllConsumerList.Add(consumeList[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Binds the consumable count; the grid must already use PropSlotPrefab.
	/// </summary>
	private void RefreshConsumePanel() {
		
		if (ListScrollView != null) {
			ListScrollView.BindDataSource( mAllConsumerList.Count, UpdateConsumeSlot);
		}
	}
	
	/// <summary>
	/// Draws each consumable with the quantity already chosen in the selection source for the mode,
	/// or 0 when none is found.
	/// </summary>
	private void UpdateConsumeSlot(Transform item, int dataIndex) {
		
		if( dataIndex < mAllConsumerList.Count )
		{
			int resId = mAllConsumerList[dataIndex];
			FUIStoragePropsSlot slot = item.GetComponent<FUIStoragePropsSlot>();
			if (slot != null) {
				slot.onClickSlot = OnClickConsumerSlot;
				slot.onPropsCountChange = OnClickSubConsumerCount;
				// Weapon upgrade reads FWeaponUtil's item list, lansquenet upgrade FUIActorUtil's
				// eat list, vehicle upgrade the vehicle manager's cards, each matched by resource
				// id.
				if (mCurrentMode == StorageSelectMode.Weapon_Upgrade) {
					List<FBaseProp> selectedList = FWeaponUtil.Instance.GetSelectedItemList();
					for (int i = 0; i < selectedList.Count; ++i) {
						if (selectedList[i].resID == resId) {
							slot.SetPropsInfo(resId, true,  selectedList[i].count);
							return;
						}
					}
				}else if (mCurrentMode == StorageSelectMode.Lanquenet_Upgrade) {
					List<ActorEatItem> selectedList = FUIActorUtil.Instance.ToEatItemList;
					for (int i = 0; i < selectedList.Count; ++i) {
						if (selectedList[i].resid == resId) {
							slot.SetPropsInfo(resId, true, selectedList[i].num);
							return;
						}
					}
				}else if (mCurrentMode == StorageSelectMode.Vehicle_Upgrade) {
					for (int i = 0; i < FVehicleManager.Instance.userExpCards.Count; ++i) {
						if (FVehicleManager.Instance.userExpCards[i].resId == resId) {
							slot.SetPropsInfo(resId, true, FVehicleManager.Instance.userExpCards[i].count);
							return;
						}
					}
				}
				
				slot.SetPropsInfo(resId, true,  0);
			}
		}
	}
	#endregion
	#region 过场动画
	
	/// <summary>
	/// Sets the guard flag, waits briefly, starts a 0.4 second tween on each widget, and on exit
	/// waits for it before leaving the current state.
	/// </summary>
	private IEnumerator PlayCutSceneAnimation(bool isEnter = true) {
		isPlayAnimation = true;
		// The short wait delays the tweens until after the Show method's setup.
		yield return new WaitForSeconds(0.01f);	
		if (WeaponTab != null) {
			StartTweenPos(WeaponTab.gameObject, isEnter, ref WeaponTabPos, new Vector3(0, 150, 0));
		}
		if (StorageContainer != null) {
			StartTweenPos(StorageContainer.gameObject, isEnter, ref SContainerPos, new Vector3(1200, 0, 0));
		}
		if (SelectReplacePanel != null) {
			StartTweenPos(SelectReplacePanel.gameObject, isEnter , ref ReplacePanelPos, new Vector3(0,-150,0));
		}
		if (SelectUpgradePanel != null) {
			StartTweenPos(SelectUpgradePanel.gameObject, isEnter , ref UpgradePanelPos, new Vector3(0,-150,0));
        }
		if (SelectUpQualityPanel != null) {
			StartTweenPos(SelectUpQualityPanel.gameObject, isEnter, ref UpQualityPanelPos, new Vector3(0,-150,0));
        }
		// Only the exit path waits out the tween, plus a margin, before ExitState.
		if (!isEnter) {
			yield return new WaitForSeconds(CutSceneDuration + 0.01f);	
			FFEStateManager.Instance.ExitState();
		}
		// On enter the flag clears right after the tweens start, so OnReturn can interrupt an
		// enter tween.
		isPlayAnimation = false;
	}
    
	/// <summary>
	/// Tweens active objects only, between the stored resting position and that position plus the
	/// offset; for example a tab bar resting at (0,200,0) enters from (0,350,0) and exits back to
	/// it.
	/// </summary>
	private void StartTweenPos(GameObject obj,bool isEnter,ref Vector3 targetPos, Vector3 offset ) {
		TweenPosition tweenPos;
		if (obj.activeSelf == true) {
			tweenPos = UITweener.Begin<TweenPosition>(obj, CutSceneDuration);
			// The resting position is captured only on the first enter while still zero, so later
			// exits and entries reuse it even if the object sits offset.
			if (isEnter && targetPos == Vector3.zero) {
				targetPos = obj.transform.localPosition;
			}
			Vector3 temp = targetPos + offset;
			// Enter slides from the offset position to rest, exit from rest to the offset
			// position.
			if (isEnter) {
				tweenPos.from = temp;
				tweenPos.to = targetPos;
			}else{
				tweenPos.from = targetPos;
				tweenPos.to = temp;
			}
		}
	}
	#endregion
}
