
/*
 * Fills one row of a ranking list: the player name, and a score shown either as a formatted time
 * or as a count. It also sets the player portrait, an optional main-hand weapon icon with a
 * quality badge, and the rank position as a crown or a number. SetAreaData takes every value from
 * its arguments and hides the weapon parts. SetFriData looks values up itself, reading the local
 * player's own data when the gid is the player's and the friend list otherwise. Both paths end by
 * requesting the portrait and calling SetIndex, and most UI fields are null-checked, so a row
 * prefab may leave them unassigned.
 */
using UnityEngine;
using protocol;

public class FAlarmRankItem : MonoBehaviour 
{
    public UITexture playerIcon;
    public UILabel txtName;
    public UILabel content;
    public UITexture TextureWeaponIcon;
    public UISprite SpriteWeaponQuality;
    public UILabel indexLabel;
    public UISprite indexIcon;

    void Start()
    {
    }

    public void SetAreaData(int index, ulong gid, string name, uint nScore, AlarmRankSelfType selftype)
    {
        if (TextureWeaponIcon)
        {
            TextureWeaponIcon.gameObject.SetActive(false);
        }
        if (SpriteWeaponQuality)
        {
            SpriteWeaponQuality.gameObject.SetActive(false);
        }
        if (txtName)
        {
            txtName.text = name;
        }
        // Only the Speed and Total modes write the content label; any other selftype leaves its
        // previous text in place.
        if (selftype == AlarmRankSelfType.Speed)
        {
            if (content)
            {
                // SetTimeDesc writes content without a check of its own, so it is called only
                // inside this guard.
                SetTimeDesc(nScore);
            }
        }
        else if(selftype == AlarmRankSelfType.Total)
        {
            if (content)
            {
                content.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001022), nScore);
            }
        }
        if (null != FGlobalPlayerData.Instance)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(gid, playerIcon, string.Empty);
        }
        SetIndex(index);
    }

    public void SetFriData(int index, ulong gid, AlarmRankSelfType selftype)
    {        
        // The local player is not looked up in the friend list. Their name, weapon and scores come
        // from the player's own account and loadout instead.
        if(gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (txtName)
            {
                string name = string.Empty;
                if (FGlobalPlayerData.Instance.AccountInfo != null)
                {
                    name = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
                }
                else
                {
                    name = FTableMgr.Instance.GetPopMsgStr(581);
                }

                // A missing account and an empty name both end up as message 581. The self row's
                // name is wrapped in a bracketed hex color tag closed by [-], unlike a normal
                // friend name.
                if (string.IsNullOrEmpty(name))
                {
                    txtName.text = "[163c56]" + FTableMgr.Instance.GetPopMsgStr(581) + "[-]";
                }
                else
                {
                    txtName.text = "[163c56]" + name + "[-]";
                }                
            }

            if (TextureWeaponIcon)
            {
                WeaponDetail_TssSdt weaponDetail = null;
                // The weapon shown is the main-hand item of the main role's loadout. If either
                // lookup returns null, the weapon icon is left as it was.
                PlayListDetail mainPlayerDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
                if (null != mainPlayerDetail)
                {
                    weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(mainPlayerDetail.iMainHandID);
                    if (null != weaponDetail)
                    {
                        SetWeaponIcon(weaponDetail.iResId, weaponDetail.iSkinAvatarId, weaponDetail.bQuality);
                    }
                }
            }

            if (selftype == AlarmRankSelfType.Speed)
            {
                if (content)
                {
                    SetTimeDesc((uint)FAlarmMgr.Instance.GetFriSpeedTime(gid));
                }
            }
            else if ( selftype == AlarmRankSelfType.Total)
            {
                if (content)
                {
                    content.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001022), FAlarmMgr.Instance.GetFriTimes(gid));
                }
            }
        }
        else
        {
            protocol.FriendNewBaseInfo _friNew = FFriendSysManager.Instance.GetFriendById(gid, false);
            // An unknown friend blanks only the name and returns early. Content, weapon icon,
            // portrait and rank index keep whatever this row showed before.
            if (null == _friNew)
            {
                if (txtName)
                {
                    txtName.text = string.Empty;
                }
                return;
            }
            if (txtName)
            {
                if (null == _friNew.stRoleBaseInfo)
                {
                    txtName.text = "[43adff]" + FTableMgr.Instance.GetPopMsgStr(584) + "[-]";
                }
                else
                {
                    string name = FTableMgr.BytesToString(ref _friNew.stRoleBaseInfo.szName);
                    // An empty decoded name falls back to message 581 with no color tag, while
                    // missing role info above uses message 584 inside a color tag.
                    if (string.IsNullOrEmpty(name))
                    {
                        txtName.text = FTableMgr.Instance.GetPopMsgStr(581);
                    }
                    else
                    {
                        txtName.text = name;
                    }
                }
            }
            
            if (selftype == AlarmRankSelfType.Speed)
            {
                if (content)
                {
                    SetTimeDesc((uint)FAlarmMgr.Instance.GetFriSpeedTime(gid));
                }
            }
            else if ( selftype == AlarmRankSelfType.Total)
            {
                if (content)
                {
                    content.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001022), FAlarmMgr.Instance.GetFriTimes(gid));
                }
            }

            if (TextureWeaponIcon)
            {
                // Without role info or a main-hand entry, zeros are passed, so SetWeaponIcon looks
                // up item id 0 in the item table.
                if (null == _friNew.stRoleBaseInfo || null == _friNew.stRoleBaseInfo.stMainHand )
                {
                    SetWeaponIcon(0, 0, 0);
                }
                else
                {
                    SetWeaponIcon(_friNew.stRoleBaseInfo.stMainHand.iResID, _friNew.stRoleBaseInfo.stMainHand.iAvatarId, _friNew.stRoleBaseInfo.bWeaponQuality);
                }
            }
        }
        
        if (null != FGlobalPlayerData.Instance)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(gid, playerIcon, string.Empty);         
        }
        SetIndex(index);
    }

    private void SetTimeDesc(uint time)
    {
        // Integer division by 1000 drops the remainder before formatting, so 65999 becomes 65.
        content.text =FGlobalPlayerData.Instance.GetTimeDesc(time / 1000);
    }

    /// <summary>
    /// The index is zero-based: 0, 1 and 2 show crown sprites Icon_Crown_01 to Icon_Crown_03 and
    /// hide the label. From 3 on, the label shows index + 1, so index 5 reads 6. A negative index
    /// also takes the crown branch.
    /// </summary>
    private void SetIndex(int index)
    {
        //前三
        if (index <= 2)
        {
            if (indexIcon)
            {
                indexIcon.gameObject.SetActive(true);
                indexIcon.spriteName = "Icon_Crown_0" + (index + 1);
            }
            if (indexLabel)
            {
                indexLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            if (indexIcon)
            {
                indexIcon.gameObject.SetActive(false);
            }
            if (indexLabel)
            {
                indexLabel.gameObject.SetActive(true);
                indexLabel.text = (index + 1).ToString();
            }
        }


    }

	/// <summary>
	/// A nonzero skin avatar id takes priority over the base resource id when picking the item
	/// record that holds the small icon path.
	/// </summary>
	void SetWeaponIcon(int nResID, int nWeaponAvatarResID, int nQuality)
	{
		if (TextureWeaponIcon == null)
			return;

		// 根据ItemId取ResId
		tdrStruct.ResItemInfo resItemInfo = null;

		if(nWeaponAvatarResID != 0 )
		{
			resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord(nWeaponAvatarResID);
		}
		else
		{
			resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord(nResID);

		}
				
		if (resItemInfo != null)
		{
			TextureWeaponIcon.gameObject.SetActive(true);

			string SmallIconPath = FTableMgr.BytesToString(ref resItemInfo.szSmallIconPath);
			FUICommon.LoadUITexture(SmallIconPath, TextureWeaponIcon);
            
			if (SpriteWeaponQuality)
			{
				SpriteWeaponQuality.gameObject.SetActive(true);
                
				string strQualityLevelDesc = string.Empty;
				int nQuality2Level = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(nQuality, out strQualityLevelDesc);
                // Only a positive quality level shows the badge, named by appending the level, so
                // level 3 gives T_Icon_pvpnew_03; zero or less hides it.
                if(nQuality2Level > 0)
                {
				    SpriteWeaponQuality.spriteName = "T_Icon_pvpnew_0" + nQuality2Level;
                }
                else
                {
                    SpriteWeaponQuality.gameObject.SetActive(false);
                }
            }
        }
		else
		{
			// When no item record is found, the quality badge is hidden.
			if (SpriteWeaponQuality)
			{
                SpriteWeaponQuality.gameObject.SetActive(false);
            }
		}
	}
}
