/*
 * Moves an object along waypoints on the match clock. Awake validates the setup, and an invalid
 * setup stops all later work. OnGameStarted, or UpdateStateByNowTime when starting partway through
 * a match, places the object and sets a time window from moveStartTime to nowEndTime for the
 * current leg. Each frame, Update moves the object toward the target while the clock is inside
 * that window. When the window ends, GoNextNext snaps the object to a waypoint, picks the next
 * target index, adds stay and repeat time, and computes the next window. curMovingIndex, both
 * times and nowMovedir form the shared state these steps pass along.
 */
using UnityEngine;

/// <summary>
/// stayTime is waited after arriving at this point, before the next leg starts, in match clock
/// units.
/// </summary>
[System.Serializable]
public class FMovableColliderPoint
{
    public Transform wayPoint;  ///移动点
    public float stayTime = 0;  ///停留时间
}

public class FPVPMovableCollider : MonoBehaviour {
    
    [Tooltip("移动类型")]
    public MovableColliderType moveType;
    [Tooltip("移动的路径点")]
    public FMovableColliderPoint[] movablePoints;
    [Tooltip("需要移动的物体")]
    public Transform movableObject;
    /// <summary>
    /// Used both to move the object each frame and to compute leg durations as distance divided by
    /// speed, so a speed of zero makes leg times infinite.
    /// </summary>
    public float moveSpeed = 3.0f;
    [Tooltip("第一次移动，相对于比赛开始的时间点")]
    public float firstMoveDelay = 5.0f;
    [Tooltip("移动间隔")]
    public float repeatInterval = 20.0f;
    [Tooltip("开始移动提示，移动结束时隐藏")]
    public GameObject startMoveTipObject;
    ///原始的配置文件，可用配置文件不为空
    private bool isConfigValid = true;
    ///游戏是否开启
    private bool isGameStarted = false;
    ///下一个目标点的下标
    private int curMovingIndex = 0;
    ///游戏开始什么时间结束移动
    private float nowEndTime = 0;
    ///游戏开始什么时间开始移动
    private float moveStartTime = 0;
    /// <summary>
    /// Unit vector from the object toward waypoint curMovingIndex.
    /// </summary>
    private Vector3 nowMovedir = Vector3.zero;

    void Awake()
    {        
        // At least two points are needed, since the first leg runs from point 0 to point 1. A null
        // array is rejected without a log; a short array logs its length.
        if (movablePoints == null || movablePoints.Length < 2
            || movablePoints[0].wayPoint == null || movablePoints[1].wayPoint == null)
        {
            isConfigValid = false;
            if (null != movablePoints)
            {
                FDebug.LogError("invalid movablePoints! movablePoints.Length=" + movablePoints.Length);
            }
            return;
        }
        for (int i = 0; i < movablePoints.Length; ++i )
        {
            if (movablePoints[i].wayPoint == null)
            {
                isConfigValid = false;
                FDebug.LogError("invalid movablePoints! movablePoints[" + i + "] = null");
                return;
            }
        }
        if (null == movableObject)
        {
            isConfigValid = false;
            FDebug.LogError("movableObject is null!");
            return;
        }
    }

    /// <summary>
    /// 游戏开始才能开始移动
    /// </summary>
    public void OnGameStarted()
    {
        if (!isConfigValid) return;
        curMovingIndex = 1;     ///第一个点是出生点
        nowMovedir = (movablePoints[1].wayPoint.position - movablePoints[0].wayPoint.position).normalized;
        movableObject.position = movablePoints[0].wayPoint.position;

        // For example, delay 5, distance 12 and speed 3 give movement from match time 5 to 9.
        moveStartTime = firstMoveDelay;
        nowEndTime = moveStartTime + GetMoveTime(movablePoints[1].wayPoint.position, movablePoints[0].wayPoint.position);
        isGameStarted = true;
    }

    public void OnGameStoped()
    {
        isGameStarted = false;
    }

    /// <summary>
    /// 到达目的地所需要的时间
    /// </summary>
    private float GetMoveTime( Vector3 startPoint,  Vector3 endPoint)
    {        
        float needTime = Vector3.Distance(endPoint, startPoint) / moveSpeed;
        return needTime;
    }
    /// <summary>
    /// 对象移动
    /// </summary>
    public void UpdatePostion()
    {
        float deltaTime = Time.deltaTime;
        if (FMatchTimerMgr.Instance.GetGameTime() < nowEndTime)
        {
            Vector3 pos = movableObject.position;
            pos += nowMovedir * moveSpeed * deltaTime;
            movableObject.position = pos;
        }
        else
        {
            GoNextNext();
        }
    }
    /// <summary>
    /// 到达一个节点后，必须等待其他时间
    /// </summary>
    public void GoNextNext( bool isShouldInternl = true)
    {
        float extrTime = 0;
        float stayTime = 0;
        if (moveType == MovableColliderType.MOVE_TYPE_RECYLE)
        {
            stayTime = movablePoints[curMovingIndex].stayTime;
            movableObject.position = movablePoints[curMovingIndex].wayPoint.position;
            if (curMovingIndex >= movablePoints.Length-1)
            {
                curMovingIndex = 0;
            }
            else
            {
                ///第一个点不需要等待好长时间，所以额外等待
                if (curMovingIndex == 0)
                {
                    extrTime += repeatInterval;
                }
                curMovingIndex++;
            }
            
        }
        else if(moveType == MovableColliderType.MOVE_TYPE_FIX_DIRECTION)
        {
            stayTime = movablePoints[curMovingIndex].stayTime;
            if (curMovingIndex >= movablePoints.Length - 1)
            {
                curMovingIndex = 1;    ///第一个点是出生点
                movableObject.position = movablePoints[0].wayPoint.position;
                extrTime += repeatInterval;
            }
            else
            {
              
                movableObject.position = movablePoints[curMovingIndex].wayPoint.position;
                curMovingIndex++;
            }
            
        }
        else
        {
            movableObject.position = movablePoints[0].wayPoint.position;
            curMovingIndex = 1;    ///第一个点是出生点
        }
        // When false, the stay and repeat time are skipped so the next leg starts right at
        // nowEndTime; SetState relies on this while catching up.
        if (isShouldInternl)
        {
            moveStartTime = nowEndTime + extrTime + stayTime;
        }
        else
        {
            moveStartTime = nowEndTime;
        }

        
        // The next leg is timed from the object's snapped position, not from the previous waypoint
        // in the array.
        nowEndTime = moveStartTime + GetMoveTime(movablePoints[curMovingIndex].wayPoint.position, movableObject.position);
        nowMovedir = (movablePoints[curMovingIndex].wayPoint.position - movableObject.position).normalized;
        
    }

    void Update()
    {
        if (!isConfigValid) return;
        if (!isGameStarted) return;
        // While waiting, including stays and repeat intervals, the tip object is hidden; it is
        // shown only while the object moves.
        if (FMatchTimerMgr.Instance.GetGameTime() <= moveStartTime)
        {
            if (startMoveTipObject != null && startMoveTipObject.activeSelf)
            {
                startMoveTipObject.SetActive(false);
            }
            return;
        }
        if (startMoveTipObject != null && !startMoveTipObject.activeSelf)
        {
            startMoveTipObject.SetActive(true);
        }
        UpdatePostion();
    }

    /// <summary>
    /// 计算一个完整流程所需要的时间
    /// </summary>
    /// <returns></returns>
    public float GetOneTurnTotalTime()
    {
        // Sums leg times plus stay times at each arrival point; the looping route adds the
        // closing leg and the stay at point 0. The repeat interval is not included.
        float totalTime = 0.0f;
        int pointCount = movablePoints.Length;
        for (int i = 0; i < pointCount - 1; ++i)
        {
            totalTime += GetMoveTime(movablePoints[i].wayPoint.position, movablePoints[i + 1].wayPoint.position) + movablePoints[i + 1].stayTime;
        }
        if (moveType == MovableColliderType.MOVE_TYPE_RECYLE)
        {
            totalTime += GetMoveTime(movablePoints[pointCount - 1].wayPoint.position, movablePoints[0].wayPoint.position) + movablePoints[0].stayTime;
        }
        return totalTime;
    }

    /// <summary>
    /// Rebuilds position and timing for the current match time. It removes whole cycles of the
    /// route plus repeatInterval, then walks the legs to find the one in progress. Example: a
    /// fixed-direction route with legs of 4 and 6, no stays, delay 5, interval 20 and clock 12
    /// gives runtime 7. After leg 0, 3 is left, so the result is SetState(3, 1, false, 12). The
    /// object ends up 3 time units into the leg from point 1 toward point 2.
    /// </summary>
    public void UpdateStateByNowTime()
    {
        isGameStarted = true;
        float runtime = FMatchTimerMgr.Instance.GetGameTime();
        float realNowTime = runtime;
        runtime -= firstMoveDelay;
        if (runtime < 0)
        {
            OnGameStarted();
            return;
        }
        float totalTime = GetOneTurnTotalTime();
        float gameTime = runtime;
        // The 0.01 tolerance keeps a time that falls exactly on a cycle boundary inside the
        // current cycle.
        while (gameTime - (totalTime + repeatInterval) > 0.01f)
        {
            gameTime -= (totalTime + repeatInterval);
        }
        int pointCount = movablePoints.Length;
        for (int i = 0; i < pointCount - 1; ++i)
        {
            if (i > 0)
            {
                gameTime -= movablePoints[i].stayTime;
            }
            ///当前位置点
            if (gameTime - GetMoveTime(movablePoints[i].wayPoint.position, movablePoints[i + 1].wayPoint.position) < 0.01f)
            {
                SetState(gameTime, i, false, realNowTime);
                return;
            }
            gameTime -= GetMoveTime(movablePoints[i].wayPoint.position, movablePoints[i + 1].wayPoint.position);
        }
        if (moveType == MovableColliderType.MOVE_TYPE_RECYLE)
        {
            gameTime -= movablePoints[pointCount - 1].stayTime;
            if (gameTime - GetMoveTime(movablePoints[pointCount - 1].wayPoint.position, movablePoints[0].wayPoint.position) < 0.01f)
            {
                SetState(gameTime, pointCount - 1, false, realNowTime);
                return;
            }
            gameTime -= GetMoveTime(movablePoints[pointCount - 1].wayPoint.position, movablePoints[0].wayPoint.position);
            SetState(gameTime, 0, true, realNowTime);
            return;
        }
        else if(moveType == MovableColliderType.MOVE_TYPE_FIX_DIRECTION)
        {
            // The clock is past the last leg, so the object is in the wait before the route
            // restarts.
            SetState(gameTime, pointCount - 1, true, realNowTime);
        }
    }

    /// <param name="index">所要去指定的节点</param>
    public void SetState(float runtime, int index, bool isinreplayInterl, float realNowTime)
    {
        curMovingIndex = index;
        nowEndTime = realNowTime-runtime;   ///当前去追赶游戏时间
        GoNextNext(isinreplayInterl);
        if (isinreplayInterl)
        {
            runtime -= repeatInterval + movablePoints[index].stayTime;
        }
        Vector3 pos = movableObject.position;
        pos += nowMovedir * moveSpeed * Mathf.Max(0f, runtime);
        movableObject.position = pos;
    }
    
}
