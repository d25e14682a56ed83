/*
 * Lays out the PVP loading screen: two rows of player cards, one per team, plus map, mode and
 * versus labels. UpdateShow runs on every enable and picks one of two modes. Manual-room mode
 * reads player lists and room info from the room manager; team mode reads the matched
 * TeamPlayerList and the manager's map id. In both modes the card pass fills and positions cards
 * before the label pass sets the text. SetPercenet is then called to push one shared loading
 * percentage to every card.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FPVPUIRoomLoadingPanel : MonoBehaviour 
{
	#region ui component
	/// <summary>
	/// Card slots for the blue side. Each slot is expected to carry an FPVPUIRoomLoadingItem, and
	/// slots beyond the player count are hidden.
	/// </summary>
	public List<GameObject>		blueTeamItemList;

	public List<GameObject>		redTeamItemList;

    public UILabel mapNameLabel;

    public UILabel freeMoveTypeLabel;

    public UILabel standingTypeLabel;

    public UILabel baopoTypeLabel;

    public UILabel vsTypeLabel;

    public UILabel TipsLabel;
    #endregion

    /// <summary>
    /// Half the horizontal gap between neighbouring cards. Cards are placed 2 * 95 = 190 apart and
    /// centered on x = 0.
    /// </summary>
    private float oneItemWidth = 95;

    /// <summary>
    /// Passed to every card on both sides and kept across refreshes, so all AI icon choices are
    /// made against one list.
    /// </summary>
    List<int> usedAIIconIndex = new List<int>();

    void Start()
	{
	
	}

    /// <summary>
    /// Rebuilds the whole screen each time the panel is enabled.
    /// </summary>
    void OnEnable()
    {
        UpdateShow();
    }

    /// <summary>
    /// Sends the same percent to every slot, including hidden ones; slots without the item
    /// component are skipped.
    /// </summary>
    public void SetPercenet( int percent)
	{
        for (int i = 0; i < blueTeamItemList.Count; i++)
        {
            FPVPUIRoomLoadingItem itemLoading = blueTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            if (itemLoading != null)
            {
                itemLoading.SetPercent(percent);
            }
        }
        for (int i = 0; i < redTeamItemList.Count; i++)
        {
            FPVPUIRoomLoadingItem itemLoading = redTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            if (itemLoading != null)
            {
                itemLoading.SetPercent(percent);
            }
        }
	}

    /// <summary>
    /// Lays out cards for a manual room. For n players, the first card sits at -(n - 1) * 95 and
    /// each next one 190 further right. With three players the x values are -190, 0 and 190; with
    /// one player, 0. Only x changes; y and z keep the slot's values.
    /// </summary>
    public void UpdateItemListRoomMode()
    {
        List<CSRoomPlayerData> blueRoomPlayerList = FPVPManger.Instance.RoomMgr.bluePlayerList;
        int playerCountLeft = blueRoomPlayerList.Count;
        float startPosLeft = (-(playerCountLeft - 1)) * oneItemWidth;
        for (int i = 0; i < blueTeamItemList.Count; i++)
        {
            if (i >= blueRoomPlayerList.Count)
            {
                blueTeamItemList[i].SetActive(false);
                continue;
            }

            FPVPUIRoomLoadingItem itemLoading = blueTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            // A slot without the component is logged and left in whatever active state it already
            // had.
            if (itemLoading == null)
            {
                FDebug.LogError("blue FPVPUIRoomLoadingItem is null in FPVPUIRoomLoadingPanel");
                continue;
            }

            itemLoading.SetRoomPlayerInfo(blueRoomPlayerList[i]);

            var pos = blueTeamItemList[i].transform.localPosition;
            pos.x = startPosLeft + i * oneItemWidth * 2;
            blueTeamItemList[i].transform.localPosition = pos;

            blueTeamItemList[i].SetActive(true);
        }

        // The red row uses the same centering formula, applied to the red list's count.
        float startPosRight = (-(FPVPManger.Instance.RoomMgr.redPlayerList.Count - 1)) * oneItemWidth;
        for (int i = 0; i < redTeamItemList.Count; i++)
        {
            if (i >= FPVPManger.Instance.RoomMgr.redPlayerList.Count)
            {
                redTeamItemList[i].SetActive(false);
                continue;
            }

            FPVPUIRoomLoadingItem itemLoading = redTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            if (itemLoading == null)
            {
                FDebug.LogError("red FPVPUIRoomLoadingItem is null in FPVPUIRoomLoadingPanel");
                continue;
            }
            itemLoading.SetRoomPlayerInfo(FPVPManger.Instance.RoomMgr.redPlayerList[i]);

            var pos = redTeamItemList[i].transform.localPosition;
            pos.x = startPosRight + i * oneItemWidth * 2;
            redTeamItemList[i].transform.localPosition = pos;

            redTeamItemList[i].SetActive(true);
        }
    }

    /// <summary>
    /// Sets the mode, map and versus labels for a manual room. All three mode labels are hidden
    /// first, then one is shown: free-move rooms whose map has iModeType 1 use baopoTypeLabel,
    /// other free-move rooms use freeMoveTypeLabel, and all others use standingTypeLabel. A missing
    /// room returns early, and so does a missing map record, which leaves every mode label hidden.
    /// </summary>
    public void UpdateUIInfoRoomMode()
    {
        RoomInfo roomInfo = FPVPManger.Instance.RoomMgr.nowRoominfo;
        if (roomInfo == null)
        {
            FDebug.LogError("RoomInfo is null in FPVPUIRoomLoadingPanel UpdateShow");
            return;
        }
        /// clear last show state
        freeMoveTypeLabel.gameObject.SetActive(false);
        standingTypeLabel.gameObject.SetActive(false);
        baopoTypeLabel.gameObject.SetActive(false);

        tdrStruct.ResMultiPlayerMap mapInfo = FTableMgr.Instance.multiplayerMapTable.FindRecord(roomInfo.iMapId);
        if (mapInfo == null)
        {
            FDebug.LogError("ResMultiPlayerMap is null in FPVPUIRoomLoadingPanel, nowRoomInfo.iMapId=" + roomInfo.iMapId);
            return;
        }

        if (FPVPManger.IsNowTypeFreeMove(roomInfo.chRoomType))
        {
            if (mapInfo.iModeType == 1)
            {
                baopoTypeLabel.gameObject.SetActive(true);
            }
            else
            {
                freeMoveTypeLabel.gameObject.SetActive(true);
            }
        }
        else
        {
            standingTypeLabel.gameObject.SetActive(true);
        }

        if (mapNameLabel != null)
        {
            mapNameLabel.text = FTableMgr.BytesToString(ref mapInfo.szName);
        }

        if (vsTypeLabel != null)
        {
            // The manager's roomType is only a fallback; the current room's own type replaces it
            // when room info exists. The label then reads, for example, "5V5" for a maximum of 5.
            int maxPlayerNum = FPVPUtil.GetMaxplayerNum(FPVPManger.Instance.roomType);
            if(FPVPManger.Instance.RoomMgr.nowRoominfo!=null)
            {
                maxPlayerNum = FPVPUtil.GetMaxplayerNum((RoomType)FPVPManger.Instance.RoomMgr.nowRoominfo.chRoomType);
            }
            vsTypeLabel.text = (maxPlayerNum).ToString() + "V" + (maxPlayerNum).ToString();
        }
    }

    /// <summary>
    /// Lays out cards in team mode. Matched players are split by iTeamNum: 0 goes to blue, 1 to
    /// red, and any other value to neither row. The side holding the local player, or the observed
    /// player in observer mode, gets IsShowName, so its cards show real names while the other side
    /// shows avatar names. If that player is on neither list, the flag stays true and blue shows
    /// names.
    /// </summary>
    public void UpdateItemListTeamMode()
    {
        bool blueOrRedFlag = true;
        List<CSMatchPlayerData> blueTeamPlayerList = new List<CSMatchPlayerData>();
        List<CSMatchPlayerData> redTeamPlayerList = new List<CSMatchPlayerData>();

        ulong myRoleId = FGlobalPlayerData.Instance.PlayerGid;
        if (FPVPManger.Instance.IsObMode())
        {
            myRoleId = FPVPManger.Instance.lookRoleId;
        }
        for (int i = 0; i < FPVPManger.Instance.TeamPlayerList.Count; i++)
        {
            if (FPVPManger.Instance.TeamPlayerList[i].iTeamNum == 0)
            {
                blueTeamPlayerList.Add(FPVPManger.Instance.TeamPlayerList[i]);
                if (FPVPManger.Instance.TeamPlayerList[i].ullRoleID == myRoleId)
                {
                    blueOrRedFlag = true;
                }
            }
            else if (FPVPManger.Instance.TeamPlayerList[i].iTeamNum == 1)
            {
                redTeamPlayerList.Add(FPVPManger.Instance.TeamPlayerList[i]);
                if (FPVPManger.Instance.TeamPlayerList[i].ullRoleID == myRoleId)
                {
                    blueOrRedFlag = false;
                }
            }
        }
        // 玩家队伍随机 
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            // In lansquenet PK, the flag follows the manager's PVPTeamNum instead of the result of
            // the list scan.
            blueOrRedFlag = (0 == FPVPManger.Instance.PVPTeamNum);
        }

		if (null != vsTypeLabel)
		{
			int PVPnum;
			
			// Team info's room type takes priority; the manager's roomType is used only when there
			// is no team info.
			if(FTeamPVEMgr.Instance.teamInfo!=null)
			{
				PVPnum = FPVPUtil.GetMaxplayerNum((RoomType)FTeamPVEMgr.Instance.teamInfo.iRoomType);
			}
			else
			{
				PVPnum = FPVPUtil.GetMaxplayerNum(FPVPManger.Instance.roomType);
			}
			vsTypeLabel.text = PVPnum + "V" + PVPnum;
        }

        int playerCountLeft = blueTeamPlayerList.Count;
        float startPosLeft = (-(playerCountLeft - 1)) * oneItemWidth;
        for (int i = 0; i < blueTeamItemList.Count; i++)
        {
            if (i >= blueTeamPlayerList.Count)
            {
                blueTeamItemList[i].SetActive(false);
                continue;
            }

            FPVPUIRoomLoadingItem itemLoading = blueTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            if (itemLoading == null)
            {
                FDebug.LogError("blue FPVPUIRoomLoadingItem is null in FPVPUIRoomLoadingPanel");
                continue;
            }

            // Must be set before SetMatchPlayerdata, because the card reads it while filling in
            // the name.
            itemLoading.IsShowName = blueOrRedFlag;
            itemLoading.SetMatchPlayerdata(blueTeamPlayerList[i], usedAIIconIndex);

            var pos = blueTeamItemList[i].transform.localPosition;
            pos.x = startPosLeft + i * oneItemWidth * 2;
            blueTeamItemList[i].transform.localPosition = pos;

            blueTeamItemList[i].SetActive(true);
        }

        playerCountLeft = redTeamPlayerList.Count;
        float startPosRight = (-(playerCountLeft - 1)) * oneItemWidth;
        for (int i = 0; i < redTeamItemList.Count; i++)
        {
            if (i >= redTeamPlayerList.Count)
            {
                redTeamItemList[i].SetActive(false);
                continue;
            }

            FPVPUIRoomLoadingItem itemLoading = redTeamItemList[i].GetComponent<FPVPUIRoomLoadingItem>();
            if (itemLoading == null)
            {
                FDebug.LogError("red FPVPUIRoomLoadingItem is null in FPVPUIRoomLoadingPanel");
                continue;
            }

            // The red side gets the opposite flag, so only one side shows real names.
            itemLoading.IsShowName = !blueOrRedFlag;
            itemLoading.SetMatchPlayerdata(redTeamPlayerList[i], usedAIIconIndex);

            var pos = redTeamItemList[i].transform.localPosition;
            pos.x = startPosRight + i * oneItemWidth * 2;
            redTeamItemList[i].transform.localPosition = pos;

            redTeamItemList[i].SetActive(true);
        }
    }

    /// <summary>
    /// Sets the team-mode labels. Either the free-move label or the standing label is shown and
    /// given the manager's mode name, and baopoTypeLabel stays hidden. The map name comes from the
    /// manager's PVPMapId; if the table has no record, the map label keeps its previous text.
    /// </summary>
    public void UpdateUIInfoTeamMode()
    {
        freeMoveTypeLabel.gameObject.SetActive(false);
        standingTypeLabel.gameObject.SetActive(false);
        baopoTypeLabel.gameObject.SetActive(false);

        UILabel showModeLable = null;
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            showModeLable = freeMoveTypeLabel;
            freeMoveTypeLabel.gameObject.SetActive(true);
        }
        else
        {
            showModeLable = standingTypeLabel;
            standingTypeLabel.gameObject.SetActive(true);
        }

        if ( null != showModeLable )
        {
            showModeLable.text = FPVPManger.Instance.GetModeName();
        }

		ResMultiPlayerMap mapInfo = FTableMgr.Instance.multiplayerMapTable.FindRecord(FPVPManger.Instance.PVPMapId);
		if (mapInfo == null)
		{
			FDebug.LogError("ResMultiPlayerMap is null in FPVPUIRoomLoadingPanel, FPVPManger.Instance.PVPMapId=" + FPVPManger.Instance.PVPMapId);
			return;
		}
				
		if (mapNameLabel!=null)
		{
			mapNameLabel.text = FTableMgr.BytesToString(ref mapInfo.szName);
		}

        
    }

    /// <summary>
    /// Manual rooms use the room manager's data, and anything else uses matched team data. In both
    /// cases the card pass runs before the label pass.
    /// </summary>
    public void UpdateShow()
    {
        if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
        {
            UpdateItemListRoomMode();
            UpdateUIInfoRoomMode();
        }
        else
        {
            UpdateItemListTeamMode();
            UpdateUIInfoTeamMode();
        }
    }

}
