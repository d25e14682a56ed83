/*
 * Plain records for lansquenet slots during a level: which lansquenet and weapon can substitute,
 * and the live per-slot state of whether it is active, died, when and in which level, and how long
 * a substitute has lasted.
 */
using UnityEngine;

public class SubstituteLansquentInfo // 替换游侠信息
{
    public int lansGid; // 游侠gid
    public int weaponGid; // 武器gid

    public SubstituteLansquentInfo()
    {
        lansGid = 0;
        weaponGid = 0;
    }
}

public class LansquenetInGameState
{
    public bool isActive;
    public int lansGid;				        ///< 游侠ID,兼任部队类型选项
    public bool bLansDied;                  ///< 是否战死了
    public int assignID;                    ///< 配置分配1-3号位索引值 
    public int seatID;                                              ///< 抗职阵位号
    public float diedTime;                  ///< 死亡时间
    public float subLastTime;				///< 替补出来后持续时间
    public int diedLevelID;               ///< 死亡时的关卡记录

    public LansquenetInGameState()
    {
    }

    /// <summary>
    /// This resets every field except assignID and seatID, so the slot's assignment and seat
    /// survive a clear.
    /// </summary>
    public void Clear()
    {
		isActive = false;
        lansGid = 0;
        bLansDied = false;
		diedTime = 0;
		subLastTime = 0;
		diedLevelID = 0;
    }
}
