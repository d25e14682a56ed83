/*
 * Schedules the game's local device notifications through GMSDK whenever the app goes to the
 * background and cancels them all when it returns. PushAllLocationMessage clears every pending
 * notification first and then runs each scheduler in turn. A scheduler checks its own
 * preconditions, such as login state, the player's per-message push setting and a config record
 * with a non-empty title and content. It returns early, sometimes logging, when one fails. The
 * fire times come from the local clock, player stats, lottery timers or server Unix times, and
 * each scheduler hands its title, text and local DateTime to PushMsg, which turns the time into
 * epoch seconds for GMSDK.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;


public class FPushMsgManager : MonoBehaviour
{
    /// <summary>
    /// Resolved through FGameRoot rather than a static field, so it is only valid once FGameRoot
    /// exists and holds this component.
    /// </summary>
    public static FPushMsgManager Instance
    {
        get
        {
            return FGameRoot.Instance.pushMsgManager;
        }
    }

    /// <summary>
    /// 行动力间隔 6分钟
    /// </summary>
    public const int G_energyInterval = 6;

	/// <summary>
    /// 定向挑战点间隔 5分钟
    /// </summary>
	public const int G_attrpointInterval = 5;

	/// <summary>
    /// 推送通知有效天数
    /// </summary>
    public const int G_PushMsg_RegisterDays = 7;


    #region 消息ID定义

    /// <summary>
    /// 消息ID 1、行动力：用户的行动力充满N分钟时
    /// </summary>
    public const int G_MSGID_PowerStandby = 1;

    /// <summary>
    /// 消息ID 2、定向挑战点：用户的定向挑战点充满N分钟时
    /// </summary>
    public const int G_MSGID_AttrPoint = 2;

    /// <summary>
    /// 消息ID 3、中午开心赚能量光浇水：每日中午12点
    /// </summary>
    public const int G_MSGID_AtNoonPower = 3;

    /// <summary>
    /// 消息ID 4、晚上开心赚能量光浇水：每日晚上18点
    /// </summary>
    public const int G_MSGID_AtNightPower = 4;

    /// <summary>
    /// 消息ID 5、每日免费抽奖：次日免费抽奖时间到了
    /// </summary>
    public const int G_MSGID_FreeLottery = 5;

    /// <summary>
    /// 消息ID 6、王者挑战赛：活动开始前N分钟时
    /// </summary>
    public const int G_MSGID_AtChlgVS = 6;
    
    /// <summary>
	/// 消息ID 7、土星排行榜系统：APP的Icon会显示在APP Store的“推荐窗口”内，排行榜只开前N个小时。PUSH推送消息会在每天N点钟向玩家发送推送消息
	/// </summary>
	public const int G_MSGID_AtLM = 7;
	
    /// <summary>
    /// 消息ID 8、回归提醒：在用户上次退出游戏后未进入游戏的持续时间
    /// </summary>
    public const int G_MSGID_LossPlayer7 = 8;
    /// <summary>
    /// Ids 8, 9 and 10 are the 7-, 15- and 30-day return reminders. Their schedulers check only the
    /// config record, not login state or the player's push setting.
    /// </summary>
    public const int G_MSGID_LossPlayer15 = 9;
    public const int G_MSGID_LossPlayer30 = 10;
    #endregion


    /// <summary>
    /// Cancels every pending local notification before scheduling, so repeated pauses rebuild the
    /// full set instead of adding duplicates. A scheduler that returns early leaves its message
    /// unscheduled until the next pause.
    /// </summary>
    public void PushAllLocationMessage()
    {
        GMSDK.Instance.cancelAllLocalNotifications();

        PushMsgAtNightPower();

        PushMsgAtNoonPower();

        PushMsgAtPowerStandby();

        PushMsgAtFreeLottery();

        PushMsgAtAttrPoint();

        PushMsgAtChlgVS();

        PushMsgAtCompetition();

        PushMsgLossPlayer7Day();

        PushMsgLossPlayer15Day();

        PushMsgLossPlayer30Day();
    }


    /// <summary>
    /// 消息ID 3、中午开心赚能量光浇水：每日中午12点
    /// </summary>
    private void PushMsgAtNoonPower()
    {
        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_AtNoonPower) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_AtNoonPower);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNoonPower G_MSGID_AtNoonPower config is null.");
            return;
        }

        // Title and content are decoded from the config record's byte fields; if either is empty,
        // this message is not scheduled.
        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNoonPower G_MSGID_AtNoonPower config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNoonPower G_MSGID_AtNoonPower config Context is empty.");
            return;
        }

        System.DateTime tempTime;
        System.DateTime nowTime = DateTime.Now;
        // 遍历
        for (int i = 0; i < G_PushMsg_RegisterDays; i++)
        {
            // Today is skipped once its noon hour has started. At 13:05, days 1 to 6 get a notice
            // (six in all); at 09:00, today's noon is included, giving seven.
            if (i == 0)
            {
                if (nowTime.Hour >= 12)
                    continue;
            }

            tempTime = nowTime.AddDays(i);
            // Only the date part of the shifted time is kept, so every notice lands at exactly
            // 12:00:00 local time.
            DateTime time = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 12, 0, 0);
            PushMsg(szTitle, szContext, time);
        }
    }

    /// <summary>
    /// 消息ID 4、晚上开心赚能量光浇水：每日晚上18点
    /// </summary>
    private void PushMsgAtNightPower()
    {
        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_AtNightPower) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_AtNightPower);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNightPower G_MSGID_AtNightPower config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNightPower G_MSGID_AtNightPower config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtNightPower G_MSGID_AtNightPower config Context is empty.");
            return;
        }

        System.DateTime tempTime;
        System.DateTime nowTime = DateTime.Now;
        // 遍历
        for (int i = 0; i < G_PushMsg_RegisterDays; i++)
        {
            // Same seven-day pattern as the noon message but at 18:00. After 18:00 today is
            // skipped, leaving six notices.
            if (i == 0)
            {
                if (nowTime.Hour >= 18)
                    continue;
            }

            tempTime = nowTime.AddDays(i);
            DateTime time = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 18, 0, 0);
            PushMsg(szTitle, szContext, time);
        }
    }

    /// <summary>
    /// 消息ID 1、行动力：用户的行动力充满N分钟时
    /// </summary>
    private void PushMsgAtPowerStandby()
    {
        //未登录成功
        if (null == FGlobalPlayerData.Instance.AccountInfo)
        {
            return;
        }

        // A logged-in account must also have a non-empty OpenID; otherwise no energy notice is
        // scheduled. The same two login checks guard the lottery, challenge-point, challenge and
        // competition schedulers.
        if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID)))
        {
            return;
        }

        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_PowerStandby) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_PowerStandby);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtPowerStandby G_MSGID_PowerStandby config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtPowerStandby G_MSGID_PowerStandby config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtPowerStandby G_MSGID_PowerStandby config Context is empty.");
            return;
        }

        //检查时间
        int currentEnergy = FGlobalPlayerData.Instance.Energy;
        int maxEnergy = FGlobalPlayerData.Instance.Maxenergy;

        //行动力满
        if (currentEnergy >= maxEnergy)
        {
            return;
        }

        // Each missing point takes G_energyInterval minutes to refill, so 40 of 50 energy gives
        // (50 - 40) * 6 = 60 minutes from now.
        int timer = (maxEnergy - currentEnergy) * G_energyInterval;

        DateTime nowTime = DateTime.Now;
        // Rebuilding the time from its parts drops the sub-second part, so the fire time falls on
        // a whole second.
        DateTime time = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, nowTime.Hour, nowTime.Minute, nowTime.Second);
        time = time.AddMinutes(timer);
        PushMsg(szTitle, szContext, time);
    }

    /// <summary>
    /// 消息ID 5、每日免费抽奖：次日免费抽奖时间到了
    /// </summary>
    private void PushMsgAtFreeLottery()
    {
        //未初始化
        if (FGameRoot.HasInstance() == false || FGameRoot.Instance.lotteryMgr == null)
        {
            // The lottery manager is checked before login, and unlike the login checks below, its
            // absence is logged as an error.
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtFreeLottery lotteryMgr is null.");
            return;
        }

        //未登录成功
        if (null == FGlobalPlayerData.Instance.AccountInfo)
        {
            return;
        }

        if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID)))
        {
            return;
        }

        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_FreeLottery) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_FreeLottery);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtFreeLottery G_MSGID_FreeLottery config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtFreeLottery G_MSGID_FreeLottery config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtFreeLottery G_MSGID_FreeLottery config Context is empty.");
            return;
        }

        if (FGameRoot.Instance.lotteryMgr.lotTimer.Length <= 0)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtFreeLottery G_MSGID_FreeLottery lotTimer length = 0.");
            return;
        }

        // With no lottery info or no data rows, nothing is scheduled. Only the first entry of
        // lotTimer and of data is read below.
        if (FGameRoot.Instance.lotteryMgr.lotteryInfo == null || FGameRoot.Instance.lotteryMgr.lotteryInfo.data.Length <= 0)
        {
            return;
        }

        //有免费抽奖次数
        if (FGameRoot.Instance.lotteryMgr.lotTimer[0] > 0 && FGameRoot.Instance.lotteryMgr.lotteryInfo.data[0].iCount < FGameRoot.Instance.lotteryMgr.lotteryInfo.data[0].iNum)
        {
            //检查时间 计算到下次免费抽奖还有多少时间
            int timer = FGameRoot.Instance.lotteryMgr.lotTimer[0] / 60;

            // lotTimer[0] is treated as seconds and rounded up to whole minutes. For 125, the
            // quotient is 2 and the remainder 5, so timer becomes 3 and the notice fires three
            // minutes from now.
            if (FGameRoot.Instance.lotteryMgr.lotTimer[0] % 60 > 0)
            {
                timer++;
            }
            DateTime nowTime = DateTime.Now;
            DateTime time = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, nowTime.Hour, nowTime.Minute, nowTime.Second);
            time = time.AddMinutes(timer);
            PushMsg(szTitle, szContext, time);
        }
    }

    /// <summary>
    /// 消息ID 2、定向挑战点：用户的定向挑战点充满N分钟时
    /// </summary>
    private void PushMsgAtAttrPoint()
    {
        //未登录成功
        if (null == FGlobalPlayerData.Instance.AccountInfo)
        {
            return;
        }

        if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID)))
        {
            return;
        }

        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_AttrPoint) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_AttrPoint);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtAttrPoint G_MSGID_AttrPoint config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtAttrPoint G_MSGID_AttrPoint config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtAttrPoint G_MSGID_AttrPoint config Context is empty.");
            return;
        }

        //检查时间
        int currentAttrPoint = FGlobalPlayerData.Instance.AttrPoint;
        int maxAttrPoint = FGlobalPlayerData.Instance.MaxAttrPoint;

        //定向挑战点满
        if (currentAttrPoint >= maxAttrPoint)
        {
            return;
        }

        // Same rule as energy at G_attrpointInterval minutes per point, so 7 of 10 points gives
        // (10 - 7) * 5 = 15 minutes from now.
        int timer = (maxAttrPoint - currentAttrPoint) * G_attrpointInterval;

        DateTime nowTime = DateTime.Now;
        DateTime time = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, nowTime.Hour, nowTime.Minute, nowTime.Second);
        time = time.AddMinutes(timer);
        PushMsg(szTitle, szContext, time);
    }

    /// <summary>
    /// 消息ID 6、王者挑战赛：活动开始前N分钟时
    /// </summary>
    private void PushMsgAtChlgVS()
    {
        // Checked first because the gamble manager is needed for the end-time save just below.
        // That save runs before the login and push-setting checks, so it happens even when this
        // notification is off or the player is not logged in.
        if (FGameRoot.HasInstance() == false || FGameRoot.Instance.gamebleMgr == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS gamebleMgr is null.");
            return;
        }

        //同时存储下玩游戏王者挑战赛的时间
        FGameRoot.Instance.gamebleMgr.SaveMaxSignupEndTime();

        //未登录成功
        if (null == FGlobalPlayerData.Instance.AccountInfo)
        {
            return;
        }

        if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID)))
        {
            return;
        }

        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_AtChlgVS) == false)
        {
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_AtChlgVS);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS G_MSGID_AtChlgVS config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS G_MSGID_AtChlgVS config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS G_MSGID_AtChlgVS config Context is empty.");
            return;
        }

        string szContextTemp = string.Empty;
        System.DateTime time;
        CSMttRoundInfo neInfo = null;
        List<CSMttRoundInfo> sessions = FGameRoot.Instance.gamebleMgr.sessionsUnStart;

        // Each session in sessionsUnStart that is still in the NOT_START state gets its own
        // notice, so several upcoming rounds give several notices.
        for (int i = 0; i < sessions.Count; i++)
        {
            // The config content is a format string: {0} takes the round name and {1} the whole
            // minutes between sign-up end and round start. For example, times 1800 seconds apart
            // give 30.
            neInfo = sessions[i];

            //未开始
            if (neInfo.chRoundState == (int)ERoundState.EN_ROUND_STATE_NOT_START)
            {
                //还剩多少分钟开始
                szContextTemp = string.Format(
                    szContext,
                    FTableMgr.BytesToString(ref neInfo.szRoundName),
                    (neInfo.iRoundStartTime - neInfo.iSignupEndTime) / 60);

                // dt_1970 is the Unix epoch expressed in local time, so adding the sign-up end
                // timestamp gives the local moment sign-up closes. That moment is when the notice
                // fires.
                System.DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
                //得到
                time = dt_1970.AddSeconds(neInfo.iSignupEndTime);

                PushMsg(szTitle, szContextTemp, time);
            }
        }
    }
    /// <summary>
    /// Schedules a notice for each daily open time of every competition listed in lmDetailDic, from
    /// the current server time up to that competition's end time. Unlike most schedulers, each
    /// early return here is logged, with the disabled-setting case at info level.
    /// </summary>
    private void PushMsgAtCompetition()
    {
        if (FGameRoot.HasInstance() == false || FGameRoot.Instance.competitionMgr == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtCompetition competitionMgr is null.");
            return;
        }

        //未登录成功
        if (null == FGlobalPlayerData.Instance.AccountInfo)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtCompetition AccountInfo is null.");
            return;
        }

        if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID)))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtCompetition szOpenID is null.");
            return;
        }

        //检查玩家配置
        if (FGlobalMiscData.GetIsPushMsg(G_MSGID_AtLM) == false)
        {
            FFileLogger.Log("[FPushMsgManager]:PushMsgAtCompetition G_MSGID_AtLM is false.");
            return;
        }

        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_AtLM);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtCompetition G_MSGID_AtLM config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContext = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS G_MSGID_AtChlgVS config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContext))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgAtChlgVS G_MSGID_AtChlgVS config Context is empty.");
            return;
        }

        string szContextTemp = string.Empty;
        System.DateTime time;

        // 小游戏推送.
        LmCommCfg tempCfg = null;
        Dictionary<int, LmDetail> lmDetailDic = FGameRoot.Instance.competitionMgr.lmDetailDic;
        // <PlayId, LmCommCfg>
        Dictionary<int,LmCommCfg> lmCfgDic = FGameRoot.Instance.competitionMgr.lmCfgDic;
        // Only ids present in both dictionaries are scheduled; an id missing from lmCfgDic is
        // logged and skipped. The content's {0} takes the competition name.
        foreach (int id in lmDetailDic.Keys)
        {
            if (lmCfgDic.ContainsKey(id) == false)
            {
                FFileLogger.LogError("FPushMsgManager::PushMsgAtCompetition() key is error, key:" + id);
                continue;
            }

            tempCfg = lmCfgDic[id];
            szContextTemp = string.Format(
                    szContext,
                    FTableMgr.BytesToString(ref tempCfg.szLmName));

            // Server time, not the device clock, decides which open times have already passed. It
            // is read as Unix seconds and made local through the epoch, as in PushMsgAtChlgVS.
            uint serTime = FGlobalPlayerData.Instance.NowServerTime;

            System.DateTime serDT = System.DateTime.MinValue;
            System.DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
            serDT = dt_1970.AddSeconds(serTime);

            // 转换为北京时间
            System.DateTime beitZeroTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(serDT.Year, serDT.Month, serDT.Day,0,0,0));
            // Treating the server date's midnight as UTC, converting it to local time and
            // subtracting 8 hours gives midnight of that date in UTC+8, as a local time. On a
            // UTC+8 device it stays 00:00; on a UTC+0 device it becomes 16:00 of the previous day.
            beitZeroTime = beitZeroTime.AddHours(-8);

            // dwEndTime is likewise Unix seconds turned into local time, and it bounds both the
            // day loop and each open time.
            System.DateTime endTime = dt_1970.AddSeconds(tempCfg.dwEndTime);

            //   推送时间 = 每天的开始时间 - 预留推送时间(5-10分)
            // 从当前时间开始. 到这次的结束时间
            while (beitZeroTime <= endTime)
            {
                // Each step open time is a number of seconds after that UTC+8 midnight; for
                // example, 72000 is 20:00 in UTC+8. A time before serDT skips only that step,
                // while a time after endTime ends the loop over the rest of that day's steps.
                for (int i = 0; i < tempCfg.astStepOpenTime.Length; i++)
                {
                    time = beitZeroTime.AddSeconds(tempCfg.astStepOpenTime[i].dwDayBeginTime);

                    // 小游戏已经开始.
                    if (time < serDT)
                        continue;

                    // 本次小游戏已经结束
                    if (time > endTime)
                        break;

                    PushMsg(szTitle, szContextTemp, time);
                }
                // Moves to the next UTC+8 midnight; the outer loop stops once that midnight passes
                // endTime.
                beitZeroTime = beitZeroTime.AddDays(1);
            }
        }
    }

    /// <summary>
	/// 消息ID 8、回归提醒 第七天通知
	/// </summary>
	private void PushMsgLossPlayer7Day()
    {
        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_LossPlayer7);

        // The return reminders have no login or push-setting checks, so they are scheduled on
        // every pause whenever the config record is valid.
        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer7Day G_MSGID_LossPlayer7 config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContx = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer7Day G_MSGID_LossPlayer7 config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContx))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer7Day G_MSGID_LossPlayer7 config Context is empty.");
            return;
        }

        DateTime nowTime = DateTime.Now;
        DateTime targetTime = nowTime.AddDays(7);
        // Fires at 20:00 local time on the date seven days ahead, whatever the current time of
        // day. A pause on the 3rd at 23:30 gives the 10th at 20:00.
        DateTime time = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 20, 0, 0);
        PushMsg(szTitle, szContx, time);
    }

    /// <summary>
	/// 消息ID 9、回归提醒 15天通知
	/// </summary>
	private void PushMsgLossPlayer15Day()
    {
        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_LossPlayer15);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer15Day G_MSGID_LossPlayer15 config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContx = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer15Day G_MSGID_LossPlayer15 config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContx))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer15Day G_MSGID_LossPlayer15 config Context is empty.");
            return;
        }

        DateTime nowTime = DateTime.Now;
        DateTime targetTime = nowTime.AddDays(15);
        // Same as the seven-day reminder with a 15-day offset, at 20:00 local time.
        DateTime time = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 20, 0, 0);
        PushMsg(szTitle, szContx, time);
    }

    /// <summary>
	/// 消息ID 10、回归提醒 30天通知
	/// </summary>
	private void PushMsgLossPlayer30Day()
    {
        //检查游戏配置
        tdrStruct.ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(G_MSGID_LossPlayer30);

        if (cfg == null)
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer30Day G_MSGID_LossPlayer30 config is null.");
            return;
        }

        string szTitle = FTableMgr.BytesToString(ref cfg.szTitle);
        string szContx = FTableMgr.BytesToString(ref cfg.szContent);

        if (string.IsNullOrEmpty(szTitle))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer30Day G_MSGID_LossPlayer30 config Title is empty.");
            return;
        }

        if (string.IsNullOrEmpty(szContx))
        {
            FFileLogger.LogError("[FPushMsgManager]:PushMsgLossPlayer30Day G_MSGID_LossPlayer30 config Context is empty.");
            return;
        }

        DateTime nowTime = DateTime.Now;
        DateTime targetTime = nowTime.AddDays(30);
        // Same pattern with a 30-day offset; since each pause cancels and reschedules, this date
        // keeps moving forward while the game is played.
        DateTime time = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 20, 0, 0);
        PushMsg(szTitle, szContx, time);
    }

    /// <summary>
    /// Subtracts the Unix epoch, taken as local time, from the local fire time to get seconds since
    /// the epoch, and passes that number to GMSDK as a string. For example, a time one hour after
    /// the local epoch gives "3600".
    /// </summary>
    private void PushMsg(string szTitle, string szContext, System.DateTime time, string tag = "")
    {
        //推送消息
        double timerDouble = (double)(time - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
        string timer = timerDouble.ToString();

        GMSDK.Instance.addLocalNotification(timer, szTitle, szContext);
    }

    /// <summary>
    /// Only logs; scheduling is driven by the pause events below.
    /// </summary>
    void Start()
    {
        FFileLogger.Log("[FPushMsgManager]:Start");
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            FFileLogger.Log("[FPushMsgManager]:OnApplicationPause pause.");
            // Rebuilds the whole notification set on every pause, using the current energy, timers
            // and server data.
            PushAllLocationMessage();
        }
        else
        {
            FFileLogger.Log("[FPushMsgManager]:OnApplicationPause resume.");
            // On resume every pending notification is cancelled, so none fire while the game is
            // open; the next pause rebuilds them.
            GMSDK.Instance.cancelAllLocalNotifications();
        }
    }
}
