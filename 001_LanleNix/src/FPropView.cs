/*
 * Drives a shop panel with five tabs, each tied to a scroll list in itemSVList and a shop list
 * type. Clicking a tab, or calling Show, goes through ChangeTab. ChangeTab picks the list type and
 * scroll view, filters the shop items in GetCurList, and binds the count to the scroll view. The
 * scroll view then pulls each row through UpdateItemByIndex. ShowDetail sends a clicked item to
 * the matching detail panel, and RefreshShowData rebuilds the list and any open detail panel after
 * shop data changes. Each tab carries optional "new" and "hot" markers, which are reset on enable
 * and when a tab is clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FPropView : MonoBehaviour
{
	public GameObject togWeapon;

	public GameObject togLansquenet;

	public GameObject togSkin;

	public GameObject togItem;

	public GameObject togWeaponAvatar;

	public UILabel skinTips;

	/// <summary>
	/// Scroll views indexed by curIndex: 0 weapons, 1 lansquenets, 2 skins, 3 consumables, 4 weapon
	/// avatars, as ChangeTab assigns them.
	/// </summary>
	public FScrollView[] itemSVList;

	[Tooltip("new武器")]
	public GameObject newWeapon;

	[Tooltip("hot武器")]
	public GameObject hotWeapon;

	[Tooltip("new佣兵")]
	public GameObject newRole;

	[Tooltip("hot佣兵")]
	public GameObject hotRole;

	[Tooltip("new形象")]
	public GameObject newSkin;

	[Tooltip("hot形象")]
	public GameObject hotSkin;

	[Tooltip("new消耗品")]
	public GameObject newConsum;

	[Tooltip("hot消耗品")]
	public GameObject hotConsum;

	[Tooltip("new涂装")]
	public GameObject newWeaponSkin;

	[Tooltip("hot涂装")]
	public GameObject hotWeaponSkin;

	[Tooltip("页签的流光特效")]
	public GameObject tabEffect;

	private GameObject curTog;

	/// <summary>
	/// Filtered copy of the shop list for the current tab; UpdateItemByIndex reads rows from it.
	/// </summary>
	private List<FShopItemInfo> curList;

	/// <summary>
	/// The scroll view that is currently active, kept so ChangeTab can deactivate it before
	/// switching.
	/// </summary>
	private GameObject lastSVList;

	/// <summary>
	/// Shop list type passed to FBusinessMgr and FPropItem; ShowDetail and RefreshShowData cast it
	/// to protocol.BuyType.
	/// </summary>
	private int curListType;

	private int curIndex;

	/// <summary>
	/// Seconds left before the tab highlight effect is replayed; ActiveTabEffect resets it to 12.
	/// </summary>
	private float tabEffectDealy = 12f;

	private void Awake()
	{
		// Every scroll view starts hidden, so only the one ChangeTab activates is visible.
		for (int i = 0; i < itemSVList.Length; i++)
		{
			itemSVList[i].gameObject.SetActive(false);
		}
		UIEventListener.Get(togWeapon).onClick = OnToggleClick;
		UIEventListener.Get(togLansquenet).onClick = OnToggleClick;
		UIEventListener.Get(togSkin).onClick = OnToggleClick;
		UIEventListener.Get(togItem).onClick = OnToggleClick;
		UIEventListener.Get(togWeaponAvatar).onClick = OnToggleClick;
		InitSelfAdaption();
		// The defaults match the weapon branch of ChangeTab (type 5, index 0), so the first Show
		// works without a prior SetCurShowType.
		lastSVList = itemSVList[0].gameObject;
		curTog = togWeapon;
		curListType = 5;
		curIndex = 0;
		skinTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.SKIN_TIPS);
		// The panel ends Awake inactive; it only appears through Show.
		Hide();
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		if ((bool)FFrontEndHUD.Instance.leftTopPanel)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(490), FTableMgr.Instance.GetPopMsgStr(514));
		}
		// Markers are recomputed on each enable so they reflect tips that were cleared while the
		// panel was hidden.
		SetWeaponTagTips();
		SetRoleTagTips();
		SetSkinTagTips();
		SetConsumTagTips();
		SetWeaponSkinTagTips();
	}

	private void Update()
	{
		// Uses RealTime rather than scaled time, so the countdown continues while game time is
		// paused. Because ActiveTabEffect resets the delay, the effect replays every 12 seconds
		// while it stays active.
		if (tabEffect.activeSelf && tabEffectDealy > 0f)
		{
			tabEffectDealy -= RealTime.deltaTime;
			if (tabEffectDealy <= 0f)
			{
				ActiveTabEffect();
			}
		}
	}

	private void onDestroy()
	{
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		// isClicked is false here, so opening the panel never clears a tab's "new" marker; only a
		// real click does.
		ChangeTab(curTog, false);
	}

	public void Hide()
	{
		if ((bool)FFrontEndHUD.Instance._propWeaponDetail)
		{
			FFrontEndHUD.Instance.PropWeaponDetail.Hide();
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only records which toggle to open; it takes effect on the next Show. A type not listed here
	/// leaves the previous tab selected.
	/// </summary>
	public void SetCurShowType(EShopTabType type)
	{
		switch (type)
		{
		case EShopTabType.PropWeapon:
			curTog = togWeapon;
			break;
		case EShopTabType.PropLansquent:
			curTog = togLansquenet;
			break;
		case EShopTabType.PropSkin:
			curTog = togSkin;
			break;
		case EShopTabType.PropConsum:
			curTog = togItem;
			break;
		case EShopTabType.PropWeaponSkin:
			curTog = togWeaponAvatar;
			break;
		}
	}

	private void OnToggleClick(GameObject tog)
	{
		ChangeTab(tog);
	}

	private void ChangeTab(GameObject tog, bool isClicked = true)
	{
		// Unloads assets that are no longer used before the new list loads its icons.
		FGameRoot.UnloadUnusedAssets();
		curTog = tog;
		skinTips.gameObject.SetActive(false);
		if (curTog == togWeapon)
		{
			// A click on a tab showing "new" clears that tip in the tips manager, then refreshes
			// the markers so "hot" can appear in its place.
			if (isClicked && (bool)newWeapon && newWeapon.activeSelf)
			{
				FGameRoot.Instance.idipTipsMgr.RemoveShopWeaponNew();
				SetWeaponTagTips();
			}
			curListType = 5;
			curIndex = 0;
		}
		else if (curTog == togLansquenet)
		{
			if (isClicked && (bool)newRole && newRole.activeSelf)
			{
				FGameRoot.Instance.idipTipsMgr.RemoveShopRoleNew();
				SetRoleTagTips();
			}
			curListType = 6;
			curIndex = 1;
		}
		else if (curTog == togSkin)
		{
			skinTips.gameObject.SetActive(true);
			if (isClicked && (bool)newSkin && newSkin.activeSelf)
			{
				FGameRoot.Instance.idipTipsMgr.RemoveShopSkinNew();
				SetSkinTagTips();
			}
			curListType = 12;
			curIndex = 2;
		}
		else if (curTog == togItem)
		{
			if (isClicked && (bool)newConsum && newConsum.activeSelf)
			{
				FGameRoot.Instance.idipTipsMgr.RemoveShopConsumNew();
				SetConsumTagTips();
			}
			curListType = 7;
			curIndex = 3;
		}
		else if (curTog == togWeaponAvatar)
		{
			curListType = 15;
			curIndex = 4;
		}
		// Sets the toggle state directly, so a tab opened through Show is drawn as selected
		// without a click.
		if ((bool)curTog && (bool)curTog.GetComponent<UIToggle>())
		{
			curTog.GetComponent<UIToggle>().value = true;
		}
		// Deactivate the old view before activating the new one; when the tab is unchanged, the
		// same view is switched off and back on.
		lastSVList.SetActive(false);
		lastSVList = itemSVList[curIndex].gameObject;
		lastSVList.SetActive(true);
		curList = GetCurList();
		if (curList != null)
		{
			// The scroll view receives only the count; rows are filled lazily through
			// UpdateItemByIndex.
			itemSVList[curIndex].BindDataSource(curList.Count, UpdateItemByIndex);
		}
		ActiveTabEffect();
	}

	/// <summary>
	/// Never returns null: a null list from the shop manager yields an empty list.
	/// </summary>
	private List<FShopItemInfo> GetCurList()
	{
		List<FShopItemInfo> list = new List<FShopItemInfo>();
		List<FShopItemInfo> shopItemList = FBusinessMgr.Instance.GetShopItemList(curListType);
		if (shopItemList != null)
		{
			for (int i = 0; i < shopItemList.Count; i++)
			{
				// The skip-challenge-times card never appears in this panel.
				if (shopItemList[i].cfg != null && shopItemList[i].cfg.iID == FGlobalMiscData.SKIP_CHLG_TIMES_CARD_SHOP_ID)
				{
					continue;
				}
				// The slot-3 unlock item is hidden when slot 3 is already unlocked, or the player
				// already owns the unlock item, or the player's VIP level meets the unlock level
				// in the slot-3 table record. Example: if that record requires VIP 4 and the
				// player is VIP 5, the item is dropped.
				if (shopItemList[i].cfg != null && shopItemList[i].cfg.iID == FGlobalMiscData.UNLOCK_LANSQUENET_SLOT_3_SHOP_ID)
				{
					if (StorageModule.Instance.IsUnlockLansquenetSlot(3) || StorageModule.Instance.GetConsumeInfo(FGlobalMiscData.UNLOCK_LANSQUENET_SLOT_3_ITEM_ID) != null)
					{
						continue;
					}
					tdrStruct.ResLansquenetLatticeUnlock resLansquenetLatticeUnlock = FTableMgr.Instance.lansUnLockCfg.FindRecord(3);
					if (resLansquenetLatticeUnlock != null && FGlobalPlayerData.Instance.VipLevel >= resLansquenetLatticeUnlock.iUnlockVipLevel)
					{
						continue;
					}
				}
				list.Add(shopItemList[i]);
			}
		}
		return list;
	}

	private void ActiveTabEffect()
	{
		// Turning the object off and on again restarts the effect from its beginning.
		tabEffect.SetActive(false);
		tabEffect.SetActive(true);
		tabEffectDealy = 12f;
	}

	/// <summary>
	/// Both markers are hidden first. "New" wins over "hot", so at most one of them is shown. Each
	/// marker is optional and null-checked.
	/// </summary>
	private void SetWeaponTagTips()
	{
		if ((bool)newWeapon)
		{
			newWeapon.SetActive(false);
		}
		if ((bool)hotWeapon)
		{
			hotWeapon.SetActive(false);
		}
		if ((bool)newWeapon && FGameRoot.Instance.idipTipsMgr.CheckShopWeaponNew())
		{
			newWeapon.SetActive(true);
		}
		else if ((bool)hotWeapon && FGameRoot.Instance.idipTipsMgr.CheckShopWeaponHot())
		{
			hotWeapon.SetActive(true);
		}
	}

	private void SetRoleTagTips()
	{
		if ((bool)newRole)
		{
			newRole.SetActive(false);
		}
		if ((bool)hotRole)
		{
			hotRole.SetActive(false);
		}
		if ((bool)newRole && FGameRoot.Instance.idipTipsMgr.CheckShopRoleNew())
		{
			newRole.SetActive(true);
		}
		else if ((bool)hotRole && FGameRoot.Instance.idipTipsMgr.CheckShopRoleHot())
		{
			hotRole.SetActive(true);
		}
	}

	private void SetSkinTagTips()
	{
		if ((bool)newSkin)
		{
			newSkin.SetActive(false);
		}
		if ((bool)hotSkin)
		{
			hotSkin.SetActive(false);
		}
		if ((bool)newSkin && FGameRoot.Instance.idipTipsMgr.CheckShopSkinNew())
		{
			newSkin.SetActive(true);
		}
		else if ((bool)hotSkin && FGameRoot.Instance.idipTipsMgr.CheckShopSkinHot())
		{
			hotSkin.SetActive(true);
		}
	}

	private void SetConsumTagTips()
	{
		if ((bool)newConsum)
		{
			newConsum.SetActive(false);
		}
		if ((bool)hotConsum)
		{
			hotConsum.SetActive(false);
		}
		if ((bool)newConsum && FGameRoot.Instance.idipTipsMgr.CheckShopConsumNew())
		{
			newConsum.SetActive(true);
		}
		else if ((bool)hotConsum && FGameRoot.Instance.idipTipsMgr.CheckShopConsumHot())
		{
			hotConsum.SetActive(true);
		}
	}

	private void SetWeaponSkinTagTips()
	{
		if ((bool)newWeaponSkin)
		{
			newWeaponSkin.SetActive(false);
		}
		if ((bool)hotWeaponSkin)
		{
			hotWeaponSkin.SetActive(false);
		}
	}

	/// <summary>
	/// Scroll-view callback for a recycled row; an index past the end of the current list leaves
	/// the row unchanged.
	/// </summary>
	private void UpdateItemByIndex(Transform item, int dataIndex)
	{
		if (curList != null && dataIndex < curList.Count)
		{
			FPropItem propItem = item.GetComponent<FPropItem>();
			propItem.SetData(curListType, curList[dataIndex]);
		}
	}

	/// <summary>
	/// Routes by list type. Weapons split into lease and normal panels; gifts leave the shop for
	/// the avatar state instead of opening a panel.
	/// </summary>
	public void ShowDetail(FShopItemInfo info, int listType)
	{
		if (info == null)
		{
			return;
		}
		switch ((protocol.BuyType)listType)
		{
		case protocol.BuyType.EBuyType_VirtualWeapon:
			if (CheckIsLeaseWeapon(info))
			{
				FFrontEndHUD.Instance.PropLeaseWeaponDetail.Show(info);
			}
			else
			{
				FFrontEndHUD.Instance.PropWeaponDetail.Show(info);
			}
			break;
		case protocol.BuyType.EBuyType_VirtualAvatar:
			FFrontEndHUD.Instance.PropRoleDetail.Show(info);
			break;
		case protocol.BuyType.EBuyType_VirtualGift:
		{
			// A result of 0 means the gift lists no items, and nothing happens. Otherwise the shop
			// id (idip preferred over cfg) and the avatar id are stored in static fields before
			// the state is replaced, so the avatar state can read them on entry.
			int skinResId = GetSkinResId(info);
			if (skinResId != 0)
			{
				if (info.idip != null)
				{
					FFECharacterAvatarState.avatarShopId = info.idip.iID;
				}
				else if (info.cfg != null)
				{
					FFECharacterAvatarState.avatarShopId = info.cfg.iID;
				}
				FFECharacterAvatarState.targetAvatarID = skinResId;
				FFECharacterAvatarState.enterType = FFECharacterAvatarState.EnterType.EnterType_Shop;
				FFEStateManager.Instance.ReplaceState(typeof(FFECharacterAvatarState));
			}
			break;
		}
		case protocol.BuyType.EBuyType_VirtualConsum:
			FFrontEndHUD.Instance.PropConsumDetail.Show(info);
			break;
		case protocol.BuyType.EBuyType_WeaponDecorateSkin:
			FFrontEndHUD.Instance.PropWeaponSkinDetail.Show(info);
			break;
		}
	}

	/// <summary>
	/// Decided only by the first item's rev id, with cfg checked before idip.
	/// </summary>
	private bool CheckIsLeaseWeapon(FShopItemInfo info)
	{
		if (info != null)
		{
			if (info.cfg != null)
			{
				return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.cfg.astItems[0].iRevID);
			}
			if (info.idip != null)
			{
				return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.idip.astItems[0].iRevID);
			}
		}
		return false;
	}

	/// <summary>
	/// Takes the first item's resource id, preferring idip over cfg, and only when that record's
	/// item count is above zero.
	/// </summary>
	private int GetSkinResId(FShopItemInfo info)
	{
		if (info.idip != null && info.idip.iItemCount > 0)
		{
			return info.idip.astItems[0].iResID;
		}
		if (info.cfg != null && info.cfg.iItemCount > 0)
		{
			return info.cfg.astItems[0].iResID;
		}
		return 0;
	}

	/// <summary>
	/// Skipped while the panel is hidden, because ChangeTab rebuilds the list on the next Show
	/// anyway.
	/// </summary>
	public void RefreshShowData()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		curList = GetCurList();
		if (curList == null)
		{
			return;
		}
		// Rebinds the current view to the new count, since purchases or unlocks can remove
		// filtered items.
		itemSVList[curIndex].RefreshCureentEx(curList.Count);
		switch ((protocol.BuyType)curListType)
		{
		case protocol.BuyType.EBuyType_VirtualWeapon:
			if ((bool)FFrontEndHUD.Instance._propWeaponDetail && FFrontEndHUD.Instance._propWeaponDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._propWeaponDetail.RefreshData();
			}
			if ((bool)FFrontEndHUD.Instance._propLeaseWeaponDetail && FFrontEndHUD.Instance._propLeaseWeaponDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._propLeaseWeaponDetail.RefreshData();
			}
			break;
		case protocol.BuyType.EBuyType_VirtualAvatar:
			if ((bool)FFrontEndHUD.Instance._propRoleDetail && FFrontEndHUD.Instance._propRoleDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._propRoleDetail.RefreshData();
			}
			break;
		case protocol.BuyType.EBuyType_VirtualGift:
			if ((bool)FFrontEndHUD.Instance._propGiftDetail && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._propGiftDetail.RefreshData();
			}
			break;
		case protocol.BuyType.EBuyType_VirtualConsum:
			if ((bool)FFrontEndHUD.Instance._propConsumDetail && FFrontEndHUD.Instance._propConsumDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._propConsumDetail.RefreshData();
			}
			break;
		case protocol.BuyType.EBuyType_WeaponDecorateSkin:
			if ((bool)FFrontEndHUD.Instance._propWeaponSkinDetail && FFrontEndHUD.Instance.PropWeaponSkinDetail.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance.PropWeaponSkinDetail.RefreshData();
			}
			break;
		}
		// The gift detail is refreshed whenever it is open, whatever the current tab.
		if ((bool)FFrontEndHUD.Instance._propGiftDetail && FFrontEndHUD.Instance._propGiftDetail.gameObject.activeSelf)
		{
			FFrontEndHUD.Instance._propGiftDetail.RefreshData();
		}
	}

	private void InitSelfAdaption()
	{
		for (int i = 0; i < itemSVList.Length; i++)
		{
			// Widens each list's clip width by twice FLayoutConst.offsetW, and moves the tab bar
			// vertically by offsetH.
			Vector4 baseClipRegion = itemSVList[i].panel.baseClipRegion;
			baseClipRegion.z += FLayoutConst.offsetW * 2f;
			itemSVList[i].panel.baseClipRegion = baseClipRegion;
		}
		FLayoutConst.Translate(togWeapon.transform.parent, 0f, FLayoutConst.offsetH);
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}
}
