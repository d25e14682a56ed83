/*
 * Sends the player's choice of whether others may observe them and applies the server's reply.
 * Instance is set by InstanceInit and cleared on destroy. The response handler is registered in
 * Start and removed in OnDestroy. A successful reply updates FGlobalMiscData.IsAllowLook and fires
 * an asynchronous event so listeners can refresh.
 */
using UnityEngine;
using protocol;

public class FSettingMgr : MonoBehaviour
{

    private static FSettingMgr mInstance;
    public static FSettingMgr Instance
    {
        get { return mInstance; }
    }
    //-------------------------------------------------------------------------------------------------------
    void Start()
    {
        RegisterMsgHandle();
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
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCsRoleSetOBFlagRsp,HandleLookSwitchRsp);
    }

    void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCsRoleSetOBFlagRsp, HandleLookSwitchRsp);
    }
    public void HandleLookSwitchReq(bool isAllow)
    {
        CSRoleSetOBFlagReq req = new CSRoleSetOBFlagReq();
        // The flag forbids observation, so allowing maps to the NO value and disallowing to YES.
        req.chOBForBidFlag = isAllow ? (sbyte)((int)COMMON_OB_FLAG.COMMON_OB_FLAG_NO) : (sbyte)((int)COMMON_OB_FLAG.COMMON_OB_FLAG_YES);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsRoleSetOBFlagReq, req);
        FFileLogger.Log("ObleRoLookNetMgr::HandleLookSwitchReq() chOBForBidFlag:" + req.chOBForBidFlag);
    }

    bool HandleLookSwitchRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // A wrong id or a null body is logged and ignored.
        if (msgID != (int)MsgID.MsgIDCsRoleSetOBFlagRsp || null == pkg)
        {
            FFileLogger.LogError("invalid msg rsp, msgId=" + (MsgID)msgID);
            return false;
        }

        CSRoleSetOBFlagRsp rsp = pkg.stRoleSetOBFlagRsp;
        // A nonzero error shows its message and leaves IsAllowLook and listeners untouched.
        if (rsp.iErrNo != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iErrNo), 2.0f, 0, 0);
            return false;
        }

        // Observation is allowed when the server's current forbid flag is NO.
        FGlobalMiscData.Instance.IsAllowLook = (rsp.chCurrOBForBidFlag == (byte)COMMON_OB_FLAG.COMMON_OB_FLAG_NO);
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.KG_LETME_LOOK_SWITCH_RESP, null, null); 
        return true;
    }
}
