/// <summary>
/// Holds a guild's summary as public fields: name, slogan, announcement, captain, size, state, join
/// rules, sign-in flag, liveness limits, head image URL and guild battle scores. The constructor
/// calls Clear, so a new instance and a cleared one end up in the same state. An instance can be
/// reused by calling Clear before filling it again.
/// </summary>
public class FGuildSummaryInfo
{
    //! 公会名称
    public string strName = string.Empty;
    //! 公会口号
    public string strSlogon = string.Empty;  
    //! 公会公告
    public string strAnnouncement = string.Empty;
    //! 队长名称
    public string strCaptainName = string.Empty;
    //! 公会ID
    public ulong ullID;
    //! 队长角色ID
    public ulong ullCaptainRoleID;     
    //! 公会序号
    public int nIndex;
    //! 公会等级
    public int nLevel;
    //! 公会活跃度
    public int nActivity;
    //! 公会图标
    public int nIconIndex;
    //! 公会可容纳的最大人数
    public int nMaxMemberNum;
    //! 公会现在人数
    public int nMemberCount;
    //! 公会状态
    public int nState;
    //! 加入公会的状态
    public int nJoinState;
    //! 加入公会等级
    public int nJoinReviewLevel = 1;
    //! 是否已经签到
    public bool isSign = false;
    //! 每日个人活跃度限额
    public int iDailyLivenessLimit = 0; 
    //! 每日个人活跃度
    public int dwDailyLiveness = 0;
    //! 成员每日增加活跃度的上限
    public int iDailyMemberLivenessLimit = 0;
    //! 头像url
    public string headImageUrl = string.Empty;
    //! 公会pvp积分
    public int iPvpScore = 0;
    //! 公会自由移动军团战积分
    public int iFreeMovePvpScore = 0;

    public FGuildSummaryInfo()
    {
        Clear();
    }

    /// <summary>
    /// Resets every field. Strings become empty rather than null, so callers can read them without
    /// null checks.
    /// </summary>
    public void Clear()
    {                
        strName             = string.Empty;
        strSlogon           = string.Empty;
        strAnnouncement     = string.Empty;
        strCaptainName      = string.Empty;
        ullID               = 0;
        ullCaptainRoleID    = 0;
        nIndex              = 0;
        nLevel              = 0;
        nActivity           = 0;
        nIconIndex          = 0;
        nMaxMemberNum       = 0;
        nMemberCount        = 0;
        nState              = 0;
        nJoinState          = 0;
        // Unlike the other numbers, the join review level resets to 1, which matches its field
        // initializer.
        nJoinReviewLevel    = 1;
        isSign              = false;
        iDailyLivenessLimit = 0;
        dwDailyLiveness     = 0;
        iDailyMemberLivenessLimit = 0;
        headImageUrl        = string.Empty;
        iPvpScore           = 0;
        iFreeMovePvpScore   = 0;
    }
}
