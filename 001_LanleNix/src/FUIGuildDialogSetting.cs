/*
 * Edits the player's guild settings: slogan, icon, join review state and level limit. RefreshPanel
 * copies the current values from FGuildManager into local fields, and the arrow buttons and icon
 * picker change only those copies. ConfirmBtnClick compares each copy with the manager's detail
 * info and sends one modify request per changed value before leaving the state. When SelfGuildJob
 * is 0, the editing controls are hidden and the labels are greyed.
 */
using UnityEngine;

public class FUIGuildDialogSetting : MonoBehaviour
{
    public GameObject BtnConfirm;
    public GameObject BtnExitGuild;
    public UIInput InputSlogon;
    public UITexture TextureIcon;
    public GameObject BtnIconView;
    public UILabel LabelState;
    public GameObject BtnStateLeft;
    public GameObject BtnStateRight;
    public UILabel LabelStateLevel;
    public GameObject BtnLevelLeft;
    public GameObject BtnLevelRight;

    private int mIconIndex;
    private int mReviewTypeIndex;
    private int mReviewLevel;
    void Awake()
    {
    }

    void OnEnable()
    {
        RefreshPanel();
    }

    /// <summary>
    /// mSelfGuildDetailInfo is read directly, so it must be set before the panel is enabled.
    /// </summary>
    public void RefreshPanel()
    {
        FGuildSummaryInfo guildInfo = FGuildManager.Instance.mSelfGuildDetailInfo;
        mIconIndex = guildInfo.nIconIndex;
        mReviewTypeIndex = guildInfo.nJoinState;
        mReviewLevel = guildInfo.nJoinReviewLevel;

        if(InputSlogon)
        {
            InputSlogon.value = guildInfo.strSlogon;
        }

        if(InputSlogon && InputSlogon.label)
        {
            InputSlogon.defaultText = guildInfo.strSlogon;
        }

        UpdateIconType();
        UpdateStateType();
        UpdateLevel();
        if(FGuildManager.Instance.SelfGuildJob != 0)
        {
            ResetAdminButton(true);
        }
        else
        {
            ResetAdminButton(false);
        }
    }

    /// <summary>
    /// With editing allowed, the exit button moves to x -130 to share its row with the confirm
    /// button; otherwise it is centred at x 0. Disabling the slogan input's collider stops it
    /// taking clicks, and the three labels turn grey (0.47) instead of white.
    /// </summary>
    private void ResetAdminButton(bool bActive)
    {
        if (BtnExitGuild)
        {
            BtnExitGuild.transform.localPosition = bActive ? new Vector3(-130,-198,0): new Vector3(0,-198,0);
        }
        if (BtnConfirm)
        {
            BtnConfirm.gameObject.SetActive(bActive);
        }
        if(BtnIconView)
        {
            BtnIconView.SetActive(bActive);
        }
        if(BtnStateLeft)
        {
            BtnStateLeft.SetActive(bActive);
        }
        if(BtnStateRight)
        {
            BtnStateRight.SetActive(bActive);
        }
        if(BtnLevelLeft)
        {
            BtnLevelLeft.SetActive(bActive);
        }
        if(BtnLevelRight)
        {
            BtnLevelRight.SetActive(bActive);
        }
        if(InputSlogon && InputSlogon.collider)
        {
            InputSlogon.collider.enabled = bActive;
        }
        if(InputSlogon)
        {
            InputSlogon.label.color = bActive ? new Color(1.0f,1.0f,1.0f,1.0f): new Color(0.47f,0.47f,0.47f);
        }
        if(LabelState)
        {
            LabelState.color = bActive ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.47f, 0.47f, 0.47f);
        }
        if(LabelStateLevel)
        {
            LabelStateLevel.color = bActive ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.47f, 0.47f, 0.47f);
        }
    }
    /// <summary>
    /// The slogan is limited to a string length of 20. A longer slogan shows a tip, sends nothing
    /// and leaves the dialog open. Unchanged values send no request, so confirming without edits
    /// just closes the dialog.
    /// </summary>
    public void ConfirmBtnClick()
    {
        if(InputSlogon.value.Length > 20)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FGuildManager.Slogon_Length_Out_Tips_Id), 2.0f, 0, 0);
            return;
        }

        if (InputSlogon && !FGuildManager.Instance.mSelfGuildDetailInfo.strSlogon.Equals(InputSlogon.value))
        {
            FGuildManager.Instance.HandleModfiyGuildSlogonReq(InputSlogon.value);
        }

        if(mIconIndex != FGuildManager.Instance.mSelfGuildDetailInfo.nIconIndex)
        {
            FGuildManager.Instance.HandleModifyGuildIconReq(mIconIndex);
        }

        if(mReviewTypeIndex != FGuildManager.Instance.mSelfGuildDetailInfo.nJoinState)
        {
            FGuildManager.Instance.HandleModifyGuildJoinStateReq(mReviewTypeIndex);
        }

        if(mReviewLevel != FGuildManager.Instance.mSelfGuildDetailInfo.nJoinReviewLevel)
        {
            FGuildManager.Instance.HandleModifyGuildLevelLimitReq(mReviewLevel);
        }

        FFEStateManager.Instance.ExitState();
    }

    public void CloseBtnClick()
    {
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Job 2 with other members still in the guild gets a tip and cannot leave. Anyone else gets a
    /// yes/no confirmation that calls ExitGuild.
    /// </summary>
    public void OnExitGuildBtnClick()
    {
        if (FGuildManager.Instance.SelfGuildJob == 2 && FGuildManager.Instance.mSelfGuildDetailInfo.nMemberCount > 1)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(643), 2.0f, 0, 0);
        }
        else
        {
            FPopMsgMgr.Instance.Show(700164, POPMSG_TYPE.OK_NO, string.Empty, ExitGuild, null);
        }
    }

    /// <summary>
    /// On yes, the dialog state is left first and the leave request is sent after it.
    /// </summary>
    private void ExitGuild(bool isExit)
    {
        if (isExit)
        {
            FFEStateManager.Instance.ExitState();
            FGuildManager.Instance.HandleLeaveGuildReq();
        }
    }

    /// <summary>
    /// Cycles the review state through 0, 1 and 2 and wraps around: left from 0 gives 2, and right
    /// from 2 gives 0.
    /// </summary>
    public void StateLeftBtnClick()
    {
        mReviewTypeIndex--;
        if (mReviewTypeIndex < 0)
        {
            mReviewTypeIndex = 2;
        }
        UpdateStateType();
    }

    public void StateRightBtnClick()
    {
        mReviewTypeIndex++;
        if (mReviewTypeIndex > 2)
        {
            mReviewTypeIndex = 0;
        }
        UpdateStateType();
    }

    private void UpdateStateType()
    {
        // An out-of-range index, which can arrive from the server value through RefreshPanel, is
        // logged and leaves the label unchanged.
        if (mReviewTypeIndex < 0 || mReviewTypeIndex >= FGuildManager.ReviewTypeString.Length)
        {
            FFileLogger.LogError("[FUIGuildDialogCreate]:UpdateState mReviewTypeIndex is out of range");
            return;
        }

        if(LabelState)
        {
            LabelState.text = FTableMgr.Instance.GetPopMsgStr(FGuildManager.ReviewTypeString[mReviewTypeIndex]);
        }
    }

    /// <summary>
    /// Changes only the local copy, which ConfirmBtnClick sends if it differs from the guild's
    /// current icon.
    /// </summary>
    public void SetGuildIconIndex(int nIndex)
    {
        mIconIndex = nIndex;
        UpdateIconType();
    }

    public void OnOpenIconViewBtnClick()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GuildEventDefs.Event_Guild_OpenIconView, null, null);
    }

    private void UpdateIconType()
    {
        if(TextureIcon)
        {
            FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(mIconIndex));
        }
    }

    /// <summary>
    /// Steps down by 5 with a floor of 1. For example, 60 becomes 55, and 5 becomes 0, which is
    /// raised to 1. At 1, nothing is subtracted.
    /// </summary>
    public void LevelLeftBtnClick()
    {
        if (mReviewLevel != 1)
        {
            mReviewLevel -= 5;
        }

        if (mReviewLevel <= 0)
        {
            mReviewLevel = 1;
        }
        UpdateLevel();
    }

    /// <summary>
    /// Steps up so values stay on the 1, 5, 10, 15 grid: 1 becomes 5, then 10 and so on. Anything
    /// reaching 60 or more is held at 60. A starting value off the grid stays off it, so 3 becomes
    /// 8.
    /// </summary>
    public void LevelRightBtnClick()
    {
        if (mReviewLevel == 1)
        {
            mReviewLevel += 4;
        }
        else
        {
            mReviewLevel += 5;
        }
 

        if (mReviewLevel >= 60)
        {
            mReviewLevel = 60;
        }

        UpdateLevel();
    }

    /// <summary>
    /// Formats popup message 690 with the level as its first argument.
    /// </summary>
    void UpdateLevel()
    {
        if (LabelStateLevel)
        {
            LabelStateLevel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(690), mReviewLevel.ToString());
        }
    }
}
