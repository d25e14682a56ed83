/*
 * Runs a scripted guide over the armor panel: each step checks that the parts it needs exist,
 * narrows the mask to one rectangle, shows a tip bubble and often a pointing finger, and then
 * records its phase. Steps move forward in one of two ways: through a single pending timer that
 * Update ticks, or through armor events that OnFireEvent accepts only when mCurrentPhase equals
 * the phase waiting for them. The order is dialog, right panel, left panel, plan tip, chest slot,
 * defense tab, first defense item, chest done, head toggle, attack toggle, first attack item, head
 * done and return button. When a step's checks find a part missing, Tutorial_ErrorClose stops the
 * guide; like Tutorial_end, it restores scrolling, clears the overlays and marks the guide
 * unlocked.
 */
using UnityEngine;

/// <summary>
/// 教学-护甲装备指导系统，教会玩家装备护甲。
/// </summary>
public class FtutorialArmorEquip : FTutorialPhase
{
    /// <summary>
    /// Tip text ids. Each step casts its id to int and passes it to the dialog or bubble call, and
    /// every member here is used by one step.
    /// </summary>
    enum TutorialTipsID
    {
        ID_Start = 320001,
        ID_IntroRight = 320002,
        ID_StartMakePlan = 320003,
        ID_ClickChestArmor = 320004,
        ID_IntroLeft = 320005,
        ID_ClickDefense = 320006,
        ID_ClickBodyArmor = 320007,
        ID_DoneChestArmor = 320008,
        ID_ClickHeadArmor = 320009,
        ID_ClickDenfense2 = 320010,
        ID_ClickNewHelmet = 320011,
        ID_DoneHeadArmor = 320012,
        ID_Back = 320013,
    }

    /// <summary>
    /// Steps listed in the order they run. OnFireEvent compares incoming events against the current
    /// value, so an event counts only while its step is waiting, and PHASE_end makes every later
    /// event fall straight through to the base class.
    /// </summary>
    enum usagePhase
    {
        PHASE_START = 0,
        PHASE_IntroRight = 1,
        PHASE_IntroLeft = 2,
        PHASE_StartMakePlan = 3,
        PHASE_ClickChestArmor = 4,
        PHASE_ClickDefense = 5,
        PHASE_ClickBodyArmor = 6,
        PHASE_DoneChestArmor = 7,
        PHASE_ClickHeadArmor = 8,
        PHASE_ClickDenfense2 = 9,
        PHASE_ClickNewHelmet = 10,
        PHASE_DoneHeadArmor = 11,
        PHASE_Back = 12,
        PHASE_end = 13,
    }
    /// <summary>
    /// The only record of progress. Each step sets it as its last action, so a step that fails its
    /// checks leaves the phase as PHASE_end through Tutorial_ErrorClose instead.
    /// </summary>
    private usagePhase mCurrentPhase = usagePhase.PHASE_START;
    /// <summary>
    /// Cached in Tutorial_Ready. Only Tutorial_Back reads this field; the other steps look up
    /// FFrontEndHUD.Instance directly each time.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD = null;

    /// <summary>
    /// Holds one pending timer: the flag arms it, delayTime is the wait in seconds and deltaTime is
    /// the time gathered so far. Only one callback can wait at a time.
    /// </summary>
    private bool isBeginDelay = false;
    private float delayTime = 0f;
    private float deltaTime = 0f;
    private delegate void VoidDelegateInner();
    /// <summary>
    /// The step that Update invokes once the wait is over. StopDelayFuc clears it so a stopped
    /// timer cannot fire a stale step.
    /// </summary>
    private VoidDelegateInner callBackInner = null;

    /// <summary>
    /// Kept so that the scroll view locked during an equip step can be unlocked later by the
    /// matching done step, by Tutorial_end or by Tutorial_ErrorClose.
    /// </summary>
    UIDragScrollView drag01 = null;
    UIDragScrollView drag02 = null;

    /// <summary>
    /// Base setup runs first, then the helpers are prepared and hidden, and only then does the
    /// opening dialog appear.
    /// </summary>
    public override void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);
        Tutorial_Ready();
        Tutorial_TipsStart();
    }

    private void Tutorial_Ready()
    {
        // The HUD singleton is read only if nothing is cached yet. With no HUD, the guide closes
        // at once.
        if(mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }

        if(mFrontEndHUD == null)
        {
            Tutorial_ErrorClose();
        }
        else
        {
            // Each helper (bubble, mask, finger, dialog) is created only if missing and is then
            // hidden or reset, so nothing from an earlier run stays visible before the first step.
            if(mUIPaopaoTips == null)
            {
                CreatePaopaoTips();
            }
            if(mUIPaopaoTips)
            {
                mUIPaopaoTips.HidePaopao();
            }

            if(mMaskPanel == null)
            {
                CreateMaskPanel(UICamera.mainCamera.gameObject);
            }
            if(mMaskPanel)
            {
                mMaskPanel.SetMaskNull();
            }

            // The finger is parented under the mask panel's object, so it can only be created once
            // the mask exists.
            if(mUIFingerClick == null && mMaskPanel)
            {
                CreateUIFingerClick(mMaskPanel.gameObject);
            }
            if(mUIFingerClick)
            {
                mUIFingerClick.Hide();
            }

            if(mAssisterDialog == null)
            {
                //创建教学助手对话框
                CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
            }
            if(mAssisterDialog)
            {
                mAssisterDialog.CloseDialog();
            }
        }
    }

    /// <summary>
    /// 延迟调用
    /// </summary>
    /// <param name="time"></param>
    private void BeginDelayFuc(float time, VoidDelegateInner call)
    {
        // Setting deltaTime back to 0 restarts the count. Calling this while a wait is pending
        // therefore drops the old callback and its progress. The time must be positive, because
        // Update counts only while deltaTime is below delayTime; with 0 the callback would never
        // run.
        isBeginDelay = true;
        delayTime = time;
        callBackInner = call;
        deltaTime = 0;
    }

    /// <summary>
    /// 停止延迟调用
    /// </summary>
    private void StopDelayFuc()
    {
        // Disarms the timer without running the callback. Tutorial_end uses it so that a pending
        // step cannot fire after the guide has finished.
        isBeginDelay = false;
        deltaTime = 0;
        callBackInner = null;
    }

    /// <summary>
    /// 开始提示，第一步对话
    /// </summary>
    private void Tutorial_TipsStart()
    {
        // OnDialogClickContinue is the only way forward from here, because this step has no timer.
        // The phase stays PHASE_START until the player continues.
        if(mAssisterDialog)
        {
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, OnDialogClickContinue, null);
        }
        mCurrentPhase = usagePhase.PHASE_START;
    }

    private void OnDialogClickContinue()
    {
        // Closes the dialog before the first highlight so that the two do not overlap.
        if(mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
        Tutorial_IntroRight();
    }

    /// <summary>
    /// 高亮引导，右边装备栏
    /// </summary>
    private void Tutorial_IntroRight()
    {

        // The right background must exist on an active panel. Otherwise the guide closes, because
        // the bubble and mask below are placed from it.
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(FFrontEndHUD.Instance.ArmorPanel.rightBg == null)
        {
            Tutorial_ErrorClose();
            return;
        }
       
        if(mUIPaopaoTips)
        {
            // The bubble anchors on its bottom-right, at the right background's local position
            // moved 50 units right.
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.rightBg.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_IntroRight, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(mPaoPos.x + 50f,
                    mPaoPos.y,0));
        }

        // GetSides gives the widget's left, top, right and bottom midpoints in the mask's space,
        // and only the matching axis of each is kept. For example, sides at x -120.4, y 250.6, x
        // 300.5 and y -80.2 round to the rect -120, 251, 300, -80 (RoundToInt rounds halves to
        // even). The two trailing zeros are passed unchanged to SetMaskRect.
        UIWidget mWidget = FFrontEndHUD.Instance.ArmorPanel.rightBg.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);

            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }

        // No event moves this step forward. After 3 seconds the timer calls Tutorial_IntroLeft,
        // which arms the next wait from inside the callback.
        mCurrentPhase = usagePhase.PHASE_IntroRight;

        //延迟3秒调用Tutorial_IntroLeft(), 高亮引导，左边面板
        BeginDelayFuc(3.0f, Tutorial_IntroLeft);
    }

    private void Tutorial_StartMakePlan()
    {
        // Clears the left-panel highlight that Tutorial_IntroLeft left behind before the right
        // background is highlighted again.
        ResetUIPanelWidget();

        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.rightBg.transform.localPosition;
            // Uses the same anchor and offset as Tutorial_IntroRight, so the plan tip appears
            // where the first right-panel tip was.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_StartMakePlan, FUITutorialPaopao.Pivot.BottomRight, 
                new Vector3(mPaoPos.x + 50f,
                    mPaoPos.y, 0));
        }

        UIWidget mWidget = FFrontEndHUD.Instance.ArmorPanel.rightBg.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);

            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }
        
        mCurrentPhase = usagePhase.PHASE_StartMakePlan;

        // After 4 seconds the guide moves to the chest slot, which then waits for the player's
        // click instead of a timer.
        BeginDelayFuc(4.0f, Tutorial_ClickChestArmor);
    }

    private void Tutorial_ClickChestArmor()
    {
        // This step is reached from a timer and not from OnFireEvent, so it clears the previous
        // overlay itself.
        ResetUIPanelWidget();

        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (FFrontEndHUD.Instance.ArmorPanel.chestArmorObj == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        // A false result from HighlightUIWidget is treated like a missing part and ends the guide.
        if(HighlightUIWidget(FFrontEndHUD.Instance.ArmorPanel.chestArmorObj.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.chestArmorObj.transform.localPosition;
            // The bubble sits 40 units up and right of the chest slot's local position, anchored
            // bottom-right.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickChestArmor, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(mPaoPos.x + 40,
                    mPaoPos.y + 40, 0));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.ArmorPanel.chestArmorObj);
        }

        // Waits for ArmorEquipBodyArmor. OnFireEvent accepts that event only in this phase.
        mCurrentPhase = usagePhase.PHASE_ClickChestArmor;
    }

    private void Tutorial_IntroLeft()
    {
        // Runs from the timer that Tutorial_IntroRight armed, and the left background must exist
        // just as the right one did.
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(FFrontEndHUD.Instance.ArmorPanel.leftBg == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        
        if(mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.leftBg.transform.localPosition;
            // Anchored bottom-left and moved 40 units left, mirroring the right-panel tip.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_IntroLeft, FUITutorialPaopao.Pivot.BottomLeft,
                new Vector3(mPaoPos.x - 40f,
                    mPaoPos.y, 0));
        }

        UIWidget mWidget = FFrontEndHUD.Instance.ArmorPanel.leftBg.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);

            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }
        
        mCurrentPhase = usagePhase.PHASE_IntroLeft;

        // The longest timed wait, 5.5 seconds, before the plan tip is shown over the right panel
        // again.
        BeginDelayFuc(5.5f, Tutorial_StartMakePlan);
    }

    private void Tutorial_ClickDefense()
    {
        ResetUIPanelWidget();

        // Called 0.5 seconds after the chest-slot event through TimeOutFunction. The overlay was
        // already cleared there, and it is cleared again here.
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (FFrontEndHUD.Instance.ArmorPanel.denfenseTabObj == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (HighlightUIWidget(FFrontEndHUD.Instance.ArmorPanel.denfenseTabObj.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }
       
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.denfenseTabObj.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickDefense, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(mPaoPos.x + 30,
                    mPaoPos.y + 30, 0));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.ArmorPanel.denfenseTabObj);
        }

        // Waits for ArmorEquipDefense before moving on to the first armor item.
        mCurrentPhase = usagePhase.PHASE_ClickDefense;
    }

    private void Tutorial_ClickBodyArmor()
    {
        // Unlike most steps, this one does not clear the overlay itself; it relies on OnFireEvent
        // having called ResetUIPanelWidget before scheduling it.
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (FFrontEndHUD.Instance.ArmorPanel.DefenseArmorScrollView == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        // Index 0 is the first item in the defense scroll view. A missing item, item script or
        // visible equip button closes the guide.
        Transform itemFirst = FFrontEndHUD.Instance.ArmorPanel.DefenseArmorScrollView.GetItemByItemIndex(0);
        if(itemFirst == null)//取得item项
        {
            Tutorial_ErrorClose();
            return;
        }
        FArmorItem armorItem = itemFirst.GetComponent<FArmorItem>();
        if(armorItem == null)//取得item脚本
        {
            Tutorial_ErrorClose();
            return;
        }
        if(armorItem.EquipBtn == null || armorItem.EquipBtn.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(HighlightUIWidget(armorItem.EquipBtn.transform) == false)//手指点击的地方
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = armorItem.EquipBtn.transform.localPosition;//跳转提示区域
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickBodyArmor, FUITutorialPaopao.Pivot.TopLeft,//装备胸甲
                new Vector3(mPaoPos.x - 40f,
                    mPaoPos.y - 100f, 0));
        }

        // The mask opens over the whole item row, while the highlight, bubble and finger target
        // the equip button inside it.
        UIWidget mWidget = armorItem.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);

            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(armorItem.EquipBtn);//点击的手指
            // Moves the finger 10 units down from where Show placed it.
            mUIFingerClick.transform.localPosition = mUIFingerClick.transform.localPosition + new Vector3(0, -10, 0);
        }

        // The mask rect and finger were placed from the item's position at this moment, so
        // scrolling is switched off to keep the item under them until Tutorial_DoneChestArmor
        // turns it back on.
        drag01 = itemFirst.GetComponent<UIDragScrollView>();
        if(drag01 != null && drag01.scrollView != null)
        {
            drag01.scrollView.enabled = false;
        }

        // Waits for ArmorEquipAttackDefense, which OnFireEvent also accepts later in
        // PHASE_ClickNewHelmet.
        mCurrentPhase = usagePhase.PHASE_ClickBodyArmor;
    }

    private void Tutorial_DoneChestArmor()
    {
        // Scrolling is unlocked before any check, so the defense list is usable again even if this
        // step closes the guide.
        if (drag01 != null && drag01.scrollView != null)
        {
            drag01.scrollView.enabled = true;
        }

        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if(FFrontEndHUD.Instance.ArmorPanel.rightBg == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.rightBg.transform.localPosition;
            // Anchored on its right side, 100 units left of and 50 units above the right
            // background's local position.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_DoneChestArmor, FUITutorialPaopao.Pivot.Right,
                new Vector3(mPaoPos.x - 100f,
                    mPaoPos.y + 50f, 0));
        }

        UIWidget mWidget = FFrontEndHUD.Instance.ArmorPanel.rightBg.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);
            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }

        mCurrentPhase = usagePhase.PHASE_DoneChestArmor;

        // After 3 seconds the guide moves to the head-armor toggle, which then waits for a click.
        BeginDelayFuc(3.0f, Tutorial_ClickHeadArmor);
    }

    private void Tutorial_ClickHeadArmor()
    {
        ResetUIPanelWidget();

        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        // The head-armor toggle must exist and must be highlighted successfully, or the guide
        // closes.
        if (FFrontEndHUD.Instance.ArmorPanel.TouKuiArmorToggle == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(HighlightUIWidget(FFrontEndHUD.Instance.ArmorPanel.TouKuiArmorToggle.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.TouKuiArmorToggle.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickHeadArmor, FUITutorialPaopao.Pivot.BottomRight,
                new Vector3(mPaoPos.x + 35f,
                    mPaoPos.y + 50f, 0));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.ArmorPanel.TouKuiArmorToggle.gameObject);
        }

        // Waits for ArmorEquipHeadArmor.
        mCurrentPhase = usagePhase.PHASE_ClickHeadArmor;
    }

    private void Tutorial_ClickDenfense2()
    {
        ResetUIPanelWidget();

        // Highlights AttackArmorToggle under the ID_ClickDenfense2 tip. The event that moves past
        // this phase is ArmorEquipHeadAttack.
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (FFrontEndHUD.Instance.ArmorPanel.AttackArmorToggle == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(HighlightUIWidget(FFrontEndHUD.Instance.ArmorPanel.AttackArmorToggle.transform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.AttackArmorToggle.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickDenfense2, FUITutorialPaopao.Pivot.BottomLeft,
                new Vector3(mPaoPos.x + 30f,
                    mPaoPos.y + 30f, 0));
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(FFrontEndHUD.Instance.ArmorPanel.AttackArmorToggle.gameObject);
        }

        // Waits for ArmorEquipHeadAttack before moving on to the first item of the attack scroll
        // view.
        mCurrentPhase = usagePhase.PHASE_ClickDenfense2;
    }

    private void Tutorial_ClickNewHelmet()
    {
        // Follows the same path as Tutorial_ClickBodyArmor, but reads AttackArmorScrollView and
        // stores its drag component in drag02.
        if(FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        //滑动面板
        if(FFrontEndHUD.Instance.ArmorPanel.AttackArmorScrollView == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        //滑动面板中的第一个item
        Transform itemFirst = FFrontEndHUD.Instance.ArmorPanel.AttackArmorScrollView.GetItemByItemIndex(0);
        if(itemFirst == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        //取得item脚本
        FArmorItem armorItem = itemFirst.GetComponent<FArmorItem>();
        if(armorItem == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(armorItem.EquipBtn == null || armorItem.EquipBtn.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(HighlightUIWidget(armorItem.EquipBtn.transform) == false)//这里高亮这个按键
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = armorItem.EquipBtn.transform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_ClickNewHelmet, FUITutorialPaopao.Pivot.TopLeft,
                new Vector3(mPaoPos.x - 40f,
                    mPaoPos.y - 100f, 0));
        }

        UIWidget mWidget = armorItem.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);
            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(armorItem.EquipBtn);
            // Same 10-unit downward shift of the finger as in the defense item step.
            mUIFingerClick.transform.localPosition = mUIFingerClick.transform.localPosition + new Vector3(0, -10, 0);
        }

        // Locks the attack list so the highlighted item stays under the mask.
        // Tutorial_ShowDoneHeadArmor or either close path unlocks it.
        drag02 = itemFirst.GetComponent<UIDragScrollView>();
        if (drag02 != null && drag02.scrollView != null)
        {
            drag02.scrollView.enabled = false;
        }

        // Waits for the second ArmorEquipAttackDefense, which this phase maps to the head-done
        // step.
        mCurrentPhase = usagePhase.PHASE_ClickNewHelmet;
    }

    private void Tutorial_ShowDoneHeadArmor()
    {
        // Unlocks the attack list first, as Tutorial_DoneChestArmor does for the defense list.
        if (drag02 != null && drag02.scrollView != null)
        {
            drag02.scrollView.enabled = true;
        }
        if (FFrontEndHUD.Instance.ArmorPanel == null ||
            FFrontEndHUD.Instance.ArmorPanel.gameObject.activeSelf == false)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (FFrontEndHUD.Instance.ArmorPanel.rightBg == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = FFrontEndHUD.Instance.ArmorPanel.rightBg.transform.localPosition;
            // Uses the same anchor as the chest-done tip but sits 250 units left instead of 100.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_DoneHeadArmor, FUITutorialPaopao.Pivot.Right,
                new Vector3(mPaoPos.x - 250f,
                    mPaoPos.y + 50f, 0));
        }

        UIWidget mWidget = FFrontEndHUD.Instance.ArmorPanel.rightBg.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget != null)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            int mLeft = Mathf.RoundToInt(sidesArr[0].x);
            int mTop = Mathf.RoundToInt(sidesArr[1].y);
            int mRight = Mathf.RoundToInt(sidesArr[2].x);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y);
            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }

        mCurrentPhase = usagePhase.PHASE_DoneHeadArmor;

        // After 5 seconds the return button is highlighted, which ends the timed part of the
        // guide.
        BeginDelayFuc(5f, Tutorial_Back);
    }

    public void Tutorial_Back()
    {
        // Only leftTopPanel and its return button are checked here; the armor panel is not needed
        // for this step.
        if(FFrontEndHUD.Instance.leftTopPanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if(FFrontEndHUD.Instance.leftTopPanel.btnReturn == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        Transform mTransform = FFrontEndHUD.Instance.leftTopPanel.btnReturn.transform;
        if(HighlightUIWidget(mTransform) == false)
        {
            Tutorial_ErrorClose();
            return;
        }

        UIWidget mWidget = mTransform.GetComponent<UIWidget>();
        if (mMaskPanel && mWidget)
        {
            Vector3[] sidesArr = mWidget.GetSides(mMaskPanel.transform);

            // The rect is widened around the button: 130 units further left, 10 up, 30 right and
            // 50 down. For example, sides at -300, 250, -260 and 210 become -430, 260, -230 and
            // 160.
            int mLeft = Mathf.RoundToInt(sidesArr[0].x - 130);
            int mTop = Mathf.RoundToInt(sidesArr[1].y + 10);
            int mRight = Mathf.RoundToInt(sidesArr[2].x + 30);
            int mBottom = Mathf.RoundToInt(sidesArr[3].y - 50);

            mMaskPanel.SetMaskRect(mLeft, mTop, mRight, mBottom, 0, 0);
        }
        
        if (mUIPaopaoTips)
        {
            Vector3 mPaoPos = mTransform.localPosition;
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_Back, FUITutorialPaopao.Pivot.Left,
                new Vector3(mPaoPos.x  + 70,
                    mPaoPos.y + 20, 0));
        }
        
        if (mUIFingerClick)
        {
            // Reads the return button through the field cached in Tutorial_Ready rather than
            // through FFrontEndHUD.Instance.
            mUIFingerClick.Show(mFrontEndHUD.leftTopPanel.btnReturn);
        }
        // The guide stays here until an ArmorEquipReturn event carrying 14 arrives.
        mCurrentPhase = usagePhase.PHASE_Back;
    }

    public override void Update()
    {
        // The base update runs every frame. The timer below is ticked only while it is armed.
        base.Update();
        if(isBeginDelay)
        {
            if(deltaTime < delayTime)
            {
                // Adds RealTime.deltaTime each frame. For example, a 3-second wait at about 0.016
                // seconds per frame fires after about 188 frames.
                deltaTime += RealTime.deltaTime;
                if(deltaTime >= delayTime)
                {
                    // The timer is disarmed and reset before the callback runs, so a callback that
                    // calls BeginDelayFuc (as Tutorial_IntroRight and Tutorial_IntroLeft do) keeps
                    // its new wait instead of having it wiped.
                    isBeginDelay = false;
                    deltaTime = 0;
                    if(callBackInner != null)
                    {
                        callBackInner();
                    }
                }
            }
        }
    }

    public override void AttachEvent()
    {
        // Subscribes to the six armor events that OnFireEvent handles. DetachEvent removes exactly
        // the same six keys.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipBodyArmor); //胸甲
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipDefense);//防御#
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipAttackDefense);//护甲#
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipHeadArmor);//头盔防御#
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipHeadAttack);//头盔护甲
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ArmorEquipReturn);//退出

        base.AttachEvent();
    }

    public override void DetachEvent()
    {
        // Unsubscribes the same keys that AttachEvent added, then lets the base class detach its
        // own.
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipBodyArmor); //胸甲
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipDefense);//防御#
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipAttackDefense);//护甲#
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipHeadArmor);//头盔防御#
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipHeadAttack);//头盔护甲
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ArmorEquipReturn);//退出

        base.DetachEvent();
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // Once the guide has ended or failed, no event moves it any further.
        if (mCurrentPhase == usagePhase.PHASE_end)
        {
            return base.OnFireEvent(key, param1, param2);
        }
        switch (key)
        {
            // Each case acts only when the current phase is the one waiting for it. It clears the
            // overlay and then gives the next step to TimeOutFunction with a 0.5-second delay.
            // Events that arrive in any other phase are ignored.
            case FEventDefine.ArmorEquipBodyArmor://主界面主菜单栏，选中装备中胸甲
                if (mCurrentPhase == usagePhase.PHASE_ClickChestArmor)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_ClickDefense, true);
                }
                break;

            case FEventDefine.ArmorEquipDefense://主界面主菜单栏，选中装备中的动作，选中防御栏
                if (mCurrentPhase == usagePhase.PHASE_ClickDefense)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_ClickBodyArmor, true);
                }
                break;

            // One event serves two steps. In PHASE_ClickBodyArmor it leads to the chest-done tip,
            // and in PHASE_ClickNewHelmet to the head-done tip.
            case FEventDefine.ArmorEquipAttackDefense:
                if (mCurrentPhase == usagePhase.PHASE_ClickBodyArmor)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_DoneChestArmor, true);
                }
                else if (mCurrentPhase == usagePhase.PHASE_ClickNewHelmet)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_ShowDoneHeadArmor, true);
                }
                break;

            case FEventDefine.ArmorEquipHeadArmor:
                if (mCurrentPhase == usagePhase.PHASE_ClickHeadArmor)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_ClickDenfense2, true);
                }
                break;

            case FEventDefine.ArmorEquipHeadAttack:
                if (mCurrentPhase == usagePhase.PHASE_ClickDenfense2)
                {
                    ResetUIPanelWidget();
                    TimeOutFunction(0.5f, Tutorial_ClickNewHelmet, true);
                }
                break;

            case FEventDefine.ArmorEquipReturn:
                // The cast unboxes param1 as an int, so this event must carry a boxed int. Any
                // non-end phase passes the phase check, so returning with 14 ends the guide at
                // whatever step it has reached.
                if ((int)param1 == 14 && mCurrentPhase != usagePhase.PHASE_end)// 退出功能ID=14
                {
                    ResetUIPanelWidget();
                    Tutorial_end();
                }
                break;
        }
        // Every event is passed on to the base class, whether or not it advanced the guide.
        return base.OnFireEvent(key, param1, param2);
    }
    
    /// <summary>
    /// 复位
    /// </summary>
    private void ResetUIPanelWidget()
    {
        // Undoes the last highlight, sets the mask to null and hides the bubble and finger. Most
        // step changes call this so that one step's overlays never carry into the next.
        RestoreUIWidget();
        if(mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
        if(mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if(mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }
    
    private void Tutorial_end()
    {
        // Stops any pending timer before the cleanup, so a timed step cannot run after the guide
        // has finished.
        StopDelayFuc();
        ResetUIPanelWidget();

        if(mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        // Both lists are unlocked in case the guide ends while an equip step still holds one of
        // them.
        if(drag01!=null && drag01.scrollView!=null)
        {
            drag01.scrollView.enabled = true;
        }

        if(drag02!=null && drag02.scrollView!=null)
        {
            drag02.scrollView.enabled = true;
        }

        // Set before the panel and manager are told, so any event that arrives after this is
        // ignored.
        mCurrentPhase = usagePhase.PHASE_end;

        if (FFrontEndHUD.Instance.ArmorPanel != null)
        {
            FFrontEndHUD.Instance.ArmorPanel.SetTutorialMode(false);
        }

        // Marks the armor guide as unlocked and clears the manager's current tutorial phase.
        FGlobalMiscData.Instance.IsTutorialArmorEquipUnlock = true;
        if(FTutorialManager.Instance)
        {
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
        }
    }

    private void Tutorial_ErrorClose()
    {
        // Uses the same cleanup as Tutorial_end, so a failed step still leaves both lists
        // scrollable, the mask hidden and the phase at PHASE_end.
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }
        if (drag01 != null && drag01.scrollView != null)
        {
            drag01.scrollView.enabled = true;
        }

        if (drag02 != null && drag02.scrollView != null)
        {
            drag02.scrollView.enabled = true;
        }

        mCurrentPhase = usagePhase.PHASE_end;

        // FFrontEndHUD.Instance is checked for null here because this path also runs when
        // Tutorial_Ready finds no HUD.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.ArmorPanel != null)
        {
            FFrontEndHUD.Instance.ArmorPanel.SetTutorialMode(false);
        }

        // A failed run also marks the guide as unlocked, exactly as a finished one does.
        FGlobalMiscData.Instance.IsTutorialArmorEquipUnlock = true;
        if (FTutorialManager.Instance)
        {
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
        }
    }
}
