/*
 * Shows one row of a ranking list: a crown sprite or rank number, the player's head icon, a
 * game-VIP badge and a platform-VIP sprite. Callers pass a Gid and a zero-based position to one of
 * the two Update methods. Each method first sets the rank, then clears the icon and records the
 * Gid in nowGid, then fills the badges from one data source. For the local player that source is
 * the global player data. UpdateByFriendGid otherwise reads the friend or recommended-friend
 * lists, and UpdateByAreaPlayerGid reads its own arguments. RefreshTexture can reload the icon
 * later from the stored Gid.
 */
using protocol;
using UnityEngine;

public class FRankingItemSimple : MonoBehaviour
{
	/// <summary>
	/// Crown sprite for ranks of 3 or less; setItemInfo hides it for larger ranks and shows
	/// txtMingCi instead.
	/// </summary>
	public UISprite mingCi;

	public UITexture playerIcon;

	public UILabel txtMingCi;

	public UILabel VipLabel;

	public UISprite spPlatVip;

	/// <summary>
	/// Gid from the last Update call, which RefreshTexture reuses; 0 until one has run, and
	/// RefreshTexture skips the reload while it is 0.
	/// </summary>
	private ulong nowGid;

	private void OnDestroy()
	{
		this.playerIcon.mainTexture = null;
	}

	private void OnItemClick()
	{
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_MainPage_RankExpand, null, null);
	}

	/// <summary>
	/// Takes a one-based rank. Any value of 3 or less, zero included, builds the crown sprite name
	/// by appending the number, so 2 gives "Icon_Crown_02". Larger ranks show the number as text.
	/// The two widgets are toggled opposite ways, so only one of them is visible.
	/// </summary>
	public void setItemInfo(int index)
	{
		if (index <= 3)
		{
			this.txtMingCi.gameObject.SetActive(false);
			this.mingCi.spriteName = "Icon_Crown_0" + index;
			this.mingCi.gameObject.SetActive(true);
		}
		else
		{
			this.txtMingCi.gameObject.SetActive(true);
			this.txtMingCi.text = index.ToString();
			this.mingCi.gameObject.SetActive(false);
		}
	}

	public void RefreshTexture()
	{
		if (FGlobalPlayerData.Instance != null && this.playerIcon != null && this.nowGid != 0uL)
		{
			FGlobalPlayerData.Instance.GetIconByRoleId(this.nowGid, this.playerIcon, string.Empty);
		}
	}

	/// <summary>
	/// The zero-based index is shifted by one for display. The icon is cleared before any new one
	/// is assigned, so a reused row does not keep the previous player's texture. Sources are tried
	/// in order: the local player, then friends, then recommended friends. A Gid found in none of
	/// them leaves the icon empty and the VIP widgets as the previous call left them.
	/// </summary>
	public void UpdateByFriendGid(ulong Gid, int index)
	{
		this.setItemInfo(index + 1);
		this.playerIcon.mainTexture = null;
		this.nowGid = Gid;
		if (Gid == FGlobalPlayerData.Instance.PlayerGid)
		{
			MSDKUserMgr.Instance.GetSelfIcon(ref this.playerIcon);
			if (this.VipLabel != null)
			{
				// For the local player the badge also obeys the IsShowGameVip switch, while the
				// friend branches only check the level. The badge lives on the label's parent, so
				// the parent is what gets toggled.
				if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
					this.VipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
				}
			}
			if (this.spPlatVip != null)
			{
				string platVipSprite = string.Empty;
				// The sprite is shown only when GetPlatVipDesc reports a sprite for this level and
				// login pair and the global platform-VIP switch is on; otherwise it is hidden.
				bool hasPlatVip = FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out platVipSprite);
				if (FGlobalMiscData.Instance.IsShowPlatVip() && hasPlatVip)
				{
					this.spPlatVip.spriteName = platVipSprite;
					this.spPlatVip.gameObject.SetActive(true);
				}
				else
				{
					this.spPlatVip.gameObject.SetActive(false);
				}
			}
		}
		else if (FFriendSysManager.Instance.IsFriend(Gid))
		{
			FriendNewBaseInfo friendById = FFriendSysManager.Instance.GetFriendById(Gid, false);
			// A friend with a null szOpenId keeps the cleared icon. A GID of 10000 or less gets
			// the default head icon instead of a lookup.
			if (friendById.stMsdkFriendInfo.szOpenId != null)
			{
				if (friendById.ullGID <= 10000uL)
				{
					FUICommon.SetDefaultHeadIcon(this.playerIcon);
				}
				else if (FGlobalPlayerData.Instance != null)
				{
					FGlobalPlayerData.Instance.GetIconByRoleId(friendById.ullGID, this.playerIcon, string.Empty);
				}
			}
			if (this.VipLabel != null)
			{
				if (friendById.stRoleBaseInfo.bGameVip <= 0)
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
					this.VipLabel.text = friendById.stRoleBaseInfo.bGameVip.ToString();
				}
			}
			if (this.spPlatVip != null)
			{
				string platVipSprite = string.Empty;
				bool hasPlatVip = FRoleManager.Instance.GetPlatVipDesc(friendById.stRoleBaseInfo.bPlatVip, friendById.stRoleBaseInfo.chPlatLogin, out platVipSprite);
				if (FGlobalMiscData.Instance.IsShowPlatVip() && hasPlatVip)
				{
					this.spPlatVip.spriteName = platVipSprite;
					this.spPlatVip.gameObject.SetActive(true);
				}
				else
				{
					this.spPlatVip.gameObject.SetActive(false);
				}
			}
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(Gid))
		{
			FriendNewBaseInfo recommendFriendById = FFriendSysManager.Instance.GetRecommendFriendById(Gid, false);
			// Unlike the friend branch, there is no default-icon case for low GIDs here; the
			// lookup runs whenever szOpenId is set and the player data exists.
			if (recommendFriendById.stMsdkFriendInfo.szOpenId != null && FGlobalPlayerData.Instance != null)
			{
				FGlobalPlayerData.Instance.GetIconByRoleId(recommendFriendById.ullGID, this.playerIcon, string.Empty);
			}
			if (this.VipLabel != null)
			{
				if (recommendFriendById.stRoleBaseInfo.bGameVip <= 0)
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
					this.VipLabel.text = recommendFriendById.stRoleBaseInfo.bGameVip.ToString();
				}
			}
			if (this.spPlatVip != null)
			{
				string platVipSprite = string.Empty;
				bool hasPlatVip = FRoleManager.Instance.GetPlatVipDesc(recommendFriendById.stRoleBaseInfo.bPlatVip, recommendFriendById.stRoleBaseInfo.chPlatLogin, out platVipSprite);
				if (FGlobalMiscData.Instance.IsShowPlatVip() && hasPlatVip)
				{
					this.spPlatVip.spriteName = platVipSprite;
					this.spPlatVip.gameObject.SetActive(true);
				}
				else
				{
					this.spPlatVip.gameObject.SetActive(false);
				}
			}
		}
		// Switching the icon object off and on makes Unity run OnDisable and OnEnable on its
		// components after the texture has changed.
		this.playerIcon.gameObject.SetActive(false);
		this.playerIcon.gameObject.SetActive(true);
	}

	/// <summary>
	/// The local-player branch matches UpdateByFriendGid. For anyone else the VIP values come from
	/// the arguments instead of the friend lists, so a caller that omits viplevel gets the badge
	/// hidden by the default 0.
	/// </summary>
	public void UpdateByAreaPlayerGid(int index, ulong Gid, int viplevel = 0, int platLevel = 0, int platLogin = 0)
	{
		this.setItemInfo(index + 1);
		this.playerIcon.mainTexture = null;
		this.nowGid = Gid;
		if (Gid == FGlobalPlayerData.Instance.PlayerGid)
		{
			MSDKUserMgr.Instance.GetSelfIcon(ref this.playerIcon);
			if (this.VipLabel != null)
			{
				if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
					this.VipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
				}
			}
			if (this.spPlatVip != null)
			{
				string platVipSprite = string.Empty;
				bool hasPlatVip = FRoleManager.Instance.GetPlatVipDesc(FGlobalPlayerData.Instance.PlatformLevel, FGlobalPlayerData.Instance.GameCenterLogin, out platVipSprite);
				if (FGlobalMiscData.Instance.IsShowPlatVip() && hasPlatVip)
				{
					this.spPlatVip.spriteName = platVipSprite;
					this.spPlatVip.gameObject.SetActive(true);
				}
				else
				{
					this.spPlatVip.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			if (FGlobalPlayerData.Instance != null)
			{
				FGlobalPlayerData.Instance.GetIconByRoleId(Gid, this.playerIcon, string.Empty);
			}
			if (this.VipLabel != null)
			{
				if (viplevel <= 0)
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
					this.VipLabel.text = viplevel.ToString();
				}
			}
			if (this.spPlatVip != null)
			{
				string platVipSprite = string.Empty;
				bool hasPlatVip = FRoleManager.Instance.GetPlatVipDesc(platLevel, platLogin, out platVipSprite);
				if (FGlobalMiscData.Instance.IsShowPlatVip() && hasPlatVip)
				{
					this.spPlatVip.spriteName = platVipSprite;
					this.spPlatVip.gameObject.SetActive(true);
				}
				else
				{
					this.spPlatVip.gameObject.SetActive(false);
				}
			}
		}
		this.playerIcon.gameObject.SetActive(false);
		this.playerIcon.gameObject.SetActive(true);
	}
}
