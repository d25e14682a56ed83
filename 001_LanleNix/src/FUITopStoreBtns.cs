/*
 * Drives the store header buttons, choosing among three layouts by the front-end state that is
 * current when it is enabled. The PVP, challenge and guild shops get a collapsible store list
 * whose icon shows the current shop. The main and VIP shops get a single button that switches
 * between the two, shown only at a high enough VIP level. Every other state gets neither. Each
 * On*Store handler switches shops through FFEStateManager and then updates the icon or button to
 * match.
 */
using System;
using UnityEngine;

public class FUITopStoreBtns : MonoBehaviour
{
	public GameObject btnStoreList;

	public GameObject storeList;

	public GameObject btnVipStore;

	public UISprite storeType;

	public UILabel storeName;

	public Transform dragFlag;

	public GameObject btnMain;

	public GameObject btnVip;

	public GameObject mainTitle;

	public GameObject vipNew;

	public GameObject vipHot;

	public GameObject closeCollider;

	private void Awake()
	{
		// Passes FLayoutConst.offsetW * 0.13 and 0 to FLayoutConst.Translate once, in Awake, so
		// the shift is not repeated each time the object is enabled.
		FLayoutConst.Translate(base.transform, FLayoutConst.offsetW * 0.13f, 0f);
		UIEventListener.Get(this.btnMain).onClick = new UIEventListener.VoidDelegate(this.OnTogStore);
		UIEventListener.Get(this.btnVip).onClick = new UIEventListener.VoidDelegate(this.OnTogStore);
		UIEventListener.Get(this.closeCollider).onClick = new UIEventListener.VoidDelegate(this.OnCloseCollider);
	}

	private void OnEnable()
	{
		// The title is shown by default; only the VIP-button layout hides it below.
		this.mainTitle.SetActive(true);
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEPVPShopState)) || FFEStateManager.Instance.CheckIsCurrent(typeof(FFEChlgShopState)) || FFEStateManager.Instance.CheckIsCurrent(typeof(FFEGuildShopState)))
		{
			this.btnStoreList.SetActive(true);
			this.storeList.SetActive(false);
			// The list always starts collapsed here, so dragFlag is reset to match.
			this.dragFlag.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			this.OnChangeStoreImg(FFEStateManager.Instance.GetCurrentStateType());
			return;
		}
		// Falls back to level 1 when GLOBALCFG_PLAYER_VIP_STORE_LEVEL has no record. For example,
		// with a record value of 3, a VIP 2 player in the main shop gets neither button.
		int minVipLevel = 1;
		tdrStruct.ResGlobalCfg resGlobalCfg = FTableMgr.Instance.globalCfg.FindRecord(tdrStruct.tdrStructMacros.GLOBALCFG_PLAYER_VIP_STORE_LEVEL);
		if (resGlobalCfg != null)
		{
			minVipLevel = resGlobalCfg.iValue;
		}
		if (FGlobalPlayerData.Instance.VipLevel >= minVipLevel && (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEShopState)) || FFEStateManager.Instance.CheckIsCurrent(typeof(FFEVIPShopState))))
		{
			this.mainTitle.SetActive(false);
			this.btnVipStore.SetActive(true);
			this.OnChangeBtnName(FFEStateManager.Instance.GetCurrentStateType());
			this.vipNew.SetActive(FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StoreVIP, -1));
			// The hot badge is shown only while the new badge is not, so at most one of the two is
			// active.
			this.vipHot.SetActive(!this.vipNew.activeSelf && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StoreVIP, -1));
			return;
		}
		this.btnStoreList.SetActive(false);
		this.btnVipStore.SetActive(false);
	}

	private void OnDisable()
	{
		// Null-checked, which lets OnDisable run even when the references are gone.
		if (this.btnStoreList != null)
		{
			this.btnStoreList.SetActive(false);
		}
		if (this.btnVipStore)
		{
			this.btnVipStore.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing if the main shop is already current. Like the other switchers, it calls
	/// RemoveTopRecordState before ReplaceState.
	/// </summary>
	public void OnMainStore()
	{
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEShopState)))
		{
			return;
		}
		FFEStateManager.Instance.RemoveTopRecordState();
		FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), null);
		this.OnChangeBtnName(typeof(FFEShopState));
	}

	public void OnPVPStore()
	{
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEPVPShopState)))
		{
			return;
		}
		FFEStateManager.Instance.RemoveTopRecordState();
		FFEStateManager.Instance.ReplaceState(typeof(FFEPVPShopState), null);
		this.OnChangeStoreImg(typeof(FFEPVPShopState));
	}

	public void OnChlgStore()
	{
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEChlgShopState)))
		{
			return;
		}
		FFEStateManager.Instance.RemoveTopRecordState();
		FFEStateManager.Instance.ReplaceState(typeof(FFEChlgShopState), null);
		this.OnChangeStoreImg(typeof(FFEChlgShopState));
	}

	public void OnGuildStore()
	{
		// Players with no guild get only a tip; the state is left unchanged.
		if (!FGuildManager.Instance.IsAddedGuild())
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700545), 2f, 0f, 0f);
			return;
		}
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEGuildShopState)))
		{
			return;
		}
		FFEStateManager.Instance.RemoveTopRecordState();
		FFEStateManager.Instance.ReplaceState(typeof(FFEGuildShopState), null);
		this.OnChangeStoreImg(typeof(FFEGuildShopState));
	}

	public void OnVipStore()
	{
		// Clears the stored new and hot marks before any other check, so they are cleared even
		// when the click goes back to the main shop or is refused.
		if (this.vipNew.activeSelf || this.vipHot.activeSelf)
		{
			FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StoreVIP, -1);
			FGameRoot.Instance.storeTipsMgr.RemoveHot(EStoreTipsType.StoreVIP, -1);
			this.vipNew.SetActive(false);
			this.vipHot.SetActive(false);
		}
		// A click while the VIP shop is current goes back to the main shop.
		if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFEVIPShopState)))
		{
			this.OnMainStore();
			return;
		}
		// Entering requires a VIP level above 0, unlike the configured minimum that OnEnable
		// checks.
		if (FGlobalPlayerData.Instance.VipLevel <= 0)
		{
			return;
		}
		FFEStateManager.Instance.RemoveTopRecordState();
		FFEStateManager.Instance.ReplaceState(typeof(FFEVIPShopState), null);
		this.OnChangeBtnName(typeof(FFEVIPShopState));
	}

	public void OnStoreList()
	{
		// Toggles the list open or closed and sets dragFlag's rotation to match the new state.
		this.storeList.SetActive(!this.storeList.activeSelf);
		if (this.storeList.activeSelf)
		{
			this.dragFlag.localRotation = new Quaternion(0f, 0f, 180f, 0f);
		}
		else
		{
			this.dragFlag.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
	}

	public void OnCloseCollider(GameObject btn)
	{
		this.storeList.SetActive(false);
		this.dragFlag.localRotation = new Quaternion(0f, 0f, 0f, 0f);
	}

	/// <summary>
	/// Popup callback: enters the recharge state only when the answer is true.
	/// </summary>
	private void OnCheckIsGoToRecharge(bool isTrue)
	{
		if (isTrue)
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), null);
		}
	}

	/// <summary>
	/// Sets the icon only for the three list shops; any other type leaves the sprite unchanged.
	/// </summary>
	private void OnChangeStoreImg(Type type)
	{
		if (type == typeof(FFEPVPShopState))
		{
			this.storeType.spriteName = "T_icon_PVPbi_01";
		}
		else if (type == typeof(FFEChlgShopState))
		{
			this.storeType.spriteName = "iteml_icon_tiaozhanpoint2";
		}
		else if (type == typeof(FFEGuildShopState))
		{
			this.storeType.spriteName = "icon_zhandui_42";
		}
	}

	/// <summary>
	/// Exactly one of btnMain and btnVip stays active; types other than the main and VIP shops
	/// change nothing.
	/// </summary>
	private void OnChangeBtnName(Type type)
	{
		if (type == typeof(FFEShopState))
		{
			this.btnMain.SetActive(true);
			this.btnVip.SetActive(false);
		}
		else if (type == typeof(FFEVIPShopState))
		{
			this.btnVip.SetActive(true);
			this.btnMain.SetActive(false);
		}
	}

	/// <summary>
	/// Only the button for the current shop is visible, so clicking btnVip (VIP shop) leads to the
	/// main shop, and clicking btnMain leads to the VIP shop.
	/// </summary>
	private void OnTogStore(GameObject go)
	{
		if (go == this.btnVip)
		{
			this.OnMainStore();
		}
		else
		{
			this.OnVipStore();
		}
	}
}
