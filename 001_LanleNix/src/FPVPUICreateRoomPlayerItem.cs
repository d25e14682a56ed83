/*
 * Drives one slot in a room or team lobby list, filling in the name, power, gun icon and quality,
 * head icon, ready marker, owner tag and kick button from either a room-player record or a
 * team-member record. The two setters store one record and null the other, so IsRoomMode and the
 * click handlers can tell which source is live. When the room record is null, the slot shows its
 * empty part with add-AI and join buttons instead. Kicking takes two steps: OnClickKickOff stores
 * the target role id on the room manager and opens a confirm popup, and the popup's callback
 * ClickComfirm sends the kick. UpdateReadyState and UpadteWeapon each refresh only one part of the
 * slot from the stored room record.
 */
using UnityEngine;

public class FPVPUICreateRoomPlayerItem : MonoBehaviour
{
    public UITexture HeadTex;
	
	// 角色名
    public UILabel PlayerNameLabel;

	// 战力
    public UILabel BattlePowerLabel;
	
	// 火力
	public UILabel firePowerLabel;
	
	// 枪图片
    public UITexture GunTexture;
	
	// 枪的品质
    public UISprite GunQulatitySpreite;

    public UILabel VipLabel;

	// 房主标签
    public GameObject RoomCreateLabel;
	
	// 踢人按钮
    public GameObject KickOffBtn;
	
	// 玩家容器
	public GameObject playerPart;
	
	// 空容器
    public GameObject emptyPart;
	
	// 玩家未准备
    public GameObject inReadyObject;
	
	// 玩家已准备
    public GameObject hasReadObject;

    /// <summary>
    /// Team index of this slot; it is compared with the local player's team and sent to the server
    /// when joining or adding a robot.
    /// </summary>
    public int teamId;
	
	// 添加AI按钮
    public GameObject addAIBtn;
	
	// 加入按钮
    public GameObject joinBtn;
	
	// 踢出剩余时间
    public UILabel kickTimeLabel;
	
	// 高亮
    public GameObject HighLightObject;
	
	// 称号图片
    public UITexture titleIcon;
	
	// 称号图片框
    public UITexture titleRibbon;
	
	// 房间玩家信息
	public protocol.CSRoomPlayerData playerData;
	
	// 组队玩家信息
	private protocol.TmpTeamMember teamMember;
	

    void Start()
    {
        
    }

    /// <summary>
    /// 当当前队伍位置没有玩家信息时将其设置为空
    /// </summary>
    public void ShowNull()
    {
        // Only the containers are switched; the stored records and buttons are left as they were.
        emptyPart.SetActive(true);
        playerPart.SetActive(false);
    }
    
    /// <summary>
    /// 更新房间内玩家信息
    /// </summary>
    /// <param name="data"></param>
    public void SetRoomPlayerData(protocol.CSRoomPlayerData data)
    {
        // Clearing teamMember puts the slot into room mode; passing null makes the update below
        // draw an empty slot with the add-AI and join buttons.
        playerData = data;
        teamMember = null;
        this.UpdateInfoByRoomPlayerData();
    }
    
    /// <summary>
    /// 更新组队玩家信息
    /// </summary>
    /// <param name="memberInfo"></param>
    public void SetTeamPlayerData(protocol.TmpTeamMember memberInfo)
    {
        // The room record is dropped, so UpdateReadyState and UpadteWeapon, which read playerData,
        // do nothing for a team slot.
        playerData = null;
        teamMember = memberInfo;
		// In the team path the containers are switched here, while the room path switches them
		// inside its update method.
		emptyPart.SetActive(false);
		playerPart.SetActive(true);
        this.UpdateInfoByTeamPlayerData();
    }

    public void UpdateInfoByTeamPlayerData()
    {
        // Guards a direct call made before any team member was set.
        if (teamMember == null)
        {
            FDebug.LogError("teamMember is null in FPVPUICreateRoomPlayerItem UpdateInfoByTeamPlayerData");
            return;
        }

        this.PlayerNameLabel.text = FTableMgr.BytesToString(ref teamMember.szPlayerName);

        if (this.BattlePowerLabel != null)
        {
            this.BattlePowerLabel.text = teamMember.iCombatPower.ToString();
        }

		if (this.firePowerLabel != null)
		{
			this.firePowerLabel.text = teamMember.iFirePower.ToString();
		}

		int weaponId = teamMember.iWeaponResID;

        // The table record only decides whether the icon is loaded; nothing else is read from it.
        tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponId);

        if (resWeaponType != null && this.GunTexture != null)
        {
			
			string resPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(teamMember.iWeaponResID,
				teamMember.iWeaponSkinAvatarId);
			
            // The asset is read right after Load returns; if it is missing, the texture is cleared
            // so an earlier occupant's gun icon does not stay on the slot.
            FLoadReq reqSprite = FResourceMgr.CreateLoadReq(resPath, ELoadResType.Default);
            FResourceMgr.Instance.Load(reqSprite, false);

            if (reqSprite != null && reqSprite.asset != null)
            {
                this.GunTexture.mainTexture = reqSprite.asset as Texture;
            }
			else
			{
				this.GunTexture.mainTexture = null;
			}
        }

        if (this.GunQulatitySpreite != null)
        {
            string qualityDesc;
            // The quality level is appended to a fixed prefix, so level 3 gives sprite
            // "T_icon_pvpnew_03"; the description output is not used.
            int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(teamMember.bWeaponQuality, out qualityDesc);
            this.GunQulatitySpreite.spriteName = "T_icon_pvpnew_0" + quality;
        }

        tdrStruct.ResAvatarType AvatarRes = StorageModule.Instance.GetLocalAvatarInfo(teamMember.iAvatarResId);

        if (AvatarRes != null && this.HeadTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref AvatarRes.stAvatorDesc.szHeadIconPath), this.HeadTex);
        }
		
		// Both markers are cleared first so that exactly one of them is turned on below.
		inReadyObject.SetActive(false);
        hasReadObject.SetActive(false);
        
        // The team creator is always drawn as ready, whatever bIsReady holds.
        if (teamMember.bIsReady == 1 || FTeamPVEMgr.Instance.IsTeamCreaterByRoleID(teamMember.ullRoleID))
        {
            this.hasReadObject.SetActive(true);
        }
        else
        {
            this.inReadyObject.SetActive(true);
        }

        // The owner tag goes on the creator's slot only; the kick button appears on other slots,
        // and only when the local player created the team.
        this.RoomCreateLabel.SetActive(false);
        this.KickOffBtn.SetActive(false);

        if (FTeamPVEMgr.Instance.IsTeamCreaterByRoleID(teamMember.ullRoleID))
        {
            this.RoomCreateLabel.SetActive(true);
        }
        else
        {
            if (FTeamPVEMgr.Instance.IsMySelfTeamCreate())
            {
                this.KickOffBtn.SetActive(true);
            }
        }

        if (this.VipLabel != null)
        {
            if (teamMember.iVipLevel <= 0)
            {
                this.VipLabel.gameObject.SetActive(false);
            }
            else
            {
                this.VipLabel.gameObject.SetActive(true);
                this.VipLabel.text = teamMember.iVipLevel.ToString();
            }

            this.VipLabel.gameObject.SetActive(false);
        }

        // Unity's bool conversion is false for an unassigned or destroyed texture, so titles are
        // skipped then; the ribbon is passed as it is.
        if (this.titleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(teamMember.iTitleId, null, this.titleIcon, this.titleRibbon);
        }
    }


    /// <summary>
    /// 判断当前显示的玩家是否可以点击去换队伍
    /// </summary>
    public bool IsCanChangeTeam()
    {
        // The checks run in order: observers may always move; otherwise the answer is false for a
        // slot on the local player's own team, for a ready non-owner, or when the room is in its
        // ready state. For example, a non-owner who is not ready, sits on team 0 and looks at a
        // team 1 slot in a room that is not ready gets true.
        if (FPVPManger.Instance.RoomMgr.IsObserver())//观察者可以点击换队伍
        {
            return true;
        }

        if (teamId == FPVPManger.Instance.RoomMgr.GetMainPlayerNowTeamNum())
        {
            return false;
        }

        protocol.CSRoomPlayerData mainPlayerData = FPVPManger.Instance.RoomMgr.GetPlayerRoomData();

        if (!FPVPManger.Instance.RoomMgr.IsMySelfRoomCreater() && mainPlayerData.bIsReady == (int)protocol.CREATEROOM_PLAYER_READY_T.CREATEROOM_PLAYER_READY)
        {
            return false;
        }

        if ( FPVPManger.Instance.RoomMgr.nowRoominfo.chManualRoomState == (sbyte)protocol.CREATEROOM_STATE.CREATEROOM_STATE_READY)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 由玩家房间信息更新界面
    /// </summary>
    public void UpdateInfoByRoomPlayerData()
    {
        // Empty slot: add-AI is shown only to the room creator, and join is shown when
        // IsCanChangeTeam allows a move.
        if (playerData == null)
        {
            this.playerPart.SetActive(false);
            this.emptyPart.SetActive(true);
            if (this.addAIBtn != null)
            {
                if (FPVPManger.Instance.RoomMgr.IsMySelfRoomCreater())
                {
                    this.addAIBtn.SetActive(true);
                }
                else
                {
                    this.addAIBtn.SetActive(false);
                }
            }
            if (this.joinBtn != null)
            {
                if (!this.IsCanChangeTeam())
                {
                    this.joinBtn.SetActive(false);
                }
                else
                {
                    this.joinBtn.SetActive(true);
                }
            }
            return;
        }

        this.playerPart.SetActive(true);
        this.emptyPart.SetActive(false);

        // The highlight marks the local player's own slot by matching the role id against the
        // global player id.
        if (playerData.ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
        {
            this.HighLightObject.SetActive(true);
        }
        else
        {
            this.HighLightObject.SetActive(false);
        }

        // Battle power is computed from the role info through the attribute calculator, whereas
        // the team path reads iCombatPower directly.
        FTempRoleData tempRoleData = new FTempRoleData();
        tempRoleData.Init(playerData.stRoleInfo);

        this.PlayerNameLabel.text = FTableMgr.BytesToString(ref playerData.szPlayerName);

        if (this.BattlePowerLabel != null)
        {
            this.BattlePowerLabel.text = tempRoleData.attrCalculator.BattlePower.ToString();
        }

        if (this.firePowerLabel != null)
        {
            // In room mode, fire power is the main weapon's combat score.
            this.firePowerLabel.text = playerData.stMainWeapon.iCombatScore.ToString();
        }

        // Unlike UpadteWeapon and the team path, the icon is loaded here without checking the
        // weapon table first.
        if (this.GunTexture != null)
        {
            string resPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(playerData.stMainWeapon.iResId,
                playerData.stMainWeapon.iSkinAvatarId);
            FLoadReq reqSprite = FResourceMgr.CreateLoadReq(resPath, ELoadResType.Default);
            FResourceMgr.Instance.Load(reqSprite, false);

            if (reqSprite != null && reqSprite.asset != null)
            {
                this.GunTexture.mainTexture = reqSprite.asset as Texture;
            }
            else
            {
                this.GunTexture.mainTexture = null;
            }
        }

        if (this.GunQulatitySpreite != null)
        {
            string qualityDesc;
            int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(playerData.stMainWeapon.bQuality, out qualityDesc);
            this.GunQulatitySpreite.spriteName = "T_icon_pvpnew_0" + quality;
        }

        tdrStruct.ResAvatarType AvatarRes = StorageModule.Instance.GetLocalAvatarInfo(playerData.stRoleInfo.iAvatarResId);
        if (AvatarRes != null && this.HeadTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref AvatarRes.stAvatorDesc.szHeadIconPath), this.HeadTex);
        }

        // The room creator is always shown as ready.
        if (playerData.bIsReady == (int)protocol.CREATEROOM_PLAYER_READY_T.CREATEROOM_PLAYER_READY || FPVPManger.Instance.RoomMgr.IsPlayerIsRoomCreater(playerData.ullRoleID))
        {
            this.hasReadObject.SetActive(true);
            this.inReadyObject.SetActive(false);
        }
        else
        {
            this.inReadyObject.SetActive(true);
            this.hasReadObject.SetActive(false);
        }

        // The creator's slot gets the owner tag; other slots get the kick button only when the
        // local player owns the room.
        if (FPVPManger.Instance.RoomMgr.IsPlayerIsRoomCreater(playerData.ullRoleID))
        {
            this.RoomCreateLabel.SetActive(true);
            this.KickOffBtn.SetActive(false);
        }
        else
        {
            this.RoomCreateLabel.SetActive(false);
            if (FPVPManger.Instance.RoomMgr.IsMySelfRoomCreater())
            {
                this.KickOffBtn.SetActive(true);
            }
            else
            {
                this.KickOffBtn.SetActive(false);
            }
        }

        if (this.VipLabel != null)
        {
            if (playerData.iVipLevel <= 0)
            {
                this.VipLabel.gameObject.SetActive(false);
            }
            else
            {
                this.VipLabel.gameObject.SetActive(true);
                this.VipLabel.text = playerData.iVipLevel.ToString();
            }

            this.VipLabel.gameObject.SetActive(false);
        }

        if (this.titleIcon)
        {
            FTitleManager.Instance.SetUITitleInfo(playerData.iTitleId, null, this.titleIcon, this.titleRibbon);
        }

    }



    /// <summary>
    /// Popup callback. It acts only when the popup passes true, and it uses nowKickRoleId, which
    /// OnClickKickOff stored before opening the popup. In PVP room mode the kick goes through the
    /// room net manager; otherwise it goes through the team PVE net manager.
    /// </summary>
    public void ClickComfirm(bool iskick)
    {
        if (iskick)
        {
            if (FPVPManger.Instance.RoomMgr.IsPVPRoomMode())
            {
                FPVPManger.Instance.RoomMgr.roomNetMgr.SendKickPlayer(FPVPManger.Instance.RoomMgr.nowKickRoleId);
            }
            else
            {
                FTeamPVEMgr.Instance.NetDataMgr.SendKickPlayer(FPVPManger.Instance.RoomMgr.nowKickRoleId);
            }
        }
    }

    public void OnClickKickOff()
    {
        // AI occupants are kicked at once, without a confirmation popup.
        if (playerData != null && playerData.bIsAI>0)
        {
            FPVPManger.Instance.RoomMgr.roomNetMgr.SendKickPlayer(playerData.ullRoleID);
            return;
        }

        // The target is stored on the shared room manager so the popup callback can read it;
        // through the setters, at most one of the two records is non-null.
        if (playerData != null)
        {
            FPVPManger.Instance.RoomMgr.nowKickRoleId = playerData.ullRoleID;
        }

        if (teamMember != null)
        {
            FPVPManger.Instance.RoomMgr.nowKickRoleId = teamMember.ullRoleID;
        }

        // The popup text is message 700101 with the player's name filled into its format.
        string infoMsg = string.Empty;
        if (playerData != null)
        {
            infoMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(700101),
                FTableMgr.BytesToString(ref playerData.szPlayerName));
        }
        else
        {
            infoMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(700101),
                FTableMgr.BytesToString(ref teamMember.szPlayerName));
        }

        FPopMsgMgr.Instance.Show(infoMsg, POPMSG_TYPE.OK_NO, null, ClickComfirm);
    }

    public void OnClickJoin()
    {
        protocol.CSRoomPlayerData mainPlayerData = FPVPManger.Instance.RoomMgr.GetPlayerRoomData();

        if (mainPlayerData == null)
        {
            FDebug.LogError("PlayerRoomData is null in FPVPUICreateRoomPlayerItem ClickJoin");
            return;
        }

        // No request is sent when the local player is already on this slot's team.
        if (mainPlayerData.iTeamID == teamId)
        {
            return;
        }

        FPVPManger.Instance.RoomMgr.roomNetMgr.SendChangeTeam(teamId);
    }

    /// <summary>
    /// 添加AI按钮触发函数
    /// </summary>
    public void OnCLickJoinRobot()
    {
        // The event fires before the ownership check; non-owners then get tip message 700259
        // instead of the add-robot panel.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EN_FriendTabChange, null);
        if (FPVPManger.Instance.RoomMgr.IsMySelfRoomCreater())
        {
            FFrontEndHUD.Instance.PvpCreateRoomPanel.ShowAddRobot(this.teamId);
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700259), 2);
        }
    }
    
    /// <summary>
    /// 当房间类型为房间时
    /// </summary>
    /// <returns></returns>
    public bool IsRoomMode()
    {
        // Also true for a slot that was never filled, or one that was only set with room data or
        // ShowNull.
        return teamMember == null;
    }

    /// <summary>
    /// 显示踢出不活跃玩家的剩余时间
    /// </summary>
    /// <param name="leaveTime"></param>
    public void ShowKickLeaveTime(float leaveTime)
    {
        if (kickTimeLabel == null) return;

        // Zero or negative hides the label; other values are cut toward zero, so 4.7 shows "4" and
        // 0.3 shows "0" while the label stays visible.
        if (leaveTime <= 0.0f)
        {
            this.kickTimeLabel.gameObject.SetActive(false);
        }
        else
        {
            this.kickTimeLabel.gameObject.SetActive(true);
            int leaveTimeInt = (int)leaveTime;
            this.kickTimeLabel.text = leaveTimeInt.ToString();
        }
    }

    /// <summary>
    /// 当玩家收到服务器准备信息反馈消息时单独更新准备信息
    /// </summary>
    public void UpdateReadyState()
    {
        // Uses the same rule as the full room update; does nothing in team mode or for an empty
        // slot.
        if (playerData == null) return;

        if (playerData.bIsReady == (int)protocol.CREATEROOM_PLAYER_READY_T.CREATEROOM_PLAYER_READY ||
            FPVPManger.Instance.RoomMgr.IsPlayerIsRoomCreater(playerData.ullRoleID))
        {
            this.hasReadObject.SetActive(true);
            this.inReadyObject.SetActive(false);
        }
        else
        {
            this.inReadyObject.SetActive(true);
            this.hasReadObject.SetActive(false);
        }
    }

    /// <summary>
    /// 当收到自己的武器信息反馈消息时单独更换武器
    /// </summary>
    public void UpadteWeapon ()
    {
        // Repeats the weapon part of the room update, but loads the icon only when the weapon
        // table has a record for the id.
        if (playerData == null || playerData.stMainWeapon == null) return;

        int weaponId = playerData.stMainWeapon.iResId;

        tdrStruct.ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponId);

        if (resWeaponType != null && this.GunTexture != null)
        {
            string resPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(playerData.stMainWeapon.iResId,
                playerData.stMainWeapon.iSkinAvatarId);
            FLoadReq reqSprite = FResourceMgr.CreateLoadReq(resPath, ELoadResType.Default);
            FResourceMgr.Instance.Load(reqSprite, false);

            if (reqSprite != null && reqSprite.asset != null)
            {
                this.GunTexture.mainTexture = reqSprite.asset as Texture;
            }
            else
            {
                this.GunTexture.mainTexture = null;
            }
        }

        if (this.GunQulatitySpreite != null)
        {
            string qualityDesc;
            int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(playerData.stMainWeapon.bQuality, out qualityDesc);
            this.GunQulatitySpreite.spriteName = "T_icon_pvpnew_0" + quality;
        }
    }
}
