/*
 * Runs a short tutorial that points a finger and a speech bubble at the team PVE panel's speak
 * button. Start prepares hidden widgets and then checks the HUD chain; if any link is missing or
 * inactive, the tutorial ends at once. Otherwise it shows the hints, enters the middle phase and
 * ends through a 5-second timeout or on event 5552. Every ending goes through Tutorial_end, which
 * marks the voice feature unlocked in FGlobalMiscData.
 */
using System;
using UnityEngine;

public class FUITutorialVoiceInner : FTutorialPhase {
    private enum TutorialTipsID {
        ID_Start = 401024,
    }

    private enum usagePhase {
        PHASE_START,
        PHASE_MIDDLE,
        PHASE_end
    }

    /// <summary>
    /// Event key this phase listens for; AttachEvent registers it and DetachEvent removes it.
    /// </summary>
    private const uint OnCloseUIEventKey = 5552u;

    private usagePhase mCurrentPhase;

    #region protected function 
    public override void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorial) {
        base.Start(gameLevelPrefab, tutorial);
        Tutoriral_Ready();
        Tutorial_TipsStart();
    }

    void Tutorial_TipsStart() {
        // Each link is checked before use, so a missing player, HUD or panel, or a hidden one,
        // ends the tutorial instead of throwing.
        if (null== FPlayerController.Instance || null== FPlayerController.Instance.myHUD || null == FPlayerController.Instance.myHUD.inGameTeamPVEPanel || false == FPlayerController.Instance.myHUD.inGameTeamPVEPanel.gameObject.activeSelf) {
            Tutorial_ErrorClose();
            return;
        }

        if (null == FPlayerController.Instance.myHUD.inGameTeamPVEPanel.SpeakBtn || false== FPlayerController.Instance.myHUD.inGameTeamPVEPanel.SpeakBtn.gameObject.activeSelf) {
            Tutorial_ErrorClose();
            return;
        }


        GameObject speakButton = FPlayerController.Instance.myHUD.inGameTeamPVEPanel.SpeakBtn.gameObject;

        if (mUIFingerClick) {
            mUIFingerClick.Show(speakButton);
        }

        if (mUIPaopaoTips) {
            // The bubble is anchored at its bottom-left corner and shows the tip for LeftBottom.
            mUIPaopaoTips.ShowPaopao((int)TutorialTipsID.ID_Start, FUITutorialPaopao.Pivot.LeftBottom, new Vector3(-446f, -32240f, 0f));
        }
        mCurrentPhase = usagePhase.PHASE_MIDDLE;
        // Hands Tutorial_end to the base TimeOutFunction with 5 seconds.
        TimeOutFunction(5f, Tutorial_end, true);
    }

    void Tutoriral_Ready() {
        if (null == mUIPaopaoTips) {
            CreatePaopaoTips();
        }

        if (mUIPaopaoTips) {
            mUIPaopaoTips.HidePaopao();
        }

        // The finger is created under the bubble's object, so it is made only when a bubble
        // exists.
        if (null == mUIFingerClick && mUIPaopaoTips) {
            CreateUIFingerClick(mUIPaopaoTips.gameObject);
        }

        if (mUIFingerClick) {
            mUIFingerClick.Hide();
        }
    }

    void ResetUIPanelWidget() {
        RestoreUIWidget();

        if (mMaskPanel) {
            mMaskPanel.SetMaskNull();
        }

        if (mUIPaopaoTips) {
            mUIPaopaoTips.HidePaopao();
        }

        if (mUIFingerClick) {
            mUIFingerClick.Hide();
        }
    }
    void Tutorial_end() {
        ResetUIPanelWidget();
        mCurrentPhase = usagePhase.PHASE_end;
        FGlobalMiscData.Instance.IsTutorialVoiceUnLockInner = true;
    }

    void Tutorial_ErrorClose() {
        Tutorial_end();
    }

    public override void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, OnCloseUIEventKey);
        base.AttachEvent();
    }

    public override void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, OnCloseUIEventKey);
        base.DetachEvent();
    }

    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2) {
        // Once the end phase is reached, every event goes straight to the base class.
        if (usagePhase.PHASE_end == mCurrentPhase) {
            return base.OnFireEvent(key, param1, param2);
        }

        switch (key) {
            case OnCloseUIEventKey: {
                    if (mCurrentPhase != usagePhase.PHASE_end) { 
                        Tutorial_end();
                    }
                } break;
        }

        return base.OnFireEvent(key, param1, param2);
    }
    #endregion
}
