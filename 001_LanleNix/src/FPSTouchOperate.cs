/*
 * Turns touch and mouse input into player movement, firing and camera-look commands for a
 * touch-screen shooter. Awake caches the EasyJoystick settings, the player control and the
 * fire-button press hook, and Start registers for the HIDE_GUI_JOYSTICK event that OnDestroy
 * unregisters. Each Update advances timers and runs the per-frame touch pass. That pass decides
 * whether the virtual stick is active, based on whether any UI other than the background mask is
 * touched on the left half of the screen. Stick, button and screen-area input is reduced to a
 * MoveState, mostly by angle sectors, and only changes of state are forwarded to FPlayerController
 * press calls.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 单手触屏操作
/// </summary>
public class FPSTouchOperate : MonoBehaviour,IEventListener
{    
    /// <summary>
    /// Fire button whose press state drives m_isFiring; Start and Init snap it onto
    /// m_fireBtnAnchorObj when both are set.
    /// </summary>
    public GameObject m_fireBtn;          //开枪按钮
    public GameObject m_fireBtnAnchorObj; //开枪按钮锚点对象
    public GameObject m_leftBtn; 
    public GameObject m_rightBtn;
    public GameObject m_upBtn;
    public GameObject m_downBtn;
    public GameObject m_leftUpBtn;
    public GameObject m_rightUpBtn;
    public GameObject m_leftDownBtn;
    public GameObject m_rightDownBtn;
    /// <summary>
    /// Background mask over the stick area: a touch or click on it counts as using the joystick,
    /// not as touching UI.
    /// </summary>
    public GameObject m_bgMaskRectUIObj;
    public GameObject m_bgMaskRightUIObj;
    public GameObject m_easyJoystick;
    public GameObject m_aimOperObj;


    protected EasyJoystick m_joyStick;       //虚拟摇杆
    public GameObject m_basePointObj;       //摇杆位置链接点
    protected float m_zoneRadius;
    protected float m_touchSize;
    protected float deadAreaSize;
    public float joystickTouchRadius = 90;  //摇杆触摸半径
    /// <summary>
    /// Each joystick axis with an absolute value at or below this is zeroed in On_JoystickMove, so
    /// 0.5 is ignored while 0.9 passes.
    /// </summary>
    public float m_joystickMovePrecent = 0.65f;  //摇杆生效最低触摸值
    protected Vector3 m_joyStickDir = Vector3.zero;  //摇杆方向
    public int m_stateDistance = 8;         //状态之间的差值

    protected FPSPlayerControl m_fpsPlayerControl;

    /// <summary>
    /// Lookup table for GetCurrentMoveState: the index of a matched string is cast straight to
    /// MoveState, so "1_3" at index 5 yields (MoveState)5.
    /// </summary>
    protected List<string> m_moveTypeList;     //配置人物所有移动知识表
    /// <summary>
    /// Stack of enum values as strings; only its last one or two entries are read when choosing a
    /// state.
    /// </summary>
    protected List<string> m_currentMoveType;  //当前的人物移动表

    protected bool m_isFiring;      //正在射击
    protected bool m_isToMove;      //是人物移动
    protected bool m_needMove;      //是否需要移动
    protected float m_stateAngleGap = 0;  //状态角度差
    protected int m_currentAngleId = 0;  //当前状态id
    protected List<MoveState> m_stateAngleList;  //状态队列列表
    protected float m_JoystickZoneRadius = 90;  //摇杆操作区域
    protected float m_JoystickTouchSize = 70;  //摇杆操作区域
    public virtual void Awake()
    {
        // Uses the inspector value of m_stateDistance, before it is forced to 8 below; with 8 the
        // gap is 22.5 degrees, the same sector width GetMoveStateByDegree uses.
        m_stateAngleGap = 180f / m_stateDistance;
        // Clockwise order starting from forward, one entry per 45-degree sector.
        m_stateAngleList = new List<MoveState>()
        {
            MoveState.ForwardMove,
            MoveState.RightForwardMove,
            MoveState.RightMove,
            MoveState.RightBackMove,
            MoveState.BackMove,
            MoveState.LeftBackMove,
            MoveState.LeftMove,
            MoveState.LeftForwardMove
        };

        if (m_easyJoystick != null)
        {
            m_joyStick = m_easyJoystick.GetComponent<EasyJoystick>();
            if (m_joyStick != null)
            {
                // Overwrites the default 90 and 70 only when an EasyJoystick component is found.
                m_JoystickZoneRadius = m_joyStick.ZoneRadius;
                m_JoystickTouchSize = m_joyStick.TouchSize;
                deadAreaSize = m_joyStick.deadZone;
            }
        }
        
        m_fpsPlayerControl = FindObjectOfType<FPSPlayerControl>();
        m_stateDistance = 8;
        m_currentMoveType = new List<string>();
        m_moveTypeList = new List<string>() { "0", "1", "2", "3", "4", "1_3", "1_4", "2_3", "2_4" };
        if (m_fireBtn != null)
        {
            // Replaces any earlier onPress handler on the fire button; OnDestroy sets it back to
            // null.
            UIEventListener.Get(m_fireBtn).onPress = OnFireBtnClick;
        }
        m_isFiring = false;
    }

    /// <summary>
    /// Events this component listens for; AttachEvent and DetachEvent walk the same array so
    /// registration stays symmetric.
    /// </summary>
    private uint[] eventKeyArray = { 
		PvpEventDefs.HIDE_GUI_JOYSTICK
	};
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this,eventKeyArray[i]);
        }
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this,eventKeyArray[i]);
        }
    }
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            //摇杆激活消除
            case PvpEventDefs.HIDE_GUI_JOYSTICK:
                // param1 must be a boxed bool, otherwise the cast throws.
                SetJoystickActive((bool)param1);
                break;
        }
        return false;
    }
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void OnFireBtnClick(GameObject btn, bool state)
    {
        m_isFiring = state;
    }
    public virtual void SetJoystickActive(bool isShow)
    {
        if (m_easyJoystick != null)
        {
            // Toggles the GameObject of the cached EasyJoystick component, which is set only when
            // Awake found one.
            m_joyStick.gameObject.SetActive(isShow);
        }
        if (m_fireBtn != null)
        {
            m_fireBtn.SetActive(isShow);
        }
    }
    public EasyJoystick JoyStick
    {
        get { return m_joyStick; }
        set { m_joyStick = value; }
    }

    public GameObject BasePointObj
    {
        get { return m_basePointObj; }
    }

    public float ZoneRadius
    {
        set { m_zoneRadius = value; }
        get { return m_zoneRadius; }
    }

    public float TouchSize
    {
        set { m_touchSize = value; }
        get { return m_touchSize; }
    }

    public Vector3 JoyStickDir
    {
        get { return m_joyStickDir; }
    }

    public FPSPlayerControl FpsPlayerControl
    {
        get { return m_fpsPlayerControl; }
        set { m_fpsPlayerControl = value; }
    }

    public virtual void Start()
    {
        // Registered here rather than in Awake, and undone in OnDestroy.
        AttachEvent();
        if (m_fireBtnAnchorObj != null && m_fireBtn != null)
        {
            m_fireBtn.transform.position = m_fireBtnAnchorObj.transform.position;
        }

        if (m_joyStick != null)
        {
            // Keeps the stick inside its zone; the single-stick subclass turns this off after
            // calling base.Start.
            m_joyStick.RestrictArea = true;
        }
    }

    public virtual void OnDestroy()
    {
        DetachEvent();
        if (m_fireBtn != null)
        {
            UIEventListener.Get(m_fireBtn).onPress = null;
        }
    }
    /// <summary>
    /// Resets input to a neutral state: shows the controls, releases movement, forgets the tracked
    /// direction-button finger and rescales the touch radius.
    /// </summary>
    public virtual void Init()
    {
        SetJoystickActive(true);
        // Passing MoveState.Non releases movement unless the player is already in Non.
        OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState, MoveState.Non);
        curTouchFingerId = -1;
        curTouchDirBtn = null;
        // Scales a 250-unit radius from UI space to pixels, for example 250 * 1080 / 720 = 375 on
        // a 1080-pixel-high screen with a manual height of 720.
        joystickTouchRadius = 250 * (Screen.height / (float)UIRoot.manualHeight);

        if (m_fireBtnAnchorObj != null && m_fireBtn != null)
        {
            m_fireBtn.transform.position = m_fireBtnAnchorObj.transform.position;
        }
    }
    public int joystickClickCount = 0;
    /// <summary>
    /// Seconds since the last double-click counter reset; On_JoystickTouchStart compares it with
    /// 0.4.
    /// </summary>
    public float afterJoystickClickDeltaTime = 0f;  //摇杆操作后的时间

    /// <summary>
    /// Blocks double-click detection while true; it starts true with an expired cooldown, so the
    /// first Update clears it.
    /// </summary>
    private bool is_touch_ui = true;
    private float touch_ui_cd_delta_time = 0.5f;
    public bool is_show_joystick = false;

    public virtual void Update()
    {
        // Counts up unscaled time and clears the flag once more than 0.5 s has passed since
        // On_JoystickTouchStart set it.
        if(is_touch_ui)
        {
            touch_ui_cd_delta_time += Time.unscaledDeltaTime;
            if(touch_ui_cd_delta_time > 0.5f)
            {
                is_touch_ui = false;
            }
        }
        afterJoystickClickDeltaTime += Time.unscaledDeltaTime;
        // Virtual call: a subclass override replaces the whole mobile touch pass.
        Update_TouchUI_Mobile();
    }
    /// <summary>
	/// 射击时触摸开枪键拖动视角
	/// </summary>
    public virtual void Update_AimWhenTouchingFireBtn()
    {
        // Look input is taken only while the fire button is held.
        if(!m_isFiring) return;

        Vector2 current;
        Vector2 delta = new Vector2(0f, 0f);
        for (var i = 0; i < Input.touchCount; ++i)
        {
            Touch t = Input.GetTouch(i);
            UICamera.MouseOrTouch touch = UICamera.GetTouch(t.fingerId);
            //过滤非射击/视角区域的操作
            if (touch.current != null && touch.current != m_fireBtn && touch.current != m_bgMaskRightUIObj)
            {
                continue;
            }

            // Keeps, per axis, the largest-magnitude delta seen, taking both the NGUI delta and
            // Unity's deltaPosition into account, so one fast finger dominates.
            current = touch.delta;
            if (Mathf.Abs(current.x) > Mathf.Abs(delta.x))
                delta.x = current.x;

            if (Mathf.Abs(current.y) > Mathf.Abs(delta.y))
                delta.y = current.y;

            current = t.deltaPosition;
            if (Mathf.Abs(current.x) > Mathf.Abs(delta.x))
                delta.x = current.x;

            if (Mathf.Abs(current.y) > Mathf.Abs(delta.y))
                delta.y = current.y;
        }

        // The threshold skips frames where every delta is effectively zero, so no camera event is
        // sent then.
        if (Mathf.Abs(delta.x) > 0.0001f || Mathf.Abs(delta.y) > 0.0001f)
        {
                       
            // Only the horizontal delta gets the CurfactorMobilX offset before both axes are
            // divided by the shared CurfactorMobil sensitivity.
            float px = (delta.x + FGameRoot.Instance.inputSystem.CurfactorMobilX) / FGameRoot.Instance.inputSystem.CurfactorMobil;
            float py = delta.y / FGameRoot.Instance.inputSystem.CurfactorMobil;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.CAMERA_MOVE_EVENT, new CameraMoveEvent(px, py), null);
        }
    }
    /// <summary>
    /// Usually, it is not executed on the Mobile
    /// </summary>
    public virtual void Update_TouchUI_Mouse()
    {
        bool joystickUntouched = true;
        // Loop through all mice
        for (int i = 0; i < 3; ++i)
        {
            UICamera.MouseOrTouch mouse = UICamera.GetMouse(i);
            if (mouse.current != null)
            {
                if (mouse.current == m_bgMaskRectUIObj)
                {
                    joystickUntouched = false;
                    m_joyStick.isActivated = true;
                }
                else
                    On_TouchingUI(mouse.current);
            }
        }

        // Deactivates the stick only on the frame the mask stops being pressed, and resets the
        // double-click timing then.
        if (joystickUntouched && m_joyStick.isActivated)
        {
            ResetDoubleClickCounter();
            m_joyStick.isActivated = false;
        }
        is_show_joystick = m_joyStick.isActivated;

    }

    public virtual void Update_TouchUI_Mobile()
    {
        // Without the background mask nothing here can tell stick touches from UI touches, so the
        // pass is skipped.
        if (m_bgMaskRectUIObj == null)
            return;

        if (Input.touchCount > 0)
        {
            bool leftHalfUITouched = false;           
            for (var i = 0; i < Input.touchCount; ++i)
            {
                Touch t = Input.GetTouch(i);
                UICamera.MouseOrTouch touch = UICamera.GetTouch(t.fingerId);
                // A touch counts as UI only if it is over an object other than the mask; touches
                // over nothing are ignored.
                if (touch.current != null && touch.current != m_bgMaskRectUIObj)
                {
                    // Only the first left-half UI touch deactivates the stick and resets the
                    // counter; every UI touch is still reported to On_TouchingUI.
                    if (t.position.x < Screen.width / 2f && !leftHalfUITouched)
                    {
                        leftHalfUITouched = true;
                        m_joyStick.isActivated = false;
                        ResetDoubleClickCounter();
                    }
                    On_TouchingUI(touch.current);        //如果触摸UI，虚拟摇杆不执行
                }

            }

            if (!leftHalfUITouched && !m_joyStick.isActivated)
            {
                m_joyStick.isActivated = true;
            }

        }
        else
        {
            // With no touches the stick is re-enabled and movement is released, unless the player
            // is already in Non.
            if (!m_joyStick.isActivated )
            {
                m_joyStick.isActivated = true;
            }
            if (m_fpsPlayerControl)
                OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState, MoveState.Non);
        }
    }

    private GameObject curTouchDirBtn;
    /// <summary>
    /// Maps each of the eight direction buttons to its MoveState; any other object, including null,
    /// gives Non.
    /// </summary>
    private MoveState GetMoveState(GameObject dir_btn)
    {
        if (dir_btn == m_leftBtn)
            return MoveState.LeftMove;
        else if (dir_btn == m_rightBtn)
            return MoveState.RightMove;
        else if (dir_btn == m_upBtn)
            return MoveState.ForwardMove;
        else if (dir_btn == m_downBtn)
            return MoveState.BackMove;
        else if (dir_btn == m_leftUpBtn)
            return MoveState.LeftForwardMove;
        else if (dir_btn == m_rightUpBtn)
            return MoveState.RightForwardMove;
        else if (dir_btn == m_leftDownBtn)
            return MoveState.LeftBackMove;
        else if (dir_btn == m_rightDownBtn)
            return MoveState.RightBackMove;
        return MoveState.Non;
    }
    private bool IsTouchDirBtn(GameObject btn_obj)
    {
        return (GetMoveState(btn_obj) != MoveState.Non);
    }

    /// <summary>
    /// Sends the release call that matches a movement state; does nothing without a controller
    /// instance or for Non.
    /// </summary>
    private void RelMove(MoveState state)
    {
        
        if (FPlayerController.Instance == null)
            return;

        switch (state)
        {
            case MoveState.LeftMove:
                FPlayerController.Instance.MoveLeftRelease();
                break;
            case MoveState.RightMove:
                FPlayerController.Instance.MoveRightRelease();
                break;
            case MoveState.ForwardMove:
                FPlayerController.Instance.MoveUpRelease();
                break;
            case MoveState.BackMove:
                FPlayerController.Instance.MoveDownRelease();
                break;
            case MoveState.LeftForwardMove:
                FPlayerController.Instance.MoveLeftUpRelease();
                break;
            case MoveState.LeftBackMove:
                FPlayerController.Instance.MoveLeftDownRelease();
                break;
            case MoveState.RightForwardMove:
                FPlayerController.Instance.MoveRightUpRelease();
                break;
            case MoveState.RightBackMove:
                FPlayerController.Instance.MoveRightDownRelease();
                break;
        }
    }

    /// <summary>
    /// Forwards only real changes. Non is handled by releasing forward movement alone; the other
    /// states map to their press call.
    /// </summary>
    protected void OnMoveStateChange(MoveState oldState, MoveState newState)
    {
        if (newState == oldState)
            return;

        switch (newState)
        {
            case MoveState.LeftMove:
                FPlayerController.Instance.MoveLeftPress();
                break;
            case MoveState.RightMove:
                FPlayerController.Instance.MoveRightPress();
                break;
            case MoveState.ForwardMove:
                FPlayerController.Instance.MoveUpPress();
                break;
            case MoveState.BackMove:
                FPlayerController.Instance.MoveDownPress();
                break;
            case MoveState.LeftForwardMove:
                FPlayerController.Instance.MoveLeftUpPress();
                break;
            case MoveState.LeftBackMove:
                FPlayerController.Instance.MoveLeftDownPress();
                break;
            case MoveState.RightForwardMove:
                FPlayerController.Instance.MoveRightUpPress();
                break;
            case MoveState.RightBackMove:
                FPlayerController.Instance.MoveRightDownPress();
                break;
            case MoveState.Non:
                FPlayerController.Instance.MoveUpRelease();
                break;
        }
    }

    /// <summary>
    /// Finger currently holding a direction button, or -1 when none is tracked.
    /// </summary>
    protected int curTouchFingerId = -1;

    /// <summary>
    /// Tracks at most one finger on the direction buttons. While the tracked finger stays on any
    /// direction button, nothing changes. Otherwise the last other finger found on a button takes
    /// over and its state is sent. When no button is touched, the button becomes null and Non is
    /// sent.
    /// </summary>
    public virtual void ProcessTouches()
    {
        if (Input.touchCount > 0)
        {
            GameObject dir_btn = null;
            Touch t;
            int new_id = -1;
            int keep_id = -1;
            for (var i = 0; i < Input.touchCount; ++i)
            {
                t = Input.GetTouch(i);
                UICamera.MouseOrTouch touch = UICamera.GetTouch(t.fingerId);
                if (touch.current != null && IsTouchDirBtn(touch.current))
                {
                    if (curTouchFingerId != -1 && t.fingerId == curTouchFingerId)
                    {
                        // The tracked finger wins over any other button touch, so sliding a second
                        // finger onto a button does not steal control.
                        keep_id = i;
                        break;
                    }
                    else
                    {
                        dir_btn = touch.current;
                        new_id = t.fingerId;
                    }
                }
            }

            if (keep_id != -1)
            {
                return;
            }

            // A different button, including none, becomes current and its state is sent. If the
            // button is the same, only the finger id is cleared, so the next frame picks it up
            // again.
            if (curTouchDirBtn != dir_btn)
            {
                curTouchFingerId = new_id;
                curTouchDirBtn = dir_btn;
                OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState, GetMoveState(curTouchDirBtn));
            }
            else
            {
                curTouchFingerId = -1;
            }
        }
        else
        {
            curTouchFingerId = -1;
        }
    }

    /// <summary>
    /// Mouse version of ProcessTouches: the first of three mouse slots over a direction button
    /// decides the state, and a release sends Non.
    /// </summary>
    public virtual void ProcessMouse()
    {
        GameObject dir_btn = null;
        for (int i = 0; i < 3; ++i)
        {
            UICamera.MouseOrTouch mouse = UICamera.GetMouse(i);
            if (mouse.current != null && IsTouchDirBtn(mouse.current))
            {
                dir_btn = mouse.current;
                break;
            }
        }

        if (curTouchDirBtn != dir_btn)
        {
            curTouchDirBtn = dir_btn;
            OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState, GetMoveState(curTouchDirBtn));
        }
    }

    protected Vector3 joystickCenterScreenPos;
    public virtual void SetJoysickPosition()
    {
        // Screen-space centre that On_TouchJoystickArea measures touch directions from; it must be
        // set before that method is used.
        joystickCenterScreenPos = UICamera.mainCamera.WorldToScreenPoint(m_basePointObj.transform.position);
    }

    public virtual CameraReplyType GetCameraReplyTypeWhenMove()
    {
        return CameraReplyType.FullScreen;
    }

    public virtual void ChangeCameraReply(CameraReplyType type)
    {
        if (m_fpsPlayerControl != null)
        {
            m_fpsPlayerControl.ChangeInputSystemType(type);
        }
    }
    /// <summary>
    /// 控制人物移动
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="camera"></param>
    public virtual void ToMove(Vector3 dir, Transform camera)
    {
        // Rotates the input around Y by the camera's yaw only, so pitch does not tilt movement;
        // the result has unit length, or is zero for a zero input.
        m_joyStickDir = Quaternion.Euler (0, camera.eulerAngles.y, 0) * dir.normalized;
    }
        
    

    public virtual void On_JoystickMove(MovingJoystick move)
    {
        // Per-axis dead zone: for a joystickValue of (0.5, 0.9) the direction becomes (0, 0, 0.9).
        m_joyStickDir.x = Mathf.Abs(move.joystickValue.x) > m_joystickMovePrecent ? move.joystickValue.x : 0;
        m_joyStickDir.y = 0;
        m_joyStickDir.z = Mathf.Abs(move.joystickValue.y) > m_joystickMovePrecent ? move.joystickValue.y : 0;
        if (move != null)
        {
            //得到摇杆的偏向角度   和水平右面方向作比较
            float degree = move.Axis2Angle(true);
            // Degrees for a left-pointing stick are shifted up by 360 into the 0 to 360 range
            // GetMoveStateByDegree expects, so -90 becomes 270, which is LeftMove.
            if (move.joystickAxis.x < 0)
            {
                degree = 360 + degree;
            }

            MoveState temState = GetMoveStateByDegree(degree);
            if (m_fpsPlayerControl != null && m_fpsPlayerControl.PlayerMoveControl != null)
            {
                // Writes the move state only when it changes.
                if (m_fpsPlayerControl.PlayerMoveControl.PlayerMoveState != temState)
                    m_fpsPlayerControl.PlayerMoveControl.PlayerMoveState = temState;
            }
        }
    }

    public virtual void On_JoystickMoveStart(MovingJoystick move)
    {
    }

    public virtual void On_JoystickMoveEnd(MovingJoystick move)
    {
        m_isToMove = false;
    }

    private void ResetDoubleClickCounter()
    {
        joystickClickCount = 0;
        afterJoystickClickDeltaTime = 0;
    }

    /// <summary>
    /// A touch is valid only if some finger is down and no finger is on a non-mask UI object in the
    /// left half of the screen.
    /// </summary>
    private bool is_touch_valid_moblie()
    {
        bool isValid = true;
        if (Input.touchCount > 0)
        {
            for (var i = 0; i < Input.touchCount; ++i)
            {
                Touch t = Input.GetTouch(i);
                UICamera.MouseOrTouch touch = UICamera.GetTouch(t.fingerId);
                if (touch.current != null && touch.current != m_bgMaskRectUIObj)
                {
                    if (t.position.x < Screen.width / 2f)
                    {
                        isValid = false;
                        break;
                    }
                }
            }
        }
        else
        {
            isValid = false;
        }

        return isValid;
    }

    /// <summary>
    /// Two valid touch starts less than 0.4 s apart raise On_JoystickDoubleClick. The first start
    /// finds the timer above 0.4 and resets it to 0. A second start at, say, 0.3 s raises the count
    /// to 1 and fires. An invalid start sets is_touch_ui, which blocks detection for the next 0.5
    /// s.
    /// </summary>
    public virtual void On_JoystickTouchStart(MovingJoystick move)
    {
        if(!is_touch_ui)
        {
            bool isValidTouch = false;
            isValidTouch = is_touch_valid_moblie();
            if(isValidTouch)
            {
                if (afterJoystickClickDeltaTime < 0.4f)  //间隔 0.4 双击加速
                {
                    joystickClickCount++;
                    if (joystickClickCount >= 1)
                    {
                        ResetDoubleClickCounter();
                        On_JoystickDoubleClick();
                    }
                }
                else
                {
                    ResetDoubleClickCounter();
                }
            }
            else
            {
                is_touch_ui = true;
                touch_ui_cd_delta_time = 0;
                ResetDoubleClickCounter();
            }
             
        }
        else
        {
            ResetDoubleClickCounter();
        }

    }

    public virtual void On_JoystickTouchUp(MovingJoystick move)
    {
        // Clears a sprint started by FastRun and stops movement; requires the controller, the
        // player control and its move control to exist.
        if (FPlayerController.Instance != null && m_fpsPlayerControl != null && m_fpsPlayerControl.PlayerMoveControl != null)
        {
            if (FPlayerController.Instance.InForwardSpringUp())
            {
                FPlayerController.Instance.SetForwardSpringUp(false);
            }
            m_fpsPlayerControl.PlayerMoveControl.PlayerMoveState = MoveState.Non;
        }
    }

    public virtual void On_JoystickDoubleTap(MovingJoystick move)
    {

    }

    public virtual void On_ButtonDown(string buttonName)
    {
    }

    public virtual void On_ButtonUp(string buttonName)
    {
    }

    public virtual void On_JoystickDoubleClick()
    {
    }

    public virtual void On_TouchingUI(GameObject ui_obj)
    {

    }

    /// <summary>
    /// Angle from screen up, made clockwise over 0 to 360. A touch straight right of centre gives
    /// 90, which is RightMove. A touch straight left gives 90 turned into 270, which is LeftMove. A
    /// touch straight up (x = 0) gives 360, which is ForwardMove.
    /// </summary>
    public virtual void On_TouchJoystickArea(Vector3 touch_screen_pos)
    {
        //得到人物移动方向
        Vector3 dir = touch_screen_pos - joystickCenterScreenPos;
        float angle = Vector3.Angle(dir, Vector3.up);
        if (dir.x <= 0)
            angle = 360 - angle;

        MoveState ms = GetMoveStateByDegree(angle);
        // lastMoveState keeps repeated touches in the same sector from resending the state.
        if (lastMoveState != ms)
        {
            lastMoveState = ms;
            OnMoveStateChange(FpsPlayerControl.PlayerCurMoveState, ms);
        }
    }

    //设置人物移动切准星状态  来自摇杆的数据
    private MoveState lastMoveState;
    public virtual void On_ExitJoystickTouchArea()
    {
        // Reset so that re-entering the area in the same sector sends its state again.
        lastMoveState = MoveState.Non;
        OnMoveStateChange(FpsPlayerControl.PlayerCurMoveState, MoveState.Non);
    }

    /// <summary>
    /// 添加一个状态，在入队之前  例如：正移动+左移动 -->先 右移动-->如果没停下--
    /// </summary>
    public virtual void AddKeyToCurrentList(MoveState key)
    {
        if (m_currentMoveType != null)
        {
            // Stores the enum's integer value as a string, matching the entries of m_moveTypeList.
            m_currentMoveType.Add(((int)key).ToString());
        }
    }
    /// <summary>
    /// 从队列中删除指定的状态  每移动到某个位置后，把队列进行出队%remove%
    /// </summary>
    public virtual void RemoveKeyFromCurrentList(MoveState key)
    {
        
        if (m_currentMoveType != null && m_currentMoveType.Count > 0)
        {
            // Removes the entry for the key's value minus m_stateDistance; with a distance of 8, a
            // key with value 9 removes "1".
            m_currentMoveType.Remove((((int)key - m_stateDistance)).ToString());
        }
    }
    public virtual void ShowCurrentList(string str)
    {
        
       
        if (m_currentMoveType != null && m_currentMoveType.Count > 0)
        {
            for (int i = 0; i < m_currentMoveType.Count; i++)
            {

                FDebug.Log(str + "###############" + " m_currentMoveType["+i+"] = " + m_currentMoveType[i]);
            }
        }
    }

    /// <summary>
    /// 最主要的移动操作 除切准星状态，判断人物移动状态---已经唯一  单纯的操作摇杆就没有其余的  要改变其余需要更行这段算法
    /// </summary>
    /// <returns>The current move state.</returns>
    public virtual MoveState GetCurrentMoveState()
    {
        MoveState newState = MoveState.Non;
        if (m_currentMoveType != null && m_currentMoveType.Count > 0)
        {

            string EnumId = m_currentMoveType[m_currentMoveType.Count - 1];
            if (m_currentMoveType.Count > 1)
            {
                EnumId = m_currentMoveType[m_currentMoveType.Count - 2] + "_" + m_currentMoveType[m_currentMoveType.Count - 1];
                if (m_moveTypeList.IndexOf(EnumId) == -1)
                {
                    EnumId = m_currentMoveType[m_currentMoveType.Count - 1] + "_" + m_currentMoveType[m_currentMoveType.Count - 2];

                }
                if (m_moveTypeList.IndexOf(EnumId) == -1)
                {
                    EnumId = m_currentMoveType[m_currentMoveType.Count - 1];
                }
            }
            newState = (MoveState)m_moveTypeList.IndexOf(EnumId);
        }

        return newState;
    }

    /// <summary>
    /// Makes this the player's active touch scheme and reinitialises it; nothing happens without a
    /// player control.
    /// </summary>
    public virtual void ChangeActive()
    {
        if (m_fpsPlayerControl != null)
        {
            if (null != m_fireBtn)
            {
                m_fireBtn.SetActive(true);
            }
            m_fpsPlayerControl.OnChangeTouchOperate(this);
            Init();
        }
    }

	/// <summary>
	/// Forces forward movement and turns on forward spring-up; On_JoystickTouchUp turns it off
	/// again.
	/// </summary>
	public void FastRun ()
	{
		m_fpsPlayerControl.PlayerMoveControl.PlayerMoveState = MoveState.ForwardMove;
        FPlayerController.Instance.SetForwardSpringUp(true);
	}

    /// <summary>
    /// Splits the circle into 22.5-degree sectors, with forward straddling 0 and 360. For example,
    /// 100 falls in (67.5, 112.5] and gives RightMove. Exactly 0, negative values and values above
    /// 360 give Non.
    /// </summary>
    public MoveState GetMoveStateByDegree(float degree)
    {
        float segment = 22.5f;
        if (0 < degree && degree <= segment)
        {
            return MoveState.ForwardMove;
        }
        else if (1 * segment < degree && degree <= 3 * segment)
        {
            return MoveState.RightForwardMove;
        }
        else if (3 * segment < degree && degree <= 5 * segment)
        {
            return MoveState.RightMove;
        }
        else if (5 * segment < degree && degree <= 7 * segment)
        {
            return MoveState.RightBackMove;
        }
        else if (7 * segment < degree && degree <= 9 * segment)
        {
            return MoveState.BackMove;
        }
        else if (9 * segment < degree && degree <= 11 * segment)
        {
            return MoveState.LeftBackMove;
        }
        else if (11 * segment < degree && degree <= 13 * segment)
        {
            return MoveState.LeftMove;
        }
        else if (13 * segment < degree && degree <= 15 * segment)
        {
            return MoveState.LeftForwardMove;
        }
        else if (360 - segment < degree && degree <= 360)
        {
            return MoveState.ForwardMove;
        }

        return MoveState.Non;

    }


}
