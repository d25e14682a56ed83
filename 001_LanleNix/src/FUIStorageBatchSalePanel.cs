/*
 * Shows how many weapons are in the batch list and offers three quality toggles that select or
 * clear every weapon of quality 1, 2 or 3 at once. The selection itself lives in the list kept by
 * FWeaponUtil.Instance; this panel only reads it, and asks the storage select pane whether each
 * quality is fully chosen so the toggles match. Slot clicks and quality clicks both end by
 * re-reading the list, so the count label follows every change. ShowPanel decides whether the sale
 * button or the decompose button is visible, and both buttons refuse to act on an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUIStorageBatchSalePanel : MonoBehaviour
{
	public UILabel selectNumLabel;
	public FSwitchBtn chooseWhiteBtn;
	public FSwitchBtn chooseGreenBtn;
	public FSwitchBtn chooseBlueBtn;
	public GameObject btnOnSale;
	public GameObject btnDeCompose;
	/// <summary>
	/// Written by ShowPanel to record which of the two action buttons the panel was opened with.
	/// </summary>
	private bool isDecompose = false; // 当前批量配售界面是否显示分解按钮

	/// <summary>
	/// Each click handler is bound only when its button is assigned in the inspector.
	/// </summary>
	void Awake()
	{
		if (chooseWhiteBtn != null)
		{
			UIEventListener.Get(chooseWhiteBtn.gameObject).onClick = OnClickChooseBatchWhiteWeapon;
		}
		if (chooseGreenBtn != null)
		{
			UIEventListener.Get(chooseGreenBtn.gameObject).onClick = OnClickChooseBatchGreenWeapon;
		}
		if (chooseBlueBtn != null)
		{
			UIEventListener.Get(chooseBlueBtn.gameObject).onClick = OnClickChooseBatchBlueWeapon;
		}
	}
	
	/// <summary>
	/// Starts from the unselected look: count "0" and all three quality toggles off.
	/// </summary>
	void Start()
	{
		if (selectNumLabel)
		{
			selectNumLabel.text = "0";
		}
		if (chooseWhiteBtn)
		{
			chooseWhiteBtn.SetState(false);
		}
		if (chooseGreenBtn)
		{
			chooseGreenBtn.SetState(false);
		}
		if (chooseBlueBtn)
		{
			chooseBlueBtn.SetState(false);
		}
	}

	/// <summary>
	/// Each open resets the toggles and label, then re-reads the list so the label shows what is
	/// already selected.
	/// </summary>
	public void ShowPanel(bool isDecompose = false)
	{
		gameObject.SetActive(true);

		this.isDecompose = isDecompose;
		if (isDecompose)
		{
			if (btnOnSale)
			{
				btnOnSale.SetActive(false);
			}
			if (btnDeCompose)
			{
				btnDeCompose.SetActive(true);
			}
		}
		else
		{
			if (btnOnSale)
			{
				btnOnSale.SetActive(true);
			}
			if (btnDeCompose)
			{
				btnDeCompose.SetActive(false);
			}
		}

		if (selectNumLabel)
		{
			selectNumLabel.text = "0";
		}
		if (chooseWhiteBtn)
		{
			chooseWhiteBtn.SetState(false);
		}
		if (chooseGreenBtn)
		{
			chooseGreenBtn.SetState(false);
		}
		if (chooseBlueBtn)
		{
			chooseBlueBtn.SetState(false);
		}
		// With isCheckAll false only the label changes; a list already holding 3 GIDs shows "3"
		// while all toggles stay off.
		UpdateSelectInfo();
	}
	
	public void HidePanel()
	{
		gameObject.SetActive(false);
	}

	public void RefreshPanel()
	{
		// Nothing is recomputed while the panel is hidden; ShowPanel rebuilds the state on the
		// next open.
		if (!gameObject.activeSelf)
			return;

		UpdateSelectInfo(true);
	}

	// 点击武器框，选择配售
	public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
	{
		// A slot whose check toggle is off is added to the batch list; one that is on is removed.
		if (!slot.toggleCheck.value) // 添加到选择配售列表中
		{
			FWeaponUtil.Instance.AddSingleBatchWeapon(slot.mWeaponBaseProp.gID); // 更新武器批量选择配售列表
			// Stays 0 when the weapon has no detail record, and 0 matches no quality tip in
			// UpdateSelectInfo.
			int chooseQuality = 0;
			WeaponDetail_TssSdt record = FWeaponUtil.Instance.GetWeaponDetail(slot.mWeaponBaseProp.gID); // 资源表
			if (record != null)
			{
				chooseQuality = record.bQuality;
			}
			// If this weapon completes a quality group, that toggle turns on and its tip shows:
			// adding the last unselected quality-2 weapon shows message 700355.
			UpdateSelectInfo(true, true, chooseQuality);
		}
		else // 从武器批量选择配售列表中移除
		{
			FWeaponUtil.Instance.DelSingleBatchWeapon(slot.mWeaponBaseProp.gID); // 更新武器批量选择配售列表
			// Removal re-syncs the toggles with no tip, so a toggle that was on turns off once its
			// group is incomplete.
			UpdateSelectInfo(true);
		}
	}

	// 更新武器选择栏中数量信息
	private void UpdateSelectInfo(bool isCheckAll = false, bool isShowTips = false, int chooseQuality = 0)
	{
		// The label shows the list size; the toggle check below runs only when isCheckAll is set.
		System.Collections.Generic.List<int> weaponGidList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();
		if (selectNumLabel)
		{
			selectNumLabel.text = weaponGidList.Count.ToString();
		}
		// All_Choose turns a toggle on and NotAll_Choose turns it off; any other result leaves the
		// toggle as it was.
		if (isCheckAll)
		{
			FUIStorageSelectPanel.WeaponQualityChooseAll isWhiteChooseAll = FFrontEndHUD.Instance.uiStorageSelectPane.IsChooseAllQualityWeapon(1);
			FUIStorageSelectPanel.WeaponQualityChooseAll isGreenChooseAll = FFrontEndHUD.Instance.uiStorageSelectPane.IsChooseAllQualityWeapon(2);
			FUIStorageSelectPanel.WeaponQualityChooseAll isBlueChooseAll = FFrontEndHUD.Instance.uiStorageSelectPane.IsChooseAllQualityWeapon(3);
			if (isWhiteChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.All_Choose)
			{
				chooseWhiteBtn.SetState(true);

				// The tip appears only for the quality of the weapon just added, so completing
				// green never repeats white's tip.
				if (isShowTips && chooseQuality == 1)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700354), 2.0f);
				}
			}
			else if (isWhiteChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.NotAll_Choose)
			{
				chooseWhiteBtn.SetState(false);
			}
			if (isGreenChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.All_Choose)
			{
				chooseGreenBtn.SetState(true);

				if (isShowTips && chooseQuality == 2)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700355), 2.0f);
				}
			}
			else if (isGreenChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.NotAll_Choose)
			{
				chooseGreenBtn.SetState(false);
			}
			if (isBlueChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.All_Choose)
			{
				chooseBlueBtn.SetState(true);

				if (isShowTips && chooseQuality == 3)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700356), 2.0f);
				}
			}
			else if (isBlueChooseAll == FUIStorageSelectPanel.WeaponQualityChooseAll.NotAll_Choose)
			{
				chooseBlueBtn.SetState(false);
			}
		}
	}

	// 批量配售按钮事件
	public void OnSale()
	{
		System.Collections.Generic.List<int> weaponGidList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();
		// A null or empty list shows tip 700357 and stops, so the sale window never opens with
		// nothing to sell.
		if (weaponGidList == null || weaponGidList.Count <= 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700357), 2.0f);
			return;
		}
		// The sale window is opened only when the HUD has one assigned.
		if (FFrontEndHUD.Instance.weaponBatchSalePanel)
		{
			FFrontEndHUD.Instance.weaponBatchSalePanel.Show();
		}
	}

	// 批量分解按钮事件
	public void OnDeCompose()
	{
		System.Collections.Generic.List<int> weaponGidList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();
		// Same empty-list guard as OnSale, with the same tip, before the decompose popup opens.
		if (weaponGidList == null || weaponGidList.Count <= 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700357), 2.0f);
			return;
		}
		FFrontEndHUD.Instance.weaponUIPopBatchDecompose.OnShowPopWeaponDecompose();
	}

	/// <summary>
	/// The toggle's current value decides the action: off selects every quality-1 weapon, on clears
	/// them. When none exist, the toggle still turns on and tip 700358 shows instead of 700354.
	/// Both branches end with RefreshWeaponBatchSale.
	/// </summary>
	public void OnClickChooseBatchWhiteWeapon(GameObject btn)
	{
		if (!chooseWhiteBtn.value)
		{
			chooseWhiteBtn.SetState(true);
			int whiteWeaponNum = FFrontEndHUD.Instance.uiStorageSelectPane.ChooseBatchWeaponByQuality(1);
			if (whiteWeaponNum <= 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700358), 2.0f);
			}
			else
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700354), 2.0f);
			}
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
		else
		{
			chooseWhiteBtn.SetState(false);
			FFrontEndHUD.Instance.uiStorageSelectPane.UnChooseBatchWeaponByQuality(1);
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
	}

	/// <summary>
	/// Same flow as the white handler for quality 2, with tip 700355 on success.
	/// </summary>
	public void OnClickChooseBatchGreenWeapon(GameObject btn)
	{
		if (!chooseGreenBtn.value)
		{
			chooseGreenBtn.SetState(true);
			int greenWeaponNum = FFrontEndHUD.Instance.uiStorageSelectPane.ChooseBatchWeaponByQuality(2);
			if (greenWeaponNum <= 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700358), 2.0f);
			}
			else
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700355), 2.0f);
			}
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
		else
		{

			chooseGreenBtn.SetState(false);
			FFrontEndHUD.Instance.uiStorageSelectPane.UnChooseBatchWeaponByQuality(2);
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
	}

	/// <summary>
	/// Same flow as the white handler for quality 3, with tip 700356 on success.
	/// </summary>
	public void OnClickChooseBatchBlueWeapon(GameObject btn)
	{
		if (!chooseBlueBtn.value)
		{
			chooseBlueBtn.SetState(true);
			int blueWeaponNum = FFrontEndHUD.Instance.uiStorageSelectPane.ChooseBatchWeaponByQuality(3);
			if (blueWeaponNum <= 0)
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700358), 2.0f);
			}
			else
			{
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700356), 2.0f);
			}
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
		else
		{
			chooseBlueBtn.SetState(false);
			FFrontEndHUD.Instance.uiStorageSelectPane.UnChooseBatchWeaponByQuality(3);
			FFrontEndHUD.Instance.uiStorageSelectPane.RefreshWeaponBatchSale();
		}
	}
}
