/*
 * FUIStorageConfigPanel.cs
 */

using UnityEngine;
using System.Collections.Generic;
using tdrStruct;
using protocol;

/// <summary>
/// Lets the player choose which slot receives a target weapon or mercenary. In weapon mode a slot
/// is the main role or one of the mercenaries; in mercenary mode it is a mercenary position. The
/// panel shows the target beside whatever currently occupies the chosen slot. After the player
/// confirms in a popup, it sends the change request. It closes itself when a team-info-change event
/// arrives.
/// </summary>
public class FUIStorageConfigPanel : MonoBehaviour, IEventListener
{
	/// <summary>
	/// Its prefab, cell size and item count are reassigned on every RefreshItemInfo, so one scroll
	/// view serves both modes.
	/// </summary>
	public FScrollView scrollView;
    [Tooltip("装配界面标题")]
    public UILabel LabelTitle;
	// Prefab 装备枪械-玩家佣兵个人
	[Tooltip("武器装配Prefab")]
	public Transform weaponConfigPrfab;
	// 装备枪械-玩家佣兵士兵
	[Tooltip("佣兵装配Prefab")]
	public Transform lansConfigPrefab;

	// dialog_label_lanxiong
	[Tooltip("需要装备对象名称 - 对应target")]
	public UILabel currentItem;
	// layout_info_content_tujingdi1 value
	[Tooltip("需要装备对象战力 - 对应target ")]
	public UILabel currentPower;
	// comparision_dialog_label_lanxiong
	[Tooltip("已经装备对象名称 - 对应src的Label")]
	public UILabel selectItemLabel;
	// layout_info_content_tujingdi2 value
	[Tooltip("已经装备对象名称 - 对应src")]
	public UILabel selectItem;
	// layout_info_content_tujingdi2 value
	[Tooltip("已经装备对象战力 - 对应src")]
	public UILabel selectPower;

    // ConfigPanel state
    [HideInInspector]
    public FUIStorageDialogMgr.DialogType mCurConfigState;

	// Target ResID可佣兵or武器GID 
	[HideInInspector]
	public int mTargetGID;
	/// <summary>
	/// GID currently held by the chosen slot (or hand), recomputed by UpdateSelectInfo; 0 means the
	/// slot is empty or nothing is chosen.
	/// </summary>
	[HideInInspector]
	public int mSourceGID;

    [HideInInspector]
    public FUIStorageDialogMgr mDialogManager;
	/// <summary>
	/// -1 means no slot chosen, and both confirm and compare refuse to act on it. In weapon mode it
	/// indexes playerWeaponTaken, where 0 is the main role. In mercenary mode it indexes
	/// lansquenetTaken, where 0 is the first mercenary.
	/// </summary>
	[HideInInspector]
	public int mSlotIndex;	
	/// <summary>
	/// Selects between iMainHandID and iOffHandID in UpdateSelectInfo and picks the compare mode;
	/// ShowDialog resets it to main hand.
	/// </summary>
	[HideInInspector]
	public ChangeTypeMacros mChangeType;

	// Temp Variable
    [HideInInspector]
	public FUIStorageConfigItem lastConfigItem;
	/// <summary>
	/// Entry 0 is the main role, followed by one entry per mercenary in the order
	/// GetLansquenetTaken returns them.
	/// </summary>
	[HideInInspector]
	public List<PlayListDetail> playerWeaponTaken = new List<PlayListDetail>(); // 显示的武器装备
	/// <summary>
	/// Holds the same mercenaries as playerWeaponTaken without the main role, so
	/// playerWeaponTaken[i + 1] belongs to lansquenetTaken[i].
	/// </summary>
	List<int> lansquenetTaken = new List<int>();

	/// <summary>
	/// Resets source, slot and hand before refreshing, so a selection from an earlier opening
	/// cannot leak into this one; RefreshItemInfo reads the mode and target set here.
	/// </summary>
	public void ShowDialog(FUIStorageDialogMgr.DialogType type, int gid)
	{
		mCurConfigState = type;
		mTargetGID = gid;
		mSourceGID = 0; // 未设置
		mSlotIndex = -1; // 未设置
		mChangeType = ChangeTypeMacros.CHANGE_TYPE_MAINHAND;
		gameObject.SetActive(true);

		lastConfigItem = null;
		RefreshItemInfo();
	}

	// 更新数据
	public void RefreshItemInfo()
    {
		// Both lists are rebuilt from StorageModule on every refresh; clearing first keeps
		// repeated refreshes from appending duplicates.
		lansquenetTaken.Clear();
		playerWeaponTaken.Clear();

		// 临时更新武器
        var listLansquenets = StorageModule.Instance.GetLansquenetTaken();
		var roleGID = StorageModule.Instance.GetMainRoleGID();

		// The main role goes in first so that weapon-mode slot 0 means the player.
		playerWeaponTaken.Add(StorageModule.Instance.GetPlayerWeaponTakenInfoCopy(roleGID));
		for (int i = 0, count = listLansquenets.Count; i < count; ++i)
		{
			var lansGID = listLansquenets[i];
			playerWeaponTaken.Add(StorageModule.Instance.GetPlayerWeaponTakenInfoCopy(lansGID));
			lansquenetTaken.Add(lansGID); // GID
		}
		
		// SetScrollView view
        if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
		{
			if (LabelTitle)
			{
				LabelTitle.text = FTableMgr.Instance.GetPopMsgStr(593); // "武器配置";
			}
 			
			// Four cells are bound whatever the list length; cells past the end receive null.
			// Example: the main role plus two mercenaries gives 3 entries, so cell 3 is built with
			// null.
			SetScrollView(weaponConfigPrfab, 380, 460, 1, 3);
			scrollView.ReInit();
			scrollView.BindDataSource(4, ProcessConfigItemByIndex);
		}
		else if (mCurConfigState == FUIStorageDialogMgr.DialogType.Lans_Config)
        {
			if (LabelTitle)
			{
				LabelTitle.text = FTableMgr.Instance.GetPopMsgStr(594); // "佣兵配置";
			}
			
			// Three cells are bound; cells past the mercenary count receive GID -1.
			SetScrollView(lansConfigPrefab, 295, 460, 1, 3);
			scrollView.ReInit();
			scrollView.BindDataSource(3, ProcessConfigItemByIndex); // 临时数量
		}

		// Runs last because it indexes the lists filled above.
		UpdateSelectInfo();
    }

    /// <summary>
    /// Only assigns layout fields; the callers run ReInit afterwards so the new prefab and sizes
    /// take effect.
    /// </summary>
    void SetScrollView(Transform prefab, int width, int height, int row, int col)
	{
		scrollView.itemPrefab = prefab;
		scrollView.cellWidth = width;
		scrollView.cellHeight = height;
		scrollView.enableShowRow = row;
		scrollView.enableShowColumn = col;
	}
	
    /// <summary>
    /// Scroll-view callback for each cell. It hands the cell its data and this panel, choosing by
    /// mode between a weapon entry (or null) and a mercenary GID (or -1).
    /// </summary>
    public void ProcessConfigItemByIndex(Transform item, int dataIndex)
    {
		var configItem = item.GetComponent<FUIStorageConfigItem>();

        if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
        {
            if (dataIndex < playerWeaponTaken.Count)
                configItem.SetWeaponInfo(dataIndex, playerWeaponTaken[dataIndex], this);
            else
                configItem.SetWeaponInfo(dataIndex, null, this);
        }        
        else if (mCurConfigState == FUIStorageDialogMgr.DialogType.Lans_Config)
        {
            if (dataIndex < lansquenetTaken.Count)
                configItem.SetLansInfo(dataIndex, lansquenetTaken[dataIndex], this);
            else
                configItem.SetLansInfo(dataIndex, -1, this); // 原有进队的有可能是空数据
        }        
	}
	
	// UI event handler
	public void OnBtnCloseClick()
	{
        mDialogManager.CloseDialog();
	}

    /// <summary>
    /// Only opens an OK/NO popup; the request is sent from the popup callback and only if the
    /// player confirms.
    /// </summary>
    public void OnBtnConfirmClick()
	{
		// 判断是否有装备 - 卸下(-1)是有效的
		if (mSlotIndex == -1)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(595), 2.0f); // 失败,未选中装配!
			return;
		}
		
		if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700069), POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(POPMSG_CALLBACK_EquipWeapon));
        }
        else if (mCurConfigState == FUIStorageDialogMgr.DialogType.Lans_Config)
        {            
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700070), POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(POPMSG_CALLBACK_ChangeActor));
        }		
	}
    
	// 武器和佣兵的对比界面
    public void OnBtnCompareClick()
    {
		if (mSlotIndex == -1) // 没有装备,卸装是有效的
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(595), 2.0f); // 失败,未选中装配!
			return;
		}

        // There is nothing to compare when there is no target or the target already sits in the
        // slot.
        if (mTargetGID == 0 || mTargetGID == mSourceGID)
            return;

        if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
        {
            // The slot is looked up through StorageModule rather than the local list; its iRoleID
            // tells the compare view whose weapon it is.
            var playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfoByIndex(mSlotIndex);
            if (playerWeaponInfo == null)
				return;

			// The compare view uses the vice-hand mode only for an off-hand change; every other
			// change type compares as main hand.
			SelectMode selectMode = SelectMode.SelectModeMajor;
            if (mChangeType == ChangeTypeMacros.CHANGE_TYPE_VICEHAND)
                selectMode = SelectMode.SelectModeVice;

			FFEWeaponCompareState.selectMode = selectMode;
			// Goes by value, not name: the first detail is the weapon already in the slot
			// (source), and the second is the one to equip (target).
			var weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(mSourceGID);
            var srcWeaponDetail = FWeaponUtil.Instance.GetWeaponDetail(mTargetGID);
            if(FFrontEndHUD.Instance.weaponCompare)
                FFrontEndHUD.Instance.weaponCompare.ShowWeaponCompare(weaponDetail, srcWeaponDetail, playerWeaponInfo.iRoleID, selectMode);

            // The weapon branch closes this panel after opening the compare view, while the
            // mercenary branch leaves it open.
            OnBtnCloseClick();
        }
        else
        {
            FUIActorUtil.Instance.ShowActorCompare(mSourceGID, mTargetGID);
        }
	}
	
	public void POPMSG_CALLBACK_ChangeActor(bool isConfirmed)
	{		
        // With the network toggle off, the popup result is ignored and nothing is sent.
        if (!LoginControl.NET_TOGGLE)
        {
            FDebug.Log("No network!!!!");
            return;
        }
		
        if (isConfirmed)
        {
            // The server request is made only if the target may fill this slot; otherwise a tip is
            // shown and the state stays as it is.
            if (FLansquenetManager.Instance.IsLansquenetCanOnBattle(mTargetGID, mSlotIndex))
            {
                FLansquenetManager.Instance.HandlePlayChangeReq(mTargetGID, mSlotIndex);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50039), 2.0f); // 失败,被替换的佣兵与出销位置类型不匹配!
            }
		}
	}
	
	// 装配武器
	public void POPMSG_CALLBACK_EquipWeapon(bool isConfirmed)
	{
	    if (isConfirmed)
        {
            // The hand is sent as its integer value. This panel closes in OnFireEvent on the
            // team-info-change event, not here.
            FWeaponUtil.Instance.HandleWeaponReqSwitch(mSlotIndex, (int)mChangeType, mTargetGID);
        }
	}
	
	// 更新已装备数据信息到Panel和控件上
	public void UpdateSelectInfo()
	{
		// The source labels are reset to "0", empty and the not-equipped text before filling, so
		// an empty slot shows those defaults. The target labels are not reset and keep their old
		// text when a lookup fails.
		if (selectPower)
			selectPower.text = "0";

		if (selectItem)
			selectItem.text = string.Empty;
		
		if (selectItemLabel)
            selectItemLabel.text = FTableMgr.Instance.GetPopMsgStr(605);  // 未装备
		
		mSourceGID = 0; // 未设置
		if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
		{
			// 装备到哪个位置- 角色灰武器或者佣兵灰武器
			if (mSlotIndex != -1)
			{
                // 已经装备的武器GID || 只是换武器
				PlayListDetail weaponInfo = playerWeaponTaken[mSlotIndex];
				// Picks the main or off hand of the slot's entry, and a null entry gives 0.
				// Example: slot 2 with off hand reads the second mercenary's iOffHandID.
				if (mChangeType == ChangeTypeMacros.CHANGE_TYPE_MAINHAND)
				{
					if (weaponInfo == null)
						mSourceGID = 0;
					else
						mSourceGID = weaponInfo.iMainHandID;
				}
				else if (mChangeType == ChangeTypeMacros.CHANGE_TYPE_VICEHAND)
				{
					if (weaponInfo == null)
						mSourceGID = 0;
					else
					    mSourceGID = weaponInfo.iOffHandID;
				}
			}

		    // 需要装备的枪械信息
			WeaponDetail_TssSdt detail = FWeaponUtil.Instance.GetWeaponDetail(mTargetGID);
			if(detail != null && currentPower)
			{
				int power = FWeaponUtil.Instance.GetWeaponBattlePower(detail);
				currentPower.text = power.ToString();
			}

			ResWeaponType resInfo = FWeaponUtil.Instance.GetWeaponResInfo(mTargetGID);
			if(resInfo != null && detail != null && currentItem)
			{
				// A skin avatar name is preferred over the base weapon name when the target's skin
				// has a record.
				ResWeaponAvatarInfo weaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detail.iSkinAvatarId);
				if(weaponAvatarInfo != null)
		            currentItem.text = FTableMgr.BytesToString(ref weaponAvatarInfo.szAvatarName);
				else 
					currentItem.text = FTableMgr.BytesToString(ref resInfo.szWeaponName);
			}

			// 已经装备的枪械信息
			detail = FWeaponUtil.Instance.GetWeaponDetail(mSourceGID);
			if(detail != null && selectPower)
			{
				int power = FWeaponUtil.Instance.GetWeaponBattlePower(detail);
				selectPower.text = power.ToString();
			}

			resInfo = FWeaponUtil.Instance.GetWeaponResInfo(mSourceGID);
			if(resInfo != null && selectItem)
			{
				ResWeaponAvatarInfo weaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detail.iSkinAvatarId);
				if(weaponAvatarInfo != null)
		            selectItem.text = FTableMgr.BytesToString(ref weaponAvatarInfo.szAvatarName);
				else 
					selectItem.text = FTableMgr.BytesToString(ref resInfo.szWeaponName);
			}

			// 已装备标识
			if(mSlotIndex != -1 && selectItemLabel)
			{
				// Slot 0, the main role, gets a fixed label; other slots format their index into a
				// message, so slot 2 inserts "2".
				if (mSlotIndex == 0)
					selectItemLabel.text = FTableMgr.Instance.GetPopMsgStr(114); // "已装备";
				else
				{
                	string indexStr = string.Format(FTableMgr.Instance.GetPopMsgStr(1000020), mSlotIndex.ToString());
					selectItemLabel.text = indexStr;
				}
			}
		}
        else // dialogType == FUIStorageDialogMgr.DialogType.Lans_Config
        {
            // In mercenary mode the source is the mercenary GID at the chosen position.
            if (mSlotIndex != -1 )
			{
			    // 已经装备的佣兵GID
                mSourceGID = lansquenetTaken[mSlotIndex];
			}
            
			// Labels are filled only for a positive target that differs from the source; choosing
			// the slot that already holds the target leaves the reset defaults.
			if(mTargetGID != mSourceGID && mTargetGID > 0)
            {
				FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(mTargetGID);
				if(lansData != null)
				{
					if(currentPower)
						currentPower.text = lansData.attrCalculator.BattlePower.ToString();
					if(currentItem)
						currentItem.text = lansData.roleName;
				}

				lansData = FLansquenetManager.Instance.FindLansquenetData(mSourceGID);
				if(lansData != null)
				{
					if(selectPower)
						selectPower.text = lansData.attrCalculator.BattlePower.ToString();
					if(selectItem)
						selectItem.text = lansData.roleName;
				}
				
				// 已经装备的槽位
				if(mSlotIndex != -1 && selectItemLabel)
					selectItemLabel.text = FTableMgr.Instance.GetPopMsgStr(FUIStorageConfigItem.lansItemTitles[mSlotIndex]);
	        }   
        }
        
	}
	
	private bool EquipWeapon() 
	{
		return true;
	}
	
	/// <summary>
	/// Listening only between enable and disable means the success tip and auto-close happen only
	/// while the panel is shown.
	/// </summary>
	void OnEnable()
	{		
		AttachEvent();
	}

	void OnDisable()
	{
		DetachEvent();
	}

	public void AttachEvent()
	{
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
	}

	public void DetachEvent()
	{
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
	}

	/// <summary>
	/// On a team-info change it shows a success tip for the current mode and closes the panel. It
	/// returns true for every key.
	/// </summary>
	public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch (key)
		{
        case LobbyUIEventDefs.Lobby_PlayTeamInfo_Change: 
            {
                if (mCurConfigState == FUIStorageDialogMgr.DialogType.Weapon_Config)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Equip_Eapon_Success_Tips_Id), 2.0f); // 成功,张士兵的武器已装备！						
				}
				else
				{		
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(596), 2.0f); // 佣兵已更换！							
				}

                OnBtnCloseClick();
            }
            break;
		default:
			break;
		}
		return true;
	}

	public int GetListenerPriority(uint eventKey)
	{
        return 0;
	}
}
