/*
 * Collects per-sublevel result stats in static state. Init clears the score config, loads the
 * sublevel's score-and-money row and hooks a streak tracker and a headshot tracker onto
 * FTaskManager events. Both trackers reset on game start and count only events whose target object
 * is an FPawn that is not human controlled. The public properties read the tracker counts and turn
 * them into scores with the loaded config; they yield 0 when Init found no table or level row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子关卡结果
/// </summary>
public class FLevelResult
{
    /// <summary>
    /// 子关卡分数配置
    /// </summary>
    private static tdrStruct.ResLevelScoreAndMoney socreMoneyConf;
    /// <summary>
    /// 连击
    /// </summary>
    private static MultiKill multiKill = new MultiKill();
    private class MultiKill
    {
        public int maxMultiKill;        // 单局内最大连击

        public int curMultiKill;        // 单局当前累计连击，跨回合连击不中断
        
        /// <summary>
        /// Streak levels closed during a game: a level is added when a new streak starts, and the
        /// current one is added at game end if above zero.
        /// </summary>
        public List<int> rounds = new List<int>();

        public MultiKill()
        {
        }

        public void RegisterToManager()
        {
            FTaskManager mgr = FTaskManager.Instance;
            if (null == mgr)
            {
                return;
            }
            mgr.onStarGame += OnGameStart;
            mgr.onEndGame += OnGameEnd;
            mgr.onMultiKillOf += OnMultiKillOf;
        }

        public void OnGameStart(FTaskTarget t)
        {
            rounds.Clear();
            curMultiKill = 0;
            maxMultiKill = 0;
        }

        public void OnGameEnd(FTaskTarget t)
        {
            if (curMultiKill > 0)
            {
                rounds.Add(curMultiKill);
            }
        }

        public void OnMultiKillOf(FTaskTarget t)
        {
            if (null == t)
            {
                return;
            }
            if (!(t.obj is FPawn))
            {
                return;
            }
            FPawn p = t.obj as FPawn;
            // Streaks of human controlled pawns are skipped; only events about other pawns count.
            if (p.IsHummanControlled())
            {
                return;
            }
            FTaskTargetMultiKill killInfo = t as FTaskTargetMultiKill;
            if (null == killInfo)
            {
                return;
            }
            
            // 开启新连击
            if (killInfo.startNewMultiKill)
            {
                // Example: with levels 2 and 3 reported and then a new streak starting at 2,
                // rounds becomes [2], curMultiKill is 2 and maxMultiKill stays 3.
                rounds.Add(killInfo.multiKillLevel);
                curMultiKill = 0;
            }

            curMultiKill = killInfo.multiKillLevel;
            if (curMultiKill > maxMultiKill)
            {
                maxMultiKill = curMultiKill;
            }
        }
    }// ~FLevelResult.MultiKill
    /// <summary>
    /// 爆头
    /// </summary>
    private static HeadShoot headShoot = new HeadShoot();
    private class HeadShoot
    {
        public int curHeadShootNum;

        public HeadShoot()
        {
        }

        public void RegisterToManager()
        {
            FTaskManager mgr = FTaskManager.Instance;
            if (null == mgr)
            {
                return;
            }
            // Removing before adding keeps repeated Init calls from subscribing these handlers
            // more than once.
            mgr.onStarGame -= OnGameStart;
            mgr.onShootHeadOf -= OnShootHeadOf;
            mgr.onStarGame += OnGameStart;
            mgr.onShootHeadOf += OnShootHeadOf;
        }

        public void OnGameStart(FTaskTarget t)
        {
            curHeadShootNum = 0;
        }

        public void OnShootHeadOf(FTaskTarget t)
        {
            if (null == t)
            {
                return;
            }
            if (!(t.obj is FPawn))
            {
                return;
            }
            FPawn p = t.obj as FPawn;
            // 不记录玩家爆头数目
            if (p.IsHummanControlled())
            {
                return;
            }
            curHeadShootNum++;
        }
    }// ~FLevelResult.HeadShoot

    #region 外部接口
    /// <summary>
    /// 固定在每个子关卡开始时初始化，清除上关数据
    /// </summary>
    public static void Init(int levelID)
    {
        // The config is cleared first so an earlier sublevel's values never survive a failed
        // lookup; the scores then read 0.
        socreMoneyConf = null;
        FTableMgr tableMgr = FTableMgr.Instance;
        if (tableMgr == null)
        {
            return;
        }

        tdrStruct.ResSubLevelDesc levelConf = tableMgr.GetLevelConf(levelID);
        // 容错时可以直接返回，错误时联系表格配置
        if (levelConf == null)
        {
            return;
        }
        socreMoneyConf = levelConf.stScoreAndMoney;
        if (null == multiKill)
        {
            return;
        }
        if (null == headShoot)
        {
            return;
        }
        // Registration happens only after a level row is found; with no FTableMgr or no row, the
        // trackers are not hooked for this sublevel.
        multiKill.RegisterToManager();
        headShoot.RegisterToManager();
    }

    /// <summary>
    /// 单局内当前最大连杀数目
    /// </summary>
    public static int CurMultiKillNum
    {
        get
        {
            if (null == multiKill)
            {
                return 0;
            }
            return multiKill.curMultiKill;
        }
    }

    /// <summary>
    /// 单局内最大连杀数目
    /// </summary>
    public static int MaxMultiKillNum
    {
        get
        {
            if (null == multiKill)
            {
                return 0;
            }
            return multiKill.maxMultiKill;
        }
    }

    /// <summary>
    /// 爆头数目
    /// </summary>
    public static int HeadShootNum
    {
        get
        {
            if (null == headShoot)
            {
                return 0;
            }
            return headShoot.curHeadShootNum;
        }
    }

    /// <summary>
    /// 当局爆头得分
    /// </summary>
    public static int HeadShootScore
    {
        get
        {
            if (null == socreMoneyConf)
            {
                return 0;
            }
            // Example: a headshot score of 50 and 4 headshots give 200.
            return socreMoneyConf.iHeadshotScore * FLevelResult.HeadShootNum;
        }
    }

    /// <summary>
    /// 当局单局内连击得分
    /// </summary>
    public static int CurMultiKillScore
    {
        get
        {
            if (null == socreMoneyConf)
            {
                return 0;
            }
            // Base plus one gain for each level above one: with base 100, gain 20 and level 3 this
            // is 100 + 2 * 20 = 140; level 1 gives the base alone and level 0 gives base minus
            // gain.
            return socreMoneyConf.iMultikillScoreBase + (CurMultiKillNum + 1 - 2) * socreMoneyConf.iMultikillScoreGain;
        }
    }

    /// <summary>
    /// 单局内最大连击得分
    /// </summary>
    public static int MaxMultiKillScore
    {
        get
        {
            if (null == socreMoneyConf)
            {
                return 0;
            }
            // Same formula, applied to the highest level of the game instead of the current one.
            return socreMoneyConf.iMultikillScoreBase + (MaxMultiKillNum + 1 - 2) * socreMoneyConf.iMultikillScoreGain;
        }
    }

    public static void ModifyHeadShootNum(int num)
    {
        // Adjusts the count outside the headshot event; a negative value lowers it and no lower
        // bound is applied.
        headShoot.curHeadShootNum += num;
    }
    #endregion
}
