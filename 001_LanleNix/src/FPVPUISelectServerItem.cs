/*
 * One row in the PVP server list. The panel fills info, serverIndex and typeIndex; UpdateInfo
 * shows a load colour and a numbered name. A click caches the choice, asks the room manager to
 * select the server and closes the list panel.
 */
using protocol;
using UnityEngine;

public class FPVPUISelectServerItem : MonoBehaviour
{
    public PvpSvrInfo info;
    public UILabel serverNameLabel;

    /// <summary>
    /// 按钮的索引
    /// </summary>
    [HideInInspector]
    public int index;

    public GameObject greenObject;

    public GameObject yellowObject;

    public GameObject redObject;

    /// <summary>
    /// 服务器类型下的服务器索引
    /// </summary>
    [HideInInspector]
    public int serverIndex;

    /// <summary>
    /// 服务器类型下的类型索引
    /// </summary>
    [HideInInspector]
    public int typeIndex;

    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickSelectServer;
    }

    void Start()
    {

    }

    /// <summary>
    /// A row without info only closes the panel; with info, the cache is written before
    /// SelectServer is called.
    /// </summary>
    public void OnClickSelectServer(GameObject sObject)
    {
        //选择服务器
        
        if (info != null)
        {
            //设置服务器上次缓存
            FPVPManger.Instance.RoomMgr.SetNowSelectServerType(info.iPvpSvrID, typeIndex, FPVPManger.Instance.RoomMgr.IsNowFreemode());

            //发送选择服务器连接
            FPVPManger.Instance.RoomMgr.SelectServer(info);
        }

        //关闭选择服务器面板
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PvpSelectServerPanel != null)
        {
            FFrontEndHUD.Instance.PvpSelectServerPanel.gameObject.SetActive(false);
        }

    }



    public void UpdateInfo()
    {
        greenObject.SetActive(false);
        yellowObject.SetActive(false);
        redObject.SetActive(false);
        // Load type 0 shows green, 1 yellow and any other value red; info must be set before this
        // runs.
        if (info.chPvpSvrLoadType == 0)
        {
            greenObject.SetActive(true);
        }
        else if (info.chPvpSvrLoadType == 1)
        {
            yellowObject.SetActive(true);
        }
        else
        {
            redObject.SetActive(true);
        }

        // serverIndex is the 1-based number computed by the panel.
        serverNameLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(576), serverIndex.ToString());

    }
}
