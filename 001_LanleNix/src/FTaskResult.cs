/*
 * Computes a level's end results: stars, kill and streak stats, score and money. It reads them
 * from the current FTaskManager's tasks and counters and from the level's score-and-money config
 * row. Init, called from FTaskManager.ClearAndInitTasksWith, loads that row and clears the bonus
 * percent. Until Init finds the row, the score and money totals read 0. Every property recomputes
 * on each read, so values follow task state at the moment of the call. The two event-argument
 * classes carry to FLevelGameEvents the task that decided a win or fail.
 */
using UnityEngine;
using System.Collections.Generic;

//考核结果
public class FTaskResult
{
    /// <summary>
    /// Extra percent applied to TotalScore only. It is written through ScoreAddPercent and reset to
    /// 0 by Init.
    /// </summary>
    static float scoreAddPercent = 0f;

    /// <summary>
    /// Null when the table or the level row is missing, and each property that reads it then
    /// returns 0.
    /// </summary>
    private static tdrStruct.ResLevelScoreAndMoney socreMoneyConf = null;
    public static void Init(int levelID)
    {
        socreMoneyConf = null;
        scoreAddPercent = 0f;

        FTableMgr table = FTableMgr.Instance;
        if (table == null)
            return;
        tdrStruct.ResSubLevelDesc subLevelConf = table.GetLevelConf(levelID);
        if (subLevelConf == null)
            return;
        socreMoneyConf = subLevelConf.stScoreAndMoney;
    }

    //获取当前关卡的任务列表
    public static List<FTask> Tasks
    {
        // Builds a new list on each read of the valid tasks that are not fail conditions. It
        // returns null, not an empty list, when there is no manager, and each caller here checks
        // for that.
        get
        {
            FTaskManager tm = FTaskManager.Instance;
            if (tm == null)
                return null;

            List<FTask> lists = new List<FTask>();
            for (int i = 0, iMax = tm.tasks.Count; i < iMax; ++i)
            {
                if (tm.tasks[i].AsFailCond)     //失败条件不计入数目
                    continue;
                if (!tm.tasks[i].IsValid)       //无效任务不计入数目
                    continue;
                lists.Add(tm.tasks[i]);
            }
            return lists;
        }
    }
    //获取当前关卡任务配置
    public static tdrStruct.ResSubLevelTaskDesc GetTaskConf()
    {
        // Looks up the config through curLevelID. ClearTasks sets it to 0, and only an
        // InitTasksWith run that finds task rows sets it again.
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return null;

        FTableMgr tab = FTableMgr.Instance;
        if (tab == null)
            return null;

        return tab.GetTaskConf(tm.curLevelID);
    }

    //星级
    public static int StarNum
    {
        // Gives one star per completed task in Tasks.
        get
        {
            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int num = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;
                if (lists[i].IsComplete)    //任务完成计数+1
                    num += 1;
            }

            return num;
        }
    }

    //爆头次数
    public static int HeadShotNum
    {
        // Sums curHeadShootNum over TaskHeadShoot tasks. HeadshotScore and HeadshotMoney use the
        // manager's HitHeadNum instead.
        get
        {
            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int num = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;

                TaskHeadShoot t = lists[i] as TaskHeadShoot;
                if (t == null)
                    continue;

                num += t.curHeadShootNum;
            }

            return num;
        }
    }

    //最高连杀
    public static int MaxMultiKillNum
    {
        // Largest maxMultiKill over TaskMultiKill tasks, or 0 when there are none.
        get
        {
            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int num = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;

                TaskMultiKill t = lists[i] as TaskMultiKill;
                if (t == null)
                    continue;

                if (t.maxMultiKill > num)
                    num = t.maxMultiKill;
            }

            return num;
        }
    }

    //杀敌次数(关卡期间)
    public static int KillCount
    {
        // Assigns rather than sums, so the result is the count of the last TaskKillCount in
        // commTasks, or 0 when there is none.
        get
        {
            List<FTask> lists = FTaskManager.Instance.commTasks;
            if (lists == null)
                return 0;

            int num = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                TaskKillCount t = lists[i] as TaskKillCount;
                if (t == null)
                    continue;

                num = t.count;
            }

            return num;
        }
    }

    //杀敌次数(角色全部)
    public static int TotalKillCount
    {
        // Same rule as KillCount: the allKillCount of the last TaskKillCount in commTasks.
        get
        {
            List<FTask> lists = FTaskManager.Instance.commTasks;
            if (lists == null)
                return 0;

            int num = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                TaskKillCount t = lists[i] as TaskKillCount;
                if (t == null)
                    continue;

                num = t.allKillCount;
            }

            return num;
        }
    }


    //关卡完成用时
    public static float GameTime
    {
        // Returns float.MaxValue when there is no manager.
        get
        {
            FTaskManager tm = FTaskManager.Instance;
            if (tm == null)
                return float.MaxValue;

            return tm.gameTime;
        }
    }

    //关卡时间
    public static float GameFightTime
    {
        // Goes through GetModifyFightTime, which can overwrite the manager's gameFightTime with a
        // TaskTimeLimit's taskTime.
        get
        {
            FTaskManager tm = FTaskManager.Instance;
            if (tm == null)
                return float.MaxValue;

            return tm.GetModifyFightTime();
        }
    }

    /// <summary>
    /// Write-only; only TotalScore reads the stored value.
    /// </summary>
    public static float ScoreAddPercent { set { scoreAddPercent = value; } }

    /// <summary>
    /// 关卡总得分
    /// </summary>
    public static int TotalScore
    {
        // Zero-income mode returns 0 before anything else. Otherwise the sum is scaled by (100 +
        // percent) / 100 and truncated: a sum of 1000 with percent 20 gives 1200.
        get
        {
            if (FGameRoot.Instance.zeroIncomeMgr.IsZeroIncome())
                return 0;

            if (socreMoneyConf == null)
                return 0;

            float score = socreMoneyConf.iScoreBase + TaskScore + HeadshotScore + MultikillScore + TimeScore;
            return (int)(score * ((100f + scoreAddPercent) / 100f));
        }
    }

    /// <summary>
    /// 任务得分
    /// </summary>
    public static int TaskScore
    {
        get
        {
            // Sums the iScore of completed tasks in Tasks; it does not need the config row.
            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int score = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].IsComplete)
                {
                    score += lists[i].conf.iScore;
                }
            }

            return score;
        }
    }

    /// <summary>
    /// 爆头得分=爆头数*单次爆头分
    /// </summary>
    public static int HeadshotScore
    {
        get
        {
            if (socreMoneyConf == null)
                return 0;

            // Multiplies the per-headshot score by the manager's HitHeadNum.
            return socreMoneyConf.iHeadshotScore * FTaskManager.Instance.HitHeadNum;
        }
    }

    /// <summary>
    /// 连杀分：连杀次数=N，m=连杀基础分，n=连杀每次递增分数；得分=m+(N-2)*n
    /// 每完成一次“x连杀”的额外奖励，并在结算界面中统计奖励分总和
    /// </summary>
    public static int MultikillScore
    {
        get
        {
            if (socreMoneyConf == null)
                return 0;

            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int score = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;

                TaskMultiKill t = lists[i] as TaskMultiKill;
                if (t == null)
                    continue;

                for (int j = 0, jMax = t.rounds.Count; j < jMax; ++j)  //每轮的连杀次数
                {
                    // For a streak of N this adds base + (N - 1) × gain: with base 50 and gain 10,
                    // a streak of 3 adds 70. A streak of 1 still adds base.
                    score += (socreMoneyConf.iMultikillScoreBase + (t.rounds[j] + 1 - 2) * socreMoneyConf.iMultikillScoreGain);
                }
            }

            return score;
        }
    }

    /// <summary>
    /// 时间分：(通关时间-T)/(X-T) *P  , 
    /// T为限制时间，如3600秒. 
    /// X为最大奖励分时间，如30秒
    /// P为时间分最大值，如300分
    /// 时间分的计算要为炸弹让路
    /// </summary>
    public static int TimeScore
    {
        // Only the first TaskTimeLimit is used, and with none the result is 0. Example: iMinTime
        // 30, iMaxTime 3600, iMinTimeScore 300 and taskTime 1815 give 300 × 1785 / 3570 = 150.
        get
        {
            if (socreMoneyConf == null)
                return 0;

            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;

                TaskTimeLimit t = lists[i] as TaskTimeLimit;
                if (t == null)
                    continue;

                // Both ends are caught before the formula, so the division runs only when taskTime
                // lies strictly between them, and iMaxTime is then above iMinTime.
                if (t.taskTime < socreMoneyConf.iMinTime || Mathf.Approximately(t.taskTime, socreMoneyConf.iMinTime))
                    return socreMoneyConf.iMinTimeScore;

                if (t.taskTime > socreMoneyConf.iMaxTime || Mathf.Approximately(t.taskTime, socreMoneyConf.iMaxTime))
                    return 0;

                float score = (socreMoneyConf.iMinTimeScore*(socreMoneyConf.iMaxTime - t.taskTime) / (socreMoneyConf.iMaxTime - socreMoneyConf.iMinTime));
                return (int)score;
            }

            return 0;
        }
    }

    /// <summary>
    /// 关卡总金币
    /// </summary>
    public static int TotalMoney
    {
        // Zero-income mode returns 0. No percent bonus applies here. The sum is capped at the
        // current sublevel's goldLimit when that sublevel is found.
        get
        {
            if (FGameRoot.Instance.zeroIncomeMgr.IsZeroIncome())
                return 0;

            if (socreMoneyConf == null)
                return 0;

            int money = socreMoneyConf.iMoneyBase + TaskMoney + HeadshotMoney + MultikillMoney;

            FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FSectionMgr.Instance.GetCurSublevel());
            if (sublevel != null)
            {
                money = Mathf.Min(money, sublevel.goldLimit);
            }

            return money;
        }
    }

    /// <summary>
    /// 任务金币
    /// </summary>
    public static int TaskMoney
    {
        get
        {
            // Sums the iGold of completed tasks in Tasks; it does not need the config row.
            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int money = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].IsComplete)
                {
                    money += lists[i].conf.iGold;
                }
            }

            return money;
        }
    }

    /// <summary>
    /// 爆头金币=爆头数*单次爆头金币
    /// </summary>
    public static int HeadshotMoney
    {
        get
        {
            if (socreMoneyConf == null)
                return 0;

            // Multiplies the per-headshot money by the manager's HitHeadNum.
            return socreMoneyConf.iHeadshotMoney * FTaskManager.Instance.HitHeadNum;
        }
    }


    /// <summary>
    /// 连杀金币：m=连杀基础金币，n=连杀每次递增金币，k=哥已经杀死的人数；则杀死k个人时，获得连杀金币=m+k*n；如果连杀中断，k重置为0，如机枪手喂一发子弹给敌人。
    /// </summary>
    public static int MultikillMoney
    {
        get
        {
            if (socreMoneyConf == null)
                return 0;

            List<FTask> lists = Tasks;
            if (lists == null)
                return 0;

            int money = 0;
            for (int i = 0, iMax = lists.Count; i < iMax; ++i)
            {
                if (lists[i].AsFailCond)   //失败条件不计入数目 
                    continue;

                TaskMultiKill t = lists[i] as TaskMultiKill;
                if (t == null)
                    continue;

                // For a streak of N this adds base + k × gain for each k from 2 to N, so a streak
                // of 1 adds nothing. With base 10, gain 5 and N = 3 it adds 20 + 25 = 45.
                for (int j = 0; j < t.rounds.Count; ++j)
                {
                    for (int k = 2; k <= t.rounds[j]; ++k)
                    {
                        money += (socreMoneyConf.iMultikillMoneyBase + k * socreMoneyConf.iMultikillMoneyGain);
                    }
                }
            }

            return money;
        }
    }
};

//任务关卡事件
public class FGameEventTaskFail : FLevelGameEvents.GameEventArgs
{
    /// <summary>
    /// Holds the task whose completion failed the level, added by DoNotifyGameFail.
    /// </summary>
    public List<FTask> lists = new List<FTask>();
}

public class FGameEventTaskWin : FLevelGameEvents.GameEventArgs
{
    /// <summary>
    /// Holds the task that won the level. It is empty when the win came from ForceGameWin.
    /// </summary>
    public List<FTask> lists = new List<FTask>();
}
