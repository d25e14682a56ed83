/*
 * Runs a timed three-step tutorial over the expedition result window. One second after Start it
 * points a tip bubble at the first dead role and highlights it. Four seconds later it moves the
 * bubble and highlight to the play-again button, and four seconds after that it closes.
 * BeginDelayFuc stores one pending callback with its delay, Update counts it down in real time,
 * and each callback schedules the next. If the HUD or its expedition window is missing at Start,
 * the tutorial closes at once.
 */
using UnityEngine;

//再次挑战
public class FTutorialExpeditionPlayAgain : FTutorialPhase
{
    private enum TutorialTipsID
    {
        ID_Tell_LansDead = 700630,
        ID_Click_PlayAgain = 700631,
    }

    /// <summary>
    /// Type of the single callback that the delay timer runs when it expires.
    /// </summary>
    private delegate void VoidDelegateInner();

    private enum usagePhase
    {
        Phase_Tell_LansDead,
        Phase_Click_PlayAgain,
        Phase_End,
    }

    /// <summary>
    /// Records which step is showing, and is set to Phase_End on close.
    /// </summary>
    private usagePhase mCurrentPhase;       

    private FWinExpedition winExpedition; 

    /// <summary>
    /// Delay timer state: the flag gates counting, delayTime is the target in seconds, deltaTime is
    /// time elapsed so far, and callBackInner runs on expiry.
    /// </summary>
    private bool isBeginDelay;
    private float delayTime;
    private float deltaTime;
    private VoidDelegateInner callBackInner;

    public FTutorialExpeditionPlayAgain()
    {
        
    }

    public override void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorial)
    {
        base.Start(gameLevelPrefab, tutorial);
        Tutoriral_Ready();
    }

    private void Tutoriral_Ready()
    {
        // Later steps read winExpedition.roleList and playAgain without null checks, so this guard
        // must pass first.
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null || FPlayerController.Instance.myHUD._winExpedition == null)
        {
            Tutorial_ErrorClose();
            return;
        }
        winExpedition = FPlayerController.Instance.myHUD._winExpedition;

        if (mUIPaopaoTips == null)
        {
            CreatePaopaoTips();
        }
        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.ShowPaopaoEx((int)TutorialTipsID.ID_Tell_LansDead, FUITutorialPaopao.Pivot.Left, new Vector3(0f, 0f, 0f));
        }

        if (mMaskPanel == null)
        {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }
        if (mMaskPanel)
        {
            mMaskPanel.SetMaskNull();
        }

        // The finger is created under the mask panel, so it is only created once that panel
        // exists.
        if (mUIFingerClick == null && mMaskPanel)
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

        BeginDelayFuc(1, Tutorial_TellLansDead);
    }

    private void Tutorial_TellLansDead()
    {
        // Only the first role whose deadFlag is active gets the bubble and highlight, because of
        // the break. If no role is dead, nothing is shown, but the next step is still scheduled.
        for (int i = 0; i < winExpedition.roleList.Length; i++)
        {
            if (winExpedition.roleList[i].deadFlag.activeSelf)
            {
                if (mUIPaopaoTips)
                {
                    //第4个火与第5个火
                    if (i==3||i==4)
                    {
                        mUIPaopaoTips.ShowPaopaoEx((int)TutorialTipsID.ID_Tell_LansDead, FUITutorialPaopao.Pivot.Right, winExpedition.roleList[i].transform.position - new Vector3(0.3f, 0f));
                    }
                    else
                    {
                        mUIPaopaoTips.ShowPaopaoEx((int)TutorialTipsID.ID_Tell_LansDead, FUITutorialPaopao.Pivot.Left, winExpedition.roleList[i].transform.position + new Vector3(0.3f, 0f));
                    }
                    
                }

                HighlightUIWidget(winExpedition.roleList[i].transform);


                break;
            }
        }

        mCurrentPhase = usagePhase.Phase_Tell_LansDead;

        BeginDelayFuc(4, Tutorial_ClickPlayAgain);
    }

    private void Tutorial_ClickPlayAgain()
    {
        // Clears the dead-role highlight and bubble before the button is highlighted.
        ResetUIPanelWidget();

        if (mUIPaopaoTips)
        {
            mUIPaopaoTips.ShowPaopaoEx((int)TutorialTipsID.ID_Click_PlayAgain, FUITutorialPaopao.Pivot.BottomLeft, winExpedition.playAgain.position + new Vector3(0f, 0.15f));
        }

        HighlightUIWidget(winExpedition.playAgain);

        mCurrentPhase = usagePhase.Phase_Click_PlayAgain;

        BeginDelayFuc(4, Tutroal_End);
    }


    private void Tutroal_End()
    {
        Tutorial_ErrorClose();
    }


    /// <summary>
    /// Replaces any pending callback and restarts the elapsed time from zero.
    /// </summary>
    private void BeginDelayFuc(float time, VoidDelegateInner call)
    {
        isBeginDelay = true;
        delayTime = time;
        callBackInner = call;

        deltaTime = 0;
    }

    private void StopDelayFuc()
    {
        isBeginDelay = false;
        deltaTime = 0;
        callBackInner = null;
    }

    public override void Update()
    {
        base.Update();

        if (isBeginDelay && deltaTime < delayTime)
        {
            deltaTime += RealTime.deltaTime;
            if (deltaTime >= delayTime)
            {
                // The flag is cleared before the callback runs, so a callback that calls
                // BeginDelayFuc keeps its new schedule. Clearing it afterwards would cancel the
                // next step.
                isBeginDelay = false;
                deltaTime = 0;

                if (callBackInner != null)
                {
                    callBackInner();
                }
            }
        }
    }

    /// <summary>
    /// Serves as both the error exit and the normal finish.
    /// </summary>
    private void Tutorial_ErrorClose()
    {
        ResetUIPanelWidget();
        if (mMaskPanel)
        {
            mMaskPanel.HidePanel();
        }

        mCurrentPhase = usagePhase.Phase_End;

        if (FTutorialManager.Instance)
        {
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
        }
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
}
