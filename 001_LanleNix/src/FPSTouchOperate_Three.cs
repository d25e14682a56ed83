/*
 * Moves the fire button to follow the player's right-hand finger, and hit-tests a left joystick
 * area by radius. Each Update first ends any repositioning pause older than 0.2 seconds and runs
 * the base update. It then picks one right-side touch, shifts the EasyButton's offset toward it,
 * and sets the joystick dead zone. A touch on other UI, or the end of firing, calls StopUpdatePos,
 * which blocks UpdateFireBtnPos until that pause runs out. Fire starts and stops on
 * FPlayerController through button callbacks for Oper3_Button.
 */
using UnityEngine;

public class FPSTouchOperate_Three : FPSTouchOperate
{
    public GameObject down_btn;
    public GameObject virtualDirObj;
    public GameObject virtualDirAnchorObj;
    public GameObject fireBtnBorderAnchorObj;
    [HideInInspector]
    public EasyButton easyButton;
    /// <summary>
    /// Seconds counted since StopUpdatePos paused repositioning; Update clears it and re-enables
    /// updates once it passes 0.2.
    /// </summary>
    private float stopUpdateBtnPosTotalTime = 0;

    public enum EJoystickState
    {
        None = 0,
        Move = 1,
        WaitFire = 2,
        Firing = 3,
    }

    Vector3 offsetVDir2FireBtn = Vector3.zero;
    Vector3 fireBtnStartPos = Vector3.zero;
    Vector3 virDirStartPos = Vector3.zero;
    /// <summary>
    /// While false, UpdateFireBtnPos returns at once; Update sets it back to true after the pause.
    /// </summary>
    bool canUpdateBtnPos = true;

    /// <summary>
    /// Stays -1 while no right-side finger is tracked; once set, that finger keeps priority over
    /// any new touch each frame.
    /// </summary>
    int curFingerId = -1;//当前滑动的手指id
    /// <summary>
    /// Touches at or left of this fraction of screen width never move the fire button; on a screen
    /// 1920 pixels wide the boundary is 729.6.
    /// </summary>
    float rightScreenRate = 0.38f;

    public override void Start()
    {
        base.Start();

        // easyButton is assigned only when m_fireBtn exists.
        if (m_fireBtn != null)
        {
            easyButton = m_fireBtn.GetComponent<EasyButton>();
        }

        // Records the start screen positions of the direction object and the fire button, and the
        // gap between them with z set to 0 so only the on-screen distance remains.
        if (UICamera.mainCamera != null && virtualDirObj != null && m_fireBtn != null)
        {
            Vector3 vdirStartPos = UICamera.mainCamera.WorldToScreenPoint(virtualDirObj.transform.position);
            Vector3 fireBtnStartScreenPos = UICamera.mainCamera.WorldToScreenPoint(m_fireBtn.transform.position);

            fireBtnStartPos = fireBtnStartScreenPos;
            virDirStartPos = vdirStartPos;

            offsetVDir2FireBtn = vdirStartPos - fireBtnStartScreenPos;
            offsetVDir2FireBtn.z = 0;
        }

        float ajustedWith = UIRoot.GetAjustWidth();
        // Screen height in UI units under the larger of the two reference ratios; for a 1440x1080
        // screen and a 1280x720 reference it is max(0.667, 0.889) * 1080 = 960.
        float ajustedHight = Mathf.Max((UIRoot.manualHeight / (float)Screen.height), (UIRoot.manualWidth / (float)Screen.width)) * Screen.height;

        float scale = 1;
        if (ajustedWith > UIRoot.manualWidth)
        {
            scale = UIRoot.manualWidth / ajustedWith;
        }
        // When this check holds it replaces the scale from the width check; in the example above
        // the scale becomes 960 / 720 = 1.33, and the 0.7 factor below makes it about 0.93.
        if (ajustedHight > UIRoot.manualHeight)
        {
            scale = ajustedHight / UIRoot.manualHeight;
        }

        easyButton.Scale = new Vector2(scale, scale) * 0.7f;
    }

    public override void Init()
    {
        // The direction object is placed on its anchor before base.Init runs, so the base setup
        // runs after the move.
        if (virtualDirAnchorObj != null && virtualDirObj != null)
        {
            virtualDirObj.transform.position = virtualDirAnchorObj.transform.position;
        }

        base.Init();
    }

    public override void On_ButtonDown(string buttonName)
    {
        // Only Oper3_Button starts fire, and the matching up event stops it; other names are
        // ignored.
        if (buttonName == "Oper3_Button")
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.StartFire();
            }
        }
    }

    public override void On_ButtonUp(string buttonName)
    {
        if (buttonName == "Oper3_Button")
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.StopFire();
            }
        }
    }

    void UpdateJoystickPos()
    {
        
    }


    void UpdateRightScreenTouch_Mouse()
    {
        if (Input.GetMouseButton(0))
        {
            UICamera.MouseOrTouch mouseOrTouch = UICamera.GetMouse(0);
            if (mouseOrTouch.current == null && mouseOrTouch.pressed == null)
            {
                //not on ui
                if (Input.mousePosition.x > Screen.width * rightScreenRate)
                {
                    //fire button position update
                    UpdateFireBtnPos(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                }
            }
            else
            {
                if(mouseOrTouch.current != m_fireBtn || mouseOrTouch.pressed != m_fireBtn)
                {
                    StopUpdatePos();
                    return;
                }
                if (Input.mousePosition.x > Screen.width * 0.4f)
                {
                    UpdateFireBtnPos(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                }
            }
        }
    }

    /// <summary>
    /// Pauses repositioning and resets the timer, so the 0.2-second wait counts from the latest
    /// call.
    /// </summary>
    void StopUpdatePos()
    {
        canUpdateBtnPos = false;
        stopUpdateBtnPosTotalTime = 0;
    }

    Vector2 ScreenToEasyVirtualScreen(Vector2 screenPos)
    {
        // Divides by the VirtualScreen ratios to convert real pixels into the space that the
        // EasyButton rectangle and offset use.
        float tx = screenPos.x / VirtualScreen.xRatio;
        float ty = screenPos.y / VirtualScreen.yRatio;
        return new Vector2(tx, ty);
    }

    void UpdateFireBtnPos(Vector3 touch_screen_pos)
    {
        if(canUpdateBtnPos == false)
        {
            return;
        }

        //easy button
        if (m_fireBtn != null && easyButton != null)
        {
            Rect btnRect = easyButton.ButtonRect;
            Vector2 oldOffset = easyButton.Offset;
            // Screen y is flipped against Screen.height to match the vertical axis of the button
            // rect before scaling.
            Vector2 touch_vvPos = ScreenToEasyVirtualScreen(new Vector2(touch_screen_pos.x, Screen.height - touch_screen_pos.y));
            Vector2 newOffset;
            // Shift that would put the rect centre under the finger, added to the current offset;
            // for example, rect x 100, width 80 and touch x 200 give 200 - 40 - 100 = 60, and an
            // old offset of -10 makes it 50.
            newOffset.x = touch_vvPos.x - btnRect.width/2 - btnRect.x;
            newOffset.y = touch_vvPos.y - btnRect.height/2 - btnRect.y;
            newOffset = newOffset + oldOffset;
            // Positive components are clamped to 0, so the offset never rises above zero on either
            // axis; the 50 above becomes 0.
            newOffset.x = newOffset.x > 0 ? 0 : newOffset.x;
            newOffset.y = newOffset.y > 0 ? 0 : newOffset.y;
            easyButton.Offset = newOffset;
            return;
        }
    }


    /// <summary>
    /// Chooses the right-side finger that moves the fire button. The tracked finger wins at once.
    /// Otherwise the last qualifying new touch is taken and becomes the tracked finger.
    /// </summary>
    void UpdateTouchRightScreen_Mobile()
    {
        if (Input.touchCount > 0)
        {
            Touch t;

            int idx1 = -1;//记录可用的 如未在处理的
            int idx_current = -1; //记录与处理中的是同一个手指id

            for (int i = 0; i < Input.touchCount; i++)
            {
                t = Input.GetTouch(i);
                //未在区域中
                if (t.position.x > Screen.width * rightScreenRate)
                {
                    if(curFingerId != -1 && t.fingerId == curFingerId)
                    {
                        idx_current = i;
                        break;
                    }

                    //手指id未和当前处理中的id相同
                    UICamera.MouseOrTouch mouseOrTouch = UICamera.GetTouch(t.fingerId);
                    // A touch on no UI, or on the fire button itself, qualifies; a touch on any
                    // other widget pauses repositioning.
                    if (mouseOrTouch.current == null && mouseOrTouch.pressed == null)
                    {
                        //not on ui
                        idx1 = i;
                    }else if((mouseOrTouch.current == m_fireBtn || mouseOrTouch.pressed == m_fireBtn))
                    {
                        idx1 = i;
                        continue;
                    }
                    else
                    {
                        StopUpdatePos();
                    }
                }
            }

            if(idx_current != -1)
            {
                t = Input.GetTouch(idx_current);
                UpdateFireBtnPos(new Vector3(t.position.x, t.position.y, 0));
            }else if (idx1 != -1)
            {
                t = Input.GetTouch(idx1);
                curFingerId = t.fingerId;
                UpdateFireBtnPos(new Vector3(t.position.x, t.position.y, 0));
            }
            else
            {
                // With no qualifying touch, tracking is cleared so the next right-side touch can
                // be taken.
                curFingerId = -1;
            }
        }
        else
        {
            curFingerId = -1;
        }

    }

    public override void Update()
    {
        if(canUpdateBtnPos == false)
        {
            // Counts the pause by frame time; at 60 frames per second, about 13 frames pass before
            // repositioning resumes.
            stopUpdateBtnPosTotalTime += Time.deltaTime;
            if(stopUpdateBtnPosTotalTime > 0.2f)
            {
                canUpdateBtnPos = true;
                stopUpdateBtnPosTotalTime = 0;
            }
        }
        base.Update();

        UpdateTouchRightScreen_Mobile();

        Update_AimWhenTouchingFireBtn();
        // Uses the normal dead zone when FPlayerController.Instance is null. The dead zone doubles
        // during the forward spring-up so small drags do not stop it.
        if (FPlayerController.Instance != null && FPlayerController.Instance.InForwardSpringUp())
        {
            m_joyStick.deadZone = deadAreaSize * 2;
        }
        else
        {
            m_joyStick.deadZone = deadAreaSize;
        }
    }

    public override void OnFireBtnClick(GameObject btn, bool state)
    {
        base.OnFireBtnClick(btn, state);
        // After the base handler, a false m_isFiring means firing has stopped, so the button stays
        // where it is for 0.2 seconds.
        if (m_isFiring == false)
        {
            StopUpdatePos();
        }
    }

    /// <summary>
    /// A touch counts when it lies strictly inside joystickTouchRadius of joystickCenterScreenPos,
    /// compared on squared distance; for example, radius 100 and an offset of (60, 80) give 3600 +
    /// 6400 = 10000, which is not below 10000, so that touch is outside. The tracked
    /// curTouchFingerId keeps control. Otherwise the last touch inside is tracked, and with none
    /// inside, tracking clears and On_ExitJoystickTouchArea runs.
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
                    if (curTouchFingerId != -1 && t.fingerId == curTouchFingerId)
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
            }
            else if (idx1 != -1)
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
        // The mouse test uses <=, so the (60, 80) offset at radius 100 counts as inside; only the
        // position is checked, not the button state.
        if((Input.mousePosition - joystickCenterScreenPos).sqrMagnitude <= (joystickTouchRadius * joystickTouchRadius))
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
        if (FPlayerController.Instance != null && m_fpsPlayerControl != null && m_fpsPlayerControl.PlayerMoveControl != null)
        {
            // A standing player goes through the crouch button handler before FastRun; any other
            // state goes straight to FastRun.
            FPlayerController.EPlayerState state = FPlayerController.Instance.PlayerState.GetState();
            if (state == FPlayerController.EPlayerState.STANDING)
            {
                FPlayerController.Instance.OnClickCrouchButton();
                FastRun();
            }else
            {
                FastRun();
            }
        }
        FPlayerController.Instance.SetPlayerAiming(false);
    }
}
