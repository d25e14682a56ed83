/*
 * Popup that binds a weapon skin to one of the player's weapons; it registers itself on
 * FFrontEndHUD while it exists. Show takes the skin's res id and picks an unused skin instance. It
 * then lists, in the scroll view, the owned weapons that match the skin's weapon res id, and the
 * panel opens only if at least one matches. Tapping a slot toggles the selected weapon, and the
 * equip button sends the bind request for that weapon and skin instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FWeaponSkinEquip : MonoBehaviour
{
	public GameObject btnEquip;
	public GameObject btnClose;
	public FScrollView scrollView;
	
	/// <summary>
	/// Zero means no skin has been shown, and RefreshData then hides the panel.
	/// </summary>
	private int mAvatarResID;
	private int mAvatarInsID;
	private int selectedWeapon;
	private List<int> listWeapons = new List<int>();
	
	void Awake()
	{
		FFrontEndHUD.Instance.WeaponSkinEquip = this;
		UIEventListener.Get(btnEquip).onClick = OnBtnEquipClick;
		UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
		UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
	}
	
	void OnDestroy()
	{
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.WeaponSkinEquip = null;
		}
	}
	
	public void Show(int avatarResID)
	{
		if(avatarResID != 0)
		{
			// The selection is reset on each Show, so a weapon chosen for an earlier skin is never
			// bound.
			selectedWeapon = 0;
			mAvatarResID = avatarResID;
			mAvatarInsID = FWeaponUtil.Instance.GetAUnUsedAvatarInsID(mAvatarResID);
			ShowBaseInfo();
		}
	}
	
	public void RefreshData()
	{
		if(mAvatarResID <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
		
		ShowBaseInfo();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	void OnBtnEquipClick (GameObject btn)
	{
		if (selectedWeapon != 0)
		{
			WeaponDetail_TssSdt detail = FWeaponUtil.Instance.GetWeaponDetail( selectedWeapon );
			if(detail != null && mAvatarInsID != 0)
			{
				// The bind is sent only with a known weapon and a non-zero instance id, but the
				// panel closes either way.
				FWeaponUtil.Instance.HandelWeaponAvatarBindReq(detail, mAvatarInsID);
			}
			Hide();
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700565), 2.0f);
		}
	}
	
	void OnBtnCloseClick (GameObject btn)
	{
		Hide();
	}
	
	private void ShowBaseInfo()
	{
		tdrStruct.ResWeaponAvatarInfo resWeaponAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mAvatarResID);
		if(resWeaponAvatarInfo == null)
		{
			return;
		}
		
		listWeapons.Clear();
		List<int> ownWeaponIDList = StorageModule.Instance.GetOwnWeaponList();
		for(int n=0; n<ownWeaponIDList.Count; ++n)
		{
			WeaponDetail_TssSdt curOwnWeapon = FWeaponUtil.Instance.GetWeaponDetail( ownWeaponIDList[n] );
			if(curOwnWeapon != null && curOwnWeapon.iResId == resWeaponAvatarInfo.iWeaponResID)
			{
				listWeapons.Add(ownWeaponIDList[n]);
			}
		}
		
		// With no matching weapon, the panel stays hidden and a tip is shown.
		if(listWeapons.Count == 0)
		{
			gameObject.SetActive(false);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50207), 2.0f);
			return;
		}
		
		scrollView.BindDataSource(listWeapons.Count, UpdateItemByIndex, 0);
		
		gameObject.SetActive(true);
	}
	
	private void UpdateItemByIndex(Transform item, int dataIndex)
	{
		// Ignores indices beyond the list the scroll view was bound with.
		if (listWeapons != null && dataIndex < listWeapons.Count)
		{
			int weaponGID = listWeapons[dataIndex];
			
			FUIStorageWeaponSlot weaponSlot = item.GetComponent<FUIStorageWeaponSlot>();
			if(weaponSlot != null)
			{
				weaponSlot.onClickSlot = OnClickWeaponSlot;
				weaponSlot.SetWeaponInfo(weaponGID,true,1,false,true);
			}
		}
	}
	
	public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
	{
		FDebug.Log("FUIStorageMainPage  Click Weapon Slot id = "+slot.GetWeaponGID());
		
		// Tapping the selected weapon again clears the selection back to 0.
		if(slot.GetWeaponGID() == selectedWeapon)
		{
			selectedWeapon = 0;
		}
		else
		{
			selectedWeapon = slot.GetWeaponGID();
		}
	}
}
