/*
 * Routes activity links. Strings that begin with the in-game header are matched by prefix against
 * InGameJumpDict and turned into a state change, a panel or an event; anything else is handed to
 * Application.OpenURL. GotoUrl tries each Fetch method in a fixed order and stops at the first
 * that returns true. Each Fetch checks its own prefix, applies guest or access checks with a popup
 * on refusal, then acts. CheckUrlVaild performs the same prefix match plus the integer parameter
 * rules of InGameJumpParamsVaildDict without acting, while ParseParams and GetIntParam read query
 * values after the last '?'.
 */
using System;
using System.Collections.Generic;

public static class FActiveUrlJumper
{
    /// <summary>
    /// Prefix that separates in-game jumps from external links in both GotoUrl and CheckUrlVaild,
    /// and the start of every value in InGameJumpDict.
    /// </summary>
    const string InGameJumpHeader = "fenbevo://";
    public const string ToPVPEntranceKey = "PVPEntranceUrl";//竞技场
    public const string ToChallengeKey = "ChallengeUrl";//试炼场
    public const string ToPVEEntranceKey = "PVEEntranceUrl";//普通副本
    public const string ToShopKey = "ShopUrl";//商店
    public const string ToPVPShopKey = "PVPShopUrl";//竞技场商店
    public const string ToChallengeShopKey = "ChallengeShopUrl";//试炼场商店
    public const string ToBuyGoldKey = "BuyGoldUrl";//金币购买
    public const string ToBuyDiamondKey = "BuyDiamondUrl";//钻石购买
    public const string ToSendPowerKey = "SendPowerUrl";//赠送体力
    public const string ToTeamInfoKey = "TeamInfoUrl";//卡牌信息 英雄、魔灵、魔装
    public const string ToMonthSignKey = "MonthlySignUrl";//月签到
    public const string ToFriendSysKey = "FriendSysUrl";//友情系统
    public const string ToTaskSysKey = "TaskSysUrl";//任务系统

    /// <summary>
    /// Query parameter names read from ParseParams results for the pve, shop and teaminfo links.
    /// </summary>
    const string ToPVEEntranceParam_Difficulty = "difficulty";
    const string ToShop_Type = "type";
    const string ToTeamInfo_Tab = "tab";

    /// <summary>
    /// GotoUrl and CheckUrlVaild match by prefix, so "pvp" also matches "pvpshop"; the Fetch checks
    /// below handle that, and foreach order over this dictionary is not guaranteed.
    /// </summary>
    public static readonly Dictionary<string, string> InGameJumpDict =
        new Dictionary<string, string>()
    {
        {ToPVPEntranceKey, string.Format("{0}pvp",InGameJumpHeader)},
        {ToChallengeKey, string.Format("{0}challenge", InGameJumpHeader)},
        {ToPVEEntranceKey, string.Format("{0}pve?difficulty=",InGameJumpHeader)},
        {ToShopKey, string.Format("{0}shop?type=",InGameJumpHeader) },
        {ToPVPShopKey, string.Format("{0}pvpshop",InGameJumpHeader) },
        {ToChallengeShopKey,string.Format("{0}challengeshop",InGameJumpHeader) },
        {ToBuyGoldKey,string.Format("{0}buygold",InGameJumpHeader) },
        {ToBuyDiamondKey,string.Format("{0}buydiamond",InGameJumpHeader)},
        {ToSendPowerKey,string.Format("{0}sendpower",InGameJumpHeader) },
        {ToTeamInfoKey,string.Format("{0}teaminfo?tab=",InGameJumpHeader) },
        {ToMonthSignKey,string.Format("{0}monthlysign",InGameJumpHeader) },
        {ToFriendSysKey,string.Format("{0}friendsys",InGameJumpHeader) },
        {ToTaskSysKey,string.Format("{0}tasksys",InGameJumpHeader) },
    };

    /// <summary>
    /// For each link key that takes a parameter, lists the allowed integer values of that
    /// parameter; keys absent here get no parameter check. Both CheckUrlVaild and the matching
    /// Fetch method enforce these lists; for example, difficulty must be 1, 2 or 3.
    /// </summary>
    public static readonly Dictionary<string, Dictionary<string, List<int>>> InGameJumpParamsVaildDict =
        new Dictionary<string, Dictionary<string, List<int>>>()
    {
        {ToPVEEntranceKey, new Dictionary<string, List<int>>
        { {ToPVEEntranceParam_Difficulty, new List<int>() { 1, 2, 3 }} }
        },
        {ToShopKey, new Dictionary<string, List<int>>
        { {ToShop_Type, new List<int>() { 0,1,2,3,4,5,6 }} }
        },
        {ToTeamInfoKey, new Dictionary<string, List<int>>
        { {ToTeamInfo_Tab, new List<int>() { 1, 2, 3}} }
        },
    };

    /// <summary>
    /// Returns true only when an in-game link was recognised and acted on. Refused, malformed or
    /// unknown in-game links return false, and so do external links even though they are opened.
    /// </summary>
    public static bool GotoUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            FFileLogger.LogError("FActiveUrlJumper::GotoUrl url IsNullOrEmpty");
            return false;
        }

        var isInGameJump = url.StartsWith(InGameJumpHeader);
        if (isInGameJump)
        {
            // Short-circuits at the first true. A Fetch that matches its prefix but refuses
            // returns false, so later Fetch methods still run, but each acts only on its own
            // prefix.
            return FetchToPVP(url) || FetchToChallenge(url) || FetchToPVE(url) || FetchToShop(url)
                || FetchToPVPShop(url) || FetchToBuyGold(url) || FetchToSendPower(url) || FetchToBuyDiamond(url)
                || FetchToChallengeShop(url) || FetchToTeamInfo(url) || FetchToMonthlySign(url) || FetchFriendSys(url)
                || FetchTaskSys(url);
        }
        else
        {
            // External links are opened through Unity and always report false.
            UnityEngine.Application.OpenURL(url);
            return false;
        }
    }

    /// <summary>
    /// Validates without side effects. External links are accepted as they are. An in-game link
    /// passes only if a registered prefix matches and, when that key has rules, every listed
    /// parameter is present, parses as an int and is in its allowed list. Parameters that are not
    /// listed are ignored: '...pve?difficulty=2&amp;x=y' passes, while 'difficulty=4' fails.
    /// </summary>
    public static bool CheckUrlVaild(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }

        var isInGameJump = url.StartsWith(InGameJumpHeader);
        if (isInGameJump)
        {
            //check header
            foreach (var item in InGameJumpDict)
            {
                // The first matching entry decides the result; no later entry is tried.
                if (url.StartsWith(item.Value))
                {
                    if (!InGameJumpParamsVaildDict.ContainsKey(item.Key))
                    {
                        return true;
                    }

                    var paramDict = ParseParams(url);
                    foreach (var tpl in InGameJumpParamsVaildDict[item.Key])
                    {
                        if (!paramDict.ContainsKey(tpl.Key))
                        {
                            return false;
                        }

                        int val;
                        var isGetOk = GetIntParam(paramDict, tpl.Key, out val);
                        if (!isGetOk)
                        {
                            return false;
                        }

                        if (!tpl.Value.Contains(val))
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            // An in-game header that matches no registered prefix is invalid.
            return false;
        }
        else
        {
            return true;
        }
    }

    static bool FetchToPVP(string url)
    {
        // The pvpshop exclusion keeps a shop link from being taken as the arena entrance, since
        // 'pvp' is a prefix of it.
        if (url.StartsWith(InGameJumpDict[ToPVPEntranceKey]) && !url.StartsWith(InGameJumpDict[ToPVPShopKey]))
        {
            // Guest accounts get a popup and are refused before the access check runs.
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_PVPMODE_TIPS),
                    POPMSG_TYPE.OK);
                return false;
            }

            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2);
                return false;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState));
            return true;
        }
        return false;
    }

    static bool FetchToChallenge(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToChallengeKey]) && !url.StartsWith(InGameJumpDict[ToChallengeShopKey]))
        {
            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400027), 2);
                return false;
            }

            // When function 36 is locked or forbidden, FFEChallengeState is entered; otherwise
            // FFEChallengeNewState is entered.
            if (FGlobalMiscData.Instance.CheckFuncLock(36) ||
                FGlobalMiscData.Instance.CheckFuncForbid(36))
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState));
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState));
            }
            return true;
        }
        return false;
    }

    static bool FetchToPVE(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToPVEEntranceKey]))
        {
            int difficulty;
            // Difficulty must parse as an int and be in the allowed list; it is then passed on to
            // the level-select state.
            var isGetOk = GetIntParam(ParseParams(url), ToPVEEntranceParam_Difficulty, out difficulty);
            if (!isGetOk || !InGameJumpParamsVaildDict[ToPVEEntranceKey][ToPVEEntranceParam_Difficulty].Contains(difficulty))
            {
                FFileLogger.LogError("FActiveUrlJumper::FetchToPVE  url = " + url);
                return false;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), difficulty);
            return true;
        }
        return false;
    }

    static bool FetchToShop(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToShopKey]))
        {
            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2);
                return false;
            }

            int eShopTabTypeVal;
            var isGetOk = GetIntParam(ParseParams(url), ToShop_Type, out eShopTabTypeVal);
            if (!isGetOk || !InGameJumpParamsVaildDict[ToShopKey][ToShop_Type].Contains(eShopTabTypeVal))
            {
                FFileLogger.LogError("FActiveUrlJumper::FetchToShop  url = " + url);
                return false;
            }

            // The validated value, 0 to 6, is cast to EShopTabType. None and Prop are redirected
            // to Lottery and PropWeapon, so the shop state never receives those two.
            var eShopTabType = (EShopTabType)Enum.ToObject(typeof(EShopTabType), eShopTabTypeVal);
            if (eShopTabType == EShopTabType.None)
            {
                eShopTabType = EShopTabType.Lottery;
            }
            else if (eShopTabType == EShopTabType.Prop)
            {
                eShopTabType = EShopTabType.PropWeapon;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), eShopTabType);
            return true;
        }
        return false;
    }

    static bool FetchToBuyGold(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToBuyGoldKey]))
        {
            // Without a buy-gold panel the link is not handled, so GotoUrl moves on to the
            // remaining Fetch methods.
            if (FFrontEndHUD.Instance.buyGoldPanel == null)
                return false;

            FFrontEndHUD.Instance.buyGoldPanel.Show();
            return true;
        }
        return false;
    }

    static bool FetchToSendPower(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToSendPowerKey]))
        {
            // Fires the lobby rank-expand event asynchronously rather than changing state.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_MainPage_RankExpand);
            return true;
        }
        return false;
    }

    static bool FetchToBuyDiamond(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToBuyDiamondKey]))
        {
            // The recharge state receives the source tag "UrlJump".
            FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "UrlJump");
            return true;
        }
        return false;
    }

    static bool FetchToPVPShop(string url)
    {
        // Applies the same guest and PVP access checks as FetchToPVP.
        if (url.StartsWith(InGameJumpDict[ToPVPShopKey]))
        {
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_PVPMODE_TIPS),
                    POPMSG_TYPE.OK);
                return false;
            }

            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2);
                return false;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEPVPShopState));
            return true;
        }
        return false;
    }

    static bool FetchToChallengeShop(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToChallengeShopKey]))
        {
            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                    FTableMgr.Instance.GetPopMsgStr(400027), 2);
                return false;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEChlgShopState));
            return true;
        }
        return false;
    }

    static bool FetchToTeamInfo(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToTeamInfoKey]))
        {
            int tabVal;
            var isGetOk = GetIntParam(ParseParams(url), ToTeamInfo_Tab, out tabVal);
            if (!isGetOk || !InGameJumpParamsVaildDict[ToTeamInfoKey][ToTeamInfo_Tab].Contains(tabVal))
            {
                FFileLogger.LogError("FActiveUrlJumper::FetchToTeamInfo  url = " + url);
                return false;
            }

            // Maps tab 1, 2 and 3 to ResetIndex 0, 1 and 4 on the team panel before the team state
            // is entered; for example, tab=3 sets ResetIndex to 4.
            switch (tabVal)
            {
                case 1:
                    FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
                    break;
                case 2:
                    FFrontEndHUD.Instance.teamPanel.ResetIndex = 1;
                    break;
                case 3:
                    FFrontEndHUD.Instance.teamPanel.ResetIndex = 4;
                    break;
            }

            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
            return true;
        }
        return false;
    }

    static bool FetchToMonthlySign(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToMonthSignKey]))
        {
            FFrontEndHUD.Instance.uiMonthAwardPanel.ShowPanel();
            return true;
        }
        return false;
    }

    static bool FetchFriendSys(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToFriendSysKey]))
        {
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_FRIENDPANEL_CLOSE), POPMSG_TYPE.OK);
                return false;
            }

            // Resets both click fields to 0 before the friend stage is pushed.
            FFrontEndHUD.Instance.FriendSysPanel.clickPlatformFriend = 0;
            FFrontEndHUD.Instance.FriendSysPanel.clickGameFriendId = 0;

            // Pushes the friend state with a fade, then fades out the left-bottom and main-page
            // panels if they exist. Unity's object check treats destroyed panels as absent.
            FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEFriendSysState));
            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
            if (FFrontEndHUD.Instance.mainPagePanel)
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }
            return true;
        }
        return false;
    }

    static bool FetchTaskSys(string url)
    {
        if (url.StartsWith(InGameJumpDict[ToTaskSysKey]))
        {
            var state = FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_TaskSystem);
            if (state == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400022), 2);
                return false;
            }

            // The tutorial click event fires synchronously before the stage changes. Unlike the
            // friend link, this link replaces the stage instead of pushing it.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILOBBY_CLICK, TutorialClick.BUTTON_MAIN_TASK);

            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETaskSysState));

            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
            if (FFrontEndHUD.Instance.mainPagePanel)
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false with value 0 when the key is missing; otherwise returns the result of
    /// int.TryParse, so '2' succeeds and 'two' fails.
    /// </summary>
    static bool GetIntParam(Dictionary<string, string> paramDict, string key, out int value)
    {
        value = 0;
        if (!paramDict.ContainsKey(key))
        {
            return false;
        }

        var strVal = paramDict[key];
        return int.TryParse(strVal, out value);
    }

    /// <summary>
    /// Splits the text after the last '?' on '&amp;', then each piece on '='; for example,
    /// '...shop?type=3&amp;x=y' yields {type:3, x:y}.
    /// </summary>
    static Dictionary<string, string> ParseParams(string url)
    {
        var paramPairDict = new Dictionary<string, string>();
        //?L=B&R=P
        if (string.IsNullOrEmpty(url))
        {
            return paramPairDict;
        }

        // With no '?' the index is -1 and the whole url is parsed, so only pieces with exactly one
        // '=' become pairs.
        var questionMarkIndex = url.LastIndexOf('?');
        if (questionMarkIndex == url.Length - 1)
        {
            return paramPairDict;
        }

        var paramAreaStr = url.Substring(questionMarkIndex + 1, url.Length - questionMarkIndex - 1);
        if (string.IsNullOrEmpty(paramAreaStr))
        {
            return paramPairDict;
        }

        var paramIndividualStrArr = paramAreaStr.Split('&');
        for (int i = 0, count = paramIndividualStrArr.Length; i < count; i++)
        {
            var paramPairStr = paramIndividualStrArr[i];
            if (string.IsNullOrEmpty(paramPairStr))
            {
                continue;
            }

            var paramPair = GetParamPair(paramPairStr);
            if (paramPair == null)
            {
                continue;
            }
            // A key that appears twice makes Dictionary.Add throw ArgumentException.
            paramPairDict.Add(paramPair[0], paramPair[1]);
        }

        return paramPairDict;
    }

    /// <summary>
    /// Returns the two parts only for a non-empty key and value separated by a single '='. 'a=',
    /// '=b' and 'a=b=c' all give null and are skipped by ParseParams.
    /// </summary>
    static string[] GetParamPair(string paramPairStr)
    {
        var paramPairArr = paramPairStr.Split('=');
        if (paramPairArr.Length != 2)
        {
            return null;
        }

        for (int i = 0; i < 2; i++)
        {
            if (string.IsNullOrEmpty(paramPairArr[i]))
            {
                return null;
            }
        }

        return paramPairArr;
    }

}
