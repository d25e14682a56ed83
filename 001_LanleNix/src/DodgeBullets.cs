/// <summary>
/// Behavior-tree action that steps the free-move pawn to a random nearby point on the NavMesh.
/// OnStart sends the agent to a point within two units of the pawn on x and z. OnUpdate drives the
/// MoveSpeed, MoveX and MoveZ animator floats from the agent velocity and succeeds on arrival;
/// while in battle it forwards that velocity through the controller's FFreeMoveSender. OnEnd zeroes
/// the animator, stops the agent and sends a zero velocity.
/// </summary>
public class DodgeBullets : FKAction
{
    #region 变量
    public float DistanceEpsilon = 0.1f;
    #endregion

    #region private
    private FFreeMoveAIController _freeMoveAIController;

    private UnityEngine.Transform _pawnTransform;
    #endregion
    public override void OnAwake()
    {
        base.OnAwake();
        // Null when the tree's controller is not an FFreeMoveAIController; OnStart then returns
        // before any destination is set.
        _freeMoveAIController = aiController as FFreeMoveAIController;
    }

    public override void OnStart()
    {
        
        base.OnStart();
        if (_freeMoveAIController == null || _freeMoveAIController.MyPawn == null || _freeMoveAIController.TargetArea == null)
        {
            return;
        }
        _pawnTransform = _freeMoveAIController.MyPawn.transform;
        aiController.SwitchState(FAIController.EAIState.AIState_Stand);
        myNavMeshAgent.speed = 4.3f;
        myNavMeshAgent.angularSpeed = 360;
        myNavMeshAgent.enabled = true;
        // Agent rotation is off, so following the path moves the pawn without turning it.
        myNavMeshAgent.updateRotation = false;

       
        int random_range = 2;
        // Integer Random.Range excludes its max, so each offset is -2, -1, 0 or 1; a pawn at (10,
        // 0, 5) can be sent to (8, 0, 6) but never to x = 12.
        var targetDest = new UnityEngine.Vector3(_pawnTransform.position.x + UnityEngine.Random.Range(-random_range, random_range),
            _pawnTransform.position.y,
           _pawnTransform.position.z + UnityEngine.Random.Range(-random_range, random_range));

       this.myNavMeshAgent.SetDestination(targetDest);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        
        base.OnUpdate();
       
        // Status checks wait until the path is computed; while it is pending, the frame falls
        // through to the battle check below.
        if (myNavMeshAgent.pathPending == false)
        {
            //判断NavMeshAgent是否已经找到路了
            if (this.myNavMeshAgent.pathStatus != UnityEngine.NavMeshPathStatus.PathComplete)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            int xOffSet;
            int zOffSet;
            // Turns the agent velocity into integer x/z offsets for the strafe blend parameters
            // set below.
            _freeMoveAIController.GetAnimateMoveVec(myNavMeshAgent.velocity, out xOffSet, out zOffSet);

            this.myAnimator.SetFloat("MoveSpeed", 3.7f);
            this.myAnimator.SetFloat("MoveX", xOffSet);
            this.myAnimator.SetFloat("MoveZ", zOffSet);
            //依距离进行不同状态切换
            if (DistanceEpsilon >= this.myNavMeshAgent.remainingDistance)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
        }
        // Reached while the path is pending or the pawn is still outside DistanceEpsilon; outside
        // battle the dodge fails instead of continuing.
        if (_freeMoveAIController.CurStatus == FFreeMoveAIController.Status.InBattle)
        {
            FFreeMoveSender sender = _freeMoveAIController.GetFreeMoverSender();
            if (sender != null)
            {
                sender.SetLocalVelocity(myNavMeshAgent.velocity);
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        this.myAnimator.SetFloat("MoveSpeed", 0);
        this.myAnimator.SetFloat("MoveX", 0f);
        this.myAnimator.SetFloat("MoveZ", 0f);
        if (myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop(true);
            myNavMeshAgent.enabled = false;
        }

        FFreeMoveSender sender = _freeMoveAIController.GetFreeMoverSender();
        if (sender != null)
        {
            sender.SetLocalVelocity(UnityEngine.Vector3.zero);
        }
    }
}
