/*
 * Moves the controller's transform along a list of waypoints by straight-line interpolation,
 * without a navigation agent. Init copies the path, speed, loop flag and start index from an
 * FMovePathParam. Start sets the animator speed and aims at the first target. Each Update advances
 * time and places the transform; at the end of a leg it picks the next waypoint, wraps when
 * looping or finishes with Success.
 */
using UnityEngine;

public class FFlyPathAbility : FAbility
{
    private Vector3[] _path = null;
    private int _curPathIdx = -1;
    private float _moveSpeed = 0f;
    private bool _isMoving = false;
    private bool _isLoop = false;
    private Vector3 _startPos;
    private Vector3 _destPos;
    private float _curMoveTime;
    private float _totalMoveTime;
    private Transform _trans;

    public FFlyPathAbility(FAIController c)
        : base(c)
    {
    }

    public override bool Init(FAbilityParam inParam)
    {
        FMovePathParam param = inParam as FMovePathParam;
        if (param == null)
            return false;

        _path = param.path;
        _moveSpeed = param.moveSpeed;
        _isMoving = false;
        _isLoop = param.isLoop;
        // fromIndex is used directly as the first target index, so it must lie within the path.
        _curPathIdx = param.fromIndex;

        return true;
    }

    public override bool Start()
    {
        _isMoving = false;
        if (_path.Length <= 0)
        {
            return false;
        }

        _isMoving = true;
        Controller.MyAnimator.SetFloat("MoveSpeed", _moveSpeed);
        _trans = Controller.transform;
        SetNextTarget();

        return true;
    }

    public override ERunningState Update()
    {
        if (!_isMoving)
            return ERunningState.Failure;

        // While paused, time does not advance, so the current leg resumes where it stopped.
        if (IsPaused)
            return ERunningState.Running;

        _curMoveTime += Time.deltaTime;
        // Lerp of positions moves in a straight line between waypoints; t is capped at 1. Example: a
        // distance of 10 at speed 5 gives a leg of 2 s.
        _trans.position = Vector3.Lerp(_startPos, _destPos, _curMoveTime / _totalMoveTime);
        if (_curMoveTime >= _totalMoveTime)
        {
            if (_curPathIdx + 1 >= _path.Length)
            {
                if (_isLoop)
                {
                    // Wrapping sends the last waypoint back to index 0; with 4 points, index 3
                    // becomes (3+1)%4 = 0.
                    _curPathIdx = (_curPathIdx + 1) % _path.Length;
                    SetNextTarget();
                }
                else
                {
                    Controller.MyAnimator.SetFloat("MoveSpeed", 0);
                    return ERunningState.Success;
                }
            }
            else
            {
                _curPathIdx++;
                SetNextTarget();
            }
        }
        else
        {
            _trans.LookAt(_destPos);
        }

        return ERunningState.Running;
    }

    public override void Stop()
    {
        _curPathIdx = -1;
        _isMoving = false;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
        Controller.MyAnimator.SetFloat("MoveSpeed", IsPaused ? 0 : _moveSpeed);
    }

    void SetNextTarget()
    {
        // A leg is only set up while the object is active; otherwise the previous leg values stay
        // in place.
        if (Controller.gameObject.activeSelf)
        {
            _startPos = _trans.position;
            _destPos = _path[_curPathIdx];
            _curMoveTime = 0f;
            // Leg duration is distance over speed, measured from the current position rather than
            // from the previous waypoint.
            _totalMoveTime = Vector3.Distance(_trans.position, _destPos) / _moveSpeed;
        }
    }
}
