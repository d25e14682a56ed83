/*
 * PVP mode selection screen. On enable it shows the tip for the room manager's first room type,
 * points the top-left back button at exiting the state, and requests the server list if no server
 * is known. Friend mode marks the local player as room creator, then either creates a room at once
 * when a room connection exists or starts connecting. The Pvp_RoomConnectSuccess event then
 * creates the room and clears the flag. A successful server selection closes pop-ups and replaces
 * the state with the room-creation panel.
 */
using protocol;
using UnityEngine;

/// <summary>
/// PvP模式选择界面
/// </summary>
public class FPVPUISelectModePanel : MonoBehaviour, IEventListener
{
    //PVP相关数据
    public FPVPRoomManager roomMgr;

    /// <summary>
    /// 自由模式的提示文本
    /// </summary>
    public GameObject freemodeTipObject;

    /// <summary>
    /// 真地模式的提示文本
    /// </summary>
    public GameObject standingTipObject;

    public UIInput roomIdInput;

    void Awake()
    {
        FFrontEndHUD.Instance.PvpSelectModePanel = this;

        // Cached once for the handlers; OnEnable and OnClickSearchRoom read
        // FPVPManger.Instance.RoomMgr directly.
        roomMgr = FPVPManger.Instance.RoomMgr;

    }

    // Use this for initialization
    void Start()
    {

    }

    void BackToLastMenu()
    {
        FFEStateManager.Instance.ExitState();
    }

    void OnEnable()
    {
        freemodeTipObject.SetActive(false);
        standingTipObject.SetActive(false);

        // Exactly one tip is shown: the free-move tip for EPVPRoomFirstRoomType_FreeMove, the
        // standing tip for any other value.
        if (FPVPManger.Instance.RoomMgr.firstType == EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_FreeMove)
        {
            freemodeTipObject.SetActive(true);
        }
        else
        {
            standingTipObject.SetActive(true);
        }

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(BackToLastMenu, FTableMgr.Instance.GetPopMsgStr(556));
        }

        AttachEvent();
        UpdateServerInfo();
        
    }


    void OnDisable()
    {
        DetachEvent();
    }

    /// <summary>
    /// 刷新一下更新地区信息
    /// </summary>
    public void UpdateServerInfo()
    {
        // Does nothing when a server is already known; otherwise it requests the list, whose
        // answer arrives later.
        if (roomMgr.nowServerInfo == null)
        {
            roomMgr.roomNetMgr.SendGetServerList();

            return;
        }
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击进入匹配模式
    /// </summary>
    public void OnClickMatchMode()
    {
    }

    /// <summary>
    /// 点击好友模式
    /// </summary>
    public void OnClickFriendMode()
    {
        FPopMsgMgr.Instance.Show(5f, FTableMgr.Instance.GetPopMsgStr((int)ErrorID.FriendMode_Loading), null, false);
        // Read by the connect-success handler, which creates the room only while this flag is set.
        roomMgr.isRoomCreater = true;

        if (roomMgr.IsInRoomConnect())
        {
            CreateRoom();
        }
        else
        {
            FPVPManger.Instance.JoinManager.ConnectPVPServer();
        }
    }


    /// <summary>
    /// 与好友组队以及加入房间入口 点击加入房间模式
    /// </summary>
    public void JoinRoomMode()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FPVPUIRoomListPanelState));
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        //选择服务器按钮
        if (key == FEventDefine.Pvp_SelectServer)
        {
            UpdateServerInfo();
            return true;
        }

        //选择服务器面板点击服务器之后的处理
        if (key == FEventDefine.Pvp_SelectServerSuccess)
        {
            //关闭所有弹窗
            FPopMsgMgr.Instance.ClearAll();

            gameObject.SetActive(false);

            //打开房间创建面板
            FFEStateManager.Instance.ReplaceState(typeof(FPVPUICreateRoomPanelState));

            return true;
        }

        //房间连接
        if (key == FEventDefine.Pvp_RoomConnectSuccess)
        {
            if (roomMgr.isRoomCreater)
            {
                CreateRoom();
                // Cleared after creating, so a later connection event does not create a second
                // room.
                roomMgr.isRoomCreater = false;
            }

            return true;
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Pvp_RoomConnectSuccess);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Pvp_SelectServerSuccess);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Pvp_SelectServer);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Pvp_RoomConnectSuccess);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Pvp_SelectServerSuccess);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Pvp_SelectServer);
    }

    /// <summary>
    /// 创建房间
    /// </summary>
    public void CreateRoom()
    {
        roomMgr.roomNetMgr.SendCreatePvpRoom(roomMgr.GetCreateDefaultMapID(), 1, PVPMatchSubType.MatchSubType_Normal, false);
    }

    public void OnClickSearchRoom()
    {
        string serverIDStr = roomIdInput.value;

        ulong serverIDValue;
        // Empty, non-numeric, negative or too-large input is ignored without feedback; "12345"
        // sends 12345.
        if (!ulong.TryParse(serverIDStr, out serverIDValue))
        {
            return;
        }

        FPVPManger.Instance.RoomMgr.roomNetMgr.SendSearchRoom(serverIDValue);

    }

}
