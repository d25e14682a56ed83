/*
 * Completes after the first boss escape FTaskManager reports in a game, and keeps the pawn of the
 * most recent escape in escapeBossPawn.
 */
using UnityEngine;
using tsf4g_tdr_csharp;
public class TaskBossEscaped : FTask
{
    private int bossEscapedNum = 0;
    public FPawn escapeBossPawn = null;

    public override void RegisterToManager()
    {
        FTaskManager manager = FTaskManager.Instance;
        if (null == manager) return;

        manager.onStarGame += OnGameStart;
        manager.onBossEscaped += OnBossEscaped;
        manager.tasks.Add(this);
    }

    public override bool IsComplete
    {
        get
        {
            if (null == conf) return false;

            if (bossEscapedNum > 0)
            {
                return true;
            }

            return false;
        }
    }

    public void OnGameStart(FTaskTarget t)
    {
        bossEscapedNum = 0;
    }

    public void OnBossEscaped(FTaskTarget t)
    {
        bossEscapedNum++;
        // t must be non-null. escapeBossPawn becomes null if t.obj is not an FPawn, and
        // OnGameStart does not clear it.
        escapeBossPawn = t.obj as FPawn;
    }
}
