/// <summary>
/// Holds one guild member's record as public fields covering identity, level, titles, activity
/// counters, weapon, appearance and guild battle scores. Callers read and write the fields
/// directly, and nothing here validates or links them.
/// </summary>
public class FGuildMemberInfo
{	    
	//! 用户roleID
	public ulong ullRoleID;
	//! 名称
	public string strName;
	//! 退会时间
	public ulong dwTime;	
	//! 角色等级
	public int nLevel;
	//! 角色称谓
	public int nTitle;
    //! 成员活跃度
    public int nActivity = 0;
    //! 每日角色活跃度
    public int iDailyLiveness = 0;
    //! 每日角色活跃度限额
    public int iDailyLivenessLimit = 0;
    //! 每周公会活跃度
    public int iWeekActivity = 0;
    //! 会长签到的时间
    public uint nSignDate = 0;
    //! 会员武器id
    public int weaponResId = 0;
    //! 会员武器品质
    public int weaponQuality = 0;
    //头像url
    public string headImageUrl = string.Empty;
    //VIP等级
    public int nVipLevel = 0;
    //战斗力
    public int nbattlePower = 0;
    //输出伤害
    public int nFirePower = 0;
    /// <summary>
    /// Stored as an int rather than a bool, so any integer can be kept here; the constructor starts
    /// it at 0.
    /// </summary>
    public int bPlatVip = 0;
    //! 军团战积分排名
    public int rankIndex = 0;

    //! 军团战积分
    public int pvpRankScore = 0;

    //! 军团战(自由移动)积分
    public int freeMoveRankScore = 0;

    public int sysTitleID = 0;

    /// <summary>
    /// Sets every field to the same value its initializer already gives. A new member therefore has
    /// zero in each number, and empty, non-null strings for the name and head image URL.
    /// </summary>
    public FGuildMemberInfo()
    {
        ullRoleID               = 0;
        strName                 = string.Empty;                        
        dwTime                  = 0;        
        nLevel                  = 0;
        nTitle                  = 0;
        nActivity               = 0;
        iDailyLiveness          = 0;
        iDailyLivenessLimit     = 0;
        iWeekActivity           = 0;
        nSignDate               = 0;
        weaponResId             = 0;
        weaponQuality           = 0;
        headImageUrl            = string.Empty;
        nVipLevel               = 0;
        nbattlePower            = 0;
        nFirePower              = 0;
        bPlatVip                = 0;
        rankIndex               = 0;
        pvpRankScore            = 0;
        freeMoveRankScore       = 0;
        sysTitleID              = 0;
    }
}
