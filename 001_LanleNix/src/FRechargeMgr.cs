/*
 * Tracks the player's in-app purchases of diamonds, week cards, month cards and platform VIP, and
 * keeps currency, card and VIP-gift state in step with server messages. Handlers registered in
 * Start receive resource notifications, pay-related replies, VIP info changes and VIP gift flags,
 * write the values into FGlobalPlayerData and fire lobby events. A purchase is staged first:
 * HandleBuyDiamondReq, HandleBuyDiamondReqCalsaria or HandlePayPlatVip store its kind in
 * curRechargeType along with the start time, and the SDK result later arrives in
 * GHanlePaymentResult or MidasCallback. Those results go to HandleRechargeSuccess or
 * HandleRechargeFail, which pick the follow-up server request from curRechargeType and then reset
 * it to 0, so staging must come before the SDK call. For cards, HandlePayChargeStart sends a start
 * request, a charge-info reply of a request type stages the purchase, and the payment result sends
 * a finish or quit request.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// A MonoBehaviour, so its network handlers follow Start and OnDestroy, and all purchase state
/// lives in these instance fields.
/// </summary>
public class FRechargeMgr : MonoBehaviour
{
    /// <summary>
    /// Kind of purchase in progress: 1 week card, 2 month card, 4 platform VIP, 3 diamonds. Any
    /// value other than 1, 2 and 4, including the reset value 0, takes the diamond branch in
    /// HandleRechargeSuccess and HandleRechargeFail.
    /// </summary>
    private int curRechargeType;
    /// <summary>
    /// Diamond count of the pending purchase; passed to RemovePayCashReward on success and cleared
    /// there together with curRechargeType.
    /// </summary>
    private int curPayGemNum;
    /// <summary>
    /// Points at the week-card entry of rechargeList, set by RefreshRechargeData; its num and rmb
    /// feed HandleBuyDiamondReq when a week-card request reply arrives. Stays null until a
    /// week-type row has been loaded.
    /// </summary>
    private FRechargeInfo weekCard;
    /// <summary>
    /// Month-card entry of rechargeList, set and used the same way as weekCard.
    /// </summary>
    private FRechargeInfo monthCard;
    /// <summary>
    /// RealTime.time at the moment a purchase was staged; the payment callbacks subtract it to get
    /// the time the payment took.
    /// </summary>
    private float startPayTime;

    /// <summary>
    /// Rebuilt from the Android diamond table by RefreshRechargeData; GetRechargeList hands out
    /// this same instance.
    /// </summary>
    public List<FRechargeInfo> rechargeList = new List<FRechargeInfo>();

    public static int IOS_WEEKCARD_RMB = 6;
    public static int IOS_MONTHCARD_RMB = 30;

    /// <summary>
    /// Unscaled time at which a gem refresh was requested after a diamond purchase, or -1 when none
    /// is pending. HandleResNotify measures the delay on the next diamond update and puts it back
    /// to -1, so only that first update is reported.
    /// </summary>
    private float sendRefreshGemReqTime = -1;

    /// <summary>
    /// One gift status per VIP level, index 0 for the first level. Set to 1 before each flag
    /// request and overwritten by HandleVipGiftFlagRes.
    /// </summary>
    [HideInInspector]
    public sbyte[] vipFlag = new sbyte[50];

    public bool canJoinSpecialMp = false;

    public bool canJoinSpecialMpWechat = false;

    public bool canJoinSpecialMpBank = false;
    /// <summary>
    /// Discount type and URL from the quality-query reply, decoded from byte arrays.
    /// </summary>
    public string specialMpType = string.Empty;
    public string specialMpUrl = string.Empty;

    /// <summary>
    /// Resets per-session state: every VIP gift flag to 1 and the recharge list emptied. weekCard
    /// and monthCard keep pointing at their old entries until RefreshRechargeData runs again.
    /// </summary>
    public void InstanceInit()
    {
        for (int i = 0; i < vipFlag.Length; i++)
        {
            vipFlag[i] = 1;
        }

        rechargeList.Clear();
    }

    /// <summary>
    /// Handlers live from Start to OnDestroy; DetachNetEvent removes the same four message handlers
    /// and clears the payment callback.
    /// </summary>
    void Start()
    {
        AttachNetEvent();
    }

    void OnDestroy()
    {
        DetachNetEvent();
    }

    /// <summary>
    /// GMSDK holds a single payment delegate, so this assignment replaces any earlier one, and
    /// DetachNetEvent sets it back to null.
    /// </summary>
    private void AttachNetEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)YSMsgType.YS_MSG_RSP_NTF, HandleResNotify);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)YSMsgType.YS_MSG_VIP_INFO_CHANGE_RES, HandleVipInfoChangeRes);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)YSMsgType.YS_MSG_PAY_RELATED_RSP, HandlePayRelatedRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_FLAG_RSP, HandleVipGiftFlagRes);

		GMSDK.Instance.onPaymengCallback = GHanlePaymentResult;
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_RSP_NTF, HandleResNotify);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_PAY_RELATED_RSP, HandlePayRelatedRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_VIP_INFO_CHANGE_RES, HandleVipInfoChangeRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_FLAG_RSP, HandleVipGiftFlagRes);

		GMSDK.Instance.onPaymengCallback = null;
    }
    /// <summary>
    /// Applies each resource entry of a notification. The amounts are absolute, so they replace the
    /// stored gold, diamond and currency values, and each change fires its own event. Null entries
    /// and unknown resource types are skipped.
    /// </summary>
    private bool HandleResNotify(UInt16 msgID, ref CSMsgBody pkg)
    {
        CSResNotify body = pkg.stResNotify;

        if (body == null)
        {
            FDebug.Log("HandleResNotify res is null");
            return false;
        }

        for (int i = 0; i < body.astOneRes.Length; i++)
        {
            CSOneResNotify one = body.astOneRes[i];

            if (one != null)
            {
                switch ((YSResType)one.chResType)
                {
                    case YSResType.YS_RES_TYPE_GOLD:
                        FGlobalPlayerData.Instance.Gold = one.iResNum;
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.GOLD_NUM_CHANED, one.iResNum);
                        break;
                    case YSResType.YS_RES_TYPE_DIAMOND:
                        FGlobalPlayerData.Instance.Diamond = one.iResNum;

                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.DIAMOND_NUM_CHANED, one.iResNum);

                        // Only set after a diamond purchase success. For example, set at 100.0 s
                        // with the diamond update arriving at 101.5 s: 1.5 is uploaded and the
                        // marker returns to -1.
                        if (sendRefreshGemReqTime > 0)
                        {
                            float elapsedTime = Time.unscaledTime - sendRefreshGemReqTime;
                            FGlobalMiscData.Instance.BeaconUploadUpdateDia(elapsedTime);
                            sendRefreshGemReqTime = -1;
                        }
                        break;
                    case YSResType.YS_RES_TYPE_PVP_FORCE:
                        FGlobalPlayerData.Instance.PVPMoney = one.iResNum;
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.PVPMONEY_NUM_CHANGED, one.iResNum);
                        break;
                    case YSResType.YS_RES_TYPE_CHLG_FORCE:
                        FGlobalPlayerData.Instance.ChlgMoney = one.iResNum;
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.CHLGMONEY_NUM_CHANGED, one.iResNum);
                        break;
                    case YSResType.YS_RES_TYPE_GUILD_FORCE:
                        FGlobalPlayerData.Instance.GuildMoney = one.iResNum;
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameInfoDataEventDefs.GUILDMONEY_NUM_CHANGED, one.iResNum);
                        break;
                    default:
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sends a pay-related request of the given type, adding the login pay token as bytes when one
    /// exists. needWait is passed inverted as the last SendMsgToServer argument.
    /// </summary>
    private void HandlePayRelatedReq(int type, bool needWait)
    {
        CSPayRelatedReq req = new CSPayRelatedReq();

        req.bType = (byte)type;

        if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
        {
            req.szPayToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)YSMsgType.YS_MSG_PAY_RELATED_REQ, req, null, false, false, !needWait);
    }

    /// <summary>
    /// Checks whether a card may be bought and, if so, asks the server to start the purchase. Type
    /// 2 (month card) is refused while more than 3 days remain and type 1 (week card) while more
    /// than 1 day remains; any other type returns false without a message. For example,
    /// MonthCardLeftDay 4 shows message 166 and returns false, while 3 proceeds and returns true.
    /// </summary>
    public bool HandlePayChargeStart(int rechargeType)
    {
        if (rechargeType == 2)
        {
            if (FGlobalPlayerData.Instance.MonthCardLeftDay > 3)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(166), 2f, 0f, 0f);
                return false;
            }
        }
        else if (rechargeType == 1)
        {
            if (FGlobalPlayerData.Instance.WeekCardLeftDay > 1)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(166), 2f, 0f, 0f);
                return false;
            }
        }
        else
        {
            return false;
        }

        // A popup is opened before the request is sent.
        FPopMsgMgr.Instance.Show(2f, string.Empty);

        CSPayRelatedReq req = new CSPayRelatedReq();
        req.bType = (byte)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO;

        if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
        {
            req.szPayToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
        }
        // The charge sub-block is created before its type is set; the finish and quit requests
        // build it the same way.
        req.stReqInfo.stCharge = new PayChargeInfo();

        if (rechargeType == 2)
        {
            req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_START_KABACARD;
        }
        else
        {
            req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_START_WEEKCARD;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)(YSMsgType.YS_MSG_PAY_RELATED_REQ), req);

        FFileLogger.Log("[FRechargeMgr]::HandlePayChargeStart: rechargeType = " + rechargeType);
        return true;
    }

    /// <summary>
    /// Tells the server a card payment finished. Only types 1 and 2 send anything; other values do
    /// nothing.
    /// </summary>
    private void HandlePayChargeSuccess(int rechargeType)
    {
        if (rechargeType == 2 || rechargeType == 1)
        {
            CSPayRelatedReq req = new CSPayRelatedReq();
            req.bType = (byte)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO;

            if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
            {
                req.szPayToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
            }
            req.stReqInfo.stCharge = new PayChargeInfo();

            if (rechargeType == 2)
            {
                req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_FINISH_KABACARD;
            }
            else
            {
                req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_FINISH_WEEKCARD;
            }

            FNetMsgManager.Instance.SendMsgToServer((ushort)(YSMsgType.YS_MSG_PAY_RELATED_REQ), req);

            FFileLogger.Log("[FRechargeMgr]::HandlePayChargeSuccess: rechargeType = " + rechargeType);
        }
    }

    /// <summary>
    /// Sends the platform VIP update request after a VIP payment; Update may resend it with type 4.
    /// </summary>
    private void HandlePayPlatVipSuccess(int rechargeType)
    {
		FFileLogger.Log("[FRechargeMgr]::HandlePayPlatVipSuccess PlatVip Step2　type = " + rechargeType);
        CSUpdateQQPlatVIPReq req = new CSUpdateQQPlatVIPReq();
        if(req == null)
        {
            return;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)(YSMsgType.YS_MSG_UPDATE_PLATFORM_VIP_REQ), req);
    }

    /// <summary>
    /// Seconds since the last platform VIP resend. Update adds frame time and sets it back to 0
    /// after each send.
    /// </summary>
    private float timer = 0;
    private float curPayPrice = 0;

    /// <summary>
    /// Number of platform VIP resends done. Starting at 20 keeps Update quiet until
    /// HandleRechargeSuccess sets it to 0 for a VIP payment.
    /// </summary>
    private int sendTimes = 20;
    /// <summary>
    /// After a platform VIP success, resends the update every 30 seconds up to three times:
    /// sendTimes goes 0, 1, 2, 3, and then the sendTimes&lt;3 check fails. The timer keeps growing
    /// while no resend is due.
    /// </summary>
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >=30&&sendTimes<3)
        {
            timer = 0;
            sendTimes++;
            HandlePayPlatVipSuccess(4);
        }
    }

    /// <summary>
    /// Builds the same request as HandlePayPlatVipSuccess; only the log text differs.
    /// </summary>
    private void HandlePayPlatVipFail(int rechargeType)
    {
        FFileLogger.Log("[FRechargeMgr]::HandlePayPlatVipFail PlatVip Step2　type = " + rechargeType);
        CSUpdateQQPlatVIPReq req = new CSUpdateQQPlatVIPReq();
        if (req == null)
        {
            return;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)(YSMsgType.YS_MSG_UPDATE_PLATFORM_VIP_REQ), req);
    }

    /// <summary>
    /// Tells the server a card payment was abandoned, using the quit type that matches the card.
    /// Types other than 1 and 2 send nothing.
    /// </summary>
    private void HandlePayChargeQuit(int rechargeType)
    {
        if (rechargeType == 2 || rechargeType == 1)
        {
            CSPayRelatedReq req = new CSPayRelatedReq();
            req.bType = (byte)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO;

            if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
            {
                req.szPayToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
            }
            req.stReqInfo.stCharge = new PayChargeInfo();

            if (rechargeType == 2)
            {
                req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_QUIT_KABACARD;
            }
            else
            {
                req.stReqInfo.stCharge.bType = (byte)PAY_CHARGE_TYPE.PAY_CHARGE_QUIT_WEEKCARD;
            }

            FNetMsgManager.Instance.SendMsgToServer((ushort)YSMsgType.YS_MSG_PAY_RELATED_REQ, req);

            FFileLogger.Log("[FRechargeMgr]::HandlePayChargeQuit: rechargeType = " + rechargeType);
        }
    }

    /// <summary>
    /// Handles every pay-related reply. A nonzero error shows its table message only when the table
    /// gives it a nonzero pop type. Charge-info replies are routed by reason: none updates card
    /// state, have-card records the days left, and overtime or any other reason shows message
    /// 310003 or 310004.
    /// </summary>
    private bool HandlePayRelatedRes(UInt16 msgID, ref CSMsgBody pkg)
    {
        CSPayRelatedRes body = pkg.stPayRelatedRes;

        if (body == null)
        {
            FFileLogger.Log("[FRechargeMgr]::HandlePayRelatedRes res is null");
            return false;
        }

        if (body.iErrNo != 0)
        {
            FFileLogger.Log("[FRechargeMgr]::HandlePayRelatedRes res iEno=" + body.iErrNo);
            if (FTableMgr.Instance.GetPopMsgType(body.iErrNo) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(body.iErrNo), 2f, 0f, 0f);
            }
            return false;
        }

        if (body.bType == (int)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO && body.stRespInfo != null && body.stRespInfo.stCharge != null)
        {
            FFileLogger.Log("[FRechargeMgr]::HandlePayRelatedRes res reason=" + body.stRespInfo.stCharge.bReason + " type=" + body.stRespInfo.stCharge.bType);

            switch ((PAY_CHARGE_REASON_TYPE)body.stRespInfo.stCharge.bReason)
            {
                case PAY_CHARGE_REASON_TYPE.PAY_CHARGE_REASON_NONE:
                    HandlePayChargeResult(body.stRespInfo.stCharge.bType, body.stRespInfo.stCharge.bLeftDay, body.stRespInfo.stCharge.dwWCardEndTime, body.stRespInfo.stCharge.dwMCardEndTime);
                    break;
                case PAY_CHARGE_REASON_TYPE.PAY_CHARGE_REASON_HAVE_CARD:
                    HandleReasonCardOwned(body.stRespInfo.stCharge.bType, body.stRespInfo.stCharge.bLeftDay);
                    break;
                case PAY_CHARGE_REASON_TYPE.PAY_CHARGE_REASON_OVERTIME:
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(310003), 2f, 0f, 0f);
                    break;
                default:
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(310004), 2f, 0f, 0f);
                    break;
            }
        }
        else if (body.bType == (int)Pay_Related_Type.PAY_RELATED_TYPE_QUERY_QUALITY)
        {
            // Each flag compares a byte field. Qualified needs the value 1, while the WeChat and
            // bank flags are true when their fields are 0.
            canJoinSpecialMp = (body.stRespInfo.stQueryQualityRsp.chQualified==1);
            canJoinSpecialMpWechat = (body.stRespInfo.stQueryQualityRsp.chWXPay == 0);
            canJoinSpecialMpBank = (body.stRespInfo.stQueryQualityRsp.chKJPay==0);
            specialMpType = FTableMgr.BytesToString(ref body.stRespInfo.stQueryQualityRsp.szDiscounttype);
            specialMpUrl = FTableMgr.BytesToString(ref body.stRespInfo.stQueryQualityRsp.szDiscounturl);
            FFileLogger.Log("HandlePayRelatedRes PAY_RELATED_TYPE_QUERY_QUALITY: " + canJoinSpecialMp+"    "+ canJoinSpecialMpWechat+"   "+canJoinSpecialMpBank+"   "+specialMpType+"   "+specialMpUrl);
        }

        return false;
    }

    /// <summary>
    /// Applies a charge-info reply by its operation type. Request types stage a card purchase
    /// through HandleBuyDiamondReq, which records type 1 or 2 in curRechargeType, and store the
    /// days left and the end time; if the card entry was never loaded, only a log line is written.
    /// Finish types store the new days and end time and show a purchase popup unless isAppleReview
    /// is set.
    /// </summary>
    private void HandlePayChargeResult(int opaType, int leftDay, uint wCardEndTime = 0, uint mCardEndTime = 0)
    {
        switch ((PAY_CHARGE_TYPE)opaType)
        {
            case PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_WEEEKCARD:
                if (weekCard != null)
                {
                    HandleBuyDiamondReq(weekCard.num, weekCard.rmb * 10, 1);
                    FGlobalPlayerData.Instance.WeekCardLeftDay = leftDay;
                    FGlobalPlayerData.Instance.WeekCardEndTime = wCardEndTime;
                }
                else
                {
                    FFileLogger.Log("[FRechargeMgr]::HandlePayChargeResult weekCard  is null");
                }
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_KABACARD:
                if (monthCard != null)
                {
                    HandleBuyDiamondReq(monthCard.num, monthCard.rmb * 10, 2);
                    FGlobalPlayerData.Instance.MonthCardLeftDay = leftDay;
                    FGlobalPlayerData.Instance.MonthCardEndTime = mCardEndTime;
                }
                else
                {
                    FFileLogger.Log("[FRechargeMgr]::HandlePayChargeResult monthCard  is null");
                }
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_FINISH_WEEKCARD:
                FGlobalPlayerData.Instance.WeekCardLeftDay = leftDay;
                FGlobalPlayerData.Instance.WeekCardEndTime = wCardEndTime;

                if (!FGlobalMiscData.Instance.isAppleReview)
                {
                    FPopMsgMgr.Instance.Show(FPopMsgID.CARD_WEEK_BUY_TIPS, POPMSG_TYPE.OK);
                }
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_FINISH_KABACARD:
                FGlobalPlayerData.Instance.MonthCardLeftDay = leftDay;
                FGlobalPlayerData.Instance.MonthCardEndTime = mCardEndTime;
                if (!FGlobalMiscData.Instance.isAppleReview)
                {
                    FPopMsgMgr.Instance.Show(FPopMsgID.CARD_MONTH_BUY_TIPS, POPMSG_TYPE.OK);
                }
                break;

            case PAY_CHARGE_TYPE.PAY_CHARGE_QUIT_WEEKCARD:
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_QUIT_KABACARD:
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_FINISH_BOTH_CARD:
                // Buying both cards adds 6 and 29 to the current day counts instead of taking
                // leftDay. For example, 2 and 5 days become 8 and 34, while the end times come
                // from the reply.
                FGlobalPlayerData.Instance.WeekCardLeftDay += 6;
                FGlobalPlayerData.Instance.MonthCardLeftDay += 29;

                FGlobalPlayerData.Instance.WeekCardEndTime = wCardEndTime;
                FGlobalPlayerData.Instance.MonthCardEndTime = mCardEndTime;

                if (!FGlobalMiscData.Instance.isAppleReview)
                {
                    FPopMsgMgr.Instance.Show(FPopMsgID.CARD_WEEK_MONTH_BUY_TIPS, POPMSG_TYPE.OK);
                }
                break;
            default:
                break;
        }

        FFileLogger.Log("[FRechargeMgr]::HandlePayChargeResult opaType" + opaType.ToString() + " leftDay:" + leftDay.ToString());

        // Fired after every operation type, including quit and unknown ones, so the card UI
        // refreshes on each charge-info reply.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_ChargeCard_Refresh, null);
    }

    /// <summary>
    /// The server reports the card as already owned: stores the days left and shows message 310001
    /// for a week card or 310002 for a month card. Other types only log.
    /// </summary>
    private void HandleReasonCardOwned(int opaType, int leftDay)
    {
        switch ((PAY_CHARGE_TYPE)opaType)
        {
            case PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_WEEEKCARD:
                FGlobalPlayerData.Instance.WeekCardLeftDay = leftDay;
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(310001), 2f, 0f, 0f);
                break;
            case PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_KABACARD:
                FGlobalPlayerData.Instance.MonthCardLeftDay = leftDay;
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(310002), 2f, 0f, 0f);
                break;
            default:
                break;
        }
        FFileLogger.Log("[FRechargeMgr]::HandleReasonCardOwned opaType" + opaType.ToString() + " leftDay:" + leftDay.ToString());
    }

    /// <summary>
    /// For a failed iOS card request, a have-card reason first stores the days left. Any reason
    /// other than none then stages a plain diamond purchase for the card's diamonds.
    /// HandleBuyDiamondReq gets no type here, so curRechargeType becomes 3 and the result takes the
    /// diamond branch. Returns true only when a card entry was staged.
    /// </summary>
    private bool HandleIOSBuyCardFail(int opaType, int rspResaon, int leftDay)
    {
        if (rspResaon == (int)PAY_CHARGE_REASON_TYPE.PAY_CHARGE_REASON_HAVE_CARD)
        {
            switch (opaType)
            {
                case (int)PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_WEEEKCARD:
                    FGlobalPlayerData.Instance.WeekCardLeftDay = leftDay;
                    break;
                case (int)PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_KABACARD:
                    FGlobalPlayerData.Instance.MonthCardLeftDay = leftDay;
                    break;
            }
        }

        if (rspResaon != (int)PAY_CHARGE_REASON_TYPE.PAY_CHARGE_REASON_NONE)
        {
            if (opaType == (int)PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_WEEEKCARD && weekCard != null)
            {
                HandleBuyDiamondReq(weekCard.num, weekCard.rmb * 10);
                return true;
            }
            else if (opaType == (int)PAY_CHARGE_TYPE.PAY_CHARGE_REQUEST_KABACARD && monthCard != null)
            {
                HandleBuyDiamondReq(monthCard.num, monthCard.rmb * 10);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds rechargeList from the Android diamond table in row order, one entry per row. Week
    /// and month rows are also kept in weekCard and monthCard; when several rows share a type, the
    /// last one wins.
    /// </summary>
    public void RefreshRechargeData()
    {
        rechargeList.Clear();

        tdrStruct.ResAndroidDiamondCfg record = null;
        for (int i = 0; i < FTableMgr.Instance.androidDiamondCfg.Count; i++)
        {
            record = FTableMgr.Instance.androidDiamondCfg.GetRecord(i);

            rechargeList.Add(new FRechargeInfo(record.iRMB, record.iBaseNum, 0, record.iType));

            if (record.iType == (int)PURCHASE_CARD_TYPE.PURCHASE_CARD_TYPE_WEEK)
            {
                weekCard = rechargeList[rechargeList.Count - 1];
            }
            if (record.iType == (int)PURCHASE_CARD_TYPE.PURCHASE_CARD_TYPE_MONTH)
            {
                monthCard = rechargeList[rechargeList.Count - 1];
            }
        }
    }

    /// <summary>
    /// Returns the live list, so callers also see a later Clear and refill by RefreshRechargeData.
    /// </summary>
    public List<FRechargeInfo> GetRechargeList()
    {
        return rechargeList;
    }

    /// <summary>
    /// Stages a purchase without contacting the server or the SDK: records the type, the diamond
    /// count and the start time. The default type maps to 3, the diamond branch;
    /// HandlePayChargeResult passes 1 or 2 for cards.
    /// </summary>
    public void HandleBuyDiamondReq(int diaNnum, int iosPayNum = 0, int rechargeType = (int)PAY_CHARGE_TYPE.PAY_CHARGE_NONE)
    {
        if (rechargeType != (int)PAY_CHARGE_TYPE.PAY_CHARGE_NONE)
        {
            curRechargeType = rechargeType;
        }
        else
        {
        curRechargeType = 3;
        }

        curPayGemNum = diaNnum;
        startPayTime = RealTime.time;
    }

    /// <summary>
    /// Marks the pending purchase as platform VIP (4) before handing off to the Midas payment, so
    /// the result handler that runs next takes the VIP branch.
    /// </summary>
    public void HandlePayPlatVip(QQVIPPayType type)
    {
		FFileLogger.Log("[FRechargeMgr]::HandlePayPlatVip PlatVip Step1　type = " + type);
        
        curRechargeType = 4;
        MidasMessage.Instance.PayQQVip(type);
    }

    /// <summary>
    /// Handles a Midas payment result. It always hides the wait popup, and with a non-null result
    /// it uploads the result type, error code and elapsed time. Errors run the failure path and
    /// show message 169, a cancel runs the failure path with no message, a payment return runs the
    /// success path, and a product-list return rebuilds rechargeList. Other types change nothing.
    /// </summary>
    private void MidasCallback(MidasCallBackInfo info)
    {
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        if (info != null)
        {
            float elapsedRealTime = RealTime.time - startPayTime;           
            FGlobalMiscData.Instance.BeaconUploadPayInfo(info.type, info.extErrorCode, elapsedRealTime);

            switch ((MidasPayResultType)info.type)
            {
                case MidasPayResultType.PAY_ERROR:
                case MidasPayResultType.PAY_INIT_ERROR:
                    HandleRechargeFail();
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(169), 2f, 0f, 0f);
                    break;
                case MidasPayResultType.PAY_CANCEL:
                    HandleRechargeFail();
                    break;
                case MidasPayResultType.PAY_RET:
                    HandleRechargeSuccess(true);
                    break;
                case MidasPayResultType.REQUEST_MP_RET:
                    RefreshRechargeData();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the follow-up for the staged purchase: a finish request for cards, or a VIP update
    /// with the resend counter reset for platform VIP. For anything else it removes the matching
    /// pay-cash reward, starts the gem refresh timer and asks the server for a gem update.
    /// Afterwards the type and the gem count are cleared, so a second success without new staging
    /// takes the diamond branch with 0 diamonds.
    /// </summary>
    private void HandleRechargeSuccess(bool isTrue)
    {
        FFileLogger.Log("[FRechargeMgr]::HandleRechargeSuccess res curRechargeType=" + curRechargeType);
        switch (curRechargeType)
        {
            case 1:
                HandlePayChargeSuccess(curRechargeType);
                break;
            case 2:
                HandlePayChargeSuccess(curRechargeType);
                break;
            case 4:
                sendTimes = 0;
                timer = 0;
                HandlePayPlatVipSuccess(curRechargeType);
                break;
            default:
                RemovePayCashReward(curPayGemNum);
                sendRefreshGemReqTime = Time.unscaledTime;
                HandlePayRelatedReq((int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE, false);
                break;
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_ChargeCard_Refresh, null);

        curRechargeType = 0;
        curPayGemNum = 0;
        return;
    }

    /// <summary>
    /// Removes the VIP store activity argument for this amount only when the activity manager
    /// reports the pay-cash reward state for it.
    /// </summary>
    private void RemovePayCashReward(int payNum)
    {
        if (FGameRoot.Instance.idipActiveMgr.CheckPayCashRewardState(payNum))
        {
            FGameRoot.Instance.idipActiveMgr.RemoveActivityArg(WFActivityType.WF_ACTIVITY_TYPE_VIP_STORE, payNum);
        }
    }

    /// <summary>
    /// Counterpart of HandleRechargeSuccess for failed or cancelled payments. Cards send a quit
    /// request, platform VIP sends the update anyway, and diamonds ask for a gem update without
    /// starting the timer. Only curRechargeType is cleared; curPayGemNum keeps its value until the
    /// next staging.
    /// </summary>
    private void HandleRechargeFail()
    {
        FFileLogger.Log("[FRechargeMgr]::HandleRechargeFail res curRechargeType=" + curRechargeType);
        switch (curRechargeType)
        {
            case 1:
                HandlePayChargeQuit(curRechargeType);
                break;
            case 2:
                HandlePayChargeQuit(curRechargeType);
                break;
            case 4:
                HandlePayPlatVipFail(curRechargeType);
                break;
            default:
                HandlePayRelatedReq((int)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE, false);
                break;
        }
        curRechargeType = 0;
    }

    /// <summary>
    /// On confirmation, ends the session in this order: login flag off, connection closed, relogin
    /// flag set, SDK logout, stored users cleared, network manager logout, and then the login scene
    /// loads. Declining does nothing.
    /// </summary>
    private void OnLoginExpiryCallBack(bool confirmed)
    {
        if (confirmed)
        {
            FGlobalMiscData.Instance.isLogin = false;
            FGameRoot.Instance.gcpConnection.CloseConnection();
            FGlobalMiscData.Instance.isMSDKReLogin = true;
            MSDK.Instance.logout();
            MSDKUserMgr.Instance.ClearUserInfos();
            FNetMsgManager.Instance.OnLogout();
            Application.LoadLevel("Level_Login");
        }
    }

    ///////////VIP//////////////////
    private bool HandleVipInfoChangeRes(UInt16 msgID, ref CSMsgBody pkg)
    {
        // On success, stores the VIP level and the total recharge (iSaveGem) and refreshes the VIP
        // UI. Errors show the table message when it has a pop type.
        CSVipInfoChangeRsp body = pkg.stVipInfoChangeRsp;

        if (body == null)
        {
            FDebug.Log("HandleVipInfoChangeRes is null!!!");
            return false;
        }

        int errCode = body.iEno;

        if (errCode == 0)
        {
            FGlobalPlayerData.Instance.VipLevel = body.iLevel;
            FGlobalPlayerData.Instance.Totalrecharge = body.iSaveGem;

            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_VIPInfo_Refresh, null);
        }
        else
        {
            if (FTableMgr.Instance.GetPopMsgType(body.iEno) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(body.iEno), 2f, 0f, 0f);
            }
        }
        return false;
    }

    /// <summary>
    /// Sets every flag to 1 before asking the server, so all levels read as 1 until the reply
    /// arrives.
    /// </summary>
    public void HandleVipGiftFlagReq()
    {
        for (int i = 0; i < vipFlag.Length; i++)
        {
            vipFlag[i] = 1;
        }

        CSUsrVipGiftFlagReq req = new CSUsrVipGiftFlagReq();
        req.ullGid = FGlobalPlayerData.Instance.PlayerGid;
        FNetMsgManager.Instance.SendMsgToServer((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_FLAG_REQ, req);
    }

    /// <summary>
    /// Copies the server's gift statuses for the first min(50, iVipLevel) levels and sets the rest
    /// to 0. For example, iVipLevel 5 fills indexes 0 to 4 from szVipGiftStatus and zeroes 5 to 49;
    /// a level above 50 is capped at 50.
    /// </summary>
    private bool HandleVipGiftFlagRes(UInt16 msgID, ref CSMsgBody pkg)
    {
        CSUsrVipGiftFlagRsp body = pkg.stUsrVipGiftFlagRsp;

        if (body == null)
        {
            FFileLogger.Log("[FRechargeMgr]::HandleVipGiftFlagRes is null");
            return false;
        }

        if (body.iErrNo != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(body.iErrNo) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(body.iErrNo), 2f, 0f, 0f);
            }
            return false;
        }

        int resCnt = Mathf.Min(vipFlag.Length, body.iVipLevel);

        for (int i = 0; i < resCnt; i++)
        {
            vipFlag[i] = body.szVipGiftStatus[i];
        }

        for (int j = resCnt; j < vipFlag.Length; j++)
        {
            vipFlag[j] = 0;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_VIPGift_Refresh, null);

        return false;
    }

    /// <summary>
    /// The reply handler is removed and re-added before the request is sent, and
    /// HandleVipGiftGetRes removes it on arrival, so it is attached only while a claim is pending.
    /// </summary>
    public void HandleVipGiftGetReq(int vip)
    {
        CSUsrVipGiftGetReq req = new CSUsrVipGiftGetReq();
        req.iVipLevel = vip;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_GET_RSP, HandleVipGiftGetRes);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_GET_RSP, HandleVipGiftGetRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_GET_REQ, req);
    }

    private bool HandleVipGiftGetRes(UInt16 msgID, ref CSMsgBody pkg)
    {
        // Unregistered before any check, so null and error replies also detach the handler.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)YSMsgType.YS_MSG_USR_VIP_GIFT_GET_RSP, HandleVipGiftGetRes);

        CSUsrVipGiftGetRsp body = pkg.stUsrVipGiftGetRsp;

        if (body == null)
        {
            FFileLogger.Log("[FRechargeMgr]::HandleVipGiftGetRes is null");
            return false;
        }

        if (body.iErrNo != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(body.iErrNo) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(body.iErrNo), 2f, 0f, 0f);
            }
            return false;
        }

        // Each gem item in the reward shows its own diamond popup with that item's count, and
        // other items get no popup. Message 171 and the success event follow for every successful
        // reply.
        for (int i = 0; i < body.iItemCount; i++)
        {
            if (body.astItemInfo[i].dwResID == (uint)ItemType.ITEM_TYPE_GEM)
            {
                FGameRoot.Instance.popUIMgr.PushUI(new FPopUIDiamondFlaunt(body.astItemInfo[i].wNum));
            }
        }
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(171), 2f, 0f, 0f);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_VIPGift_GetSuc, null);
        return false;
    }
    #region 线上内购
    public void CheckAndShowSpecialMP()
    {
    }
    #endregion

    #region GMSDK

    /// <summary>
    /// Every branch hides the wait popup first. Success runs HandlePurchasePlugin before
    /// HandleRechargeSuccess; cancel, network error and any unexpected flag run the failure path.
    /// </summary>
    private void GHanlePaymentResult(GPayRetInfo result)
    {
        float elapsedRealTime = RealTime.time - startPayTime;

        switch (result.flag)
        {
            case eFlag.eFlag_Succ:
                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

                HandlePurchasePlugin(result);
                HandleRechargeSuccess(true);
                break;

            case eFlag.eFlag_BT_UserCancel:
                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

                HandleRechargeFail();
                break;
            case eFlag.eFlag_BT_NetworkError:
                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
                // The message includes curRechargeType before HandleRechargeFail clears it. For
                // example, a diamond purchase shows the text followed by [3].
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(169) + "[" + curRechargeType + "]",
                    2f, 0f, 0f);

                HandleRechargeFail();
                break;
            default:
                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
                HandleRechargeFail();
                GMSDKUtility.logAqua("FRechargeMgr", "GHanlePaymentResult", "unexpected errorcode = " + result.flag, false);
                break;
        }
    }

    /// <summary>
    /// Reports a diamond purchase to AppsFlyer and adds its points to DiamondPurchased; results
    /// with 0 or fewer points are ignored. The first-purchase event fires only while the total is
    /// still 0, that is, before the addition below.
    /// </summary>
    private void HandlePurchasePlugin(GPayRetInfo result)
    {
        if (result.point <= 0)
        {
            return;
        }
        if (FGlobalPlayerData.Instance.DiamondPurchased == 0)
        {
            HandleFirstPurchaseEvent();
        }

        string openid = MSDK.Instance.loginRetInfo.openid;
        GMSDK.Instance.sendAppsFlyerRichEvent("purchase", "open id,event_value_1,event_value_2,event_value_3", openid + ",diamond," + result.point + ",0");
        FGlobalPlayerData.Instance.DiamondPurchased += result.point;
    }

    /// <summary>
    /// Builds the first-purchase event from the active role's battle power, the battle power of the
    /// main-hand weapon and a stage label. Each value falls back to "0" when its data is missing,
    /// so the initial "unset" values are always replaced.
    /// </summary>
    private void HandleFirstPurchaseEvent()
    {
        string battlePower = "unset";
        string weaponLvl = "unset";
        string stageId = "unset";

        int mainRoleGID = FRoleManager.Instance.GetActiveRoleGID();
        FTempRoleData tempData = FRoleManager.Instance.FindSingleRoleData(mainRoleGID);
        if (tempData != null)
        {
            int bp = tempData.attrCalculator.BattlePower;
            battlePower = bp.ToString();
        }
        else
        {
            battlePower = "0";
        }

        // Get weapon
        PlayListDetail weaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (weaponInfo == null)
        {
            weaponLvl = "0";
        }
        else
        {
            FWeaponProp weaponData = StorageModule.Instance.GetWeaponInfo(weaponInfo.iMainHandID);
            if (weaponData != null)
            {
                int wp = FWeaponUtil.Instance.GetWeaponBattlePower(weaponData.weaponDetail, true);
                weaponLvl = wp.ToString();
            }
            else
            {
                weaponLvl = "0";
            }
        }

        // stage description
        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGameRoot.Instance.levelMgr.GetRoleMaxLevelId(FGlobalPlayerData.Instance.PlayerGid));
        if(subLevel == null)
        {
            stageId = "0";
        }
        else
        {
            // The stage label takes the id divided by 1000000 as its first number and the id mod
            // 1000 as its second. For example, subLevelId 3002015 gives "3-15 ". Elite stages use
            // requiredSubLevelID instead and add message 222 in brackets.
            int massionId = subLevel.subLevelId / 1000000;

            stageId = massionId.ToString() + "-";
            if (subLevel.isElite)
            {
                stageId = stageId + (subLevel.requiredSubLevelID % 1000 % 1000).ToString() + "[" + FTableMgr.Instance.GetPopMsgStr(222) + "] ";
            }
            else
            {
                stageId = stageId + (subLevel.subLevelId % 1000 % 1000).ToString() + " ";
            }

            // A difficulty label goes in front: message 241 for easy, 242 for common and 243 for
            // any other difficulty.
            if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_EASY)
            {
                stageId = FTableMgr.Instance.GetPopMsgStr(241) + " " + stageId;
            }
            else if (subLevel.levelDiffulty == ELevelDIF.LEVEL_DIF_COMM)
            {
                stageId = FTableMgr.Instance.GetPopMsgStr(242) + " " + stageId;
            }
            else
            {
                stageId = FTableMgr.Instance.GetPopMsgStr(243) + " " + stageId;
            }
        }
        
        string openid = MSDK.Instance.loginRetInfo.openid;
        GMSDK.Instance.sendAppsFlyerRichEvent("stage of 1st purchase", "open id,event_value_1,event_value_2,event_value_3",
            openid + "," + stageId + "," + battlePower + "," + weaponLvl);
    }

    /// <summary>
    /// Calsaria path: marks the purchase as a diamond buy and stores its amount and price before
    /// calling the SDK. The SDK result comes back through GHanlePaymentResult. The popup is shown
    /// with a duration of 0.
    /// </summary>
    public void HandleBuyDiamondReqCalsaria(string productID, int diaNnum = 0, float price = 0)
    {
        curRechargeType = 3;
        curPayGemNum = diaNnum;
        curPayPrice = price;
        startPayTime = RealTime.time;
        FPopMsgMgr.Instance.Show(0f, FTableMgr.Instance.GetPopMsgStr(167));

        // State is set before the SDK call because GHanlePaymentResult reads curRechargeType and
        // curPayGemNum when the result returns.
        GMSDK.Instance.buyItem(productID);
    }
    #endregion
}
