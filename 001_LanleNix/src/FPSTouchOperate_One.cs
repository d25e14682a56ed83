/*
 * Single-stick variant of the touch scheme, in which the virtual stick both moves and fires. The
 * stick is unrestricted and is moved onto the base-point object every frame, while direction
 * buttons are also polled. Touching the stick starts firing and releasing it stops firing. Moving
 * it limits camera reply to the left screen until the move ends. The inherited mouse and mobile
 * touch passes are overridden as empty, so base.Update no longer toggles the stick from UI
 * touches.
 */
using UnityEngine;

public class FPSTouchOperate_One : FPSTouchOperate
{
    public GameObject down_btn;

    protected float m_x;                         //x轴方向的摇杆位置
    protected float m_y;                         //y轴方向的摇杆位置
    protected Vector3 m_joystickPos = Vector3.zero;       //记录开始摇杆的位置
    protected Vector3 m_fireBtnPos = Vector3.zero;        //记录开枪键的位置

    public override void Start()
    {
        base.Start();
        if (m_joyStick != null)
        {
            // Runs after base.Start, so it overrides the restriction set there.
            m_joyStick.RestrictArea = false;
        }

    }

    public override void Init()
    {
        base.Init();
        
    }

	public void UpdateJoyStickPositon ()
	{
		//只是改变虚拟摇杆的位置  不改变颜色  不改变区域 等等.......
		if (m_basePointObj != null) {
			// Converts the base point's screen position to EasyTouch virtual-screen units. Y is
			// flipped because the offset is measured from the top.
			Vector3 viewportPoint = UICamera.mainCamera.WorldToScreenPoint (m_basePointObj.transform.position);
			float new_x = viewportPoint.x / VirtualScreen.xRatio;
			float new_y = VirtualScreen.height - viewportPoint.y / VirtualScreen.yRatio;
			// With no anchor, the offset is an absolute position rather than one relative to a
			// screen corner.
			m_joyStick.JoyAnchor = EasyJoystick.JoystickAnchor.None;
			m_joyStick.JoystickPositionOffset = new Vector2 (new_x, new_y);
		}
	}

    public override void Update()
    {
        // Besides the timers, base.Update calls the overridden, empty Update_TouchUI_Mobile, so
        // the stick's activation is not changed here.
        base.Update();

        ProcessTouches();
		UpdateJoyStickPositon ();
    }

    public override void SetJoysickPosition()
    {
        base.SetJoysickPosition();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Runs after base.OnDestroy has detached events and the fire-button hook; clears the
        // movement lists.
        if (m_moveTypeList != null)
        {
            m_moveTypeList.Clear();
            m_moveTypeList = null;
        }
        if (m_currentMoveType != null)
        {
            m_currentMoveType.Clear();
            m_currentMoveType = null;
        }
    }

    public override CameraReplyType GetCameraReplyTypeWhenMove()
    {
        return CameraReplyType.LeftScreen;
    }

    public override void On_JoystickMoveStart(MovingJoystick move)
    {
        base.On_JoystickMoveStart(move);
        ChangeCameraReply(CameraReplyType.LeftScreen);
    }

    public override void On_JoystickMoveEnd(MovingJoystick move)
    {
        base.On_JoystickMoveEnd(move);
        ChangeCameraReply(CameraReplyType.FullScreen);
    }

    //触摸摇杆时开启射击
    public override void On_JoystickTouchStart(MovingJoystick move)
    {
        base.On_JoystickTouchStart(move);
        if (FPlayerController.Instance != null)
        {
            // Firing begins on every stick touch, after the base double-click handling has run.
            FPlayerController.Instance.StartFire();
        }
    }

    //执行摇杆释放时关闭射击
    public override void On_JoystickTouchUp(MovingJoystick move)
    {
        base.On_JoystickTouchUp(move);

        if (FPlayerController.Instance != null)
        {
           FPlayerController.Instance.StopFire();
        }
    }


    public override void ToMove(Vector3 dir, Transform camera)
    {
        m_joyStickDir = Quaternion.Euler(0, camera.eulerAngles.y, 0) * dir.normalized;
    }

    public override void Update_TouchUI_Mouse()
    {

    }
    public override void Update_TouchUI_Mobile()
    {

    }
}
