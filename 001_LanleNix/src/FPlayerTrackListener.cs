/*
 * Keeps the server's copy of this player's free-move track current by sending a movement request
 * whenever local motion drifts too far from the last state sent. Each enabled Update samples
 * position, facing and rigidbody velocity, then runs five tests in a fixed order: speed change,
 * velocity turn, facing turn, position drift and heartbeat. The first test that passes triggers
 * RefreshTrack, which copies the local sample into the remote fields that every test compares
 * against and stamps the server time used for extrapolation. Sending happens only in free-move
 * mode while enabled.
 */
using UnityEngine;
using protocol;

public class FPlayerTrackListener : MonoBehaviour {
    /// <summary>
    /// Game time of the last send. It gates the speed and position tests, and the heartbeat also
    /// resets it.
    /// </summary>
    protected float lastSyncTime = 0;
    private float directionStableTime = 0;
    private float velocityDirectionStableTime = 0;
    /// <summary>
    /// Server time of the last send, treated as milliseconds by the division by 1000 in
    /// CheckPosition.
    /// </summary>
    private uint lastRefreshPacketTime = 0;

    private bool isDirectionTurning = false;
    private bool isVelocityDirectionTurning = false;

    public FPlayerController playerController;

    public float positionCheckTime = 0.1f;
    public float speedCheckTime = 0.1f;
    public float stableDistanceThreshold = 1f;
    public float stableTimeThreshold = 0.1f;
    public float stableAngleThreshold = 5f;

    public float unstableMinAngle = 22.5f;
    public float unstableMaxAngle = 180.0f;

    public float heartBeatTimeThreshold = 0.2f;

    private Vector3 remotePosition;
    private Vector3 remoteVelocity;
    private Vector3 remoteDirection;

    private Vector3 localPosition;
    private Vector3 localVelocity;
    private float localVelocityMagnitude;
    private Vector3 localVelocityDirection;
    private Vector3 localDirection;

    private float lastVelocityMagnitude;
    private Vector3 lastVelocityDirection;
    private Vector3 lastDirection;

    private Transform myTransform;

    private bool enable = false;
    /// <summary>
    /// Turning it on calls Init, so the remote snapshot restarts from the current transform and no
    /// stale difference triggers an immediate send.
    /// </summary>
    public bool Enable
    {
        get {
            return enable;
        }
        set {
            enable = value;
            if(enable) {
                Init();
            }
        }
    }

    /// <summary>
    /// Init reads myTransform, so the cached transform must be set first.
    /// </summary>
    private void Awake() {
        myTransform = transform;
        Init();
    }

    private void Init() {
        localPosition = myTransform.position;
        localDirection = myTransform.forward;
        localVelocity = Vector3.zero;

        remotePosition = localPosition;
        remoteDirection = localDirection;
        remoteVelocity = Vector3.zero;

        lastDirection = localDirection;
        lastVelocityMagnitude = 0;
    }

    public void SetVelocity(Vector3 velocity) {
        float curTime = 0;
        if (!enable) {
            curTime = 0.0f;
        }
        else {
            // Squared length of the velocity change; while disabled it is forced to 0 instead.
            curTime = (localVelocity - velocity).sqrMagnitude;
        }
        if (FMathTools.IsEqualPrecision(curTime, 0, 0.0001f) == false) {
            localVelocity = velocity;
            // Magnitude and direction are cached here so the per-frame tests need not recompute
            // them.
            localVelocityMagnitude = localVelocity.magnitude;
            localVelocityDirection = localVelocity.normalized;
        }
    }

    private void Update() {
        if (enable == false) {
            return;
        }
        if(playerController == null) {
            return;
        }

        localPosition = myTransform.position;
        localDirection = myTransform.forward;
        SetVelocity(playerController.RigdbodyVelocity);

        bool isFire = false;

        // Only the first test that passes leads to a send. Later tests are not evaluated that
        // frame, so their turning timers do not advance.
        isFire = CheckVelocityMagnitude();
        if (isFire == true) {
            RefreshTrack();
            return;
        }
        isFire = CheckVelocityDirection();
        if (isFire == true) {
            RefreshTrack();
            return;
        }
        isFire = CheckDirection();
        if (isFire == true) {
            RefreshTrack();
            return;
        }
        isFire = CheckPosition();
        if (isFire == true) {
            RefreshTrack();
            return;
        }


        isFire = HeartBeatTrack();
        if (isFire == true) {
            RefreshTrack();
            return;
        }
    }

    private bool IsDirectionInStableState(float minAngle, float maxAngle) {
        localDirection = myTransform.forward;
        float curDot = Vector3.Dot(localDirection, remoteDirection);
        // The test passes for an angle between minAngle and maxAngle from the last sent facing.
        // With the defaults, cos(22.5°) ≈ 0.924 down to cos(180°) = -1, this means any turn of
        // 22.5 degrees or more.
        if (curDot <= Mathf.Cos(minAngle / 180.0f * Mathf.PI) && curDot >= Mathf.Cos(maxAngle / 180 * Mathf.PI)) {
            // A large turn only arms the latch. A send is reported once the facing has then
            // changed by no more than stableAngleThreshold per frame for longer than
            // stableTimeThreshold, for example 5 degrees of steadiness for over 0.1 s.
            if (isDirectionTurning) {
                curDot = Vector3.Dot(localDirection, lastDirection);
                lastDirection = localDirection;
                // stableAngleThreshold is in degrees and is converted to radians before Mathf.Cos.
                if (curDot >= Mathf.Cos(stableAngleThreshold * Mathf.Deg2Rad)) {
                    directionStableTime += Time.deltaTime;
                    if (directionStableTime > stableTimeThreshold) {
                        isDirectionTurning = false;
                        directionStableTime = 0;
                        return true;
                    }
                }
                else {
                    directionStableTime = 0;
                }
            }
            else {
                lastDirection = localDirection;
                isDirectionTurning = true;
            }
        }
        else {
            // Coming back within the threshold cancels the pending turn and its timer.
            if(isDirectionTurning) {
                isDirectionTurning = false;
                directionStableTime = 0;
            }
        }
        return false;
    }

    private bool IsVelocityDirectionInStableState(float minAngle, float maxAngle) {
        // If the last sent velocity was zero, this normalizes to zero and the dot product is 0.
        // That reads as 90 degrees and falls inside the default range, so starting to move counts
        // as a turn.
        Vector3 _remoteVelocityDirection = remoteVelocity.normalized;
        float curDot = Vector3.Dot(localVelocityDirection, _remoteVelocityDirection);
        if (curDot <= Mathf.Cos(minAngle / 180.0f * Mathf.PI) && curDot >= Mathf.Cos(maxAngle / 180 * Mathf.PI)) {
            if (isVelocityDirectionTurning) {
                curDot = Vector3.Dot(localVelocityDirection, lastVelocityDirection);
                lastVelocityDirection = localVelocityDirection;
                if (curDot >= Mathf.Cos(stableAngleThreshold * Mathf.Deg2Rad)) {
                    velocityDirectionStableTime += Time.deltaTime;
                    if (velocityDirectionStableTime > stableTimeThreshold) {
                        isVelocityDirectionTurning = false;
                        velocityDirectionStableTime = 0;
                        return true;
                    }
                }
                else {
                    velocityDirectionStableTime = 0;
                }
            }
            else {
                lastVelocityDirection = localVelocityDirection;
                isVelocityDirectionTurning = true;
            }
        }
        else {
            if (isVelocityDirectionTurning) {
                isVelocityDirectionTurning = false;
                velocityDirectionStableTime = 0;
            }
        }
        return false;
    }

    private bool CheckDirection() {
        bool ret = false;
        ret = IsDirectionInStableState(unstableMinAngle, unstableMaxAngle);
        return ret;
    }

    private bool CheckVelocityMagnitude() {
        if (Time.time - lastSyncTime < speedCheckTime) {
            return false;
        }
        // A speed change above 0.1 updates the reference magnitude even if RefreshTrack then
        // declines to send.
        if (Mathf.Abs(localVelocityMagnitude - lastVelocityMagnitude) > 0.1f) {
            lastVelocityMagnitude = localVelocityMagnitude;
            return true;
        }
        return false;
    }

    private bool CheckVelocityDirection() {
        bool ret = false;
        ret = IsVelocityDirectionInStableState(unstableMinAngle, unstableMaxAngle);
        return ret;
    }

    private bool CheckPosition() {
        if (Time.time - lastSyncTime < positionCheckTime) {
            return false;
        }
        localPosition = myTransform.position;
        // Extrapolates the last sent position by the last sent velocity over the elapsed server
        // time. Example: sent at (0,0,0) with velocity (2,0,0), 500 ms later this gives (1,0,0); a
        // local position of (2.5,0,0) is 1.5 away, past the threshold of 1, so a send is due.
        Vector3 mirrorPosition = remotePosition + remoteVelocity * (FMatchTimerMgr.Instance.GetServerTime() - lastRefreshPacketTime) / 1000f;
        float distance = (mirrorPosition - localPosition).magnitude;
        if (distance < stableDistanceThreshold) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// One request object is filled and reused for every send.
    /// </summary>
    private protocol.CSFreeMoveReq freeMoveReq = new protocol.CSFreeMoveReq();

    private bool RefreshTrack() {
        if (!FGlobalMiscData.Instance.isFreeMoveMode) {
            return false;
        }
        
        if (enable == false) {
            return false;
        }
        lastRefreshPacketTime = FMatchTimerMgr.Instance.GetServerTime();
        remotePosition = localPosition;
        remoteDirection = localDirection;
        remoteVelocity = localVelocity;

        freeMoveReq.dwClientTime = lastRefreshPacketTime;


        freeMoveReq.stPosition.x = remotePosition.x;
        freeMoveReq.stPosition.y = remotePosition.y;
        freeMoveReq.stPosition.z = remotePosition.z;

        freeMoveReq.stSpeed.x = remoteVelocity.x;
        freeMoveReq.stSpeed.y = remoteVelocity.y;
        freeMoveReq.stSpeed.z = remoteVelocity.z;

        freeMoveReq.stDirection.x = remoteDirection.x;
        freeMoveReq.stDirection.y = remoteDirection.y;
        freeMoveReq.stDirection.z = remoteDirection.z;

        FMatchMsgManager.Instance.SendMsgToServer(FMatchMsgManager.MSGOP_FREEMOVE, freeMoveReq);
        

        lastSyncTime = Time.time;

        return true;
    }

    private bool HeartBeatTrack() {
        if (!FGlobalMiscData.Instance.isFreeMoveMode) {
            return false;
        }
        // Only a moving player sends heartbeats, at most once per second of game time.
        if (FMathTools.IsEqualPrecision(localVelocity.magnitude, 0, 0.0001f)) {
            return false;
        }
        if (Time.time - lastSyncTime < 1.0f) {
            return false;
        }
        // Updating lastSyncTime here is what spaces the heartbeats; RefreshTrack sets it again
        // when it sends.
        lastSyncTime = Time.time;
        return true;
    }
}
