/*
 * Steers a character that is driven by server FreeMove updates. SetFreeMoveInfo turns each update
 * into a local velocity. When the reported speed is near zero, it heads at full move speed toward
 * the reported position. Otherwise it aims at where the report extrapolates to after
 * EXPECT_MOVE_TIME, capped at 1.25 times the reported speed. The result goes to the FreeMover and
 * the animator; freeMoveDestPosition, isMovingToStopPos and expectStopTime stay public for arrival
 * checks. OnPlayerAchiveDestPosition zeroes motion and animation.
 */
using UnityEngine;

/// <summary>
/// 对FreeMove的预测
/// </summary>
public class FFreeMoveSimulator : MonoBehaviour
{
    const float EXPECT_MOVE_TIME = 1.0f;                //期望移动1秒钟看起来平滑
    public const float FREE_STOP_RADIUS = 0.25f;
    Vector3 lastVelocity;
    Vector3 freeMoveVelocity;
    [HideInInspector]
    public Vector3 freeMoveDestPosition;
    [HideInInspector]
    public bool isMovingToStopPos = false;
    [HideInInspector]
    public FSimulateController simController;
    Transform myTransform;
    [HideInInspector]
    public float expectStopTime = 0;

    void Awake()
    {
        myTransform = transform;
    }

    public void Init(FSimulateController controller)
    {
        simController = controller;
    }

    /// <summary>
    /// 设置FreeMove的信息
    /// </summary>
    /// <param name="curPos">客户端上报服务器的位置</param>
    /// <param name="velocity">移动速度</param>
    /// <param name="aimDir">朝向</param>
    /// <param name="eventTime"></param>
    public void SetFreeMoveInfo(Vector3 curPos, Vector3 velocity, Vector3 aimDir, uint eventTime)
    {
        if (FPVPManger.PVP_DEBUG_MODE)
        {
            // Logs only in debug mode, when the reported velocity changed by more than 0.5 since
            // the previous update.
            if ((velocity - lastVelocity).magnitude > 0.5f)
            {
                FDebug.LogWarning("Player Cur velocity=" + velocity);
            }
        }

        lastVelocity = velocity;
        simController.SetPlayerRotation(aimDir, 0.2f);

        //当玩家位置与服务器上报的位置相差太远时，强制修改位置
        if (Vector3.Distance(transform.position, curPos) > 3.5f)
        {
            FFileLogger.LogWarning("Positon Pull Problem transform.position = " + transform.position + " curPos = " + curPos + " distance = "+Vector3.Distance(transform.position, curPos));
            // Snapping happens before the velocity is worked out, so the steering below starts
            // from the corrected position.
            transform.position = curPos;
        }

        bool bStop = (velocity.magnitude <= 0.02f);
        if (bStop) 
        {
            freeMoveVelocity = CalcuVelocityOnPlayerStop(curPos, eventTime); 

            // A zero result means the character is already within FREE_STOP_RADIUS and
            // OnPlayerAchiveDestPosition has zeroed it, so returning keeps the animator values at
            // zero.
            if (freeMoveVelocity == Vector3.zero)
            {
                return;
            }
        }
        else 
        {
            freeMoveVelocity = CalcuModifyVelocity(curPos, velocity, aimDir, eventTime);
        }

        // The mover gets the full vector including y; only the animator copy below has y removed.
        if (simController.FreeMover != null) simController.FreeMover.SetFreeMoveVelocity(freeMoveVelocity, true);

        freeMoveVelocity.y = 0; //速度的y分量影响动画表现
        int hvVelocity = 0, vvVelocity = 0;
        float actualVelocity = velocity.magnitude;
        
        if (actualVelocity <= 0.02f)
        {
            // A stop report carries no speed, so the animation uses the steering speed capped at
            // the character's move speed. This keeps the walk visible while the character slides
            // to the stop point.
            actualVelocity = Mathf.Min(simController.GetMoveSpeed(), freeMoveVelocity.magnitude);  //速度为0时取预测速度
        }

        simController.GetAnimateMoveVec(freeMoveVelocity, out hvVelocity,out vvVelocity);
        
        simController.MyAnimator.SetFloat("MoveSpeed", actualVelocity);
       
        simController.MyAnimator.SetFloat("MoveX", hvVelocity);
        simController.MyAnimator.SetFloat("MoveZ", vvVelocity);
    }

    /// <summary>
    /// 预测到达目标点
    /// </summary>
    public void OnPlayerAchiveDestPosition()
    {
        freeMoveVelocity = Vector3.zero;
        isMovingToStopPos = false;
        expectStopTime = 0;

        //停止表现
        simController.MyAnimator.SetFloat("MoveSpeed", 0);
        simController.MyAnimator.SetFloat("MoveX", 0);
        simController.MyAnimator.SetFloat("MoveZ", 0);
        if (simController.FreeMover != null) simController.FreeMover.SetFreeMoveVelocity(freeMoveVelocity, true);
    }

    /// <summary>
    /// 计算修正后的速度
    /// </summary>
    /// <param name="protocolPos">根据上一次玩家的速度修正后的坐标</param>
    /// <param name="velocity"></param>
    /// <param name="aimDir"></param>
    /// <param name="eventTime"></param>
    /// <returns></returns>
    private Vector3 CalcuModifyVelocity(Vector3 protocolPos, Vector3 velocity, Vector3 aimDir, uint eventTime)
    {
        if (velocity.magnitude < 0.01f)//当速度很小时，也是拉人的主要原因，干脆速度不做修改
        {
            return velocity;
        }

        if (Vector3.Distance(transform.position, protocolPos) < 0.1f)
        {
            return velocity;
        }

        // Time since the event, treated as milliseconds: server time 10500 and event 10300 give
        // 0.2 s.
        float deltaTime = (int)(FMatchTimerMgr.Instance.GetServerTime() - eventTime) / 1000.0f;

        Vector3 correctedPos = protocolPos + velocity * deltaTime;//网络传输时间校正速度
        Vector3 expectPos = correctedPos + velocity * EXPECT_MOVE_TIME;   //预测移动一秒钟

        freeMoveDestPosition = expectPos;

        isMovingToStopPos = false;
        //修正速度的方向，important! 消息包里传上来的速度有时不正确，会导致玩家位置与协议差距太大，强制拉回
        Vector3 modifiedVelocity = (expectPos - myTransform.position) / EXPECT_MOVE_TIME;

        expectStopTime = Time.time + EXPECT_MOVE_TIME + 1.5f;   //预计的停止时间，比实际稍大些

        //检查修改后的速度是否太大，用于保险
        float limitMoveMagnitude = 1.25f * velocity.magnitude;

        // Example: a report at x = 0 with speed 4 and a 0.2 s delay gives corrected 0.8 and target
        // 4.8. From x = 0.5 the speed is 4.3, under the 5.0 cap; from x = -2 it would be 6.8 and
        // is clamped to 5.0.
        if (modifiedVelocity.magnitude > limitMoveMagnitude)
        {
            FDebug.Log("deltaPosition=" + (protocolPos - myTransform.position).magnitude
                + ",deltaTime=" + deltaTime + ",velocity="
                + velocity.magnitude + ",modifiedVelocity=" + modifiedVelocity.magnitude + " is too big, clamp to 1.25 normal speed!");

            modifiedVelocity = modifiedVelocity.normalized * limitMoveMagnitude;
        }

        return modifiedVelocity;
    }

    /// <summary>
    /// 根据服务器发的坐标得到当速度为0时的速度
    /// </summary>
    /// <param name="destPos"></param>
    /// <param name="eventTime"></param>
    /// <returns></returns>
    private Vector3 CalcuVelocityOnPlayerStop(Vector3 destPos, uint eventTime)
    {
        Vector3 direction = destPos - myTransform.position;
        direction.y = 0;                //不考虑y分量
        float disance2D = direction.magnitude;

        // Inside FREE_STOP_RADIUS (0.25) the character counts as arrived and everything is stopped
        // at once.
        if (disance2D < FREE_STOP_RADIUS)
        {
            OnPlayerAchiveDestPosition();
            return Vector3.zero;
        }

        // Travel time plus FREE_STOP_RADIUS as extra seconds: 1.5 away at speed 5 gives now + 0.3
        // + 0.25.
        expectStopTime = Time.time + (disance2D) / simController.GetMoveSpeed() + FREE_STOP_RADIUS;
        if (disance2D > 2.0f)
        {
            FDebug.LogWarning("invalid disance2D =" + disance2D + ",expectStopTime=" + expectStopTime
                + ",myTransform.position=" + myTransform.position + ",destPos=" + destPos);
        }

        // Moves flat at full move speed toward the stop point, and marks the approach as a stop so
        // other code can compare against freeMoveDestPosition.
        Vector3 velocity = (direction.normalized) * simController.GetMoveSpeed();
        freeMoveDestPosition = destPos;
        isMovingToStopPos = true;

        return velocity;
    }
}
