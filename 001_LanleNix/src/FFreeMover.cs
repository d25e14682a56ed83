/*
 * Moves a character through its CharacterController each frame, combining a horizontal velocity
 * set from outside with a vertical speed driven by gravity and jumps. For characters not flagged
 * as simulated, new velocities and jumps are also passed to the FFreeMoveSender. Update respawns
 * characters far off in height, skips dead pawns, applies gravity and calls Move; side contact and
 * steep slopes adjust the vector. The returned collision flags feed the next frame's ground and
 * side checks. Landing is found in ApplyGravity and, for simulated characters, also by a raycast
 * in UpdateAnimator. Both clear the jump state on the pawn and animator and notify DesertStar.
 */
using UnityEngine;

/// <summary>
/// FFreeMover类
/// 控制自由移动
/// </summary>
public class FFreeMover : MonoBehaviour
{
    /// <summary>
    /// Downward acceleration in units per second squared; at 50 frames per second each frame
    /// removes 0.3 from verticalSpeed.
    /// </summary>
    private float gravity = 15;
    public float LateralSpeed = 3;
    [HideInInspector]
    public FController ownerController;
    private CharacterController charactorController;
    //移动速度
    private Vector3 moveVelocity;
    //垂直速度
    private float verticalSpeed;
    //碰撞标志
    private CollisionFlags collisionFlags;
    //跳起的起始时间
    private float jumpStartTime;
    //是否在跳？
    private bool isJumping = false;
    private bool isSimController = false;

    Vector3 hitNormal = Vector3.zero;
    Vector3 groundNormal = new Vector3(0f,1f,0f);
    public float slopeLimit = 46f;
    Transform myTransform;
    Vector3 jumpStartPosition;
    protected float fBufferJumpCmdTime = 0;
    public static bool DISABLE_FIX_BLOCK_IN_SLOPE = false;
    private float startJumpHeight;
    private float maxJumpHeight;

    void Awake()
    {
        myTransform = transform;
    }
    //开始
    void Start()
    {
        moveVelocity = Vector3.zero;
        verticalSpeed = 0;
        //获取角色控制器
		charactorController = GetComponentInChildren<CharacterController>();
        if (charactorController == null && ownerController != null)
        {
            charactorController = ownerController.GetComponentInChildren<CharacterController>();
            FDebug.LogError("GetComponent<CharacterController> return null!");
        }

        // With this start time ApplyGravity cannot report the character grounded for the first
        // 3.25 s, so gravity keeps acting during that span.
        jumpStartTime = Time.time + 3.0f;        //初始时设为3秒，防止按键跳跃时因其他原因无法跳跃的问题
        // True only when the owner is an FSimulateController; SetFreeMoveVelocity and Jump
        // overwrite it with the flag they are given.
        isSimController = ownerController as FSimulateController;
    }

    /// <summary>
    /// 设置人物移动的方向
    /// 服务器传过来的数据设置方向
    /// </summary>
    /// <param name="velocity"></param>
    public void SetFreeMoveVelocity(Vector3 newVelocity, bool bSimController)
    {
        isSimController = bSimController;
        moveVelocity = newVelocity;
        // Only characters not flagged as simulated report their velocity to the sender.
        if (!isSimController && ownerController.GetFreeMoverSender() != null)
        {
            ownerController.GetFreeMoverSender().SetLocalVelocity(moveVelocity);
        }
    }
    /// <summary>
    /// 跳起
    /// </summary>
    public void Jump(float jumpSpeed, bool bSimController)
    {
        // A second jump while airborne is not applied. Its server time is kept so UpdateAnimator
        // can replay it if landing comes within 0.15 of it.
        if (bSimController && isJumping)                        //客户端主控角色正处于跳跃状态时，又发出了跳跃消息
        {
            fBufferJumpCmdTime = FMatchTimerMgr.Instance.GetServerTime();
            return;
        }

        if (bSimController || (!bSimController && !isJumping)) //主控角色或非主控角色可正常跳跃
        {
            verticalSpeed = jumpSpeed;
            jumpStartTime = Time.time;
            isJumping = true;
            isSimController = bSimController;
            jumpStartPosition = transform.position;
            if (!isSimController && ownerController != null && ownerController.GetFreeMoverSender() != null)
            {
                ownerController.GetFreeMoverSender().SendJump();
            }

            startJumpHeight = myTransform.position.y;
            // maxJumpHeight starts at the take-off height and is raised in Update while the jump
            // lasts.
            maxJumpHeight = myTransform.position.y;

            if (ownerController != null && bSimController)
                ownerController.MyAnimator.SetBool("isJump", true);
            SetPawnJumpInfo(true, startJumpHeight);
        }
        else                                       //非主控角色正处于跳跃状态
        {
            FDebug.LogWarning("player is not on ground, can't jump!");
        }
    }

    /// <summary>
    /// A jumping character never counts as stopped; otherwise only a horizontal speed of 0.02 or
    /// less does.
    /// </summary>
    public bool IsStopped()
    {
        if (isJumping)
        {
            return false;
        }

        Vector3 justHV = moveVelocity;
        justHV.y = 0;
        return (justHV.magnitude <= 0.02f);
    }

    /// <summary>
    /// 根据moveVelecity和速度来进行移动
    /// </summary>
    void Update()
    {
        if (charactorController == null)
            return;
        // A position more than 10 units above or below y = 0 puts the character back at its spawn
        // point and skips movement for this frame.
        if (Mathf.Abs(transform.position.y) > 10.0f)
        {
            MoveToSpawnPoint();
            return;
        }

        if (ownerController.MyPawn != null && ownerController.MyPawn.isDead)
        {
            return;
        }

        bool ret = ApplyGravity();
        // When grounded and horizontal speed squared is under 0.01 (speed under 0.1), Move is
        // skipped entirely: (0.05, 0, 0.05) gives 0.005 and stays put.
        if(moveVelocity.x * moveVelocity.x + moveVelocity.z * moveVelocity.z < 0.01 && ret)
        {
            return;
        }
        Vector3 fixVelocity = moveVelocity;

        if(!DISABLE_FIX_BLOCK_IN_SLOPE && IsCollideSide())
        {
            // Side contact on the last frame adds 0.05 upward, lifting the character slightly
            // while it is pressed against a side.
            fixVelocity.y = verticalSpeed + 0.05f;
        }
        else
        {
            fixVelocity.y = verticalSpeed;
        }

        if (TooSteep())
           fixVelocity += hitNormal * 3.0f;

        // Move takes a displacement, hence the multiply by deltaTime; the flags it returns drive
        // IsGrounded and IsCollideSide on the next frame.
        collisionFlags = charactorController.Move(fixVelocity * Time.deltaTime);

        if (isJumping)
        {
            if(myTransform.position.y > maxJumpHeight)
            {
                maxJumpHeight = myTransform.position.y;
            }
        }
    }

    //应用重力
    bool ApplyGravity()
    {
        //判断角色控制器是否已经处于地面
        if (IsGrounded() && Time.time > jumpStartTime + 0.25f && !TooSteep())
        {
            verticalSpeed = 0;
            if (isJumping)
            {
                ownerController.MyAnimator.SetBool("isJump", false);
                this.SetPawnJumpInfo(false, this.startJumpHeight);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Standing),null);
                if(FGameManager.Instance != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerJumpEnd(jumpStartPosition, transform.position);
                }
            }
            isJumping = false;
            return true;
        }
        //没有在地面上

        //速度在重力下降
        verticalSpeed -= gravity * Time.deltaTime;
        if (isJumping)
            UpdateAnimator();
        return false;
    }

    bool MoveToSpawnPoint()
    {
        FDebug.LogError("invalid position=" + transform.position +",MoveToSpawnPoint=" + ownerController.GetSpawnPoint());
        transform.position = ownerController.GetSpawnPoint();
        return true;
    }
    bool IsGrounded()
    {
        if ((collisionFlags & CollisionFlags.Below) != 0)
        {
            return true;
        }
        // With the slope fix disabled, touching a side also counts as standing.
        if (DISABLE_FIX_BLOCK_IN_SLOPE && (collisionFlags & CollisionFlags.Sides) != 0)
        {
            return true;
        }
        return charactorController.isGrounded; 
    }

    bool IsCollideSide()
    {
        if ((collisionFlags & CollisionFlags.Sides) != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 跳跃下落时检测是否落地
    /// </summary>
    void UpdateAnimator()
    {      
        if (!isJumping || !isSimController) return;

        if (verticalSpeed > 0 || Time.time < jumpStartTime + 0.25f) //播表现ing或设置在地面上t过短是避免站立在地面上判h有问题
            return;

        RaycastHit hit;
        // A hit within 0.1 below the pivot during descent counts as landing; the ray reaches 5
        // units.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 5.0f) && Mathf.Abs(verticalSpeed) > 0)
        {
            float distanceToGround = hit.distance;
            if (distanceToGround < 0.1f)
            {
                if (ownerController != null)
                {
                    ownerController.MyAnimator.SetBool("isJump", false);
                }
                isJumping = false;
                this.SetPawnJumpInfo(false, this.startJumpHeight);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Standing),null);

                float nowTime = FMatchTimerMgr.Instance.GetServerTime();
                float jumpSpeed = 5.0f;
                if (FPlayerController.Instance != null)
                {
                    jumpSpeed = FPlayerController.Instance.jumpSpeed;
                }
                // Replays a jump buffered within 0.15 of this landing, using the player
                // controller's jump speed, or 5 when none exists.
                if (nowTime - fBufferJumpCmdTime < 0.15f)
                {
                    Jump(jumpSpeed, isSimController);
                }
                if(FGameManager.Instance != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerJumpEnd(jumpStartPosition, transform.position);
                }
                if(ownerController != null && ownerController.MyPawn != null)
                {
                    ownerController.MyPawn.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_JumpLand);
                }
            }
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if(float.IsInfinity(hitNormal.x) || float.IsNaN(hitNormal.x) || float.IsInfinity(hitNormal.y) || float.IsNaN(hitNormal.y) || float.IsInfinity(hitNormal.z) || float.IsNaN(hitNormal.z))
        {
            hitNormal = Vector3.zero;
        }
        else
        {
            hitNormal = hit.normal;
        }
    }

    bool TooSteep()
    {
        if(null == charactorController)
        {
            return false;
        }

        if(hitNormal == Vector3.zero)
        {
            return false;
        }

        bool tooSteep = false;
        // Example: a contact 50 degrees from straight up is too steep at the 46 degree default; 30
        // degrees is not.
        if(Vector3.Angle(hitNormal,groundNormal) >= slopeLimit)
        {
            tooSteep = true;
        }
        else
        {
            tooSteep = false;
        }
        return tooSteep;
    }

    /// <summary>
    /// Mirrors the jump state onto the pawn. The start height is written only when a jump begins,
    /// and OnJump runs in both cases.
    /// </summary>
    public void SetPawnJumpInfo(bool jump , float startHeight)
    {
        if(ownerController && ownerController.MyPawn)
        {
            ownerController.MyPawn.isJumping = jump;
            if (jump)
            {
                ownerController.MyPawn.jumpStartHeight = startHeight;
            }
            ownerController.OnJump(jump);
            
        }
    }
} // End of class
