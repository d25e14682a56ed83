/*
 * Edits the guild announcement. On enable it loads the current text from mSelfGuildDetailInfo; if
 * that text is empty, it clears the input and shows a grey placeholder. Confirming sends a modify
 * request only when the text has changed, and the state is exited either way.
 */
using UnityEngine;

//君主公告;
public class FUIGuildDialogNoticeEditor : MonoBehaviour 
{
	public UIInput InputNotice;
	public UIButton BtnConfirm;


	void OnEnable()
	{		
		FGuildSummaryInfo info = FGuildManager.Instance.mSelfGuildDetailInfo;
		if (string.IsNullOrEmpty(info.strAnnouncement))
		{
			if (InputNotice)
			{
				InputNotice.value = string.Empty;
			}
			if (InputNotice && InputNotice.label)
			{
				InputNotice.defaultText = FTableMgr.Instance.GetPopMsgStr(689);
				InputNotice.label.color = new Color(0.47f, 0.47f, 0.47f);
			}
		}
		else if (InputNotice)
		{
			InputNotice.value = info.strAnnouncement;
		}
	}

	public void ConfirmBtnClick()
	{
        FGuildSummaryInfo info = FGuildManager.Instance.mSelfGuildDetailInfo;
        // string.Equals compares exactly and case-sensitively, so any difference at all triggers
        // the request.
        if (!info.strAnnouncement.Equals(InputNotice.value))
		{
			FGuildManager.Instance.HandleModifyGuildAnnouncementReq(InputNotice.value);
		}

		FFEStateManager.Instance.ExitState();
	}

	public void CloseBtnClick()
	{
		FFEStateManager.Instance.ExitState();
	}


}
