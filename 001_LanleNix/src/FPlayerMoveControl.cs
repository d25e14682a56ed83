/*
 * Turns player movement input into a move state and, each frame, into a velocity for the player's
 * free mover. Keyboard keys (when ENABLE_NEW_EDITOR_INPUT is false) and the PlayerMoveState setter
 * change m_moveState, and each real change is passed to the player controller's move behavior.
 * Update then maps the state to a direction and hands it, with the camera transform, to
 * TouchOperate. It scales the resulting joystick direction by the controller's free-move speed.
 * Init subscribes to joystick and button events, which are forwarded to TouchOperate while the
 * player is alive. PlayerController, FpsPlayerControl and CameraTransform are set from outside,
 * and until PlayerController is set Update does nothing.
 */
using UnityEngine;

public class FPlayerMoveControl : MonoBehaviour {
    protected MoveState m_moveState;
    protected CharacterController m_characterController;
    protected FPlayerController m_playerController;

    protected Animator m_playerAnimator;
    protected float m_playerMoveSpeed = 3;

    protected FPSPlayerControl m_fpsPlayerControl;
    protected Transform m_cameraTransform;

    /// <summary>
    /// Move state seen at the end of the previous Update, so DesertStar is told about a direction
    /// change only once per change.
    /// </summary>
    private MoveState lastMoveState;

    //各个方向的运动向量
    protected Vector3 m_leftForward = new Vector3(-1, 0, 1);
    /// <summary>
    /// The diagonal vectors have length about 1.41, but this does not make diagonal motion faster,
    /// because ToMove takes its speed from the normalized JoyStickDir that TouchOperate produces.
    /// </summary>
    protected Vector3 m_leftBack = new Vector3(-1, 0, -1);
    protected Vector3 m_rightForward = new Vector3(1, 0, 1);
    protected Vector3 m_rightBack = new Vector3(1, 0, -1);
    /// <summary>
    /// When true, the default, Update skips the key-down/key-up block, so m_moveState changes only
    /// through other paths such as the PlayerMoveState setter.
    /// </summary>
    public static bool ENABLE_NEW_EDITOR_INPUT = true;

    public FPSPlayerControl FpsPlayerControl
    {
        get { return m_fpsPlayerControl; }
        set { m_fpsPlayerControl = value; }
    }

    /// <summary>
    /// Set after the first Start so that OnEnable subscribes the input events again only on later
    /// enables; on the first enable OnEnable runs before Start, and subscribing there too would
    /// attach every handler twice.
    /// </summary>
    private bool m_started;

    void Start()
    {
        Init();
        m_started = true;
    }

    void OnEnable()
    {
        if (m_started)
        {
            Init();
        }
    }

    void Update()
    {
        if (PlayerController == null)
        {
            return;
        }

        // Legacy keyboard path: each press or release goes through the PlayerMoveState setter,
        // which forwards only real changes to ToMoveStartOrStop. A release sets a *Non state, and
        // the last key event handled in a frame wins.
        if (!ENABLE_NEW_EDITOR_INPUT)
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                //向右走
                PlayerMoveState = MoveState.RightMove;
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                //向左走
                PlayerMoveState = MoveState.LeftMove;
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                //向前
                PlayerController.SetDoubleClickState();
                PlayerMoveState = MoveState.ForwardMove;
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                //向后
                PlayerMoveState = MoveState.BackMove;
            }

            if (Input.GetKeyUp(KeyCode.D))
            {
                //向右走
                PlayerMoveState = MoveState.RightNon;
            }

            if (Input.GetKeyUp(KeyCode.A))
            {
                //向左走
                PlayerMoveState = MoveState.LeftNon;

            }

            if (Input.GetKeyUp(KeyCode.S))
            {
                //向后

                PlayerMoveState = MoveState.BackNon;
            }

            if (Input.GetKeyUp(KeyCode.W))
            {
                //向前走
                PlayerController.SetForwardSpringUp(false);
                PlayerMoveState = MoveState.ForwardNon;
            }
        }

        // Only the eight move states produce motion. States such as RightNon or ForwardNon fall to
        // the default case, so they neither move the player nor zero the free mover's velocity,
        // unlike Non.
        if (m_moveState != MoveState.Non)
        {
            switch (m_moveState)
            {
                case MoveState.LeftMove:
                    //向左走
                    {
                        ToMove(Vector3.left);
                    }
                    break;
                case MoveState.RightMove:
                    {
                        ToMove(Vector3.right);
                    }
                    break;
                case MoveState.ForwardMove:
                    {
                        ToMove(Vector3.forward);
                    }
                    break;
                case MoveState.BackMove:
                    {
                        ToMove(Vector3.back);
                    }
                    break;
                case MoveState.LeftForwardMove:
                    {
                        ToMove(m_leftForward);
                    }
                    break;
                case MoveState.LeftBackMove:
                    {
                        ToMove(m_leftBack);
                    }
                    break;
                case MoveState.RightForwardMove:
                    {
                        ToMove(m_rightForward);
                    }
                    break;
                case MoveState.RightBackMove:
                    {
                        ToMove(m_rightBack);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Non sets a zero velocity on the free mover every frame, so the player stops as soon
            // as the state becomes Non.
            if ((null != PlayerController) && (null != m_playerController.FreeMover))
            {
                m_playerController.FreeMover.SetFreeMoveVelocity(Vector3.zero, false);
            } 
        }

        // DesertStar gets the direction once per state change but gets the velocity update every
        // frame.
        if (m_moveState != lastMoveState)
        {
            FGameManager.Instance.DesertStar.UpdateFreeMoveDirection(m_moveState);
        }

        FGameManager.Instance.DesertStar.UpdateFreeMoveVelocity(m_moveState);
        lastMoveState = m_moveState;
    }

    /// <summary>
    /// Polls the held WASD keys and derives one combined state: W wins over S, and A or D held with
    /// W or S gives a diagonal, so W+S+A yields LeftForwardMove. It writes m_moveState directly
    /// rather than through the setter and calls ToMoveStartOrStop itself on a change. The local
    /// lastMoveState hides the field of the same name and leaves it untouched.
    /// </summary>
    private void UpdateEditorInput()
    {
        MoveState lastMoveState = m_moveState;

        m_moveState = MoveState.Non;

        bool wRead = Input.GetKey(KeyCode.W);
        bool aRead = Input.GetKey(KeyCode.A);
        bool dRead = Input.GetKey(KeyCode.D);
        bool sRead = Input.GetKey(KeyCode.S);

        // C makes the free mover jump with the controller's jumpSpeed, independent of the WASD
        // state.
        if (Input.GetKeyDown(KeyCode.C))
        {
            m_playerController.FreeMover.Jump(m_playerController.jumpSpeed, false);
        }

        if (Input.GetKeyUp(KeyCode.W))
        {
            PlayerController.SetForwardSpringUp(false);
        }

        if (wRead)
        {
            if (aRead)
            {
                m_moveState = MoveState.LeftForwardMove;
            }
            else if (dRead)
            {
                m_moveState = MoveState.RightForwardMove;
            }
            else
            {
                // SetDoubleClickState runs only on the call where W-only movement begins, not
                // while W stays held, like the key-down call in Update.
                if (lastMoveState != MoveState.ForwardMove)
                {
                    if (null != PlayerController)
                    {
                        PlayerController.SetDoubleClickState();
                    }
                }

                m_moveState = MoveState.ForwardMove;
            }
        }
        else if (sRead)
        {
            if (aRead)
            {
                m_moveState = MoveState.LeftBackMove;
            }
            else if (dRead)
            {
                m_moveState = MoveState.RightBackMove;
            }
            else
            {
                m_moveState = MoveState.BackMove;
            }
        }
        else if (aRead)
        {
            m_moveState = MoveState.LeftMove;

        }
        else if (dRead)
        {
            m_moveState = MoveState.RightMove;
        }

        // The new state is kept even without a controller; only the behavior change is skipped.
        if (null == PlayerController)
        {
            return;
        }

        if (m_moveState != lastMoveState)
        {
            ToMoveStartOrStop(m_moveState);
        }
    }

    /// <summary>
    /// Removes every handler Init added. OnDestroy repeats the removal, which has no effect the
    /// second time because removing a delegate that is not attached leaves the event unchanged.
    /// </summary>
    void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchUp;
        EasyJoystick.On_JoystickDoubleTap -= On_JoystickDoubleTap;
        EasyJoystick.On_JoystickTap -= On_JoystickTap;

        EasyButton.On_ButtonDown -= On_ButtonDown;
        EasyButton.On_ButtonUp -= On_ButtonUp;
    }

    void OnDestroy()
    {
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveStart -= On_JoystickMoveStart;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchUp;
        EasyJoystick.On_JoystickDoubleTap -= On_JoystickDoubleTap;
        EasyJoystick.On_JoystickTap -= On_JoystickTap;

        EasyButton.On_ButtonDown -= On_ButtonDown;
        EasyButton.On_ButtonUp -= On_ButtonUp;
    }

    /// <summary>
    /// Each joystick and button handler below ignores input when there is no controller or
    /// FreeModePlayerDead is true. Otherwise it hands the event unchanged to TouchOperate when one
    /// exists.
    /// </summary>
    void On_JoystickMove(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickMove(move);
        }
    }

    void On_JoystickMoveStart(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickMoveStart(move);
        }
    }

    void On_JoystickMoveEnd(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickMoveEnd(move);
        }
    }

    void On_JoystickTouchStart(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickTouchStart(move);
        }
    }

    void On_JoystickTouchUp(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickTouchUp(move);
        }
    }

    void On_JoystickDoubleTap(MovingJoystick move)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_JoystickDoubleTap(move);
        }
    }

    void On_JoystickTap(MovingJoystick move)
    {

    }

    void On_ButtonDown(string buttonName)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_ButtonDown(buttonName);
        }
    }

    void On_ButtonUp(string buttonName)
    {
        if (PlayerController == null)
        {
            return;
        }
        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.On_ButtonUp(buttonName);
        }
    }

    /// <summary>
    /// Finds the child Animator and CharacterController and subscribes the input handlers. Each
    /// call adds the handlers again, so between two calls OnDisable must have removed them.
    /// </summary>
    public void Init()
    {
        m_playerAnimator = transform.GetComponentInChildren<Animator>();
        m_characterController = gameObject.GetComponentInChildren<CharacterController>();

        //register event
        EasyJoystick.On_JoystickMove += On_JoystickMove;
        EasyJoystick.On_JoystickMoveStart += On_JoystickMoveStart;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp += On_JoystickTouchUp;
        EasyJoystick.On_JoystickDoubleTap += On_JoystickDoubleTap;
        EasyJoystick.On_JoystickTap += On_JoystickTap;

        EasyButton.On_ButtonDown += On_ButtonDown;
        EasyButton.On_ButtonUp += On_ButtonUp;

    }

    public FPlayerController PlayerController
    {
        get
        {
            return m_playerController;
        }
        set
        {
            m_playerController = value;
        }
    }

    public MoveState PlayerMoveState
    {
        get
        {
            return m_moveState;
        }
        // Assigning the current state does nothing. A different state is stored and, once a
        // controller exists, sent to SetMoveBehavior through ToMoveStartOrStop.
        set
        {
            if (m_moveState != value)
            {
                m_moveState = value;
                if (null == PlayerController)
                {
                    return;
                }

                ToMoveStartOrStop(m_moveState);
            }
        }
    }

    public Transform CameraTransform
    {
        get
        {
            return m_cameraTransform;
        }

        set
        {
            m_cameraTransform = value;
        }
    }

    /// <summary>
    /// Lets TouchOperate turn the direction and camera transform into its JoyStickDir, then sets
    /// the free mover's velocity to that direction normalized times GetFreeMoveSpeed. For example,
    /// JoyStickDir (0,0,2) with speed 5 gives velocity (0,0,5). A dead player or a missing
    /// TouchOperate returns before any velocity is set.
    /// </summary>
    protected void ToMove(Vector3 direction)
    {
        if (null == PlayerController)
        {
            return;
        }

        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        // Runs before the TouchOperate check, so movement input stops the bomb operation even when
        // no velocity ends up being applied.
        PlayerController.StopBombOpreation();

        if (null == m_fpsPlayerControl || null == m_fpsPlayerControl.TouchOperate)
        {
            return;
        }

        m_fpsPlayerControl.TouchOperate.ToMove(direction, m_cameraTransform);

        float speed = 0.0f;
        speed = PlayerController.GetFreeMoveSpeed();
       
        Vector3 joyStickDir = m_fpsPlayerControl.TouchOperate.JoyStickDir;
        Vector3 velocity = joyStickDir.normalized * speed;

        if (m_playerController.FreeMover != null)
        {
            m_playerController.FreeMover.SetFreeMoveVelocity(velocity, false);
        }
    }

    /// <summary>
    /// Used by the setter and by UpdateEditorInput to report a new state to the controller; it does
    /// nothing for a dead player.
    /// </summary>
    protected void ToMoveStartOrStop(MoveState moveState)
    {
        if (null == PlayerController)
        {
            return;
        }

        if (PlayerController.FreeModePlayerDead())
        {
            return;
        }

        PlayerController.SetMoveBehavior(moveState);
    }

    /// <summary>
    /// The key-list helpers below forward to TouchOperate and do nothing when it is missing.
    /// </summary>
    protected void AddKeyToCurrentList(MoveState key)
    {
        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.AddKeyToCurrentList(key);
        }

    }

    protected void RemoveKeyFromCurrentList(MoveState key)
    {
        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.RemoveKeyFromCurrentList(key);
        }
    }

    protected void ShowCurrentList(string str)
    {
        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            m_fpsPlayerControl.TouchOperate.ShowCurrentList(str);
        }
    }

    /// <summary>
    /// Falls back to Non when there is no TouchOperate to ask.
    /// </summary>
    protected MoveState GetCurrentMoveState()
    {
        if (m_fpsPlayerControl != null && m_fpsPlayerControl.TouchOperate != null)
        {
            return m_fpsPlayerControl.TouchOperate.GetCurrentMoveState();
        }

        return MoveState.Non;
    }

}
