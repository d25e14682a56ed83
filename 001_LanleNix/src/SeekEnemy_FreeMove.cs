using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;


public class SeekEnemy_FreeMove : FKAction
{
    private FFreeMoveAIController _freeMoveAIController;

    private float _nextSeekEnemyTime = 0.0f;

    private float _seekInterval = 1.0f;

    public override void OnStart ()
    {
        base.OnStart ();

        _freeMoveAIController = aiController as FFreeMoveAIController;
        if (null != _freeMoveAIController)
        {
            _seekInterval = _freeMoveAIController.SeekEnemyInterval;
        }
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (null == _freeMoveAIController)
        {
            return TaskStatus.Failure;
        }

        if (Time.time > _nextSeekEnemyTime)
        {
            GameObject enemy = _freeMoveAIController.SeekEnemy();
            if (null != enemy)
            {
                _freeMoveAIController.curAttackTarget = enemy;
                _freeMoveAIController.SetEnemy(enemy);
                return TaskStatus.Success;
            }

            _nextSeekEnemyTime = Time.time + _seekInterval;
        }

        if (_freeMoveAIController.CurStatus != FFreeMoveAIController.Status.SeekEnemy)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Running;
    }

    #if UNIBT_ENABLED
    public override void ElementEditorGizmos(int elementIndex)
    {
        base.ElementEditorGizmos(elementIndex);
    }
    #endif

    public override void OnEnd ()
    {
        base.OnEnd ();

        _nextSeekEnemyTime = 0.0f;
    }
}
