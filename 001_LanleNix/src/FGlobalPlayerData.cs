/*
 * Holds the logged-in player's client-side state as a lazily created singleton: currencies,
 * energy, VIP caps, a server clock offset, challenge tallies, per-level item bags, blessing slots
 * and a head-image URL cache. Its constructor subscribes to the root event dispatcher and
 * registers network handlers, so server messages write straight into these fields.
 * InitGlobalPlayerData must run with the role-enter packet before the fields hold server values.
 * Level setup goes through InitLevelItems, which rebuilds the carried and picked-up item
 * dictionaries per game mode. RemoveCarriedItem, AddPickupItem and AddUsedItem then adjust those
 * dictionaries during play.
 */
using System;
using System.Collections.Generic;
using protocol;
using tsf4g_tdr_csharp;
using UnityEngine;


/// <summary>
/// Implements the dispatcher's listener contract through OnFireEvent and GetListenerPriority. The
/// only dispatcher keys it subscribes to come from eventKeyArray, while network traffic reaches it
/// through the handlers registered in AttachEvent.
/// </summary>
public class FGlobalPlayerData : IEventListener
{
    /// <summary>
    /// Backing field for the lazily created singleton; it stays null until the first Instance read.
    /// </summary>
    private static FGlobalPlayerData m_pInstance;
    public static int DEFAULT_AVATAR_ID = 205001;

    /// <summary>
    /// The first read constructs the object, and the constructor registers dispatcher listeners and
    /// network handlers at once. So the first access must happen after
    /// FGameRoot.rootEventDispatcher and FNetMsgManager.Instance are ready. Creation has no
    /// locking, so it assumes access from a single thread.
    /// </summary>
    public static FGlobalPlayerData Instance
    {
        get
        {
            if (m_pInstance == null)
            {
                m_pInstance = new FGlobalPlayerData();
            }
            return m_pInstance;
        }
    }

    /// <summary>
    /// Set only by InitGlobalPlayerData from the role-enter packet, so AccountInfo is null until
    /// that call has run with non-null data.
    /// </summary>
    private RoleProfile accountInfo;
    public RoleProfile AccountInfo
    {
        get { return accountInfo; }
    }

    /// <summary>
    /// Filled from accountInfo.szName in InitGlobalPlayerData, alongside the decoded PlayerName
    /// string.
    /// </summary>
    public byte[] PlayerNameBytes;
    public int GameSvrId;
    private int nowMsgIndex = 0;
    public int playerWeaponUpgradeGID;

    private string playerName = "PlayerName";
    public string PlayerName
    {
        get { return playerName; }
        set { playerName = value; }
    }
    /// <summary>
    /// The initial values on these currency fields are only what the getters return before
    /// RefreshPlayerResNum writes the server's resource list over them.
    /// </summary>
    private TssSdtInt gold = 99999;
    /// <summary>
    /// Each int property here wraps a TssSdtInt field. Reads and writes pass through that type's
    /// implicit conversions to and from int, so callers only ever see plain int values.
    /// </summary>
    public int Gold
    {
        get { return gold; }
        set { gold = value; }
    }
    private TssSdtInt diamond = 9999;
    public int Diamond
    {
        get { return diamond; }
        set { diamond = value; }
    }
    private TssSdtInt pvpmoney = 0;
    public int PVPMoney
    {
        get { return pvpmoney; }
        set { pvpmoney = value; }
    }
    private TssSdtInt chlgmoney = 0;
    public int ChlgMoney
    {
        get { return chlgmoney; }
        set { chlgmoney = value; }
    }
    private TssSdtInt guildMoney = 0;
    public int GuildMoney
    {
        get { return guildMoney; }
        set { guildMoney = value; }
    }
    /// <summary>
    /// Overwritten by iVigor and iMaxVigorCount in InitGlobalPlayerData; the 10 and 60 here hold
    /// only before that.
    /// </summary>
    private TssSdtInt energy = 10;
    public int Energy
    {
        get { return energy; }
        set { energy = value; }
    }
    private TssSdtInt maxenergy = 60;
    public int Maxenergy
    {
        get { return maxenergy; }
        set { maxenergy = value; }
    }
    /// <summary>
    /// Fixed at 500 and independent of Maxenergy, which comes from the server; nothing in this
    /// class changes it.
    /// </summary>
    public int MaxTotalEnergy
    {
        get { return 500; }
    }
    /// <summary>
    /// Public both as this field and as MaxRoleLevel, so writes through either reach the same
    /// value. InitGlobalPlayerData sets it from FGlobalMiscData.MAX_LEVEL, then from the global
    /// config record when one exists.
    /// </summary>
    public TssSdtInt _maxRoleLevel = 0;
    public int MaxRoleLevel
    {
        get { return _maxRoleLevel; }
        set { _maxRoleLevel = value; }
    }
    /// <summary>
    /// Computed in InitGlobalPlayerData as the largest iLevel in the VIP config table.
    /// </summary>
    public TssSdtInt _maxVipLevel = 0;
    public int MaxVipLevel
    {
        get { return _maxVipLevel; }
        set { _maxVipLevel = value; }
    }
    /// <summary>
    /// Invoked synchronously from the VipLevel setter, with no arguments; subscribers read the new
    /// level through VipLevel.
    /// </summary>
    public Action OnVipLevelChanged;
    private TssSdtInt _viplevel = 0;
    public int VipLevel
    {
        get { return _viplevel; }
        // Fires OnVipLevelChanged only when the value differs from the stored level. Refreshing
        // with the same level, for example 3 while already at 3, neither writes nor notifies.
        // Setting a new level while no handler is attached still stores it.
        set 
        {
            if (value != (int)_viplevel)
            {
                _viplevel = value;
                if (OnVipLevelChanged != null)
                {
                    OnVipLevelChanged();
                }
            }
        }
    }
    
    /// <summary>
    /// Set from the role profile's bPlatVip at init for QQ-platform logins. HandlePlatVipRsp
    /// replaces it whenever the server reports platform VIP.
    /// </summary>
    private TssSdtInt platformLevel = 0;
    public int PlatformLevel
    {
        get { return platformLevel; }
        set { platformLevel = value; }
    }
    /// <summary>
    /// Holds 1 when the role's ullFlag2 carries the game-center login bit at init, otherwise 0. It
    /// is recomputed only when MSDK has login info.
    /// </summary>
    private TssSdtInt gameCenterLogin = 0;
    public int GameCenterLogin
    {
        get { return gameCenterLogin; }
        set { gameCenterLogin = value; }
    }
    /// <summary>
    /// Taken from VipInfo.iSaveGem in RefreshVipInfo.
    /// </summary>
    private TssSdtInt totalrecharge = 0;
    public int Totalrecharge
    {
        get { return totalrecharge; }
        set { totalrecharge = value; }
    }

    /// <summary>
    /// The 1 here is replaced by iVigorBuyTime in InitGlobalPlayerData.
    /// </summary>
    private TssSdtInt buyPowerCount = 1;
    public int BuyPowerCount
    {
        get { return buyPowerCount; }
        set { buyPowerCount = value; }
    }
    /// <summary>
    /// Each time RefreshVipInfo runs, the max purchase counts below are zeroed and then refilled
    /// from the VIP config row for the current level. They stay 0 if that row is missing.
    /// </summary>
    private TssSdtInt maxBuyPowerCount = 0;
    public  int MaxBuyPowerCount
    {
        get { return maxBuyPowerCount; }
        set { maxBuyPowerCount = value; }
    }
    private TssSdtInt buyGoldCount = 0;
    public int BuyGoldCount
    {
        get { return buyGoldCount; }
        set { buyGoldCount = value; }
    }
    private TssSdtInt maxBuyGoldCount = 0;
    public int MaxBuyGoldCount
    {
        get { return maxBuyGoldCount; }
        set { maxBuyGoldCount = value; }
    }
    private TssSdtInt maxBuyPveTimesCount = 0;
    public int MaxBuyPveTimesCount
    {
        get { return maxBuyPveTimesCount; }
        set { maxBuyPveTimesCount = value; }
    }
    private TssSdtInt weekCardLeftDay = 0;
    public int WeekCardLeftDay
    {
        get { return weekCardLeftDay; }
        set { weekCardLeftDay = value; }
    }
    private TssSdtInt monthCardLeftDay = 0;
    public int MonthCardLeftDay
    {
        get { return monthCardLeftDay; }
        set { monthCardLeftDay = value; }
    }

    /// <summary>
    /// attrPoint and maxAttrPoint drive IsShowReStoreAttr, which reports true while the current
    /// points are below the maximum; both come from the role-enter packet.
    /// </summary>
    private TssSdtInt attrPoint = 100;
    public int AttrPoint
    {
        get { return attrPoint; }
        set { attrPoint = value; }
    }
    private TssSdtInt maxAttrPoint = 100;
    public int MaxAttrPoint
    {
        get { return maxAttrPoint; }
        set { maxAttrPoint = value; }
    }
    /// <summary>
    /// Copied as-is from iPointDeadTime; nothing in this class interprets it.
    /// </summary>
    private TssSdtInt attrPointDeadTime = 0;
    public int AttrPointDeadTime
    {
        get { return attrPointDeadTime; }
        set { attrPointDeadTime = value; }
    }

    /// <summary>
    /// True when the role profile's bRefuseBoxFlag equals 1 at init; any other flag value leaves it
    /// false.
    /// </summary>
    private bool isRefuseHealth = false;
    public bool IsRefuseHealth
    {
        get { return isRefuseHealth; }
        set { isRefuseHealth = value; }
    }
    private bool isShowGameVip = true;
    public bool IsShowGameVip
    {
        get { return isShowGameVip; }
        set { isShowGameVip = value; }
    }

    /// <summary>
    /// Stamped with the local clock in whole seconds, GetCurrnSystemMillisecond divided by 1000,
    /// when InitGlobalPlayerData runs.
    /// </summary>
    private TssSdtInt attrPointStartTime = 0;
    public int AttrPointStartTime
    {
        get { return attrPointStartTime; }
        set { attrPointStartTime = value; }
    }

    private string loginChanelName = string.Empty;
    public string LoginChannelName
    {
        get { return loginChanelName; }
        set { loginChanelName = value; }
    }

    /// <summary>
    /// Auto-property with no writer in this class; it stays zero until some caller assigns it.
    /// </summary>
    public uint LoginChannelZoneID { get; set; }

    /// <summary>
    /// The role's global id, from ullGID. IsPlayerSelf, GetIconByRoleId and HandleHeadImgUrlNotify
    /// compare incoming role ids against it.
    /// </summary>
    private ulong playerGID = 0;
    public ulong PlayerGid
    {
        get { return playerGID; }
        set { playerGID = value; }
    }
    /// <summary>
    /// InitGlobalPlayerData captures svrTime and clnTime together: the server time, and the local
    /// second count at the moment the packet was handled. NowServerTime derives the current server
    /// time from the pair.
    /// </summary>
    private uint svrTime = 0;
    public uint SvrTime
    {
        get { return svrTime; }
    }
    private long clnTime = 0;
    public long ClnTime
    {
        get { return clnTime; }
    }
    /// <summary>
    /// Adds the local seconds elapsed since the snapshot to the server time. Example: the server
    /// sent 1000 while the local clock read 500 seconds, so at local 530 this returns 1000 + (530 −
    /// 500) = 1030. Before init both snapshot values are 0, so it returns the local second count
    /// cast to uint.
    /// </summary>
    public uint NowServerTime
    {
        get
        {
            return this.SvrTime + (uint)(ApplicationEX.GetCurrnSystemMillisecond() / 1000L - this.ClnTime);
        }
    }

    /// <summary>
    /// AttachEvent and DetachEvent both walk this array, and OnFireEvent switches on the same keys.
    /// A key added here also needs a case there to have any effect.
    /// </summary>
    private uint[] eventKeyArray = new uint[]
    {
        FEventDefine.LOGIN_OUT,
    };
    private int playerSkinId = 0;
    public int PlayerSkinId
    {
        get { return playerSkinId; }
        set { playerSkinId = value; }
    }

    private uint _roleCreateTime;
    public uint roleCreateTime
    {
        get { return _roleCreateTime; }
        set { _roleCreateTime = value; }
    }
    
    /// <summary>
    /// InitGlobalPlayerData copies the weekly challenge scores and combat power into this instance.
    /// </summary>
    public PlayRankInfo rankinfo = new PlayRankInfo();

    public TssSdtInt PvpSvrHandShakeMagicNumber = 0;

    /// <summary>
    /// Field initializers, including blessingInfoList declared near the end of the class, run
    /// before this body, so the array exists when the loop fills it. The slots are created once
    /// here, and InitGlobalPlayerData later writes into those same objects.
    /// </summary>
    public FGlobalPlayerData()
    {
        AttachEvent();
        for (int i = 0; i < BLESSING_SYS_COUNT; ++i)
        {
            blessingInfoList[i] = new FBlessingInfo();
        }
    }

    /// <summary>
    /// Subscribes through AttachListenerNext and registers one handler per message id.
    /// HandleGlobalPlayerOp serves two ids and dispatches on msgID inside. Any handler added here
    /// needs a matching entry in DetachEvent.
    /// </summary>
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCsChangePlayListRsp, new HandlePackage(HandleGlobalPlayerOp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCsComposeWeaponRsp, new HandlePackage(HandleGlobalPlayerOp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCsItemNumNotify, new HandlePackage(HandleItemUpdateNotify));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCsPopMsgNotify, new HandlePackage(HanleServerPopMsgNotify));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCSguesttansferOutRsp, new HandlePackage(HandleGuestTransferOutRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCsQIsVipRes, new HandlePackage(HandlePlatVipRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdCSReportAntiCheatDataNotify, new HandlePackage(HandleReportAntiCheatDataNotify));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIdBatchGetImageUrlNotify, new HandlePackage(HandleHeadImgUrlNotify));
    }

    /// <summary>
    /// Mirrors AttachEvent key for key and id for id, using DetachListenerNow for the dispatcher
    /// side.
    /// </summary>
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i )
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCsChangePlayListRsp, new HandlePackage(HandleGlobalPlayerOp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCsComposeWeaponRsp, new HandlePackage(HandleGlobalPlayerOp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCsItemNumNotify, new HandlePackage(HandleItemUpdateNotify));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCsPopMsgNotify, new HandlePackage(HanleServerPopMsgNotify));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCSguesttansferOutRsp, new HandlePackage(HandleGuestTransferOutRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCsQIsVipRes, new HandlePackage(HandlePlatVipRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdCSReportAntiCheatDataNotify, new HandlePackage(HandleReportAntiCheatDataNotify));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIdBatchGetImageUrlNotify, new HandlePackage(HandleHeadImgUrlNotify));
    }

    /// <summary>
    /// Skips everything when roleEnterData is null, leaving all fields at their current values.
    /// Order matters: RefreshVipInfo runs before MaxRoleLevel, MaxVipLevel and roleCreateTime are
    /// set. So an OnVipLevelChanged subscriber fired from it sees those three still at their
    /// previous values.
    /// </summary>
    public void InitGlobalPlayerData(CSRoleEnterData roleEnterData)
    {
        if (roleEnterData != null)
        {
            this.attrPoint = roleEnterData.iCurrentPoints;
            this.attrPointDeadTime = roleEnterData.iPointDeadTime;
            this.attrPointStartTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
            this.accountInfo = roleEnterData.stRoleProfile;
            this.maxAttrPoint = roleEnterData.iMaxPointCount;
            // Decodes the name bytes into PlayerName; PlayerNameBytes keeps the byte form taken
            // from the same profile field.
            this.playerName = FTableMgr.BytesToString(ref accountInfo.szName);
            this.PlayerNameBytes = accountInfo.szName;
            // The two time snapshots are taken in consecutive statements, so NowServerTime's
            // offset reflects the moment the packet was processed.
            this.svrTime = roleEnterData.dwSvrTime;
            this.clnTime = ApplicationEX.GetCurrnSystemMillisecond() / 1000;
            this.energy = roleEnterData.iVigor;
            this.maxenergy = roleEnterData.iMaxVigorCount;
            this.playerGID = roleEnterData.ullGID;
            this.rankinfo.weekHightestCredit = roleEnterData.stRoleProfile.iChlgCurWkScore;
            this.rankinfo.PreWeekHighestCredit = roleEnterData.stRoleProfile.iChlgLastWkScore;
            this.rankinfo.dwCombatPower = roleEnterData.stRoleProfile.dwCombatPower;

            isRefuseHealth = (roleEnterData.stRoleProfile.bRefuseBoxFlag == 1) ? true : false;

            // Resource counts are applied before the VIP refresh and the purchase counters below;
            // RefreshPlayerResNum tolerates a null or short list.
            RefreshPlayerResNum(roleEnterData.ResList);
            RefreshVipInfo(roleEnterData.stVip);

            // QQ 平台
            if (null != MSDK.Instance.loginRetInfo)
            {
                // platformLevel is written only for QQ logins; for other platforms it keeps
                // whatever value it had.
                if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
                {
                    platformLevel = roleEnterData.stRoleProfile.bPlatVip;
                }
                // Tests one bit of ullFlag2: a nonzero AND with the game-center flag gives 1,
                // otherwise 0.
                gameCenterLogin = (roleEnterData.ullFlag2 & (ulong)ServerEmRoleFlag.SERVER_EM_ROLE_FLAG_GAME_CENTER_LOGIN) > 0 ? 1 : 0;
            }

            this.buyPowerCount = roleEnterData.iVigorBuyTime;
            this.buyGoldCount = (int)roleEnterData.stGoldBuy.dwGoldBuyCount;

            WeekCardLeftDay = roleEnterData.bWCardLeftDay;
            MonthCardLeftDay = roleEnterData.bMCardLeftDay;

            // 注意战术祝福不要初始化为 null
            for (int i = 0; i < BLESSING_SYS_COUNT && i < roleEnterData.astWarBlessingList.Length; ++i)
            {
                // Copies fields into the existing slot objects rather than replacing them. The
                // loop bound takes the smaller of five and the server list length. Extra server
                // entries are ignored, and slots beyond a shorter list keep their previous
                // contents.
                blessingInfoList[i].iID = roleEnterData.astWarBlessingList[i].iID;
                blessingInfoList[i].iType = roleEnterData.astWarBlessingList[i].iType;
                blessingInfoList[i].iValue = roleEnterData.astWarBlessingList[i].iValue;
            }
            this.GameSvrId = roleEnterData.iGameSvrId;
            // Starts from the compile-time maximum and replaces it with the global config value
            // only when that record exists.
            this.MaxRoleLevel = FGlobalMiscData.MAX_LEVEL;
            tdrStruct.ResGlobalCfg resPlayerMaxLevel = FTableMgr.Instance.globalCfg.FindRecord((int)EMGlobalCfgID.GLOBAL_CFG_PLAYER_MAX_LEVEL);
            if (resPlayerMaxLevel != null)
            {
                this.MaxRoleLevel = resPlayerMaxLevel.iValue;
            }
            for (int i = 0; i < FTableMgr.Instance.vipcfg.Count; ++i)
            {
                tdrStruct.ResVipCfg tbstruct = FTableMgr.Instance.vipcfg.GetRecord(i);
                if (null != tbstruct)
                {
                    // Keeps a running maximum of iLevel. It starts from the current MaxVipLevel
                    // rather than 0, so a repeated init never lowers it. Example: rows with levels
                    // 0 through 12 leave it at 12.
                    MaxVipLevel = tbstruct.iLevel < MaxVipLevel ? MaxVipLevel : tbstruct.iLevel;
                }
            }
            this.roleCreateTime = roleEnterData.dwRoleCreateTime;
        }
    }

    /// <summary>
    /// info must be non-null, since its fields are read directly. The three purchase caps are reset
    /// to 0 before the lookup, so a level with no config row ends with no purchases allowed rather
    /// than the previous level's caps.
    /// </summary>
    public void RefreshVipInfo(VipInfo info)
    {
        this.VipLevel = info.iVipLevel;
        this.totalrecharge = info.iSaveGem;
        this.maxBuyGoldCount = 0;
        this.maxBuyPowerCount = 0;
        this.maxBuyPveTimesCount = 0;
        // Reads VipLevel back after assigning it, so the row looked up is the one for the level
        // just stored.
        tdrStruct.ResVipCfg tbVipCfg = FTableMgr.Instance.vipcfg.FindRecord(this.VipLevel);
        if (null != tbVipCfg)
        {
            this.maxBuyPowerCount = tbVipCfg.iVigorBuyCount;
            this.maxBuyGoldCount = tbVipCfg.iGoldBuyCount;
            this.maxBuyPveTimesCount = tbVipCfg.iPveTimesResetTimes; 
        }
    }

    /// <summary>
    /// Set from index 0 of the resource list in RefreshPlayerResNum, which also logs it.
    /// </summary>
    private TssSdtInt diamondPurchased = 0;
    public int DiamondPurchased
    {
        get { return diamondPurchased; }
        set { diamondPurchased = value; }
    }

    /// <summary>
    /// Positions in the list are fixed: 0 purchased diamond, 1 gold, 2 diamond, 4 PVP money, 5
    /// challenge money, 6 guild money; index 3 is not read. With a null list or fewer than six
    /// entries, the first group is left unchanged. guildMoney is read only when at least seven
    /// entries exist and is reset to 0 otherwise, so a six-entry list still clears it.
    /// </summary>
    public void RefreshPlayerResNum(int[] resNumList)
    {
        if (null != resNumList && resNumList.Length >= 6)
        {
            GMSDKUtility.logLime("FGlobalPlayerData", "RefreshPlayerResNum", "purhased diamond = " + resNumList[0], false);
            diamondPurchased = resNumList[0];
            this.gold        = resNumList[1];
            this.diamond     = resNumList[2];
            this.pvpmoney    = resNumList[4];
            this.chlgmoney   = resNumList[5];
        }
        if (null != resNumList && resNumList.Length >= 7)
        {
            this.guildMoney    = resNumList[6];
        }
        else
        {
            this.guildMoney = 0;
        }
    }

    /// <summary>
    /// 保存玩家数据，当程序退出或者最小化时，调用
    /// 暂时还不需要
    /// </summary>
    private void SavePlayerData()
    {

    }

    /// <summary>
    /// Adds to whichever role FRoleManager reports as the displayed role. When that lookup fails,
    /// the experience is dropped and only a log line remains.
    /// </summary>
    public void AddExp(int exp)
    {
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(FRoleManager.Instance.DisplayRoleGID);
        if (roleData != null)
        {
            roleData.AddExp(exp);
        } 
        else
        {
            FDebug.Log("Add Exp Failed! FRoleDataMananger.Instance.CurRoleData is null");
        }
    }

    /// <summary>
    /// At present the reward consists only of experience, through GiveExp.
    /// </summary>
    public void GiveReward(bool bPlayerWin)
    {
        GiveExp(bPlayerWin);
    }
    
    /// <summary>
    /// 赠送角色经验
    /// </summary>
    /// <param name="bPlayerWin"></param>
    private void GiveExp(bool bPlayerWin)
    {
        // Picks winExp or loseExp from the current game manager; without a game manager nothing is
        // granted.
        FGameManager fGameManager = FGameManager.GetGameManager();
        if (fGameManager == null)
        {
            return;
        }

        if (bPlayerWin)
        {
            AddExp(fGameManager.winExp);
        } else {
            AddExp(fGameManager.loseExp);
        }
    }

    /// <summary>
    /// LOGIN_OUT is the only handled key and leads to SavePlayerData; the method returns false for
    /// every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.LOGIN_OUT:
                SavePlayerData();
                break;
        }
        return false;
    }

    /// <summary>
    /// Builds NGUI colour markup, [rrggbb]text[-], for a quality from 1 to 10. Tiers 1, 2, 3, 6 and
    /// 10 render a coloured square. Qualities 4 and 5 render "+1" and "+2" in the tier-3 colour,
    /// and 7 to 9 render "+1" to "+3" in the tier-6 colour. Any other value returns an empty
    /// string.
    /// </summary>
    public string LansquenetQualityToString(int quality)
    {
        string str = string.Empty;
        switch (quality)
        {
            case 1:
                str = "[ffffff]■[-]";
                break;
            case 2:
                str = "[00ff00]■[-]";
                break;
            case 3:
            case 4:
            case 5:
                if (quality == 3)
                {
                    str = "[0000ff]■[-]";
                }
                else
                {
                    str = "[0000ff]+" + (quality - 3) + "[-]";
                }
                break;
            case 6:
            case 7:
            case 8:
            case 9:
                if (quality == 6)
                {
                    str = "[9932CD]■[-]";
                }
                else
                {
                    str = "[9932CD]+" + (quality - 6) + "[-]";
                }
                break;
            case 10:
                str = "[FF6100]■[-]";
                break;
        }

        return str;
    }

    /// <summary>
    /// Every subscribed key gets priority 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public bool IsShowReStoreAttr()
    {
        if (this.attrPoint < this.maxAttrPoint)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Orders friends by stPowerInfo.dwCombatPower ascending: a larger left value gives 1, a
    /// smaller one −1. The same reference, a null on either side, or equal power all give 0, so
    /// nulls sort as equal to anything.
    /// </summary>
    public static int FriendInfoCampareFunc(FriendNewBaseInfo left, FriendNewBaseInfo right)
    {
        if (left != right && left != null && right != null)
        {
            if (left.stPowerInfo.dwCombatPower > right.stPowerInfo.dwCombatPower)
            {
                return 1;
            }
            if (left.stPowerInfo.dwCombatPower < right.stPowerInfo.dwCombatPower)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Routes the play-list and weapon-compose responses to their handlers. Any other id falls
    /// through, and the method returns true in every case.
    /// </summary>
    protected bool HandleGlobalPlayerOp(ushort msgID, ref CSMsgBody pkg)
    {
        MsgID msgEnum = (MsgID)msgID;
        switch (msgEnum)
        {
            case MsgID.MsgIdCsChangePlayListRsp: //换武器
                OnChangePlayListRsp(pkg.stChangePlayListRsp);
                break;

            case MsgID.MsgIdCsComposeWeaponRsp:
                OnComposeWeaponRsp(pkg.stComposeWeaponRsp);
                break;

            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// iItemNum is the new absolute count, not a delta. CheckGiftCard runs before the count is
    /// overwritten because it needs the old value: stored 5, notified 3 gives CheckGiftCard(resID,
    /// 3, 5). An existing item dropping to 0 or below is deleted from storage. An unknown item is
    /// added only for a positive count; with zero it is ignored.
    /// </summary>
    public bool HandleItemUpdateNotify(ushort msgID, ref CSMsgBody pkg)
    {
        MsgID msgEnum = (MsgID)msgID;
        if (msgEnum == MsgID.MsgIdCsItemNumNotify)
        {
            CSItemNumNotify TCSItemNumNotify = pkg.stItemNumNotify;
            if (TCSItemNumNotify != null)
            {
                FBaseProp itemProp = StorageModule.Instance.GetBaseItem(TCSItemNumNotify.iItemId);
                if (null != itemProp)
                {
                    CheckGiftCard(itemProp.resID, TCSItemNumNotify.iItemNum, itemProp.count);
                    itemProp.count = TCSItemNumNotify.iItemNum;
                    if (itemProp.count <= 0)
                    {
                        StorageModule.Instance.DeleteProp(itemProp);
                    }
                    
                }else if(TCSItemNumNotify.iItemNum > 0)
                {
                    StorageModule.Instance.AddPropItem(TCSItemNumNotify.iItemId, TCSItemNumNotify.iItemNum);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Fires the gift-card event only for the two hard-coded resource ids, and only when the count
    /// went down; increases and unchanged counts do nothing.
    /// </summary>
    private void CheckGiftCard(int resId, int curNum, int lastNum)
    {
        if (resId == 10001 || resId == 10002)
        {
            if (lastNum > curNum)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_USE_GIFT_CARD_ITEM, null, null); 
            }
        }
    }

    /// <summary>
    /// Compares the incoming play list against the one still held in StorageModule, finds the first
    /// role id not already taken, plays that unit's sound and returns. So at most one sound plays
    /// per call. A failed unit lookup also returns at once, skipping later entries. The method does
    /// nothing when FGlobalMiscData.IsPlaySound is false.
    /// </summary>
    public void PlayLansquenetOnSound(int count, PlayListDetail[] list)
    {
        if(FGlobalMiscData.IsPlaySound == false)
            return;
        List<PlayListDetail> playerWeaponTaken = StorageModule.Instance.playerWeaponTaken;
        for(int i=0;i<count;++i)
        {
            bool bExist = false;
            for(int j=0;j<playerWeaponTaken.Count;++j)
            {
                if ( list[i].iRoleID == playerWeaponTaken[j].iRoleID)
                {
                    bExist = true;
                    break;
                }
            }
            if(bExist == false)
            {
                FTempLansquenetData lansquenetData = FLansquenetManager.Instance.FindLansquenetData(list[i].iRoleID, 0);
                if (lansquenetData == null) return;
                // lansquenetData.resId must have a row in lansquenetBaseTable, since szGoSoundPath
                // is read from that record directly.
                tdrStruct.ResLansquenetBase lansquenetBaseRecord = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenetData.resId);
                string path = FTableMgr.BytesToString(ref lansquenetBaseRecord.szGoSoundPath);
                FLoadReq loadReq = FResourceMgr.CreateLoadReq(path, ELoadResType.Default, null, null);
                FResourceMgr.Instance.Load(loadReq, false);
                // The asset is checked straight after Load returns; the clip plays only if it is
                // available at that point.
                if (loadReq != null && loadReq.asset != null)
                {
                    NGUITools.PlaySound(loadReq.asset as AudioClip);
                }
                return;
            }
        }
    }

    /// <summary>
    /// A null response or a nonzero iEno ends the call. On an error, a tip is shown only when the
    /// error code has a pop message type configured.
    /// </summary>
    public void OnChangePlayListRsp(CSChangePlayListRsp rsp)
    {
        if (null == rsp)
        {
            FDebug.LogError("[FGlobalPlayerData]::OnChangePlayListRsp CSChangePlayListRsp ");
            return;
        }
        if (rsp.iEno != 0)
        {
            FDebug.Log("[FGlobalPlayerData]::OnChangePlayListRsp NET ERROR:" + rsp.iEno);
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != (int)POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2);
            }
            return;
        }
        for (int i = 0; i < rsp.iPlayListCount;++i )
        {
            FDebug.Log("CSChangePlayListRsp index:" + i + " RoleID:" + rsp.astPlayList[i].iRoleID + " MainHand:" + rsp.astPlayList[i].iMainHandID + " OffHand:" + rsp.astPlayList[i].iOffHandID);
        }
        // Must run before RefrehsPlayerWeaponTaken. PlayLansquenetOnSound decides what is new by
        // comparing against the stored list, and after the refresh every entry would already be
        // present. The storage update event fires last, so listeners read the refreshed list.
        PlayLansquenetOnSound(rsp.iPlayListCount, rsp.astPlayList);
        StorageModule.Instance.RefrehsPlayerWeaponTaken(rsp.iPlayListCount, rsp.astPlayList);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_UPDATE_LANSQUENET_STORAGE, null, null);
    }

    /// <summary>
    /// Always asks for the world list (bIsWorldTopList = 1) of the given rank type; no handler for
    /// the reply is registered in this class.
    /// </summary>
    public void ReqGetPlayerRanktype(int type)
    {
        CSPlayerRankTopReq msg = new CSPlayerRankTopReq();
        msg.bIsWorldTopList = 1;
        msg.iRankType = type;

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIdCsPlayerRankTopReq, msg);
    }

    /// <summary>
    /// Uses the same error handling as OnChangePlayListRsp. On success it fires an asynchronous
    /// event carrying the composed item's iResId.
    /// </summary>
    public void OnComposeWeaponRsp(CSComposeWeaponRsp rsp)
    {
        if (null == rsp)
        {
            FDebug.LogError("[FGlobalPlayerData]::OnComposeWeaponRsp CSComposeWeaponRsp null ");
            return;
        }
        if (rsp.iEno != 0)
        {
            FDebug.Log("[FGlobalPlayerData]::OnComposeWeaponRsp NET ERROR:" + rsp.iEno);
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != (int)POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2);
            }
            return;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVENT_COMPOSE_WEAPON_SUCCESS, rsp.iResId);
    }

    #region 挑战模式专有
    private FriendNewBaseInfo chlgCurWillBeyondFrd = null;

    /// <summary>
    /// 保存当前交友处理来的，服务器发下来的，将超越的数据;
    /// 多赛脱交友，接受邀请并成功之后，处理完服务器返回后，关闭交友界面，有可能弹出交友升级界面
    /// </summary>
    public FriendNewBaseInfo ChlgCurWillBeyondFrd
    {
        get { return chlgCurWillBeyondFrd; }
        set{ chlgCurWillBeyondFrd = value;}
    }

    private List<FriendNewBaseInfo> chlgBeyondFriendList = new List<FriendNewBaseInfo>();

    public List<FriendNewBaseInfo> ChlgBeyondFriendList
    {
        // 这个只有挑战GM数据的时候有用到
        get { return chlgBeyondFriendList; }
        set { chlgBeyondFriendList = value; }
    }

    public string chlgBattleMapName;

    private TssSdtInt chlgCurHealthPercent = 100;
    public int ChlgCurHealthPercent
    {
        get { return chlgCurHealthPercent; }
        set { chlgCurHealthPercent = value; }
    }
    private TssSdtInt chlgCurFriendHealthPercent = 100;
    public int ChlgCurFriendHealthPercent
    {
        get { return chlgCurFriendHealthPercent; }
        set { chlgCurFriendHealthPercent = value; }
    }

    private FChallengeStageBattleData chlgPastStageBattleData = new FChallengeStageBattleData();
    public FChallengeStageBattleData ChlgPastStageBattleData
    {
        get { return chlgPastStageBattleData; }
        set { chlgPastStageBattleData = value; }
    }
    private FChallengeStageBattleData chlgCurStageBattleData = new FChallengeStageBattleData();
    public FChallengeStageBattleData ChlgCurStageBattleData
    {
        get { return chlgCurStageBattleData; }
        set { chlgCurStageBattleData = value; }
    }
    private TssSdtInt chlgCurShotHeadScore = 0;
    public int ChlgCurShotHeadScore
    {
        get { return chlgCurShotHeadScore; }
        set { chlgCurShotHeadScore = value; }
    }
    private TssSdtInt chlgCurMultiKillScore = 0;
    public int ChlgCurMultiKillScore
    {
        get { return chlgCurMultiKillScore; }
        set { chlgCurMultiKillScore = value; }
    }
    private TssSdtInt chlgCurGameTimeScore = 0;
    public int ChlgCurGameTimeScore
    {
        get { return chlgCurGameTimeScore; }
        set { chlgCurGameTimeScore = value; }
    }
    private TssSdtInt chlgShotHeadNum = 0;
    public int ChlgShotHeadNum
    {
        get { return chlgShotHeadNum; }
        set { chlgShotHeadNum = value; }
    }
    private TssSdtInt chlgTotalShotHeadNum = 0;
    public int ChlgTotalShotHeadNum
    {
        get { return chlgTotalShotHeadNum; }
        set { chlgTotalShotHeadNum = value; }
    }

    private TssSdtInt chlgKillCount = 0;
    public int ChlgKillCount
    {
        get { return chlgKillCount; }
        set { chlgKillCount = value; }
    }
    private TssSdtInt chlgTotalKillCount = 0;
    public int ChlgTotalKillCount
    {
        get { return chlgTotalKillCount; }
        set { chlgTotalKillCount = value; }
    }
    private TssSdtInt chlgMaxMultiKillNum = 0;
    public int ChlgMaxMultiKillNum
    {
        get { return chlgMaxMultiKillNum; }
        set { chlgMaxMultiKillNum = value; }
    }
    private TssSdtInt chlgTotalMaxMultiKillNum = 0;
    public int ChlgTotalMaxMultiKillNum
    {
        get { return chlgTotalMaxMultiKillNum; }
        set { chlgTotalMaxMultiKillNum = value; }
    }
    private TssSdtInt chlgGameTime = 0;
    public int ChlgGameTime
    {
        get { return chlgGameTime; }
        set { chlgGameTime = value; }
    }
    private TssSdtInt chlgTotalGameTime = 0;
    public int ChlgTotalGameTime
    {
        get { return chlgTotalGameTime; }
        set { chlgTotalGameTime = value; }
    }
    private TssSdtFloat chlgTotalDamageOutput = 0;
    public float ChlgTotalDamageOutput
    {
        get { return chlgTotalDamageOutput; }
        set { chlgTotalDamageOutput = value; }
    }
    private TssSdtFloat chlgLevelDamageOutput = 0;
    public float ChlgLevelDamageOutput
    {
        get { return chlgLevelDamageOutput; }
        set { chlgLevelDamageOutput = value; }
    }
    private TssSdtFloat chlgTotalDamageInput = 0;
    public float ChlgTotalDamageInput
    {
        get { return chlgTotalDamageInput; }
        set { chlgTotalDamageInput = value; }
    }

    private TssSdtInt chlgCurScore = 0;
    public int ChlgCurScore
    {
        get { return chlgCurScore; }
        set { chlgCurScore = value; }
    }
    private TssSdtInt chlgTotalScore = 0;
    public int ChlgTotalScore
    {
        get { return chlgTotalScore; }
        set { chlgTotalScore = value; }
    }
    /// <summary>
    /// Adds the live level score from FGameManager to the accumulated total. Battle levels give
    /// total + live; award levels give total + ChlgCurScore + live. Outside a challenge, or on
    /// other level types, the result is total + live. Example: total 1000, ChlgCurScore 200 and
    /// live 50 give 1050 on a battle level and 1250 on an award level.
    /// </summary>
    public int GetChlgRealtimeTotalScore(ELevelType levelType)
    {
        int curLevelScore = FGameManager.Instance.PlayerScore;

        // 如果在挑战模式中，就算上之前积累的分
        if (FChallengeManager.IsChlging)
        {
            if (FChallengeManager.IsBattleLevelByType(levelType))
            {
                return chlgTotalScore + curLevelScore;
            }
            else if (FChallengeManager.IsAwardLevelByType(levelType))
            {
                return chlgTotalScore + ChlgCurScore + curLevelScore;
            }
        }

        // 退出挑战模式，或者挑战开始前，就算当前关卡
        return chlgTotalScore + curLevelScore;
    }

    private TssSdtInt chlgCurGold = 0;
    public int ChlgCurGold
    {
        get { return chlgCurGold; }
        set { chlgCurGold = value; }
    }
    private int chlgCurGoldPawnNum = 0;
    public int ChlgCurGoldPawnNum
    {
        get { return chlgCurGoldPawnNum; }
        set { chlgCurGoldPawnNum = value; }
    }
    private int chlgCurGoldPawnShowLv = 0;
    public int ChlgCurGoldPawnShowLv
    {
        get { return chlgCurGoldPawnShowLv; }
        set { chlgCurGoldPawnShowLv = value; }
    }
    private TssSdtInt chlgTotalGold = 0;
    public int ChlgTotalGold
    {
        get { return chlgTotalGold; }
        set { chlgTotalGold = value; }
    }
    private bool chlgReachGoldBound = false;
    public bool ChlgReachGoldBound
    {
        get { return chlgReachGoldBound; }
        set { chlgReachGoldBound = value; }
    }
    private TssSdtInt chlgTodayGold = 0;
    public int ChlgTodayGold
    {
        get { return chlgTodayGold; }
        set { chlgTodayGold = value; }
    }
    private TssSdtInt chlgCurChlgMoney = 0;
    public int ChlgCurChlgMoney
    {
        get { return chlgCurChlgMoney; }
        set { chlgCurChlgMoney = value; }
    }
    private TssSdtInt chlgTotalChlgMoney = 0;
    public int ChlgTotalChlgMoney
    {
        get { return chlgTotalChlgMoney; }
        set { chlgTotalChlgMoney = value; }
    }
    private bool chlgReachChlgMoneyBound = false;
    public bool ChlgReachChlgMoneyBound
    {
        get { return chlgReachChlgMoneyBound; }
        set { chlgReachChlgMoneyBound = value; }
    }
    private TssSdtInt chlgTodayChlgMoney = 0;
    public int ChlgTodayChlgMoney
    {
        get { return chlgTodayChlgMoney; }
        set { chlgTodayChlgMoney = value; }
    }
    private TssSdtInt chlgCurPower = 0;
    public int ChlgCurPower
    {
        get { return chlgCurPower; }
        set { chlgCurPower = value; }
    }
    private TssSdtInt chlgTotalPower = 0;
    public int ChlgTotalPower
    {
        get { return chlgTotalPower; }
        set { chlgTotalPower = value; }
    }

    private int chlgInitCharacterLevel = 0;
    public int ChlgInitCharacterLevel
    {
        get { return chlgInitCharacterLevel; }
        set { chlgInitCharacterLevel = value; }
    }
    private int chlgInitExp = 0;
    public int ChlgInitExp
    {
        get { return chlgInitExp; }
        set { chlgInitExp = value; }
    }
	
	
	
	 private uint monthCardEndTime = 0;
	public uint MonthCardEndTime
	{
		get { return monthCardEndTime; }
		set { monthCardEndTime = value; }
	}
	
	
	private uint weekCardEndTime = 0;
	public uint WeekCardEndTime
	{
		get { return weekCardEndTime; }
		set { weekCardEndTime = value; }
	}
	
	

    /// <summary>
    /// 一场结束(成功或失败)需要重置的变量，累计的奖励需要在关卡接收到网络包时赋值
    /// </summary>
    public void ResetChlgVar()
    {
        // 每个stage 都清空的变量
        this.ChlgGameTime = 0;
        this.ChlgCurShotHeadScore = 0;
        this.ChlgCurMultiKillScore = 0;
        this.chlgCurStageBattleData.Clear();
        
        // 每个stage 都清零的数据
        FTaskManager.Instance.ClearStageMaxMultiKill();

        // Gold, score, gold-pawn counters and both stage battle data objects are zeroed only when
        // FChallengeManager.curLevelIdx is a battle level. On other levels they keep the values
        // from the preceding battle level, while the per-stage values above are cleared in every
        // case.
        if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            this.ChlgCurGold = 0;
            this.ChlgCurScore = 0;

            this.ChlgCurGoldPawnNum = 0;
            this.ChlgCurGoldPawnShowLv = 0;

            this.ChlgPastStageBattleData.Clear();
            this.ChlgCurStageBattleData.Clear();
        }
    }

    private TssSdtInt chlgDeathTimes = 0;
    public int ChlgDeathTimes
    {
        get { return chlgDeathTimes; }
        set { chlgDeathTimes = value; }
    }
    private TssSdtInt chlgReviveTimes = 0;
    public int ChlgReviveTimes
    {
        get { return chlgReviveTimes; }
        set { chlgReviveTimes = value; }
    }
    /// <summary>
    /// Returns the VIP config's iChlgRebornMaxTimes minus the revives already used; a limit of 3
    /// with 1 revive gives 2. It returns 0 when the current VIP level has no config row. The result
    /// is not clamped, so it goes below zero if revives exceed the limit.
    /// </summary>
    public int ChlgLeftReviveTimes
    {
        get
        {
            tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(VipLevel);
            if (null != vipCfg)
            {
                return vipCfg.iChlgRebornMaxTimes - (int)this.chlgReviveTimes;
            }
            return 0;
        }
    }

    /// <summary>
    /// 挑战类型医业道具列表:：由server 发送
    /// 随机，再抽一次 方式获取；每次调用关卡时候需要 重置该值
    /// </summary>
    private CSItemList chlgItemList = new CSItemList();
    public CSItemList ChlgItemList
    {
        // Logs wCnt on every read. AddUsedItem and InitChallengeLevelItems read this property
        // several times per loop iteration, so each iteration produces several log lines.
        get 
        {
            FDebug.Log("---get FGlobalPlayerData.ChlgItemList length is " + this.chlgItemList.wCnt);
            return chlgItemList; 
        }
        set 
        { 
            chlgItemList = value;
            FDebug.Log("---FGlobalPlayerData.ChlgItemList length is " + this.chlgItemList.wCnt);
        }
    }

    /// <summary>
    /// 战斗关卡掉落的物品，关卡级别的
    /// </summary>
    private CSItemList chlgDropItemList = new CSItemList();
    public CSItemList ChlgDropItemList
    {
        get 
        {
            FDebug.Log("---get FGlobalPlayerData.ChlgDropItemList length is " + this.chlgDropItemList.wCnt);
            return chlgDropItemList; }
        set 
        { 
            chlgDropItemList = value;
            FDebug.Log("---FGlobalPlayerData.ChlgDropItemList length is " + this.chlgDropItemList.wCnt);
        }
    }

    /// <summary>
    /// True only when every drop unit in ChlgCurRewardItems has a zero count and, in the new
    /// challenge mode, the goblin and elite drop lists are missing or empty. Any non-empty source
    /// makes it false.
    /// </summary>
    public bool ChlgRewardItemsReachCeiling
    {
        get
        {
            for (int i = 0; i < this.ChlgCurRewardItems.astDropUnit.Length; ++i)
            {
                if (this.ChlgCurRewardItems.astDropUnit[i].wCnt > 0)
                {
                    return false;
                }
            }
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                ChlgGoblinDrop goblinItems = FChallengeNewManager.Instance.GetGoblinDropItems();
                if (goblinItems != null && goblinItems.wCnt > 0)
                {
                    return false;
                }
                ChlgEliteDrop eliteItems = FChallengeNewManager.Instance.GetSuperSoldierDropItems();
                if (eliteItems != null && eliteItems.wCnt > 0)
                {
                   return false;
                }
            }



            return true;
        }
    }

    /// <summary>
    /// 代表包含 已经领取的和未领取的
    /// 包含了所有关卡掉落的道具
    /// [OUT], 由Server发送
    /// </summary>
    private ChlgDropList chlgCurRewardItems = new ChlgDropList();
    public ChlgDropList ChlgCurRewardItems
    {
        get { return chlgCurRewardItems; }
        set { chlgCurRewardItems = value; }
    }

    /// <summary>
    /// [OUT], 由Server发送
    /// </summary>
    private List<FChallengeStageRewardData> chlgStageRewardDataList = new List<FChallengeStageRewardData>();
    /// <summary>
    /// Read-only reference; callers add and clear entries on the returned list itself.
    /// </summary>
    public List<FChallengeStageRewardData> ChlgStageRewardDataList
    {
        get { return chlgStageRewardDataList; }
    }

    private List<CSItemEntry> festivalRewardDataList = new List<CSItemEntry>();
    public List<CSItemEntry> FestivalRewardDataList
    {
        get { return festivalRewardDataList; }
        set { festivalRewardDataList = value; }
    }

    private int festivalBattleMoney = 0;
    public int FestivalBattleMoney
    {
        get { return festivalBattleMoney; }
        set { festivalBattleMoney = value; }
    }

    /// <summary>
    /// 战利品界面显示的数据， 用于本地计算
    /// </summary>
    private Dictionary<int, FChallengeRewardItem> chlgTotalRewardItems = new Dictionary<int, FChallengeRewardItem>();
    /// <summary>
    /// Getter-only: the dictionary instance is fixed, and callers fill it in place.
    /// </summary>
    public Dictionary<int, FChallengeRewardItem> ChlgTotalRewardItems
    {
        get { return chlgTotalRewardItems; }
    }

    private TssSdtFloat chlgFriendDamageOutput = 0;
    public float ChlgFriendDamageOutput
    {
        get { return chlgFriendDamageOutput; }
        set { chlgFriendDamageOutput = value; }
    }
    private TssSdtFloat chlgLevelFriendDamageOutput = 0;
    public float ChlgLevelFriendDamageOutput
    {
        get { return chlgLevelFriendDamageOutput; }
        set { chlgLevelFriendDamageOutput = value; }
    }
    private TssSdtFloat chlgFriendDamageInput = 0;
    public float ChlgFriendDamageInput
    {
        get { return chlgFriendDamageInput; }
        set { chlgFriendDamageInput = value; }
    }

    /// <summary>
    /// Per-unit damage tallies keyed by an int id. They are exposed read-only, so the three
    /// dictionaries keep the same instances for the object's lifetime.
    /// </summary>
    private Dictionary<int, TssSdtFloat> chlgLansDamageOutputs = new Dictionary<int, TssSdtFloat>();

    public Dictionary<int, TssSdtFloat> ChlgLansDamageOutputs
    {
        get { return chlgLansDamageOutputs; }
    }
    private Dictionary<int, TssSdtFloat> chlgLevelLansDamageOutputs = new Dictionary<int, TssSdtFloat>();
    public Dictionary<int, TssSdtFloat> ChlgLevelLansDamageOutputs
    {
        get { return chlgLevelLansDamageOutputs; }
    }
    private Dictionary<int, TssSdtFloat> chlgLansDamageInputs = new Dictionary<int, TssSdtFloat>();
    public Dictionary<int, TssSdtFloat> ChlgLansDamageInputs
    {
        get { return chlgLansDamageInputs; }
    }

    private LansquenetHpList chlgLansquenetHpList = new LansquenetHpList();
    public LansquenetHpList ChlgLansquenetHpList
    {
        get { return chlgLansquenetHpList; }
    }

    /// <summary>
    /// Writes straight into ChlgCurFriendHealthPercent.
    /// </summary>
    public void SetFriendHp(int curHp)
    {
        this.chlgCurFriendHealthPercent = curHp;
    }

    /// <summary>
    /// Scans the first iNum entries and updates the first one whose iId matches; an id not in the
    /// list is ignored without error.
    /// </summary>
    public void SetLansquenetHp(int lanId, int curHp)
    {
        for (int i = 0; i < chlgLansquenetHpList.iNum; ++i)
        {
            if( chlgLansquenetHpList.astList[i].iId == lanId)
            {
                chlgLansquenetHpList.astList[i].iHp = curHp;
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 for an id not among the first iNum entries, which cannot be told apart from a unit
    /// at zero hp.
    /// </summary>
    public int GetLansquenetHp(int lanId)
    {
        for (int i = 0; i < chlgLansquenetHpList.iNum; ++i)
        {
            if (chlgLansquenetHpList.astList[i].iId == lanId)
            {
                return chlgLansquenetHpList.astList[i].iHp;
            }
        }
        return 0;
    }

    private ulong chlgFriendGid;
    public ulong ChlgFriendGid
    {
        get { return chlgFriendGid; }
        set { chlgFriendGid = value; }
    }

    #endregion

    #region 多人PVE
    /// <summary>
    /// 本周多人PVE的最高积分
    /// </summary>
    private int _multPVEWeeklyScore;
    public int MultPVEWeeklyScore 
    {
        get { return _multPVEWeeklyScore; }
        set { _multPVEWeeklyScore = value;}
    }

    /// <summary>
    /// 上周多人PVE的最终积分
    /// </summary>
    private int _multPVELastWeekScore;
    public int MultPVELastWeekScore 
    {
        get { return _multPVELastWeekScore; }
        set { _multPVELastWeekScore = value;}
    }

    /// <summary>
    /// 多人PVE历史最高积分
    /// </summary>
    private int _multPVEhistoricScore;
    public int MultPVEhistoricScore 
    {
        get { return _multPVEhistoricScore; }
        set { _multPVEhistoricScore = value;}
    }
    #endregion

    #region 道具部分：req and response

    /// <summary>  
    /// 玩家捡起的道具个数汇总在这里
    /// 进入战斗ok后，同步到服务器
    /// 游戏退出时候，该实例将被销毁
    /// 
    /// key:道具id
    /// value:已使用的数量
    /// </summary>
    public Dictionary<int, TssSdtInt> itemUsedBag = new Dictionary<int, TssSdtInt>();
    /// <summary>
    /// AddUsedItem records into itemUsedBag only for items drawn from itemCarried, but into this
    /// dictionary for every use. So this one holds the total of carried and picked-up uses.
    /// </summary>
    public Dictionary<int, TssSdtInt> itemUsedAll = new Dictionary<int, TssSdtInt>();
    
    /// <summary>
    /// 该列表临时代表玩家已经携带了道具列表，列表中存贮的是 玩家可携带的最大值
    /// 游戏载入的时候，先调用登陆那个接口，下载玩家携带的道具信息，然后调用表格，修改最大携带量，然后存入到本类中
    /// 游戏退出时候，该实例将被销毁
    /// 
    /// key:道具id
    /// value:玩家准备携带的该道具的最大值
    /// </summary>
    public Dictionary<int, TssSdtInt> itemCarried = new Dictionary<int, TssSdtInt>();

    /// <summary>
    /// 该列表临时代表捡到的道具的个数
    /// 当玩家使用一个道具时候，
    /// 1，先向该列表中查找，如果按存在，则该道具个数-1
    /// 2，查找已携带的列表，如果存在，则使用一个道具
    /// 
    /// 游戏退出时候，该实例将被销毁
    /// 
    /// key:道具id
    /// value:捡到该道具的个数
    /// </summary>
    public Dictionary<int, TssSdtInt> itemPickup = new Dictionary<int, TssSdtInt>();

    /// <summary>
    /// 军械系统增加使用物品的数量
    /// key：道具 id
    /// value： 增加的数量
    /// </summary>
    protected Dictionary<int, int> armorSysAddItem = new Dictionary<int, int>();

    /// <summary>
    /// ClearLevelItems and InitCarriedItems run first, giving itemCarried its storage-based counts;
    /// the mode branch below then replaces or extends them. Only the challenge branch can leave
    /// itemPickup untouched: if the server drop list is empty, pickups from the previous level
    /// carry over.
    /// </summary>
    public void InitLevelItems()
    {
        this.ClearLevelItems();
        this.InitCarriedItems();
        tdrStruct.ResSpecialLevelDesc specialLevelDescRes = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (FGlobalMiscData.Instance.IsStandalonePVEMode() && specialLevelDescRes != null && specialLevelDescRes.iIsOnlyUseSpecialItem == 1)
        {
            this.ClearPickupItems();
            for (int i = 0; i < specialLevelDescRes.iItemTypeCount; i++)
            {
                // Dictionary.Add throws when the table repeats an item id. ClearPickupItems above
                // ensures the dictionary starts empty, so only duplicates within the record itself
                // matter.
                itemPickup.Add(specialLevelDescRes.astItems[i].iItemID, specialLevelDescRes.astItems[i].iItemCount);

                FFileLogger.Log(string.Format("Init itemPickup levelId: {0}, itemId: {1}, itemCount: {2}",
                                             FGlobalMiscData.ProgressInfo.CurLevelID, specialLevelDescRes.astItems[i].iItemID, specialLevelDescRes.astItems[i].iItemCount));
            }
        }
        else if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            this.InitChallengeLevelItems();
        }
        else if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            this.ClearPickupItems();
            this.InitExpeditionLevelItems();
        }
        else
        {
            this.ClearPickupItems();
        }
    }
    /// <summary>
    /// itemCarried is replaced only when the server item list has entries; otherwise the
    /// storage-based counts from InitCarriedItems stay. A repeated resource id overwrites its
    /// earlier count in both dictionaries, while pickupItemAccum still adds every entry's count.
    /// </summary>
    private void InitChallengeLevelItems()
    {
        if (this.ChlgItemList.wCnt > 0)
        {
            this.itemCarried.Clear();
            for (int i = 0; i < this.ChlgItemList.wCnt; ++i)
            {
                int resId = this.ChlgItemList.astItem[i].wResID;
                int count = this.ChlgItemList.astItem[i].wNum;

                if (itemCarried.ContainsKey(resId))
                {
                    itemCarried[resId] = count;
                }
                else
                {
                    itemCarried.Add(resId, count);
                }

                FDebug.Log("---InitLevelItems: ");
                FDebug.Log(string.Format("{0} {1}", resId, count));
            }
        }
        if (this.ChlgDropItemList.wCnt > 0)
        {
            this.ClearPickupItems();
            for (int i = 0; i < this.ChlgDropItemList.wCnt; ++i)
            {
                int resId = this.ChlgDropItemList.astItem[i].wResID;
                int count = this.ChlgDropItemList.astItem[i].wNum;

				pickupItemAccum += count;

                if (itemPickup.ContainsKey(resId))
                {
                    itemPickup[resId] = count;
                }
                else
                {
                    itemPickup.Add(resId, count);
                }
            }

            this.ChlgDropItemList.wCnt = 0; // 清除关卡掉落的道具列表，供下一个关卡使用
        }
    }
    /// <summary>
    /// Expedition levels take carried items only from the expedition manager's list.
    /// InitCarriedItems returns early in this mode, so a null or empty list leaves itemCarried
    /// empty.
    /// </summary>
    private void InitExpeditionLevelItems()
    {
        CSItemList curItemList = FGameRoot.Instance.expeditionMgr.CurLevelItemList;
        itemCarried.Clear();
        if (curItemList != null && curItemList.wCnt > 0)
        {
            for (int i = 0; i < curItemList.wCnt; ++i)
            {
                int resId = curItemList.astItem[i].wResID;
                int count = curItemList.astItem[i].wNum;

                if (itemCarried.ContainsKey(resId))
                {
                    itemCarried[resId] = count;
                }
                else
                {
                    itemCarried.Add(resId, count);
                }
            }
        }
    }

    /// <summary>
    /// Leaves itemPickup, pickupItemAccum and the armor bonuses untouched; callers clear pickups
    /// separately with ClearPickupItems.
    /// </summary>
    public void ClearLevelItems()
    {
        this.itemUsedBag.Clear();
        this.itemUsedAll.Clear();
        this.itemCarried.Clear();
    }

    /// <summary>
    /// Resets the accumulator together with the dictionary, so the two start the next level in
    /// step.
    /// </summary>
    public void ClearPickupItems()
    {
        this.pickupItemAccum = 0;
        this.itemPickup.Clear();
    }

    /// <summary>
    /// Returns 0 for any item without a limit record, even if storage holds some. Otherwise it
    /// starts from the storage count and caps it by mode, checked in this order: challenge, PVP,
    /// team PVE, expedition, then ordinary levels. Example in PVP: storage 10, iPvpLimit 2, VIP
    /// bonus 1 and armor bonus 1 give min(10, 4) = 4.
    /// </summary>
    public int GetItemCarriedMaxCount(int itemId)
    {
        tdrStruct.ResItemLimitCfg rec = FTableMgr.Instance.itemLimitCfg.FindRecord(itemId);
        if (null == rec)
        {
            return 0;
        }

        int count = StorageModule.Instance.GetItemCount(itemId);

        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            // Used as the challenge cap only when the current VIP level has no config row.
            int limit1 = 3;
            tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(VipLevel);
            if (null != vipCfg)
            {
                limit1 = vipCfg.iChlgItemTypeNum;
            }
            count = Mathf.Min(count, limit1);
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())                               // PVP 模式下最大携带量 由Vip 决定
        {
            int vipBuff = 0;
            tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(VipLevel);
            if (null != vipCfg)
            {
                vipBuff = vipCfg.iPvpAdditionalItemCount;
            }

            int rmaBuff = GetArmorSysAddItem(itemId);

            int limit = rec.iPvpLimit;    // pvp 普通模式下道具增加数量
            if (FPVPManger.Instance.IsLansquenetPK())
            {
                limit = rec.iLansKOFLimit;// 战术对抗赛增加
            }
            count = Mathf.Min(count, limit + vipBuff + rmaBuff);
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())                               // 联机 模式下最大携带量 由 选择的难度 决定
        {
            int hardType = FTeamPVEMgr.Instance.curHardType;            // 1 ==> 困难， 2 ==》 疯狂 
            // curHardType must be at least 1 and within MultPveLimitList, since it is used as a
            // one-based index.
            count = Mathf.Min(count, rec.MultPveLimitList[hardType - 1]);
        }
        else if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (subLevel != null)
            {
                FEpdtItemLimit itemLimit = FGameRoot.Instance.expeditionMgr.GetEpdtItemLimit(itemId);
                if(itemLimit != null)
                {
                    count = Mathf.Min(count, itemLimit.num);
                }
                // Applied only when the current sublevel is found. The expedition limit, when
                // present, and the flat cap of 5 both apply, so the smaller wins.
                count = Mathf.Min(count, 5);
            }
        }
        else                                                        // 闯关模式 取决于当前关卡的难度
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (null != subLevel)
            {
                int levelType = (int)subLevel.levelDiffulty;
                // levelDiffulty is used as a one-based index into PveLimitList, so it must be at
                // least 1. With no sublevel found, the storage count is returned uncapped.
                count = Mathf.Min(count, rec.PveLimitList[levelType - 1]);
            }
        }


        return count;
    }

    /// <summary>
    /// Running total of every count added by AddPickupItem and InitChallengeLevelItems since the
    /// last ClearPickupItems; using a picked-up item does not lower it.
    /// </summary>
    public int pickupItemAccum = 0;


    /// <summary>
    /// First decides which item ids the player brings for the current mode, then sets each one's
    /// count in itemCarried through GetItemCarriedMaxCount. Expedition mode returns before touching
    /// itemCarried. On ordinary levels, a missing sublevel yields an empty id list plus an error
    /// log.
    /// </summary>
    public void InitCarriedItems()
    {
        FDebug.Log("InitCarriedItems");
        List<int> itemInBag = null;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            itemInBag = new List<int>();
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                itemInBag.Add(SkillResID.RPG);
                itemInBag.Add(SkillResID.GRENADE);
            }
            else
            {
                if (FPVPManger.Instance.IsLansquenetPK())
                {
                    List<int> skills = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
                    for (int i = 0; i < skills.Count; i++)
                    {
                        if (skills[i] != 0)
                        {
                            itemInBag.Add(skills[i]);
                        }
                    }
                }
                else
                {
                    itemInBag.Add(SkillResID.HEAL);
                    itemInBag.Add(SkillResID.RPG);
                    itemInBag.Add(SkillResID.GRENADE);
                }
            }
        }
        else if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            itemInBag = StorageModule.Instance.GetSkillItems(ELevelType.Challenge);
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            itemInBag = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        }
        else if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            return;
        }
        else
        {
            FSubLevel curSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (curSubLevel == null)
            {
                itemInBag = new List<int>();
                FFileLogger.LogError(string.Format("FGlobalPlayerData::InitCarriedItems\tnull == subLevel, CurLevelID:{0}", FGlobalMiscData.ProgressInfo.CurLevelID));
            }
            else
            {
                itemInBag = StorageModule.Instance.GetSkillItems(curSubLevel.levelType);
            }
        }

        tdrStruct.ResSpecialLevelDesc specialLevelDescRes = FTableMgr.Instance.specialLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        // Special standalone PVE levels carry exactly the items listed in the level record; an
        // item missing from the player's bag list is still added, with count 0.
        if (FGlobalMiscData.Instance.IsStandalonePVEMode() && specialLevelDescRes != null && specialLevelDescRes.iIsOnlyUseSpecialItem == 1)
        {
            for (int i = 0; i < specialLevelDescRes.iItemTypeCount; i++)
            {
                int itemCount = 0;
                int itemId = specialLevelDescRes.astItems[i].iItemID;
                if (itemInBag.Contains(itemId))
                {
                    itemCount = GetItemCarriedMaxCount(itemId);
                }
                // Relies on itemCarried being empty, as InitLevelItems ensures through
                // ClearLevelItems; Dictionary.Add throws on an id already present.
                itemCarried.Add(itemId, itemCount);

                FFileLogger.Log(string.Format("levelId: {0}, itemId: {1}, itemCount: {2}",
                                             FGlobalMiscData.ProgressInfo.CurLevelID, itemId, itemCount));
            }
        }
        else
        {
            for (int i = 0; i < itemInBag.Count; ++i)
            {
                // Zero ids mark empty skill slots and are skipped.
                if (itemInBag[i] == 0)
                {
                    continue;
                }
                int itemCount = GetItemCarriedMaxCount(itemInBag[i]);
                if (itemCarried.ContainsKey(itemInBag[i]))
                {
                    itemCarried[itemInBag[i]] = itemCount;
                }
                else
                {
                    itemCarried.Add(itemInBag[i], itemCount);
                }
                FDebug.Log("---InitCarriedItem: itemCount" + itemCount + " ,itemId=" + itemInBag[i]);
            }
        }

    }

    /// <summary>
    /// 移除已经携带的道具
    /// </summary>
    /// <param name="itemResId"></param>
    /// <param name="count"></param>
    public void RemoveCarriedItem(int itemResId, int count)
    {
        // Both daily-task notifications fire before any lookup, so they are sent even when the
        // item is neither picked up nor carried.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, 
            new FTaskSysEvent(TASKMODE.DAILY, (int)TaskCParamDefine.WHOLE_GAME_GET_ITEM_COUNT, true));
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, 
            new FTaskSysEvent(TASKMODE.DAILY, (int)TaskCParamDefine.WHOLE_GAME_USE_ITEM_COUNT, true));
        //// 优先使用捡到的物品 ===> 记录到使用的装备列表中
        if (this.RemovePickupItem(itemResId, count))
        {
            // Picked-up stock is spent first and recorded only in itemUsedAll. RemovePickupItem
            // takes the whole count from the pickup entry: with 1 picked up and count 2, the entry
            // is removed and itemCarried is left untouched.
            this.AddUsedItem(itemResId, count, false);
        }
        else
        {
            if (itemCarried.ContainsKey(itemResId))
            {
                // Carried use is recorded in both itemUsedBag and itemUsedAll; the carried count
                // is not clamped at zero.
                itemCarried[itemResId] -= count;
                this.AddUsedItem(itemResId, count, true);
                this.AddUsedItem(itemResId, count, false);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_REFRESH_TACTICS_ITEM_COUNT, null, null);
            }  
        }
    }

    public int GetCarriedItemCount(int itemResId)
    {
        if (itemCarried.ContainsKey(itemResId))
        {
            return itemCarried[itemResId];
        }
        return 0;
    }

    /// <summary>
    /// 获取可以使用的 物品的数量
    /// 已携带的 + 已捡取的
    /// </summary>
    /// <param name="itemResId"></param>
    /// <returns></returns>
    public int GetCanUseItemCount(int itemResId)
    {
        // Sum of the carried and picked-up counts, each 0 when absent.
        return GetCarriedItemCount(itemResId) + GetPickupItemCount(itemResId);
    }

    #region 军械系统相关方法

    public int GetArmorSysAddItem(int itemResid)
    {
        if (this.armorSysAddItem.ContainsKey(itemResid))
        {
            return this.armorSysAddItem[itemResid];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Replaces any earlier bonus for the item rather than adding to it. GetItemCarriedMaxCount
    /// reads these bonuses only in PVP.
    /// </summary>
    public void SetArmorSysAddItem(int itemResid, int addNum)
    {
        if (this.armorSysAddItem.ContainsKey(itemResid))
        {
            this.armorSysAddItem[itemResid] = addNum;
        }
        else
        {
            this.armorSysAddItem.Add(itemResid, addNum);
        }

    }

    public void ResetArmorSysAddItem()
    {
        if (this.armorSysAddItem != null)
        {
            this.armorSysAddItem.Clear();
        }
    }
    #endregion 军械系统相关方法

    /// <summary>
    /// 添加已使用的物品记录
    /// </summary>
    public void AddUsedItem(int itemResId, int count, bool isBag)
    {
        // Bag uses also subtract from every ChlgItemList entry with the same resource id. This
        // keeps the server-sent challenge list tracking what remains for later levels.
        if (isBag)
        {
            if (itemUsedBag.ContainsKey(itemResId))
            {
                itemUsedBag[itemResId] += count;
            }
            else
            {
                itemUsedBag.Add(itemResId, count);
            }

            for( int i = 0; i < ChlgItemList.wCnt; ++i)
            {
                if( itemResId == ChlgItemList.astItem[i].wResID)
                {
                    this.ChlgItemList.astItem[i].wNum -= (ushort)count;
                }
            }

        }
        else
        {
            if (itemUsedAll.ContainsKey(itemResId))
            {
                itemUsedAll[itemResId] += count;
            }
            else
            {
                itemUsedAll.Add(itemResId, count);
            }
        }
    }

    /// <summary>
    /// 携带的道具使用数量
    /// </summary>
    /// <returns></returns>
    public int GetUsedItemCount()
    {
        // Counts only items drawn from the carried bag; picked-up uses live in itemUsedAll and are
        // not included.
        int count = 0;
        foreach (KeyValuePair<int, TssSdtInt> kvp in itemUsedBag)
        {
            count += kvp.Value;
        }
        return count;
    }

    /// <summary>
    /// 捡到道具，进行 增加
    /// </summary>
    /// <param name="itemResId"></param>
    /// <param name="count"></param>
    public void AddPickupItem(int itemResId, int count = 1)
    {
		// Adds to the running accumulator as well as the per-item count, then fires the refresh
		// event so the tactics item display updates.
		pickupItemAccum += count;

        if (itemPickup.ContainsKey(itemResId))
        {
            itemPickup[itemResId] += count;
        }
        else
        {
            itemPickup.Add(itemResId, count);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_REFRESH_TACTICS_ITEM_COUNT, null, null);
    }

    /// <summary>
    /// 捡到的物品中，移除道具
    /// </summary>
    /// <param name="itemResId"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public bool RemovePickupItem(int itemResId, int count)
    {
        // Returns true whenever the id is present, even if count exceeds the stock. The entry is
        // removed once its count reaches 0 or below, so GetPickupItemCount then reports 0.
        if (itemPickup.ContainsKey(itemResId))
        {
            itemPickup[itemResId] -= count;
            if (itemPickup[itemResId] <= 0)
            {
                itemPickup.Remove(itemResId);
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_REFRESH_TACTICS_ITEM_COUNT, null, null);
            return true;
        }
        return false;
    }

    public int GetPickupItemCount(int itemResId)
    {
        if (itemPickup.ContainsKey(itemResId))
        {
            return itemPickup[itemResId];
        }

        return 0;
    }
	#endregion

	#region 玩家聊天框
	// 弹框：根据协议返回的消息进行弹框
	public bool HanleServerPopMsgNotify(ushort msgID, ref CSMsgBody pkg)
	{
		// Shows the server-supplied text with an OK button. Other message ids, or a null body, do
		// nothing, and the method returns true either way.
		MsgID msgEnum = (MsgID)msgID;
		if (msgEnum == MsgID.MsgIDCsPopMsgNotify)
		{
			CSPopMsgNotify pb_protocol = pkg.stPopMsgNotify;
			if (pb_protocol != null) 
			{
				FPopMsgMgr.Instance.Show(FTableMgr.BytesToString(ref pb_protocol.szPopMsg), POPMSG_TYPE.OK);
			}
		}
		return true;
	}

    /// <summary>
    /// 返回true表示金币充足，可以下一步的操作
    /// </summary>
    /// <param name="needGold"></param>
    /// <param name="showTips"></param>
    /// <returns></returns>
    public bool CheckIsGoldEnough(int needGold, bool showTips =true)
    {
        // The check is strict, so having exactly the needed amount passes: needing 100 with 100
        // gold returns true. When short and showTips is set, an OK/NO prompt opens, and
        // OnCheckIsBuyGold fires the buy-gold UI event only on confirm.
        if (needGold > gold)
        {
            if (showTips)
            {
                FPopMsgMgr.Instance.Show(FPopMsgID.GOLD_IS_NOT_ENOUGH, POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsBuyGold, FTableMgr.Instance.GetPopMsgStr(106));
            }
            return false;
        }
        return true;
    }
    private void OnCheckIsBuyGold(bool isBuy)
    {
        if (isBuy)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_SHOW_BUY_GOLD_UI, null, null);
        }
    }

    /// <summary>
    /// Holds the channel passed to the latest CheckIsDiamondEnough call that showed a prompt.
    /// OnCheckIsBuyDiamond forwards it with the recharge event, so a newer prompt overwrites the
    /// channel of an older one.
    /// </summary>
    private string _tmpChannelID;
    /// <summary>
    /// 返回true表示钻石充足，可以下一步的操作
    /// </summary>
    /// <param name="needDiamond"></param>
    /// <param name="showTips"></param>
    /// <returns></returns>
    public bool CheckIsDiamondEnough(int needDiamond, bool showTips = true, int popMsgId = 400003, string channelID = null)
    {
        // Same strict comparison as the gold check; popMsgId lets callers choose which message the
        // prompt shows.
        if (needDiamond > diamond)
        {
            if (showTips)
            {
                #region 传入支付渠道ID
                this._tmpChannelID = channelID;
                FPopMsgMgr.Instance.Show(popMsgId, POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsBuyDiamond, FTableMgr.Instance.GetPopMsgStr(154));
                #endregion
            }
            return false;
        }
        return true;
    }

    private void OnCheckIsBuyDiamond(bool isBuy)
    {
        if (isBuy)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_SHOW_RECHARGE_UI, this._tmpChannelID, null);
        }
    }
    #endregion


    /// <summary>
	/// 战术祝福相关:> begin:
	/// </summary>

    private const int BLESSING_SYS_COUNT = 5;           // chap, vehicle, challenge, 

	/// <summary>
	/// Indexed directly by the value GetBlessSysTypeOfCurrentLevel returns, so every
	/// BlessingSysType value it can return must be below BLESSING_SYS_COUNT. The slots are created
	/// in the constructor and never replaced, only overwritten field by field.
	/// </summary>
	private FBlessingInfo[] blessingInfoList = new FBlessingInfo[BLESSING_SYS_COUNT];
    /// <summary>
    /// Per-level copy of the active blessing, filled by InitCarriedBlessing and handed out by
    /// GetCarriedBlessing.
    /// </summary>
    private FBlessingInfo carriedBlessing = new FBlessingInfo();

    /// <summary>
    /// 获取指定关卡的战术祝福系统类型 [战役类型0, 载具类型1, 挑战模式2]
    /// </summary>
    /// <returns></returns>
    public int GetBlessSysTypeOfCurrentLevel()
    {
        // Checked in priority order: PVP or festival give −1, then team PVE, expedition and
        // challenge. Otherwise the current sublevel's type picks vehicle or campaign. Any other
        // level type, or a missing sublevel, gives −1.
        if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsFestivalMode())
        {
            return -1;      // 无类型代码
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return (int)BlessingSysType.TEAMPVEBLESSING;
        }
        else if (FGlobalMiscData.Instance.IsExpeditionMode() )
        {
            return (int)BlessingSysType.EXPEDITIONBLESSING;
        }
        else if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            return (int)BlessingSysType.CHALLENGEBLESSING;
        }
        else
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (subLevel != null)
            {
                if (subLevel.levelType == ELevelType.Vehicle)
                {
                    return (int)BlessingSysType.VEHICLEBLESSING;
                }
                else if (subLevel.levelType == ELevelType.Pass)
                {
                    return (int)BlessingSysType.CHAPBLESSING;
                }
            }
        }

        return -1;      // 无类型代码
    }

    // 获取指定关卡战术祝福信息
    public FBlessingInfo GetBlessingInfoOfCurrentLevel()
    {
        // Returns null in PVP or when the level has no blessing type. Otherwise it returns the
        // live slot object, so changes made to it persist.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            int blessSysType = GetBlessSysTypeOfCurrentLevel();
            if (blessSysType >= 0)
            {
                return this.blessingInfoList[blessSysType];
            }
        }
        return null;
    }

    /// <summary>
    /// Range-checked against BLESSING_SYS_COUNT, returning null outside 0 to 4.
    /// </summary>
    public FBlessingInfo GetBlessingInfo(int blessSysType)
    {
        if (blessSysType >= 0 && blessSysType < BLESSING_SYS_COUNT)
        {
            return this.blessingInfoList[blessSysType];
        }
        return null;
    }

    // 清除指定关卡战术祝福信息
    public void ClearBlessingInfoOfCurrentLevel()
    {
        // Zeroes the slot's fields in place rather than removing the object, which keeps the array
        // free of nulls.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            int blessSysType = GetBlessSysTypeOfCurrentLevel();
            if (blessSysType >= 0)
            {
                FBlessingInfo blessingInfo = GetBlessingInfo(blessSysType);
                if (blessingInfo != null)
                {
                    blessingInfo.iID = 0;
                    blessingInfo.iType = 0;
                    blessingInfo.iValue = 0;
                }
            }
        }
    }

    /// <summary>
    /// 参考GCP工程中的方法
    /// </summary>
    public void InitCarriedBlessing()
    {
        // Copies the current level's slot into carriedBlessing. Outside both challenge modes it
        // then zeroes the slot, so one level uses up the blessing; in challenge the slot stays for
        // the next level. When the level has no blessing type, carriedBlessing keeps its previous
        // contents.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            FBlessingInfo blessingInfo = GetBlessingInfoOfCurrentLevel();
            if (blessingInfo == null || carriedBlessing == null)
            {
                return;
            }

            carriedBlessing.iID = blessingInfo.iID;
            carriedBlessing.iType = blessingInfo.iType;
            carriedBlessing.iValue = blessingInfo.iValue;

            if (!FChallengeManager.IsChlging && !FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                // 如果不是挑战模式，不管有没有战术祝福信息，都会清空
                ClearBlessingInfoOfCurrentLevel();
            }
        }
    }

    /// <summary>
    /// Hands out the shared carriedBlessing instance itself, and only in standalone PVE or team
    /// PVE.
    /// </summary>
    public FBlessingInfo GetCarriedBlessing()
    {
        //不带战术祝福的战斗模式下，返回null
        if (FGlobalMiscData.Instance.IsStandalonePVEMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return this.carriedBlessing;
        }
        return null;
    }

    /// <summary>
	/// 战术祝福相关:> end:
	/// </summary>

    // 把当前玩家标示释放出去
    public bool IsPlayerSelf(ulong roleID)
    {
        // Compares against PlayerGid, which is 0 before init, so a role id of 0 matches until
        // then.
        return this.PlayerGid == roleID;
    }

    /// <summary>
    /// Returns false for a wrong id or a null body. A response arriving after IsGuestBind is
    /// already set is treated as a repeat and ignored. On a server error, a tip with a fixed
    /// message is shown if the error code has a pop message type configured. Success outside guest
    /// login changes nothing.
    /// </summary>
    public bool HandleGuestTransferOutRsp(ushort msgId, ref CSMsgBody pkg)
    {
        if (msgId != (ushort)MsgID.MsgIdCSguesttansferOutRsp)
        {
            FFileLogger.LogError("[FGlobalPlayerData]:HandleGuestTransferOutRsp msgId = " + msgId + " is not match.");
            return false;
        }

        CSGuestTransferOutRsp rsp = pkg.stGuestTransferOutRsp;
        if (rsp == null)
        {
            FFileLogger.LogError("[FGlobalPlayerData]:HandleGuestTransferOutRsp stGuestTransferOutRsp is null.");
            return false;
        }

        if (FGlobalMiscData.Instance.IsGuestBind)
        {
            FFileLogger.LogError("[FGlobalPlayerData]:HandleGuestTransferOutRsp Receive Netmessage is repeat.");
            return true;
        }

        if (rsp.iEno != (int)ErrorCodeEnum.Success)
        {
            FFileLogger.LogError("[FGlobalPlayerData]:HandleGuestTransferOutRsp rspEno = " + rsp.iEno);
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != (int)POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(156), 2);
            }
            return true;
        }

        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            
            // 绑定成功，开始重新登陆
            FGlobalMiscData.Instance.IsGuestBind = true;
            // Snapshots every field of the current MSDK login result into a new LoginRetInfo
            // before the logout calls below run, and stores it as GuestLoginInfo.
            LoginRetInfo loginRetInfo = new LoginRetInfo((int)MSDK.Instance.loginRetInfo.flag, (int)MSDK.Instance.loginRetInfo.platform, MSDK.Instance.loginRetInfo.openid,
                                                         MSDK.Instance.loginRetInfo.pf, MSDK.Instance.loginRetInfo.pfKey, MSDK.Instance.loginRetInfo.userid, 
                                                         MSDK.Instance.loginRetInfo.accessToken, MSDK.Instance.loginRetInfo.refreshToken, MSDK.Instance.loginRetInfo.payToken);
            FGlobalMiscData.Instance.GuestLoginInfo = loginRetInfo;
            // Clears isLogin and isNotice, then tears down the network session, the connection,
            // the MSDK session and cached user data, in that order. Application.LoadLevel then
            // switches to the login scene.
            FGlobalMiscData.Instance.isLogin = false;
            FGlobalMiscData.Instance.isNotice = false;
            FNetMsgManager.Instance.OnLogout();
            FGameRoot.Instance.gcpConnection.CloseConnection(); // 断开连接
            FGlobalMiscData.Instance.isMSDKReLogin = true;      // 标记
            MSDK.Instance.logout(); // 退出登陆
            MSDKUserMgr.Instance.ClearUserInfos();              // 清除玩家系统数据

            // 返回登陆页面，重新登陆 
            Application.LoadLevel("Level_Login");
        }

        return true;
    }

    /// <summary>
    /// Returns false for a wrong id or a null body. Otherwise platformLevel takes chIsVip and the
    /// player VIP UI event fires.
    /// </summary>
    public bool HandlePlatVipRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgIdCsQIsVipRes)
        {
            return false;
        }
        
        CSQQVipRes rsp = pkg.stQQVipRes;
        if (rsp == null)
        {
            return false;
        }

        FFileLogger.Log("[FGlobalPlayerData]::HandlePlatVipRsp PlatVip Step3　type = " + rsp.chIsVip);
        platformLevel = rsp.chIsVip;

        // UI 刷新
        FGameRoot.rootEventDispatcher.FireSynchorEvent( FEventDefine.EVENT_UPDATE_PLAYERVIP, 0, 0);

        return true;
    }

    /// <summary>
    /// Gates whether SendAntiCheatDataReq adds pawn and weapon stats. With it false, the report
    /// carries only the avatar and weapon resource ids.
    /// </summary>
    [HideInInspector]
    public bool isCanReportWeaponInfo = false;

    /// <summary>
    /// Answers the server's notify by building and sending the report at once. Once the id matches,
    /// it returns true whatever SendAntiCheatDataReq returns.
    /// </summary>
    private bool HandleReportAntiCheatDataNotify(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgIdCSReportAntiCheatDataNotify)
        {
            FDebug.LogError("HandleReportAntiCheatDataNotify failed, invalid msgId=" + msgID);
            return false;
        }

        SendAntiCheatDataReq();

        return true;
    }

    private List<ulong> imgUllRoleIdList = new List<ulong>();
    /// <summary>
    /// Maps role id to head image URL. An empty string marks an id already requested but not yet
    /// answered, which keeps repeat requests from going out. CheckRemoveImgKey drops those empty
    /// entries so they can be requested again.
    /// </summary>
    private Dictionary<ulong, string> imgDic = new Dictionary<ulong, string>();
    /// <summary>
    /// Caller-supplied value from the most recent batch request, returned with the multi-entry
    /// notify event. A later request replaces it, even if an earlier reply has not yet arrived.
    /// </summary>
    private object urlParam;
    private bool isStartEmptyNoUseUrlKeyCD = false;
    private float emptyUrlKeyCDTime = 20f;

    /// <summary>
    /// Walks the input from the end, skipping zero ids, ids already in imgDic and ids MSDKUserMgr
    /// already has an icon for. Each kept id is marked in imgDic with an empty string, so a
    /// duplicate later in the walk is skipped. The request list is therefore in reverse input
    /// order.
    /// </summary>
    public void HandleHeadImgUrlReq(List<ulong> roleIdList, object param = null)
    {
        if (roleIdList == null)
        {
            return;
        }
        if (roleIdList.Count <= 0)
        {
            return;
        }

        List<ulong> idList = new List<ulong>();
        for (int i = roleIdList.Count - 1; i >= 0; --i)
        {
            if (roleIdList[i] != 0)
            {
                if (!imgDic.ContainsKey(roleIdList[i]))
                {
                    if (MSDKUserMgr.Instance != null)
                    {
                        if(MSDKUserMgr.Instance.IsContainHeadIcon(roleIdList[i].ToString()))
                        {
                            continue;
                        }
                    }
                    ulong id = roleIdList[i];
                    idList.Add(id);
                    imgDic.Add(id, string.Empty);
                }
            }
        }
        if (idList.Count <= 0)
        {
            return;
        }
        urlParam = param;
        // Splits the ids into requests of at most 100. Example: 250 ids give batchNum 2 and rest
        // 50, which becomes 3 batches of 100, 100 and 50. 200 ids give two full batches with rest
        // 0.
        int eachReqNum = 100;
        int batchNum = idList.Count / eachReqNum;
        int rest = idList.Count - batchNum * eachReqNum;
        if (rest > 0)
        {
            ++batchNum;
        }
        for (int i = 0; i < batchNum; ++i)
        {
            ulong[] headIdList = null;
            // Every batch but the last is full. The last is full too when rest is 0; otherwise it
            // holds rest entries.
            if (i < batchNum - 1 || i == batchNum - 1 && rest == 0)
            {
                headIdList = new ulong[eachReqNum];
            }
            else
            {
                headIdList = new ulong[rest];
            }
            // Starts at this batch's offset and runs to the end of idList. Only indices that fit
            // in headIdList are written, so each batch takes its own slice.
            for (int j = 0 + i * eachReqNum; j < idList.Count; ++j)
            {
                int index = j - i * eachReqNum;
                if (index < headIdList.Length)
                {
                    headIdList[index] = idList[j];

                    if (!imgDic.ContainsKey(idList[j]))
                    {
                        imgDic.Add(idList[j], string.Empty);
                    }
                }
            }

            CSBatchGetImageUrlReq req = new CSBatchGetImageUrlReq();
            req.iNum = headIdList.Length;
            req.RoleIDList = headIdList;
            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsBatchGetImageUrlReq, req);
        }
    }

    /// <summary>
    /// Single-id form with the same filters as the batch form. It marks the id pending in imgDic
    /// before sending one request.
    /// </summary>
    public void HandleHeadImgUrlReq(ulong roleId)
    {
        if (roleId == 0)
        {
            return;
        }
        if (MSDKUserMgr.Instance != null && MSDKUserMgr.Instance.IsContainHeadIcon(roleId.ToString()))
        {
            return;
        }
        if (imgDic.ContainsKey(roleId))
        {
            return;
        }
        imgDic.Add(roleId, string.Empty);
        CSBatchGetImageUrlReq req = new CSBatchGetImageUrlReq();
        req.iNum = 1;
        req.RoleIDList = new ulong[1];
        req.RoleIDList[0] = roleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsBatchGetImageUrlReq, req);
    }

    /// <summary>
    /// Stores each valid URL in imgDic, replacing the pending empty marker. It registers the URL
    /// with MSDKUserMgr under the friend's nickname, or under the player's own nickname for the
    /// player's id. DownloadPics runs after the loop even when iNum is 0. A single valid entry
    /// fires the single-image event with its role id; any other non-empty reply fires the batch
    /// event with urlParam.
    /// </summary>
    private bool HandleHeadImgUrlNotify(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgIdBatchGetImageUrlNotify)
        {
            FDebug.LogError("HandleHeadImgUrlRsp failed, invalid msgId=" + msgID);
            return false;
        }

        CSBatchGetImageUrlNotify rsp = pkg.stBatchGetImageUrlNotify;
        if (rsp == null)
        {
            return false;
        }
        for (int i = 0; i < rsp.iNum; ++i)
        {
            if (rsp.astImageUrlInfoList[i] != null&&rsp.astImageUrlInfoList[i].ullRoleId!=0)
            {
                imgDic[rsp.astImageUrlInfoList[i].ullRoleId] = FTableMgr.BytesToString(ref rsp.astImageUrlInfoList[i].szHeadImgUrl);
                string name = null;
                if (FFriendSysManager.Instance != null)
                {
                    name = FFriendSysManager.Instance.GetFriendNickName(rsp.astImageUrlInfoList[i].ullRoleId);
                }
                if (rsp.astImageUrlInfoList[i].ullRoleId == playerGID&&MSDKUserMgr.Instance!=null)
                {
                    MSDKUserInfo selfInfo = MSDKUserMgr.Instance.userSelf;
                    if (selfInfo != null)
                    {
                        name = selfInfo.nickName;
                    }
                }
                MSDKUserMgr.Instance.AddInfo(rsp.astImageUrlInfoList[i].ullRoleId.ToString(), false, name, null, 
                    FTableMgr.BytesToString(ref rsp.astImageUrlInfoList[i].szHeadImgUrl));
                
            }
        }
        MSDKUserMgr.Instance.DownloadPics(null);

        if (rsp.iNum > 0)
        {
            if (rsp.iNum == 1 && rsp.astImageUrlInfoList[0] != null && rsp.astImageUrlInfoList[0].ullRoleId != 0)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ON_SINGLE_IMAGE_URL_NTF, rsp.astImageUrlInfoList[0].ullRoleId);
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ON_IMAGE_URL_NTF, urlParam);
            }
        }

        return true;
    }

    /// <summary>
    /// 添加Img到字典
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="imgUrl"></param>
    public void AddImgUrl(ulong roleID,string imgUrl)
    {
        if (imgDic == null)
        {
            return;
        }
        if (imgUrl == null)
        {
            return;
        }
        if (roleID == 0)
        {
            return;
        }
        if (!imgDic.ContainsKey(roleID) || (imgDic.ContainsKey(roleID) && imgDic[roleID] != null && imgDic[roleID].Length == 0))
        {
            imgDic[roleID] = imgUrl;
        }
    }

    /// <summary>
    /// 移除内容为空的story
    /// </summary>
    public void CheckRemoveImgKey()
    {
        // Iterates over a copy of the keys so that entries can be removed from imgDic during the
        // loop. Every pending empty or null entry is dropped, and the cooldown flag is reset.
        if (imgDic == null)
        {
            return;
        }
        if (imgDic.Count <= 0)
        {
            return;
        }
        List<ulong> keys = new List<ulong>(imgDic.Keys);
        for (int i = 0; i < keys.Count; ++i)
        {
            if (imgDic.ContainsKey(keys[i]))
            {
                if (imgDic[keys[i]] == null || imgDic[keys[i]] == string.Empty)
                {
                    imgDic.Remove(keys[i]);
                }
            }
        }
        isStartEmptyNoUseUrlKeyCD = false;
    }

    /// <summary>
    /// Resolution order: id 0 gives the default icon, and the player's own id uses the self icon.
    /// Next come an icon MSDKUserMgr already holds, an explicit imageUrl, then a cached URL in
    /// imgDic. A pending empty entry shows the default icon. An unknown id triggers a URL request
    /// and shows the default until the notify arrives.
    /// </summary>
    public void GetIconByRoleId(ulong roleId, UITexture tex, string imageUrl = "")
    {
        if (roleId == 0)
        {
            if (tex != null)
            {
                tex.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
            }
            return;
        }
        if (Instance != null && roleId == PlayerGid)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref tex);
            return;
        }
        if (MSDKUserMgr.Instance != null && MSDKUserMgr.Instance.IsContainHeadIcon(roleId.ToString()))
        {
            MSDKUserMgr.Instance.GetUserIcon(roleId.ToString(), ref tex);
        }
        else
        {
            if (imageUrl != null && imageUrl.Length > 0)
            {
                MSDKUserMgr.Instance.AddInForAndLoadIcon(roleId.ToString(), false, null, null, imageUrl, tex);
                return;
            }

            if (imgDic.ContainsKey(roleId))
            {
                if (imgDic[roleId] != null && imgDic[roleId] != string.Empty)
                {
                    MSDKUserMgr.Instance.AddInForAndLoadIcon(roleId.ToString(), false, null, null, imgDic[roleId], tex);
                }
                else
                {
                    if (tex != null)
                    {
                        tex.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
                    }
                }

            }
            else
            {
                HandleHeadImgUrlReq(roleId);
                if (tex != null)
                {
                    tex.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
                }
            }
        }
    }

    /// <summary>
    /// Returns −1 without sending when the connection is missing or not connected, or when the main
    /// role's prop or play-list entry is missing; otherwise it sends and returns 0. Pawn stats and
    /// weapon attributes are added only in game with isCanReportWeaponInfo set. Without them, the
    /// report still goes out with the resource ids.
    /// </summary>
    int SendAntiCheatDataReq()
    {
        if (FGameRoot.Instance.gcpConnection != null)
        {
            if (FGameRoot.Instance.gcpConnection.GetNetState() != NetState.Connected)
            {
                FDebug.LogError("SendAntiCheatDataReq failed, net is not connected!");
                return -1;
            }
        }
        else
        {
            FDebug.LogError("SendAntiCheatDataReq failed, gcpConnection is NULL!");
            return -1;
        }

        int roleID = StorageModule.Instance.GetMainRoleGID();
        FMainRoleProp mainRoleProp = StorageModule.Instance.GetMainRoleInfo(roleID);

        CSReportAntiCheatDataReq reportReq = new CSReportAntiCheatDataReq();
        if (mainRoleProp == null)
        {
            FDebug.LogError("SendAntiCheatDataReq failed, roleProp is NULL!");
            return -1;
        }
        reportReq.iAvatarResId = mainRoleProp.teamMemberDetail.iAvatarResId;

        PlayListDetail playerDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleID);
        if (playerDetail == null)
        {
            FDebug.LogError("SendAntiCheatDataReq failed, playerDetail is NULL!");
            return -1;
        }

        FWeaponProp mainWeapon = StorageModule.Instance.GetWeaponInfo(playerDetail.iMainHandID);
        if (mainWeapon != null && mainWeapon.weaponDetail != null)
        {
            reportReq.iMainWeaponResId = mainWeapon.weaponDetail.iResId;
        }

        FWeaponProp subWeapon = StorageModule.Instance.GetWeaponInfo(playerDetail.iOffHandID);
        if (subWeapon != null && subWeapon.weaponDetail != null)
        {
            reportReq.iSubWeaponResId = subWeapon.weaponDetail.iResId;
        }

        if (FGameManager.Instance != null && isCanReportWeaponInfo)
        {
            if (FPlayerController.Instance != null && FPlayerController.Instance.MyPawn != null)
            {
                FPlayerPawn FPlayerPawnTemp = FPlayerController.Instance.MyPawn as FPlayerPawn;
                if (FPlayerPawnTemp != null)
                {
                    reportReq.iMaxHp = FPlayerPawnTemp.maxHealth;
                    reportReq.iArmor = (int)FPlayerPawnTemp.armorValue;
                    reportReq.iGameMode = (int)GetCurGameMode();
                    reportReq.iSkillPower = FPlayerPawnTemp.SkillPower;
                    if (FPlayerPawnTemp.weaponManager != null)
                    {
                        if (mainWeapon != null && mainWeapon.weaponDetail != null)
                        {
                            FWeapon mainWeaponTemp = FPlayerPawnTemp.weaponManager.GetWeaponByInstId(mainWeapon.weaponDetail.iId, true);
                            if (mainWeaponTemp != null)
                            {
                                // Slot 0 of astWeaponDataList receives the main-hand weapon and
                                // slot 1 the off-hand. Both entries must already exist in the
                                // request, since FillCSWeaponKeyAttrData returns false for a null
                                // entry.
                                FillCSWeaponKeyAttrData(mainWeaponTemp, reportReq.astWeaponDataList[0]);
                            }
                        }

                        if (subWeapon != null && subWeapon.weaponDetail != null)
                        {
                            FWeapon subWeaponTemp = FPlayerPawnTemp.weaponManager.GetWeaponByInstId(subWeapon.weaponDetail.iId, false);
                            if (subWeaponTemp != null)
                            {
                                FillCSWeaponKeyAttrData(subWeaponTemp, reportReq.astWeaponDataList[1]);
                            }
                        }
                    }
                }
                else
                {
                    FDebug.Log("fill CSReportAntiCheatDataReq' pawn info failed ,FPlayerController.Instance.MyPawn is not playerPawn!");
                }
            }
            else
            {
                FDebug.Log("fill CSReportAntiCheatDataReq' pawn info failed ,FPlayerController.Instance in null!");
            }
        }
        else
        {
            FDebug.Log("fill CSReportAntiCheatDataReq' pawn info failed ,not in game!");
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsReportAntiCheatDataReq, reportReq);
        return 0;
    }

    /// <summary>
    /// Checked in order: team PVE, then PVP split into free-move and standalone, then challenge,
    /// with standalone PVE as the fallback for everything else.
    /// </summary>
    CSGameMode GetCurGameMode()
    {
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return CSGameMode.CS_GAMEMODE_MULTIPLE_PVE;
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                return CSGameMode.CS_GAMEMODE_FREEMOVE_PVP;
            }
            else // 加上FGlobalMiscData.Instance.IsStandalonePVP()
            {
                return CSGameMode.CS_GAMEMODE_STAND_ALONE_PVP;
            }
        }
        else if (FGlobalMiscData.Instance.IsChlgMode())
        {
            return CSGameMode.CS_GAMEMODE_CHALLENGE;
        }
        else
        {
            return CSGameMode.CS_GAMEMODE_STAND_ALONE_PVE;
        }
    }

    /// <summary>
    /// Converts times to whole milliseconds: a 1.5 s reload becomes 1500, and fireRate 8 per second
    /// gives a fire interval of 1000 / 8 = 125. Damage is truncated to int.
    /// </summary>
    bool FillCSWeaponKeyAttrData(FWeapon weapon, CSWeaponKeyAttrData keyAttrData)
    {
        if (weapon == null || keyAttrData == null)
        {
            FDebug.LogError("FillCSWeaponKeyAttrData failed, weapon=" + weapon + ",keyAttrData=" + keyAttrData);
            return false;
        }

        keyAttrData.iWeaponInstId = weapon.Detail.iId;
        keyAttrData.iWeaponResId = weapon.weaponResId;
        keyAttrData.iWeaponDamage = (int)weapon.damage;
        keyAttrData.iAmmoPerCharge = weapon.ammoPerCharge;
        keyAttrData.iReloadTime = (int)(weapon.reloadTime * 1000);
        keyAttrData.iFireInterval = (int)(1000.0f / weapon.fireRate);

        return true;
    }

    /// <summary>
    /// Splits a second count into days, hours, minutes and seconds, formatting each with its pop
    /// message template. Larger units that are 0 are omitted, while the seconds part is always
    /// appended because a uint is never negative. Example: 90061 gives 1 day, 1 hour, 1 minute and
    /// 1 second; 3600 gives 1 hour and 0 seconds.
    /// </summary>
    public string GetTimeDesc(uint time)
    {
        string str = string.Empty;

        if (time >= 24 * 3600)
        {
            str += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / (24 * 3600));
            time -= time / (24 * 3600) * (24 * 3600);
        }
        if (time >= 3600)
        {
            str += string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), time / 3600);
            time -= time / 3600 * 3600;
        }
        if (time >= 60)
        {
            str += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time / 60);
            time -= time / 60 * 60;
        }
        if (time >= 0)
        {
            str += string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
        }
        return str;
    }
}
