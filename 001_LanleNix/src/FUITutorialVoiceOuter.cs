/*
 * Runs a front-end tutorial in three steps. An assistant dialog shows text id 401023; its continue
 * button loads a panel prefab, named in FDefaultValues, under the front-end UI loader; a click on
 * that panel ends the tutorial. Ending resets the widgets, hides the mask panel, sets
 * IsTutorialVoiceUnlock and resets the tutorial manager's phase to NULL. A missing FFrontEndHUD or
 * a null prefab also ends it by the same path.
 */
using UnityEngine;

public class FUITutorialVoiceOuter : FTutorialPhase {
    private enum TutorialTipsID {
        ID_Start = 401023,
    }

    private enum usagePhase {
        PHASE_START,
        PHASE_end,
    }
    private usagePhase mCurrentPhase;
    private FUITutorialVoicePanel voicePanel;
    private FFrontEndHUD mFrontEndHUD;
    #region protected function 
    public override void Start(GameObject gameLevelPrefab, FTutorialAsyn tutorial) {
        base.Start(gameLevelPrefab, tutorial);
        Tutoriral_Ready();
        Tutorial_TipsStart();
    }

    void Tutoriral_Ready() {
        if (null == mFrontEndHUD) {
            mFrontEndHUD = FFrontEndHUD.Instance;
        }

        if (null == mFrontEndHUD) {
            Tutorial_ErrorClose();
            return;
        }

        // The mask and the dialog are created under the UI camera's object only if this instance
        // has none, and are then reset to an empty mask and a closed dialog.
        if (null == mMaskPanel) {
            CreateMaskPanel(UICamera.mainCamera.gameObject);
        }

        if (mMaskPanel) {
            mMaskPanel.SetMaskNull();
        }

        if (null == mAssisterDialog) {
            CreateTutorialDialog(UICamera.mainCamera.gameObject, true);
        }

        if (mAssisterDialog) {
            mAssisterDialog.CloseDialog();
        }
    }

    void Tutorial_TipsStart() {
        if (mAssisterDialog) {
            mAssisterDialog.ShowDialog((int)TutorialTipsID.ID_Start, OnDialogClickContinue, null);
        }
        mCurrentPhase = usagePhase.PHASE_START;
    }


    void OnDialogClickContinue() {
        if (mAssisterDialog) {
            mAssisterDialog.CloseDialog();
        }
        ShowTipsPanel();
    }

    void ShowTipsPanel() {
        // The resource path is read from FDefaultValues by key; if the instantiated object is
        // null, the tutorial ends.
        GameObject prefab = Object.Instantiate(Resources.Load(FDefaultValues.Instance.GetString("UITutorialDialogPanel"))) as GameObject;
        if (null == prefab) {
            Tutorial_ErrorClose();
            return;
        }
        // Assigning transform.parent keeps world values, so local position, scale and rotation are
        // reset to place the panel at the loader's origin.
        prefab.transform.parent = FFrontEndUILoader.Instance.gameObject.transform;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localRotation = Quaternion.identity;

        // If the panel has no FUITutorialVoicePanel component, it stays up with no click callback,
        // so the tutorial is not ended through it.
        voicePanel = prefab.GetComponent<FUITutorialVoicePanel>();
        if (voicePanel) {
            voicePanel.Show(OnClickVoicePanel);
        }
    }

    void OnClickVoicePanel() {
        Tutorial_end();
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

        if (mMaskPanel) {
            mMaskPanel.HidePanel();
        }

        //退出教学
        mCurrentPhase = usagePhase.PHASE_end;
        FGlobalMiscData.Instance.IsTutorialVoiceUnlock = true;
        if (FTutorialManager.Instance) {
            FTutorialManager.Instance.inTutorialPhase = InTutorialPhase.NULL;
        }
    }

    void Tutorial_ErrorClose() {
        Tutorial_end();
    }
    #endregion
}
