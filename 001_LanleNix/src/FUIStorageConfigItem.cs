/*
 * Draws one row of the storage config panel, either a loadout row with a main-hand slot at index 0
 * and an off-hand slot at index 1, or a lansquenet row that uses only slot 0. The slots,
 * emptyContainers and disableTips arrays run in parallel by slot index, and ActivateWidgets picks
 * one of filled, empty or disabled for a slot. Clicks share state with the parent panel: the last
 * clicked row, the target GID being placed, the source GID, the chosen slot index and the change
 * type. A click either previews the target in a slot or clears that preview, then asks the parent
 * to refresh. SetWeaponInfo or SetLansInfo must run first, since they store the parent and the row
 * index that the click handlers read.
 */
using UnityEngine;
using protocol;

public class FUIStorageConfigItem : MonoBehaviour
{
	public UILabel title;
	public GameObject[] slots;
	public GameObject[] emptyContainers;
	public GameObject[] disableTips;
	
	private int index;
	
	private FUIStorageConfigPanel mParentPanel;
	
	public void SetWeaponInfo(int index, PlayListDetail detail, FUIStorageConfigPanel mParentPanel)
	{
		// Row 0 uses title 114; any other row fills message 1000020 with its number, so row 2
		// passes "2" to the format.
		if (index == 0)
		{
			title.text = FTableMgr.Instance.GetPopMsgStr(114);
		}
		else
		{
			title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000020), index.ToString());
		}
		this.mParentPanel = mParentPanel;
		this.index = index;
		int roleGid = StorageModule.Instance.GetMainRoleGID();
		// With the default index this resets slot 0 only; slot 1 keeps its earlier state unless a
		// branch below sets it.
		ActivateWidgets(false, false, false);
		if (detail == null || detail.iRoleID == 0)
		{
			// The disable tip of slot 0 needs a UILabel: 648 is shown for a missing detail, 649
			// for a row with no role.
			UILabel disableLabel = disableTips[0].GetComponent<UILabel>();
			if (detail == null)
			{
				disableLabel.text = FTableMgr.Instance.GetPopMsgStr(648);
			}
			else if (detail.iRoleID == 0)
			{
				disableLabel.text = FTableMgr.Instance.GetPopMsgStr(649);
			}
			ActivateWidgets(false, false, true);
		}
		else
		{
			FWeaponProp weaponProp = StorageModule.Instance.GetWeaponInfo(detail.iOffHandID);
			// The off-hand slot is set only when the row belongs to the main role; for other roles
			// slot 1 is left untouched.
			if (detail.iRoleID == roleGid && weaponProp != null)
			{
				ActivateWidgets(true, false, false, 1);
				FUIStorageWeaponSlot weaponSlot = slots[1].GetComponent<FUIStorageWeaponSlot>();
				weaponSlot.SetWeaponInfo(detail.iOffHandID, true, 4);
			}
			else if (detail.iRoleID == roleGid && weaponProp == null)
			{
				ActivateWidgets(false, true, false, 1);
			}

			FWeaponProp weaponProp1 = StorageModule.Instance.GetWeaponInfo(detail.iMainHandID);
			// The main-hand slot shows the weapon when its info is found and an empty container
			// otherwise.
			if (detail != null && weaponProp1 != null)
			{
				ActivateWidgets(true, false, false);
				FUIStorageWeaponSlot weaponSlot = slots[0].GetComponent<FUIStorageWeaponSlot>();
				weaponSlot.SetWeaponInfo(detail.iMainHandID, true, 4);
			}
			else if (detail != null && weaponProp1 == null)
			{
				ActivateWidgets(false, true, false);
			}
		}
	}

	[HideInInspector]
	public static int[] lansItemTitles = new int[]{650, 651, 652 };
	public void SetLansInfo(int index, int lansGID, FUIStorageConfigPanel mParentPanel)
	{
		title.text = FTableMgr.Instance.GetPopMsgStr(lansItemTitles[index]);
		this.mParentPanel = mParentPanel;
		this.index = index;
		ActivateWidgets(false, false, false);
		// 0 means an empty slot and -1 a disabled one; any other value, negatives besides -1
		// included, is drawn as a lansquenet.
		if (lansGID != -1 && lansGID != 0)
		{
			ActivateWidgets(true, false, false);
			FUIStoragePlayerSlot playerSlot = slots[0].GetComponent<FUIStoragePlayerSlot>();
			playerSlot.SetPlayerInfo(lansGID, true, 4, false, false);
		}
		else if (lansGID != -1 && lansGID == 0)
		{
			ActivateWidgets(false, true, false);
		}
		else if (lansGID == -1)
		{
			ActivateWidgets(false, false, true);
		}
	}
	
	public void OnLansItemClick()
	{
		FUIStoragePlayerSlot itemSlot = slots[0].GetComponent<FUIStoragePlayerSlot>();
		// When another row was clicked last, its toggle is turned off, a preview it held is
		// reverted to empty, and the source is cleared.
		if (mParentPanel.lastConfigItem && this != mParentPanel.lastConfigItem)
		{
			FUIStoragePlayerSlot lastSlot = mParentPanel.lastConfigItem.slots[0].GetComponent<FUIStoragePlayerSlot>();
			UIToggle tog = lastSlot.GetComponent<UIToggle>();
			tog.value = false;
			if (lastSlot.mPlayerGID == mParentPanel.mTargetGID)
			{
				mParentPanel.lastConfigItem.ActivateWidgets(false, true, false);
			}
			mParentPanel.mSourceGID = 0;
		}
		// Starts with no destination; only the branches below set one.
		mParentPanel.mSlotIndex = -1;
		if (slots[0].activeSelf)
		{
			// Clicking a slot that shows the preview clears it; clicking a filled slot while no
			// source is chosen marks this row as the destination.
			if (itemSlot.mPlayerGID == mParentPanel.mTargetGID)
			{
				ActivateWidgets(false, true, false);
				itemSlot.SetPlayerInfo(0, false, 0, false, false);
			}
			else if (mParentPanel.mSourceGID == 0)
			{
				mParentPanel.mSlotIndex = index;
			}
		}
		else
		{
			// An empty slot receives a preview of the target and becomes the destination.
			ActivateWidgets(true, false, false);
			itemSlot.SetPlayerInfo(mParentPanel.mTargetGID, false, 0, false, false);
			mParentPanel.mSlotIndex = index;
		}
		mParentPanel.lastConfigItem = this;
		mParentPanel.UpdateSelectInfo();
	}
	
	private void OnWeaponItemClick(ChangeTypeMacros changeType, int i)
	{
		FUIStorageWeaponSlot itemSlot = slots[i].GetComponent<FUIStorageWeaponSlot>();
		if (mParentPanel.lastConfigItem)
		{
			if (this != mParentPanel.lastConfigItem || changeType != mParentPanel.mChangeType)
			{
				// The last slot is found as mChangeType minus one, so the change type's integer
				// value minus one must equal the slot index passed with it: 0 for main hand, 1 for
				// off hand.
				int lastSlotIndex = (int)mParentPanel.mChangeType - 1;
				FUIStorageWeaponSlot lastSlot = mParentPanel.lastConfigItem.slots[lastSlotIndex].GetComponent<FUIStorageWeaponSlot>();
				UIToggle tog = lastSlot.GetComponent<UIToggle>();
				tog.value = false;
				if (lastSlot.mWeaponGID == mParentPanel.mTargetGID)
				{
					mParentPanel.lastConfigItem.ActivateWidgets(false, true, false, lastSlotIndex);
				}
				mParentPanel.mSourceGID = 0;
			}
		}
		mParentPanel.mSlotIndex = -1;
		if (slots[i].activeSelf)
		{
			if (itemSlot.mWeaponGID == mParentPanel.mTargetGID)
			{
				ActivateWidgets(false, true, false, i);
				// Clears the preview and returns this slot to empty.
				itemSlot.SetWeaponInfo(0, false, 0, false, true);
			}
			else if (mParentPanel.mSourceGID == 0)
			{
				mParentPanel.mSlotIndex = index;
				mParentPanel.mChangeType = changeType;
			}
		}
		else
		{
			ActivateWidgets(true, false, false, i);
			itemSlot.SetWeaponInfo(mParentPanel.mTargetGID, false, 0, false, true);
			mParentPanel.mSlotIndex = index;
			mParentPanel.mChangeType = changeType;
		}
		mParentPanel.lastConfigItem = this;
		mParentPanel.UpdateSelectInfo();
	}
	
	public void OnMainHandWeaponItemClick()
	{
		UIToggle itemSlot = slots[0].GetComponent<UIToggle>();
		// Rows after 0 accept a main-hand weapon only when its type matches the row's lansquenet;
		// a mismatch disables the toggle and returns before any shared state changes. A null entry
		// skips the check.
		if (index > 0)
		{
			PlayListDetail item = mParentPanel.playerWeaponTaken[index];
			if (item != null && !CheckWeapon2Lans(mParentPanel.mTargetGID, item.iRoleID))
			{
				itemSlot.enabled = false;
				return;
			}
		}
		itemSlot.enabled = true;
		OnWeaponItemClick(ChangeTypeMacros.CTM_MainHand, 0);
	}
	
	public void OnOffHandWeaponItemClick()
	{
		OnWeaponItemClick(ChangeTypeMacros.CTM_OffHand, 1);
	}

	/// <summary>
	/// Sets all three widgets for slot i at once; callers pass at most one true, and all false
	/// hides them.
	/// </summary>
	public void ActivateWidgets(bool slotActive, bool emptyActive, bool disableActive, int i = 0)
	{
		slots[i].SetActive(slotActive);
		emptyContainers[i].SetActive(emptyActive);
		disableTips[i].SetActive(disableActive);
	}

	/// <summary>
	/// Returns false when the lansquenet, its table record or the weapon type record is missing.
	/// Only a type mismatch shows tip 645.
	/// </summary>
	private bool CheckWeapon2Lans(int weaponGID, int lansGID)
	{
		FTempLansquenetData tempLans = FLansquenetManager.Instance.FindLansquenetData(lansGID);
		if (tempLans == null)
		{
			return false;
		}
		tdrStruct.ResLansquenetBase lansRes = FTableMgr.Instance.lansquenetBaseTable.FindRecord(tempLans.resId);
		tdrStruct.ResWeaponType weaponRes = FWeaponUtil.Instance.GetWeaponResInfo(weaponGID);
		if (lansRes == null || weaponRes == null)
		{
			return false;
		}
		if (weaponRes.iWeaponType != lansRes.iWeaponType)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(645), 2.0f);
			return false;
		}
		return true;
	}
}
