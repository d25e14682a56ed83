/*
 * PVP server list panel. On enable it takes the room manager's area server list and binds each
 * scroll view to one ServerDataList entry, offset when the room is in free mode. Each scroll view
 * stores its entry's ServerType in iplayerData, and the item callback finds the entry by that type
 * to fill an FPVPUISelectServerItem. Refresh only requests a new list from the network helper.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;
/// <summary>
/// PVP选择服务器面板
/// </summary>
public class FPVPUISelectServerPanel : MonoBehaviour, IEventListener
{
    public FPVPRoomManager roomMgr;

    public FScrollView[] scrollViewList;

    /// <summary>
    /// 用于缓存服务器信息
    /// </summary>
    [HideInInspector]
    public List<ServerDataList> dataList;
    /// <summary>
    /// Set in OnEnable from firstType and used only to pick which mode object is shown.
    /// </summary>
    public bool IsFreemMoveMode = false;
    public GameObject zhendiModeObject;
    public GameObject freemoveObject;

    
    void Awake()
    {
        roomMgr = FPVPManger.Instance.RoomMgr;

        FFrontEndHUD.Instance.PvpSelectServerPanel = this;
    }


    // Use this for initialization
    void Start()
    {
    }

    public void ReturnBtnClick()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        AttachEvent();

        if (roomMgr.firstType == EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing)
        {
            IsFreemMoveMode = false;
        }
        else
        {
            IsFreemMoveMode = true;
        }

        dataList = FPVPManger.Instance.RoomMgr.AreaServerList;

        UpdateInfo();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public void UpdateItemInfo(Transform tran,int index)
    {
        GameObject scrollViewObj = tran.parent.gameObject;
        FScrollView fsv = scrollViewObj.GetComponent<FScrollView>();

        // Rows are children of a scroll view, so the parent's iplayerData tells which server type
        // this row belongs to.
        int playData = fsv.iplayerData;

        ServerDataList sdl = null;

        for (int i = 0;i < dataList.Count;i++)
        {
            if (playData == (int)dataList[i].ServerType)
            {
                sdl = dataList[i];
                break;
            }
        }

        FPVPUISelectServerItem item = tran.gameObject.GetComponent<FPVPUISelectServerItem>();

        // With no matching type the row's info is cleared, so clicking it only closes the panel.
        if (sdl == null)
        {
            if (item != null)
            {
                item.info = null;
            }
            return;
        }

        if (item != null && index < sdl.infoList.Count)
        {
            item.info = sdl.infoList[index];
            // A 1-based number continuing across types: with startIndex 10, the first row shows
            // 11.
            item.serverIndex = sdl.startIndex + index + 1;
            item.typeIndex = sdl.typeindex;
            item.UpdateInfo();
        }
    }

    //更新信息
    void UpdateInfo()
    {
        int arrayStart = 0;
        
        // The offset comes from IsNowFreemode, while the mode objects follow IsFreemMoveMode,
        // which is set from firstType.
        if (roomMgr.IsNowFreemode())
        {
            arrayStart = (int)ServerLocalType.ServerLocalType_XinMo;
        }
        
        for (int i = 0;i < scrollViewList.Length;i++)
        {
            // Scroll view i shows dataList[i + arrayStart]; views past the end of the list are
            // left unbound.
            if (i + arrayStart >= dataList.Count)
            {
                continue;
            }
            
            scrollViewList[i].iplayerData = (int)dataList[i+arrayStart].ServerType;
            scrollViewList[i].BindDataSource(dataList[i+arrayStart].infoList.Count,UpdateItemInfo,0);
        }

        //模式显示
        zhendiModeObject.SetActive(false);
        freemoveObject.SetActive(false);
        if (IsFreemMoveMode)
        {
            freemoveObject.SetActive(true);
        }
        else
        {
            zhendiModeObject.SetActive(true);
        }

    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    public void OnClickRefresh()
    {
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendGetServerList();
    }

    /// <summary>
    /// AttachEvent attaches no keys; this handler consumes none and returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        
    }

    public void DetachEvent()
    {

    }
}
