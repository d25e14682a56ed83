/*
 * Builds the broken-weapon compose dialog. Show picks a raw material set from the item's color (3
 * blue, 6 purple), and those materials become the tabs. Clicking a tab changes the target material
 * and rebuilds the list of weapons it can compose. Clicking a list cell updates the detail card,
 * type label and progress bar. The compose button sends a request, and WEAPON_COMPOSE_CHANGE
 * re-shows the dialog and opens the compose dialog. The listener is attached in Start and detached
 * in OnDestroy, so events also arrive while the dialog is hidden.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;

public class FUIStorageDialogFragile : MonoBehaviour, IEventListener
{
	// C4. 破损武器合成界面
	public UISlider sdProgress;
	public UILabel labelProgressValue; // Progress bar
	public FUIStorageFragileSlot[] toggleFragiles; // 3 tab + prefab
	public UIWeaponDetailCard detailCard; // UIDetailcard
	public UILabel fragileTypeName; // name = "label_type"
	public UISprite spFragileType; // name = "sprite_icon_weapontype"
	public FScrollView scrollView; // name = "scrollview_bg"
	
    /// <summary>
    /// The selected raw material, shared by the tabs, the list, the progress bar and the compose
    /// request.
    /// </summary>
    protected int targetRawMatResID = 0; // 材料ResID
    /// <summary>
    /// Set by OnUpdateComposeTargetInfo; while it is null the compose button does nothing.
    /// </summary>
    protected tdrStruct.WeaponComposeDetail targetComposeDetail;
    /// <summary>
    /// Holds the config entries with a non-zero iResID; scroll-cell indexes map into this list, not
    /// into astWeapons.
    /// </summary>
    protected List<tdrStruct.WeaponComposeDetail> composeDerails = new List<tdrStruct.WeaponComposeDetail>(); // 可合成列表		
    protected int toggleIndex = -1; // 对应的tab选中编号
	/// <summary>
	/// One entry per raw ID of the chosen color, in the same order as toggleFragiles and
	/// StorageModule.mRawPartsTypeStr.
	/// </summary>
	protected List<FBaseProp> listCompose = new List<FBaseProp>();
	
	[HideInInspector]
	public FUIStorageDialogMgr mDialogManager;
	
    void Start()
	{
		AttachEvent();
	}

	void OnDestroy()
	{
		DetachEvent();
	}

	public void AttachEvent()
	{
	    FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameInfoDataEventDefs.WEAPON_COMPOSE_CHANGE);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameInfoDataEventDefs.WEAPON_COMPOSE_CHANGE);
	}

	public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch (key)
		{
        case GameInfoDataEventDefs.WEAPON_COMPOSE_CHANGE:
            // The event's two parameters are cast to int as the composed weapon's resource ID and
            // revision ID.
            OnWeaponComposeSucess((int)param1, (int)param2);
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

	/// <summary>
	/// If the item has no description or its color is neither 3 nor 6, it returns without
	/// activating the dialog, although targetRawMatResID has already changed.
	/// </summary>
	public void Show(int nResID, int revID)
	{
		targetRawMatResID = nResID;
        var itemInfo = StorageModule.Instance.GetLocalItemDescByResID(nResID);
        if (itemInfo == null)
            return;

        int[] arrRawResID;
        if (itemInfo.iColor == 3)
            arrRawResID = StorageModule.mRawBlueResID;
        else if (itemInfo.iColor == 6)
            arrRawResID = StorageModule.mRawPurpleResID;
        else
            return;

        FFragileProp fragileTab = null;
		listCompose.Clear();
        for (int i = 0; i < arrRawResID.Length; ++i)
        {
            fragileTab = StorageModule.Instance.GetFragileInfo(arrRawResID[i]);
			if (fragileTab == null)
			{
                // A placeholder with only resID set stands in for a fragment the player lacks, so
                // its tab still works and shows a zero count.
                fragileTab = new FFragileProp();
				if (fragileTab != null)
				{
					fragileTab.resID = arrRawResID[i];
				}
			}
			
			listCompose.Add(fragileTab);
        }

		UpdateRawTabShow();
		UpdateComposeListShow();
		
		gameObject.SetActive(true);
	}

    // 更新上方
	protected void UpdateRawTabShow()
	{
		FUIStorageFragileSlot slotTab = null;
		
        int nCount = listCompose.Count;
        FBaseProp fragileTab = null;

		// Requires toggleFragiles to have at least as many entries as listCompose.
		for (int i = 0; i < nCount; ++i)
		{
			slotTab = toggleFragiles[i];			
			if (slotTab == null)
			{
				continue;
			}			
			
            slotTab.SetToggle(false);
            slotTab.SetName(string.Format(FTableMgr.Instance.GetPopMsgStr(136), FTableMgr.Instance.GetPopMsgStr(StorageModule.mRawPartsTypeStr[i]))); // '碎片'的
            slotTab.SetNameEx(string.Format(FTableMgr.Instance.GetPopMsgStr(136), FTableMgr.Instance.GetPopMsgStr(StorageModule.mRawPartsTypeStr[i]))); // '碎片'

            fragileTab = listCompose[i];
            // A missing entry or a count of zero or less shows "X0"; otherwise a count of 7 shows
            // "X7".
            if (fragileTab == null || fragileTab.count <= 0)
            {
                slotTab.SetProgress("X0");
                slotTab.SetLabelType("X0");
            }
            else
            {
                slotTab.SetProgress("X" + fragileTab.count.ToString());
                slotTab.SetLabelType("X" + fragileTab.count.ToString());
            }

            if(fragileTab != null)
            {
                slotTab.Data = fragileTab.resID;

			    // Only the tab matching the current target material is toggled on.
			    if (fragileTab.resID == targetRawMatResID)
				{
				    slotTab.SetToggle(true);
			    }
            }
			
			slotTab.onClickSlot = new FUIStorageFragileSlot.ParamDelegate(OnRawTabBtnClicked);
		}
	}
    
#region Event Handler
	
	/// <summary>
	/// On Raw Tab Btn Clicked 
    /// </summary>
	public void OnRawTabBtnClicked(FUIStorageFragileSlot slot)
	{
        if (slot == null)
            return;

        // The tab's Data holds its raw material resID.
        int rawResID = slot.Data;
        targetRawMatResID = rawResID;
		UpdateComposeListShow();
	}
	
	// 更新材料列表
    protected void UpdateComposeListShow()
    {
		tdrStruct.ResRawMatWeaponCompose composeConfigItem = FTableMgr.Instance.rawMatWeaponCompose.FindRecord(targetRawMatResID);
		// Without a compose config for this material, the previous list and card stay as they
		// were.
		if (composeConfigItem == null)
		{
            return;
		}
        
        composeDerails.Clear();

        int nCount = composeConfigItem.iCount;
        tdrStruct.WeaponComposeDetail detail = null;

        // Only the first iCount entries are read; null entries and entries with iResID 0 are
        // dropped, so the list can be shorter than iCount.
        for (int i = 0; i < nCount; ++i)
        {
            detail = composeConfigItem.astWeapons[i];
            if (detail == null)
            {
                continue;
            }

            if (detail.iResID == 0)
            {
                continue;
            }

            composeDerails.Add(detail);
        }

		// update number
		scrollView.BindDataSource(composeDerails.Count, SetSlotData);
        // The card starts on astWeapons[0], while SetSlotData toggles on cell 0.
        if (composeConfigItem.iCount > 0)
        {
            OnUpdateComposeTargetInfo(composeConfigItem.astWeapons[0]);
        }
    }

    private void SetSlotData(Transform item, int index)
    {
        if (item == null)
            return;

        if (index >= composeDerails.Count)
            return;

        var configGrid = item.gameObject.GetComponent<FUIStorageFragileSlot>();
        if (configGrid == null)
            return;

        // Cell 0 is toggled on and all others off each time cells are bound.
        if (index == 0)
        {
            configGrid.SetToggle(true);
        }
        else
        {
            configGrid.SetToggle(false);
        }

        var detail = composeDerails[index];
        if (detail == null)
            return;

        // Tab handler
        configGrid.onClickSlot = OnFragileSlotClicked;

        configGrid.SetFragileData(targetRawMatResID, detail);
    }
    #endregion

#region Buiness Code

    protected void OnFragileSlotClicked(FUIStorageFragileSlot slot)
    {
        if (slot == null || slot.TargetComposeDetail == null)
            return;

        OnUpdateComposeTargetInfo(slot.TargetComposeDetail);
    }

    /// <summary>
    /// Raises the update compose target info event.
    /// </summary>
    /// <param name="detail">Detail.</param>
    protected void OnUpdateComposeTargetInfo(WeaponComposeDetail detail)
    {
		if (detail == null)
		{
            return;
		}

		// Card UI
		targetComposeDetail = detail;
		
		int weaponResID = detail.iResID;
		// Stats are taken at level 1 and then revised by the entry's revision ID before the card
		// shows them.
		WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(weaponResID, 1, 0, false); 
		FWeaponUtil.Instance.ReviseWeaponDetail(weaponDetail, detail.iRevID);
		if (detailCard)
		{
			detailCard.UpdateWeaponDetailShow(weaponDetail, true);
		}

		
		// Progressbar handler 0/50
		int nNeedRawCount = detail.iNeedRawCount;
		int nCurRawCount = 0;
		
		// The owned count comes from StorageModule and is 0 if the player has none of the
		// material.
		var rawInfo = StorageModule.Instance.GetFragileInfo(targetRawMatResID);
		if(rawInfo != null)
		{
			nCurRawCount = rawInfo.count;
		}

		if (labelProgressValue)
		{
			labelProgressValue.text = nCurRawCount.ToString() + "/" + nNeedRawCount.ToString();
		}


		if (labelProgressValue)
		{
			// The divisor is at least 1, so a zero requirement cannot divide by zero. Example: 12
			// owned of 50 needed shows "12/50" and 0.24.
			sdProgress.value = (float)nCurRawCount / Mathf.Max(1, nNeedRawCount);
		}

		// 武器类型
		ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResID);
        // Without a weapon type record, the type label keeps its previous text.
        if (weaponType == null)
        {
            return;
        }
        if (fragileTypeName)
        {
			// iWeaponType indexes FWeaponUtil.mWeaponTypeStr to find the message ID.
			fragileTypeName.text = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.mWeaponTypeStr[weaponType.iWeaponType]);
        }
    }

    public void OnComposeBtnClicked()
    {
		if (targetComposeDetail == null)
		{
            return;
		}

        FDebug.Log("[FUIStorageFragile]::OnComposeBtnClicked RawMatResID = " + targetRawMatResID +
                   " ResID = " + targetComposeDetail.iResID + " RevID = " + targetComposeDetail.iRevID);
        // Sends the material, weapon resID and revision; the result arrives as
        // WEAPON_COMPOSE_CHANGE.
        FWeaponUtil.Instance.OnWeaponReqWeaponCompose(targetRawMatResID, targetComposeDetail.iResID,
                                                           targetComposeDetail.iRevID);
    }

    protected void OnWeaponComposeSucess(int weaponResID, int weaponRevID)
    {
        FDebug.Log("[FUIStorageFragile]::OnWeaponComposeSucess weaponResID = " + weaponResID +
			" weaponRevID = " + weaponRevID);

		// Re-showing the same material refreshes fragment counts, tabs and list after the material
		// is spent.
		Show(targetRawMatResID, 0);
		
        mDialogManager.ShowDialog(FUIStorageDialogMgr.DialogType.Weapon_Compose, // 显示合成
						  weaponResID, weaponRevID, WeaponDecomposeType.DecomposeTypeDecompose);
    }
#endregion

	/// <summary>
	/// The storage main panel is shown again before this dialog closes through the manager.
	/// </summary>
	public void OnHideDialog()
	{
		if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.uiStorageMainPanel)
		{
			FFrontEndHUD.Instance.uiStorageMainPanel.ShowPanel(true);
		}
		
		
		if (mDialogManager)
		{
			mDialogManager.CloseDialog();
		}
	}
}
