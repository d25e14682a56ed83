using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Two-stage projectile aimed at the bunker nearest the player's pawn. SetSpeed starts stage one
/// with slow flight at projectileSpeed, schedules ChangeTargetPosition to repeat every
/// firstStageCheckTime, and schedules one ChangeSpeed call after firstStageTime. Each
/// ChangeTargetPosition call re-aims at the closest FBunker under the current bunker's parent.
/// ChangeSpeed starts stage two: it adds accel along the last direction and cancels the re-aiming.
/// While aiming, the path is kept in _trackPoints for an FTrackDrawer, and RangeDrawer is moved
/// onto the target.
/// </summary>
public class FProjectile_RocketBoss5_3 : FProjectile {

    [Tooltip("是否绘制抛体运行轨迹")]
    public bool IsDrawTrack = true;
    [Tooltip("第一阶段速度")]
    public float projectileSpeed = 1;
    [Tooltip("第一阶段时间")]
    public float firstStageTime = 2;
    [Tooltip("第一阶段检测时间")]
    public float firstStageCheckTime = 0.2f;
    [Tooltip("第一阶段后加速")]
    public float accel = 30;

    public GameObject trackDrawerObj;

    private Vector3 direction;

    /// <summary>
    /// Once this is true, ChangeTargetPosition returns at once, so the direction is frozen.
    /// </summary>
    private bool secondStage = false;
    /// <summary>
    /// The list holds the spawn point, then the points where re-aims happened, then the current
    /// target last.
    /// </summary>
    private List<Vector3> _trackPoints = new List<Vector3>();

    protected override void Init()
    {
        base.Init();
        secondStage = false;
        direction = Vector3.zero;

        _trackPoints.Add(transform.position);
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
        _trackPoints.Clear();
    }

    void ChangeSpeed()
    {
        if (rigidbody == null)
            return;
        rigidbody.useGravity = true;
        // Stage-two speed is the sum of both values; with the defaults 1 and 30 the projectile
        // flies at 31.
        rigidbody.velocity = direction * (projectileSpeed + accel);
        rigidbody.useGravity = false;

        secondStage = true;

        CancelInvoke("ChangeTargetPosition");
    }

    void ChangeTargetPosition()
    {
        // With no player pawn there is nothing to aim at, and the projectile keeps its last
        // velocity.
        if (rigidbody == null || FPlayerController.Instance.MyPawn == null || secondStage)
            return;
        rigidbody.useGravity = true;
        Vector3 targetPosition = GetTargetBunkerPosition();
        Vector3 srcPos = transform.position;
        direction = (targetPosition - srcPos).normalized;
        transform.rotation = Quaternion.LookRotation(direction);
        rigidbody.velocity = direction * projectileSpeed;
        rigidbody.useGravity = false;

        if (IsDrawTrack)
        {
            int ptCnt = _trackPoints.Count;
            //目标改变了，先把原来该加的目标点给去掉
            if (ptCnt > 1)
            {
                // A later re-aim replaces the old target with the current position, so [spawn, T1]
                // becomes [spawn, here, T2].
                _trackPoints.RemoveAt(ptCnt - 1);
                _trackPoints.Add(srcPos);
            }

            _trackPoints.Add(targetPosition);
            if (trackDrawerObj != null)
            {
                FTrackDrawer drawer = trackDrawerObj.GetComponent<FTrackDrawer>();
                if (drawer != null)
                {
                    // The duration is distance over speed, so 10 units at speed 1 draws over 10
                    // seconds.
                    drawer.StartDraw(_trackPoints.ToArray(), Vector3.Distance(targetPosition, srcPos) / rigidbody.velocity.magnitude, null);
                }
            }
        }

        //将范围绘制指示器的位置设置为目标位置
        if (null != RangeDrawer)
        {
            RangeDrawer.transform.position = targetPosition;
        }
    }

    private Vector3 GetTargetBunkerPosition()
    {
        Vector3 result = new Vector3();
        // All FBunker components under the current bunker's parent are searched, including the
        // current bunker.
        FBunker[] bunkers = FPlayerController.Instance.CurBunker.transform.parent.GetComponentsInChildren<FBunker>();
        Vector3 pos = FPlayerController.Instance.MyPawn.transform.position;
        // A bunker 9999 units or farther away is never picked; if none is closer, the result stays
        // at the world origin.
        float dist = 9999f;
        for (int i = 0; i < bunkers.Length; i++)
        {
            float tmp = Vector3.Distance(pos, bunkers[i].transform.position);
            if (tmp < dist)
            {
                dist = tmp;
                result = bunkers[i].transform.position;
            }
        }
        return result;
    }

    public override void SetSpeed(Vector3 speed)
    {
        direction = speed.normalized;
        rigidbody.velocity = direction * projectileSpeed;
        rigidbody.useGravity = false;
        startTime = Time.time;
        // With the defaults it re-aims at once and every 0.2 seconds for 2 seconds, then speeds
        // up.
        Invoke("ChangeSpeed", firstStageTime);
        InvokeRepeating("ChangeTargetPosition", 0f, firstStageCheckTime);
    }

    protected override bool IsGrenade()
    {
        return false;
    }
}
