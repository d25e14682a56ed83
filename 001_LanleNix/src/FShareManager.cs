using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

/// <summary>
/// Sharing a result to the platforms: which share panel is up, where the player shared it (to a
/// friend or a space, each once per panel), the share activities and their rewards, the friend
/// ranks before a challenge or team PVE run (to show the friends overtaken), and the snapshot
/// sent to each platform.
/// </summary>
public class FShareManager : MonoBehaviour
{
    private static FShareManager mInstance = null;

    public static FShareManager Instance
    {
        get { return mInstance; }
    }

    public enum SHAREPANELSTATE
    {
        NULL = 0,
        HIGHSCORE,
        CHLGUP,
        CHLGVS,
        PVEUP,
        PVEWIN,
        PVPONE,
        PVPTWO,
        PVPFOUR,
        PVPFIVE,
        PVPBOUNTY,
        COMPETITIONUP,
        COMPETITIONPVPONE,
        WEEKACOUNT,
        GUILDSELF,
        GUN,
        LANQUENET,
        ACHIEVEDONE,
        TITLE,
        ANNIVERSARY,
    }

    public enum SHARESTATE
    {
        NULL = 0,
        ALREADY,
    }

    public enum ONCLICKSTATE
    {
        NULL = 0,
        FRIEND,
        SPACE,
    }

    public enum PanelStyle
    {
        MainPage = 0,
        InGame,
    }

    /// <summary>Share activity keys (the activity's level argument) of the kinds of share.</summary>
    public enum SHARETYPE
    {
        HIGHSCORE = 101,
        RECALLFRIEND = 102,
    }

    public enum AWARDTYPE
    {
        AWARD_WEAPON = 201,
        AWARD_TUTORIAL = 202,
    }

    public enum ACTIVETYPE
    {
        COMPETITION = 301,
        COMPETITION_PVP = 302,
    }

    public enum ACITVETYSTATE
    {
        SHARE_MULTIPV = 401,
        PLATFORM_SHARE = 402,
    }

    public enum GunShareIdEnum
    {
        FIRST = 501,
        DAILY = 502,
    }

    public static SHAREPANELSTATE currentPanel = SHAREPANELSTATE.NULL;
    public static SHARESTATE currentState = SHARESTATE.NULL;

    public ONCLICKSTATE onClickState = ONCLICKSTATE.NULL;
    public bool isDisabledFriend = false;
    public bool isDisabledSpace = false;

    public int chlgBeforeRankNum = 0;
    public int chlgBeforeScore = 0;
    public int multPVEBeforeRankNum = 0;
    public int multPVEBeforeScore = 0;

    /// <summary>Seconds each share panel stays up before it closes itself.</summary>
    public float shareHighScoreTime = 5f;
    public float shareChlgUpFriTime = 5f;
    public float shareChlgVSTime = 5f;
    public float sharePVEUpFriTime = 5f;
    public float sharePVEWinTime = 5f;
    public float sharePVPOneTime = 5f;
    public float sharePVPTwoTime = 5f;
    public float sharePVPFourTime = 5f;
    public float sharePVPFiveTime = 5f;
    public float sharePVPBountyTime = 5f;
    public float shareCompetitionUpTime = 5f;
    public float shareCPTPVPOneTime = 5f;
    public float shareWeekAcountTime = 5f;
    public float shareSelfGuildTime = 5f;
    public float shareLotteryGunTime = 5f;
    public float shareLotteryLanquenetTime = 5f;
    public float shareAchieveDoneTime = 5f;
    public float shareAnniversaryTime = 5f;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    #region state

    /// <summary>A new share panel: both targets are open again and nothing is clicked.</summary>
    public void ResetState()
    {
        onClickState = ONCLICKSTATE.NULL;
        isDisabledFriend = false;
        isDisabledSpace = false;
        currentState = SHARESTATE.NULL;
    }

    /// <summary>The panel has been shared to a friend and to a space.</summary>
    public bool IsShareAllDone()
    {
        return isDisabledFriend && isDisabledSpace;
    }

    /// <summary>Guests and the store review build share nothing.</summary>
    public bool CheckIsAppleReviewOrGuest()
    {
        if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.isAppleReview)
        {
            return true;
        }
        return MSDK.Instance != null && MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.platform == PlatformType.Guest;
    }

    #endregion

    #region share activities

    public bool CheckActiveState(int key)
    {
        return FGameRoot.Instance.idipActiveMgr != null && FGameRoot.Instance.idipActiveMgr.CheckShareAwardState(key);
    }

    /// <summary>Any of the share kinds (their numbers are activity keys).</summary>
    public bool CheckActiveState(Enum key)
    {
        return CheckActiveState(Convert.ToInt32(key));
    }

    /// <summary>The reward argument of the share activity under a key; null when none runs.</summary>
    public protocol.ActivityArgInfo GetActivityInfo(int key)
    {
        if (FGameRoot.Instance.idipActiveMgr == null)
        {
            return null;
        }
        return FGameRoot.Instance.idipActiveMgr.GetActivityArgInfo(WFActivityType.WF_ACTIVITY_TYPE_SHARE_REWARD, key);
    }

    /// <summary>The reward of a share activity: its diamonds, gold and items, with their counts.</summary>
    public string GetAwardString(protocol.ActivityArgInfo arg)
    {
        if (arg == null)
        {
            return string.Empty;
        }
        List<string> parts = new List<string>();
        if (arg.iDiamond > 0)
        {
            parts.Add(FTableMgr.Instance.GetPopMsgStr(DIAMOND_NAME_MSG) + " x" + arg.iDiamond);
        }
        if (arg.iMoney > 0)
        {
            parts.Add(FTableMgr.Instance.GetPopMsgStr(GOLD_NAME_MSG) + " x" + arg.iMoney);
        }
        for (int i = 0; arg.astItemList != null && i < arg.iItemListCount && i < arg.astItemList.Length; i++)
        {
            parts.Add(FTableMgr.Instance.GetItemName(arg.astItemList[i].iItemID) + " x" + arg.astItemList[i].iItemNum);
        }
        return string.Join(", ", parts.ToArray());
    }

    private const int DIAMOND_NAME_MSG = 700601;
    private const int GOLD_NAME_MSG = 700602;

    #endregion

    #region friend ranks

    private static int RankOf(List<ulong> ranks, ulong gid)
    {
        return ranks.IndexOf(gid) + 1;
    }

    /// <summary>Keeps the player's challenge rank among friends and score as the run starts.</summary>
    public void ResetChlgInfo()
    {
        FRankManager ranks = FGameRoot.Instance.rankManager;
        ulong self = FGlobalPlayerData.Instance.PlayerGid;
        ranks.SortFriendRankForChalg();
        chlgBeforeRankNum = RankOf(ranks.FriendChgleRankList, self);
        chlgBeforeScore = FGlobalMiscData.Instance.chlgWeeklyHighestScore;
    }

    public void ResetMultPVEInfo()
    {
        FRankManager ranks = FGameRoot.Instance.rankManager;
        ulong self = FGlobalPlayerData.Instance.PlayerGid;
        ranks.SortFriendRankForMultPVE();
        multPVEBeforeRankNum = RankOf(ranks.FriendMultPVERankList, self);
        multPVEBeforeScore = FGlobalPlayerData.Instance.MultPVEWeeklyScore;
    }

    /// <summary>
    /// Whether the run's challenge score beats the player's week best from before the run while
    /// friends ranked above the player then (FRankUpChlg then shows which ones it passes).
    /// </summary>
    public bool CheckIsUpFriend()
    {
        return chlgBeforeRankNum > 1 && FGlobalPlayerData.Instance.ChlgTotalScore > chlgBeforeScore;
    }

    public bool CheckIsUpFriendForMultPVE()
    {
        return multPVEBeforeRankNum > 1 && FGlobalPlayerData.Instance.MultPVEWeeklyScore > multPVEBeforeScore;
    }

    #endregion

    #region share result rows

    public SharePVPData ComItemToPVPData(FCompetitionResultItem item)
    {
        if (item == null)
        {
            return null;
        }
        SharePVPData data = new SharePVPData();
        data.labelName = item.labelName;
        data.spriteHeadIcon = item.headIcon;
        data.killNum = item.killNum;
        data.WeaponTexture = item.WeaponTexture;
        data.weaponName = item.weaponName;
        data.qualityIndex = item.qualityIndex;
        data.weaponLv = item.weaponLv;
        data.playerGid = item.playerGid;
        return data;
    }

    public SharePVPData[] ComItemToPVPData(FCompetitionResultItem[] items)
    {
        if (items == null)
        {
            return null;
        }
        return Array.ConvertAll(items, ComItemToPVPData);
    }

    public SharePVPData PerInfoToPVPData(FPVPPersonInfo info)
    {
        if (info == null)
        {
            return null;
        }
        SharePVPData data = new SharePVPData();
        data.labelName = info.labelName;
        data.spriteHeadIcon = info.spriteHeadIcon;
        data.killNum = info.killNum;
        data.WeaponTexture = info.WeaponTexture;
        data.weaponName = info.weaponName;
        data.qualityIndex = info.qualityIndex;
        data.weaponLv = info.weaponLv;
        data.playerGid = info.playerGid;
        return data;
    }

    public SharePVPData[] PerInfoToPVPData(FPVPPersonInfo[] infos)
    {
        if (infos == null)
        {
            return null;
        }
        return Array.ConvertAll(infos, PerInfoToPVPData);
    }

    #endregion

    #region sharing

    private static string SnapshotPath
    {
        get { return Application.persistentDataPath + "/ShareSnapshot.png"; }
    }

    /// <summary>The picture an invite shares.</summary>
    public string GetShareInvitePath()
    {
        return Application.persistentDataPath + "/ShareInvite.png";
    }

    /// <summary>The last snapshot taken (CaptureScreenShotByRect), or a screen capture when none was.</summary>
    private string TakeSnapshot()
    {
        string path = SnapshotPath;
        if (!System.IO.File.Exists(path))
        {
            Application.CaptureScreenshot(path);
        }
        return path;
    }

    /// <summary>
    /// Takes the rectangle of the screen into tex once the frame is drawn; save keeps it as the
    /// snapshot the share buttons send.
    /// </summary>
    public System.Collections.IEnumerator CaptureScreenShotByRect(Rect rect, Texture2D tex, bool save)
    {
        yield return new WaitForEndOfFrame();
        tex.Apply();
        if (save)
        {
            System.IO.File.WriteAllBytes(SnapshotPath, tex.EncodeToPNG());
        }
    }

    /// <summary>Listens for the platform's answer to the next share.</summary>
    public void SetShareDelegate()
    {
        GMSDK.Instance.onShareCallback = HandleShareResult;
    }

    public void EmptyDelegate()
    {
        if (GMSDK.Instance != null)
        {
            GMSDK.Instance.onShareCallback = null;
        }
    }

    /// <summary>A share went through: its target is done for this panel and the share event fires.</summary>
    private void HandleShareResult(GShareRetInfo result)
    {
        EmptyDelegate();
        if (result == null || result.flag != eFlag.eFlag_Succ)
        {
            return;
        }
        if (onClickState == ONCLICKSTATE.FRIEND)
        {
            isDisabledFriend = true;
        }
        else if (onClickState == ONCLICKSTATE.SPACE)
        {
            isDisabledSpace = true;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_SHARED_SUCCESS, (int)currentPanel, null);
    }

    public void ShareSnapshotToQQFriend(WXMsgTag tag)
    {
        MSDK.Instance.sharePhoto_QQ(ShareTargetType.QQSession, TakeSnapshot());
    }

    public void ShareSnapshotToQQZone(WXMsgTag tag)
    {
        MSDK.Instance.sharePhoto_QQ(ShareTargetType.QQZone, TakeSnapshot());
    }

    public void ShareSnapshotToWXFriend(WXMsgTag tag)
    {
        MSDK.Instance.sharePhoto_WX(ShareTargetType.WXSession, tag, TakeSnapshot(), string.Empty, WXShareMsgOper.WECHAT_SNS_JUMP_APP);
    }

    public void ShareSnapshotToWXTimeLine(WXMsgTag tag)
    {
        MSDK.Instance.sharePhoto_WX(ShareTargetType.WXTimeline, tag, TakeSnapshot(), string.Empty, WXShareMsgOper.WECHAT_SNS_JUMP_APP);
    }

    public void ShareSnapshotToFBWall()
    {
        GMSDK.Instance.sharePhotoToFBWallWithPath(TakeSnapshot());
    }

    public void ShareSnapshotToGasFriend(WXMsgTag tag)
    {
        GMSDK.Instance.sharePhotoToGasChatWithPath(TakeSnapshot(), WXMsgTagHelper.ToString(tag));
    }

    #endregion
}
