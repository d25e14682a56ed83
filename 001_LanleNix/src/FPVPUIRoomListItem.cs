/*
 * Shows one room in the PVP room list and joins it on click. SetRoomInfo stores the server's room
 * record, and UpdateInfo paints the labels and state icons from it. The two click handlers set the
 * join type on the room manager and then call Joinroom. Joinroom either joins directly or, for a
 * password room, hands off to the list panel's password popup.
 */
using System.Timers;
using UnityEngine;
using Timer = System.Timers.Timer;
using protocol;
using tdrStruct;
public class FPVPUIRoomListItem : MonoBehaviour {
    public UILabel mapCreateRoleNameLabel = null;
    public UILabel mapNamelabel = null;
    public UILabel mapBattleModeLabel = null;
    public GameObject passWordObject = null;
    public UILabel playerNumLabel = null;
    public GameObject isBattleingObject = null;
    public GameObject unReadyingObject = null;
    public GameObject obeserverBtn = null;
    [HideInInspector]
    public CSSimpleRoomInfo roominfo = null;
	// Use this for initialization
	void Start () 
    {
	    
	}
    public void SetRoomInfo(CSSimpleRoomInfo info)
    {
        roominfo = info;
        UpdateInfo();
    }

    public bool IsHavePassWord()
    {
        if(roominfo != null)
        {
            // Only a value of exactly 1 counts as locked; a null roominfo counts as no password.
            return roominfo.chHasPassword == 1;
        }
        return false;
    }
    public void UpdateInfo()
    {
        if (roominfo == null)
        {
            FDebug.LogError("roominfo is null in UpdateInfo in FPVPUIRoomListItem");
            return;
        }
        // The observer button appears only for rooms in manual state 2 whose type is not
        // free-move.
        if (roominfo.chManualRoomState == 2 && 
            !FPVPManger.IsNowTypeFreeMove(roominfo.chRoomType)
            )
        {
            obeserverBtn.SetActive(true);
        }
        else
        {
            obeserverBtn.SetActive(false);
        }
        if (mapCreateRoleNameLabel != null)
        {
            mapCreateRoleNameLabel.text = FTableMgr.BytesToString(ref roominfo.szRoomName);
        }
        // Example: a per-side max of 4 with chPlayerNum 5 shows "4V4" and "5/8"; capacity counts
        // both sides, hence the doubling.
        int maxplayerNum = FPVPUtil.GetMaxplayerNum((RoomType)roominfo.chRoomType);
        ResMultiPlayerMap mapRecord = FTableMgr.Instance.multiplayerMapTable.FindRecord(roominfo.iMapId);
        if(mapRecord != null)
        {
            if(mapNamelabel != null)
            {
                mapNamelabel.text = FTableMgr.BytesToString(ref mapRecord.szName);
            }
            if(mapBattleModeLabel != null)
            {
                mapBattleModeLabel.text = maxplayerNum + "V" + maxplayerNum;
            }
        }
        if (playerNumLabel != null)
        {
            playerNumLabel.text = roominfo.chPlayerNum.ToString() + "/" + (maxplayerNum * 2).ToString();
        }
        // Both state icons are cleared first so exactly one ends up shown: unReadying for
        // ROOMSTATE_PREPARED, battling for every other state.
        isBattleingObject.SetActive(false);
        unReadyingObject.SetActive(false);
        if(roominfo.chManualRoomState == (int)RoomState.ROOMSTATE_PREPARED)
        {
            unReadyingObject.SetActive(true);
        }
        else
        {
            isBattleingObject.SetActive(true);
        }
        if (IsHavePassWord())
        {
            passWordObject.SetActive(true);
        }
        else
        {
            passWordObject.SetActive(false);
        }
    }
    private void Joinroom()
    {
        // Stored before branching so the list panel's SendJoinRoom can join this room once a
        // password is typed.
        FFrontEndHUD.Instance.PvpRoomListPanel.nowClickRoomInfo = roominfo;
        if (!IsHavePassWord())
        {
            FPVPManger.Instance.RoomMgr.JoinRoom(roominfo,null);
        }
        else
        {
            if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PvpRoomListPanel != null)
            {
                FFrontEndHUD.Instance.PvpRoomListPanel.ShowPassWordPopObject();
            }
        }
    }
    //点击进入正常玩家模式
    public void OnClickItem()
    {
        // The join type is set on the room manager before Joinroom runs; the join calls take no
        // type argument.
        FPVPManger.Instance.RoomMgr.nowJoinRoomtype = (int)PvpJoinRoomType.PVPJOINROOMTYPE_NORMAL;
        Joinroom();
    }
    //点击进入观众模式
    public void OnClickOb()
    {
        FPVPManger.Instance.RoomMgr.nowJoinRoomtype = (int)PvpJoinRoomType.PVPJOINROOMTYPE_LOOKER;
        Joinroom();
    }
}
