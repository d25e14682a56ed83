/*
 * Fills one row of the PVP result screen for one player: kill and death counts, score change,
 * name, weapon icon with its quality frame and name, head icon, guild, title and several state
 * markers. SetPersonInfo builds the row for any player from a PlayerScoreData. It looks up the
 * weapon on the live pawn first, then in room or match player data, then hands off to a head-icon
 * path (Lansquenet KOF, AI or real player) and finishes with SetScoreChanged. SetMainPlayerInfo is
 * a separate path for the local player that reads the local managers instead. The ids stored along
 * the way are read later by ShowPopTips, ShowWeapondetail and SetScoreChanged.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FPVPPersonInfo : MonoBehaviour {

	public UISprite qualityBg;
	public UITexture spriteHeadIcon;
	public UILabel labelName;
	public UILabel labelKill;
	public UILabel labelDead;
	public UILabel labelScore;
	public UISprite GunSprite;
	public UITexture guildTexture;
	public UILabel guildName;
	public GameObject BGLightSprite;
	public UITexture titleIcon;
	public UITexture titleRibbon;
	public GameObject btnShowPopTipsObject;
	public UITexture WeaponTexture;

	public GameObject DeadInfoLayout;
	public GameObject GetResInfo;
	public UILabel GetReaLabel;
	public GameObject JifenInfo;
	public GameObject MaxResLayout;
	public GameObject MaxKillLayout;
	public GameObject MaxResAndKillLayout;
	/// <summary>
	/// Role id of the player shown in this row, set by SetPersonInfo; it keys the room/match data
	/// lookups, the robot and self checks, and the pop tips request.
	/// </summary>
	public ulong playerGid;
	/// <summary>
	/// Match character id from the score data; SetScoreChanged treats 0 as "no character" and shows
	/// a score of "0".
	/// </summary>
	private ushort charactorId;
	/// <summary>
	/// Starts as data.isAI, but SetPersonInfo also forces it true when the live pawn is driven by
	/// FOfflinePlayerAIController; it picks the head-icon path and affects the score text.
	/// </summary>
	public bool IsAI = false;
	public string HeadPath;
	public GameObject waiguaobject;
	public GameObject zhongtuituichuobject;
	public GameObject highlightObject;
	public int killNum;
	public int deadNum;
	public bool isWin;
	public GameObject playerPart;
	public GameObject nullPart;
	/// <summary>
	/// Quality level returned by GetWeaponQualityLevelDesc; it is only updated when both a weapon
	/// and qualityBg exist.
	/// </summary>
	public int qualityIndex;
	public int weaponLv;
	public string weaponName = string.Empty;
	/// <summary>
	/// Set from SetPersonInfo's isLeft argument; ShowPopTips uses it to put the popup on the left
	/// or right side.
	/// </summary>
	private bool isLeftPos = false;

	/// <summary>
	/// Holds the resid from GetWaeponResid, not a table row index; ShowWeapondetail passes it on
	/// together with weaponAvatarResID.
	/// </summary>
	private int weaponId;
	private int weaponAvatarResID;

	//获取枪的resid
	public int GetWaeponResid(ushort charactorid,ulong roleId)
	{
		FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorid);
		if (pawn != null)
		{
			return pawn.GetMainWeaponResId();
		}

        if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {
            CSRoomPlayerData roomPlayerData = FPVPManger.Instance.RoomMgr.GetRoomPlayerDataByRoleId(roleId);
            if (roomPlayerData != null)
            {
                return roomPlayerData.stMainWeapon.iResId;
            }
        }
        else
        {
            CSMatchPlayerData matchData = FPVPManger.Instance.GetMatchPlayerDataByRoleID(roleId);
            if (matchData != null)
            {
                return matchData.stMainWeapon.iResId;
            }
        }

		// Reached only when neither the pawn nor the player data was found, so the local player's
		// weapon is returned in that case.
		pawn = FPlayerController.Instance.MyPawn;
		return pawn != null ? pawn.GetMainWeaponResId() : 0;
	}

	// 获取枪资料
	public WeaponDetail_TssSdt GetWeapon(ushort charactorid,ulong roleId)
	{
		FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorid);
		if (pawn == null)
		{
			if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
			{
				CSRoomPlayerData roomPlayerData = FPVPManger.Instance.RoomMgr.GetRoomPlayerDataByRoleId(roleId);
				if(roomPlayerData != null)
				{
					return FWeaponUtil.DetailToTss(roomPlayerData.stMainWeapon);
				}
			}
            else if (FPVPManger.Instance.IsLansquenetKOF())
            {
                // In Lansquenet KOF the lookup uses the character id rather than the role id.
                CSMatchPlayerData lPlayerData = FGameManager.Instance.MatchMsgDispatcher.GetDelayCreateMatchPlayerData(charactorid);
                if (lPlayerData != null)
                {
                    return FWeaponUtil.DetailToTss(lPlayerData.stMainWeapon);
                }
            }
            else
			{
				CSMatchPlayerData matchData = FPVPManger.Instance.GetMatchPlayerDataByRoleID(roleId);
				if(matchData != null)
				{
					return FWeaponUtil.DetailToTss(matchData.stMainWeapon);
				}
			}
			FDebug.LogForDebug("GetWeapon failed, charId=" + charactorid + ", roleId=" + roleId);
			return null;
		}

		if (pawn.weaponManager == null)
			return null;
		
		if (pawn.weaponManager.guns.Length > 0 && pawn.weaponManager.guns[0] != null && pawn.weaponManager.guns[0].gun != null)
			return pawn.weaponManager.guns[0].gun.Detail;
		
		if (pawn.weaponManager != null && pawn.weaponManager.currentWeapon != null)
		{
			return pawn.weaponManager.currentWeapon.Detail;
		}
		return null;
	}

	/// <summary>
	/// Writes every widget for one player; it must be called before ShowPopTips or
	/// ShowWeapondetail, since those read the ids stored here.
	/// </summary>
	public void SetPersonInfo(PlayerScoreData data, bool iswin, List<int> usedAIIconList, bool isLeft = true)
	{
		isLeftPos = isLeft;
		// Stored before SetScoreChanged runs at the end, because that method reads it.
		charactorId = data.CharactorId;
		labelKill.text = data.KillCount.ToString();
		labelDead.text = data.DeathCount.ToString();
		killNum = data.KillCount;
		deadNum = data.DeathCount;
		// Placeholder text that SetScoreChanged at the end of this method overwrites.
		labelScore.text = "0";
		isWin = iswin;

        if (FPVPManger.Instance.IsHappyMode())
        {
            JifenInfo.SetActive(false);
        }

		// In resource-collecting mode, the resource count replaces the death info. At most one of
		// the three "max" layouts is switched on: the combined one takes priority when the player
		// leads in both kills and resources.
		if (FPVPManger.Instance.IsGetResMode())
		{
			DeadInfoLayout.SetActive(false);
			GetResInfo.SetActive(true);
			GetReaLabel.text = data.GetResPoint.ToString();

            bool isMaxKill = FPVPManger.Instance.IsMaxKill(data.CharactorId);
            bool isMaxResPoint = FPVPManger.Instance.IsMaxResPoint(data.CharactorId);
            
            if (isMaxKill && isMaxResPoint)
            {
                MaxResAndKillLayout.SetActive(true);
            }
			else if (isMaxKill)
			{
				MaxKillLayout.SetActive(true);
			}
			else if (isMaxResPoint)
			{
				MaxResLayout.SetActive(true);
			}
		}
	
		
        // In offline PVP the name label shows the AI difficulty name in place of the player name.
        if (FPVPOfflineManager.instance.IsInOfflinePvp())
        {
            labelName.text = FPVPOfflineManager.instance.GetNowAiNanduName();
        }
        else
        {
            labelName.text = data.PlayerName;
        }

        if (data.roleId == FGlobalPlayerData.Instance.PlayerGid)
        {
            highlightObject.SetActive(true);
        }
        else
        {
            highlightObject.SetActive(false);
        }

        // Must be set before the pop tips, self checks, real-player head icon and SetScoreChanged
        // below, all of which read playerGid.
        playerGid = data.roleId;
		int resid = GetWaeponResid(data.CharactorId,data.roleId);
		weaponId = resid;
		WeaponDetail_TssSdt weapon = GetWeapon(data.CharactorId,data.roleId);
        if (weapon == null)
        {
            FDebug.LogForDebug("weapondetail is null, charId=" + data.CharactorId);
        }

		// The frame sprite name is the quality appended to a fixed prefix; for example quality 3
		// gives "T_icon_pvpnew_03". When weapon is non-null but qualityBg is missing,
		// weaponAvatarResID still ends up 0.
		if (weapon != null && qualityBg != null)
		{
			string desc = string.Empty;
			int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality,out desc);
			qualityIndex = quality;
			qualityBg.spriteName = "T_icon_pvpnew_0"+quality;

			weaponLv = weapon.nLevel;
			weaponAvatarResID = weapon.iSkinAvatarId;
		}
		else
		{
			weaponAvatarResID = 0;
		}

		// A nonzero skin avatar id is used as the icon resid, so skinned guns show the skin icon;
		// otherwise the plain weapon resid from GetWaeponResid is used.
		if (weapon != null)
		{
			if (weapon.iSkinAvatarId != 0)
			{
				//这里表示是皮肤resid
				if (weapon != null)
				{
					FUICommon.SetItemIcon(weapon.iSkinAvatarId, GunSprite, 0, null);
				}
			}else
			{
				FUICommon.SetItemIcon(resid, GunSprite, 0, null);
			}
		}
		else
		{
			FUICommon.SetItemIcon(resid, GunSprite, 0, null);
		}

		IsAI = data.isAI;

		// A live pawn with an offline AI controller marks the row as AI even if the score data
		// says otherwise; this must run before the waigua check and the head-icon choice.
		FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(data.CharactorId);
		if (pawn != null)
		{
			FController controller = pawn.GetController();
			if (controller is FOfflinePlayerAIController)
				IsAI = true;
		}

		if (waiguaobject != null)
		{
			// Shown only when Ischet is nonzero, the row is not the local player and the player is
			// not AI.
			if (data.Ischet != 0 && data.roleId != FGlobalPlayerData.Instance.PlayerGid && !IsAI)
			{
				waiguaobject.SetActive(true);
			}
			else
			{
				waiguaobject.SetActive(false);
			}
		}

		if (FPVPManger.Instance.IsPlayerLeaveinMiddle(data.CharactorId))
		{
			if (zhongtuituichuobject != null)
				zhongtuituichuobject.SetActive(true);
		}
		else
		{
			if (zhongtuituichuobject != null)
				zhongtuituichuobject.SetActive(false);
		}

		// The table check uses resid, while the icon path uses weapon.iResId and the skin id. The
		// name comes from the skin avatar record when one exists, and from the weapon type record
		// otherwise.
		ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(resid);
		if (resWeaponType != null && WeaponTexture != null && weapon != null)
		{
			ResWeaponAvatarInfo resWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weapon.iSkinAvatarId);
			if (resWeaponAvatar != null)
			{
				weaponName = FTableMgr.BytesToString(ref resWeaponAvatar.szAvatarName);
			}
			else
			{
				weaponName = FTableMgr.BytesToString(ref resWeaponType.szWeaponName);
			}
			
			
			string strWeaponIcon = FWeaponUtil.Instance.GetWeapon2DIconPath2(weapon.iResId, weapon.iSkinAvatarId);
			FLoadReq req = FResourceMgr.CreateLoadReq(strWeaponIcon, ELoadResType.Default, null, null);
			FResourceMgr.Instance.Load(req, false);
			// The asset is read right after Load returns. If it is still null, the texture is
			// cleared and the failure is logged with the icon path and player name.
			if (req != null && req.asset != null)
			{
				WeaponTexture.mainTexture = req.asset as Texture;
			}
			else
			{
				WeaponTexture.mainTexture = null;
                FDebug.LogForDebug("SetPersonInfo, set weaopon icon failed, LoadTexure failed, strWeaponIcon="+ strWeaponIcon + ",playeName=" + data.PlayerName);
			}

		}

		if (btnShowPopTipsObject)
		{
			// The pop tips button is hidden for the local player and for room robots, so
			// ShowPopTips is only reachable for other real players.
			if (FGlobalPlayerData.Instance.IsPlayerSelf(playerGid) || (FPVPManger.Instance.RoomMgr.IsRoleIsRobot(data.roleId)))
			{
				btnShowPopTipsObject.SetActive(false);
			}
			else
			{
				btnShowPopTipsObject.SetActive(true);
			}
		}

		if (!FGlobalPlayerData.Instance.IsPlayerSelf(playerGid))
		{
			BGLightSprite.SetActive(false);
		}
		// Runs after IsAI is final, since that flag chooses the AI or real-player branch inside.
		InitHeadIconAndGuildInfo(data.CharactorId, data, usedAIIconList);
		SetScoreChanged();
	}

    /// <summary>
    /// Lansquenet KOF is checked first and returns early, so in that mode the AI flag does not
    /// affect the head icon.
    /// </summary>
    private void InitHeadIconAndGuildInfo(ushort charId, PlayerScoreData data, List<int> usedAIIconList)
    {

        if (FPVPManger.Instance.IsLansquenetKOF())
        {
            InitLansPKHeadIcon(data.CharactorId, data);
            return;
        }


        if (IsAI)
        {
            InitAIIHeadIconAndGuildInfo(data, usedAIIconList);
        }
        else
        {
            InitRealPlayerHeadIconAndGuidInfo();
        }
    }

    /// <summary>
    /// Picks the head-icon resid. For a live pawn it uses the pawn's resid, replaced by
    /// serverNotifyData when present. Otherwise it uses the delayed-create data: the carried
    /// lansquenet when chIsLansquenet is above 0, else the role. If nothing is found it uses the
    /// fixed default 201001.
    /// </summary>
    private void InitLansPKHeadIcon(ushort charId, PlayerScoreData data)
    {
        int lansResId = 0;
        FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(charId);
        if (pawn != null)
        {
            lansResId = pawn.GetResId();
            ///如果数值有修改 重新赋值资源
            if (pawn.serverNotifyData != null)
            {
                lansResId = pawn.serverNotifyData.GetResId();
            }


        }
        else
        {
            CSMatchPlayerData lPlayerData = FGameManager.Instance.MatchMsgDispatcher.GetDelayCreateMatchPlayerData(charId);
            if (lPlayerData != null)
            {
                if (lPlayerData.chIsLansquenet > 0)
                {
                    lansResId = lPlayerData.stCarriedLansquenets.iResId;
                }
                else
                {
                    lansResId = lPlayerData.stRoleInfo.iResId;
                }
            }
            else
            {
                FDebug.LogForDebug("GetDelayCreateMatchPlayerData failed, default set lansResId=" + 201001);
                lansResId = 201001;
            }
        }

        if (spriteHeadIcon != null)
		{
            FUICommon.SetItemIcon(lansResId, spriteHeadIcon, 0, null);
            // A player with at least one death gets the first UISprite under the head icon
            // enabled, which overlays the icon.
            if (FPVPManger.Instance.IsLansquenetKOF() && data.DeathCount > 0)
            {
                UISprite maskSprite = spriteHeadIcon.GetComponentInChildren<UISprite>();
                if (maskSprite != null)
                    maskSprite.enabled = true;
            }
        }
		else
		{
            FDebug.LogForDebug("InitLansPKHeadIcon failed, spriteHeadIcon is null!");
        }

		// Guild widgets are always hidden in this mode.
		if (guildTexture)
		{
			guildTexture.gameObject.SetActive(false);
		}

		if (guildName)
		{
			guildName.gameObject.SetActive(false);
		}

    }

    // 设置AI的头像和公会信息
    private void InitAIIHeadIconAndGuildInfo(PlayerScoreData data, List<int> usedAIIconList)
    {
        // In a manual room the head comes from the local avatar table entry for the room player's
        // avatar id. Both early returns leave the guild and title widgets unchanged.
        if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {

            CSRoomPlayerData roomPlayerData = FPVPManger.Instance.RoomMgr.GetRoomPlayerDataByRoleId(data.roleId);
            if (roomPlayerData == null)
            {
                FDebug.LogError("roomPlayerData is null");
                return;
            }

            ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(roomPlayerData.stRoleInfo.iAvatarResId);

            if (localAvatarInfo == null)
            {
                FDebug.LogError("localAvatarInfo is null in UpdateRoomPlayerInfo FPVPUIRoomLoadingItem");
                return;
            }

            if (spriteHeadIcon != null)
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szHeadIconPath), spriteHeadIcon);
        }
        else
        {
            // Training mode uses one fixed icon key and hides the pop tips button. Other modes
            // take a random index not in usedAIIconList and zero-pad it to two digits, so 7 gives
            // prefix + "07" and 12 gives prefix + "12".
            if (FPVPManger.Instance.IsPVPTrainMode())
            {
                HeadPath = FDefaultValues.Instance.GetString("lightspeedboyicon");
                if (btnShowPopTipsObject != null)
                    btnShowPopTipsObject.SetActive(false);
            }
            else
            {
                int iconIndex = FPVPUtil.GetRandomAIIconIndex(usedAIIconList);
                HeadPath = FDefaultValues.Instance.GetString("PVPAIICON");
                if (iconIndex < 10)
                {
                    HeadPath = HeadPath + "0" + iconIndex;
                }
                else
                {
                    HeadPath = HeadPath + iconIndex;
                }
            }

            if (spriteHeadIcon != null)
                FUICommon.LoadUITexture(HeadPath, spriteHeadIcon);
        }


		// AI rows never show guild or title.
		if (guildTexture)
		{
			guildTexture.gameObject.SetActive(false);
		}
		
		if (guildName)
		{
			guildName.gameObject.SetActive(false);
		}

		if (titleIcon)
		{
			titleIcon.gameObject.SetActive(false);
		}

		if (titleRibbon)
		{
			titleRibbon.gameObject.SetActive(false);
		}
    }


    // 设置真实玩家的头像和工会信息
    private void InitRealPlayerHeadIconAndGuidInfo()
    {
        string strPicture = string.Empty;
        string strGuildShowInfo = string.Empty;
        
        if (FPVPManger.Instance.RoomMgr.IsPVPRoomMode())
        {
            CSRoomPlayerData roomPlayerData = FPVPManger.Instance.RoomMgr.GetRoomPlayerDataByRoleId(playerGid);
            if (roomPlayerData != null)
            {
                strPicture = FTableMgr.BytesToString(ref roomPlayerData.szPicture);
                if (roomPlayerData.stGuildShowInfo != null)
                {
                    strGuildShowInfo = FTableMgr.BytesToString(ref roomPlayerData.stGuildShowInfo.szGuildName);

                    if (guildTexture)
                    {
                        //读取本地图片
                        FUICommon.SetItemIconByPath(guildTexture,
                            FGuildManager.Instance.DefaultIconPath(roomPlayerData.stGuildShowInfo.chBadge));
                        guildTexture.gameObject.SetActive(strGuildShowInfo != null && strGuildShowInfo.Equals(string.Empty)== false );
                    }
                    
                    if (guildName)
                    {
                        guildName.text = strGuildShowInfo;
                        guildName.gameObject.SetActive(strGuildShowInfo != null && strGuildShowInfo.Equals(string.Empty) == false);
                    }
                }
                FTitleManager.Instance.SetUITitleInfo(roomPlayerData.iTitleId, null, titleIcon, titleRibbon);
            }
        }
        else
        {
            CSMatchPlayerData matchData = FPVPManger.Instance.GetMatchPlayerDataByRoleID(playerGid);
            if (matchData != null )
            {
                strPicture = FTableMgr.BytesToString(ref matchData.szPicture);

				if (matchData.stGuildShowInfo != null)
				{
                    strGuildShowInfo = FTableMgr.BytesToString(ref matchData.stGuildShowInfo.szGuildName);
					if (guildTexture)
					{
						//读取本地图片
						FUICommon.SetItemIconByPath(guildTexture,
                            FGuildManager.Instance.DefaultIconPath(matchData.stGuildShowInfo.chBadge));

                        guildTexture.gameObject.SetActive(strGuildShowInfo != null && strGuildShowInfo.Equals(string.Empty)==false);
					}
					
					if (guildName)
					{
						guildName.text = strGuildShowInfo;
                        guildName.gameObject.SetActive(strGuildShowInfo != null && strGuildShowInfo.Equals(string.Empty) == false );
					}
				}
				FTitleManager.Instance.SetUITitleInfo(matchData.iTitleId, null, titleIcon, titleRibbon);
            }
			
        }
        // Runs even when no data was found; strPicture is then still empty.
        MSDKUserMgr.Instance.AddInForAndLoadIcon (playerGid.ToString (), false, null, null, strPicture , spriteHeadIcon);
	}

	/// <summary>
	/// Rebuilds the score text. It shows the ladder exp change from the result manager, or "0" when
	/// there is no character id or no record. AI winners get "30", except in Lansquenet PK, big
	/// head and resource modes. Room robots are checked last, so their "0" overrides everything
	/// before it.
	/// </summary>
	public void SetScoreChanged()
	{
		if (charactorId > 0)
		{
			CSMatchPvpPublicValue value = FPVPManger.Instance.ResultMgr.FindPvpValueData(charactorId);
			if (value != null)
			{
				labelScore.text = value.iChangeLadderExp.ToString();
			}
			else
			{
				labelScore.text = "0";
			}
		}
		else
		{
			labelScore.text = "0";
		}

		if (IsAI && isWin && false == FPVPManger.Instance.IsLansquenetPK() && false == FPVPManger.Instance.IsBigHeadMode() && false == FPVPManger.Instance.IsGetResMode())
		{
			labelScore.text = "30";
		}

		if (FPVPManger.Instance.RoomMgr.IsRoleIsRobot(playerGid))
		{
			labelScore.text = "0";
		}
	}

    /// <summary>
    /// Places the popup beside this row. Example: row y -100 and parent y -50 give -180, which is
    /// clamped up to -162.04, with x -298 for a left row or 298 for a right row. Without a parent
    /// the popup falls back to Vector3.zero.
    /// </summary>
    public void ShowPopTips()
    {
        Vector3 pos = Vector3.zero;
        if (null != this.transform.parent)
        {
            float y = this.transform.localPosition.y + this.transform.parent.localPosition.y - 30f;
            y = Mathf.Max(-162.04f, y);
            float x = (isLeftPos ? -1 : 1) * 298f;
            pos = new Vector3(x, y, 0);
        }
        else
        {
            FFileLogger.LogError("FPVPPersonInfo::ShowPopTips() get popTips pos fail");
        }

        FPlayerController.Instance.MyHUD.PVPResuktNewUI.ShowPopTips(this.playerGid, this.labelName.text, IsAI, pos);
    }

	//设置主玩家结算信息，因为主玩家自己觉得有可能为空
	public void SetMainPlayerInfo()
	{
		labelKill.text = FTaskManager.Instance.PlayerKillCount.ToString();
		//战绩
        labelDead.text = "--";

		labelScore.text = "0";
		labelName.text = FGlobalPlayerData.Instance.PlayerName;
		killNum = FTaskManager.Instance.PlayerKillCount;

		MSDKUserMgr.Instance.GetSelfIcon(ref spriteHeadIcon);
		
		//设置武器
		FPawn pawn = FPlayerController.Instance.MyPawn;
        if (pawn == null)
        {
            FDebug.LogError("SetMainPlayerInfo failed, FPlayerController.Instance.MyPawn is null!");
            return;
        }
        WeaponDetail_TssSdt weapon = null;
        if (pawn.weaponManager != null && pawn.weaponManager.currentWeapon != null)
        {
            weapon = pawn.weaponManager.currentWeapon.Detail;
        }

        // This runs after the currentWeapon read and replaces it whenever slot 0 holds a gun, so slot 0
        // wins here too.
        if (pawn.weaponManager != null && pawn.weaponManager.guns.Length > 0 && pawn.weaponManager.guns[0] != null && pawn.weaponManager.guns[0].gun != null)
        {
            weapon = pawn.weaponManager.guns[0].gun.Detail;
        }

        // Same quality frame naming as SetPersonInfo, e.g. quality 2 gives "T_icon_pvpnew_02".
        if (weapon != null && qualityBg != null)
        {
            string desc = string.Empty;
            int quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out desc);
            qualityIndex = quality;
            this.weaponLv = weapon.nLevel;
            qualityBg.spriteName = "T_icon_pvpnew_0" + quality;
        }

        ResWeaponType resWeaponType = null;
        if (weapon != null)
        {
            resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weapon.iResId);
        }

        // resWeaponType is only non-null when weapon is non-null, so the weapon reads inside this
        // block always have a value.
        if (resWeaponType != null && WeaponTexture != null)
        {
            ResWeaponAvatarInfo resWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weapon.iSkinAvatarId);
            if (resWeaponAvatar != null)
            {
                weaponName = FTableMgr.BytesToString(ref resWeaponAvatar.szAvatarName);
            }
            else
            {
                weaponName = FTableMgr.BytesToString(ref resWeaponType.szWeaponName);
            }


            string strWeaponIcon = FWeaponUtil.Instance.GetWeapon2DIconPath2(weapon.iResId, weapon.iSkinAvatarId);
            FLoadReq req = FResourceMgr.CreateLoadReq(strWeaponIcon, ELoadResType.Default, null, null);
            FResourceMgr.Instance.Load(req, false);
            if (req != null && req.asset != null)
            {
                WeaponTexture.mainTexture = req.asset as Texture;
            }
            else
            {
                WeaponTexture.mainTexture = null;
            }
        }
		
        if (waiguaobject != null)
		{
			waiguaobject.SetActive(false);

		}

		if (zhongtuituichuobject != null)
		{
			zhongtuituichuobject.SetActive(false);
		}

		//公会
		FGuildSummaryInfo guildDetail = FGuildManager.Instance.mSelfGuildDetailInfo;
		// The guild icon and name are shown only when the local guild name is non-empty; without
		// guild info both are hidden.
		if (guildDetail != null)
		{
			string strName = guildDetail.strName;
			if (guildTexture)
			{
				//读取本地图片
				FUICommon.SetItemIconByPath(guildTexture, FGuildManager.Instance.DefaultIconPath(guildDetail.nIconIndex));
				guildTexture.gameObject.SetActive(!strName.Equals(string.Empty));
			}
			
			if (guildName)
			{
				guildName.text = guildDetail.strName;
				guildName.gameObject.SetActive(!strName.Equals(string.Empty));
			}
		}
		else
		{
			if (guildTexture)
			{
				guildTexture.gameObject.SetActive(false);
			}
			
			if (guildName)
			{
				guildName.gameObject.SetActive(false);
			}
		}

		// The title shown is the one the local player currently has equipped.
		FTitleManager.Instance.SetUITitleInfo(FTitleManager.Instance.GetCurEquipTitle(),null, titleIcon, titleRibbon);
        if (btnShowPopTipsObject)
		{
			btnShowPopTipsObject.SetActive(false);
		}
	}

	/// <summary>
	/// Passes the resid and skin id stored by SetPersonInfo; both are 0 if that method never ran.
	/// </summary>
	public void ShowWeapondetail()
	{
		FPlayerController.Instance.MyHUD.PVPResuktNewUI.ShowWeaponDetail(weaponId, weaponAvatarResID);
	}
}
