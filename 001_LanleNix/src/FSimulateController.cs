/*
 * Drives a remote, server-simulated player avatar. Server notifications enter through
 * AddMsgBuffData into a FIFO, and UpdateMsgBuffData drains it each frame only while
 * IsCanRunBuffData allows, so a message waits until a stand, move, fire or skill that is still
 * showing has had its minimum time. Dispatched messages come back as calls such as MoveToBunker,
 * TransportToBunker, SimulateStandUp, SimPlayerCrouch, StartFire and SimPlayerUseSkillById, which
 * set Animator parameters, bunker ownership and the weapon hand. Facing changes are spread over
 * frames by SetPlayerRotation and UpdateRotating, which also blend an aim layer for pitch. In
 * free-move mode, helper movers added in Awake take the place of the bunker-route movement run by
 * FSimulateMoveState, which is only created in Start. Under the new move rules, stand, crouch,
 * skill and position-sync requests that arrive during a buff move are stored and later replayed by
 * LeaveBuffMoveStateDeal.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tdrStruct;
using protocol;

public class FSimulateController : FController
{
    /// <summary>
    /// Upper clamp for the speed GetAnimatorSpeed returns, so a late action plays at most 25%
    /// faster than normal.
    /// </summary>
    private const float MAX_SPEED_FACTOR = 1.25F;               //最大速度因子
    /// <summary>
    /// Lower clamp for the same speed, so an early action is slowed to no less than 80% of normal.
    /// </summary>
    private const float MIN_SPEED_FACTOR = 0.8F;                //最小速度因子

    /// <summary>
    /// Serves two purposes: the ± limit in seconds applied to offsetTime in GetAnimatorSpeed, and
    /// the planar distance in Update under which a free-move simulator counts as having reached its
    /// stop position.
    /// </summary>
    private const float MAX_DELAY_FACTOR = 0.25F;               //最大延时因子

    /// <summary>
    /// Seconds UpdateRotating takes to blend the aim pitch and aim-layer weight from start to
    /// target, measured from _startAimTime and independent of rotateDuration.
    /// </summary>
    private const float AimNeedTime = 0.1f;

    /// <summary>
    /// Weapon asked for while a switch is still running; NotifyFinishSwitchWeapon equips it and
    /// resets the id to 0, and 0 means nothing is pending.
    /// </summary>
    protected int iBufferToBeEquipWeaponResID = 0;                                  //当前待装备的武器Id
    protected int iBufferToBeEquipWeaponAvatarResID = 0;                            //当前待装备的武器外观Id


    /// <summary>
    /// Team index used in Start to pick a spawn bunker and returned by GetTeamNum.
    /// </summary>
    public int teamNum;
    /// <summary>
    /// Marks a bunker route move in progress. LeaveBuffMoveStateDeal does nothing while it is
    /// false, and GetBunkerRoute keeps returning CurBunkerRoute while it is true. TransportToBunker
    /// and PlayerReborn reset it to false.
    /// </summary>
    private bool isBunkerMoving;
    /// <summary>
    /// Bunker the current route move started from; TransportToBunker sets it to the target bunker
    /// itself, so source and current are equal after a teleport.
    /// </summary>
    private FBunker srcBunker;
    private FBunker curBunker;
    [HideInInspector] private FRoute curBunkerRoute;
    private FPlayerController.MoveDir curBunkerMoveDir;

    /// <summary>
    /// Awake sets at most one mover family: the track adjuster for the older free-move code, or
    /// freeMover plus playerMoveSimulator for the new code. All three stay null outside free-move
    /// mode, so every use must allow for null.
    /// </summary>
    private FPlayerTrackAdjuster playerTrackAdjuster;
    private FFreeMoveSimulator playerMoveSimulator;
    private FFreeMover freeMover;

    /// <summary>
    /// Created only in Start, so calls that arrive before Start see null; most methods here check
    /// for that before using it.
    /// </summary>
    private FSimulateMoveState moveState;


    /// <summary>
    /// Endpoints and timing for the slerp in UpdateRotating. isRotating is the flag Update checks
    /// before calling UpdateRotating each frame.
    /// </summary>
    private Quaternion startRotation;
    public Quaternion destRotation;
    private bool isRotating;
    private float rotateStartTime;
    /// <summary>
    /// Default value only; each slow SetPlayerRotation overwrites it with the capped lerp duration.
    /// </summary>
    private float rotateDuration = 0.3f;

    /// <summary>
    /// Aim blend state: the start weight is read from the aim layer when a slow rotation begins,
    /// the end weight and angle come from the target pitch, and _isInAim stays true until
    /// AimNeedTime has elapsed.
    /// </summary>
    private float _startAimWeight = 0.0f;
    private float _endAimWeight = 0.0f;
    private float _startAimTime = 0.0f;
    private float _destAimEularAngle = 0.0f;
    private bool _isInAim = false;

    public AudioClip switchWeaponSound;

    /// <summary>
    /// Posture last applied by SimulateStandUp or SimPlayerCrouch. In bunker mode NotifyStartFire
    /// stands the avatar up whenever this is not STAND.
    /// </summary>
    [HideInInspector] public ESimPlayerState simState;
    [HideInInspector] public FSimulateControllerMoveInfo moveInfo = null;
    /// <summary>
    /// Position sync saved by SyncPosition while a buff move is playing; LeaveBuffMoveStateDeal
    /// reads its source and destination bunker ids from here.
    /// </summary>
    [HideInInspector] public FSimulateControllerPauseMoveInfo pauseMoveInfo = null;

    /// <summary>
    /// What to do once the buff move ends: the posture and stand-up face to restore, and whether a
    /// skill was requested meanwhile. SyncPosition resets IsUseSkillInBuffMove on every call.
    /// </summary>
    [HideInInspector] public ESimPlayerState LeaveBuffMoveState;
    [HideInInspector] public Vector3 LeaveBuffMoveFace;
    [HideInInspector] public bool IsUseSkillInBuffMove;
    /// <summary>
    /// Arguments of the most recent skill request made during a buff move, replayed by
    /// LeaveBuffMoveStateDeal.
    /// </summary>
    private FSimulateBuffMoveSkillInfo buffMoveSkillInfo;

    private Transform myTransform;
    private CharacterController charController;
    /// <summary>
    /// Collider height and center captured in Awake; crouching scales from these values, so they
    /// must be read before the first RefreshCharactorControllerHeight call.
    /// </summary>
    private float originalCharHeight;
    private Vector3 originalCharCenter;

    //用于记一下当前的服务端的消息信息
    public bool isInbuffMoveState = false;
    /// <summary>
    /// Notifications waiting for IsCanRunBuffData, in arrival order; nowBuffData holds the head
    /// that has already been dequeued but is still blocked.
    /// </summary>
    public Queue<CSMatchNotify> msgBuffDataList;//现在缓冲区的数据

    /// <summary>
    /// Local Time.time stamps (fire, skill, stand, move) and server-clock stamps (skill, move) that
    /// IsCanRunBuffData and IsFireCanEnd compare against minimum showing times.
    /// </summary>
    public float startFireTime = 0.0f;
    public float skillStartTime = 0.0f;
    public uint skillStartServerTime = 0;
    /// <summary>
    /// Minimum showing time of the current skill from the skill table; it stays 0 when the record
    /// is missing.
    /// </summary>
    public float nowSkillMinSowTime = 0.0f;
    public float standStartTime = 0.0f;
    public float moveStartTime = 0.0f;
    public uint moveStartServerTime = 0;
    public CSMatchNotify nowBuffData;

    public int presrcBunkerId;
    public int predstBunkerId;
    public int playerpercentInBunker;
    /// <summary>
    /// Reload requested while another weapon was current or a switch was running;
    /// NotifyFinishSwitchWeapon performs it if that weapon is then current, and 0 means none is
    /// pending.
    /// </summary>
    protected int reloadingWeaponResid = 0;

    /// <summary>
    /// Pitch saved by ChangeEulerAnglesX just before the transform's x angle is zeroed.
    /// </summary>
    public float noweuleranleX = 0.0f;

    #region constant const value
    /// <summary>
    /// Rotation speeds in degrees per second and movement speed in units per second, used by
    /// GetTotalMoveTime to estimate how long a bunker move lasts.
    /// </summary>
    public float PreMoveRotateSpeed = 400f;
    public float MoveSpeed = 5f;
    public float PostMoveRotateSpeed = 300f;
    public float SlideDuration = 0.35f;
    /// <summary>
    /// Base seconds for the stand and crouch transitions. GetAnimatorSpeed receives it as the total
    /// time, and multiplied by the resulting speed it becomes the rotation duration.
    /// </summary>
    public float standUpNeedTime = 0.2f;
    #endregion
    /// <summary>
    /// Aim layer index from GetAimAnimLayerIndex, or -1 when the animator has no matching layer;
    /// SetLayerWeight and GetLayerWeight reject negative indices.
    /// </summary>
    public int _aimAnimLayerIdx = -1;

    #region property
    public bool IsBunkerMoving
    {
        get
        {
            return isBunkerMoving;
        }
        set
        {
            isBunkerMoving = value;
        }
    }
    public FBunker SrcBunker
    {
        get
        {
            return srcBunker;
        }
        set
        {
            srcBunker = value;
        }
    }
    public FBunker CurBunker
    {
        get
        {
            return curBunker;
        }
        set
        {
            curBunker = value;
        }
    }
    public FRoute CurBunkerRoute
    {
        get
        {
            return curBunkerRoute;
        }
        set
        {
            curBunkerRoute = value;
            // Logs the route name only for non-null routes, so clearing the route is silent.
            if (value != null)
            {
                FDebug.Log("---CurBunkerRoute is set to" + value.gameObject.name);
            }
        }
    }
    public FPlayerController.MoveDir CurBunkerMoveDir
    {
        get
        {
            return curBunkerMoveDir;
        }
        set
        {
            curBunkerMoveDir = value;
        }
    }
    public FPlayerTrackAdjuster PlayerTrackAdjuster
    {
        get
        {
            return playerTrackAdjuster;
        }
        set
        {
            playerTrackAdjuster = value;
        }
    }
    public FFreeMoveSimulator freeMoveSimulator
    {
        get
        {
            return playerMoveSimulator;
        }
        set
        {
            playerMoveSimulator = value;
        }
    }
    public FFreeMover FreeMover
    {
        get
        {
            return freeMover;
        }
    }
    public FSimulateMoveState myMoveState
    {
        get
        {
            return moveState;
        }
    }

    /// <summary>
    /// Last facing direction passed to SimulateStandUp.
    /// </summary>
    public Vector3 FaceWishDir { get; private set; }

    #endregion

    /// <summary>
    /// Creates the move-info holders, adds the free-move helper components this mode needs,
    /// captures collider dimensions while starting crouched, and creates the message queue that
    /// Update reads every frame.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        moveInfo = new FSimulateControllerMoveInfo();
        pauseMoveInfo = new FSimulateControllerPauseMoveInfo();
        buffMoveSkillInfo = new FSimulateBuffMoveSkillInfo();
        this.myTransform = transform;
        
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            // Reuses components already on the object; only components added here get their owner
            // link or Init call.
            if (FPVPManger.ENABLE_NEW_FREE_MOVE_CODE)
            {
                freeMover = GetComponent<FFreeMover>();
                if (freeMover == null)
                {
                    freeMover = gameObject.AddComponent<FFreeMover>();
                    freeMover.ownerController = this;
                }
                playerMoveSimulator = GetComponent<FFreeMoveSimulator>();
                if (playerMoveSimulator == null)
                {
                    playerMoveSimulator = gameObject.AddComponent<FFreeMoveSimulator>();
                    playerMoveSimulator.Init(this);
                }
            }
            else
            {
                //追踪调整
                playerTrackAdjuster = GetComponent<FPlayerTrackAdjuster>();
                if (playerTrackAdjuster == null)
                {
                    playerTrackAdjuster = gameObject.AddComponent<FPlayerTrackAdjuster>();
                    playerTrackAdjuster.SetSimulateController(this);
                }
            }
        }

        // The collider is searched for in children. Its original size is stored before
        // RefreshCharactorControllerHeight(true) shrinks it to the crouch size.
        charController = gameObject.GetComponentInChildren<CharacterController>();
        if (charController != null)
        {
            originalCharHeight = charController.height;
            originalCharCenter = charController.center;
            RefreshCharactorControllerHeight(true);
        }
        else
        {
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                FDebug.LogForDebug("m_characterController is null! this=" + this);
            }
        }

        // Must exist before the first Update, because UpdateMsgBuffData reads it every frame.
        msgBuffDataList = new Queue<CSMatchNotify>();
        msgBuffDataList.Clear();
        nowBuffData = null;
    }

    public override void InitPawnAndAnimator(bool isSwitchPawn)
    {
        base.InitPawnAndAnimator(isSwitchPawn);
        // Re-read whenever the pawn or animator is replaced, because the aim layer's position
        // depends on the animator's layer layout.
        _aimAnimLayerIdx = GetAimAnimLayerIndex();
    }

    /// <summary>
    /// Builds the bunker-route move state, places the avatar at its bunker's cover position with
    /// the bunker's yaw, and claims that bunker. A bunker assigned before Start is kept; otherwise
    /// the team's spawn point is used.
    /// </summary>
    public override void Start()
    {
        base.Start();
        moveState = new FSimulateMoveState();
        moveState.controller = this;
        moveState.Init();

        if (CurBunker == null)
        {
            CurBunker = FMatchMapMgr.Instance.GetSpawnPoint(teamNum);
        }
        if (CurBunker != null)
        {
            myTransform.position = CurBunker.GetCoverPosition();
            nowInRouteIndex = CurBunker.IndexInRoutMgr;
            myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, CurBunker.PlayerYaw, myTransform.eulerAngles.z);
            CurBunker.OwnedController = this;
        }
        if (myAnimator != null)
        {
            // Clears the slide direction so the animator starts without a slide.
            myAnimator.SetInteger("SlideDir", (int)FPlayerController.MoveDir.MoveDir_None);
        }
    }

    /// <summary>
    /// Per frame: no work without a pawn, the message buffer runs even for a dead pawn so it can be
    /// cleared, and everything after that is skipped while dead.
    /// </summary>
    protected override void Update()
    {
        if (myPawn == null)
        {
            return;
        }

        base.Update();

        UpdateMsgBuffData();

        if (myPawn.isDead)
        {
            return;
        }

        if (isRotating)
        {
            UpdateRotating();
        }

        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if (FPVPManger.ENABLE_NEW_FREE_MOVE_CODE)
            {
                // 是否抵达目的位置
                if (playerMoveSimulator.isMovingToStopPos)
                {
                    // An expectStopTime above 0.01 counts as set; once it passes, the simulator is
                    // told it has arrived whatever the distance.
                    if (playerMoveSimulator.expectStopTime > 0.01f
                        && Time.time > playerMoveSimulator.expectStopTime)
                    {
                        FDebug.LogWarning("Force player stop, Time.time=" + Time.time + ",playerMoveSimulator.expectStopTime =" + playerMoveSimulator.expectStopTime);
                        playerMoveSimulator.OnPlayerAchiveDestPosition();
                    }

                    // 平面距离，不考虑高度
                    Vector3 offset = transform.position - playerMoveSimulator.freeMoveDestPosition;
                    offset.y = 0;
                    if (offset.magnitude < MAX_DELAY_FACTOR)
                    {
                        playerMoveSimulator.OnPlayerAchiveDestPosition();
                    }
                }
            }
        }
        else if (moveState != null)
        {
            // Bunker-route movement ticks only outside free-move mode.
            moveState.Update();
        }
    }

    protected override void OnDestroy()
    {
        // Releases the bunker's ownership link so the bunker does not keep pointing at a destroyed
        // controller.
        if (CurBunker != null)
        {
            CurBunker.OwnedController = null;
        }
        if (msgBuffDataList != null)
        {
            msgBuffDataList.Clear();
        }

        base.OnDestroy();
    }

    /// <summary>
    /// Clears switch and reload animation flags, frees the bunker and its pawn slot, stops movement
    /// and skills, drops all buffered messages and disables the collider. Movement must stop before
    /// buffered messages are dropped so no queued move resumes.
    /// </summary>
    public override void OnDied(GameObject sender)
    {
        base.OnDied(sender);

        if (myAnimator != null)
        {
            myAnimator.SetBool("bSwitch", false);
            myAnimator.SetBool("bReload", false);
        }

        if (CurBunker != null)
        {
            CurBunker.OwnedController = null;
            CurBunker.InBunkerPawn = null; //死亡时释放掩体中的Pawn
        }

        if (moveState != null)
        {
            moveState.Stop();
        }
        nowBuffData = null;
        msgBuffDataList.Clear();
        StopAllSkill(false);

        if (FGlobalMiscData.Instance.isFreeMoveMode && playerTrackAdjuster != null)
        {
            playerTrackAdjuster.Reset();
            playerTrackAdjuster.Enable = false;
        }

        SetCharactorControllerState(false);

        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.OnSimControllerDie();
        }
    }

    public override void AttachEvent()
    {

    }

    public override void DetachEvent()
    {

    }
    
    //计算动画速度
    private float GetAnimatorSpeed(float totalTime, float offsetTime, EAdjuestSpeedFactorType adjustType)
    {
        // A zero or negative total time would make the ratio meaningless, so the normal speed is
        // returned instead.
        if (totalTime <= float.Epsilon)
        {
            FPVPFileLogger.LogError("invalid totalTime=" + totalTime + ",adjustType=" + adjustType);
            return 1.0f;
        }

        //延时之前做校正
        if (offsetTime > MAX_DELAY_FACTOR)
        {
            offsetTime = MAX_DELAY_FACTOR;
        }
        else if (offsetTime < -(MAX_DELAY_FACTOR))
        {
            offsetTime = -(MAX_DELAY_FACTOR);
        }

        if (Mathf.Abs(offsetTime) >= float.Epsilon)
        {
            float tempSpeed = 1.0f;
            float remainingTime = totalTime + offsetTime;
            // Happens when a negative offset nearly cancels the total. For example,
            // standUpNeedTime 0.2 with offset -0.25 gives -0.05, which maps straight to 1.25.
            if (remainingTime < 0.01f)
            {
                tempSpeed = MAX_SPEED_FACTOR;
            }
            else
            {
                // Example with standUpNeedTime 0.2 and offset +0.25: 0.2 / 0.45 ≈ 0.44, which is
                // then raised to the 0.8 floor.
                tempSpeed = totalTime / remainingTime;

                //限制极限速度
                if (tempSpeed > MAX_SPEED_FACTOR)
                {
                    tempSpeed = MAX_SPEED_FACTOR;
                }
                else if (tempSpeed < MIN_SPEED_FACTOR)
                {
                    tempSpeed = MIN_SPEED_FACTOR;
                }
            }

            return tempSpeed;
        }
        else
        {
            return 1.0f; //默认速度
        }
    }

    /// <summary>
    /// Stands the avatar up facing faceDir. Returns false without acting when a buff move is
    /// playing under the new move rules; in that case face and posture are only recorded for
    /// LeaveBuffMoveStateDeal. Any other bunker movement is stopped first.
    /// </summary>
    public bool SimulateStandUp(Vector3 faceDir, float offsetTime)
    {
        if (moveState != null)
        {
            // 如果当前是在buff移动状态
            if (moveState.myBunkerRouteMover != null && moveState.myBunkerRouteMover.IsInBuffMoveState && FPVPManger.Instance.IsNewMove())
            {
                LeaveBuffMoveFace = faceDir;
                LeaveBuffMoveState = ESimPlayerState.SIM_STATE_STAND;
                // 如果是在buff状态下的话，就不进行简单的暂停处理，而专门再开一个数据对象来存放相关信息
                return false;
            }

            moveState.Stop();
        }


        CheckWeaponHand();

        FaceWishDir = faceDir;

        // The rotation time follows the adjusted speed. For example, speed 1.25 gives 0.2 × 1.25 =
        // 0.25 s passed to SetPlayerRotation.
        myAnimator.speed = GetAnimatorSpeed(standUpNeedTime, offsetTime, EAdjuestSpeedFactorType.ADJUEST_TYPE_STAND_UP);
        MyAnimator.SetBool("IsStandUp", true);
        SetPlayerRotation(faceDir, standUpNeedTime * myAnimator.speed);
        // standStartTime gates fire messages in IsCanRunBuffData until standFireTIme has passed.
        simState = ESimPlayerState.SIM_STATE_STAND;
        RefreshCharactorControllerHeight(false);
        standStartTime = Time.time;

        return true;
    }

    //模拟下蹲
    public bool SimPlayerCrouch(float offsetTime)
    {
        if (FGlobalMiscData.Instance.IsFixPVP())
        {
            StopFire();
        }

        if (FGlobalMiscData.Instance.IsFixPVP())
        {
            StopFire();
        }

        if (moveState != null)
        {
            // 如果当前是在buff移动状态
            if (moveState.myBunkerRouteMover != null
                && moveState.myBunkerRouteMover.IsInBuffMoveState && FPVPManger.Instance.IsNewMove())
            {
                LeaveBuffMoveState = ESimPlayerState.SIM_STATE_CROUCH;
                return false;
            }
        }

        CheckWeaponHand();

        if (myAnimator != null)
        {
            myAnimator.speed = GetAnimatorSpeed(standUpNeedTime, offsetTime, EAdjuestSpeedFactorType.ADJUST_TYPE_CROUCH);
            myAnimator.SetBool("IsStandUp", false);
            myAnimator.SetInteger("BunkerSideType", CurBunker.BunkerSideType);
            myAnimator.SetInteger("BunkerPoseType", CurBunker.BunkerPoseType);
        }

        simState = ESimPlayerState.SIM_STATE_CROUCH;

        // In bunker mode the avatar turns to the bunker's yaw and keeps its current x and z
        // angles.
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            Vector3 dir = Vector3.zero;
            dir.Set(myTransform.eulerAngles.x, CurBunker.PlayerYaw, myTransform.eulerAngles.z);
            if (myAnimator != null)
            {
                SetPlayerRotation(Quaternion.Euler(dir), standUpNeedTime * myAnimator.speed);
            }
        }
        
        // Shrinks the collider to the crouch size; RefreshCharactorControllerHeight does nothing
        // in free-move mode.
        RefreshCharactorControllerHeight(true);

        return true;
    }

    /// <summary>
    /// Ignored while moving or for a zero vector. The AI aim notification is sent only after the
    /// rotation request, and only for this overload.
    /// </summary>
    public void SetPlayerRotation(Vector3 direction, float lerpDuration = 0.0f)
    {
        if (IsMoveState())
        {
            return;
        }
        if (direction == Vector3.zero)
        {
            return;
        }

        Quaternion destRotation = Quaternion.LookRotation(direction);
        SetPlayerRotation(destRotation, lerpDuration);

        FGameManager.Instance.PVPNotifyCenter.NotifyAimAI(this, ref direction);
    }

    /// <summary>
    /// Records the target, then either snaps at once or starts a timed slerp that UpdateRotating
    /// advances. Requests are ignored while IsMoveState is true.
    /// </summary>
    public void SetPlayerRotation(Quaternion newRotation, float lerpDuration = 0.0f)
    {
        if (IsMoveState())
        {
            return;
        }
        destRotation = newRotation;

        float angle = Quaternion.Angle(myTransform.rotation, newRotation);

        // Snaps when no real duration is given (under 0.01 s) or the turn is under 5°, applying
        // the final aim pose and weight immediately.
        if (lerpDuration < 0.01f || angle < 5.0f)
        {
            //直接到位
            myTransform.rotation = newRotation;
            _destAimEularAngle = newRotation.eulerAngles.x;
            _endAimWeight = GetAimAnimLayerWeightByAngle(_destAimEularAngle);
            DoCharacterAnimationAming(_destAimEularAngle, _endAimWeight);
            DoCharacterAnimationRotate(false);

            ChangeEulerAnglesX();
            isRotating = false;
            _isInAim = false;
        }
        else
        {
            //缓慢旋转
            lerpDuration = Mathf.Min(lerpDuration, angle / 180.0f);

            startRotation = myTransform.rotation;
            rotateDuration = lerpDuration;
            rotateStartTime = Time.time;
            isRotating = true;
            _startAimTime = Time.time;
            // The blend starts from the layer's current weight; with index -1 this writes -1.0 as
            // the start weight.
            GetLayerWeight(_aimAnimLayerIdx, out _startAimWeight);
            _destAimEularAngle = destRotation.eulerAngles.x;
            _endAimWeight = GetAimAnimLayerWeightByAngle(_destAimEularAngle);
            _isInAim = true;

            // The rotate animation flag is raised only when the free mover is standing still.
            if (FGlobalMiscData.Instance.isFreeMoveMode
                && freeMover != null && freeMover.IsStopped())
            {
                DoCharacterAnimationRotate(true);
            }
        }
    }

    /// <summary>
    /// Advances a timed rotation: movement cancels it, a small remaining angle or tiny duration
    /// snaps it, otherwise it slerps by elapsed/duration and blends pitch over AimNeedTime, and
    /// elapsed time past the duration ends it.
    /// </summary>
    private void UpdateRotating()
    {
        if (IsMoveState())
        {
            //移动状态打断, 取消旋转
            isRotating = false;
            return;
        }

        //计算角色旋转角度
        float angle = Quaternion.Angle(myTransform.rotation, destRotation);
        // The snap threshold here is 2.5°, tighter than the 5° used when starting, so a started
        // slerp runs until it is nearly aligned.
        if (rotateDuration <= 0.01 || angle < 2.5)
        {
            //不再旋转
            myTransform.rotation = destRotation;
            DoCharacterAnimationAming(_destAimEularAngle, _endAimWeight);
            DoCharacterAnimationRotate(false);

            ChangeEulerAnglesX();
            isRotating = false;
            _isInAim = false;
        }
        else
        {
            //角色朝向设定
            myTransform.rotation = Quaternion.Slerp(startRotation, destRotation, (Time.time - rotateStartTime) / rotateDuration);
            // 角色当前第一人称或第三人称镜头，上下两个朝向
            // 角色上下镜头的角度变换速度，应该和角色旋转速度一致
            // 下面这个演员动画，会控制腰部的上下旋转朝向
            // 动画有两个状态 ainm up 和 ainm down
            if (_isInAim)
            {
                // The fraction of AimNeedTime elapsed. For example, 0.05 s after start gives 0.5,
                // and at 0.1 s or later it is fixed at 1 and the blend stops.
                float ainmPersent = (Time.time - _startAimTime) / AimNeedTime;
                if (ainmPersent >= 1)
                {
                    ainmPersent = 1;
                    _isInAim = false;
                }

                float currentAngle = 0.0f;
                // Pitch angles from 270 to 360 are upward. For a target of 300 at fraction 0.5,
                // the angle is 360 - 60 × 0.5 = 330. For a downward target of 20 it is 10.
                if (_destAimEularAngle >= 270f && _destAimEularAngle <= 360)
                {
                    currentAngle = 360 - (360 - _destAimEularAngle) * ainmPersent;
                }
                else
                {
                    currentAngle = _destAimEularAngle * ainmPersent;
                }

                DoCharacterAnimationAming(currentAngle, _startAimWeight + (_endAimWeight - _startAimWeight) * ainmPersent);
            }

            // Keeps the body upright each frame, because pitch is shown by the aim layer rather
            // than by the transform.
            ChangeEulerAnglesX();

            //设定超过时间时，直接调整到预定角度
            if ((Time.time - rotateStartTime) > rotateDuration)
            {
                DoCharacterAnimationAming(_destAimEularAngle, _endAimWeight);
                DoCharacterAnimationRotate(false);
                isRotating = false;
                _isInAim = false;

                //结束旋转,复原动画速度
                if (myAnimator != null)
                {
                    myAnimator.speed = 1f;
                }
            }
        }
    }

    /// <summary>
    /// Saves the transform's pitch into noweuleranleX and then zeroes x, leaving yaw and roll as
    /// they are.
    /// </summary>
    private void ChangeEulerAnglesX()
    {
        noweuleranleX = myTransform.eulerAngles.x;
        myTransform.eulerAngles = new Vector3(0.0f, myTransform.eulerAngles.y, myTransform.eulerAngles.z);
    }

    /// <summary>
    /// Passes server shot data to the current weapon only when there is at least one entry and the
    /// pawn is alive.
    /// </summary>
    public void StartFire(int dataCount, CSMatchOneShootNotifyData[] shotDataList)
    {
        if (null == myWeaponManager)
        {
            return;
        }
        if (null == myWeaponManager.currentWeapon)
        {
            return;
        }
        if (dataCount > 0 && !myPawn.isDead)
        {
            myWeaponManager.currentWeapon.SimuatePawnStartFire(dataCount, shotDataList);
        }
    }

    /// <summary>
    /// Sets the current weapon's aim point; without a weapon manager or an equipped weapon it only
    /// logs.
    /// </summary>
    public void OnPlayerAimPostionChange(Vector3 aimPosition)
    {
        if (null == myWeaponManager)
        {
            FFileLogger.Log("FSimulateController::OnPlayerAimPostionChange\tnull == myWeaponManager, not init weaponmanager");
            return;
        }
        if (null == myWeaponManager.currentWeapon)
        {
            FFileLogger.Log("FSimulateController::OnPlayerAimPostionChange\tnull == myWeaponManager.currentWeapon, not OnEquipWeapon");
            return;
        }
        this.myWeaponManager.currentWeapon.SetSimWeaponAimPostion(aimPosition);
    }

    /// <summary>
    /// Copies field by field, writing each vector component into dest's own position, speed,
    /// source, direction, hit and target members.
    /// </summary>
    public static void CopyShootData(CSMatchShootData dest, CSMatchShootData src)
    {
        dest.dwShotTime = src.dwShotTime;

        dest.stPosition.x = src.stPosition.x;
        dest.stPosition.y = src.stPosition.y;
        dest.stPosition.z = src.stPosition.z;
        dest.stSpeed.x = src.stSpeed.x;
        dest.stSpeed.y = src.stSpeed.y;
        dest.stSpeed.z = src.stSpeed.z;

        dest.wCharacterId = src.wCharacterId;
        dest.iFinalDamage = src.iFinalDamage;
        dest.chHitBodyType = src.chHitBodyType;

        dest.bMask = src.bMask;
        dest.bMutiRaycastIndex = src.bMutiRaycastIndex;
        dest.stSourcePos.x = src.stSourcePos.x;
        dest.stSourcePos.y = src.stSourcePos.y;
        dest.stSourcePos.z = src.stSourcePos.z;

        dest.stSourceDir.x = src.stSourceDir.x;
        dest.stSourceDir.y = src.stSourceDir.y;
        dest.stSourceDir.z = src.stSourceDir.z;

        dest.stHitPos.x = src.stHitPos.x;
        dest.stHitPos.y = src.stHitPos.y;
        dest.stHitPos.z = src.stHitPos.z;

        dest.stTargetPos.x = src.stTargetPos.x;
        dest.stTargetPos.y = src.stTargetPos.y;
        dest.stTargetPos.z = src.stTargetPos.z;

        dest.bCurInaccuracy = src.bCurInaccuracy;
        dest.bShotFired = src.bShotFired;
    }

    /// <summary>
    /// Same as CopyShootData, except this data type has no position or speed fields to copy.
    /// </summary>
    public static void CopySimpleShootData(CSMatchSimpleShootData dest, CSMatchSimpleShootData src)
    {

        dest.dwShotTime = src.dwShotTime;

        dest.wCharacterId = src.wCharacterId;
        dest.iFinalDamage = src.iFinalDamage;
        dest.chHitBodyType = src.chHitBodyType;

        dest.bMask = src.bMask;
        dest.bMutiRaycastIndex = src.bMutiRaycastIndex;
        dest.stSourcePos.x = src.stSourcePos.x;
        dest.stSourcePos.y = src.stSourcePos.y;
        dest.stSourcePos.z = src.stSourcePos.z;

        dest.stSourceDir.x = src.stSourceDir.x;
        dest.stSourceDir.y = src.stSourceDir.y;
        dest.stSourceDir.z = src.stSourceDir.z;

        dest.stHitPos.x = src.stHitPos.x;
        dest.stHitPos.y = src.stHitPos.y;
        dest.stHitPos.z = src.stHitPos.z;

        dest.stTargetPos.x = src.stTargetPos.x;
        dest.stTargetPos.y = src.stTargetPos.y;
        dest.stTargetPos.z = src.stTargetPos.z;

        dest.bCurInaccuracy = src.bCurInaccuracy;
        dest.bShotFired = src.bShotFired;
    }

    /// <summary>
    /// Copies only the raycast index, character id, damage and hit position.
    /// </summary>
    public static void CopyShootData(CSMatchOneShootNotifyData dest, CSMatchOneShootNotifyData src)
    {
        dest.bMutiRaycastIndex = src.bMutiRaycastIndex;
        dest.wCharacterId = src.wCharacterId;
        dest.iFinalDamage = src.iFinalDamage;
        dest.stHitPos = src.stHitPos;
    }

    public override void StartFire()
    {
        base.StartFire();

        // IsFireCanEnd measures the minimum fire time from this stamp.
        startFireTime = Time.time;
    }

    /// <summary>
    /// Stops the current weapon without the flag argument set; isFiring is cleared only when a
    /// weapon is equipped.
    /// </summary>
    public override void StopFire()
    {
        if (null == myWeaponManager)
        {
            return;
        }
        if (null == myWeaponManager.currentWeapon)
        {
            return;
        }

        if (this.myWeaponManager != null && this.myWeaponManager.currentWeapon != null)
        {
            this.myWeaponManager.currentWeapon.StopFire(false);

            isFiring = false;
        }
    }

    /// <summary>
    /// If the requested weapon differs from the current one, it is equipped now, or buffered when a
    /// switch is already running. If it is the same weapon on a living pawn, only the switch
    /// animation is replayed, and its finish is scheduled after the weapon's EquipTime.
    /// </summary>
    public void SwitchWeaponByResId(int weaponResId, int avatarResID)
    {
        if (MyWeaponManager == null)
        {
            return;
        }

        int dwResId = 0;
        int dwavatarid = 0;

        FWeapon tempweapon = MyWeaponManager.currentWeapon;
        if (tempweapon != null)
        {
            dwResId = tempweapon.weaponResId;
            dwavatarid = tempweapon.weaponAvatarResId;
        }

        if (dwResId != weaponResId || dwavatarid != avatarResID)
        {
            // Only the last request made during a switch is kept; NotifyFinishSwitchWeapon equips
            // it.
            if (MyWeaponManager.IsSwitchingWeapon())
            {
                this.iBufferToBeEquipWeaponResID = weaponResId;
                this.iBufferToBeEquipWeaponAvatarResID = avatarResID;
            }
            else
            {
                MyWeaponManager.SwitchWeaponByResId(weaponResId, avatarResID);
            }
        }
        else if (MyPawn && !MyPawn.isDead)
        {
            NotifyStartSwitchWeapon(weaponResId, avatarResID, false);

            //频繁操作，取消之前切换武器的操作
            if (IsInvoking("NotifyFinishSwitchWeapon"))
            {
                return;
            }

            if (tempweapon != null)
            {
                this.Invoke("NotifyFinishSwitchWeapon", tempweapon.EquipTime);
            }
        }
    }

    public void NextWeapon()
    {
        this.myWeaponManager.NextWeapon();
    }

    /// <summary>
    /// Plays the switch sound and swaps the reload flag for the switch flag. The desired weapon ids
    /// and server flag are not used here, and a dead pawn is ignored.
    /// </summary>
    public override void NotifyStartSwitchWeapon(int desireWeaponResId, int desireWeaponAvatarResId, bool isNofitySrv)
    {
        if (myPawn.isDead)
        {
            return;
        }

        myPawn.PlayOneShot(switchWeaponSound, 1);
        MyAnimator.SetBool("bReload", false);
        if (myAnimator != null)
        {
            myAnimator.SetBool("bSwitch", true);
        }
    }

    /// <summary>
    /// Clears the switch and reload flags, then applies deferred work in order: first the buffered
    /// weapon switch, then a pending reload if the current weapon matches it. Both pending ids are
    /// reset whether or not they were applied.
    /// </summary>
    public override void NotifyFinishSwitchWeapon()
    {
        myAnimator.SetBool("bSwitch", false);
        myAnimator.SetBool("bReload", false);

        if (iBufferToBeEquipWeaponResID != 0)
        {
            if (MyWeaponManager)
            {
                MyWeaponManager.SwitchWeaponByResId(iBufferToBeEquipWeaponResID, iBufferToBeEquipWeaponAvatarResID);
            }
            iBufferToBeEquipWeaponResID = 0;
        }

        if (reloadingWeaponResid != 0)
        {
            if (MyWeaponManager && MyWeaponManager.currentWeapon && MyWeaponManager.currentWeapon.weaponResId == reloadingWeaponResid)
            {
                MyWeaponManager.currentWeapon.Reload();
            }
            reloadingWeaponResid = 0;
        }
    }


    /// <summary>
    /// Reloads at once only if the requested weapon is current and no switch is running. Otherwise
    /// the id is kept for NotifyFinishSwitchWeapon; a later request overwrites an earlier one.
    /// </summary>
    public void ReloadWeapon(int weaponResid)
    {
        if (myWeaponManager.currentWeapon == null)
        {
            FDebug.Log("currentWeapon is null");
            return;
        }

        if (myWeaponManager.currentWeapon.weaponResId != weaponResid
            || myWeaponManager.IsSwitchingWeapon()) //正在装备
        {
            reloadingWeaponResid = weaponResid;
            return;
        }
        reloadingWeaponResid = 0;

        myWeaponManager.currentWeapon.Reload();
    }

    /// <summary>
    /// Sets the bunker pose and reload flag on a living pawn. CurBunker must be non-null here
    /// because its side and pose types are read without a check.
    /// </summary>
    public override void NotifyStartReload(FWeapon weapon)
    {
        if (myAnimator == null)
        {
            return;
        }

        if (myPawn.isDead)
        {
            return;
        }

        myAnimator.SetBool("bSwitch", false);
        myAnimator.SetInteger("BunkerSideType", CurBunker.BunkerSideType);
        myAnimator.SetInteger("BunkerPoseType", CurBunker.BunkerPoseType);

        myAnimator.SetBool("bReload", true);
    }

    public override void NotifyFinishReload(FWeapon weapon)
    {
        myAnimator.SetBool("bReload", false);
    }

    /// <summary>
    /// In bunker mode a crouched avatar first stands facing the local player, using offset 0 and
    /// therefore normal speed.
    /// </summary>
    public override void NotifyStartFire(bool bLoopFireAnim)
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode
            && simState != ESimPlayerState.SIM_STATE_STAND)
        {
            //face the Target
            Vector3 dir = FPlayerController.Instance.transform.position - myTransform.position;
            SimulateStandUp(dir, 0);
        }

        myAnimator.SetBool("bFireLoop", bLoopFireAnim);
        myAnimator.SetBool("bFireStat", true);

        if (MyPawn)
        {
            MyPawn.OnPawnStartFire();
        }
    }

    public override void NotifyStopFire()
    {
        if (myAnimator != null)
        {
            myAnimator.SetBool("bFireLoop", false);
            myAnimator.SetBool("bFireStat", false);
        }
    }

    /// <summary>
    /// Logs a bunker's id together with its left and right neighbours' ids, writing 0 for a missing
    /// neighbour.
    /// </summary>
    public void PrintLeftRightBunkerId(FBunker bunker)
    {
        if (bunker == null)
        {
            return;
        }
        int myBunkerId = bunker.GetWidgetID();
        int myLeftBunkerId = 0;
        int myRightBunkerId = 0;
        if (bunker.LeftBunker != null)
        {
            myLeftBunkerId = bunker.LeftBunker.GetComponent<FBunker>().GetWidgetID();
        }
        if (bunker.RightBunker != null)
        {
            myRightBunkerId = bunker.RightBunker.GetComponent<FBunker>().GetWidgetID();
        }
        FFileLogger.Log("BunkerID    " + myBunkerId.ToString() + " LeftBunker is  " + myLeftBunkerId.ToString() + "  RightBunker is " + myRightBunkerId.ToString());
    }

    /// <summary>
    /// Resolves both bunker ids and starts the route move. Fire and skills stop first, and nothing
    /// moves if either id is unknown. Any pending turn is dropped afterwards so it cannot fight the
    /// move.
    /// </summary>
    public void MoveToBunker(int srcbunkerId, int dstbunkerId, int percent, float offsetTime)
    {
        StopFire();
        StopAllSkill(false);
        FBunker srcBunker = FMatchMsgDispatcher.GetBunker(srcbunkerId);
        FBunker dstBunker = FMatchMsgDispatcher.GetBunker(dstbunkerId);

        if (srcBunker == null || dstBunker == null)
        {
            FDebug.LogError("Bunker is not exits! srcbunkerid=" + srcbunkerId + " dstbunker is " + dstbunkerId);
            return;
        }

        playerpercentInBunker = percent;

        MoveToBunker(srcBunker, dstBunker, offsetTime);

        //瞬移就不要进行旋转修正了
        isRotating = false;
        DoCharacterAnimationRotate(false);
    }

    /// <summary>
    /// Teleports to the target bunker without showing the move. The source id is only checked for
    /// existence, and fire stops before the teleport.
    /// </summary>
    public void TransportToBunker(int fromBunkerId, int targetBunkerId, float offsetTime, bool isShowTransferEffect)
    {
        StopFire();

        FBunker fromBunker = FMatchMsgDispatcher.GetBunker(fromBunkerId);
        FBunker targetBunker = FMatchMsgDispatcher.GetBunker(targetBunkerId);

        if (fromBunker == null || targetBunker == null)
        {
            FDebug.LogError("Transport Bunker is not exits!");
            return;
        }

        TransportToBunker(targetBunker, offsetTime, isShowTransferEffect);

        //瞬移就不要进行旋转修正了
        isRotating = false;
        DoCharacterAnimationRotate(false);
    }

    /// <summary>
    /// 执行同步位置的操作
    /// </summary>
    /// <param name="pos">同步位置</param>
    /// <param name="srcBunkerId">源bunkerId</param>
    /// <param name="dstBunkerId">目标bunkerId</param>
    /// <param name="nowRouteIndex">当前位置在源->目标中的第一个点</param>
    /// <param name="nowNextRouteIndex">当前位置在目标->源的路径中第一个点</param>
    /// <param name="offsetTime">延迟修正时间</param>
    public void SyncPosition(Vector3 pos, int srcBunkerId, int dstBunkerId, int nowRouteIndex, int nowNextRouteIndex, float offsetTime)
    {
        //不管得到什么通知，都要把当前使用技能状态置为false
        IsUseSkillInBuffMove = false;

        //新的移动规则加入一个判断
        if (FPVPManger.Instance.IsNewMove())
        {
            //首先判断一下误差，如果误差大于6的话，还是要使用一次强制定点
            if (Vector3.Distance(myTransform.position, pos) > 6.0f)
            {
                if (moveState != null)
                {
                    moveState.Stop();
                }
                else
                {
                    return;
                }
                myTransform.position = pos;
                FBunkerRouteMover mover = moveState.myBunkerRouteMover;
                mover.nowIndex = nowRouteIndex;
                mover.nowNextIndex = nowNextRouteIndex;
                // The route index kept is the smaller of the two. For example, 4 and 5 give 4, and
                // so do 5 and 4.
                if (nowRouteIndex < nowNextRouteIndex)
                {
                    nowInRouteIndex = nowRouteIndex;
                }
                else
                {
                    nowInRouteIndex = nowNextRouteIndex;
                }
                // Unknown bunker ids leave the current source or destination as it is.
                FBunker srcBunker = FMatchMsgDispatcher.GetBunker(srcBunkerId);
                if (srcBunker != null)
                {
                    this.SrcBunker = srcBunker;
                }
                FBunker dstBunker = FMatchMsgDispatcher.GetBunker(dstBunkerId);
                if (dstBunker != null)
                {
                    this.CurBunker = dstBunker;
                    ApplyBunker(CurBunker);
                }
                return;
            }
            else
            {
                //否则的话，这个情况下因为fb还在播放定点移动，因此需要做额外改动
                //1.获得位置信息
                pauseMoveInfo.pos = pos;
                //2.获得srcBunkerId
                pauseMoveInfo.srcBunkerId = srcBunkerId;
                //3.获得dstBunkId
                pauseMoveInfo.destBunkerId = dstBunkerId;
                //4.获得routeIndex
                pauseMoveInfo.nowRouteIndex = nowRouteIndex;
                //5.获得nextIndex
                pauseMoveInfo.nowNextRouteIndex = nowNextRouteIndex;

                //6.先要停止fb移动。
                if (moveState == null)
                {
                    FDebug.LogError("moveState is null");
                    return;
                }
                FBunkerRouteMover mover = moveState.myBunkerRouteMover;
                if (mover == null)
                {
                    FDebug.LogError("mover is null");
                    return;
                }
                // If the mover cannot enter the buff move state, the sync is applied right away;
                // otherwise crouch becomes the default posture after the buff move unless a later
                // call changes it.
                if (!mover.IsCanEnterBuffMoveState())
                {
                    LeaveBuffMoveStateDeal();
                }
                else
                {
                    LeaveBuffMoveState = ESimPlayerState.SIM_STATE_CROUCH;
                    mover.EnterBuffMoveState();
                }
            }
            return;
        }

        if (moveState != null)
        {
            moveState.Stop();
        }

        if (Vector3.Distance(myTransform.position, pos) > 3.0f)
        {
            myTransform.position = pos;
            //假如原本的位置和同步位置偏差较大的话，先更改自己的位置，然后要改routeindex
            FBunkerRouteMover mover = moveState.myBunkerRouteMover;
            mover.nowIndex = nowRouteIndex;
            mover.nowNextIndex = nowNextRouteIndex;
            if (nowRouteIndex < nowNextRouteIndex)
            {
                nowInRouteIndex = nowRouteIndex;
            }
            else
            {
                nowInRouteIndex = nowNextRouteIndex;
            }
            FBunker srcBunker = FMatchMsgDispatcher.GetBunker(srcBunkerId);
            if (srcBunker != null)
            {
                this.SrcBunker = srcBunker;
            }
            FBunker dstBunker = FMatchMsgDispatcher.GetBunker(dstBunkerId);
            if (dstBunker != null)
            {
                this.CurBunker = dstBunker;
                ApplyBunker(CurBunker);
            }
        }
    }

    /// <summary>
    /// Stops the route move at its current index and adopts the bunkers saved in pauseMoveInfo. It
    /// then replays either the skill requested during the buff move or the recorded posture. It
    /// does nothing unless a bunker move is in progress.
    /// </summary>
    public void LeaveBuffMoveStateDeal()
    {
        if (moveState == null)
        {
            return;
        }
        if (!isBunkerMoving)
        {
            return;
        }
        FBunkerRouteMover mover = moveState.myBunkerRouteMover;
        if (mover.nowIndex < mover.nowNextIndex)
        {
            nowInRouteIndex = mover.nowIndex;
        }
        else
        {
            nowInRouteIndex = mover.nowNextIndex;
        }
        //先停止fb的移动
        moveState.Stop();

        FBunker srcBunker = FMatchMsgDispatcher.GetBunker(pauseMoveInfo.srcBunkerId);
        if (srcBunker != null)
        {
            this.SrcBunker = srcBunker;
        }
        FBunker dstBunker = FMatchMsgDispatcher.GetBunker(pauseMoveInfo.destBunkerId);
        if (dstBunker != null)
        {
            this.CurBunker = dstBunker;
            ApplyBunker(CurBunker);
        }

        if (IsUseSkillInBuffMove)
        {
            SimPlayerUseSkillById(buffMoveSkillInfo.skillId, buffMoveSkillInfo.target,
                                        buffMoveSkillInfo.pos, buffMoveSkillInfo.isserver, buffMoveSkillInfo.serverTime);
        }
        else
        {
            if (LeaveBuffMoveState == ESimPlayerState.SIM_STATE_STAND)
            {
                SimulateStandUp(LeaveBuffMoveFace, 0);
            }
            else
            {
                SimPlayerCrouch(0);
            }
        }
    }

    /// <summary>
    /// 确认两个掩体是否同在一个路径上
    /// </summary>
    /// <returns><c>true</c>, if be in route was ised, <c>false</c> otherwise.</returns>
    /// <param name="bunker">Bunker.</param>
    /// <param name="bunker1">Bunker1.</param>
    public bool IsBunkerInOneRoute(FBunker bunker, FBunker bunker1)
    {
        if (bunker == null || bunker1 == null)
        {
            FDebug.LogError(" bunker is null in IsBunkerInOneRoute in FSimulateController");
            return false;
        }

        if (bunker.bunkerRouteList == null || bunker1.bunkerRouteList == null)
        {
            FDebug.LogError(" bunker's bunkerRouteList is null in IsBunkerInOneRoute in FSimulateController");
            return false;
        }

        if (bunker.bunkerRouteList.bunkerList == null || bunker1.bunkerRouteList.bunkerList == null)
        {
            FDebug.LogError(" bunker's bunkerRouteList 's bunkerList is null in IsBunkerInOneRoute in FSimulateController");
            return false;
        }

        if (bunker.bunkerRouteList.bunkerList.Count <= 0 || bunker1.bunkerRouteList.bunkerList.Count <= 0)
        {
            FDebug.LogError(" bunker's bunkerRouteList 's  bunkerList's count <= 0  in IsBunkerInOneRoute in FSimulateController");
            return false;
        }

        if (bunker.bunkerRouteList.bunkerList[0].gameObject == bunker1.bunkerRouteList.bunkerList[0].gameObject)
        {
            return true;
        }

        return false;
    }

    //执行开始移动
    public void MoveToBunker(FBunker nowsrcbunker, FBunker nowdstbunker, float offsetTime)
    {
        // If the source is not on the current bunker's route, including when CurBunker is null,
        // the avatar is teleported to the source first so the route move starts from there.
        if (!IsBunkerInOneRoute(nowsrcbunker, CurBunker))
        {
            //传送到目标
            this.TransportToBunker(nowsrcbunker, 0.0f, false);
        }

        if (CurBunker != null)
        {
            CurBunker.OwnedController = null;
        }
        this.SrcBunker = nowsrcbunker;
        this.CurBunker = nowdstbunker;
        this.CurBunker.OwnedController = this;
        // When the destination is neither of the source's neighbours, CurBunkerMoveDir keeps its
        // previous value.
        if (this.SrcBunker.LeftBunker == CurBunker.gameObject)
        {
            this.CurBunkerMoveDir = FPlayerController.MoveDir.MoveDir_Left;
        }
        else if (this.SrcBunker.RightBunker == CurBunker.gameObject)
        {
            this.CurBunkerMoveDir = FPlayerController.MoveDir.MoveDir_Right;
        }

        if (moveState != null)
        {
            moveState.Stop();
        }

        // Only the old move rules stretch the animation. For example, an estimated 2.425 s move
        // with offset 0.25 gives 2.425 / 2.675 ≈ 0.91.
        if (Math.Abs(offsetTime) > float.Epsilon)
        {
            float totalMoveTime = GetTotalMoveTime(CurBunker);
            //移动规则修改
            if (FPVPManger.Instance.IsNewMove())
            {
                myAnimator.speed = 1.0f;
            }
            else
            {
                myAnimator.speed = GetAnimatorSpeed(totalMoveTime, offsetTime, EAdjuestSpeedFactorType.ADJUEST_TYPE_MOVE);
            }
            FDebug.Log("MoveToBunker, myAnimator.speed=" + myAnimator.speed + ",totalMoveTime=" + totalMoveTime + ", offsetTime=" + offsetTime);
        }
        else
        {
            myAnimator.speed = 1.0f; //默认速度
        }

        ApplyBunker(CurBunker);

        if (FGlobalMiscData.Instance.isFreeMoveMode && playerTrackAdjuster != null)
        {
            playerTrackAdjuster.Reset();
            playerTrackAdjuster.Enable = true;
        }

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            myAnimator.SetBool("IsStandUp", false);
        }
        else
        {
            myAnimator.SetBool("IsStandUp", true);
        }

        if (moveState != null)
        {
            moveState.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerRouteMove);
            moveState.Start();
        }


        if (myPawn != null)
        {
            myPawn.PlayerCoverSound(false);
        }

        moveStartTime = Time.time;
        // The server start time comes from moveInfo, which is filled outside this method;
        // IsCanRunBuffData uses it to hold the arrival message back.
        moveStartServerTime = moveInfo.moveStartTime;
    }

    /// <summary>
    /// Moves the avatar straight onto the target bunker's cover position and yaw, takes ownership
    /// and the pawn slot, stops movement and sets the weapon hand from the bunker side. In bunker
    /// mode it then crouches with offsetTime, which replaces the zero animator speed set here; in
    /// free-move mode the speed stays at 0.
    /// </summary>
    public override void TransportToBunker(FBunker targetBunker, float offsetTime = 0f, bool isShowTransferEffect = false)
    {
        isBunkerMoving = false;

        if (CurBunker != null)
        {
            CurBunker.OwnedController = null;
        }
        this.CurBunker = targetBunker;
        this.srcBunker = targetBunker;
        this.CurBunker.OwnedController = this;
        targetBunker.InBunkerPawn = myPawn;
        myAnimator.speed = 0.0f;

        if (moveState != null)
        {
            moveState.Stop();
        }

        myTransform.position = CurBunker.GetCoverPosition();
        nowInRouteIndex = CurBunker.IndexInRoutMgr;
        myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, CurBunker.PlayerYaw, myTransform.eulerAngles.z);

        if (CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Left)
        {
            this.MyWeaponManager.SwitchHand(true);
        }
        else if (CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Right)
        {
            this.MyWeaponManager.SwitchHand(false);
        }

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            myAnimator.SetBool("IsStandUp", false);
            SimPlayerCrouch(offsetTime);
        }
        else
        {
            myAnimator.SetBool("IsStandUp", true);
        }

        if (myPawn != null)
        {
            myPawn.PlayerCoverSound(false);
        }

        if (isShowTransferEffect)
        {
            targetBunker.ShowTransferEffect();
        }
    }

    //计算总时间
    private float GetTotalMoveTime(FBunker destBunker)
    {
        #region 掩体朝向
        Vector3 preDir = destBunker.GetCoverPosition() - myTransform.position;
        if (preDir == Vector3.zero)
        {
            return 0.0f;
        }


        Quaternion preQua = Quaternion.LookRotation(preDir);
        float preNeedRorateEulerAngle = preQua.eulerAngles.y;
        //这里需要判断之后，首尾是否存在360和0度的情况
        float myEulorAnlge = myTransform.eulerAngles.y;
        // The absolute difference of two 0..360 yaws, with values of 360 or more reduced by 360.
        float preEulerAngle = Mathf.Abs(preNeedRorateEulerAngle - myEulorAnlge);
        if (preEulerAngle >= 360f)
        {
            preEulerAngle -= 360f;
        }
        float preRotateNeedTime = preEulerAngle / PreMoveRotateSpeed;

        //计算位移需要的时间
        float needMoveDir = preDir.magnitude;
        float myMoveSpeed = MoveSpeed;
        float needMoveTime = needMoveDir / myMoveSpeed;

        //计算目的地需要的时间
        float dstbunkerYaw = destBunker.PlayerYaw;

        float dstbunkerEuler = FMathTools.NormalAngel(dstbunkerYaw);
        float dstbunkerEulerAngle = Mathf.Abs(dstbunkerEuler - preNeedRorateEulerAngle);
        if (dstbunkerEulerAngle >= 360f)
        {
            dstbunkerEulerAngle -= 360f;
        }
        float dstbunkerRotateTime = dstbunkerEulerAngle / PostMoveRotateSpeed;
        return preRotateNeedTime + needMoveTime + dstbunkerRotateTime;
        #endregion
    }

    /// <summary>
    /// Writes the bunker's side and pose types to the animator and updates the weapon hand. A null
    /// bunker is ignored.
    /// </summary>
    public void ApplyBunker(FBunker Bunker)
    {
        if (Bunker == null)
        {
            return;
        }

        myAnimator.SetInteger("BunkerSideType", Bunker.BunkerSideType);
        myAnimator.SetInteger("BunkerPoseType", Bunker.BunkerPoseType);

        CheckWeaponHand();
    }

    /// <summary>
    /// The bunker argument is not used; the hand and pose always follow CurBunker, and nothing
    /// changes when it is null.
    /// </summary>
    public override void CheckWeaponHand(FBunker bunker = null)
    {
        if (CurBunker != null)
        {
            SwitchHandByBunker(CurBunker);
            myAnimator.SetInteger("BunkerSideType", CurBunker.BunkerSideType);
            myAnimator.SetInteger("BunkerPoseType", CurBunker.BunkerPoseType);
        }
    }
    /// <summary>
    /// Left-side bunkers put the weapon in one hand and right-side bunkers in the other; other side
    /// types leave the hand as it is.
    /// </summary>
    private void SwitchHandByBunker(FBunker bunker)
    {
        if (null == bunker)
        {
            return;
        }
        if (bunker.BunkerSideType == (int)FBunker.SideType.SideType_Left)
        {
            myWeaponManager.SwitchHand(true);
        }
        else if (bunker.BunkerSideType == (int)FBunker.SideType.SideType_Right)
        {
            myWeaponManager.SwitchHand(false);
        }
    }

    /// <summary>
    /// During a buff move under the new rules the request is only stored for
    /// LeaveBuffMoveStateDeal. Otherwise the skill is created on first use with the pawn's skill
    /// power, started, and timed with local and server stamps and the table's minimum showing time.
    /// </summary>
    public void SimPlayerUseSkillById(int skillId, GameObject target, Vector3 destPosition, bool bServerNotify = false, uint serverTime = 0)
    {
        if (moveState != null
            && moveState.myBunkerRouteMover.IsInBuffMoveState && FPVPManger.Instance.IsNewMove())
        {
            IsUseSkillInBuffMove = true;
            this.buffMoveSkillInfo.skillId = skillId;
            this.buffMoveSkillInfo.target = target;
            this.buffMoveSkillInfo.pos = destPosition;
            this.buffMoveSkillInfo.isserver = bServerNotify;
            this.buffMoveSkillInfo.serverTime = serverTime;
            return;
        }

        if (null == myWeaponManager)
        {
            FFileLogger.Log("FSimulateController::SimPlayerUseSkillById\tnull == myWeaponManager, not init weaponmanager");
            return;
        }

        if (!this.myWeaponManager.HasSkill(skillId))
        {
            this.myWeaponManager.CreateSkillById(skillId, myPawn.serverNotifyData.GetSkillPower());
        }

        myWeaponManager.UseSkillById(skillId, target, myAnimator, destPosition, bServerNotify);

        skillStartTime = Time.time;
        skillStartServerTime = serverTime;

        nowSkillMinSowTime = 0;
        ResSkillBase skillresfram = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
        if (skillresfram == null)
        {
            FDebug.LogError("Skillbase is null");
            return;
        }
        nowSkillMinSowTime = skillresfram.fMinShowTime;
    }
    /// <summary>
    /// Confirms the target only while a skill is active, but marks the pawn as firing in either
    /// case.
    /// </summary>
    public void SimPlayerConfirmSkill(Vector3 skillPoint, short skillParse)
    {
        if (null == myWeaponManager)
        {
            FFileLogger.Log("FSimulateController::SimPlayerConfirmSkill\tnull == myWeaponManager, not init weaponmanager");
            return;
        }
        if (myWeaponManager.IsInSkillState())
        {
            myWeaponManager.SimPlayerConfirmSkill(skillPoint, skillParse);
        }

        if (MyPawn)
        {
            MyPawn.OnPawnStartFire();
        }
    }

    /// <summary>
    /// Stops the skill on the weapon manager and tells the pawn that firing has ended.
    /// </summary>
    public void SimPlayerUseSkillEnd(int skillId)
    {
        if (null == myWeaponManager)
        {
            FFileLogger.Log("FSimulateController::SimPlayerUseSkillEnd\tnull == myWeaponManager, not init weaponmanager");
            return;
        }
        this.myWeaponManager.StopSkillById(skillId, false);

        if (MyPawn)
        {
            MyPawn.OnPawnStopFire();
        }
    }

    public override int GetTeamNum()
    {
        return teamNum;
    }


    /// <summary>
    /// Copies a weapon detail field by field. The quality limit is looked up by resource id rather
    /// than copied, and the part loop runs over src.Part.Length, so dest.Part must be at least that
    /// long. Null arguments are ignored.
    /// </summary>
    public static void CopyWeaponDetail(WeaponDetail_TssSdt dest, WeaponDetail_TssSdt src)
    {
        if (dest == null || src == null)
        {
            return;
        }
        dest.iId = src.iId;
        dest.iResId = src.iResId;
        dest.bQuality = src.bQuality;
        dest.bQualityLimit = (byte)FWeaponUtil.Instance.GetWeaponQualiytLimit(src.iResId);  //品质上限从映射表读取
        dest.nLevel = src.nLevel;
        dest.dwExp = src.dwExp;
        dest.iCombatScore = src.iCombatScore;
        dest.iSkinAvatarId = src.iSkinAvatarId;
        for (int i = 0; i < src.Part.Length; ++i)
        {
            dest.Part[i] = src.Part[i];
        }
    }


    /// <summary>
    /// Posture is read from the animator's IsStandUp flag rather than from simState, so the two can
    /// differ while a change is pending.
    /// </summary>
    public override bool IsStandState()
    {
        return myAnimator.GetBool("IsStandUp");
    }

    public override bool IsCrouchState()
    {
        return !(myAnimator.GetBool("IsStandUp"));
    }

    /// <summary>
    /// Revives the avatar on the given bunker: the collider is turned on, the pawn is recycled and
    /// reborn, the animator is reset and posed for the bunker, and the avatar is placed at the
    /// cover position with gravity and the bunker's facing. A pawn that is not refinable only gets
    /// the collider turned on.
    /// </summary>
    public void PlayerReborn(FBunker bunker, float invincibleDuration = 1.5f)
    {
        SetCharactorControllerState(true);

        FRefinablePawn playerPawn = myPawn as FRefinablePawn;
        if (playerPawn != null)
        {
            // The flag stays raised only around OnDespawned, so that despawn can tell a rebirth
            // from a real despawn.
            playerPawn.isRebornDespawn = true;
            playerPawn.OnDespawned();
            playerPawn.isRebornDespawn = false;

            playerPawn.PlayerReborn(invincibleDuration);

            myPawn.IsInDelayDied = false;
            myPawn.isDead = false;
            if (!myAnimator.enabled)
            {
                myAnimator.enabled = true;
            }
            // Rebind resets the animator state, so all parameters are set after it.
            myAnimator.Rebind();

            if (CurBunker != null)
            {
                CurBunker.OwnedController = null;
            }
            CurBunker = bunker;
            CurBunker.OwnedController = this;

            bunker.InBunkerPawn = myPawn;
            myAnimator.SetInteger("BunkerSideType", CurBunker.BunkerSideType);
            myAnimator.SetInteger("BunkerPoseType", CurBunker.BunkerPoseType);
            myAnimator.SetBool("IsStandUp", FGlobalMiscData.Instance.isFreeMoveMode);
            myAnimator.SetBool("bFireLoop", false);
            myAnimator.SetBool("bFireStat", false);
            myAnimator.SetBool("bReload", false);
            myAnimator.SetInteger("SlideDir", (int)FPlayerController.MoveDir.MoveDir_None);
            MyAnimator.SetBool("IsSwitchBunker", false);
            MyAnimator.SetFloat("MoveSpeed", 0.0f);

            ApplyBunker(CurBunker);
            int bunkerWidgetId = FMatchMapMgr.GetWidgetID(CurBunker.gameObject);


            if (FGlobalMiscData.Instance.isFreeMoveMode 
                && !FPVPManger.ENABLE_NEW_FREE_MOVE_CODE && playerTrackAdjuster != null)
            {
                playerTrackAdjuster.Reset();
                playerTrackAdjuster.Enable = true;
            }

            myTransform.position = CurBunker.GetCoverPosition();
            
            // Runs after the cover position is applied so the height snaps to the floor beneath
            // it.
            FreeModeDoGravity();

            nowInRouteIndex = CurBunker.IndexInRoutMgr;
            isBunkerMoving = false;
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                myTransform.forward = CurBunker.GetCoverDir();
            }
            else
            {
                myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, CurBunker.PlayerYaw, myTransform.eulerAngles.z);
            }
        }
        else
        {
            FFileLogger.LogError("SimController Reborn failed, playerPawn is null, charactorId=" + charactorId);
        }
    }

    /// <summary>
    /// 自由移动get模式时候，主角的Y坐标一直下降，故不断取值出来重新赋值回去。
    /// </summary>
    protected void FreeModeDoGravity()
    {
        if (!FPlayerController.Instance.IsFreeMoveMode())
        {
            return;
        }
        if (charController == null)
        {
            return;
        }
        RaycastHit hit;
        Vector3 desPos = transform.position;
        desPos.y += 100;

        //从上往下
        Ray ray = new Ray(desPos, Vector3.down);
        if (Physics.Raycast(ray, out hit, 1000, FPlayerController.Instance.FloorLayerMask))
        {
            if (transform.position.y > hit.point.y)
            {
                transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Crouching scales the height and center height to 45%. For example, height 2 and center y 1
    /// become 0.9 and 0.45; standing restores the stored values.
    /// </summary>
    public void RefreshCharactorControllerHeight(bool bCrouch)
    {
        // 自由对战模式没有charController
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return;
        }
        if (charController == null)
        {
            return;
        }
        if (!bCrouch)
        {
            charController.height = originalCharHeight;
            charController.center = originalCharCenter;
        }
        else
        {
            charController.height = originalCharHeight * 0.45f;
            Vector3 tempCenter = originalCharCenter;
            tempCenter.y *= 0.45f;
            charController.center = tempCenter;
        }
    }

    /// <summary>
    /// 人物死亡时调用，代替原来的SetActive(false)，碰撞和移动不需要了
    /// </summary>
    /// <param name="state"></param>
    protected void SetCharactorControllerState(bool state)
    {
        // Turning the collider off also stops it moving and colliding, without deactivating the
        // object.
        if (charController == null)
        {
            return;
        }
        charController.enabled = state;
    }

    /// <summary>
    /// add for pool
    /// </summary>
    protected override void OnSpawned()
    {
        // A disabled controller skips the pool spawn handling; OnDespawned below does the same.
        if (!enabled)
        {
            return;
        }
        base.OnSpawned();
    }

    protected override void OnDespawned()
    {
        if (!enabled)
        {
            return;
        }
        base.OnDespawned();
    }

    /// <summary>
    /// 判读玩家是不是在掩体中
    /// </summary>
    /// <returns><c>true</c> if this instance is in bunker; otherwise, <c>false</c>.</returns>
    public bool IsInBunker()
    {
        if (null == CurBunker)
        {
            return false;
        }
        if (moveState != null && moveState.IsMove())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the move state once it exists; before Start it falls back to the animator's
    /// IsSwitchBunker flag when the animator is enabled.
    /// </summary>
    public override bool IsMoveState()
    {
        if (moveState != null)
        {
            return moveState.IsMove();
        }

        if (myAnimator.enabled && myAnimator.GetBool("IsSwitchBunker"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// While a bunker move is in progress with a known route, that route is kept; otherwise the
    /// bunker's left or right route is chosen, and null is returned for no direction.
    /// </summary>
    private FRoute GetBunkerRoute(FPlayerController.MoveDir moveDir, FBunker bunker)
    {
        if (bunker == null)
        {
            FDebug.LogError("GetBunkerRoute failed, bunker is null!");
            return null;
        }

        if (isBunkerMoving && CurBunkerRoute != null)
        {
            return CurBunkerRoute;
        }
        else if (moveDir == FPlayerController.MoveDir.MoveDir_Left)
        {
            return bunker.LeftBunkerRoute;
        }
        else if (moveDir == FPlayerController.MoveDir.MoveDir_Right)
        {
            return bunker.RightBunkerRoute;
        }

        return null;
    }

    /// <summary>
    /// Passes the state change to every non-skill weapon slot whose weapon has the given resource
    /// id; empty slots are skipped.
    /// </summary>
    public void OnWeaponStateChange(int weaponResID, EWeaponStateMask stateMask, Vector3 targetPos)
    {
        if (MyWeaponManager == null)
        {
            return;
        }
        for (int i = 0; i < MyWeaponManager.guns.Length; i++)
        {
            FWeaponKeyBinder gun = MyWeaponManager.guns[i];
            if (gun == null || gun.bSkillWeapon)
            {
                continue;
            }
            if (gun.gun == null)
            {
                continue;
            }

            if (gun.gun.weaponResId == weaponResID)
            {
                gun.gun.OnWeaponStateChange(stateMask, targetPos);
            }
        }
    }

    /// <summary>
    /// Turns a world move direction into an 8-way animator step relative to facing. Directions
    /// under 0.1 in length give (0, 0).
    /// </summary>
    public void GetAnimateMoveVec(Vector3 movedir, out int movex, out int movez)
    {
        movex = 0;
        movez = 0;
        if (movedir.magnitude < 0.1f)
        {
            return;
        }

        Vector3 forward = myTransform.forward;
        float angle = Vector3.Angle(movedir, forward);
        bool IsLeft = true;

        // In effect this rounds the 0..180 angle to the nearest 45°. For example, 30° gives 300 /
        // 225 = 1 and then (1 + 1) / 2 × 45 = 45, while 10° gives 0 and 170° gives 180.
        int value = Mathf.RoundToInt(angle * 10) / 225; //对边长对360的比例(此算法丢弃小数部分，很多值会映射到同一范围之内，如 230 ～ 440，0~ 240)
        int x = (value + 1) / 2 * 45; //对比值相乘90得到差值，除2表示统一x和z方向的360°方向

        // In Unity's left-handed axes, a positive cross-product component along up means movedir
        // lies to the right of forward, so only then does the angle keep its positive sign.
        if (Vector3.Dot(Vector3.Cross(forward, movedir), myTransform.up) > 0)
        {
            IsLeft = false;
        }

        if (IsLeft)
        {
            x = x * -1;
        }

        switch (x)
        {
            case 0:
                {
                    movex = 0;
                    movez = 1;
                }
                break;
            case 45:
                {
                    movex = 1;
                    movez = 1;
                }
                break;
            case 90:
                {
                    movex = 1;
                    movez = 0;
                }
                break;
            case 135:
                {
                    movex = 1;
                    movez = -1;
                }
                break;
            case -45:
                {
                    movex = -1;
                    movez = 1;
                }
                break;
            case -90:
                {
                    movex = -1;
                    movez = 0;
                }
                break;
            case -135:
                {
                    movex = -1;
                    movez = -1;
                }
                break;
            case -180:
            case 180:
                {
                    movex = 0;
                    movez = -1;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends the integer steering pair to the animator's MoveX and MoveZ floats.
    /// </summary>
    public void DoCharacterAnimationSteering(int movex, int movez)
    {
        if (MyAnimator == null)
        {
            return;
        }

        MyAnimator.SetFloat("MoveX", movex);
        MyAnimator.SetFloat("MoveZ", movez);
    }

    /// <summary>
    /// Speeds of 0.001 or below are written as exactly 0 so the animator settles in idle.
    /// </summary>
    public void DoCharacterAnimationMove(float speed)
    {
        if (MyAnimator == null)
        {
            return;
        }
        if (speed <= 0.001f)
        {
            MyAnimator.SetFloat("MoveSpeed", 0.0f);
        }
        else
        {
            MyAnimator.SetFloat("MoveSpeed", speed);
        }
    }

    /// <summary>
    /// 在自由模式下角色在转动的时候上下扭动，设置动画参数禁止角色上下扭动
    /// </summary>
    /// <param name="isRotate"></param>
    public void DoCharacterAnimationRotate(bool isRotate)
    {
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            //bunker对战不需要负责设置这个动画值
            return;
        }
        if (MyAnimator == null)
        {
            return;
        }
        MyAnimator.SetBool("isRotate", isRotate);
    }

    /// <summary>
    /// Pitch angles from 270 to 360 select the up pose and all others the down pose; the weight
    /// goes to the aim layer.
    /// </summary>
    private void DoCharacterAnimationAming(float angle, float weight)
    {
        bool isUp = angle >= 270f && angle <= 360f;

        MyAnimator.SetBool("AinmUp", isUp);
        MyAnimator.SetBool("AinmDown", !isUp);

        SetLayerWeight(_aimAnimLayerIdx, weight);
    }

    /// <summary>
    /// Free-move mode expects a layer named Aim at index 4, and bunker mode one named TopHalf Layer
    /// at index 2. When the name at that index differs, -1 is returned.
    /// </summary>
    public int GetAimAnimLayerIndex()
    {
        bool isPVP = FGlobalMiscData.Instance.isFreeMoveMode;
        int animIndex = isPVP ? 4 : 2;
        if (MyAnimator != null && MyAnimator.layerCount >= animIndex)
        {
            string temp = MyAnimator.GetLayerName(animIndex);
            if (string.Equals(temp, isPVP ? "Aim" : "TopHalf Layer"))
            {
                return animIndex;
            }
        }

        return -1;
    }

    //根据角度抽取动画权值
    private float GetAimAnimLayerWeightByAngle(float angle)
    {
        return angle >= 270f && angle <= 360f ? (360f - angle) / 90f : angle / 90f;
    }

    /// <summary>
    /// Returns false without writing when the index is negative, which is the value kept when no
    /// aim layer was found.
    /// </summary>
    public bool SetLayerWeight(int layerNum, float weight)
    {
        if (layerNum < 0 || MyAnimator.layerCount < layerNum)
        {
            return false;
        }

        MyAnimator.SetLayerWeight(layerNum, weight);
        return true;
    }

    /// <summary>
    /// On rejection the out weight is -1.0 and false is returned.
    /// </summary>
    private bool GetLayerWeight(int layerNum, out float weight)
    {
        if (layerNum < 0 || MyAnimator.layerCount < layerNum)
        {
            weight = -1.0f;
            return false;
        }

        weight = MyAnimator.GetLayerWeight(layerNum);
        return true;
    }

    /// <summary>
    /// Fixed speed, independent of the MoveSpeed field used for time estimates.
    /// </summary>
    public override float GetMoveSpeed()
    {
        return 3.7f;
    }

    /// <summary>
    /// Destroys the free-move helper components that are present.
    /// </summary>
    public void RemoveFreeMoveComponent()
    {
        if (freeMover != null)
        {
            Destroy(freeMover);
        }
        if (freeMoveSimulator != null)
        {
            Destroy(freeMoveSimulator);
        }
    }

    /// <summary>
    /// 人物状态修正，不能直接用于移动，而是修正或者换子弹时调用
    /// </summary>
    /// <param name="playstate"></param>
    public void SyncPlayerState(CSMatchPlayerStatusData playstate)
    {
        if (playstate == null)
        {
            FDebug.LogError("CSMatchPlayerStatusData is null");
            return;
        }
        //修正播放死亡
        if (playstate.chPlayerState != (Byte)PVPPlayerState.PVP_PS_DIE && myPawn.isDead)
        {
            FFileLogger.LogWarning("charactorId=" + playstate.wCharactorId + " 's sim controll is die, but server is not die, reborn it!");
            FBunker myBunker = FMatchMsgDispatcher.GetBunker(playstate.iDestCoverId);
            if (myBunker == null)
            {
                //掩体没有可能是局内新人
                transform.position = new Vector3(playstate.stCurPosition.x, playstate.stCurPosition.y, playstate.stCurPosition.z);
                FDebug.LogError("Dstbunker is null bunkerId is " + playstate.iDestCoverId);
            }
            else
            {
                this.PlayerReborn(myBunker, 0);
            }
        }

        //传送到目的地
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            transform.position = Utility.ToNormalPos(playstate.stCurPosition);
            SetPlayerRotation(Utility.ToNormalDir(playstate.stFaceDirection), 0);
        }
        else
        {
            FBunker myBunker = FMatchMsgDispatcher.GetBunker(playstate.iDestCoverId);
            if (myBunker == null)
            {
                FDebug.LogError("Dstbunker is null bunkerId is " + playstate.iDestCoverId);
                transform.position = new Vector3(playstate.stCurPosition.x, playstate.stCurPosition.y, playstate.stCurPosition.z);
            }
            else
            {
                this.TransportToBunker(myBunker, 0, false);
            }
        }
        //同步枪械,修正枪的血量
        myWeaponManager.SwitchWeaponByResId(playstate.iWeaponResId, playstate.iWeaponSkinAvatarId);
        myPawn.Health = playstate.iCurHP;
        myPawn.maxHealth = playstate.iMaxHp;

        //修正角色姿态
        switch ((PVPPlayerState)playstate.chPlayerState)
        {
            case PVPPlayerState.PVP_PS_CROUCH: //下蹲
                SimPlayerCrouch(0);
                break;
            case PVPPlayerState.PVP_PS_STAND:  //起立
                SimulateStandUp(Utility.ToNormalDir(playstate.stFaceDirection), 0);
                break;
            case PVPPlayerState.PVP_PS_MOVE:  //移动状态
                ObEnterMove();
                break;
            case PVPPlayerState.PVP_PS_DIE:  //验尸时不会出现
                this.MyPawn.Died(DamageType.DAMAGETYPE_BULLET, false);
                break;
        }
    }

    /// <summary>
    /// 停止当前的移动
    /// </summary>
    public void StopMove()
    {
        if (moveState != null)
        {
            moveState.Stop();
        }
    }

    /// <summary>
    /// Restarts the bunker-route move state at normal animator speed with the current bunker's
    /// pose, without changing source, destination or start times.
    /// </summary>
    public void ObEnterMove()
    {
        if (moveState != null)
        {
            moveState.Stop();
        }

        myAnimator.speed = 1f;

        ApplyBunker(CurBunker);

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            myAnimator.SetBool("IsStandUp", false);
        }
        else
        {
            myAnimator.SetBool("IsStandUp", true);
        }

        if (moveState != null)
        {
            moveState.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerRouteMove);
            moveState.Start();
        }


        if (myPawn != null)
        {
            myPawn.PlayerCoverSound(false);
        }
    }

    /// <summary>
    /// 激活buff技能
    /// </summary>
    /// <param name="skillId"></param>
    public void UsePlayerSkill(int skillId)
    {

        FPlayerPawn tempPlayer = myPawn as FPlayerPawn;
        if (tempPlayer != null)
        {
            tempPlayer.UseSkillById(skillId);
        }
    }

    public void StopPlayerSkill()
    {
        FPlayerPawn tempPlayer = myPawn as FPlayerPawn;
        if (tempPlayer != null)
        {
            tempPlayer.StopSkill();
        }
    }

    #region possess pawn
    /// <summary>
    /// Takes control of another pawn: the old refinable pawn is remembered, current fire is
    /// stopped, and the new pawn's weapon manager is bound to this controller. Possessing the pawn
    /// already held returns -1; success returns 0. A pawn id of 0 or less keeps the current
    /// charactorId.
    /// </summary>
    public override int PossessPawn(FPawn pawn)
    {

        if (MyPawn == pawn)
        {
            FDebug.LogError("target pawn=" + pawn + ", myPawn=" + MyPawn +
                ", they are same, can't possess!");
            return -1;
        }

        FRefinablePawn oldRefinablePawn = myPawn as FRefinablePawn;
        if (oldRefinablePawn != null)
        {
            lastControlledPawn = oldRefinablePawn;
        }

        if (myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.StopFire(false);
        }

        myWeaponManager = pawn.weaponManager;

        myWeaponManager.SetWeaponPlayerOwned(this);

        pawn.controller = this;
        if (pawn.GetID() > 0)
        {
            charactorId = pawn.GetID();
        }
        myPawn = pawn;

        return 0;
    }
    #endregion

    #region match_new
    public override FBunker GetCurBunker()
    {
        return CurBunker;
    }

    public override void SetCurBunker(FBunker newBunker)
    {
        // Changing the bunker always teleports, at normal timing and without the transfer effect.
        TransportToBunker(newBunker, 0, false);
    }

    /// <summary>
    /// 判断人物是否处于跑动状态
    /// </summary>
    /// <returns></returns>
    public bool IsInMoving()
    {
        if (moveState == null)
        {
            FDebug.LogError("moveState is null");
            return false;
        }
        FBunkerRouteMover mover = moveState.myBunkerRouteMover;
        if (mover.CurMoveState == FMover.MoveState.MoveState_UnMoving)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断是否可以结束射击了
    /// </summary>
    /// <returns></returns>
    public bool IsFireCanEnd()
    {
        FWeapon nowWeapon = MyWeaponManager.currentWeapon;
        if (nowWeapon == null)
        {
            FDebug.LogError("nowWeapon is null");
            return true;
        }
        if (Time.time - startFireTime > FPVPManger.Instance.shotMinTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 关于是否允许人物发射子弹的数据缓冲更新逻辑
    /// </summary>
    public void UpdateMsgBuffData()
    {
        if (myPawn.isDead)
        {
            if (nowBuffData != null)
            {
                nowBuffData = null;
            }
            if (msgBuffDataList.Count > 0)
            {
                msgBuffDataList.Clear();
            }
            return;
        }

        if (nowBuffData == null && msgBuffDataList.Count > 0)
        {
            nowBuffData = msgBuffDataList.Dequeue();
        }
        // Each message that runs is passed to the dispatcher, which can call back into this
        // controller and change the state that the next check reads.
        while (nowBuffData != null)
        {
            if (!IsCanRunBuffData(nowBuffData))
            {
                return;
            }
            FGameManager.Instance.MatchMsgDispatcher.RunStateMsgData(nowBuffData);
            if (msgBuffDataList.Count > 0)
            {
                nowBuffData = msgBuffDataList.Dequeue();
            }
            else
            {
                nowBuffData = null;
            }
        }
    }

    /// <summary>
    /// Checks in priority order, and the first matching rule decides. Messages older than
    /// moveDropMsgTime always run. While standing, fire messages wait for standFireTIme. While
    /// moving, fire waits and arrival waits for the minimum move time. While firing, only
    /// task-clean or an expired fire time passes. During a skill, skill start or complete passes at
    /// once and anything else waits for the skill's showing time.
    /// </summary>
    public bool IsCanRunBuffData(CSMatchNotify buffdata)
    {
        if (FMatchTimerMgr.Instance.GetCurrentTime() - buffdata.stMatchCommon.dwCurTime
            > FPVPManger.Instance.moveDropMsgTime)
        {
            return true;
        }
        if (IsStandState() &&
            buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_PlayerFire) //可以接受射击的信息
        {
            if (Time.time - standStartTime > FPVPManger.Instance.standFireTIme)
            {
                return true;
            }
            return false;
        }
        if (IsInMoving())
        {
            if (buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_AchieveDestination)
            {
                // The arrival delay is the server-side move length, capped at moveMinTime. For
                // example, a server move start of 10000 ms and arrival at 11500 ms give 1.5 s,
                // which a moveMinTime of 1.0 reduces to 1.0; the arrival then runs once 1 s of
                // local time has passed since the move began.
                float myMinTime = (buffdata.stMatchCommon.dwCurTime - moveStartServerTime) / 1000.0f;
                if (myMinTime > FPVPManger.Instance.moveMinTime)
                {
                    myMinTime = FPVPManger.Instance.moveMinTime;
                }
                if (Time.time - moveStartTime < myMinTime)
                {
                    return false;
                }
            }
            if (buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_PlayerFire)
            {
                return false;
            }
            return true;
        }
        if (isFiring)
        {
            if (buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_TaskClean)
            {
                return true;
            }
            if (IsFireCanEnd())
            {
                return true;
            }
            return false;
        }
        // The wait is the smaller of the table's minimum showing time and the server-side elapsed
        // time. For example, a minimum of 2 s and a message stamped 800 ms after skill start give
        // 0.8 s of local wait.
        if (myWeaponManager.IsInSkillState())
        {
            if (buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_StartSkill ||
                buffdata.chOperation == (Byte)ENotifyPVPPlayerOperate.ENotifyPVP_NotifySkillComplete)
            {
                return true;
            }
            float myMinTime = (buffdata.stMatchCommon.dwCurTime - skillStartServerTime) / 1000.0f;
            float tempNowSkill = nowSkillMinSowTime;
            if (myMinTime < tempNowSkill)
            {
                tempNowSkill = myMinTime;
            }
            if ((Time.time - skillStartTime) >= tempNowSkill)
            {
                return true;
            }
            return false;
        }
        // With no stand, move, fire or skill holding it, a message runs at once.
        return true;

    }

    public void AddMsgBuffData(CSMatchNotify Notifydata)
    {
        // Queued behind any waiting messages and tried right away, so an unblocked message runs in
        // the same frame it arrives.
        msgBuffDataList.Enqueue(Notifydata);
        UpdateMsgBuffData();
    }

    #endregion

    /// <summary>
    /// Only passed to GetAnimatorSpeed, where it is used just in the log for an invalid total time.
    /// </summary>
    public enum EAdjuestSpeedFactorType
    {
        ADJUEST_TYPE_STAND_UP = 0,
        ADJUST_TYPE_CROUCH = 1,
        ADJUEST_TYPE_MOVE = 2,
    }
}
