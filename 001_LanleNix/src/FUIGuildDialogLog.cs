/*
 * Guild log panel. Enabling it clears the label and requests log data. RefreshData, run once the
 * data is available, writes mLogViewList with the last entry first, one per line, then resizes the
 * label collider.
 */
using UnityEngine;

//君主日志;
public class FUIGuildDialogLog : MonoBehaviour 
{
	public UILabel LabelLogs;	
	
	void OnEnable()
	{
		if (LabelLogs)
		{
			LabelLogs.text = string.Empty;
		}

        FGuildManager.Instance.HandleLogViewDataReq();
    }


    /// <summary>
	/// 请求数据之后刷新
	/// </summary>
	public void RefreshData()
	{
		if (LabelLogs == null)
		{
			FFileLogger.LogError("[FUIGuildDialogLog]:RefreshData LabelLogs is null.");
			return;
		}
		if (LabelLogs)
		{
			LabelLogs.text = string.Empty;
			for (int i = FGuildManager.Instance.mLogViewList.Count - 1; i >= 0; i--)
			{
                LabelLogs.text += FGuildManager.Instance.mLogViewList[i] + "\n";
			}

            LabelLogs.ResizeCollider();

        }
	}

	
	public void OnCloseBtnClick()
	{
		// Leaves the current front-end state rather than only hiding the panel.
		FFEStateManager.Instance.ExitState();
	}

}
