/*
 * Browses PVP rooms on the current server: it pages through them eight at a time, filters by room
 * type, searches by id, creates rooms and joins them with or without a password. Awake builds
 * eight fixed FPVPUIRoomListItem slots from a template and hides the panel. OnEnable attaches
 * listeners for the keys in attachkeylist, resets the filter and calls InitDealServer, which works
 * through getting the server list, a recommended server and the server state. Requests go out
 * through roomMgr.roomNetMgr, and their answers arrive as events in OnFireEvent; for instance,
 * UPDATEROOMLIST repaints the slots from roomMgr.roomList. Update asks for the current page again
 * every thirty seconds, and OnDisable detaches the listeners.
 */
using System;
using System.Timers;
using UnityEngine;
using System.Collections.Generic;
using Timer = System.Timers.Timer;
using protocol;
using tdrStruct;
using Object = UnityEngine.Object;

public class FPVPUIRoomListPanel : MonoBehaviour,IEventListener 
{
    /// <summary>
    /// In seconds, compared against Time.time in Update.
    /// </summary>
    public const float UPDATE_ROOM_LIST_INTERVAL = 30;

    /// <summary>
    /// Both the number of slot objects built in Awake and the page size sent with every list
    /// request, so paging offsets move in steps of eight.
    /// </summary>
    public const int MAX_ROOM_COUNT_PER_PAGE = 8;
    public FPVPRoomManager roomMgr = null;
    public UILabel nowSearchLabelType = null;
    public GameObject freePopObject = null;
    public GameObject[] freeBtnObjectList = null;
    /// <summary>
    /// Free-mode filter types. Position i matches freeBtnObjectList[i] and freetypeString[i]; entry
    /// 0 is ROOMTYPE_ALL, which GetNowSearchIndex expands into the other entries.
    /// </summary>
    public RoomType[] freetypeList;
    [HideInInspector]
    public int[] freetypeString;
    public GameObject zhendiPopObject = null;
    public GameObject[] zhendiBtnObjectList = null;
    [HideInInspector]
    public RoomType[] zhenditypeList;
    public int[] zhenditypestring;
    [HideInInspector]
    public RoomType nowSearchType = RoomType.ROOMTYPE_ALL;
    [HideInInspector]
    public CSSimpleRoomInfo nowClickRoomInfo = null;

    public GameObject passwordPopObject;
    public UIInput passwordInput = null;

    public UILabel nowServerIndexLabel = null;
    
    /// <summary>
    /// Time of the last list request; it starts at 0.
    /// </summary>
    private float lastUpdateRoomListTime = 0; 
    public GameObject preBtn = null;
    public GameObject nextBtn = null;
    public GameObject SearchRoomObject = null;
    public UIInput SearchRoomLabel = null;

    public GameObject roomItemfather = null;
    public GameObject RoomItem = null;
    [HideInInspector]
    public List<FPVPUIRoomListItem> RoomItemList = null;
    public GameObject createRoomBtn = null;
    public GameObject roomListBg = null;
    public UIToggle ShowFullRoom = null;

    /// <summary>
    /// Each key here is attached in OnEnable and detached in OnDisable, so a key handled in
    /// OnFireEvent must also be listed here to be received.
    /// </summary>
    public uint[] attachkeylist = new uint[] { 
                                                FEventDefine.PVPCONNECT_CONNECTED,
                                                FEventDefine.UPDATEROOMLIST,
                                                FEventDefine.PvpEventKey_BTN_ENTERROOM_CLICKED,
                                                FEventDefine.PvpEventKey_UPDATEROOMLIST_TIMER,
                                                FEventDefine.PvpEventKey_BTN_WRONGPASSWORD,
                                                FEventDefine.PVPCONNECT_DISCONNECTED,
                                                FEventDefine.PvpEventKey_BTN_CREATEROOM_CLICKED,
                                                FEventDefine.PVPCONNECT_FULLWRONGPASSWORD,
                                                FEventDefine.NTF_CONNECT_PVPSERVER_FAIL,
                                                FEventDefine.PvpEventKey_UPDATESERVERLIST,
                                                FEventDefine.PVPCONNECT_INIT_DISCONNECTED,
                                            };
    void Awake()
    {
        freetypeList = new RoomType[]
        {
            RoomType.ROOMTYPE_ALL,
            RoomType.ROOMTYPE_FREE2V2,
            RoomType.ROOMTYPE_FREE4V4,
            RoomType.ROOMTYPE_LUANDOU
        };
        zhenditypeList = new RoomType[]
        {
            RoomType.ROOMTYPE_ALL,
            RoomType.ROOMTYPE_1V1,
            RoomType.ROOMTYPE_2V2,
            RoomType.ROOMTYPE_4V4
        };
        // Message ids for GetPopMsgStr, indexed like the type arrays. Entry 0 is the same id in
        // both, so the label OnEnable sets is right in either mode.
        freetypeString = new[] {740,736,737,739};
        zhenditypestring = new []{740,732,733,735};
        FFrontEndHUD.Instance.PvpRoomListPanel = this;
        roomMgr = FPVPManger.Instance.RoomMgr;
        for (int i = 0; i < zhendiBtnObjectList.Length; i++ )
        {
            UIEventListener.Get(zhendiBtnObjectList[i]).onClick = OnClickTypeBtn;
        }
        for(int i = 0; i < freeBtnObjectList.Length;i++)
        {
            UIEventListener.Get(freeBtnObjectList[i]).onClick = OnClickTypeBtn;
        }
        RoomItemList = new List<FPVPUIRoomListItem>();
		// The clones are made while the template is still active. The template itself is hidden
		// afterwards and is never used as a row.
		for (int i = 0; i < MAX_ROOM_COUNT_PER_PAGE; i++ )
        {
            LoadRoomItemByIndex(i);
        }
        RoomItem.SetActive(false);
        // The panel starts hidden; OnEnable runs its setup each time the panel is shown.
        gameObject.SetActive(false);
    }
    //获取列表内第x个object的位置。
    public Vector3 GetItemPos(int index)
    {
        // Two columns and four rows: an even index sits left at x -205.4 and an odd one right at x
        // 203, and the row index / 2 moves down 112 each step. Example: index 5 gives x 203 and y
        // 161 - 2 * 112 = -63.
        float begin_x1 = -205.4f;// x坐标，基点
        float begin_x2 = 203;
        float begin_y = 161;
        float offset_y = 112;

        float x = begin_x1;
        if( index %2 != 0)
        {
            x = begin_x2;
        }
        float y = begin_y - (index / 2) * offset_y;
        return new Vector3(x, y);
    }

    /// <summary>
    /// Each clone is parented under roomItemfather and appended, so list order equals slot index;
    /// UpdateRoomList relies on this to put roomList[i] in slot i.
    /// </summary>
    public void LoadRoomItemByIndex(int index)
    { 
        GameObject go = GameObject.Instantiate(RoomItem);
        if (go != null)
        {
            go.name = "RoomItem" + index.ToString();
            go.transform.parent = roomItemfather.transform;
            // Position and scale are set after reparenting, so they are local to roomItemfather.
            go.transform.localPosition = GetItemPos(index);
            go.transform.localScale = new Vector3(1,1,1);
            FPVPUIRoomListItem roomItemScript = go.GetComponent<FPVPUIRoomListItem>();
            RoomItemList.Add(roomItemScript);
        }   
    }
	void Start ()
	{
	    
	}

    private void OnEnable()
    {
        AttachEvent();
        if (zhendiPopObject != null)
        {
            zhendiPopObject.SetActive(false);
        }
        if (freePopObject != null)
        {
            freePopObject.SetActive(false);
        }
        HideAllItem();
        // Each time the panel is shown, the filter returns to ALL and the offset to 0. No list
        // request is sent here; the first list comes from the Update poll or an event.
        nowSearchType = RoomType.ROOMTYPE_ALL;
        nowSearchLabelType.text = FTableMgr.Instance.GetPopMsgStr(zhenditypestring[0]);
        roomMgr.nowSelectRoomIndex = 0;
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(ReturnBtnClick, FTableMgr.Instance.GetPopMsgStr(574), null);
        }
        passwordPopObject.SetActive(false);
        SearchRoomObject.SetActive(false);
        InitDealServer();
    }

    /// <summary>
    /// Each step that lacks data sends one request and returns. PVPCONNECT_CONNECTED and
    /// PvpEventKey_UPDATESERVERLIST run this method again. Only with a server list and a chosen
    /// server id for the current mode does it select a server, auto-selecting if that fails, and
    /// then request the server state.
    /// </summary>
    public void InitDealServer()
    {
        if (roomMgr.pvpServerList.Count <= 0)//获取服务器列表
        {
            roomMgr.roomNetMgr.SendGetServerList();
            return;
        }
        else
        {
            // A negative id means no server is chosen for this mode; free and zhendi modes keep
            // separate ids.
            if (roomMgr.IsNowFreemode() && roomMgr.nowfreemoveSelectServerId < 0)
            {
                roomMgr.roomNetMgr.SendGetRecommendServer(true);
                return;
            }
            else if (!roomMgr.IsNowFreemode() && roomMgr.nowzhendiSelectServerId < 0)
            {
                roomMgr.roomNetMgr.SendGetRecommendServer(false);
                return;
            }

            bool selected = roomMgr.SelectServer(roomMgr.GetNowSelectServer());
            if (!selected)
            {
                roomMgr.AutoSelectServer();
            }
        }
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendGetServerState();
    }
    private void OnDisable()
    {
        DetachEvent();
    }

    void Update()
    {
        // Because lastUpdateRoomListTime starts at 0, the first poll happens on the first frame
        // after Time.time passes 30. Each GetRoomList call resets the timer, so a manual refresh
        // also pushes the next poll back.
        if (Time.time > lastUpdateRoomListTime + UPDATE_ROOM_LIST_INTERVAL)
        {
            lastUpdateRoomListTime = Time.time;
            GetRoomList();
        }
    }

    public void ReturnBtnClick()
    {
        FPVPManger.Instance.JoinManager.DisconnectPVPServer();
        FFEStateManager.Instance.ExitState(null, null);
    }

    public void HideAllItem()
    {
        for (int i = 0; i < RoomItemList.Count; i++)
        {
            if (RoomItemList[i] != null)
            {
                RoomItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slot i shows roomList[i], and slots past the end are hidden. Example: five rooms show slots
    /// 0-4, hide slots 5-7 and hide the next button.
    /// </summary>
    public void UpdateRoomList()
    {
        List<protocol.CSSimpleRoomInfo> list = roomMgr.roomList;
        for (int i = 0;i < RoomItemList.Count;i ++)
        {
            if (list.Count <= i)
            {
                RoomItemList[i].gameObject.SetActive(false);
            }
            else
            {
                RoomItemList[i].SetRoomInfo(list[i]);
                RoomItemList[i].gameObject.SetActive(true);
            }
        }
        if (roomMgr.nowSelectRoomIndex <= 0)
        {
            preBtn.SetActive(false);
        }
        else
        {
            preBtn.SetActive(true);
        }
        // A full page of eight is taken to mean another page may follow, so a last page of exactly
        // eight still shows the next button.
        if (list.Count >= MAX_ROOM_COUNT_PER_PAGE)
        {
            nextBtn.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(false);
        }
    }

    public void GetRoomList()
    {
        lastUpdateRoomListTime = Time.time;
        int searchType = GetNowSearchIndex();
        // Requests the page starting at nowSelectRoomIndex with the current type mask.
        roomMgr.roomNetMgr.SendGetRoomList(searchType, 3, MAX_ROOM_COUNT_PER_PAGE, roomMgr.nowSelectRoomIndex);

    }
    //选择服务器
    public void OnClickLineBtn()
    {
        if (FFrontEndHUD.Instance.PvpSelectServerPanel != null)
        {
            FFrontEndHUD.Instance.PvpSelectServerPanel.gameObject.SetActive(true);
        }
    }
    public void NextPage()
    {
        if (!IsPVPConnected())
            return;
        // The new offset goes only into the request; nowSelectRoomIndex is not changed here.
        int searchType = GetNowSearchIndex();
        // Steps by MAX_ROOM_COUNT_PER_PAGE, one page at a time.
        roomMgr.roomNetMgr.SendGetRoomList(searchType, 3, MAX_ROOM_COUNT_PER_PAGE, roomMgr.nowSelectRoomIndex + MAX_ROOM_COUNT_PER_PAGE);
    }

    public void PrePage()
    {
        if (!IsPVPConnected())
        {
            return;
        }
        // From offset 0 nothing is sent; from offset 8 the request asks for offset 0.
        if (roomMgr.nowSelectRoomIndex > 0)
        {
            int searchType = GetNowSearchIndex();
            roomMgr.roomNetMgr.SendGetRoomList(searchType, 3, MAX_ROOM_COUNT_PER_PAGE, roomMgr.nowSelectRoomIndex - MAX_ROOM_COUNT_PER_PAGE);
        }
    }

    public void OnClickBattlePrepare()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);
    }

    //切换模式
    public void OnClickTypeBtn(GameObject btnObject)
    {
        // Both popups close before the connection check, so a click dismisses them even when it is
        // rejected.
        zhendiPopObject.SetActive(false);
        freePopObject.SetActive(false);
        if (!IsPVPConnected())
        {
            return;
        }
        // Zhendi buttons are searched before free buttons. Button i selects type i and label i, so
        // neither button array may have more than four entries.
        for (int i = 0; i < zhendiBtnObjectList.Length; i++)
        {
            if (btnObject == zhendiBtnObjectList[i])
            {
                nowSearchType = zhenditypeList[i];
                nowSearchLabelType.text = FTableMgr.Instance.GetPopMsgStr(zhenditypestring[i]);
                GetRoomList();
                return;
            }
        }
        for (int i = 0; i < freeBtnObjectList.Length; i++)
        {
            if (btnObject == freeBtnObjectList[i])
            {
                nowSearchType = freetypeList[i];
                nowSearchLabelType.text = FTableMgr.Instance.GetPopMsgStr(freetypeString[i]);
                GetRoomList();
                return;
            }
        }
    }

    /// <summary>
    /// One click closes whichever popup is open; only when both are closed does it open the one for
    /// the current mode.
    /// </summary>
    public void OnClickShowPopBtn()
    {
        if (zhendiPopObject.activeSelf)
        {
            zhendiPopObject.SetActive(false);
            return;
        }
        if (freePopObject.activeSelf)
        {
            freePopObject.SetActive(false);
            return;
        }
        if (FPVPManger.Instance.RoomMgr.IsNowFreemode())
        {
            freePopObject.SetActive(true);
        }
        else
        {
            zhendiPopObject.SetActive(true);
        }
    }

    /// <summary>
    /// The search type sent is a bit mask in which RoomType value n sets bit n, via Mathf.Pow(2,
    /// n). For ROOMTYPE_ALL it ORs the bits of every other type in the current mode's list,
    /// starting at 1 to skip ALL itself. Any other type yields its single bit.
    /// </summary>
    public int GetNowSearchIndex()
    {
        if (nowSearchType == RoomType.ROOMTYPE_ALL)
        {
            int index = 0;
            RoomType[] typeList;
            if (roomMgr.IsNowFreemode())
            {
                typeList = freetypeList;
            }
            else
            {
                typeList = zhenditypeList;
            }
            for (int i = 1; i < typeList.Length; i++)
            {
                index |= (int)Mathf.Pow(2, (int)typeList[i]);
            }
            return index;
        }

        return (int)Mathf.Pow(2, (int)nowSearchType);
    }

    public void ExitCancleCallBack(bool isConfirmed)
    {
        ReturnBtnClick();
    }

    /// <summary>
    /// The return value goes back to the dispatcher: the two disconnect branches,
    /// PVPCONNECT_INIT_DISCONNECTED and unknown keys return false, and the rest return true.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.PVPCONNECT_CONNECTED)
        {
            if (FPVPManger.Instance.RoomMgr.pvpServerList.Count <= 0)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700224), POPMSG_TYPE.OK, null, ExitCancleCallBack);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
            }
            else
            {
                InitDealServer();
            }
            return true;
        }
        if (key == FEventDefine.PvpEventKey_UPDATESERVERLIST)
        {
            InitDealServer();
            return true;
        }
        if (key == FEventDefine.UPDATEROOMLIST)
        {
            UpdateRoomList();
            return true;
        }
        else if (key == FEventDefine.PvpEventKey_BTN_CREATEROOM_CLICKED)
        {
            FPopMsgMgr.Instance.ClearAll();
            gameObject.SetActive(false);
            FFEStateManager.Instance.ReplaceState(typeof(FPVPUICreateRoomPanelState), null, null);
            return true;
        }
        else if (key == FEventDefine.PvpEventKey_BTN_ENTERROOM_CLICKED)
        {
            return true;
        }
		else if(key == FEventDefine.PvpEventKey_UPDATEROOMLIST_TIMER)
		{
            // The timer event jumps back to the first page before requesting and refreshes the
            // server index label.
            roomMgr.nowSelectRoomIndex = 0;
            GetRoomList();
            UpdateNowShowSelectIndex();
			return true;
		}
        else if (key == FEventDefine.PVPCONNECT_DISCONNECTED)
        {
            // isShouldJoinRoom only picks which tip is shown; either way the manager's connection
            // values are cleared and PVP_OPERATE_DENY is fired.
            if (roomMgr.isShouldJoinRoom == false)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700214), 2);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700226), 2);
            }
            roomMgr.ClearRoomConnectPvPValue();
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
            return false;
        }
        else if (key == FEventDefine.PVPCONNECT_FULLWRONGPASSWORD)
        {
            if (roomMgr.isShouldJoinRoom == false)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700214), 2);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700227), 2);
            }

            // Unlike the plain disconnect branch, this one also exits the current front-end state.
            FFEStateManager.Instance.ExitState(null, null);
            roomMgr.ClearRoomConnectPvPValue();
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
            return false;
        }
        else if (key == FEventDefine.PvpEventKey_BTN_WRONGPASSWORD)
        {
            ShowPassWordPopObject();
            return true;
        }
        else if (key == FEventDefine.NTF_CONNECT_PVPSERVER_FAIL)
        {
            FFEStateManager.Instance.ExitState(null, null);

            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700224), 2);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);

            return true;
        }
        else if (key == FEventDefine.PVPCONNECT_INIT_DISCONNECTED)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700260),
                                    POPMSG_TYPE.OK,
                                    null,
                                    ExitCancleCallBack
                                    );
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
            return false;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // The same priority, -1, is used for every key.
        return -1;
    }

    public void AttachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, attachkeylist[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, attachkeylist[i]);
        }
    }


    /// <summary>
    /// Opening the password popup hides the search popup and clears the previously typed password.
    /// </summary>
    public void ShowPassWordPopObject()
    {
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(true);
        }
        if (SearchRoomObject != null)
        {
            SearchRoomObject.SetActive(false);
        }
        if (passwordInput != null)
        {
            passwordInput.value = string.Empty;
        }
    }

    public void OnClickHidePassWordPopObject()
    {
        HidePassWordPopObject();
    }

    /// <summary>
    /// Clears nowClickRoomInfo, so a later SendJoinRoom without a new item click takes the fallback
    /// path.
    /// </summary>
    public void HidePassWordPopObject()
    {
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(false);

        }
        nowClickRoomInfo = null;
    }

    /// <summary>
    /// With a clicked room, it joins that room with the typed password. Otherwise it stores the
    /// password on the manager and sends a plain join request. With no input assigned, the password
    /// sent is an empty string, not null.
    /// </summary>
    public void SendJoinRoom()
    {
        string pswForSend = string.Empty;
        if (passwordInput != null)
        {
            pswForSend = passwordInput.value;
        }
        if (nowClickRoomInfo != null)
        {
            FPVPManger.Instance.RoomMgr.JoinRoom(nowClickRoomInfo, pswForSend);
        }
        else
        {
            roomMgr.nowInputPassword = pswForSend;
            roomMgr.roomNetMgr.SendjoinRoomGame();
        }
    }

    public void OnClickCreateRoom()
    {
        if (!IsPVPConnected())
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
            return;
        }
        // The tutorial path fires PVP_ROOM_READY, while normal creation sends the request and
        // fires PVP_OPERATE_DENY.
        if (FGlobalMiscData.Instance.IsCreateTutorialRoom)//如果创建新手教学房间。就创建新手教学房间
        {
            roomMgr.SendCreateGuideRoom(23);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_ROOM_READY, null, null);
        }
        else
        {
            roomMgr.roomNetMgr.SendCreatePvpRoom(roomMgr.GetCreateDefaultMapID(), (int)RoomState.ROOMSTATE_PREPARED,PVPMatchSubType.PVPMATCHSUBTYPE_NORMAL,false);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PVP_OPERATE_DENY, null, null);
        }
    }

    public void OnClickSearchRoom()
    {
        if (SearchRoomObject != null)
        {
            SearchRoomObject.SetActive(true);
        }
        if (SearchRoomLabel != null)
        {
            SearchRoomLabel.value = string.Empty;
        }
    }

    public void OnClickCloseSearchRoom()
    {
        if (SearchRoomObject != null)
        {
            SearchRoomObject.SetActive(false);
        }
    }

    public void OnClickSendSearchRoom()
    {
        string data = string.Empty;
        if (SearchRoomLabel != null)
        {
            data = SearchRoomLabel.value;
        }
        // Only exactly empty text is caught here; UInt64.Parse throws on any text that is not a
        // plain unsigned number.
        if (data == string.Empty)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700256), 2);
            return;
        }

        roomMgr.roomNetMgr.SendSearchRoom(UInt64.Parse(data));
    }

    public void OnClickQuikJoinRoom()
    {
        if (!IsPVPConnected())
        {
            return;
        }
        roomMgr.roomNetMgr.SendQuickJoin(roomMgr.IsNowFreemode());
    }

    public void UpdateNowShowSelectIndex()
    {
        if (nowServerIndexLabel != null)
        {
            // Fills message 700210 with the server index reported by the room manager.
            nowServerIndexLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700210),
                                                     FPVPManger.Instance.RoomMgr.GetNowShowServerIndex().ToString());
        }

    }

    /// <summary>
    /// Only the Connecting state counts as not connected. In that case it shows a tip and leaves
    /// the panel through ReturnBtnClick; every other net state returns true.
    /// </summary>
    public bool IsPVPConnected()
    {
        if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connecting)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700267), 2);
            ReturnBtnClick();
            return false;
        }
        return true;
    }

    public void OnShowFullRoom()
    {
        // showFullRoom is set to the opposite of the toggle's value, and then the current page is
        // requested again with that setting.
        if (ShowFullRoom.value == false)
        {
            roomMgr.roomNetMgr.showFullRoom = true;
        }
        else
        {
            roomMgr.roomNetMgr.showFullRoom = false;
        }
        GetRoomList();
    }
}
