/*
 * Sets up a touch layout with a fixed EasyButton fire button and a joystick that is hit-tested by
 * radius. Awake caches the button, and Start scales it to the UI reference size. Down and up
 * events for Oper2_Button start and stop fire on FPlayerController. Showing or hiding the joystick
 * also shows or hides the button and forces a button-up, and camera handling during movement is
 * reported as full screen.
 */
using UnityEngine;

public class FPSTouchOperate_Two : FPSTouchOperate
{
    public GameObject fire_button_obj;
    public GameObject down_btn;

    [HideInInspector]
    public EasyButton fire_button;
    public override void Awake()
    {
        base.Awake();
        // fire_button stays null when no object is assigned.
        if (fire_button_obj != null)
        {
            fire_button = fire_button_obj.GetComponent<EasyButton>();
        }
    }

    public override void Start()
    {
        base.Start();

        float ajustedWith = UIRoot.GetAjustWidth();
        float ajustedHight = Mathf.Max((UIRoot.manualHeight / (float)Screen.height), (UIRoot.manualWidth / (float)Screen.width)) * Screen.height;

        float scale = 1;
        if (ajustedWith > UIRoot.manualWidth)
        {
            scale = UIRoot.manualWidth / ajustedWith;
        }
        // When this check holds it overrides the width result, and no reduction factor is applied;
        // a 1440x1080 screen with a 1280x720 reference gives a scale of 1.33.
        if (ajustedHight > UIRoot.manualHeight)
        {
            scale = ajustedHight / UIRoot.manualHeight;
        }
        fire_button.Scale = new Vector2(scale, scale);
    }

    public override void On_ButtonDown(string buttonName)
    {
        // Only Oper2_Button starts fire, and the matching up event stops it; other names are
        // ignored.
        if (buttonName == "Oper2_Button")
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.StartFire();
            }
        }
    }

    public override void On_ButtonUp(string buttonName)
    {
        if (buttonName == "Oper2_Button")
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.StopFire();
            }
        }
    }

    public override void SetJoystickActive(bool isShow)
    {
        base.SetJoystickActive(isShow);
        // The fire button object is shown or hidden with the joystick, and a synthetic
        // Oper2_Button release then stops any fire in progress, so firing does not stay on across
        // the toggle.
        if(fire_button_obj != null)
        {
            fire_button_obj.SetActive(isShow);
        }

        //状态修正
        On_ButtonUp("Oper2_Button");
    }

    //while player fire, not to make the slider view
    public override void Update_AimWhenTouchingFireBtn()
    {

    }

    /// <summary>
    /// While moving, this layout reports full-screen camera handling in place of the base result.
    /// </summary>
    public override CameraReplyType GetCameraReplyTypeWhenMove()
    {
        return CameraReplyType.FullScreen;
    }

    public override void Update()
    {
        // The base update runs first; the empty aim override that follows does nothing, so only
        // the dead-zone choice remains.
        base.Update();
        Update_AimWhenTouchingFireBtn();

        // Uses the normal dead zone when FPlayerController.Instance is null. A doubled dead zone during forward
        // spring-up keeps small drags from interrupting it.
        if (FPlayerController.Instance != null && FPlayerController.Instance.InForwardSpringUp())
        {
            m_joyStick.deadZone = deadAreaSize * 2;
        }
        else
        {
            m_joyStick.deadZone = deadAreaSize;
        }
    }

    public override void SetJoysickPosition()
    {
        base.SetJoysickPosition();
    }

    /// <summary>
    /// Uses the same strictly-inside-radius test on squared distance: the tracked finger first,
    /// then the last touch inside, which becomes tracked, and otherwise tracking clears and the
    /// exit handler runs.
    /// </summary>
    public override void ProcessTouches()
    {
        if (Input.touchCount > 0)
        {
            Touch t;
            int idx1 = -1;
            int idx_current = -1;
            for (int i = 0; i < Input.touchCount; i++)
            {
                t = Input.GetTouch(i);
                Vector3 screenPos = new Vector3(t.position.x, t.position.y, 0);
                Vector3 toCenter = screenPos - joystickCenterScreenPos;
                if (toCenter.sqrMagnitude < joystickTouchRadius * joystickTouchRadius)
                {
                    if(curTouchFingerId != -1 && t.fingerId == curTouchFingerId)
                    {
                        idx_current = i;
                        break;
                    }

                    idx1 = i;
                }
            }

            if (idx_current != -1)
            {
                t = Input.GetTouch(idx_current);
                Vector3 screenPos = new Vector3(t.position.x, t.position.y, 0);
                On_TouchJoystickArea(screenPos);
            }else if (idx1 != -1)
            {
                curTouchFingerId = Input.GetTouch(idx1).fingerId;
                t = Input.GetTouch(idx1);
                Vector3 screenPos = new Vector3(t.position.x, t.position.y, 0);
                On_TouchJoystickArea(screenPos);
            }
            else
            {
                curTouchFingerId = -1;
                On_ExitJoystickTouchArea();
            }
        }
        else //no touch
        {
            curTouchFingerId = -1;
            On_ExitJoystickTouchArea();
        }
    }

    public override void ProcessMouse()
    {
        // The mouse test uses <=, so a cursor exactly on the radius counts as inside.
        if ((Input.mousePosition - joystickCenterScreenPos).sqrMagnitude <= (joystickTouchRadius * joystickTouchRadius))
        {
            On_TouchJoystickArea(Input.mousePosition);
        }
        else
        {
            On_ExitJoystickTouchArea();
        }
    }

    public override void On_JoystickDoubleClick()
    {
        // Needs the controller, m_fpsPlayerControl and its move control; if any of them is missing
        // nothing happens, including the aiming reset below.
        if (FPlayerController.Instance != null && m_fpsPlayerControl != null && m_fpsPlayerControl.PlayerMoveControl != null)
        {
            FPlayerController.EPlayerState state = FPlayerController.Instance.PlayerState.GetState();
            if (state == FPlayerController.EPlayerState.STANDING)
            {
                FPlayerController.Instance.OnClickCrouchButton();
                FastRun();
            }
            else
            {
                FastRun();
            }

            FPlayerController.Instance.SetPlayerAiming(false);
        }
            

    }
}
