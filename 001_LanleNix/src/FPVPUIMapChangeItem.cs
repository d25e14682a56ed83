/*
 * One selectable map entry in a room's map-change popup. SetResId stores the map id and team size
 * and fills in the preview, name, "NvN" label and description from the multiplayer map table.
 * Clicking the entry asks the server to change the room's map and type, then hides the popup.
 */
using UnityEngine;

public class FPVPUIMapChangeItem : MonoBehaviour 
{
    public UITexture mapTex;
    public UILabel mapNameLabel;
    public UILabel battleTypeLabel;
    public UILabel battleDescriblelabel;

    /// <summary>
    /// Key into multiplayerMapTable; set by SetResId and sent as the new map on click.
    /// </summary>
    public int mapResId;
    //当前小地图可选择的玩家队伍上限
    public int teamPlayerLimit;

	void Start () 
    {
	
	}

    /// <summary>
    /// 设置当前小地图id，以及当前小地图最队伍玩家上限
    /// </summary>
    /// <param name="resid"></param>
    /// <param name="teamPlayerNum"></param>
    public void SetResId(int resid,int teamPlayerNum)
    {
        mapResId = resid;
        teamPlayerLimit = teamPlayerNum;
        UpdateInfo(teamPlayerNum);
    }
    /// <summary>
    /// 更新当前小地图得基本信息
    /// </summary>
    /// <param name="teamPlayerNum"></param>
    public void UpdateInfo(int teamPlayerNum)
    {
        tdrStruct.ResMultiPlayerMap mapInfo = FTableMgr.Instance.multiplayerMapTable.FindRecord(mapResId);
        // If the record is missing, every widget keeps its previous content.
        if (mapInfo == null)
        {
            FDebug.LogError("ResMultiPlayerMap is null in UIMapChangeItem Updateinfo");
            return;
        }

        if (this.mapTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref mapInfo.szPrePicPrefabPath), mapTex);
        }

        if (this.mapNameLabel != null)
        {
            this.mapNameLabel.text = FTableMgr.BytesToString(ref mapInfo.szName);
        }
        if (this.battleTypeLabel != null)
        {
            // A team size of 5 gives "5V5".
            this.battleTypeLabel.text = teamPlayerNum.ToString() + "V" + teamPlayerNum.ToString();
        }
        if (this.battleDescriblelabel != null)
        {
            // The map description is inserted into the format of message 573.
            this.battleDescriblelabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(573), FTableMgr.BytesToString(ref mapInfo.szDesc));
        }
    }
    

    /// <summary>
    /// 更换地图后向服务器发送房间数据信息
    /// </summary>
    public void OnClickSelectMap()
    {
        protocol.RoomInfo roomInfo = FPVPManger.Instance.RoomMgr.nowRoominfo;
        if (roomInfo == null)
        {
            FDebug.LogError("RoomInfo is null in PvpRoomChangeInfoItem OnClickSelectMap");
            return;
        }

        // The shared room info object is changed only while the request is built, then both fields
        // are restored, so local room state keeps the old map and type.
        int temMapId = roomInfo.iMapId;
        sbyte temRoomType = roomInfo.chRoomType;

        roomInfo.iMapId = mapResId;
        // The new type is derived from the room's current type and this map's team limit.
        roomInfo.chRoomType = (sbyte)FPVPUtil.GetRoomType((protocol.RoomType)temRoomType, teamPlayerLimit);

        FPVPManger.Instance.RoomMgr.roomNetMgr.SendChangeRoomInfo(roomInfo);

        roomInfo.chRoomType = temRoomType;
        roomInfo.iMapId = temMapId;

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PvpUIRoomChangeMapPopPanel != null)
        {
            // The popup is hidden right after the request is sent.
            FFrontEndHUD.Instance.PvpUIRoomChangeMapPopPanel.gameObject.SetActive(false);
        }
    }

}
