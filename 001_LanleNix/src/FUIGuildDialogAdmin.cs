/*
 * Shows the selected guild member's card and the management actions the viewer may take on that
 * member. On enable it reads the selected uid from FGuildManager, fills the card, and turns on
 * only the controls that match the viewer's job and the member's nTitle. If no member is selected,
 * or the member is not found, it logs and leaves the state. Each action button sends a request
 * through FGuildManager and then goes through CloseBtnClick. Firing a member and handing over
 * leadership first ask for confirmation in a popup.
 */
using UnityEngine;

public class FUIGuildDialogAdmin : MonoBehaviour

{
	/// <summary>
	/// 弹出提示转让队长，文件表id
	/// </summary>
	private const int EnsureTransTeamLeaderTipsId = 50061;
	/// <summary>
	/// 弹出提示解雇成员，文件表id
	/// </summary>
	private const int EnsureDelMemberTipsId = 50062;

	/// <summary>
	/// Group of leader-only controls, shown only when the viewer is leader and the card belongs to
	/// someone else.
	/// </summary>
	public GameObject ObjectLeader;
	public GameObject BtnGiveAdmin;
	public GameObject BtnCancelAdmin;
	/// <summary>
	/// Group of admin-only controls, shown only when the viewer is an admin and the member's nTitle
	/// is 0.
	/// </summary>
	public GameObject ObjectAdmin;
	
	public UITexture TextureIcon;
	public UILabel LabelLevel;
	public UILabel LabelName;
	public UILabel LabelActivity;

	[HideInInspector]
	public ulong CurrentMemberUID = 0;
	
	/// <summary>
	/// All four control objects are hidden first, so controls left on for a previously viewed
	/// member never carry over; at most one group is re-enabled below.
	/// </summary>
	void OnEnable()
	{
		if (ObjectLeader)
		{
			ObjectLeader.SetActive(false);
		}
		if (ObjectAdmin)
		{
			ObjectAdmin.SetActive(false);
		}

		if (BtnGiveAdmin)
		{
			BtnGiveAdmin.SetActive(false);
		}

		if (BtnCancelAdmin)
		{
			BtnCancelAdmin.SetActive(false);
		}

		// A selected uid of 0 means no member is chosen, and the else branch logs and exits the
		// state.
		if (FGuildManager.Instance.mCurSelectMember > 0)
		{
			FGuildMemberInfo info = FGuildManager.Instance.GetGuildMemberInfo(FGuildManager.Instance.mCurSelectMember);
			if (info == null)
			{
				FFileLogger.Log("FUIGuildDialogAdmin OnEnable FGuildMemberInfo is null. uid=" + FGuildManager.Instance.mCurSelectMember);
				FFEStateManager.Instance.ExitState();
				return;
			}
			else
			{
				////头像
				if (TextureIcon && MSDKUserMgr.Instance != null)
				{
					// The icon is looked up by the member uid as a string, and the texture is
					// passed by ref.
					MSDKUserMgr.Instance.GetUserIcon(FGuildManager.Instance.mCurSelectMember.ToString(),ref TextureIcon);
				}

				if (LabelActivity)
				{
					LabelActivity.text = info.iWeekActivity.ToString();
				}
				if (LabelName)
				{
					LabelName.text = info.strName;
				}
				if (LabelLevel)
				{
					LabelLevel.text = "Lv." + info.nLevel;
				}

				// The PlayerGid check keeps a leader from getting management controls on their own
				// card.
				if (FGuildManager.Instance.SelfGuildJob == (int)GuildJob.GUILD_JOB_Leader && FGlobalPlayerData.Instance.PlayerGid != FGuildManager.Instance.mCurSelectMember)
				{
					if (ObjectLeader)
					{
						ObjectLeader.SetActive(true);
					}


					// Exactly one of the two appointment buttons is shown: cancel when nTitle is
					// 1, give in every other case.
					if (info.nTitle == 1)              //是管理员
					{
						if (BtnCancelAdmin)
						{
							BtnCancelAdmin.SetActive(true);
						}
					}
					else if (BtnGiveAdmin)
					{
						BtnGiveAdmin.SetActive(true);
					}
				}
				else if (FGuildManager.Instance.SelfGuildJob == (int)GuildJob.GUILD_JOB_Admin && info.nTitle == 0)
				{
					if (ObjectAdmin)
					{
						ObjectAdmin.SetActive(true);
					}
				}

            }
		}
		else
		{
			FFileLogger.Log("FUIGuildDialogAdmin OnEnable MemberID is zero.");
			FFEStateManager.Instance.ExitState();
			return;
		}
	}
	
	/// <summary>
	/// Order matters here: clickMemberRoleId must copy the selection before mCurSelectMember is
	/// cleared to 0, or it would receive 0.
	/// </summary>
	public void CloseBtnClick()
	{
		FGuildManager.Instance.clickMemberRoleId = FGuildManager.Instance.mCurSelectMember;
		FGuildManager.Instance.mCurSelectMember = 0;
		FFEStateManager.Instance.ExitState();
	}


	public void OnMemberFireBtnClick()
	{
		FPopMsgMgr.Instance.Show(EnsureDelMemberTipsId, POPMSG_TYPE.OK_NO,string.Empty,FireMember);
	}

	/// <summary>
	/// Popup callback. Nothing happens on false, so the dialog stays open.
	/// </summary>
	private void FireMember(bool isFire)
	{
		if (isFire)
		{
			FGuildManager.Instance.HandleMemberFiredReq(FGuildManager.Instance.mCurSelectMember);
			CloseBtnClick();
		}
	}

	public void OnCancelAdminBtnClick()
	{
		// Demoting sets the member's job to GUILD_JOB_Normal.
		FGuildManager.Instance.HandleMemberAppointmentReq(FGuildManager.Instance.mCurSelectMember, (int)GuildJob.GUILD_JOB_Normal);
		CloseBtnClick();
	}

	public void OnGiveAdminBtnClick()
	{
		FGuildManager.Instance.HandleMemberAppointmentReq(FGuildManager.Instance.mCurSelectMember,(int)GuildJob.GUILD_JOB_Admin);
		CloseBtnClick();
	}

	public void OnGiveLeaderBtnClick()
	{
        FPopMsgMgr.Instance.Show(EnsureTransTeamLeaderTipsId, POPMSG_TYPE.OK_NO, string.Empty, GiveLeaderToOther);
	}
	/// <summary>
	/// On confirmation, sends an appointment with GUILD_JOB_Leader for the selected member and
	/// closes the dialog.
	/// </summary>
	private void GiveLeaderToOther(bool isGive)
	{
		if (isGive)
		{
			FGuildManager.Instance.HandleMemberAppointmentReq(FGuildManager.Instance.mCurSelectMember, (int)GuildJob.GUILD_JOB_Leader);
			CloseBtnClick();
		}
	}

}
