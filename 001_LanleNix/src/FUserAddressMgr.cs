/*
 * Caches the player's receiving info (name, phone, QQ number, address and mail) and exchanges it
 * with the server through FNetMsgManager. InstanceInit must be called to publish Instance, and
 * Start registers the two reply handlers, which OnDestroy removes along with the instance. A get
 * reply fills the fields and fires the update event. A set reply either pops the server's error
 * text or fires the save-success event, and FUserAddressPanel listens for both events.
 */
using UnityEngine;

public class FUserAddressMgr : MonoBehaviour
{
    private static FUserAddressMgr mInstance = null;

    public string userName = "";
    public string phoneNum = "";
    public string qqNum = "";
    public string address = "";
    public string mailAddress = "";

    /// <summary>
    /// Set only by a successful get reply and cleared by ClearAllData or a successful save, so the server is asked
    /// at most once between clears.
    /// </summary>
    private bool isGetUserAddress = false;

    public static FUserAddressMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Start()
    {
        RegisterMsgHandle();
    }

    /// <summary>
    /// Empties every cached field as well as the fetched flag.
    /// </summary>
    public void ClearAllData()
    {
        isGetUserAddress = false;

        userName = string.Empty;
        phoneNum = string.Empty;
        qqNum = string.Empty;
        address = string.Empty;
        mailAddress = string.Empty;
    }

    void OnDestroy()
    {
        mInstance = null;
        UnRegisterMsgHandle();
    }

    public void InstanceInit()
    {
        mInstance = this;
    }

    void RegisterMsgHandle()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_RECVING_INFO_SET_RES, HandleSetUserAddressInfoRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSGID_RECVING_INFO_GET_RES, HandleGetUserAddressInfoRsp);
    }

    void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_RECVING_INFO_SET_RES, HandleSetUserAddressInfoRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSGID_RECVING_INFO_GET_RES, HandleGetUserAddressInfoRsp);
    }

    /// <summary>
    /// Sends an empty get request unless a reply is already cached; the data arrives later in
    /// HandleGetUserAddressInfoRsp, not here.
    /// </summary>
    public void HandleGetUserAddressInfoReq()
    {
        if (isGetUserAddress)
        {
            FFileLogger.Log("FUserAddressMgr::HandleGetUserAddressInfoReq() is already get user address");
            return;
        }

        protocol.CSGetRecvingInfoReq GetUserAddressReq = new protocol.CSGetRecvingInfoReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_RECVING_INFO_GET_REQ, GetUserAddressReq);

        FFileLogger.Log("FUserAddressMgr::HandleGetUserAddressInfoReq()");
    }

    public void HandleSaveUserAddressInfoReq(string name, string phoneNum, string qqNum, string address, string mailAddress)
    {
        protocol.RecvingInfo info = new protocol.RecvingInfo();
        // The account type is fixed at 0 and the QQ number travels in szAccount. The cached fields
        // are not changed here; only a later get reply refreshes them.
        info.chAccountType = 0;
        info.szName = FTableMgr.StringToBytes(name);
        info.szNumber = FTableMgr.StringToBytes(phoneNum);
        info.szAccount = FTableMgr.StringToBytes(qqNum);
        info.szAddress = FTableMgr.StringToBytes(address);
        info.szEMailAddr = FTableMgr.StringToBytes(mailAddress);
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_RECVING_INFO_SET_REQ, info);

        FFileLogger.Log("FUserAddressMgr::HandleSaveUserAddressInfoReq()");
    }

    /// <summary>
    /// Both reply handlers return false on every path, including success.
    /// </summary>
    bool HandleSetUserAddressInfoRsp(ushort msgId, ref protocol.CSMsgBody pkg)
    {
        if (msgId != (ushort)protocol.MsgID.MSGID_RECVING_INFO_SET_RES)
            return false;

        if (pkg == null || pkg.stSetRecvingInfoRet == null)
        {
            FFileLogger.LogError("FUserAddressMgr::HandleSetUserAddressInfoRsp() stSetRecvingInfoRet is null");
            return false;
        }

        // A nonzero iEno is looked up as a pop-message id and shown as a tip, and the fetched flag
        // is left as it was.
        if (pkg.stSetRecvingInfoRet.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkg.stSetRecvingInfoRet.iEno));
            return false;
        }

        // Clearing the flag makes the next panel Show fetch the saved values from the server
        // again.
        isGetUserAddress = false;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_User_Address_Save_Success, null, null);

        return false;
    }

    bool HandleGetUserAddressInfoRsp(ushort msgId, ref protocol.CSMsgBody pkg)
    {
        if (msgId != (ushort)protocol.MsgID.MSGID_RECVING_INFO_GET_RES)
            return false;

        if (pkg == null || pkg.stGetRecvingInfoRes == null)
        {
            FFileLogger.LogError("FUserAddressMgr::HandleGetUserAddressInfoRsp() stGetRecvingInfoRes is null");
            return false;
        }

        isGetUserAddress = true;
        // The five byte fields map back onto the fields the save request filled, with szAccount
        // becoming qqNum.
        userName = FTableMgr.BytesToString(ref pkg.stGetRecvingInfoRes.szName);
        phoneNum = FTableMgr.BytesToString(ref pkg.stGetRecvingInfoRes.szNumber);
        qqNum = FTableMgr.BytesToString(ref pkg.stGetRecvingInfoRes.szAccount);
        address = FTableMgr.BytesToString(ref pkg.stGetRecvingInfoRes.szAddress);
        mailAddress = FTableMgr.BytesToString(ref pkg.stGetRecvingInfoRes.szEMailAddr);

        // Fired after every field is set, so listeners such as the panel read the new values.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_User_Address_Update, null, null);

        return false;
    }
}
