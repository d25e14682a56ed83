/*
 * Decides when to report the local character's movement to the match server and builds the
 * messages. SetLocalVelocity, called each frame with the mover's velocity, caches velocity and
 * position. It sends on a stop, or when either value differs from the last sent one beyond a
 * tolerance. Update repeats that check and adds a heartbeat while moving. Every movement send goes
 * through SendFreeMoveReq, which records what was sent and when, so both paths share one
 * MIN_SEND_INTERVAL gate. Jump requests are sent separately and leave that state untouched.
 */
using UnityEngine;

public class FFreeMoveSender : MonoBehaviour
{
    float MIN_SEND_INTERVAL = 0.15f;           //发送最小间隔
    float SAME_VELOCITY_DELTA = 0.2f;      //相同速度判断阈值
    float SAME_POSITION_DELTA = 3.0f;            //相同位置的判断距离
    float HEAT_BEAT_INTERVAL = 1.0f;    //心跳包间隔

    [HideInInspector]
    public FController controller;
    float lastVelocityMagnitude = 0;
    float lastSendMsgTime = 0;
    Vector3 lastSendPosition;      //上次发送的位置
    Vector3 lastSendVelocity;    //上次发送的速度

    Vector3 localPosition;              //当前位置
    Vector3 localVelocity;                 //当前速度
    private protocol.CSFreeMoveReq freeMoveReqCache = new protocol.CSFreeMoveReq();
    private protocol.CSSimpleFreeMoveReq freeMoveSimpleReqCache = new protocol.CSSimpleFreeMoveReq();
    private protocol.CSJumpReq jumpReqCache = new protocol.CSJumpReq();
    // Use this for initialization
    void Start()
    {
        // Starting the clock here blocks any send during the first MIN_SEND_INTERVAL.
        lastSendMsgTime = Time.time;
        // Configured values can only raise these limits: a configured MIN_SEND_INTERVAL of 0.1
        // becomes 0.15, while 0.3 is kept.
        MIN_SEND_INTERVAL = Mathf.Max(FDefaultValues.Instance.GetFloat("MIN_SEND_INTERVAL"), 0.15f);
        SAME_VELOCITY_DELTA = Mathf.Max(FDefaultValues.Instance.GetFloat("SAME_VELOCITY_DELTA"), 0.2f);
        SAME_POSITION_DELTA = Mathf.Max(FDefaultValues.Instance.GetFloat("SAME_POSITION_DELTA"), 2f);
        HEAT_BEAT_INTERVAL = Mathf.Max(FDefaultValues.Instance.GetFloat("HEAT_BEAT_INTERVAL"), 0.2f);
        if (controller == null)
        {
            controller = this.GetComponent<FController>();
        }
    }

    //每帧由移动控制器调用
    public void SetLocalVelocity(Vector3 velocity)
    {
        localVelocity = velocity;
        localPosition = transform.position;
        if (Time.time < lastSendMsgTime + MIN_SEND_INTERVAL) //放在最前判断，说明按键过快，操作很猛
        {
            return;
        }

        //当速度从>0减小到0时
        if (lastVelocityMagnitude >= 0.02f && velocity.magnitude < 0.02f)
        {
            SendStopMsg(localVelocity, localPosition);
        }
        //速度或位置差距超过一定值时
        else if (!IsSameVelocity(lastSendVelocity, localVelocity)
            || !IsSamePosition(lastSendPosition, localPosition))
        {
            SendFreeMoveReq(localPosition, localVelocity);
        }
    }

    //每帧更新
    void Update()
    {
        if (Time.time < lastSendMsgTime + MIN_SEND_INTERVAL) //按键快，操作猛时，不是每帧都响应
        {
            return;
        }

        //差距足够大时 
        if (!IsSameVelocity(lastSendVelocity, localVelocity)
            || !IsSamePosition(lastSendPosition, localPosition))
        {
            SendFreeMoveReq(localPosition, localVelocity);
        }
        //心跳时,velocity>0.02
        else if (Time.time > lastSendMsgTime + HEAT_BEAT_INTERVAL
            && localVelocity.magnitude > 0.02f)
        {
            SendFreeMoveReq(localPosition, localVelocity);
        }
    }

    private void SendStopMsg(Vector3 velocity, Vector3 position) //停止时，速度设为zero
    {
        // Sends the given position with a zero speed, so lastSendVelocity becomes zero as well.
        SendFreeMoveReq(position, Vector3.zero);
    }

    //判断两个速度是否相同
    private bool IsSameVelocity(Vector3 curVelocity, Vector3 lastVelocity)
    {
        return Utility.IsSameVector3(curVelocity, lastVelocity, SAME_VELOCITY_DELTA);
    }

    //判断两个坐标是否相同
    private bool IsSamePosition(Vector3 curPos, Vector3 destPos)
    {
        return Utility.IsSameVector3(curPos, destPos, SAME_POSITION_DELTA);
    }

    //发送FreeMove消息
    private void SendFreeMoveReq(Vector3 pos, Vector3 speed)
    {
        if (controller == null) return;

        // Bit 0x0001 of FreeMoveSetting selects the message with plain float fields; otherwise the
        // compact form built by Utility is sent under its own message id.
        if ((FGlobalMiscData.Instance.FreeMoveSetting & 0x0001) == 0x0001)
        {

            freeMoveReqCache.dwClientTime = FMatchTimerMgr.Instance.GetServerTime();
            freeMoveReqCache.wCharacterId = controller.CharactorId;

            //协议转换
            freeMoveReqCache.stPosition.x = pos.x;
            freeMoveReqCache.stPosition.y = pos.y;
            freeMoveReqCache.stPosition.z = pos.z;

            freeMoveReqCache.stSpeed.x = speed.x;
            freeMoveReqCache.stSpeed.y = speed.y;
            freeMoveReqCache.stSpeed.z = speed.z;

            // Facing is sent as the controller's face rotation applied to forward, and the same
            // rotation is handed to the action sender.
            Quaternion rot = controller.GetFaceRotation();
            Vector3 faceDir = rot * Vector3.forward;
            freeMoveReqCache.stDirection.x = faceDir.x;
            freeMoveReqCache.stDirection.y = faceDir.y;
            freeMoveReqCache.stDirection.z = faceDir.z;
            if (controller.actionSender) controller.actionSender.SetLastSendRotation(rot);
            FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_FREEMOVE_REQ, freeMoveReqCache);
        }
        else
        {
            freeMoveSimpleReqCache.dwClientTime = FMatchTimerMgr.Instance.GetServerTime();
            freeMoveSimpleReqCache.wCharacterId = controller.CharactorId;
            freeMoveSimpleReqCache.stPosition = Utility.ToProtoPos(pos.x, pos.y, pos.z);
            freeMoveSimpleReqCache.stSpeed = Utility.ToProtoPos(speed.x, speed.y, speed.z);

            Quaternion rot = controller.GetFaceRotation();
            Vector3 faceDir = rot * Vector3.forward;
            freeMoveSimpleReqCache.stDirection = Utility.ToProtoDir(faceDir);

            if (controller.actionSender) controller.actionSender.SetLastSendRotation(rot);
            FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_SIMPLE_FREEMOVE_REQ, freeMoveSimpleReqCache);
        }

        if (FPVPManger.PVP_DEBUG_MODE)
        {
            FDebug.Log("SendFreeMoveReq, pos=" + pos + ", speed=" + speed);
        }

        //缓存当前信息，避免相同消息反复发送
        lastSendVelocity = speed;
        lastSendPosition = pos;
        lastVelocityMagnitude = speed.magnitude;
        lastSendMsgTime = Time.time;
    }

    //发送跳跃请求
    public void SendJump()
    {
        // Uses the position and velocity cached by the last SetLocalVelocity call, not the current
        // transform.
        SendJumpReq(localPosition, localVelocity, controller.GetFaceRotation() * Vector3.forward);
    }

    private void SendJumpReq(Vector3 pos, Vector3 speed, Vector3 faceDir)
    {
        jumpReqCache.dwClientTime = FMatchTimerMgr.Instance.GetServerTime();

        //转换
        jumpReqCache.stPosition = Utility.ToProtoPos(pos);
        jumpReqCache.stSpeed = Utility.ToProtoSpeed(speed);
        jumpReqCache.stDirection = Utility.ToProtoDir(faceDir);
        if (controller != null)
        {
            jumpReqCache.wCharacterId = controller.CharactorId;
        }

        // Jump sends do not update lastSendMsgTime, so they are not held back by the movement
        // interval.
        FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_JUMP_REQ, jumpReqCache);
    }
}
