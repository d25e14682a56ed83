/*
 * Owns every guild sub-dialog and shows them one at a time. On Awake it registers itself with
 * FFrontEndHUD. ShowDialog casts an int to FFEGuildDialogState.DialogDefine. ResetDialog activates
 * the manager and hides every sub-dialog before the requested one is turned on, so only one is
 * visible. IconView is the exception: it opens without a reset, on top of whatever is showing.
 * Rule and SelfGift open through their own Show methods instead of SetActive.
 */
using UnityEngine;

/// <summary>
/// 管理君主不同界面;
/// </summary>
public class FUIGuildDialogManager : MonoBehaviour 
{
	public FUIGuildDialogSetting DialogSetting;
	public FUIGuildDialogRank DialogRank;
	public FUIGuildDialogApply DialogApply;
	public FUIGuildDialogAdmin DialogAdmin;
	public FUIGuildDialogNoticeEditor DialogNotice;
	public FUIGuildDialogCreate DialogCreate;
	public FUIGuildDialogIconView DialogIconView;
    public FUIGuildRuleInfoPanel DialogRule;
    public FUIGuildSignSuccess DialogSignSuccess;
    public FUIGuildGiftPanel giftPanel;

    /// <summary>
    /// The registration happens only when this object first wakes, so FFrontEndHUD has no reference
    /// until then.
    /// </summary>
    void Awake () 
	{
		FFrontEndHUD.Instance.GuildDialogManager = this;
	}

	/// <summary>
	/// 重置
	/// </summary>
	private void ResetDialog()
	{
		// The manager must be active for its children to show. Deactivating a child here runs its
		// OnDisable; for example, FUIGuildDialogApply detaches its event listener.
		this.gameObject.SetActive(true);

		if (DialogSetting)
		{
			DialogSetting.gameObject.SetActive(false);
		}
		if (DialogRank)
		{
			DialogRank.gameObject.SetActive(false);
		}
		if (DialogApply)
		{
			DialogApply.gameObject.SetActive(false);
		}
		if (DialogAdmin)
		{
			DialogAdmin.gameObject.SetActive(false);
		}
		if (DialogNotice)
		{
			DialogNotice.gameObject.SetActive(false);
		}
		if (DialogCreate)
		{
			DialogCreate.gameObject.SetActive(false);
		}
		if (DialogIconView)
		{
			DialogIconView.gameObject.SetActive(false);
		}
        if (DialogRule)
        {
            DialogRule.gameObject.SetActive(false);
        }
        if (DialogSignSuccess)
        {
            DialogSignSuccess.gameObject.SetActive(false);
        }
        if (giftPanel)
        {
            giftPanel.gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Children are hidden first, so the next ShowDialog starts from a clean state. ResetDialog
    /// briefly reactivates the manager before it is hidden again.
    /// </summary>
    public void Close()
	{
		ResetDialog();
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 显示界面
	/// </summary>
	public void ShowDialog(int dialog)
	{
		// Any int without a matching DialogDefine falls through to default.
		switch ((FFEGuildDialogState.DialogDefine)dialog)
		{

            case FFEGuildDialogState.DialogDefine.Setting:
                {
                    // Resetting before activation means that asking for an already open dialog
                    // turns it off and on again. This reruns its OnEnable, which refreshes its
                    // contents.
                    ResetDialog();
                    if (DialogSetting)
                    {
                        DialogSetting.gameObject.SetActive(true);
                    }
                }
                break;

            case FFEGuildDialogState.DialogDefine.Ranking:
                {
                    ResetDialog();
                    if (DialogRank)
                    {
                        DialogRank.gameObject.SetActive(true);
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.Notice:
                {
                    ResetDialog();
                    if (DialogNotice)
                    {
                        DialogNotice.gameObject.SetActive(true);
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.ApplyList:
                {
                    ResetDialog();
                    if (DialogApply)
                    {
                        DialogApply.gameObject.SetActive(true);
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.Create:
                {
                    ResetDialog();
                    if (DialogCreate)
                    {
                        DialogCreate.gameObject.SetActive(true);
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.Admin:
                {
                    ResetDialog();
                    if (DialogAdmin)
                    {
                        DialogAdmin.gameObject.SetActive(true);
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.IconView:
                {
                    // No reset here, so the picker opens over the Create dialog, and that dialog
                    // keeps its inputs and icon index.
                    if (DialogIconView)
                    {
                        DialogIconView.gameObject.SetActive(true);
                    }
                }
                break;

            case FFEGuildDialogState.DialogDefine.Rule:
                {
                    ResetDialog();
                    if (DialogRule)
                    {
                        DialogRule.Show();
                    }
                }
                break;
            case FFEGuildDialogState.DialogDefine.Sign:
                {
                    ResetDialog();
                    if (DialogSignSuccess)
                    {
                        DialogSignSuccess.gameObject.SetActive(true);
                    }

                }
                break;

            case FFEGuildDialogState.DialogDefine.SelfGift:
                {
                    ResetDialog();
                    if (giftPanel)
                    {
                        giftPanel.Show();
                    }
                }
                break;

            default:
                {
                    // An unknown id still hides every sub-dialog, then logs the value.
                    ResetDialog();
                    FFileLogger.LogError("[FUIGuildDialogManager]:ShowDialog dialog=" + dialog+" is not exits.");
                }
                break;
		}

		
	}
}
