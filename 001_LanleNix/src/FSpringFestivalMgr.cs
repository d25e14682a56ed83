/*
 * Singleton for the festival activity's network traffic and cached state. Every request goes out
 * as the same request message type with a different operation code, and two response handlers
 * registered in InstanceInit receive the replies. The activity-detail reply is cached, used to
 * update the global flag for whether today's gifts are all collected, and announced with an event.
 * The reward reply for a red-packet claim is announced with an event and, for two item ids, also
 * pushed as an award popup. Instance stays null until InstanceInit runs and is cleared again on
 * destroy.
 */
using System;
using UnityEngine;
using protocol;

public class FSpringFestivalMgr : MonoBehaviour
{
    //强指针
    static FSpringFestivalMgr mInstance;
    //数据详情
    protocol.CSNewyearActivityRsp actDetail;

    public bool springPanelShowed = false;

    static public FSpringFestivalMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    void OnDestroy()
    {
        mInstance = null;
        UnRegisterMsgHandle();
    }

    public void ClearAllData()
    {
        
    }

    public void InstanceInit()
    {
        RegisterMsgHandle();
        // Instance is null until this runs, so callers such as the panel's OnEnable need this to
        // have been called first.
        mInstance = this;
    }

    #region MSG_HANDLE
    private void RegisterMsgHandle()
    {
        //协议序 31 获取活动详情 响应
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_RSP, HandleGetActivityDetailRsp);
        //协议序 32 获取礼包内容 响应
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REWARD_RSP, HandleGiftContentRsp);
    }

    private void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_RSP, HandleGetActivityDetailRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REWARD_RSP, HandleGiftContentRsp);
    }

    //获得详情请求
    //协议序 31 “获取活动详情”请求
    public void HandleGetActivityDetailReq()
    {
        protocol.CSNewyearActivityReq pkg = new protocol.CSNewyearActivityReq();
        pkg.chOp = (sbyte)(protocol.NewyearOp_Cfg.NEWYEAR_OP_LOGIN);
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REQ, pkg);
        FFileLogger.Log("FSpringFestivalMgr::HandleGetActivityDetailReq(), chOp:NewyearOp_Cfg");
    }
    //领取红包请求
    //协议序 31 “获取活动详情”请求
    public void HandleGetRedPacketReq()
    {
        protocol.CSNewyearActivityReq pkg = new protocol.CSNewyearActivityReq();
        pkg.chOp = (sbyte)(protocol.NewyearOp_Cfg.NEWYEAR_OP_GET_GIFT);
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REQ, pkg);
        FFileLogger.Log("FSpringFestivalMgr::HandleGetActivityDetailReq(), chOp:NewyearOp_GetGift");
    }
    //领取礼包请求
    //协议序 31 “获取活动详情”请求
    public void HandleGetGiftReq(int giftID)
    {
        protocol.CSNewyearActivityReq pkg = new protocol.CSNewyearActivityReq();
        pkg.chOp = (sbyte)(protocol.NewyearOp_Cfg.NEWYEAR_OP_GET_GIFTPACK);
        // Only the gift-pack claim fills the request body, with the chosen pack id; the other two
        // operations send only chOp.
        pkg.stDataReq.stNewyearGetGiftpacks = new NewyearGetGiftpackReq();
        pkg.stDataReq.stNewyearGetGiftpacks.iGiftpacksId = giftID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REQ, pkg);
        FFileLogger.Log("FSpringFestivalMgr::HandleGetActivityDetailReq(), chOp:NewyearOp_GetGiftpack");
    }

    //后端返回数据
    //协议序 31 获取活动详情 响应
    protected bool HandleGetActivityDetailRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        FFileLogger.Log("FSpringFestivalMgr::HandleGetActivityDetailRsp()");

        // Returns false on every path, including after successful handling.
        if (msgID != (ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_RSP)
        {
            return false;
        }
        if (pkg == null || pkg.stNewyearActivityRsp == null)
        {
            FFileLogger.LogError("FSpringFestivalMgr::HandleGetActivityDetailRsp() pkg.stNewyearActivityRsp");
            return false;
        }

        protocol.CSNewyearActivityRsp rsp = pkg.stNewyearActivityRsp;
        // A nonzero error code shows its matching table text as a tip, but only while the festival
        // is open.
        if(rsp.iEno != 0)
        {
            if(IsSpringFestivalOpen())
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2.0f);
            }
            // For this code the reply still carries data, so it is cached and processed like a
            // success; other errors keep the previous cache but still fire the event.
            if(rsp.iEno == -20004)//已经领过了
            {
                actDetail = pkg.stNewyearActivityRsp;//设置详情数据
                CheckTodayAllGet();
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP, null, null);
            return false;
        }
        actDetail = pkg.stNewyearActivityRsp;//设置详情数据
        CheckTodayAllGet();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVT_FESTIVAL_GET_ACTIVITY_DETAIL_RSP, null, null);
        return false;
    }

    void CheckTodayAllGet()
    {
        if (actDetail == null)
        {
            return;
        }
        // Starts as true only when the day's red-packet state is not 1, then each non-null entry
        // among the first iGiftpacksCount packs must also not be 1; e.g. day state 2 with pack
        // states 2, 1, 2 gives false.
        bool bIsTodayAllGet = (actDetail.bTheDayGiftState != 1);
        for (int i = 0, icount = actDetail.iGiftpacksCount; i < icount; ++i)
        {
            if (actDetail.astGiftpacks[i] == null)
            {
                continue;
            }
            bIsTodayAllGet = bIsTodayAllGet && (actDetail.astGiftpacks[i].bGiftpacksState != 1);
        }
        FGlobalMiscData.IsSpringGiftAllGet = bIsTodayAllGet;
    }

    //后端返回数据
    //协议序	32	领取礼包内容 响应
    protected bool HandleGiftContentRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        FFileLogger.Log("FSpringFestivalMgr::HandleGiftContentRsp()");

        if (msgID != (ushort)protocol.MSGTYPE.MSG_NEWYEAR_ACTIVITY_REWARD_RSP)
        {
            return false;
        }
        if (pkg == null || pkg.stNewyearActivityRewardRsp == null)
        {
            FFileLogger.LogError("FSpringFestivalMgr::HandleGetActivityDetailRsp() pkg.stNewyearActivityRsp");
            return false;
        }

        protocol.CSNewyearActivityRewardRsp rsp = pkg.stNewyearActivityRewardRsp;
        // Only the red-packet operation is handled; any other chOp returns false without an event.
        switch (rsp.chOp)
        {
            case (sbyte)protocol.NewyearOp_Cfg.NEWYEAR_OP_GET_GIFT:
                //得到领取的东西，比如红包或者奖品，及数目
                if(rsp.stDataRsp == null || rsp.stDataRsp.stNewyearGetGift == null)
                {
                    return false;
                }
                // The panel listens for this event and shows the received item; the popup below is
                // added only for ids 1000 and 1001, each with its own title string.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVT_FESTIVAL_GET_GIFT_RSP, rsp.stDataRsp.stNewyearGetGift, null);
                if (rsp.stDataRsp.stNewyearGetGift.iID == 1000)
                {
                    FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(FTableMgr.Instance.GetPopMsgStr(700640),rsp.stDataRsp.stNewyearGetGift));
                }
                if (rsp.stDataRsp.stNewyearGetGift.iID == 1001)
                {
                    FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(FTableMgr.Instance.GetPopMsgStr(700641), rsp.stDataRsp.stNewyearGetGift));
                }
                break;

            default:
                break;
        }
        return false;
    }

    #endregion

    public bool IsSpringFestivalOpen()
    {
        // The open state comes entirely from the activity manager's check for the SpringFestival
        // activity.
        if (FGameRoot.Instance.idipActiveMgr.CheckActiveState(WFActivityType.SpringFestival, 0))
        {
            return true;
        }
        return false;
    }

    public void ShowSpringPanel()
    {
        if (IsSpringFestivalOpen())
        {
            FFrontEndHUD.Instance.SpringFestivalPanel.Show();        
        }
    }

    public protocol.CSNewyearActivityRsp GetActDetail()
    {
        return actDetail;
    }

    public DateTime getDateTime()
    {
        UInt32 unixTimeStamp = FGlobalPlayerData.Instance.NowServerTime;
        DateTime startTime = DateTime.MinValue;
        // The Unix epoch is converted to local time first, so adding the server's seconds gives a
        // local date and time; e.g. 86400 seconds lands one day after the local epoch.
        startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        DateTime dt = startTime.AddSeconds(unixTimeStamp);
        return dt;
    }
}
