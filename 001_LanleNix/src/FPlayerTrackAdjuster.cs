/*
 * Smooths a remotely controlled character toward the positions reported in free-move network
 * packets. SetTrackPacket compares each packet with the previous one and estimates where the
 * sender is now. It then either starts an adjustment or only extends dead reckoning. Update calls
 * AdjustTrack, which lerps position and facing toward that estimate within a window that halves at
 * each adjustment level; outside an adjustment it moves along the last remote velocity for
 * simulateDuration seconds. Every move goes through SetPosition, which keeps the character away
 * from scene geometry and lifts it out of the floor. UpdateVelocity drives the simulate
 * controller's animations, and Reset seeds all tracked state from the transform's current pose.
 */
using UnityEngine;

public class FPlayerTrackAdjuster : MonoBehaviour
{
    /// <summary>
    /// Counts adjustments started at least adjustMinIntervalTime apart. Each level halves the lerp
    /// window in AdjustTrack, and reaching maxAdjustLevel snaps the character to the target.
    /// </summary>
    private int adjustLevel;
    private float adjustStartTime;
    public float adjustDuration = 1f;
    public int maxAdjustLevel = 6;
    public float adjustMinIntervalTime = 0.1f;
    /// <summary>
    /// Seconds of dead reckoning left while not adjusting. A packet accepted by IsMoveInLine
    /// refills it to 1, and StopAdjust sets it to 0.
    /// </summary>
    public float simulateDuration = 1f;
	private int floorLayerMask = -1;
    private int sceneLayerMask = -1;
    /// <summary>
    /// Distance SetPosition keeps between the character and a scene hit.
    /// </summary>
    private float charRadius = 0.8f; 

    private bool isAdjusting;
    private bool enable;
    private bool isMoving;
    private float adjustIntervalStartTime;

    private FSimulateController simulateController;

    private Vector3 localPosition;
    private Vector3 localDirection;
    private Vector3 remotePosition;
    private Vector3 remoteVelocity;
    private Vector3 remoteDirection;
    private Vector3 lastRemotePosition;
    private Vector3 lastRemoteDirection;
    /// <summary>
    /// Raw values from the previous packet, compared by IsMoveInLine.
    /// </summary>
    private Vector3 lastPosition;
    private Vector3 lastVelocity;
    private Vector3 lastDirection;

    private Transform myTransform;

    public bool Enable
    {
        get { return enable; }
        set { enable = value; }
    }

    void Awake()
    {
        Init();
    }

    void Update()
    {
        if (!enable)
        {
            return;
        }

        AdjustTrack();
    }

    private void Init()
    {
        myTransform = this.transform;
		floorLayerMask = LayerMask.GetMask("Floor");
	    sceneLayerMask = LayerMask.GetMask("PvpSence");

    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        localPosition = myTransform.position;
        localDirection = myTransform.forward;

        remotePosition = localPosition;
        remoteVelocity = Vector3.zero;
        remoteDirection = localDirection;

        lastPosition = localPosition;
        lastVelocity = Vector3.zero;
        lastDirection = localDirection;

        adjustLevel = 0;

        isAdjusting = false;
        isMoving = false;
    }

    /// <summary>
    /// 模拟数据
    /// </summary>
    /// <param name="controller">Controller.</param>
    public void SetSimulateController(FSimulateController controller)
    {
        simulateController = controller;
    }

    /// <summary>
    /// True when the position changed but velocity and direction did not (squared differences
    /// within 0.0001), so the sender is still moving in a straight line at constant speed. The
    /// last-packet values are updated whatever the result, so the next packet is compared with this
    /// one.
    /// </summary>
    private bool IsMoveInLine(protocol.CSFreeMoveNotify freeMoveNotify)
    {
        bool result = false;

        Vector3 position = new Vector3(freeMoveNotify.stPosition.x, freeMoveNotify.stPosition.y, freeMoveNotify.stPosition.z);
        Vector3 velocity = new Vector3(freeMoveNotify.stSpeed.x, freeMoveNotify.stSpeed.y, freeMoveNotify.stSpeed.z);
        Vector3 direction = new Vector3(freeMoveNotify.stDirection.x, freeMoveNotify.stDirection.y, freeMoveNotify.stDirection.z);

        if (!FMathTools.IsEqualPrecision((position - lastPosition).sqrMagnitude, 0, 0.0001f) && FMathTools.IsEqualPrecision((velocity - lastVelocity).sqrMagnitude, 0, 0.0001f)
            && FMathTools.IsEqualPrecision((direction - lastDirection).sqrMagnitude, 0, 0.0001f))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        lastPosition = position;
        lastVelocity = velocity;
        lastDirection = direction;

        return result;
    }

    /// <summary>
    /// 根据同步包，更新动画状态
    /// </summary>
    /// <param name="velocity">Velocity.</param>
    private void UpdateVelocity(Vector3 velocity)
    {
        if (null == simulateController || null == simulateController.MyAnimator)
        {
            return;
        }

        // The character counts as standing when the estimate moved less than 0.01 and the remote
        // speed is near zero; it then only plays the turn animation, and only if the facing
        // changed. Otherwise the move and steering animations follow the given velocity.
        if (isMoving && FMathTools.IsEqualPrecision((remotePosition - lastRemotePosition).magnitude, 0, 0.01f) && FMathTools.IsEqualPrecision(remoteVelocity.magnitude, 0, 0.01f))
        {
            if (!FMathTools.IsEqualPrecision((lastRemoteDirection - remoteDirection).magnitude, 0, 0.01f))
            {
                simulateController.DoCharacterAnimationRotate(true);
            }
        }
        else
        {
            int dir_x = 0;
            int dir_z = 0;

            simulateController.DoCharacterAnimationRotate(false);
            simulateController.DoCharacterAnimationMove(velocity.magnitude);
            simulateController.GetAnimateMoveVec(velocity, out dir_x, out dir_z);
            simulateController.DoCharacterAnimationSteering(dir_x, dir_z);
        }
    }

    /// <summary>
    /// 利用当前时间戳差值，估算当前位置
    /// </summary>
    /// <param name="freeMoveNotify">Free move notify.</param>
    private Vector3 EstimatePosition(protocol.CSFreeMoveNotify freeMoveNotify)
    {
        Vector3 estimatePos = new Vector3(freeMoveNotify.stPosition.x, freeMoveNotify.stPosition.y, freeMoveNotify.stPosition.z);
        Vector3 estimateVelocity = new Vector3(freeMoveNotify.stSpeed.x, freeMoveNotify.stSpeed.y, freeMoveNotify.stSpeed.z);

        // Extrapolates by the time since the sender's timestamp, in milliseconds: speed (2,0,0)
        // and a 150 ms gap add (0.3,0,0). The difference is cast to int before the division by
        // 1000.
        float fDeltaTime = (int)(FMatchTimerMgr.Instance.GetServerTime() - freeMoveNotify.dwClientTime) / 1000.0f;
        estimatePos += (estimateVelocity * fDeltaTime);
        return estimatePos;
    }

    /// <summary>
    /// 执行调整结束
    /// </summary>
    private void StopAdjust(bool checkPhysx)
    {
        // Snaps exactly to the estimated position and facing without the obstacle check. Zeroing
        // simulateDuration stops dead reckoning until a straight-line packet refills it.
        simulateDuration = 0f;
        SetPosition(remotePosition,false);
        myTransform.forward = remoteDirection;

        adjustLevel = 0;
        isAdjusting = false;
    }

    /// <summary>
    /// 设置同步原始数据
    /// </summary>
    /// <param name="freeMoveNotify">Free move notify.</param>
    public void SetTrackPacket(protocol.CSFreeMoveNotify freeMoveNotify)
    {
        if (!enable)
        {
            return;
        }

        // A straight-line packet only extends dead reckoning and leaves the stored remote target
        // as it was.
        bool realValue = IsMoveInLine(freeMoveNotify);
        if (realValue)
        {
            simulateDuration = 1f;
            return;
        }

        lastRemotePosition = remotePosition;
        remotePosition = EstimatePosition(freeMoveNotify);
        remoteVelocity = new Vector3(freeMoveNotify.stSpeed.x, freeMoveNotify.stSpeed.y, freeMoveNotify.stSpeed.z);

        lastRemoteDirection = remoteDirection;
        remoteDirection = new Vector3(freeMoveNotify.stDirection.x, freeMoveNotify.stDirection.y, freeMoveNotify.stDirection.z);

        localPosition = myTransform.position;
        localDirection = myTransform.forward;

        // A stop packet whose estimate lies away from the local position starts an adjustment
        // right away.
        if (FMathTools.IsEqualPrecision(remoteVelocity.magnitude, 0, 0.0001f))
        {
            if (!FMathTools.IsEqualPrecision((remotePosition - localPosition).sqrMagnitude, 0.1f, 0.0001f))
            {
                isMoving = true;
                isAdjusting = true;
            }
        }

        // Every packet that gets this far restarts the lerp from the current local pose.
        adjustStartTime = Time.time;

        // The first moving packet after Reset, or after AdjustTrack reaches the target, only sets
        // isMoving. Later packets adjust, raising the level at most once per
        // adjustMinIntervalTime.
        if (isMoving)
        {
            isAdjusting = true;
            if (Time.time - adjustIntervalStartTime > adjustMinIntervalTime)
            {
                adjustIntervalStartTime = Time.time;
                ++adjustLevel;
                if (adjustLevel >= maxAdjustLevel)
                {
                    StopAdjust(false);
                }
            }
        }
        else
        {
            isMoving = true;
        }
    }

    public void AdjustTrack()
    {
        bool checkPhysx = true;

        if (isAdjusting)
        {
            if (adjustLevel > maxAdjustLevel)
            {
                checkPhysx = false;
            }

            // The window halves per level: adjustDuration 1 at level 3 gives 0.125 s. Lerp clamps
            // t at 1, so the character sits on the estimate once the window has passed.
            float levalAdjustTime = adjustDuration / Mathf.Pow(2, adjustLevel);

            Vector3 adjustedVelocity = (remotePosition - localPosition) / levalAdjustTime;

            float t = (Time.time - adjustStartTime) / levalAdjustTime;
            SetPosition(Vector3.Lerp(localPosition, remotePosition, t),checkPhysx);

            // Facings are flattened so the character only turns about the vertical axis. The
            // lerped vector is not unit length, and assigning transform.forward normalizes it.
            localDirection.y = 0f;
            remoteDirection.y = 0f;
            Vector3 targetDirection = Vector3.Lerp(localDirection, remoteDirection, t);
            gameObject.transform.forward = targetDirection;

            if (!FMathTools.IsEqualPrecision((myTransform.position - remotePosition).sqrMagnitude, 0f, 0.0001f))
            {
                // While the character is still short of the target, the animation uses the
                // direction of travel at the local player controller's move speed rather than the
                // remote speed.
                UpdateVelocity(adjustedVelocity.normalized*FPlayerController.Instance.GetMoveSpeed());
            }
            else
            {
                isMoving = false;
                UpdateVelocity(remoteVelocity);
                StopAdjust(false);
            }
        }
        else
        {
            // Outside an adjustment the character keeps moving along the last remote velocity
            // until simulateDuration runs out, then is animated as standing.
            simulateDuration -= Time.deltaTime;
            if (simulateDuration > 0)
            {
                SetPosition(myTransform.position + remoteVelocity * Time.deltaTime,true);
                UpdateVelocity(remoteVelocity);

            }
            else
            {
                UpdateVelocity(Vector3.zero);
            }
        }
    }

    /// <summary>
    /// Casts a ray of length 100 toward the target against the scene layer. A hit closer than
    /// charRadius places the character at hit.distance minus charRadius along the ray, which lies
    /// behind the start: a hit at 0.3 moves it 0.5 back and leaves 0.8 to the obstacle. In every
    /// other case the target is used as is.
    /// </summary>
    private void SetPosition(Vector3 target,bool checkPhysx)
    {
        RaycastHit hit;

        //射线检测是否要调整位置
        Vector3 normalVector = target - myTransform.position;
        Ray ray = new Ray(myTransform.position, normalVector.normalized);

        if(checkPhysx)
	    {
            if (Physics.Raycast(ray, out hit, 100, sceneLayerMask))
            {

                if (hit.distance < charRadius)
                {
                    myTransform.position =ray.GetPoint(hit.distance-charRadius);
                }
                else
                {
                    myTransform.position = target;
                }
            }
            else
            {
                myTransform.position = target;
            }
	    }
        else
        {
            myTransform.position = target;
        }

        //射线检测是否在地面上
        Vector3 floorVec = myTransform.position;
        floorVec.y += 100f;
        ray = new Ray(floorVec, Vector3.down);

		if (Physics.Raycast (ray, out hit, 1000, floorLayerMask))
        {
            //该检测主要是当角色在地面以下时,天空直接回到地面
			if(myTransform.position.y < hit.point.y)
			{
				myTransform.position = new Vector3(myTransform.position.x,hit.point.y+0.05f,myTransform.position.z);
			}
        }
    }
}
