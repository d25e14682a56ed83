/*
 * Turns server error replies into player-facing messages and error codes into text. When the
 * message manager delivers a CS_CODE_RES packet, HandleErrMsgResRsp logs it and hands the code to
 * ShowErrCode. ShowErrCode first cancels any message waits listed for that code in errCodeCancels,
 * then picks a popup: a tip, a re-login prompt, or a quit prompt. The static ErrCodeToString and
 * PVPErrCodeToString overloads need no instance; they pick a range or enum, map each known value
 * to a number, and look up that number's text with FTableMgr.GetPopMsgStr. Handlers are registered
 * in Start and removed in OnDestroy, so replies arrive only while the component is alive.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;
public class FErrorMsg : MonoBehaviour
{
    /// <summary>
    /// Serves both as a key in errCodeCancels and as a case label in ShowErrCode, so the two stay
    /// in step.
    /// </summary>
    private const int ERR_MSDK_LOGIN_EXPIRED = 11046;

    // check if some waiter needs to quit when receive an error mse
    public Dictionary<int, ushort[]> errCodeCancels = new Dictionary<int, ushort[]>();

    #region singleton

    /// <summary>
    /// Holds no static field of its own: it returns whatever FGameRoot.Instance.ErrMsgManager
    /// points at, so it depends on FGameRoot being set up.
    /// </summary>
    public static FErrorMsg Instance
    {
        get
        {
            return FGameRoot.Instance.ErrMsgManager;

        }
    }

    #endregion

    #region unity methods

    void Start()
    {
        // Dictionary.Add throws on a duplicate key, so this assumes Start runs once per component,
        // as Unity does.
        errCodeCancels.Add(ERR_MSDK_LOGIN_EXPIRED, new ushort[] { 19, 13, 128, 204 });
        RegisterMsgHandle();
    }

    void OnDestroy()
    {
        // Passes the same method group used in RegisterMsgHandle, so the registered delegate can
        // be matched for removal.
        UnRegisterMsgHandle();
    }

    #endregion

    private void RegisterMsgHandle()
    {
        // Every CS_CODE_RES packet from the server is routed to HandleErrMsgResRsp for as long as
        // this component exists.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_MSG.CS_CODE_RES, HandleErrMsgResRsp);
    }

    private void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_MSG.CS_CODE_RES, HandleErrMsgResRsp);
    }

    private bool HandleErrMsgResRsp(ushort msgId, ref CSMsgBody pkg)
    {
        if (msgId == (ushort)CS_MSG.CS_CODE_RES)
        {
            CSCodeRes csRes = pkg.stCSCodeRes;
            // If a packet has no CSCodeRes body, it is skipped with no log and no popup.
            if (csRes != null)
            {
                // The message IDs are only logged; only iCode decides what the player sees.
                FDebug.LogWarning("MsgError MsgId=" + csRes.iMsgID + ",MsgSubId=" + csRes.iMsgSubID);
                ShowErrCode(csRes.iCode);
            }
        }
        // Returns false on every path, whether or not a popup was shown.
        return false;
    }

    /// <summary>
    /// Runs in two independent steps: it cancels waits for codes found in errCodeCancels, then
    /// shows UI by switch. A code can take part in both, as ERR_MSDK_LOGIN_EXPIRED does. A code
    /// found only in the dictionary still cancels waits even if the switch falls to default.
    /// </summary>
    private void ShowErrCode(int code)
    {
        // this code need to quit some waiter
        if(errCodeCancels.ContainsKey(code))
        {
            for( int i=0; i < errCodeCancels[code].Length; ++i )
            {
                // Reads the array through the dictionary on each pass; entries are cancelled one
                // by one in array order.
                FNetMsgManager.Instance.CancelMsgWait( errCodeCancels[code][i] );
            }
        }

        // The fifteen item, gift and redeem cases each show a TIPS popup. Their table numbers run
        // 252 to 266 in case order, and every one passes the same 2, 0, 0 arguments.
        switch (code)
        {
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_NOT_EXIST):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(252), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_NOT_ENOUGH):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(253), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_NOT_VALID):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(254), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_SKILL_EFFECT):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(255), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_ADDBUFF_ERR):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(256), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_ITEM.USE_ITEM_OBTAIN):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(257), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_POOR):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(258), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_NOT_EXIST):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(259), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_HOT_DIY):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(260), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_DIYNAME_ILLEGAL):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(261), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_FORM_UNLIMIT):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(262), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_GIFTFORM.SEND_GIFT_USE_ONCE):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(263), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_REDEEM.REEEM_CODE_INVALID):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(264), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_REDEEM.REEEM_CODE_FETCH_OUT):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(265), 2, 0, 0);
                break;
            case ((int)CSMSG_SUB_REDEEM.REEEM_CODE_FETCHED):
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(266), 2, 0, 0);
                break;

            // Example: code 11046 cancels waits for IDs 19, 13, 128 and 204. It then closes only
            // gcpConnection, not matchGCPConnection. Last, it shows an OK popup with text 700037
            // that leads to CallBack_ReLoadQQ.
            case ERR_MSDK_LOGIN_EXPIRED:
                //关闭所有GCP网络监测
                if (FGameRoot.Instance.gcpConnection != null)
                {
                    // The null check allows for the connection never having been made.
                    FGameRoot.Instance.gcpConnection.CloseConnection();
                }

                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700037), POPMSG_TYPE.OK, null, CallBack_ReLoadQQ);
                break;
            // 连接GSSVR失败
            case ((int)GLOBALERR.GATESVR_CONNECT_FAILED):
                //关闭所有GCP网络监测
                if (FGameRoot.Instance.gcpConnection != null)
                {
                    FGameRoot.Instance.gcpConnection.CloseConnection();
                }
                if (FGameRoot.Instance.matchGCPConnection != null)
                {
                    FGameRoot.Instance.matchGCPConnection.CloseConnection();
                }
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700038), POPMSG_TYPE.OK, null, CallBack_QUIT);
                break;
            // 建立加密连接失败
            case ((int)GLOBALERR.KEYEXCHANGE_FAILED):
                //关闭所有GCP网络监测
                if (FGameRoot.Instance.gcpConnection != null)
                {
                    FGameRoot.Instance.gcpConnection.CloseConnection();
                }
                if (FGameRoot.Instance.matchGCPConnection != null)
                {
                    FGameRoot.Instance.matchGCPConnection.CloseConnection();
                }
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700039), POPMSG_TYPE.OK, null, CallBack_QUIT);
                break;
            default:
                // Any code not listed above shows nothing to the player and only writes an error
                // log line.
                FDebug.LogError("Error Code: " + code.ToString());
                break;
        }
    }

    /// <summary>
    /// Ignores the confirmed flag. It sets isMSDKReLogin, logs out of MSDK, resets the network
    /// manager and clears user info. It then marks the player as logged out before loading the
    /// Level_Login scene, so that state is cleared before the scene switch.
    /// </summary>
    void CallBack_ReLoadQQ(bool confirmed)
    {
        FGlobalMiscData.Instance.isMSDKReLogin = true;
        MSDK.Instance.logout();
        FNetMsgManager.Instance.OnLogout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        Application.LoadLevel("Level_Login");
    }

    void CallBack_QUIT(bool confirmed)
    {
        // Ignores the confirmed flag and asks Unity to quit the app, which has no effect inside
        // the editor.
        Application.Quit();
    }

    #region static

    /// <summary>
    /// Routes by numeric range. Codes from -30035 to -30001 inclusive are treated as
    /// LoginErrorReasonDef values. Codes between the PVP_MATCH_ENO_ISLOGIN and
    /// PVP_MATCH_ENO_SVR_ERR_3 enum values, both inclusive, go to the PVP dispatcher, so the enums'
    /// numbering decides which codes arrive there. Anything else comes back as its decimal string
    /// with no lookup.
    /// </summary>
    public static string ErrCodeToString(int code)
    {
        if (code >= -30035
            && code <= -30001)
        {
            // The explicit cast picks the enum overload below rather than recursing into this int
            // overload.
            return ErrCodeToString((LoginErrorReasonDef)code);
        }
        else if (code >= (int)PVPReqMatchErrorDef.PVP_MATCH_ENO_ISLOGIN
            && code <= (int)PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_3)
        {
            return PVPErrCodeToString(code);
        }
        return code.ToString();
    }

    /// <summary>
    /// Maps each known login failure to a popup-table number, then does one GetPopMsgStr lookup at
    /// the end. Example: MAX_ROLE_NUM sets strCode to 794, bUnkown stays false, and the text of
    /// entry 794 is returned.
    /// </summary>
    public static string ErrCodeToString(LoginErrorReasonDef code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        // Set only by the default case; it stops the table lookup, so strCode 0 is never looked up
        // for an unknown value.
        bool bUnkown = false;
        switch (code)
        {
            case LoginErrorReasonDef.MSDK_LOGIN_EXPIRED:
                //QQ|腾讯微博票据过期,请重新登录.
                strCode = 798;
                break;
            case LoginErrorReasonDef.MSDK_LOGIN_TIME_INVALID:
                //调用MSDK的登录接口失败. 有可能是微信,QQ,腾讯微博未安装,或者各自未登录导致的.
                strCode = 823;
                break;
            case LoginErrorReasonDef.MAX_ROLE_NUM:
                //角色数已达最大值，无法创建新角色.
                strCode = 794;
                break;
            case LoginErrorReasonDef.ROLE_EXIST:
                //角色名字已存在, 不可创建.
                strCode = 795;
                break;
            case LoginErrorReasonDef.ROLE_NAME_TOO_LONG:
                //用户上传的角色的名字太长了,请重新选择名字.
                strCode = 796;
                break;
            case LoginErrorReasonDef.ROLE_NAME_INVALID_STRING:
                //角色的名字不合法,请使用正确的角色名字.
                strCode = 797;
                break;
            case LoginErrorReasonDef.ROLE_NAME_EMPTY_STRING:
                //角色的名字为空字符串,请使用正确的角色名字.
                strCode = 799;
                break;
            case LoginErrorReasonDef.ROLE_NAME_SENSIVE_STRING:
                //角色的名字里有敏感字符串,请使用正确的角色名字.
                strCode = 800;
                break;
            case LoginErrorReasonDef.ROLE_NAME_UTF8_ERROR:
                //角色的名字里存在不是3字符的字符串,请使用正确的角色名字.
                strCode = 801;
                break;
            case LoginErrorReasonDef.ROLE_NAME_LEN_TOO_SHORT:
                //角色的名字太短,不到两个字的固定字段,请使用正确的角色名字.
                strCode = 802;
                break;
            case LoginErrorReasonDef.ROLE_NAME_LEN_TOO_LONG:
                //角色的名字太长,朝向了6个字符的固定
                strCode = 803;
                break;
            case LoginErrorReasonDef.IMEI_BAN:
                //手机IMEI被BAN
                strCode = 804;
                break;
            case LoginErrorReasonDef.MAC_BAN:
                //手机MAC被BAN
                strCode = 805;
                break;
            case LoginErrorReasonDef.ROLE_BAN:
                //角色被BAN
                strCode = 806;
                break;
            case LoginErrorReasonDef.ROLE_FORBIT_LOGIN:
                //角色被停止登陆
                strCode = 807;
                break;
            case LoginErrorReasonDef.CLIENT_VERSION_ERROR:
                //客户端版本不对
                strCode = 808;
                break;
            case LoginErrorReasonDef.CLIENT_RES_SVN_ERROR:
                //客户端资源版本不对
                strCode = 809;
                break;
            case LoginErrorReasonDef.CLIENT_NEW_RES_IN_PATCH_ERROR:
                //客户端的新资源所在的补丁不对
                strCode = 810;
                break;
            case LoginErrorReasonDef.GET_KICK_RECON_KEY_FAILED:
                //客户端请求踢掉已登录角色时,获取congkey失败
                strCode = 811;
                break;
            case LoginErrorReasonDef.KICK_ROLE_FAILED:
                //客户端请求踢掉已登录角色时,踢角色失败
                strCode = 812;
                break;
            case LoginErrorReasonDef.CANNOT_FIND_ROLE_INFO:
                //客户端登录/请求创建角色时, 找不到role_info
                strCode = 813;
                break;
            case LoginErrorReasonDef.IVALID_LOGIN_CREATE_TYPE:
                //客户端登录/请求创建角色时, 服务器找不到客户端请求类型(公有/私有)所在的流程
                strCode = 814;
                break;
            case LoginErrorReasonDef.NEW_ROLE_FLAG_LEGACY:
                //登录的时候，判定new_role_flag标志位不合法
                strCode = 815;
                break;
            case LoginErrorReasonDef.CLIENT_TAP_IDIP_IMEI:
                //客户端被IDIP封杀IMEI
                strCode = 816;
                break;
            case LoginErrorReasonDef.CLIENT_TAP_IDIP_URS:
                //客户端被IDIP封杀URS
                strCode = 817;
                break;
            case LoginErrorReasonDef.CLIENT_TAP_IDIP_ROLE:
                //客户端被IDIP封杀Role
                strCode = 818;
                break;
            case LoginErrorReasonDef.QUERY_BANROLE:
                //查询封禁状态失败
                strCode = 819;
                break;
            case LoginErrorReasonDef.QUERY_BANIMEI:
                //查询IMEI封禁状态失败
                strCode = 820;
                break;
            case LoginErrorReasonDef.LOGIN_SERVER_ALL_CONNECTED:
                //登录服务器人满
                strCode = 821;
                break;
            case LoginErrorReasonDef.UNVALID_LOGINWAY:
                //角色登入方式无效
                strCode = 822;
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                bUnkown = true;
                // For a value not named in the enum, ToString returns its number, so the caller
                // still gets a readable string.
                rtn = code.ToString();
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }
        return rtn;
    }

    /// <summary>
    /// Tests five ranges in order and returns the first match. The first four ranges exclude their
    /// upper bound, which is the sentinel member ending in X. The server-error range includes
    /// PVP_MATCH_ENO_SVR_ERR_3. A code that falls in no range is logged and returned as digits.
    /// </summary>
    public static string PVPErrCodeToString(int code)
    {
        if (code >= (int)PVPReqMatchErrorDef.PVP_MATCH_ENO_ISLOGIN
            && code < (int)PVPReqMatchErrorDef.PVP_MATCH_ENO_XXXXXX)
        {
            // Casting the int chooses the overload for that enum, and each overload holds its own
            // code-to-table mapping.
            return PVPErrCodeToString((PVPReqMatchErrorDef)code);
        }
        else if (code >= (int)PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_SUCCEED
            && code < (int)PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_XXXXX)
        {
            return PVPErrCodeToString((PVPMatchResultErrorDef)code);
        }
        else if (code >= (int)PVPInviteErroref.PVP_INVITE_SENDER_NOT_EXIST
            && code < (int)PVPInviteErroref.PVP_INVITE_XXXXXX)
        {
            return PVPErrCodeToString((PVPInviteErroref)code);
        }
        else if (code >= (int)GetFriendOnlineErroref.GET_FRIEND_ONLINE_LIST_SUCCEED
            && code < (int)GetFriendOnlineErroref.GET_FRIEND_ONLINE_LIST_XXXXX)
        {
            return PVPErrCodeToString((GetFriendOnlineErroref)code);
        }
        else if (code >= (int)PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_1
            && code <= (int)PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_3)
        {
            return PVPErrCodeToString((PVPSvrErrorDef)code);
        }
        FDebug.LogError("Unkown ErrCode=" + code);
        return code.ToString();
    }

    /// <summary>
    /// Covers match-request errors; the known values map to table entries 832 to 836 through one
    /// lookup after the switch.
    /// </summary>
    public static string PVPErrCodeToString(PVPReqMatchErrorDef code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_ISLOGIN:
                {
                    strCode = (int)PVPReqMatchErrorDef.PVP_MATCH_ENO_ISLOGIN;
                }
                break;
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_ISMATCHING:
                {
                    strCode = 832;
                }
                break;
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_GPS_INVALID:
                {
                    strCode = 833;
                }
                break;
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_FIGHTINTG:
                {
                    strCode = 834;
                }
                break;
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_PARAM_INVALID:
                {
                    strCode = 835;
                }
                break;
            case PVPReqMatchErrorDef.PVP_MATCH_ENO_SVR_ERR:
                {
                    strCode = 836;
                }
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                bUnkown = true;
                rtn = code.ToString();
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }
        return rtn;
    }

    /// <summary>
    /// Covers match results; the named values map to entries 837 to 841, and the lookup after the
    /// switch runs unless the default case was taken.
    /// </summary>
    public static string PVPErrCodeToString(PVPMatchResultErrorDef code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            // A success value also goes through this error table and gets text 837.
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_SUCCEED:
                {
                    strCode = 837;
                }
                break;
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_INTIME:
                {
                    strCode = 838;
                }
                break;
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_GPS_INVALID:
                {
                    strCode = 839;
                }
                break;
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_PARAM_INVALID:
                {
                    strCode = 840;
                }
                break;
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_MATCHSVR_OFFLINE:
                {
                    rtn = "MATCH_ENO_RESULT_MATCHSVR_OFFLINE";
                }
                break;
            case PVPMatchResultErrorDef.PVP_MATCH_ENO_RESULT_SVR_ERR:
                {
                    strCode = 841;
                }
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                bUnkown = true;
                rtn = code.ToString();
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }
        return rtn;
    }

    /// <summary>
    /// Covers the thirteen named invite errors, from both the sender side and the reply side. They
    /// map in case order to entries 855 to 867.
    /// </summary>
    public static string PVPErrCodeToString(PVPInviteErroref code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            case PVPInviteErroref.PVP_INVITE_SENDER_NOT_EXIST:
                strCode = 855;
                break;
            case PVPInviteErroref.PVP_INVITE_SENDER_HAS_INVITED:
                strCode = 856;
                break;
            case PVPInviteErroref.PVP_INVITE_SENDER_ON_PVPING:
                strCode = 857;
                break;
            case PVPInviteErroref.PVP_INVITE_SENDER_GPS_INVALID:
                strCode = 858;
                break;
            case PVPInviteErroref.PVP_INVITE_SENDER_SVR_ERROR:
                strCode = 859;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLY_NOT_OPEN:
                strCode = 860;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLEY_NOT_EXIST:
                strCode = 861;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLY_EXPIRED:
                strCode = 862;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLY_ON_PVPPING:
                strCode = 863;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLY_GPS_INVALID:
                strCode = 864;
                break;
            case PVPInviteErroref.PVP_INVITE_REPLY_SVR_ERROR:
                strCode = 865;
                break;
            case PVPInviteErroref.PVP_INVITE_SENDER_RECEIVER_NOT_FRIENDS:
                strCode = 866;
                break;
            case PVPInviteErroref.PVP_INVITE_RECEIVER_ONTHELINE:
                strCode = 867;
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                rtn = code.ToString();
                bUnkown = true;
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }

        return rtn;
    }

    /// <summary>
    /// Covers the online-friend-list results, including success, which map to entries 852, 853 and
    /// 854.
    /// </summary>
    public static string PVPErrCodeToString(GetFriendOnlineErroref code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            case GetFriendOnlineErroref.GET_FRIEND_ONLINE_LIST_SUCCEED:
                strCode = 852;
                break;
            case GetFriendOnlineErroref.GET_FRIEND_ONLINE_LIST_VALIUE_INVALID:
                strCode = 853;
                break;
            case GetFriendOnlineErroref.GET_FRIEND_ONLINE_LIST_SYSTEM_ERROR:
                strCode = 854;
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                rtn = code.ToString();
                bUnkown = true;
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }

        return rtn;
    }

    /// <summary>
    /// Covers the three server errors in the range PVPErrCodeToString(int) includes at both ends;
    /// they map to entries 849 to 851.
    /// </summary>
    public static string PVPErrCodeToString(PVPSvrErrorDef code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            case PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_1:
                strCode = 849;
                break;
            case PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_2:
                strCode = 850;
                break;
            case PVPSvrErrorDef.PVP_MATCH_ENO_SVR_ERR_3:
                strCode = 851;
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                bUnkown = true;
                rtn = code.ToString();
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }
        return rtn;
    }

    /// <summary>
    /// Maps role-data transfer errors to entries 842 to 848. ErrCodeToString(int) never routes
    /// here, so only a direct call reaches it.
    /// </summary>
    public static string TranferRoleErrCodeToString(TransferRoleDataErrorDef code)
    {
        string rtn = string.Empty;
        int strCode = 0;
        bool bUnkown = false;
        switch (code)
        {
            case TransferRoleDataErrorDef.Transfer_Role_Data_INTIME:
                strCode = 842;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_FORMAT_OVERTIME:
                strCode = 843;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_REVERTED:
                strCode = 844;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_NOROLE:
                strCode = 845;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_IN_MATCH_SVR:
                strCode = 846;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_LOGINED:
                strCode = 847;
                break;
            case TransferRoleDataErrorDef.Transfer_Role_Data_COPYING:
                strCode = 848;
                break;
            default:
                FDebug.LogError("Unkown ErrCode=" + code);
                bUnkown = true;
                rtn = code.ToString();
                break;
        }
        if (bUnkown == false)
        {
            rtn = FTableMgr.Instance.GetPopMsgStr(strCode);
        }

        return rtn;
    }

    #endregion
}
