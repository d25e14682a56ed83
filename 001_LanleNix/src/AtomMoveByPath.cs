/*
 * Walks the AI along the waypoints of the FRoute on the Path object in index order, moving its
 * transform straight at each point. OnStart finds the route and begins at index 0. OnUpdate calls
 * route.OnReachedPathNode for each point reached, advances routeIndex, and succeeds after the last
 * point. OnEnd clears the route and index, and OnAnimEnd returns the state to Idle.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AtomMoveByPath : FKAction
{
    public SharedGameObject Path;

    private bool IsMoving;
    private bool IsMoveFinish;

    private FRoute route;
    /// <summary>
    /// -1 means no route is active. OnStart sets it to 0 only after an FRoute is found.
    /// </summary>
    private int routeIndex = -1;

    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
        return 1.0f;
    }

    public override void OnAnimEnd()
    {
        myAnimator.SetBool("beFighting", false);
        myAnimator.SetFloat("MoveSpeed", 0.0f);

        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    public override void OnStart()
    {
        base.OnStart();

        IsMoving = false;
        IsMoveFinish = false;

        route = null;
        routeIndex = -1;

        if (Path.Value != null)
        {
            // This local shadows the field. The field is assigned only once the component exists,
            // so a Path without an FRoute leaves IsMoving false and the task fails.
            FRoute route = Path.Value.GetComponent<FRoute>();
            if (route == null)
            {
                return;
            }
            this.route = route;
            animPlayTime = OnAnimStart();
            IsMoving = true;
            routeIndex = 0;
        }
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (!IsMoving)
        {
            return TaskStatus.Failure;
        }

        FWayPoint point = route.GetWaypointByIndex(routeIndex);
        // An index with no waypoint ends the task with Failure.
        if (point == null)
        {
            return TaskStatus.Failure;
        }

        Vector3 destination = point.transform.position;
        Vector3 targetPos = aiController.transform.position - destination;

        // A waypoint counts as reached within about 0.45 units (0.2 squared). On that frame the
        // unit does not move, and heading for the next point starts on the next update.
        if (targetPos.sqrMagnitude < 0.2f)
        {
            // The last index is GetPathNodeNum() - 1. With 4 nodes, indices 0 to 2 advance and
            // reaching index 3 succeeds, with OnReachedPathNode still called for it.
            if (routeIndex >= route.GetPathNodeNum() - 1)
            {
                route.OnReachedPathNode(aiController.gameObject, routeIndex);
                if (myAnimator != null)
                {
                    myAnimator.SetFloat("MoveSpeed", 0.0f);
                }
                aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
                IsMoveFinish = true;
                return TaskStatus.Success;
            }
            route.OnReachedPathNode(aiController.gameObject, routeIndex);
            routeIndex += 1;
        }
        else
        {
            float tempMove = aiController.GetMoveSpeed() * Time.deltaTime;

            aiController.transform.LookAt(destination);
            aiController.transform.position += aiController.transform.forward * tempMove;
        }
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        IsMoving = false;
        IsMoveFinish = false;
        routeIndex = -1;
        route = null;
        OnAnimEnd();
        base.OnEnd();
    }
}
