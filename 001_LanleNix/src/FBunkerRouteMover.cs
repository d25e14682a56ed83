/*
 * Moves a controller along a bunker route, from its current route node to the destination bunker's
 * node, in three phases: it first rotates toward the next node, then travels in straight lines
 * from node to node, then rotates to the bunker's yaw. Init binds the controller and turns off its
 * NavMeshAgent. Start copies the speeds, the bunkers and the route index from the bound player,
 * simulate or offline AI controller, then calls OnPreMoveBegin. Update dispatches on curMoveState
 * each frame, and each phase hands over to the next through an UpdateRotation callback or an
 * arrival check. Under the new move mode, simulate controllers change speed to catch up with
 * server-reported positions and can enter a timed buff move toward a pause position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All phase handlers share the per-move state held here. nowIndex and nowNextIndex are the route
/// nodes of the segment being travelled, in travel order, and targetIndex is the destination
/// bunker's node.
/// </summary>
public class FBunkerRouteMover : FMover
{
    private float moveSpeed = 2.0f;
    private float postMoveRotateSpeed = 180;
    private float slideDuration = 0.5f;
    private int slideDir = (int)FPlayerController.MoveDir.MoveDir_None;
    /// <summary>
    /// A value of -1 means no slide has started, and IsSliding reads it that way. OnSlideBegin sets
    /// 0 or 1, and Stop and OnPostMoveEnd reset it to -1.
    /// </summary>
    private int slideType = -1;

    private FController controller;
    private NavMeshAgent navMeshAgent;
    private float moveDesiredYaw;
    private float moveCurYaw;
    private float preMoveRotateSpeed;
    private FBunker dstBunker;
    public List<FBunkerMoveNode> RoutList;
    public FBunkerMoveNodeList nowRout;
    /// <summary>
    /// Set in Start from the controller's IsBunkerMoving flag before that flag is forced true. It
    /// tells OnPreMoveBegin that the controller is resuming from the middle of a segment.
    /// </summary>
    private bool isMovingpre = false;

    

    /// <summary>
    /// nowIndex is the node being left and nowNextIndex is the node being approached. When moving
    /// backward, nowIndex is the higher of the two.
    /// </summary>
    public int nowIndex = 0;
    public int nowNextIndex = 0;
    private int targetIndex = 0;

    public bool IsSliding
    {
        get { return slideType >= 0; }
    }
    private FBunker srcBunker;

    private delegate void MoveStateSwitchCallback();

    private int teamNum;
    private bool isPostiveMove = true;

    public Vector3 moveDirection = new Vector3();
    public Vector3 moveDestination = new Vector3();
    public Vector3 moveStartPoint = new Vector3();

    /// <summary>
    /// The speed UpdateMove actually applies. It can differ from GetSpeed for a while, for example
    /// the 1.2x or 0.8x catch-up speeds of simulate controllers.
    /// </summary>
    public float realmoveSpeed;
    

    public float cacuTime;

    /// <summary>
    /// OnPreMoveEnd stores a start timestamp here. On final arrival UpdateMove overwrites it with
    /// the elapsed travel time.
    /// </summary>
    public float realcastTime; 
    /// <summary>
    /// Holds Time.time from Start until OnPostMoveEnd turns it into the total duration of the move.
    /// </summary>
    public float allTime;
    private int otherspercentInBunker = 0;

    public float playerrealSpeed;
    public float preMoveRotionTime;
    public float postMoveRotionTime;
    public uint realStartTime;
    /// <summary>
    /// Countdown in seconds before a simulate controller starts translating while it is still in
    /// the pre-move rotation.
    /// </summary>
    public float preMoveStartLeaveTime;
    public bool isMoveInpre;


    /// <summary>
    /// Seconds left at the catch-up speed. UpdateMove restores GetSpeed once this drops below zero.
    /// </summary>
    public float moveChangeInRunTime;


    /// <summary>
    /// Buff move state for simulate controllers. EnterBuffMoveState sets it, UpdateMove counts
    /// buffMoveLeaveTime down, and Stop records in isBuffMoveEnd whether a buff move was cut short
    /// under the new move mode.
    /// </summary>
    public bool IsInBuffMoveState = false;
    public float buffMoveLeaveTime = 0.0f;
    public bool isBuffMoveEnd = false;

    public override void Start()
    {
        // The branches below are checked in this order, so the first cast that matches decides
        // where speeds, bunkers and the starting index come from.
        FPlayerController playerController = controller as FPlayerController;
        FSimulateController simulateController = controller as FSimulateController;
        FOfflinePlayerAIController aiController = controller as FOfflinePlayerAIController;
        isBuffMoveEnd = false;
        if (playerController != null)
        {
            moveSpeed = playerController.MoveSpeed;
            preMoveRotateSpeed = playerController.PreMoveRotateSpeed;
            postMoveRotateSpeed = playerController.PostMoveRotateSpeed;
            slideDuration = playerController.SlideDuration;
            
            dstBunker = playerController.DstBunker;
            srcBunker = playerController.SrcBunker;
            
            teamNum = playerController.teamNum;
            nowIndex = playerController.nowInRouteIndex;
            if (playerController.IsBunkerMoving == true)
            {
                isMovingpre = true;
            }
            else
            {
                isMovingpre = false;
            }
            playerController.IsBunkerMoving = true;
            playerController.RefreshBunkerButtonVisbile();
        }
        else if (simulateController != null)
        {
            // Under the old move mode, speeds and slide time are scaled by the animator speed. For
            // example, MoveSpeed 4 with animator speed 0.5 gives moveSpeed 2.
            if (FPVPManger.Instance.IsNewMove())
            {
                moveSpeed = simulateController.MoveSpeed ;
                preMoveRotateSpeed = simulateController.PreMoveRotateSpeed ;
                postMoveRotateSpeed = simulateController.PostMoveRotateSpeed ;
                slideDuration = simulateController.SlideDuration ;
            }
            else
            {
                float curs = controller.MyAnimator.speed;
                moveSpeed = simulateController.MoveSpeed * curs;
                preMoveRotateSpeed = simulateController.PreMoveRotateSpeed * curs;
                postMoveRotateSpeed = simulateController.PostMoveRotateSpeed * curs;
                slideDuration = simulateController.SlideDuration * curs;
            }
            // Simulate and AI controllers take the destination from CurBunker, while the player
            // branch uses DstBunker.
            dstBunker = simulateController.CurBunker;
            srcBunker = simulateController.SrcBunker;
            otherspercentInBunker = simulateController.playerpercentInBunker;
            playerrealSpeed = simulateController.MoveSpeed;
            if (simulateController.IsBunkerMoving == true)
            {
                isMovingpre = true;
            }
            else
            {
                isMovingpre = false;
            }
            nowIndex = simulateController.nowInRouteIndex;
            simulateController.IsBunkerMoving = true;
        }
        else if (aiController != null)
        {
            float ccc = 1.0f;
            moveSpeed = aiController.MoveSpeed * ccc;
            preMoveRotateSpeed = aiController.PreMoveRotateSpeed * ccc;
            postMoveRotateSpeed = aiController.PostMoveRotateSpeed * ccc;
            slideDuration = aiController.SlideDuration / ccc;
            dstBunker = aiController.CurBunker;
            srcBunker = aiController.SrcBunker;
            nowIndex = aiController.nowInRouteIndex;
            isMovingpre = false;
        }

        // Clears the pitch component so a follow camera starts from a level body.
        if (playerController != null && playerController.IsPlayerFollowCamera())
        {
            Vector3 playereulerAngle = playerController.gameObject.transform.eulerAngles;
            playereulerAngle.Set(0.0f, playereulerAngle.y, playereulerAngle.z);
            playerController.gameObject.transform.eulerAngles = playereulerAngle;
        }


        allTime = Time.time;
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // The team PVE rate multiplies whatever speed the controller branch set above.
            moveSpeed = moveSpeed * FRoleManager.Instance.bunkerRoutMoveSpeedRate;
        }
        // Clears the slide animation before OnPreMoveBegin computes the route and sets the move
        // animation parameters.
        controller.MyAnimator.SetInteger("SlideType", 0);
        OnPreMoveBegin();
    }


    public override void Init(FController newController)
    {
        controller = newController;
        
        FPlayerController playerController = newController as FPlayerController;
        FSimulateController simulateController = newController as FSimulateController;
        FOfflinePlayerAIController aiController = newController as FOfflinePlayerAIController;
        // Only these three controller kinds fetch the NavMeshAgent. It is turned off because this
        // mover positions the transform directly.
        if (playerController != null || simulateController != null || aiController != null)
        {
            navMeshAgent = controller.GetComponent<NavMeshAgent>();
            navMeshAgent.enabled = false;
        }

        IsInBuffMoveState = false;
        isBuffMoveEnd = false;
    }


    public void SetBunkerRouteInfo(FBunker bunker, FRoute bunkerRoute, FPlayerController.MoveDir moveDir, bool isBunkerMoving,Vector3 playerPos)
    {
    }

    /// <summary>
    /// Runs only the handler for the current phase. The player's camera is recalculated every
    /// frame, whatever the phase.
    /// </summary>
    public override void Update()
    {
        if (curMoveState == MoveState.MoveState_PreMoving)
        {
            UpdatePreMove();
        }
        else if (curMoveState == MoveState.MoveState_Moving)
        {
            UpdateMove();
        }
        else if (curMoveState == MoveState.MoveState_PostMoving)
        {
            UpdatePostMove();
        }
        FPlayerController player = (controller as FPlayerController);
        if (player != null)
        {
            player.CameraController.CalcCamera(player.CameraController.CurCameraRotation.x, player.CameraController.CurCameraRotation.y);
        }
    }

    public bool IsInMiddleRoad()
    {

        // For a player controller this reads the FPlayerController singleton, not the bound
        // controller.
        if(controller is FSimulateController)
        {
            FSimulateController simulate = (controller as FSimulateController);
            return simulate.IsBunkerMoving;
        }
        else if( controller is FPlayerController)
        {
           return FPlayerController.Instance.IsBunkerMoving;
        }
        return false;
    }

    public override void Stop()
    {
        // Resets state and animation without moving the controller. If it stops mid-segment, the
        // lower node index is stored so a later Start can resume from it.
        curMoveState = MoveState.MoveState_UnMoving;

        if (navMeshAgent.enabled == true)
        {
            navMeshAgent.Stop();
        }
        navMeshAgent.enabled = false;
        slideType = -1;
        slideDir = (int)FPlayerController.MoveDir.MoveDir_None;
        controller.MyAnimator.SetBool("IsSwitchBunker", false);
        controller.MyAnimator.SetInteger("SlideType", slideType);
        controller.MyAnimator.SetInteger("SlideDir", slideDir);
        if (IsInMiddleRoad() == true)
        {
            controller.nowInRouteIndex = GetNowLeftIndex();
        }
        // isBuffMoveEnd is true only when a buff move is interrupted under the new move mode.
        // Every other stop clears it.
        if(IsInBuffMoveState == true && FPVPManger.Instance.IsNewMove())
        {
            isBuffMoveEnd = true;
        }
        else
        {
            isBuffMoveEnd = false;
        }
        IsInBuffMoveState = false;
    }


    /// <summary>
    /// Returns the lower index of the current segment, whatever the direction. For example,
    /// nowIndex 4 and nowNextIndex 3 return 3, and so do 3 and 4.
    /// </summary>
    public int GetNowLeftIndex()
    {
        if (nowIndex < nowNextIndex)
        {
            return nowIndex;
        }
        return nowNextIndex;
    }

    private int GetSlideDir()
    {
        FPlayerController playerController = controller as FPlayerController;
        FSimulateController simulateController = controller as FSimulateController;
        FOfflinePlayerAIController aiController = controller as FOfflinePlayerAIController;
        if (playerController != null)
        {
            return (int)playerController.CurBunkerMoveDir;
        }
        else if (simulateController != null)
        {
            return (int)simulateController.CurBunkerMoveDir;
        }
        else if (aiController != null)
        {
            return (int)aiController.CurMoveDir;
        }
        // A controller of any other kind logs an error and gets direction 0.
        FDebug.LogError("Invalid controller=" + controller);
        return 0;
    }

    /// <summary>
    /// Starts the arrival slide near the end of the last segment. It plays the cover sound, reads
    /// the slide direction from the controller and picks the slide animation type.
    /// </summary>
    private void OnSlideBegin()
    {
        if (controller.MyPawn != null)
        {
            controller.MyPawn.PlayerCoverSound(true);
        }
        controller.MyAnimator.SetBool("IsSwitchBunker", false);
        controller.MyAnimator.SetBool("IsStandUp", false);
        slideDir = GetSlideDir();
        controller.MyAnimator.SetInteger("SlideDir", slideDir);

        // In PVP the type depends on the weapon: 0 for a launcher and 1 otherwise. With no weapon
        // manager or weapon, slideType keeps its value.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (controller.MyWeaponManager != null && controller.MyWeaponManager.currentWeapon != null)
            {
                if (controller.MyWeaponManager.currentWeapon.weaponType == (int)EWeaponType.EWeaponType_Launcher)
                {
                    slideType = 0;
                }
                else
                {
                    slideType = 1;
                }
            }
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so it gives 0 to 9. Eight of
            // the ten values pick type 0, which makes type 0 the choice 80% of the time.
            int randomslideType = Random.Range(0, 10);
            if (randomslideType < 8)
            {
                slideType = 0;
            }
            else
            {
                slideType = 1;
            }
        }
       
        controller.MyAnimator.SetInteger("SlideType", slideType);

        FPlayerController player = (controller as FPlayerController);
        if (player != null)
        {
            player.ResetBunker();
        }
    }

    /// <summary>
    /// Returns null when the route list is missing or the index is outside it. Callers use null to
    /// detect the ends of the route.
    /// </summary>
    private FBunkerMoveNode GetMoveNodeByIndex(int index) {
        if (RoutList != null && index < RoutList.Count && index >= 0)
        {
            return RoutList[index];
        }
        return null;
    }

    /// <summary>
    /// Skips the rest of the route. Stop first resets the phase and animation, then the bunker is
    /// applied, and the position and route index are snapped to it.
    /// </summary>
    private void TransportToTarget(FBunker bunker) {

        Stop();
        FPlayerController playerController = controller as FPlayerController;
        FSimulateController simulateController = controller as FSimulateController;
        if (playerController != null)
        {
            playerController.IsBunkerMoving = false;
            playerController.ApplyBunker(bunker, false , true);
            playerController.CurBunker = bunker;
           
        }
        if (simulateController != null)
        {
            simulateController.IsBunkerMoving = false;
            simulateController.ApplyBunker(bunker);
            simulateController.CurBunker = bunker;
        }
        controller.nowInRouteIndex = bunker.IndexInRoutMgr;
        controller.gameObject.transform.position = bunker.gameObject.transform.position;
    }


    /// <summary>
    /// Ends the move before any rotation or travel. It only clears the phase and the IsBunkerMoving
    /// flags; animator parameters are not touched.
    /// </summary>
    public void PreMoveCancle() {
        curMoveState = MoveState.MoveState_UnMoving;
        FPlayerController playerController = controller as FPlayerController;
        FSimulateController simulateController = controller as FSimulateController;
        
        if (playerController != null)
        {
            playerController.IsBunkerMoving = false;
        }
        if (simulateController != null)
        {
            simulateController.IsBunkerMoving = false;
        }
        
    }
    private void OnPreMoveBegin()
    {
        
        curMoveState = MoveState.MoveState_PreMoving;
        
        // The route and target come from the destination bunker. With no dstBunker, nowRout and
        // targetIndex keep whatever values they had before.
        if (dstBunker != null) {
            nowRout = dstBunker.bunkerRouteList;
            targetIndex = dstBunker.IndexInRoutMgr;
        }

        if (nowRout != null)
        {

            RoutList = nowRout.RoutList;
        }

        isPostiveMove = nowIndex < targetIndex;

        if (!isMovingpre && nowIndex == targetIndex)
        {
            PreMoveCancle();
            return;
        }
        // Stop stored the lower node of the interrupted segment, for example 3 for segment 3–4.
        // Going backward, the node being left is therefore 4, so nowIndex becomes 4 and
        // nowNextIndex becomes 3.
        if (isMovingpre && !isPostiveMove)
        {
            nowIndex++;
        }
        if (isPostiveMove)
        {
            nowNextIndex = nowIndex + 1;
        }
        else
        {
            nowNextIndex = nowIndex - 1;
        }

        FBunkerMoveNode nextNode = GetMoveNodeByIndex(nowNextIndex);
        FBunkerMoveNode nowNode = GetMoveNodeByIndex(nowIndex);
        // If either end of the first segment is outside the route, the controller is teleported to
        // dstBunker, or to srcBunker if there is no destination.
        if (nextNode == null || nowNode == null) {
            if (dstBunker != null) {
                TransportToTarget(dstBunker);
                Stop();
            } else if (srcBunker != null) {
                TransportToTarget(srcBunker);
                Stop();
            }
            return;
        }
        moveDirection = nextNode.NodeTransform.position - controller.gameObject.transform.position;
        moveDirection = moveDirection.normalized;
        moveDestination = nextNode.NodeTransform.position;
        moveStartPoint = controller.gameObject.transform.position;
        realmoveSpeed = GetSpeed();
        slideType = -1;
        slideDir = (int)FPlayerController.MoveDir.MoveDir_None;
        // The move runs with the weapon in the hand chosen by SwitchHand(true). OnPostMoveEnd
        // picks the hand again from the bunker side.
        controller.MyWeaponManager.SwitchHand(true);
        controller.MyAnimator.SetBool("IsSwitchBunker", true);
        controller.MyAnimator.SetInteger("SlideType", slideType);
        controller.MyAnimator.SetInteger("SlideDir", slideDir);
        Vector3 dir = nextNode.NodeTransform.position - controller.gameObject.transform.position;
        // A zero direction skips the yaw setup, so the rotation phase runs toward the yaw left
        // from a previous move.
        if (dir != Vector3.zero)
        {
            Quaternion rotation = Quaternion.LookRotation(dir);
            moveDesiredYaw = rotation.eulerAngles.y;
            moveDesiredYaw = FMathTools.NormalAngel(moveDesiredYaw);
            moveCurYaw = controller.transform.eulerAngles.y;
            // Keeps the turn at 180 degrees or less. For example, current 350 and desired 10 gives
            // a difference of -340, so desired becomes 370 and the rotation goes +20.
            if (moveDesiredYaw > moveCurYaw)
            {
                if (moveDesiredYaw - moveCurYaw > 180)
                {
                    moveDesiredYaw -= 360;
                }
            }
            else
            {
                if (moveDesiredYaw - moveCurYaw < -180)
                {
                    moveDesiredYaw += 360;
                }
            }
            // Only non-simulate controllers outside team PVE report the move through SendMove.
            // Team PVE players report in OnPreMoveEnd instead.
            if (!(controller is FSimulateController) && FGlobalMiscData.Instance.IsTeamPVEMode() == false)
            {
                SendMove();
            }

            if (null != srcBunker)
            {
                srcBunker.InBunkerPawn = null;
            }
            isMoveInpre = false;
            // A simulate controller under the new move mode times its rotation to the server's
            // preRotatetime. It compares its position with the server's preMovePostion to decide
            // whether it should start moving early.
            if (FPVPManger.Instance.IsNewMove() && controller is FSimulateController && FGlobalMiscData.Instance.IsTeamPVEMode() == false)
            {
                FSimulateController simcon = controller as FSimulateController;
                if (simcon != null)
                {
                    if (IsInBuffMoveState == true)
                    {
                        preMoveRotateSpeed = simcon.PreMoveRotateSpeed;
                    }
                    else if (simcon.moveInfo != null)
                    {

                        // The rotation speed is chosen so the turn takes exactly preRotatetime.
                        // For example, 90 degrees in 0.5 s gives 180 degrees per second.
                        preMoveRotateSpeed = GetRotionSpeed(moveCurYaw, moveDesiredYaw, simcon.moveInfo.preRotatetime);
                        preMoveStartLeaveTime = simcon.moveInfo.preRotatetime;

                        int lefNodeIndex = nowIndex;
                        if (lefNodeIndex > nowNextIndex)
                        {
                            lefNodeIndex = nowNextIndex;
                        }
                        float preDis = FBunkerRouteDataManager.GetNodeNativeDis(nowRout, lefNodeIndex, controller.transform.position, simcon.moveInfo.LeftPostiveIndex, simcon.moveInfo.preMovePostion);
                        isMoveInpre = false;
                        if (Mathf.Abs(preDis) > 0.1f)
                        {
                            bool disdirleft = preDis > 0.0f;
                            preDis = Mathf.Abs(preDis);
                            // When the sign of the offset matches the direction of travel, the
                            // controller moves during the rotation at 1.2x speed. Example:
                            // preRotatetime 0.5, offset 0.6 and speed 2×1.2 = 2.4 give 0.5 − 0.25
                            // = 0.25 s before translation begins.
                            if (disdirleft == isPostiveMove)
                            {
                                isMoveInpre = true;
                                realmoveSpeed *= 1.2f;
                                preMoveStartLeaveTime -= preDis / realmoveSpeed;
                            }
                        }

                    }
                  
                }
            }
        }
    }
    private void UpdatePreMove() {
        // The rotation always runs. Once the yaw is reached, OnPreMoveEnd switches the phase to
        // Moving.
        UpdateRotation(new MoveStateSwitchCallback(OnPreMoveEnd), preMoveRotateSpeed);

        // Simulate controllers under the new move mode can translate during the rotation, either
        // after the early-start countdown or at once while in a buff move.
        if (controller is FSimulateController  && FPVPManger.Instance.IsNewMove())
        {
            if (isMoveInpre == true)
            {
                preMoveStartLeaveTime -= Time.deltaTime;
                if (preMoveStartLeaveTime <= 0.0f)
                {
                    UpdateMove();
                }
                
            }
            else if(IsInBuffMoveState == true)
            {
                UpdateMove();
            }
        }
    }
    private void OnPreMoveEnd()
    {
        // Starts timing the travel phase and tells the AI that the player has begun moving.
        curMoveState = MoveState.MoveState_Moving;
        FPlayerController player = (controller as FPlayerController);
        if (player != null)
        {
            player.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_MoveStart);
        }
        realcastTime = Time.time;

        // The team PVE player reports the move start here, with the fraction of the route already
        // covered sent as a whole percent.
        if (controller is FPlayerController && controller.actionSender!=null && FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            int curBunkerId = FMatchMapMgr.GetWidgetID(srcBunker.gameObject);
            int dstBunkerId = FMatchMapMgr.GetWidgetID(dstBunker.gameObject);
            float disPercent =  GetDisPercent(srcBunker, dstBunker) * 100;
            controller.actionSender.SendSwitchCoverStartStart(dstBunkerId, 0, 0, curBunkerId, (int)(disPercent), 0, 0);
        }
        if (FPVPManger.Instance.IsNewMove() && controller is FSimulateController && FGlobalMiscData.Instance.IsTeamPVEMode() == false)
        {
            FSimulateController simcon = controller as FSimulateController;
            if (simcon != null && simcon.moveInfo != null)
            {
            
                if (IsInBuffMoveState == true)
                {
                    moveChangeInRunTime = 0;
                    realmoveSpeed = GetSpeed();
                }
                else
                {
                    int rightInd = nowIndex;
                    if (rightInd > nowNextIndex)
                    {
                        rightInd = nowNextIndex;
                    }
                    float nowDis = FBunkerRouteDataManager.GetNodeNativeDis(nowRout, rightInd, controller.transform.position, simcon.moveInfo.LeftPostiveIndex, simcon.moveInfo.preMovePostion);
                    moveChangeInRunTime = 0;
                    realmoveSpeed = GetSpeed();
                    if (Mathf.Abs(nowDis) > 0.1f)
                    {
                        bool disdirleft = nowDis > 0.0f;
                        nowDis = Mathf.Abs(nowDis);
                       

                        // An offset in the direction of travel raises the speed by 20%; one the
                        // other way lowers it by 20%. The run lasts nowDis/(0.2·speed), so the
                        // 0.2·speed difference closes exactly nowDis. For example, speed 2 and
                        // offset 0.4 give 1 s at 2.4 or at 1.6.
                        if (disdirleft == isPostiveMove)
                        {
                            realmoveSpeed = 1.2f * GetSpeed();
                        }
                        else
                        {
                            realmoveSpeed = 0.8f * GetSpeed();
                        }
                        moveChangeInRunTime = nowDis/(0.2f*GetSpeed());
                    }
                }
            }
        }
    }

    private void UpdateMove()
    {
        Vector3 backDir = new Vector3();
        Vector3 curPos = new Vector3();
        float Distance = 0;
        Vector3 prePosition = new Vector3();
        // A per-second offset stepped with Time.deltaTime. The segment counts as done when the
        // distance from moveStartPoint reaches the segment length, not when the position equals
        // the destination.
        Vector3 moveOffset = moveDirection * realmoveSpeed;
        float allOffsetLen = moveOffset.magnitude;
        curPos = controller.gameObject.transform.position + moveOffset * Time.deltaTime;
        prePosition = controller.gameObject.transform.position; 
        // The horizontal distance left to moveDestination. It decides when the slide starts.
        backDir = curPos - moveDestination;
        backDir.y = 0.0f;
        Distance = (moveDestination - moveStartPoint).magnitude;
        Vector3 curToStart = curPos - moveStartPoint;
        if (allOffsetLen <= 0.1f)//动不了了
        {
            if (nowNextIndex != targetIndex)
            {
                OnReachBunkerRouteNode();
                return;
            }
            else
            {
                OnPostMoveBegin();
            }
        }
#region newbuffsimulate
        if (FPVPManger.Instance.IsNewMove())
        {
            // When the catch-up time runs out, the normal route speed comes back.
            if (controller is FSimulateController && moveChangeInRunTime > 0)
            {
                moveChangeInRunTime -= Time.deltaTime;
                if(moveChangeInRunTime < 0)
                {
                    realmoveSpeed = GetSpeed();
                }
            }
            // The buff move ends when its timer expires or this step crosses the pause position.
            // An early end snaps to pause position; an expired timer keeps the stepped position.
            if (controller is FSimulateController && IsInBuffMoveState == true)
            {
                buffMoveLeaveTime -= Time.deltaTime;
                if (buffMoveLeaveTime <= 0.0f || IsPastBuffMoveTarget(prePosition,  curPos) == true)
                {
                    FSimulateController simcon = controller as FSimulateController;
                    if (simcon == null)
                    {
                        FDebug.LogError("simcon is null");
                        return;
                    }
                    int perLeftIndex = nowIndex;
                    if (perLeftIndex > nowNextIndex)
                    {
                        perLeftIndex = nowNextIndex;
                    }
                    Vector3 leftBunkerPos = nowRout.RoutList[perLeftIndex].NodeTransform.position;

                    float perTarDis = Vector3.Distance(leftBunkerPos, simcon.pauseMoveInfo.pos);
                    float perThisDis = Vector3.Distance(leftBunkerPos, simcon.transform.position);
                    



                    simcon.LeaveBuffMoveStateDeal();
                    if (buffMoveLeaveTime > 0)
                    {
                        controller.gameObject.transform.position = simcon.pauseMoveInfo.pos;
                    }
                    else
                    {
                        controller.gameObject.transform.position = curPos;
                    }

                    return;
                }
            }
        }
#endregion

        //PostMove
        if (nowNextIndex == targetIndex)
        {
            // The slide starts once the remaining distance is less than what is covered in
            // slideDuration. For example, speed 2 and duration 0.5 start it within 1 unit, and
            // slideType < 0 keeps it from starting twice.
            if (backDir.magnitude < realmoveSpeed * slideDuration && slideType < 0)
            {
                OnSlideBegin();
            }
            // Arrival on the final segment snaps to the node, turns realcastTime into the elapsed
            // time and starts the post-move rotation.
            if (curToStart.magnitude >= Distance)
            {
                controller.gameObject.transform.position = moveDestination;
                realcastTime = Time.time - realcastTime;
                
                OnPostMoveBegin();
            }
            else
            {
                controller.gameObject.transform.position = curPos;
            }
        }
        else
        {
            if (curToStart.magnitude >= Distance)
            {
                // Passing an intermediate node moves to the next segment. If no node lies beyond
                // it, that node becomes the target so the next frame treats the segment as final.
                OnReachBunkerRouteNode();
                if (IsHaveNextRouteNode() == false)
                {
                    targetIndex = nowNextIndex;
                }

            }
            // The stepped position is kept even past the node, so the overshoot carries into the
            // next segment.
            controller.gameObject.transform.position = curPos;
        }
    }
    /// <summary>
    /// Starts the post-move phase: the controller turns to the destination bunker's PlayerYaw, with
    /// the same 180-degree wrap used in pre-move.
    /// </summary>
    private void OnPostMoveBegin()
    {
        curMoveState = MoveState.MoveState_PostMoving;

        FPlayerController player = (controller as FPlayerController);
       
        // Only a team PVE player with an action sender reports the end of the cover switch here.
        if (null != controller.actionSender 
            &&player!=null && FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            int curBunkerId = FMatchMapMgr.GetWidgetID(dstBunker.gameObject);
            controller.actionSender.SendSwitchCoverEnd(curBunkerId);
        }
        
        if (controller.gameObject.activeSelf == true && navMeshAgent.enabled == true)
        {
            navMeshAgent.Stop();
        }
        navMeshAgent.enabled = false;
        controller.MyAnimator.SetBool("IsStandUp", false);
        moveDesiredYaw = dstBunker.PlayerYaw;
        moveDesiredYaw = FMathTools.NormalAngel(moveDesiredYaw);
        moveCurYaw = controller.transform.eulerAngles.y;
        if (moveDesiredYaw > moveCurYaw)
        {
            if (moveDesiredYaw - moveCurYaw > 180)
            {
                moveDesiredYaw -= 360;
            }
        }
        else
        {
            if (moveDesiredYaw - moveCurYaw < -180)
            {
                moveDesiredYaw += 360;
            }
        }
        if (player != null)
        {
            player.ResetBunker();
        }
    }

    private void UpdatePostMove()
    {
        // Rotates at postMoveRotateSpeed, and OnPostMoveEnd runs once the bunker yaw is reached.
        UpdateRotation(new MoveStateSwitchCallback(OnPostMoveEnd), postMoveRotateSpeed);
    }


    /// <summary>
    /// Finishes the move: it clears the slide animation, sets the weapon hand from the bunker side,
    /// fires the route-mover-end event and records targetIndex as the controller's route node.
    /// </summary>
    private void OnPostMoveEnd()
    {
        curMoveState = MoveState.MoveState_UnMoving;
        slideType = -1;
        slideDir = (int)FPlayerController.MoveDir.MoveDir_None;
        controller.MyAnimator.SetBool("IsSwitchBunker", false);
        controller.MyAnimator.SetInteger("SlideType", slideType);
        controller.MyAnimator.SetInteger("SlideDir", slideDir);
        if (dstBunker.BunkerSideType == (int)FBunker.SideType.SideType_Left)
        {
            controller.MyWeaponManager.SwitchHand(true);
        }
        else if (dstBunker.BunkerSideType == (int)FBunker.SideType.SideType_Right)
        {
            controller.MyWeaponManager.SwitchHand(false);
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.BASIC_ON_BUNKER_ROUTE_MOVER_END, null ,null );

        FPlayerController player = (controller as FPlayerController);
        if (player != null)
        {
            OnBunkerRouteMoverEnd(player);
        }

        FSimulateController simulateController = controller as FSimulateController;
        if (simulateController != null)
        {
            simulateController.IsBunkerMoving = false;
        }

        // allTime becomes the duration from Start to now.
        allTime = Time.time - allTime;
        controller.nowInRouteIndex = targetIndex;
        isBuffMoveEnd = false;
        IsInBuffMoveState = false;

        // Vehicle bunkers also take in the controller; every bunker records the pawn as its
        // occupant.
        if (dstBunker.IsVehicleBunker){
            dstBunker.EnterBunkerVehicle(controller);
        }

        dstBunker.InBunkerPawn = controller.MyPawn;
       
    }




   

    /// <summary>
    /// Runs the player-specific end steps: it notifies the AI, clears the moving flag, refreshes
    /// the bunker buttons, notifies the player of the new bunker and stores the route index.
    /// </summary>
    public void OnBunkerRouteMoverEnd(FPlayerController playerController)
    {
        playerController.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_MoveEnd);
        playerController.IsBunkerMoving = false;
        playerController.RefreshBunkerButtonVisbile();
        playerController.OnPlayerMoveEndInBunker(dstBunker);

        playerController.nowInRouteIndex = targetIndex;
    }

    /// <summary>
    /// Returns the absolute yaw difference divided by speed. For example, from 10 to 100 at 180
    /// degrees per second gives 0.5 s.
    /// </summary>
    public float GetRotionTime(float from, float to, float rotateSpeed)
    {
        if (to > from)
        {
            return (to - from) / rotateSpeed;
        }else {
           return  (from - to) / rotateSpeed;
        }
    }

    /// <summary>
    /// The inverse of GetRotionTime: the absolute yaw difference divided by the time. For example,
    /// 90 degrees in 0.5 s gives 180.
    /// </summary>
    public float GetRotionSpeed(float from, float to, float rotateTime)
    {
        if (to > from)
        {
            return (to - from) / rotateTime;
        }
        else
        {
            return (from - to) / rotateTime;
        }
    }


    /// <summary>
    /// Steps moveCurYaw toward moveDesiredYaw by rotateSpeed·deltaTime, clamps at the target and
    /// calls the callback on the frame the target is reached. Equal yaws take the second branch and
    /// finish at once.
    /// </summary>
    private void UpdateRotation(MoveStateSwitchCallback callback, float rotateSpeed)
    {
        bool isYawOver = false;
        float curYaw = moveCurYaw;
        if (moveDesiredYaw - curYaw > 0)
        {
            curYaw += rotateSpeed * Time.deltaTime;
            if (curYaw > moveDesiredYaw)
            {
                curYaw = moveDesiredYaw;
                isYawOver = true;
            }
        }
        else
        {
            curYaw -= rotateSpeed * Time.deltaTime;
            if (curYaw < moveDesiredYaw)
            {
                curYaw = moveDesiredYaw;
                isYawOver = true;
            }
        }
        moveCurYaw = curYaw;
        Vector3 eulerAngle = controller.transform.eulerAngles;
        eulerAngle.y = curYaw;
        controller.transform.eulerAngles = eulerAngle;

        if (isYawOver)
        {
            callback();
        }
    }

    /// <summary>
    /// Tells whether the route has a node one step beyond nowNextIndex in the direction of travel,
    /// within 0 to RoutList.Count−1.
    /// </summary>
    private bool IsHaveNextRouteNode() {

        int newIndex;
        if (isPostiveMove)
        {
            newIndex = nowNextIndex + 1;
        }
        else {
            newIndex = nowNextIndex - 1;
        }
        if (newIndex < 0)
        {
            return false;
        }
        else if (newIndex >= RoutList.Count)
        {
            return false;
        }
        return true;
    }

    private void OnReachBunkerRouteNode()
    {
        // Takes the reached node as the new starting node, steps nowNextIndex onward and falls
        // back to targetIndex if that node does not exist.
        nowIndex = nowNextIndex;
        OnNextNode();
        FBunkerMoveNode nextNode = GetMoveNodeByIndex(nowNextIndex);
        if (nextNode == null) {
            nowNextIndex = targetIndex;
            nextNode = GetMoveNodeByIndex(nowNextIndex);
        }
        if (nextNode != null)
        {
            moveDirection = nextNode.NodeTransform.position - controller.gameObject.transform.position;
            moveDirection = moveDirection.normalized;
            moveDestination = nextNode.NodeTransform.position;
        }
        
        moveStartPoint = controller.gameObject.transform.position;
        // Faces the new segment, then clears pitch and roll so only yaw remains.
        controller.gameObject.transform.forward = moveDirection;

        Vector3 eulerAngle = controller.gameObject.transform.eulerAngles;
        eulerAngle.x = 0;
        eulerAngle.z = 0;
        controller.gameObject.transform.eulerAngles = eulerAngle;


    }

    public bool IsPreMove()
    {
        return curMoveState == MoveState.MoveState_PreMoving;
    }
    public bool IsPostMove()
    {
        return curMoveState == MoveState.MoveState_PostMoving;
    }

    /// <summary>
    /// Returns the fraction of the owning bunker's route length covered, inverted for backward
    /// travel. Example: bunker at index 3, start node 5, node distances 2 and 3, controller 1 from
    /// node 5, distanceInRoutMgr 12 gives (2+3+1)/12 = 0.5.
    /// </summary>
    public float GetDisPercent(FBunker srcBunker, FBunker dstBunker)
    {
        int startNodeIndex = nowIndex;
        if (!isPostiveMove)
        {
            startNodeIndex -= 1;
        }
        FBunkerMoveNode startNode = GetMoveNodeByIndex(startNodeIndex);
        if (startNode == null)
        {
            return 0;
        }
        FBunker bunker = startNode.OwnedBunker;
        if (bunker == null)
        {
            return 0;
        }
        float dis = 0;
        for (int i = bunker.IndexInRoutMgr; i < startNodeIndex; i ++)
        {
            FBunkerMoveNode moveNode = GetMoveNodeByIndex(i);
            if (moveNode != null)
            {
                dis += moveNode.Distance;
            }
        }
        dis += (startNode.NodeTransform.position - controller.gameObject.transform.position).magnitude;
        float disPercent = dis / bunker.distanceInRoutMgr;
        // Capped at 1 so positions past the bunker's length still report 100%.
        if (disPercent > 1)
        {
            disPercent = 1;
        }
        if (isPostiveMove)
        {
            return disPercent;
        }
        else
        {
            return 1 - disPercent;
        }
    }

    /// <summary>
    /// In team PVE the speed is scaled so the route between two bunkers takes as long as the
    /// straight line between them. Example: straight distance 6 at moveSpeed 2 takes 3 s, so a
    /// route distance of 9 gives 3 units per second.
    /// </summary>
    public float GetSpeed()
    {

        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            if (FGlobalMiscData.Instance.IsDisableAmendTeamPVEMoveSpeeed)
            {
                return moveSpeed;
            }
            FBunkerMoveNode startNode = GetMoveNodeByIndex(nowIndex);
            if (startNode == null)
            {
                return moveSpeed;
            }
            FBunker bunker = startNode.OwnedBunker;
            if (bunker == null)
            {
                return moveSpeed;
            }
            GameObject endNode;
            if (isPostiveMove)
            {
                endNode = bunker.RightBunker;
            }
            else {
                // Going backward, the segment runs from the left neighbour to this bunker, and the
                // route length of the left bunker is used.
                endNode = bunker.gameObject;
                if (bunker.LeftBunker != null)
                {
                    bunker = bunker.LeftBunker.GetComponent<FBunker>();
                }
                else {
                    return moveSpeed;
                }
            }

            if (bunker == null || endNode == null)
            {
                return moveSpeed;
            }
            float moveDis = (endNode.transform.position - bunker.gameObject.transform.position).magnitude;
            float time = moveDis / moveSpeed;
            cacuTime = time;
            if (time > 0)
            {
                return bunker.distanceInRoutMgr / time;
            }
        }
        return moveSpeed;
    }

    /// <summary>
    /// The distance covered during a slide. For example, speed 2 and slideDuration 0.5 give 1.
    /// </summary>
    public float GetSliderDis() {
        return GetSpeed() * slideDuration;
    }
    /// <summary>
    /// Steps nowNextIndex one node in the direction of travel and clamps it to 0 through
    /// RoutList.Count−1.
    /// </summary>
    public void OnNextNode()
    {
        if (isPostiveMove)
        {
            nowNextIndex += 1;
        }
        else
        {
            nowNextIndex -= 1;
        }
        if (nowNextIndex < 0)
        {
            nowNextIndex = 0;
        }
        if (nowNextIndex >= RoutList.Count)
        {
            nowNextIndex = RoutList.Count - 1;
        }
    }
    /// <summary>
    /// Tells whether going from from to to counts as rightward. A span from 0 or below to maxCount
    /// or above is read the opposite way. For example, 2 to 5 with maxCount 10 is true, 0 to 5 with
    /// maxCount 5 is false, and equal indices are true.
    /// </summary>
    public bool IsRightByIndex(int from , int to , int maxCount)
    {
        bool dirright = true;
        if (to < from)
        {
            dirright = false;
            if (to <= 0 && from >= maxCount)
            {
                dirright = true;;
            }
        }
        else if (to > from)
        {
            dirright = true;
            if (from <= 0 && to >= maxCount)
            {
                dirright = false; ;
            }
        }
        return dirright;
    }
    /// <summary>
    /// Sums the node Distance values from the lower index up to, but not including, the higher one,
    /// in either argument order. For example, 4 to 2 adds nodes 2 and 3; out-of-range ids are
    /// skipped.
    /// </summary>
    public float GetDisByIndex(FBunkerMoveNodeList routelist , int from , int to)
    {
        if (from > to)
        {
            int tmp = from;
            from = to;
            to = tmp; 
        }
        float totalLen = 0;
        for (int id = from; id < to; id++)
        {
           if (id >= 0 &id < routelist.RoutList.Count) 
           {
               totalLen += routelist.RoutList[id].Distance;
           }
        }
        return totalLen;
    }

    private void SendMove()
    {
        // The pre-rotation time is estimated from the current and desired yaw.
        float rotateTime = GetRotionTime(moveCurYaw, moveDesiredYaw, preMoveRotateSpeed);
        Vector3 curForward = controller.transform.forward;
        // The post-rotation time is estimated from the heading of the last segment into
        // targetIndex. The transform's forward is set briefly to read that yaw, then restored.
        int preIndex = targetIndex - 1;
        
        if (!isPostiveMove)
        {
            preIndex = targetIndex + 1;
        }
        // Nothing is sent when the segment before the target lies outside the route.
        if (preIndex < 0 || preIndex >= nowRout.RoutList.Count)
        {
            return;
        }
        Vector3 dstForward = nowRout.RoutList[targetIndex].NodeTransform.position - nowRout.RoutList[preIndex].NodeTransform.position;
        dstForward = dstForward.normalized;
        controller.transform.forward = dstForward;
        float moveDesiredYaw1 = controller.transform.eulerAngles.y;
        controller.transform.forward = curForward;

        float moveDesiredYaw2 = dstBunker.PlayerYaw;

        float moveCurYaw2 = moveDesiredYaw1;
        float rotationTime2 = GetRotionTime(moveCurYaw2, moveDesiredYaw2, postMoveRotateSpeed);

        int leftIndex = nowIndex;
        if (leftIndex > nowNextIndex)
        {
            leftIndex = nowNextIndex;
        }


        if (controller.actionSender != null)
        {
               
            controller.actionSender.SendSwitchCoverStartStart(dstBunker.GetWidgetID(),
            rotateTime, rotationTime2, srcBunker.GetWidgetID(),(int)(GetDisPercent(srcBunker, dstBunker) * 100), GetMoveTime(), leftIndex );
        }
    }

    /// <summary>
    /// Estimates the travel time in milliseconds: the distance to nowNextIndex plus the node
    /// Distance values up to the target, divided by moveSpeed. Example: 1 + 3 + 4 at speed 2 gives
    /// 4000.
    /// </summary>
    public uint GetMoveTime()
    {
        float time = 0;
        int startIndex = 1;
        int startNodeIndex = nowNextIndex;
        if (nowRout != null && nowRout.RoutList.Count > nowNextIndex)
        {
            time += (controller.transform.position - nowRout.RoutList[nowNextIndex].NodeTransform.position).magnitude;
        }
        if (!isPostiveMove)
        {
            startIndex = -1;
            startNodeIndex = nowNextIndex - 1;
        }
        // Going backward, the walk starts one node below nowNextIndex. The extra add after the
        // loop counts the segment that begins at the target node.
        if (nowNextIndex != targetIndex)
        {
            do
            {
                if (nowRout != null && nowRout.RoutList.Count > startNodeIndex)
                {
                    time += nowRout.RoutList[startNodeIndex].Distance;
                }
                if (startNodeIndex == targetIndex)
                {
                    break;
                }
                startNodeIndex += startIndex;
            } while (startNodeIndex != targetIndex && startNodeIndex >= 0);
           
            if (!isPostiveMove)
            {
                if (startNodeIndex >= 0 && nowRout != null && nowRout.RoutList.Count > startNodeIndex)
                {
                    time += nowRout.RoutList[startNodeIndex].Distance;
                }
            }
        }
       
       
        return (uint)(time / moveSpeed * 1000);
    }

    /// <summary>
    /// A buff move is only worth starting when the simulate controller is at least 0.1 units from
    /// its pause position.
    /// </summary>
    public bool IsCanEnterBuffMoveState()
    {
        FSimulateController simcon = controller as FSimulateController;
        if (simcon == null)
        {
            FDebug.LogError("simcon is null");
            return false;
        }
        

        if (Vector3.Distance(simcon.transform.position, simcon.pauseMoveInfo.pos ) < 0.1f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts a timed buff move toward the pause position. It works out which segment that position
    /// lies on and which way it lies, sets the controller's source and current bunkers to match,
    /// and restarts its move state as a bunker route move.
    /// </summary>
    public void EnterBuffMoveState()
    {
        IsInBuffMoveState = true;
        buffMoveLeaveTime = FPVPManger.Instance.buffmoveTime;

        FSimulateController simcon = controller as FSimulateController;
        if (simcon == null)
        {
            FDebug.LogError("simcon is null");
            return;
        }
        int perLeftIndex = nowIndex;
        if (perLeftIndex > nowNextIndex)
        {
            perLeftIndex = nowNextIndex;
        }
        // While moving, the current lower node is written back to the controller; otherwise the
        // controller's stored index is used.
        if (simcon.IsBunkerMoving)
        {
           simcon.nowInRouteIndex = perLeftIndex;
        }
        else
        {
            perLeftIndex = simcon.nowInRouteIndex;
        }

        int pauseLeftIndex = simcon.pauseMoveInfo.nowRouteIndex;
        if (pauseLeftIndex > simcon.pauseMoveInfo.nowNextRouteIndex)
        {
            pauseLeftIndex = simcon.pauseMoveInfo.nowNextRouteIndex;
        }



        bool isLeftIndexPostive = true;
        // On the same segment, the pause position lies forward if it is farther from the lower
        // node than the controller. On different segments, the lower indices are compared.
        if (pauseLeftIndex == perLeftIndex)
        {
            Vector3 leftBunkerPos  = nowRout.RoutList[perLeftIndex].NodeTransform.position;

            float perTarDis = Vector3.Distance(leftBunkerPos, simcon.pauseMoveInfo.pos);
            float perThisDis = Vector3.Distance(leftBunkerPos, simcon.transform.position);
            isLeftIndexPostive = perThisDis < perTarDis;
        }
        else
        {
            isLeftIndexPostive = perLeftIndex < pauseLeftIndex;
        }


        
        simcon.SrcBunker = FBunkerRouteDataManager.GetBunkerByIndex(RoutList, pauseLeftIndex, false);
        simcon.CurBunker = FBunkerRouteDataManager.GetBunkerByIndex(RoutList, pauseLeftIndex, true);
        // Going backward, the source and current bunkers are swapped, so the move heads toward the
        // lower end.
        if (isLeftIndexPostive == false)
        {
            FBunker tmpBuker = simcon.SrcBunker;
            simcon.SrcBunker = simcon.CurBunker;
            simcon.CurBunker = tmpBuker;
        }
        
        if (simcon.myMoveState != null)
        {
            simcon.myMoveState.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerRouteMove);
            simcon.myMoveState.Start();
        }

    }

    /// <summary>
    /// Tells whether the step from frompos to toPos has reached or crossed the pause position. This
    /// only applies when both are on the same segment, and it is measured as the distance from that
    /// segment's lower node.
    /// </summary>
    public bool IsPastBuffMoveTarget(Vector3 frompos, Vector3 toPos)
    {
        int perLeftIndex = nowIndex;
        if (perLeftIndex > nowNextIndex)
        {
            perLeftIndex = nowNextIndex;
        }

        FSimulateController simcon = controller as FSimulateController;
        if (simcon == null)
        {
            FDebug.LogError("simcon is null");
            return false;
        }
        int pauseLeftIndex = simcon.pauseMoveInfo.nowRouteIndex;
        if (pauseLeftIndex > simcon.pauseMoveInfo.nowNextRouteIndex)
        {
            pauseLeftIndex = simcon.pauseMoveInfo.nowNextRouteIndex;
        }
        if (perLeftIndex != pauseLeftIndex)
        {
            return false;
        }
        if (perLeftIndex < 0 || perLeftIndex >= nowRout.RoutList.Count)
        {
            FDebug.LogError("leftIndex is OverFlow RouteList");
            return false;
        }
        Vector3 leftBunkerPos = nowRout.RoutList[perLeftIndex].NodeTransform.position;

        float perTarDis = Vector3.Distance(leftBunkerPos, simcon.pauseMoveInfo.pos);
        float perThisDis = Vector3.Distance(leftBunkerPos, frompos);
        float perlastThisDis = Vector3.Distance(leftBunkerPos, toPos);
        
        // Going forward, the pause position is passed once either point is at least as far from
        // the lower node as the pause position. Going backward, either point must be at most as
        // far.
        if (isPostiveMove)
        {
            if (perThisDis >= perTarDis)
            {
                return true;
            }
            if(perlastThisDis >= perTarDis)
            {
                return true;
            }
        }
        else
        {
            if (perThisDis <= perTarDis )
            {
                return true;
            }
            if (perlastThisDis <= perTarDis)
            {
                return true;
            }
        }
        return false;
    }


}
