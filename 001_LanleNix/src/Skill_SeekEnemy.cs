/*
 * Has an offline player AI find an enemy through its skill search, wait a configured time, then
 * make that enemy its attack target. The target is committed only after the wait. An interrupt
 * event during the wait ends the task with Failure and leaves the target unchanged.
 */
using UnityEngine;

public class Skill_SeekEnemy : FKAction
{
    public float duration = 1.0f;
    private bool isFindEnemy;
    private float startTime;
    private FOfflinePlayerAIController _offlinePlayerAiController;
    private GameObject _enemyObj;

    public override void OnStart()
    {
        base.OnStart();

        isFindEnemy = false;
        if (null != aiController.aiConfig)
        {
            // Without a config, the value from the previous run, or 1 second, stays.
            duration = aiController.aiConfig.fSeekEnemyTime;
        }
        _offlinePlayerAiController = aiController as FOfflinePlayerAIController;
        _enemyObj = _offlinePlayerAiController.SkillSeekEnemy();
        if (_enemyObj != null)
        {
            isFindEnemy = true;
            startTime = Time.time;
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (!isFindEnemy)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        base.OnUpdate();

        if (Time.time - startTime < duration)
        {
            if (CheckEventCondition())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }

        // Both the attack target field and SetEnemy receive the found enemy.
        aiController.curAttackTarget = _enemyObj;
        aiController.SetEnemy(_enemyObj);
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        isFindEnemy = false;
    }
}
