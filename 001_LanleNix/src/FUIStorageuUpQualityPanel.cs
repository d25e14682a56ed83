/*
 * Drives the side panel of the storage selection screen for four modes: Weapon_UpQuality,
 * Lanquenet_UpQuality, Lanquenet_Upgrade and Vehicle_Upgrade. ShowPanel records the mode, switches
 * between the quality-up and level-up widget groups, sets the tab icon and text, and runs the
 * matching refresh. Slot click handlers add or remove entries in selection lists held by
 * FWeaponUtil, FUIActorUtil or FVehicleManager. They then call the same refresh, so labels and
 * star icons follow that shared selection. OnConfirmClick commits the selection for the weapon and
 * vehicle modes and then leaves the current front-end state.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUIStorageuUpQualityPanel : MonoBehaviour
{
	[Tooltip("进阶的Widget归为一组")]
	public GameObject UpQualityWidget;
	[Tooltip("当前可选页签名称")]
	public UISprite SpriteTypeIcon;
	public UILabel SpriteType;
	[Tooltip("已选择数量")]
	public UILabel LabelSelectCount;
	[Tooltip("升级的Widget归为一组")]
	public GameObject UpdateWidget;
	[Tooltip("升级时的已选择数量")]
	public UILabel LabelUpdateSelectCount;
	[Tooltip("升级时的已选择物品的经验数量")]
	public UILabel LabelSelectExpCount;
	[Tooltip("升级需要的经验值")]
	public UILabel LabelNeedExpCount;
	[Tooltip("升级消耗的金币数量")]
	public UILabel LabelConsumeCoinCount;
	[Tooltip("提示进阶的种类")]
	public UILabel LabelUpQualityType;
	[Tooltip("提示所需物品的数量")]
	public UILabel LabelMaxSelected;
	[Tooltip("提示需要添加的物品的星级")]
	public UISprite[] SpriteStars;
	public UILabel labelExpLevel;
	public UIButton ConfirmBtn;

	/// <summary>
	/// Cap on selected slots for the two quality-up modes. It stays zero until
	/// UpdateWeaponUpQuality or UpdateLansUpQuality sets it, and while it is zero every add in
	/// OnClickWeaponSlot or OnClickLansquenetSlot is refused, because any count is &gt;= 0.
	/// </summary>
	private int maxSelected = 0;
	/// <summary>
	/// Mode from the last ShowPanel; OnConfirmClick reads it to decide what to commit.
	/// </summary>
	private StorageSelectMode mStorageSelectMode;

	public void ShowPanel(StorageSelectMode storageSelectMode)
	{
		this.gameObject.SetActive(true);

		// Both widget groups are hidden first so that only the chosen mode's group is shown; a
		// mode matching none of the branches below leaves both hidden.
		if (UpQualityWidget)
		{
			UpQualityWidget.SetActive(false);
		}

		if (UpdateWidget)
		{
			UpdateWidget.SetActive(false);
		}

		// Reset so a cap from an earlier mode cannot carry over; the quality-up refreshes below
		// set it again.
		maxSelected = 0;
		mStorageSelectMode = storageSelectMode;

		if (labelExpLevel)
		{
			// Default caption; UpdateVehicleUpgrade replaces it with another message when a
			// vehicle record exists.
			labelExpLevel.text = FTableMgr.Instance.GetPopMsgStr(607);
		}

		if (mStorageSelectMode == StorageSelectMode.Lanquenet_Upgrade)
		{
			if (UpdateWidget)
			{
				UpdateWidget.SetActive(true);
			}

			if (SpriteTypeIcon)
			{
				SpriteTypeIcon.spriteName = @"T_Icon_EXP_02";
			}

			if (SpriteType)
			{
				SpriteType.text = FTableMgr.Instance.GetPopMsgStr(248);
			}

			UpdateLansUpgrade();
		}
		else if (mStorageSelectMode == StorageSelectMode.Weapon_UpQuality)
		{
			if (UpQualityWidget)
			{
				UpQualityWidget.SetActive(true);
			}

			if (SpriteTypeIcon)
			{
				SpriteTypeIcon.spriteName = @"T_Icon_Weapon_02";
			}

			if (SpriteType)
			{
				SpriteType.text = FTableMgr.Instance.GetPopMsgStr(500);
			}

			UpdateWeaponUpQuality();
		}
		else if (mStorageSelectMode == StorageSelectMode.Lanquenet_UpQuality)
		{
			if (UpQualityWidget)
			{
				UpQualityWidget.SetActive(true);
			}

			if (SpriteTypeIcon)
			{
				SpriteTypeIcon.spriteName = @"T_Icon_Mercenary_02";
			}

			if (SpriteType)
			{
				SpriteType.text = FTableMgr.Instance.GetPopMsgStr(246);
			}

			if (LabelUpQualityType)
			{
				LabelUpQualityType.text = FTableMgr.Instance.GetPopMsgStr(608);
			}

			UpdateLansUpQuality();
		}

		// Vehicle_Upgrade is tested in its own if rather than in the else-if chain; because the
		// modes are distinct values, at most one branch runs.
		if (mStorageSelectMode == StorageSelectMode.Vehicle_Upgrade)
		{
			if (UpdateWidget)
			{
				UpdateWidget.SetActive(true);
			}

			if (SpriteTypeIcon)
			{
				SpriteTypeIcon.spriteName = @"T_Icon_EXP_02";
			}

			if (SpriteType)
			{
				SpriteType.text = FTableMgr.Instance.GetPopMsgStr(248);
			}

			UpdateVehicleUpgrade();
		}
	}

	public void HidePanel()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Weapon mode fires the tutorial event, copies the current selection into the user choice
	/// items and then clears it, so the copy must come before the clear. Vehicle mode commits the
	/// chosen experience cards. Every mode, including both Lanquenet ones, ends by exiting the
	/// current front-end state.
	/// </summary>
	public void OnConfirmClick()
	{
		if (mStorageSelectMode == StorageSelectMode.Weapon_UpQuality)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_WEAPONUPGRADE_OPERATING, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_EnsureUpProp, null);
			List<FBaseProp> lstSelectedWeapons = FWeaponUtil.Instance.GetSelectedWeaponList();
			FWeaponUtil.Instance.AddUserChoiceItems(lstSelectedWeapons);
			FWeaponUtil.Instance.ClearSelectedWeapon();
		}
		else if (mStorageSelectMode == StorageSelectMode.Vehicle_Upgrade)
		{
			FVehicleManager.Instance.OnUpdateUserChoiceExpCards();
		}

		FFEStateManager.Instance.ExitState();
	}

	public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
	{
		// A toggle reading false means the slot is being selected. If the selection already holds
		// maxSelected weapons, the toggle is inverted and nothing is recorded; otherwise the
		// weapon is added. A true reading removes the weapon. The refresh afterwards recomputes
		// maxSelected and the count label.
		if (slot.toggleCheck.value == false)
		{
			List<FBaseProp> curSelected = FWeaponUtil.Instance.GetSelectedWeaponList();

			if (curSelected.Count >= maxSelected)
			{
				slot.toggleCheck.value = !slot.toggleCheck.value;

				return;
			}

			FWeaponUtil.Instance.AddSingleWeapon(slot.mWeaponBaseProp);
		}
		else
		{
			FWeaponUtil.Instance.DelSingleWeapon(slot.mWeaponBaseProp);
		}

		UpdateWeaponUpQuality();
	}

	public void OnClickLansquenetSlot(FUIStoragePlayerSlot slot)
	{
		// Follows the same pattern as OnClickWeaponSlot, using the GID list in FUIActorUtil;
		// AddLansquenetToList adds the GID when passed true and removes it when passed false.
		if (slot.toggleCheck.value == false)
		{
			List<int> curSelected = FUIActorUtil.Instance.ToEatLansquenet;

			if (curSelected.Count >= maxSelected)
			{
				slot.toggleCheck.value = !slot.toggleCheck.value;

				return;
			}

			FUIActorUtil.Instance.AddLansquenetToList(slot.GetPlayerGID(), true);
		}
		else
		{
			FUIActorUtil.Instance.AddLansquenetToList(slot.GetPlayerGID(), false);
		}

		UpdateLansUpQuality();
	}

	/// <summary>
	/// Adds one unit of the slot's item to the Lanquenet level-up list. Once the list holds six
	/// entries, no click adds anything, not even to an item already listed. An item whose selected
	/// amount has reached the owned count is also refused. For example, owning 3 with 2 selected,
	/// one click raises the amount to 3 and the next returns at the owned-count check.
	/// </summary>
	public void OnClickConsumeSlot(FUIStoragePropsSlot slot)
	{
		List<ActorEatItem> lstSelectedItems = FUIActorUtil.Instance.ToEatItemList;

		// 全部选中上限6
		int numMax = 6;
		if (lstSelectedItems.Count >= numMax)
		{
			return;
		}

		foreach (var item in lstSelectedItems)
		{
			if (item.resid == slot.GetPropResID())
			{
				FBaseProp curProp = StorageModule.Instance.GetBaseItem(slot.GetPropResID());

				if (null != curProp && item.num >= curProp.count)
				{
					return;
				}

				break;
			}
		}

		FUIActorUtil.Instance.AddItemToList(slot.GetPropResID(), 1);

		int selectedNum = 0;

		// Reads back the amount just stored so the slot badge shows the updated count.
		foreach (var item in lstSelectedItems)
		{
			if (item.resid == slot.GetPropResID())
			{
				selectedNum = item.num;
			}
		}

		if (null != LabelSelectCount)
		{
			LabelSelectCount.text = lstSelectedItems.Count + "/" + numMax;
		}

		slot.SetPropsInfo(slot.GetPropResID(), true, selectedNum);

		UpdateLansUpgrade();
	}

	/// <summary>
	/// Vehicle counterpart of OnClickConsumeSlot without the six-entry cap. Instead it refuses once
	/// the experience already selected, before this card is added, would raise the vehicle to
	/// VEHICLE_MAX_LEVEL.
	/// </summary>
	public void OnClickConsumeSlotVehicle(FUIStoragePropsSlot slot)
	{
		foreach (var item in FVehicleManager.Instance.userExpCards)
		{
			if (item.resId == slot.GetPropResID())
			{
				FBaseProp curProp = StorageModule.Instance.GetBaseItem(slot.GetPropResID());

				if (null != curProp && item.count >= curProp.count)
				{
					return;
				}

				break;
			}
		}

		int curTotalExp = FVehicleManager.Instance.GetUserChoiceItemExp();
		int curLevel = FVehicleManager.Instance.GetLevelUpByExpGet(curTotalExp);

		if (curLevel >= FVehicleManager.VEHICLE_MAX_LEVEL)
		{
			return;
		}

		FVehicleManager.Instance.UpdateUserChoiceExpCard(slot.GetPropResID(), true);

		int selectedNum = 0;

		foreach (var item in FVehicleManager.Instance.userExpCards)
		{
			if (item.resId == slot.GetPropResID())
			{
				selectedNum = item.count;
			}
		}

		int numMax = 6;

		if (null != LabelSelectCount)
		{
			LabelSelectCount.text = FVehicleManager.Instance.userExpCards.Count + "/" + numMax;
		}

		slot.SetPropsInfo(slot.GetPropResID(), true, selectedNum);

		UpdateVehicleUpgrade();
	}

	/// <summary>
	/// Passing false to UpdateUserChoiceExpCard takes one card of the slot's resource off the
	/// selection; the slot badge and vehicle labels are then redrawn.
	/// </summary>
	public void OnConsumeCountChangeVehicle(FUIStoragePropsSlot slot)
	{
		FVehicleManager.Instance.UpdateUserChoiceExpCard(slot.GetPropResID(), false);

		int selectedNum = 0;

		foreach (var item in FVehicleManager.Instance.userExpCards)
		{
			if (item.resId == slot.GetPropResID())
			{
				selectedNum = item.count;
			}
		}

		int numMax = 6;

		if (null != LabelSelectCount)
		{
			LabelSelectCount.text = FVehicleManager.Instance.userExpCards.Count + "/" + numMax;
		}

		slot.SetPropsInfo(slot.GetPropResID(), true, selectedNum);

		UpdateVehicleUpgrade();
	}

	public void OnConsumeCountChange(FUIStoragePropsSlot slot)
	{
		// Passing -1 takes one unit of the slot's item off the list; the label and slot refresh
		// below mirror OnClickConsumeSlot.
		FUIActorUtil.Instance.AddItemToList(slot.GetPropResID(), -1);

		List<ActorEatItem> lstSelectedItems = FUIActorUtil.Instance.ToEatItemList;

		int selectedNum = 0;

		foreach (var item in lstSelectedItems)
		{
			if (item.resid == slot.GetPropResID())
			{
				selectedNum = item.num;
			}
		}

		int numMax = 6;

		if (null != LabelSelectCount)
		{
			LabelSelectCount.text = lstSelectedItems.Count + "/" + numMax;
		}

		slot.SetPropsInfo(slot.GetPropResID(), true, selectedNum);

		UpdateLansUpgrade();
	}

	/// <summary>
	/// All figures come from FUIActorUtil's current item selection, so this must run after each
	/// change to ToEatItemList.
	/// </summary>
	private void UpdateLansUpgrade()
	{
		List<ActorEatItem> lstSelectedItems = FUIActorUtil.Instance.ToEatItemList;

		if (LabelUpdateSelectCount)
		{
			LabelUpdateSelectCount.text = lstSelectedItems.Count + "/6";
		}

		if (LabelSelectExpCount)
		{
			int selectedExp = FUIActorUtil.Instance.GetNowAllItemExp();
			LabelSelectExpCount.text = selectedExp.ToString();
		}

		if (LabelNeedExpCount)
		{
			int NeedExp = FUIActorUtil.Instance.GetToNowMaxLevelNeedExp();
			LabelNeedExpCount.text = NeedExp.ToString();
		}

		if (LabelConsumeCoinCount)
		{
			int ConsumeCoin = FUIActorUtil.Instance.GetNowlevelUpCastMoney();
			LabelConsumeCoinCount.text = ConsumeCoin.ToString();
		}
	}

	private void UpdateVehicleUpgrade()
	{
		if (LabelUpdateSelectCount)
		{
			LabelUpdateSelectCount.text = FVehicleManager.Instance.userExpCards.Count + "/6";
		}

		int curTotalExp = FVehicleManager.Instance.GetUserChoiceItemExp();
		if (LabelSelectExpCount)
		{
			LabelSelectExpCount.text = curTotalExp.ToString();
		}

		// The level text and its caption change together, so both labels are required. With no
		// vehicle record, the level text is cleared and the caption keeps the text set in
		// ShowPanel.
		if (LabelNeedExpCount && labelExpLevel)
		{
			int curLevel = FVehicleManager.Instance.GetLevelUpByExpGet(curTotalExp);
			FTempVehicleData ownedVehicle = FVehicleManager.Instance.GetVehicleData();
			if (null != ownedVehicle)
			{
				LabelNeedExpCount.text = "LV" + curLevel.ToString();
				labelExpLevel.text = FTableMgr.Instance.GetPopMsgStr(609);
			}
			else
			{
				LabelNeedExpCount.text = string.Empty;
			}

		}

		if (LabelConsumeCoinCount)
		{
			// Coin cost is the selected experience divided by ten with integer division; for
			// example, 1234 experience shows 123 and 9 shows 0.
			LabelConsumeCoinCount.text = (curTotalExp/10).ToString();
		}
	}

	private void UpdateWeaponUpQuality()
	{
		List<FBaseProp> lstSelectedWeapons = FWeaponUtil.Instance.GetSelectedWeaponList();
		UpgradeConsumeInfo upgradeConsumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
		FWeaponProp selectedWeapon = StorageModule.Instance.GetWeaponInfo(upgradeConsumeInfo.iTarget);

		// Without a target weapon or its detail, the method returns before setting maxSelected.
		// The cap then keeps its earlier value, which is zero right after ShowPanel.
		if (null == selectedWeapon || null == selectedWeapon.weaponDetail)
		{
			return;
		}

		maxSelected = FWeaponUtil.Instance.GetWeaponUpQualityNeedWeapons(selectedWeapon.weaponDetail.bQuality);

		if (null != LabelSelectCount)
		{
			LabelSelectCount.text = lstSelectedWeapons.Count + "/" + maxSelected;
		}

		if (LabelMaxSelected)
		{
			LabelMaxSelected.text = maxSelected.ToString();
		}

		int NowWeaponquality = selectedWeapon.weaponDetail.bQuality;
		// The star row shows the parent quality's flag: iStarNum stars drawn with the sprite
		// picked by nStarType, with slots past iStarNum hidden.
		int NowParentQuality = FWeaponUtil.Instance.GetGetWeaponQualityParent(NowWeaponquality);

		int nStarType;
		int iStarNum;
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(NowParentQuality, out nStarType, out iStarNum);

		for (int i = 0; i < SpriteStars.Length; i++)
		{
			UISprite spriteStar = SpriteStars[i];

			if (spriteStar == null)
			{
				continue;
			}

			if (i >= iStarNum)
			{
				spriteStar.gameObject.SetActive(false);
			}
			else
			{
				if (nStarType == 0)
				{
					spriteStar.spriteName = "T_Icon_Label_04";
				}
				else if (nStarType == 1)
				{
					spriteStar.spriteName = "T_Icon_Label_06";
				}
				else
				{
					spriteStar.gameObject.SetActive(false);
				}

				spriteStar.gameObject.SetActive(true);
			}
		}

		// The label sits after the visible stars, 30 units per star starting from -80; three stars
		// put it at x = 10.
		LabelUpQualityType.transform.localPosition = new Vector3(-80 + iStarNum * 30, -14, 0);

		tdrStruct.ResWeaponType tabWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(selectedWeapon.weaponDetail.iResId);

		if (null != tabWeaponType && LabelUpQualityType)
		{
			LabelUpQualityType.text = FTableMgr.BytesToString(ref tabWeaponType.szWeaponName);
		}
	}

	private void UpdateLansUpQuality()
	{
		List<int> curSelected = FUIActorUtil.Instance.ToEatLansquenet;
		maxSelected = FUIActorUtil.Instance.GetNeedNumToNextQuality();
		FTempLansquenetData LansquenetInfo = FLansquenetManager.Instance.FindLansquenetData(FUIActorUtil.Instance.NowShowGid, 0);

		if (LabelSelectCount)
		{
			LabelSelectCount.text = curSelected.Count + "/" + maxSelected;
		}

		if (LabelMaxSelected)
		{
			LabelMaxSelected.text = maxSelected.ToString();
		}

		tdrStruct.ResLansquenetQuality tabMercQuality = FTableMgr.Instance.lansquenetQualityTable.FindRecord(LansquenetInfo.quality);
		// Star count is iMinConsumGradeId modulo 5, where a nonzero multiple of five maps to 5 and
		// zero stays 0. For example, id 7 gives 2 stars, id 10 gives 5 and id 0 gives none.
		int QualityParent = (tabMercQuality.iMinConsumGradeId % 5);
		QualityParent = (QualityParent == 0) ? ((tabMercQuality.iMinConsumGradeId >= 5) ? 5 : 0) : QualityParent;

		for (int i = 0; i < SpriteStars.Length; i++)
		{
			UISprite spriteStar = SpriteStars[i];

			if (spriteStar == null)
			{
				continue;
			}

			if (i < QualityParent)
			{
				// Sprite tier by iMinConsumGrade: above 10 uses Label_08, 6 to 10 uses Label_06,
				// and 5 or less uses Label_04.
				if (tabMercQuality.iMinConsumGrade > 10)
				{
					SpriteStars[i].spriteName = "T_Icon_Label_08";
				}
				else
				{
					SpriteStars[i].spriteName = (tabMercQuality.iMinConsumGrade > 5) ? "T_Icon_Label_06" : "T_Icon_Label_04";
				}
				
				SpriteStars[i].gameObject.SetActive(true);
			}
			else
			{
				SpriteStars[i].gameObject.SetActive(false);
			}
		}

		// Uses the same offset rule as the weapon mode, with QualityParent as the star count.
		LabelUpQualityType.transform.localPosition = new Vector3(-80 + QualityParent * 30, -14, 0);
	}
}
