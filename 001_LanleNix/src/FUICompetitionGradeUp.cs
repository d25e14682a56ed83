/*
 * Shows the league grade-change popup. SetInfo fills the old and new grade icons, names and a tip
 * text from the level table. Show activates the panel, resets the share manager state and lays out
 * the buttons. Awake registers the component on FFrontEndHUD and OnDestroy clears that reference,
 * so the HUD can reach it only while it exists. The continue button calls popUIMgr, and the share
 * button opens the share panel for the grade stored by the last SetInfo. A share callback re-runs
 * the button layout only while the listener is attached and the share panel state is
 * COMPETITIONUP.
 */
using protocol;
using UnityEngine;
using tsf4g_tdr_csharp;

public class FUICompetitionGradeUp : MonoBehaviour, IEventListener
{
    public UITexture fromGradeTexture;
    public UILabel fromGradeLabel;
    public UITexture toGradeTexture;
    public UILabel toGradeLabel;
    public UILabel gradeUpDesc;
    public GameObject btnOkGo;
    public GameObject btnShowGo;
    public GameObject shareAward;
    /// <summary>
    /// Grade passed to the last SetInfo, which the share button forwards to the share panel. If
    /// SetInfo has not run it is still 0.
    /// </summary>
    int toGrade;

    void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.LMGradeUp = this;
        }

        // Starts hidden; Show is what makes it visible.
        gameObject.SetActive(false);

        UIEventListener.Get(btnOkGo).onClick = OnBtnContinueClick;
        UIEventListener.Get(btnShowGo).onClick = OnBtnShowClick;
    }

    public void AttachEvent()
    {
        // The share callback reaches OnFireEvent only between AttachEvent and DetachEvent, and
        // this class calls neither of them itself.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FES_EXECUTE_SHARE_CB);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FES_EXECUTE_SHARE_CB);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FES_EXECUTE_SHARE_CB:
                // Reacts only when the share manager's current panel is this popup's type;
                // callbacks in any other panel state leave the buttons alone.
                if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.COMPETITIONUP)
                {
                    ResetBtn();
                }
                break;
        }
        // Returns false for every key, including the one it handles.
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    void Start()
    {

    }

    public void SetInfo(int fromGrade, int toGrade, bool isUp)
    {
        this.toGrade = toGrade;

        if (gradeUpDesc)
        {
            // isUp picks the promotion tip, and false picks the other grade tip message.
            gradeUpDesc.text = isUp ? FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Grade_Up_Tips_ID) : FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Grade_DinJi_Tips_ID);
        }

        var fromGradeInfo = FTableMgr.Instance.resLMLevelCfg.FindRecord(fromGrade);
        // If a grade is missing from resLMLevelCfg, that side's texture and label keep whatever
        // the previous call set.
        if (fromGradeInfo != null)
        {
            FUICommon.SetItemIconByPath(fromGradeTexture, FCompetitionMgr.Instance.DefaultIconPath(FTableMgr.BytesToString(ref fromGradeInfo.szGradeIcon)));
            fromGradeLabel.text = FTableMgr.BytesToString(ref fromGradeInfo.szName);
        }

        var toGradeInfo = FTableMgr.Instance.resLMLevelCfg.FindRecord(toGrade);
        if (toGradeInfo != null)
        {
            FUICommon.SetItemIconByPath(toGradeTexture, FCompetitionMgr.Instance.DefaultIconPath(FTableMgr.BytesToString(ref toGradeInfo.szGradeIcon)));
            toGradeLabel.text = FTableMgr.BytesToString(ref toGradeInfo.szName);
        }

    }

    /// <summary>
    /// Sets the label's gradient and outline colours for grades 1 to 6. Any other grade leaves the
    /// current colours untouched.
    /// </summary>
    void SetRankLabelColor(int toGrade, UILabel toGradeLabel)
    {
        switch (toGrade)
        {
            case 1:
                toGradeLabel.gradientBottom = new Color(0.352f, 0.356f, 0.227f);
                toGradeLabel.gradientTop = new Color(0.827f, 0.843f, 0.529f);
                toGradeLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 2:
                toGradeLabel.gradientBottom = new Color(0.298f, 0.325f, 0.364f);
                toGradeLabel.gradientTop = new Color(0.769f, 0.906f, 0.976f);
                toGradeLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 3:
                toGradeLabel.gradientBottom = new Color(0.972f, 0.65f, 0f);
                toGradeLabel.gradientTop = new Color(0.992f, 0.996f, 0.18f);
                toGradeLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 4:
                toGradeLabel.gradientBottom = new Color(0.655f, 0.8f, 0.921f);
                toGradeLabel.gradientTop = new Color(0.913f, 0.96f, 0.996f);
                toGradeLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 5:
                toGradeLabel.gradientBottom = new Color(0.176f, 0.62f, 0.996f);
                toGradeLabel.gradientTop = new Color(0.894f, 0.996f, 0.996f);
                toGradeLabel.effectColor = new Color(0.027f, 0.18f, 0.408f, 0.592f);
                break;
            case 6:
                toGradeLabel.gradientBottom = new Color(0.99f, 0.764f, 0f);
                toGradeLabel.gradientTop = new Color(0.996f, 0.996f, 0.808f);
                toGradeLabel.effectColor = new Color(0.352f, 0.196f, 0f, 0.592f);
                break;
        }

    }

    public void Show()
    {
        gameObject.SetActive(true);
        if (FShareManager.Instance != null)
        {
            // ResetState runs before ResetBtn and RefreshShareAward, and both of those read
            // FShareManager state.
            FShareManager.Instance.ResetState();
        }
        ResetBtn();
        RefreshShareAward();
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.LMGradeUp = null;
        }
    }

    void OnBtnContinueClick(GameObject btn)
    {
        // Does not hide this panel itself; it only calls popUIMgr.Update.
        FGameRoot.Instance.popUIMgr.Update();
    }

    void OnBtnShowClick(GameObject btn)
    {
        if (FFrontEndHUD.Instance.shareCompetitionUpRank != null)
        {
            FFrontEndHUD.Instance.shareCompetitionUpRank.Show(toGrade);
        }
    }

    private void ResetBtn()
    {
        // The two-button layout is used only when the app is not in Apple review mode, the login
        // is not a guest, and sharing is not all done. For example, a guest always gets the single
        // centred OK button.
        if (!FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && !FShareManager.Instance.IsShareAllDone())
        {
            if (btnOkGo)
            {
                btnOkGo.SetActive(true);
                // x = -140 moves OK left to make room for the share button; the other branch
                // centres it at x = 0.
                btnOkGo.transform.localPosition = new Vector3(-140, -206, 0);
            }
            if (btnShowGo)
            {
                btnShowGo.SetActive(true);
            }
        }
        else
        {
            if (btnOkGo)
            {
                btnOkGo.SetActive(true);
                btnOkGo.transform.localPosition = new Vector3(0, -206, 0);
            }
            if (btnShowGo)
            {
                btnShowGo.SetActive(false);
            }
        }
    }

    void RefreshShareAward()
    {
        if (shareAward)
        {
            // The reward hint shows if either the competition-up share state or the share-all
            // state is active.
            if (FShareManager.Instance.CheckActiveState((int)SHAREPANELACTIVESTATE.COMPETITIONUP) || FShareManager.Instance.CheckActiveState((int)SHAREPANELACTIVESTATE.SHAREALL))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }
}
