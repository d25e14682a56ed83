/*
 * Turns touch, mouse and key input into camera moves and dispatcher events each frame.
 * UpdateMobileTouchEndEvent runs first. It finds the leftmost touch not held by an NGUI widget,
 * flags whether it lies left of ScreenEffectiveWidth, tracks a swipe of touch 0 for Touch_End and
 * builds up touchRange. UpdateMoveInput then returns early during FrontEnd, pause, and challenge
 * revive or result screens. Otherwise UpdateMobileMoveInput turns the largest drag into a camera
 * move and sends the leftmost touch as JoyStickMove. AdjustCtrlFactor sets the sensitivities these
 * steps multiply or divide by.
 */
using UnityEngine;
using System.Collections.Generic;

public class FInputSystem : MonoBehaviour
{
    /// <summary>
    /// isValidTouch is true only between a Began on touch 0 that no UI widget holds and the
    /// matching Ended, which then fires Touch_End.
    /// </summary>
    bool isValidTouch;
    float startTouchTime;
    /// <summary>
    /// Set back to positive infinity after each Touch_End is fired.
    /// </summary>
    float stopTouchTime = float.PositiveInfinity;

    Vector2 startTouchPos;
    Vector2 stopTouchPos;
    bool bTouchedBegin = false;
    /// <summary>
    /// touchRange adds up the scaled vertical speed of touch 0 while it moves in the bottom-left
    /// area. It is reset when touches stop, when a touch begins or ends, or when the touch leaves
    /// that area.
    /// </summary>
    float touchRange = 0;

    #region 触摸灵敏度因子
    /// <summary>
    /// Base factors: AdjustCtrlFactor sets mouse sensitivity to factorWin times the user factor,
    /// and touch sensitivity to factorMobil divided by it.
    /// </summary>
    float factorWin = 10;
    float factorMobil = 2;
    #endregion

    #region 当前触摸灵敏度因子
    /// <summary>
    /// These values apply until AdjustCtrlFactor first runs. Touch drag is divided by
    /// curfactorMobil, so a larger value turns the camera more slowly.
    /// </summary>
    float curfactorWin = 5;
    float curfactorMobil = 4;
    float curfactorMobilX;

    /// <summary>
    /// 当前触摸灵敏度因子
    /// 为了减少触摸事件累加造成的镜头扭动，暂时用一个触摸灵敏度系数来拉平，看起来不会太顿
    /// </summary>
    public float CurfactorMobilX
    {
        get { return curfactorMobilX; }
        set { curfactorMobilX = value; }
    }
    #endregion

    /// <summary>
    /// 鼠标是否左屏,用作触屏灵敏度的修正
    /// </summary>
    protected bool m_isMouseLeftScreen;

    #region 换枪左移屏压信息
    /// <summary>
    /// 换枪左移屏压信息
    /// </summary>
    protected float m_screenEffectiveWidth = Screen.width;

    public float ScreenEffectiveWidth
    {
        get { return m_screenEffectiveWidth; }
        set { m_screenEffectiveWidth = value; }
    }
    #endregion

    /// <summary>
    /// 当前触摸灵敏度因子
    /// </summary>
    public float CurfactorMobil
    {
        get { return curfactorMobil; }
        set { curfactorMobil = value; }
    }

    /// <summary>
    /// 当前鼠标灵敏度
    /// </summary>
    public float CurfactorWin
    {
        get { return curfactorWin; }
        set { curfactorWin = value; }
    }

    public bool IsMouseLeftScreen
    {
        get { return m_isMouseLeftScreen; }
        set { m_isMouseLeftScreen = value; }
    }

    public virtual void Start()
    {
        // Free-move mode uses a base touch factor of 10 instead of 2. After AdjustCtrlFactor, the
        // same drag then turns the camera five times less.
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            factorMobil = 10;
        }
        else
        {
            factorMobil = 2;
        }
    }

    public virtual void Update()
    {
        // This must run before UpdateMoveInput, because it refreshes m_isMouseLeftScreen, which
        // the move step checks before doing anything.
        UpdateMobileTouchEndEvent();

        UpdateMoveInput();
        UpdateKeyCodeEvent();
    }

    /// <summary>
    /// Finger ids of touches that began on the right half of the screen. These touches still add to
    /// the camera drag but never become the joystick finger; an id leaves the set when its touch
    /// reaches Ended.
    /// </summary>
    HashSet<int> rightSideTouch = new HashSet<int>();

    void UpdateKeyCodeEvent()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is sent asynchronously, and only while the pop-up message box is hidden.
            if (!FPopMsgMgr.Instance.popMsgBox.gameObject.activeSelf)
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.KEY_CODE_KEY_INPUT, new KeyCodeEvent(KeyCode.Escape));
            }
        }
    }

    bool IsGamePaused()
    {
        FPlayerController p = FPlayerController.Instance;
        if (null != p)
        {
            FHUD hud = p.myHUD;
            // When the normal pause panel exists, only its active state counts and the free-move
            // pause panel is not checked.
            if (null != hud && null != hud._gamePause)
            {
                if (hud._gamePause.gameObject.activeSelf)
                {
                    return true;
                }
            }
            else if (null != hud && null != hud._pvpFreeMoveGamePause && hud._pvpFreeMoveGamePause.gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 为了编辑器一致而做的左半屏触摸修改
    /// </summary>
    void UpdateEditorTouch()
    {
        // 左半屏  只有屏压改变 向量为(0,0）
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = Input.mousePosition;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JoyStickMove, new TouchLeftMostPosEvent(pos.x, pos.y));
        }
    }

    void UpdateMoveInput()
    {
        // 开场动画播放的时候不拖动镜头
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            return;
        }

        if (IsGamePaused())
        {
            return;
        }

        // Camera drag stops during challenge revive pauses and during the result screens of either
        // challenge mode.
        if (FChallengeManager.IsChlging && null != FGameManager.Instance && FGameManager.Instance.IsInChlgRevivePause)
        {
            return;
        }
        if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsInChlgRevivePause)
        {
            return;
        }

        //反常挑战特殊处理添加
        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (null != FGameManager.Instance && FGameManager.Instance.IsInChlgEndResult)
            {
                return;
            }
        }

        UpdateMobileMoveInput();
    }

    void UpdateEditorMoveInput()
    {
        float x = 0f;
        float y = 0f;

        if (Application.isLoadingLevel)
        {
            return;
        }

        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
        {
            FPlayerController p = FPlayerController.Instance;
            if (p != null && p.CameraController != null && p.CameraController.IsLockCamera())
            {
                return;
            }
        }

        if (Input.GetButton("Fire1"))
        {
            x = Input.GetAxis("Mouse X") * curfactorWin;
            y = Input.GetAxis("Mouse Y") * curfactorWin;
        }

        // The two ifs nest: the camera moves only when the cursor is left of
        // m_screenEffectiveWidth and the drag on either axis is above 0.0001.
        if (Input.mousePosition.x < m_screenEffectiveWidth)
        if (Mathf.Abs(x) > 0.0001f || Mathf.Abs(y) > 0.0001f)
        {
            if (FPlayerController.Instance != null && FPlayerController.Instance.CameraController != null)
            {
                FPlayerController.Instance.CameraController.DoCameraMove(x, y);
            }

            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.CAMERA_MOVE_EVENT, new CameraMoveEvent(x, y));
        }
    }

    void UpdateMobileMoveInput()
    {
        // 开场动画播放的时候不拖动镜头
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            return;
        }

        int count = Input.touchCount;
        Vector2 result;
        //unity中 x:水平方向 y: 垂直方向 ， 镜头转动即相对于屏幕的水平方向， 镜头抬起即相对于屏幕的垂直方向
        result.x = 0; //水平方向上的滑动
        result.y = 0; //垂直方向上的滑动

        if (Application.isLoadingLevel)
        {
            return;
        }

        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
        {
            FPlayerController p = FPlayerController.Instance;
            if (p != null && p.CameraController != null && p.CameraController.IsLockCamera())
            {
                return;
            }
        }
        else
        {
            // Outside the game scene, a long stroke in the bottom-left area fires a JoyStickMove
            // with zero movement. The stroke counts once touchRange passes five screen widths, for
            // example 5400 on a screen 1080 wide.
            if (bTouchedBegin && touchRange != float.PositiveInfinity)
            {
                if (touchRange > Screen.width * 5)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JoyStickMove, new CameraMoveEvent(0, 0), 1001001);
                }
            }
        }

        // Starts just past the right edge, so finger.x < Screen.width later means a joystick
        // finger was found.
        Vector2 finger = new Vector2(Screen.width + 10, 0);

        for (int i = 0; i < count; i++)
        {
            Touch nth = Input.GetTouch(i);

            // In free-move mode, touches whose raw start position is right of ScreenEffectiveWidth
            // are ignored entirely.
            if (FGlobalMiscData.Instance.isFreeMoveMode)
            {
                if (nth.rawPosition.x > FGameRoot.Instance.inputSystem.ScreenEffectiveWidth)
                {
                    continue;
                }
            }

            Vector2 positionTmp;

            UICamera.MouseOrTouch t = UICamera.GetTouch(nth.fingerId);

            // Touches pressing an NGUI widget belong to the UI and are skipped for both drag and
            // joystick.
            if (t.current != null && t.pressed != null)
            {
                continue;
            }

            if (nth.phase == TouchPhase.Began)
            {
                if (nth.position.x > Screen.width / 2)
                {
                    rightSideTouch.Add(nth.fingerId);
                }
            }

            if (nth.phase == TouchPhase.Ended)
            {
                bTouchedBegin = false;
                if (rightSideTouch.Contains(nth.fingerId))
                {
                    rightSideTouch.Remove(nth.fingerId);
                }
            }
            else
            {
                if (!rightSideTouch.Contains(nth.fingerId))
                {
                    if (nth.position.x < finger.x)
                    {
                        finger = nth.position;
                    }
                }

                positionTmp = t.delta;

                // 只取方向比较正的
                if (Mathf.Abs(positionTmp.x) > Mathf.Abs(result.x))
                {
                    result.x = positionTmp.x;
                }
                if (Mathf.Abs(positionTmp.y) > Mathf.Abs(result.y))
                {
                    result.y = positionTmp.y;
                }

                positionTmp = nth.deltaPosition;
                if (Mathf.Abs(positionTmp.x) > Mathf.Abs(result.x))
                {
                    result.x = positionTmp.x;
                }
                if (Mathf.Abs(positionTmp.y) > Mathf.Abs(result.y))
                {
                    result.y = positionTmp.y;
                }
            }

        }

        // Nothing happens unless the leftmost free touch was found left of ScreenEffectiveWidth
        // this frame.
        if (m_isMouseLeftScreen)
        {
            if (Mathf.Abs(result.x) > 0.0001f || Mathf.Abs(result.y) > 0.0001f)
            {
                // curfactorMobilX is added to the horizontal drag before dividing. For example, a
                // drag of (12, 4) with offset 0 and curfactorMobil 4 gives a camera move of (3,
                // 1).
                float x = (result.x + curfactorMobilX) / curfactorMobil;
                float y = (result.y) / curfactorMobil;

                if (FPlayerController.Instance != null && FPlayerController.Instance.CameraController != null)
                {
                    FPlayerController.Instance.CameraController.DoCameraMove(x, y);
                }

                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.CAMERA_MOVE_EVENT, new CameraMoveEvent(x, y));
            }

            if (finger.x < Screen.width)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JoyStickMove, new TouchLeftMostPosEvent(finger.x, finger.y));
            }
        }
    }

    void UpdateMobileTouchEndEvent()
    {
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            return;
        }

        int count = Input.touchCount;
        if (count <= 0)
        {
            touchRange = 0;
            return;
        }

        Vector2 finger = new Vector2(Screen.width + 10, 0);
        // With no touches the method returned above, leaving the flag from the last frame; the
        // move step then has no drag or finger to use.
        m_isMouseLeftScreen = false;

        for (int i = 0; i < count; i++)
        {
            Touch nth = Input.GetTouch(i);

            UICamera.MouseOrTouch t = UICamera.GetTouch(nth.fingerId);
            if (t.current != null && t.pressed != null)
            {
                continue;
            }

            // Ended and cancelled touches do not count toward the leftmost finger.
            if (nth.phase == TouchPhase.Ended || nth.phase == TouchPhase.Canceled)
            {
                continue;
            }

            if (nth.position.x < finger.x)
            {
                finger = nth.position;
            }
        }

        if (finger.x < m_screenEffectiveWidth)
        {
            m_isMouseLeftScreen = true;
        }

        // Swipe tracking follows only touch index 0, whichever finger holds that index this frame.
        Touch touch = Input.GetTouch(0);

        if (touch.phase == TouchPhase.Began)
        {
            touchRange = 0f;
            bTouchedBegin = true;
            UICamera.MouseOrTouch t = UICamera.GetTouch(touch.fingerId);
            // A swipe that starts on a UI widget is marked invalid, so its end fires no Touch_End.
            if (t.current != null)
            {
                isValidTouch = false;
                return;
            }

            isValidTouch = true;
            startTouchTime = Time.time;
            startTouchPos = touch.position;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            touchRange = 0f;
            if (isValidTouch)
            {
                stopTouchTime = Time.time;
                stopTouchPos = touch.position;

                // Touch_End carries the movement from start to end and both times. For example, a
                // start at (100,200) and an end at (160,180) give dx 60 and dy -20.
                float dx = (stopTouchPos - startTouchPos).x;
                float dy = (stopTouchPos - startTouchPos).y;

                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Touch_End, new TouchEndEvent(dx, dy, startTouchTime, stopTouchTime));
                stopTouchTime = float.PositiveInfinity;

                isValidTouch = false;
            }
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            // Outside the bottom-left area the total resets. Inside it, the total grows by
            // curfactorMobil times vertical pixels per millisecond, with the time never below 1
            // ms. For example, deltaY 30 over 0.016 s with curfactorMobil 4 adds 4 × 30 / 16 =
            // 7.5.
            if (touch.position.x > Screen.width / 6f || touch.position.y > Screen.height / 2f)
            {
                touchRange = 0f;
            }
            else
            {
                float t = curfactorMobil * (Mathf.Abs(touch.deltaPosition.y) / Mathf.Max(1f, touch.deltaTime * 1000));
                touchRange = touchRange + t;
            }
        }
    }

    public void AdjustCtrlFactor(float factor)
    {
        // Factors outside 0.1 to 1 are ignored. A factor of 0.5 gives mouse 10 × 0.5 = 5 and touch
        // 2 / 0.5 = 4, which match the starting values, and a smaller factor slows both.
        if (factor < 0.1f || factor > 1f)
        {
            return;
        }

        curfactorWin = factor * factorWin;
        curfactorMobil = factorMobil / factor;
    }
}
