/*
 * Makes a free-moving AI pause at its waypoint, turn to look at one or two randomly chosen watch
 * points, then search the area. OnStart picks the watch points and a random deadline. OnUpdate
 * turns the AI toward each point in turn while setting the mover's local velocity. Once the
 * looking is done and the deadline has passed, or at once if the AI follows an enemy, it returns
 * the result of the controller's SeekArea. Until then it stays Running only while the controller's
 * status is SeekEnemy, and OnEnd zeroes the velocity and resets every field.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeekKeyArea : FKAction
{
    private FFreeMoveAIController _freeMoveAIController;
    /// <summary>
    /// Time.time after which the area search may run; set in OnStart only when the AI is not
    /// following an enemy.
    /// </summary>
    private float _findTime;
    private bool _isFind;
    private bool _needWatchPoint;
    private bool _isWatched;
    private float _watchTime;
    /// <summary>
    /// Seconds spent turning toward the current watch point, counted up from zero each time a new
    /// point starts.
    /// </summary>
    private float _rotateWatchTime;
    private Quaternion _watchPointQuaternion;
    private Transform _aiTransform;
    private Vector3 _rotateDir;
    /// <summary>
    /// Watch points still to be looked at, in order; index 0 is the one being turned to. OnStart
    /// fills it, and OnUpdate and OnEnd empty it.
    /// </summary>
    private List<GameObject> _watchPointList = new List<GameObject>();
    /// <summary>
    /// True when OnUpdate must recompute the angle, turn time and target rotation for the head of
    /// the list.
    /// </summary>
    private bool _isFristStartWatch = true;

    public override void OnAwake()
    {
        base.OnAwake();
        _freeMoveAIController = aiController as FFreeMoveAIController;
    }

    public override void OnStart()
    {
        base.OnStart();

        if(null != _freeMoveAIController && !_freeMoveAIController.IsFollowEnemy)
        {
            // Float Random.Range includes both ends, so with bounds 2 and 5 the search may run
            // between 2 and 5 seconds from now.
            _findTime = Time.time + Random.Range(_freeMoveAIController.SeekKeyAreaMinSeconds, _freeMoveAIController.SeekKeyAreaMaxSeconds);
            _aiTransform = _freeMoveAIController.gameObject.transform;

            if (null != _freeMoveAIController.CurWayPoint && null != _freeMoveAIController.CurWayPoint.WatchPoints && _freeMoveAIController.CurWayPoint.WatchPoints.Length > 0)
            {
                List<GameObject> smallWatchPointList = new List<GameObject>(_freeMoveAIController.CurWayPoint.WatchPoints);
                bool isFind = true;
                Vector3 aiPosition = _aiTransform.position;
                Vector3 aiForward = _aiTransform.forward;
                // Integer Random.Range excludes the upper bound, so the AI looks at 1 or 2 points.
                int watchNum = Random.Range(1, 3);

                while (isFind)
                {
                    int watchPointNum = Random.Range(0, smallWatchPointList.Count);
                    GameObject watchPointObj = smallWatchPointList[watchPointNum];

                    float angle = Vector3.Angle(aiForward, watchPointObj.transform.position - aiPosition);

                    // Points within 20 degrees of straight ahead need almost no turn, and points
                    // past 160 degrees lie nearly behind; both are dropped from the candidates.
                    if (angle < 20f || angle > 160f)
                    {
                        smallWatchPointList.RemoveAt(watchPointNum);
                        if (smallWatchPointList.Count == 0)
                        {
                            isFind = false;
                        }
                    }
                    else
                    {
                        // Angle in degrees over angular speed gives the turn time: a point 90
                        // degrees off with a speed of 45 gives 2 seconds.
                        _watchTime = angle / _freeMoveAIController.RotateAngularSpeed;
                        _rotateDir = watchPointObj.transform.position - _aiTransform.position;
                        _watchPointQuaternion = Quaternion.LookRotation(_rotateDir);

                        watchNum--;
                        _watchPointList.Add(watchPointObj);
                        smallWatchPointList.RemoveAt(watchPointNum);
                        // Removing each picked point keeps it from being chosen twice; the search
                        // stops when the quota is met or no candidates remain.
                        if (watchNum == 0 || smallWatchPointList.Count == 0)
                        {
                            _needWatchPoint = true;
                            isFind = false;
                        }
                    }
                }
            }
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (null == _freeMoveAIController)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        if (_needWatchPoint && !_isWatched)
        {
            if (_isFristStartWatch)
            {
                // Recomputed from the AI's current facing, since it may have turned since OnStart
                // or since the previous point.
                GameObject watchPointObj = _watchPointList[0];
                float angle = Vector3.Angle(_aiTransform.forward, watchPointObj.transform.position - _aiTransform.position);
                _watchTime = angle / _freeMoveAIController.RotateAngularSpeed;
                _rotateDir = watchPointObj.transform.position - _aiTransform.position;
                _watchPointQuaternion = Quaternion.LookRotation(_rotateDir);

                _rotateWatchTime = 0f;
                _isFristStartWatch = false;
            }

            if (_rotateWatchTime <= _watchTime)
            {
                _rotateWatchTime += Time.deltaTime;

                // The fraction climbs from near 0 to 1 over _watchTime. Each step slerps from the
                // current rotation, so the turn eases in and lands on the target once the fraction
                // reaches 1.
                _aiTransform.rotation = Quaternion.Slerp(_aiTransform.rotation, _watchPointQuaternion, _rotateWatchTime / _watchTime);

                if (_rotateWatchTime >= _watchTime)
                {
                    _watchPointList.RemoveAt(0);
                    if (_watchPointList.Count == 0)
                    {
                        _isWatched = true;
                    }
                    else
                    {
                        _isFristStartWatch = true;
                    }
                }

                if (null != _freeMoveAIController.GetFreeMoverSender())
                {
                    // While turning, the mover gets the direction to the point rotated by the AI's
                    // current yaw; after the last point it is stopped.
                    _freeMoveAIController.GetFreeMoverSender().SetLocalVelocity(_isWatched ? Vector3.zero : Quaternion.Euler(0, _aiTransform.eulerAngles.y, 0) * _rotateDir.normalized);
                }
            }
        }

        // Following an enemy skips both the watching and the deadline.
        if (_freeMoveAIController.IsFollowEnemy || ((!_needWatchPoint || (_needWatchPoint && _isWatched)) && Time.time > _findTime))
        {
            if (null == _freeMoveAIController)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            _isFind = _freeMoveAIController.SeekArea();
            if (_isFind)
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            }
            else
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

        }
        else if (null == _freeMoveAIController || _freeMoveAIController.CurStatus != FFreeMoveAIController.Status.SeekEnemy)
        {
            // Waiting continues only while the controller stays in SeekEnemy status; any other
            // status ends the task with Failure.
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        else
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }

    }

    public override void OnEnd()
    {
        base.OnEnd();

        if (null != _freeMoveAIController && null != _freeMoveAIController.GetFreeMoverSender())
        {
            _freeMoveAIController.GetFreeMoverSender().SetLocalVelocity(Vector3.zero);
        }

        // Every field returns to its initial value, including the first-watch flag, so the next
        // OnStart begins afresh.
        _isFind = false;
        _findTime = 0;
        _needWatchPoint = false;
        _isWatched = false;
        _watchTime = 0f;
        _rotateWatchTime = 0f;
        _watchPointQuaternion = Quaternion.identity;
        _aiTransform = null;
        _rotateDir = Vector3.zero;
        _isFristStartWatch = true;
        _watchPointList.Clear();
    }
}
