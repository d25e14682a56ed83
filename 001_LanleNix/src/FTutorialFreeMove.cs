/*
 * Runs the free PVP unlock tutorial on the front-end main page. Start does anything only when the
 * global tutorial phase is TUTORIAL_FREEMOVE. It prepares the dialog, mask and finger, then shows
 * the intro dialog one second later and puts the PK button into its locked look. When the player
 * continues, the main page is shown if needed. The unlock is then played by hiding the lock,
 * enabling the effect, unlocking the button and spawning a short-lived prefab. After 1.7 seconds
 * it shows the main page tips and closes. Closing resets the UI helpers and writes the next
 * tutorial phase and a paused status into FGlobalMiscData.
 */
using UnityEngine;
using System;
using System.Text;

//同第一天胜利的时候需要讲解PVP免费开放
public class FTutorialFreeMove : FTutorialPhase
{
    private enum FreeMoveUsagePhase
    {
        PHASE_START = 0,
        PHASE_TipsStart,
        PHASE_WaitUIAction,
        PHASE_END
    }

    enum TutorialTipsID
    {
        ID_Start = 400045
    }

    /// <summary>
    /// Cached front-end HUD, filled by Tutoriral_Ready; later steps dereference it without
    /// checking.
    /// </summary>
    private FFrontEndHUD mFrontEndHUD;

    public FTutorialFreeMove()
    {
        
    }

    public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);

        if (FGlobalMiscData.tutorialPhase == TutorialPhase.TUTORIAL_FREEMOVE)
        {
            Tutoriral_Ready();
            // Tutoriral_Ready has already closed the tutorial when the HUD is missing, so nothing
            // is scheduled then.
            if (mFrontEndHUD != null)
            {
                TimeOutFunction(1, Tutorial_TipsStart);
            }
        }
        
        
    }

    public override void Update()
    {
        base.Update();

        
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void AttachEvent()
    {
        base.AttachEvent();
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
    }

    /// <summary>
    /// Forwards every event unchanged; this phase handles none itself.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        return base.OnFireEvent(key, param1, param2);
    }

    private void Tutoriral_Ready()
    {
        if (mFrontEndHUD == null)
        {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }
        if (mFrontEndHUD == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips)
        {
            // The bubble stays hidden, because this phase speaks through the assister dialog.
            mUIPaopaoTips.HidePaopao();
        }
        

        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
		
		if (mMaskPanel)
		{
			mMaskPanel.SetMaskNull();
		}
		
        // Uses mMaskPanel.gameObject as the parent, so the mask panel must have been created
        // above.
        if (mUIFingerClick == null)
        {
            CreateUIFingerClick(mMaskPanel.gameObject);
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }

        if (mAssisterDialog == null)
        {
            CreateTutorialDialog(UICamera.mainCamera.gameObject);
        }
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }
    }

    private void Tutorial_TipsStart()
    {
        if (mAssisterDialog)
        {
            // OnDialogClickContinue runs when the player continues past this dialog and drives the
            // rest of the tutorial.
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, OnDialogClickContinue);
        }

        // Forces the PK button into its locked look and hides the new tips. The unlock step later
        // reverses exactly these changes, so the player sees the change.
        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonPK != null)
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockPK)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(true);
            }
            if (mFrontEndHUD.mainPagePanel.EffectPK)
            {
                mFrontEndHUD.mainPagePanel.EffectPK.SetActive(false);
            }

            mFrontEndHUD.mainPagePanel.LockMainButton(mFrontEndHUD.mainPagePanel.ButtonPK);

            mFrontEndHUD.mainPagePanel.HideTutorialFreeMoveNewTips();
        }

        
    }


    public void OnDialogClickContinue()
    {
        if (mAssisterDialog)
        {
            mAssisterDialog.CloseDialog();
        }

        //去掉遮罩
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        FFEStateBase currentState = FFEStateManager.Instance.GetCurrentState();
        // A screen other than the main page is replaced with the main page menu so the PK button
        // can be shown. Both branches then play the unlock and schedule the end after 1.7 seconds,
        // the same lifetime the unlock prefab gets.
        if (currentState != null && !(currentState is FFEMainPageState))
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);

            Tutorial_PlayUnLockAction();
            TimeOutFunction(1.7f, Tutorial_EndAction);
        }
        else
        {
            Tutorial_PlayUnLockAction();

            TimeOutFunction(1.7f, Tutorial_EndAction);
        }        
    }

    private void Tutorial_EndAction()
    {
        if (mFrontEndHUD._mainPagePanel != null)
        {
            mFrontEndHUD.mainPagePanel.ShowTutorialFreeMoveNewTips();
        }

        // The flag is set just before the check, so the tips show whenever the HUD and its main
        // page panel exist.
        FGlobalMiscData.Instance.IsShowUITutorialTips = true;
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.mainPagePanel != null && FGlobalMiscData.Instance.IsShowUITutorialTips)
        {
            FFrontEndHUD.Instance.mainPagePanel.ShowTutorialTips();
        }

        // The normal finish also goes through the error close path to reset the UI and write the
        // end state.
        Tutorial_ErrorClose();
    }

    //播放解锁
    private void Tutorial_PlayUnLockAction()
    {
        // When the panel or button is missing or the panel is inactive, no animation plays. The
        // end is still scheduled by the caller, so the tutorial still closes.
        if ((mFrontEndHUD._mainPagePanel == null||mFrontEndHUD._mainPagePanel.ButtonPK==null))
        {
            return;
        }

        //如果未激活
        if (!mFrontEndHUD._mainPagePanel.gameObject.activeSelf)
        {
            return;
        }

        //遮罩开启
        mMaskPanel.SetMaskFull();

        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonPK != null)
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockPK)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(false);
            }
        }

        Tutorial_ResetMainPageButton();

        // The prefab path is read from FDefaultValues under the key UITutorialPVPUnlock. A missing
        // prefab only skips the effect.
        GameObject unlockPrefab = LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialPVPUnlock"));
        if (unlockPrefab == null)
        {
            return;            
        }

        GameObject unlock = UnityEngine.Object.Instantiate(unlockPrefab);
        if (unlock != null)
        {
            // Parenting with zero position, identity rotation and unit scale centres the effect on
            // the PK button. Destroying it after 1.7 seconds matches the end delay.
            unlock.transform.parent = mFrontEndHUD.mainPagePanel.ButtonPK.transform;
            unlock.transform.localPosition = Vector3.zero;
            unlock.transform.localRotation = Quaternion.identity;
            unlock.transform.localScale = Vector3.one;

            UnityEngine.Object.Destroy(unlock, 1.7f);
        }
    }

    //复原主按钮
    private void Tutorial_ResetMainPageButton()
    {
        if (mFrontEndHUD.mainPagePanel != null && mFrontEndHUD.mainPagePanel.ButtonPK != null)
        {
            if (mFrontEndHUD.mainPagePanel.SpriteLockPK)
            {
                mFrontEndHUD.mainPagePanel.SpriteLockPK.gameObject.SetActive(false);
            }
            if (mFrontEndHUD.mainPagePanel.EffectPK)
            {
                mFrontEndHUD.mainPagePanel.EffectPK.SetActive(true);
            }

            mFrontEndHUD.mainPagePanel.UnLockMainButton(mFrontEndHUD.mainPagePanel.ButtonPK);
        }
    }

    #region 停用代码
    /// <summary>
    /// Highlights the PVP entrance's left entry and cuts the mask around it. Any missing or
    /// inactive piece closes the tutorial instead.
    /// </summary>
    private void Tutorial_LevelToPrefight()
    {
        if (mFrontEndHUD.pvpEntrancePanel == null || mFrontEndHUD.pvpEntrancePanel.leftNormal == null || !mFrontEndHUD.pvpEntrancePanel.leftNormal.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (!mFrontEndHUD.pvpEntrancePanel.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (!HighlightUIWidget(mFrontEndHUD.pvpEntrancePanel.leftNormal.transform))
        {
            Tutorial_ErrorClose();
            return;
        }
        UIWidget widget = mFrontEndHUD.pvpEntrancePanel.leftNormal.GetComponent<UIWidget>();
        if (widget == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mMaskPanel)
        {
            Vector3[] sides = new Vector3[4];
            if (widget != null)
            {
                sides = widget.GetSides(mMaskPanel.transform);
            }
            else
            {
                sides[0] = new Vector3(-441.5f, -1f, 0f);
                sides[1] = new Vector3(-224f, 224f, 0f);
                sides[2] = new Vector3(-6.5f, -1f, 0f);
                sides[3] = new Vector3(-224f, -226f, 0f);
            }
            // The mask hole extends 15 units past each widget side. For example, a left side at x
            // -100 gives left -115 and a top at y 224 gives top 239.
            int left = Mathf.RoundToInt(sides[0].x - 15);
            int top = Mathf.RoundToInt(sides[1].y + 15);
            int right = Mathf.RoundToInt(sides[2].x + 15);
            int bottom = Mathf.RoundToInt(sides[3].y - 15);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.pvpEntrancePanel.leftNormal.gameObject);
        }
    }

    /// <summary>
    /// Clears the previous highlight, then highlights the single PVP button and cuts the mask
    /// around it, closing on any failure.
    /// </summary>
    private void Tutorial_PrefightToGame()
    {
        ResetUIPanelWidget();

        if (mFrontEndHUD.pvpEntrancePanel == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (!mFrontEndHUD.pvpEntrancePanel.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }
        // Requires the button's parent to be active, not only the button to exist.
        if (mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP == null || !mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.transform.parent.gameObject.activeSelf)
        {
            Tutorial_ErrorClose();
            return;
        }
        if (!HighlightUIWidget(mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.transform))
        {
            Tutorial_ErrorClose();
            return;
        }
        UIWidget widget = mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.GetComponent<UIWidget>();
        if (widget == null)
        {
            Tutorial_ErrorClose();
            return;
        }

        if (mMaskPanel && widget != null)
        {
            Vector3[] sides = new Vector3[4];
            if (widget != null)
            {
                sides = widget.GetSides(mMaskPanel.transform);
            }
            else
            {
                sides[0] = new Vector3(-358.5f, 3f, 0f);
                sides[1] = new Vector3(-223f, 55f, 0f);
                sides[2] = new Vector3(-87.5f, 3f, 0f);
                sides[3] = new Vector3(-223f, -49f, 0f);
            }
            // Uses a wider 20-unit margin. For example, a bottom at y -49 gives bottom -69.
            int left = Mathf.RoundToInt(sides[0].x - 20);
            int top = Mathf.RoundToInt(sides[1].y + 20);
            int right = Mathf.RoundToInt(sides[2].x + 20);
            int bottom = Mathf.RoundToInt(sides[3].y - 20);
            mMaskPanel.SetMaskRect(left, top, right, bottom);
        }

        if (mUIFingerClick)
        {
            mUIFingerClick.Show(mFrontEndHUD.pvpEntrancePanel.PVP1V1BtnSinglePVP.gameObject);
        }
    }
    #endregion

    private void Tutorial_ErrorClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        TutorialEnd();
    }

    private void ResetUIPanelWidget()
    {
        RestoreUIWidget();
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.HidePaopao();
        }
        if (mUIFingerClick)
        {
            mUIFingerClick.Hide();
        }
    }

    /// <summary>
    /// Disables tutorials, pauses their status and sets TUTORIAL_BUYFOCUSATTACKWAIT as the next
    /// phase.
    /// </summary>
    private void TutorialEnd()
    {
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
    }
}
