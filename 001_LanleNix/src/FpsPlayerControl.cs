/*
 * Connects FPlayerController's move delegates to handlers that set FPlayerMoveControl's move state
 * and choose how much screen width the input system gives to camera drag. OnChangeTouchOperate
 * stores the new touch scheme and reruns Init, which binds sixteen delegates (eight press, eight
 * release), finds the main camera controller, gets or adds FPlayerMoveControl, and restarts
 * UnlockCamera. That coroutine waits one frame, then configures FCameraCollision and calls
 * SetJoystickPosition. Press handlers ask the touch scheme which camera reply type applies while
 * moving; release handlers set the state to Non and restore full-screen camera input.
 */
using UnityEngine;
using System.Collections;

public class FPSPlayerControl : MonoBehaviour
{
    protected FPlayerController m_playerController;
    protected FPlayerMoveControl m_playerMoveControl;
    protected FCameraController m_cameraController;
    protected GameObject m_CameraObject;
    protected FCameraCollision m_cameraCollision;
    protected IEnumerator m_unlockCamera;
    protected FPSTouchOperate m_touchOperate;

    public float m_playerMoveSpeed = 3.0f;
    /// <summary>
    /// Fraction of screen width used for camera input in LeftScreen mode; at 0.3 and 1920 pixels
    /// wide the effective width is 576.
    /// </summary>
    public float m_screenOfCameraMove = 0.3f;



    public FPlayerMoveControl PlayerMoveControl
    {
        get { return m_playerMoveControl; }
    }

    public FPSTouchOperate TouchOperate
    {
        get { return m_touchOperate; }
        set { m_touchOperate = value; }
    }

    /// <summary>
    /// Reads through m_playerMoveControl, which is null until Init has run.
    /// </summary>
    public MoveState PlayerCurMoveState
    {
        get { return this.m_playerMoveControl.PlayerMoveState; }
    }

    void Awake()
    {
    }
    
    
    void OnDisable()
    {
    }
    
    void OnDestroy()
    {
    }

    /// <summary>
    /// Every scheme change reruns Init, so delegates are rebound and the camera set-up coroutine
    /// restarts.
    /// </summary>
    public void OnChangeTouchOperate(FPSTouchOperate newOper)
    {
        TouchOperate = newOper;

        Init();
    }

    void Init()
    {
        // Searches this object and its children; with no FPlayerController found, no delegates are
        // bound.
        this.m_playerController = base.gameObject.GetComponentInChildren<FPlayerController>();

        if (null != this.m_playerController)
        {
            this.m_playerController.MoveLeft = new MoveMethod(MoveLeft);
            this.m_playerController.MoveRight = new MoveMethod(MoveRight);
            this.m_playerController.MoveUp = new MoveMethod(MoveUp);
            this.m_playerController.MoveDown = new MoveMethod(MoveDown);
            this.m_playerController.MoveLeftRel = new MoveMethod(MoveLeftRel);
            this.m_playerController.MoveRightRel = new MoveMethod(MoveRightRel);
            this.m_playerController.MoveUpRel = new MoveMethod(MoveForwardRel);
            this.m_playerController.MoveDownRel = new MoveMethod(MoveBackRel);

            this.m_playerController.MoveLeftUp = new MoveMethod(MoveLeftUp);
            this.m_playerController.MoveLeftUpRel = new MoveMethod(MoveLeftUpRel);
            this.m_playerController.MoveLeftDown = new MoveMethod(MoveLeftDown);
            this.m_playerController.MoveLeftDownRel = new MoveMethod(MoveLeftDownRel);

            this.m_playerController.MoveRightUp = new MoveMethod(MoveRightUp);
            this.m_playerController.MoveRightUpRel = new MoveMethod(MoveRightUpRel);
            this.m_playerController.MoveRightDown = new MoveMethod(MoveRightDown);
            this.m_playerController.MoveRightDownRel = new MoveMethod(MoveRightDownRel);
        }

        // The camera is found by the MainCamera tag; if none is found, m_cameraController keeps
        // its earlier value.
        this.m_CameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        if (null != this.m_CameraObject)
        {
            this.m_cameraController = this.m_CameraObject.GetComponent<FCameraController>();
        }

        // The first Init adds an FPlayerMoveControl to this object; later calls fetch the one on
        // the object again.
        if (this.m_playerMoveControl == null)
        {
            this.m_playerMoveControl = base.gameObject.AddComponent<FPlayerMoveControl>();
        }
        else
        {
            this.m_playerMoveControl = base.gameObject.GetComponent<FPlayerMoveControl>();
        }

        // Unity's bool conversion is false for a null or destroyed component. The CameraTransform
        // line needs m_cameraController to have been found.
        if (this.m_playerController)
        {
            this.m_playerMoveControl.FpsPlayerControl = this;
            this.m_playerMoveControl.PlayerController = m_playerController;
            this.m_playerMoveControl.CameraTransform = this.m_cameraController.transform;
        }

        // Stops a set-up still waiting from an earlier Init, so repeated scheme changes leave one
        // coroutine pending.
        if (m_unlockCamera != null)
        {
            StopCoroutine(m_unlockCamera);
        }
        m_unlockCamera = UnlockCamera();
        StartCoroutine(m_unlockCamera);
    }

    /// <summary>
    /// Waits UnlockCamera for a while, wait for the camera rotate to last.
    /// </summary>
    /// <returns>none</returns>
    protected IEnumerator UnlockCamera()
    {
        // Yielding 0 defers the rest of the set-up to the next frame.
        yield return 0;
        
        // The collision component is added to the camera once and reconfigured on later runs,
        // taking the camera controller's current distance offset each time.
        if (this.m_cameraCollision == null)
        {
            this.m_cameraCollision = m_CameraObject.AddComponent<FCameraCollision>();
        }
        this.m_cameraCollision.PlayerTransform = this.m_playerController.transform;
        this.m_cameraCollision.CameraController = this.m_cameraController;
        this.m_cameraCollision.DistanceOffset = this.m_cameraController.CurDistanceOffset;
        this.m_cameraCollision.enabled = true;

        if (TouchOperate != null)
        {
            SetJoystickPosition(TouchOperate.BasePointObj);
        }

        // Stops this same routine, which ends here anyway.
        StopCoroutine(m_unlockCamera);
    }
    public void ShowJoystick(bool isShow)
    {
        if (TouchOperate != null)
        {
            TouchOperate.SetJoystickActive(isShow);
        }
    }
    /// <summary>
    /// Does nothing without a touch scheme or its joystick; otherwise sets the joystick's enable
    /// flag.
    /// </summary>
    public void JoystickEnable(bool isEnable)
    {
        if (TouchOperate == null || TouchOperate.JoyStick == null)
        {
            return;
        }

        TouchOperate.JoyStick.enable = isEnable;
    }

    /// <summary>
    /// FullScreen uses the whole width and LeftScreen the m_screenOfCameraMove fraction; any other
    /// type leaves the width unchanged.
    /// </summary>
    public void ChangeInputSystemType(CameraReplyType type)
    {
        if (type == CameraReplyType.FullScreen)
        {
            FGameRoot.Instance.inputSystem.ScreenEffectiveWidth = Screen.width;
        }
        else if (type == CameraReplyType.LeftScreen)
        {
            FGameRoot.Instance.inputSystem.ScreenEffectiveWidth = Screen.width * m_screenOfCameraMove;
        }
    }

    public void SetJoystickPosition(GameObject inputSystemObj)
    {   
    }

    /// <summary>
    /// Each press handler sets its direction's state, then takes the camera reply type from the
    /// touch scheme, or FullScreen when there is none.
    /// </summary>
    protected void MoveLeft()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.LeftMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    protected void MoveRight()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.RightMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }
    
    protected void MoveUp()
    {  
       m_playerMoveControl.PlayerMoveState = MoveState.ForwardMove;
       CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
       ChangeInputSystemType(type);
    }

    protected void MoveDown()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.BackMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    /// <summary>
    /// Every release handler sets Non whichever direction was held, so a release called after a
    /// press would cancel it; OnMoveStateChange in FPSJoystickPosition calls release first.
    /// </summary>
    protected void MoveLeftRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveRightRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveForwardRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveBackRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    /// <summary>
    /// Diagonal handlers follow the same press and release pattern as the four straight ones.
    /// </summary>
    protected void MoveLeftUp()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.LeftForwardMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    protected void MoveLeftUpRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveLeftDown()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.LeftBackMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    protected void MoveLeftDownRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveRightUp()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.RightForwardMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    protected void MoveRightUpRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }

    protected void MoveRightDown()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.RightBackMove;
        CameraReplyType type = TouchOperate == null ? CameraReplyType.FullScreen : TouchOperate.GetCameraReplyTypeWhenMove();
        ChangeInputSystemType(type);
    }

    protected void MoveRightDownRel()
    {
        m_playerMoveControl.PlayerMoveState = MoveState.Non;
        ChangeInputSystemType(CameraReplyType.FullScreen);
    }
}
