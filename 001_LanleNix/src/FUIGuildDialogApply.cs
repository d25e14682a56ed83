/*
 * Shows two tabs: the list of pending join applicants and the guild log. Members with any job
 * other than normal see both tabs; normal members see only the log, under LogTitle. On enable it
 * hooks the red-point event, loads applicants (from cache or by request) and requests the log. It
 * also sets the tabs for the viewer's job and reopens the last chosen tab. RefreshData and
 * LogRefreshData are public, so they can be called when the requested data arrives. The event
 * listener is attached only while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加入申请
/// </summary>
public class FUIGuildDialogApply : MonoBehaviour, IEventListener 
{
	/// <summary>
	/// Virtualized list bound to mApplyList.Count. Each row is filled by UpdateListItemByIndex.
	/// </summary>
	public FScrollView ItemScrollView;
	public GameObject TagApply;
	public GameObject TagLog;
	public GameObject LogTitle; //非管理员 君主界面

	public GameObject ApplyObj;
	public GameObject LogObj;

	/// <summary>
	/// 日志
	/// </summary>
	public UILabel LabelLogs;

	/// <summary>
	/// 玩家申请列表红点
	/// </summary>
	public GameObject applyRedPoint;
    /// <summary>
    /// 玩家申请列表红点的数量
    /// </summary>
    public UILabel applyRedPointLabel;
    
    /// <summary>
    /// Last chosen tab. Awake sets it to TagLog, so the log tab is the default. Because Awake runs
    /// only once, the choice persists across later enables.
    /// </summary>
    private GameObject curTog;
	/// <summary>
	/// Snapshot of applicant uids; its index matches the scroll row index.
	/// </summary>
	List<ulong> mApplyList = new List<ulong>();

	/// <summary>
	/// Both tab objects send clicks to TabChange, which tells them apart by comparing the sender.
	/// </summary>
	void Awake () 
	{
		if (TagApply)
		{
			UIEventListener.Get(TagApply).onClick = TabChange;
		}
		
		if (TagLog)
		{
			UIEventListener.Get(TagLog).onClick = TabChange;
		}

		curTog = TagLog;
		if (curTog != null)
		{
			UIToggle _toggle = curTog.GetComponent<UIToggle>();
			if (_toggle != null)
			{
				// The log toggle starts unchecked; TabChange later checks whichever tab is chosen.
				_toggle.value = false;
			}
		}
	}

	//==============================
	void OnEnable()
	{
		// The listener is attached here and detached in OnDisable and OnDestroy, so the red point
		// is refreshed only while the panel is active.
		AttachEvent();
		if (ItemScrollView)
		{
			ItemScrollView.RefreshCurrent(0);
		}

		GetApplyMembers();
		ResetTitle();

		RefreshRedPointGo();

        LogEnable();
	}

	void OnDisable()
	{
		DetachEvent();
	}
		
	void OnDestroy()
	{
		DetachEvent();
	}

	/// <summary>
	/// Returns the same priority, -1, for every event key.
	/// </summary>
	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this,FEventDefine.FEvent_RefreshGuildApplyRedPoint);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this,FEventDefine.FEvent_RefreshGuildApplyRedPoint);
	}

	/// <summary>
	/// Returns false for every key, including the one it handles.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
		case FEventDefine.FEvent_RefreshGuildApplyRedPoint:
		{
			//刷新申请加入君主红点
			RefreshRedPointGo();
		}
		break;
		}
		return false;
	}


	#region Love_Cotent

	private void GetApplyMembers()
	{
		// When applicants have not been fetched, only the request is sent; the list keeps its
		// previous contents until RefreshData runs.
		if (!FGuildManager.Instance.isGetApplyMembers)
		{
			FGuildManager.Instance.HandleApplyListReq();
		}
		else
		{
			RefreshData();
		}
	}

	/// <summary>
	///重新显示顶部按钮
	/// </summary>
	private void ResetTitle()
	{
		// Tabs are shown for any job other than GUILD_JOB_Normal; otherwise only LogTitle is
		// shown.
		bool _isShow = FGuildManager.Instance.SelfGuildJob != (int)GuildJob.GUILD_JOB_Normal;
		if (TagApply)
		{			
			TagApply.gameObject.SetActive(_isShow);
		}
		if(TagLog)
		{
			TagLog.gameObject.SetActive(_isShow);
		}
		if(LogTitle)
		{
			LogTitle.SetActive(!_isShow);
		}
	}

	private void LogEnable()
	{
		if(LabelLogs)
		{
			LabelLogs.text = string.Empty;
		}
         
          // The log is requested on every enable after the label is cleared; the text is filled
          // later by LogRefreshData.
          FGuildManager.Instance.HandleLogViewDataReq();

        // Viewers with tabs get the remembered tab back; normal members go straight to the log
        // panel, since their tabs are hidden.
        if (FGuildManager.Instance.SelfGuildJob != (int)GuildJob.GUILD_JOB_Normal)
        {
            //默认设为日志
            TabChange(curTog);
        }
        else
        {
            ShowLogInfo();
        }
		
	}

	public void LogRefreshData()
	{
		if (LabelLogs)
		{
			LabelLogs.text = string.Empty;
			// Iterates backwards, so the list's last entry appears at the top. For example,
			// entries [a, b, c] give "c\nb\na\n".
			for (int i = FGuildManager.Instance.mLogViewList.Count - 1; i >= 0; i--)
			{
                LabelLogs.text += FGuildManager.Instance.mLogViewList[i] + "\n";
            }
            // Resizes the collider after the text changes, so the clickable or scrollable area
            // fits the new label size.
            LabelLogs.ResizeCollider();
        }
	}

	private void TabChange(GameObject obj)
	{
		if (obj == TagApply)
		{
			if (ApplyObj)
			{
				ApplyObj.SetActive(true);
			}
			if (LogObj)
			{
				LogObj.SetActive(false);
			}
		}
		else if (obj == TagLog)
		{
            ShowLogInfo();
        } 

        // Remembers the chosen tab so the next enable reopens the same one.
        curTog = obj;
        if(curTog)
            {
                UIToggle _toggle = curTog.GetComponent<UIToggle>();
                if (_toggle != null)
                {
                    _toggle.value = true;
                }
            }
	}

    private void ShowLogInfo()
    {
        if (ApplyObj)
        {
            ApplyObj.SetActive(false);
        }

        if (LogObj)
        {
            LogObj.SetActive(true);

            if (LabelLogs)
            {
                LabelLogs.ResizeCollider();
            }
        }
    }

	/// <summary>
	/// 更新列表
	/// </summary>
	private void UpdateListItemByIndex(Transform tran, int index)
	{
		FUIGuildApplyListItem item = tran.GetComponent<FUIGuildApplyListItem>();
		if (item != null)
		{
			item.SetData(mApplyList[index]);
		}
	}

	/// <summary>
	/// 请求数据之后刷新
	/// </summary>
	public void RefreshData()
	{
		// Rebuilt from scratch on every call from the keys of mApplyListMembers, so removed
		// applicants drop out.
		mApplyList.Clear();
		foreach (var item in FGuildManager.Instance.mApplyListMembers)
		{
			mApplyList.Add(item.Key);
		}
		if (ItemScrollView)
		{
			ItemScrollView.BindDataSource(mApplyList.Count, UpdateListItemByIndex);
		}

	}

	
	public void CloseBtnClick()
	{
		FFEStateManager.Instance.ExitState();
	}
	#endregion

	private void RefreshRedPointGo()
	{
		// The red point is shown only to non-normal members and only when there is at least one
		// applicant. The count label is still written when the count is 0, but it is not touched
		// in the else branch.
		if(FGuildManager.Instance.mApplyListMembers != null
           && FGuildManager.Instance.SelfGuildJob != (int)GuildJob.GUILD_JOB_Normal)
        {
            if (applyRedPoint != null)
            {
                applyRedPoint.SetActive(FGuildManager.Instance.mApplyListMembers.Count > 0);
            }

            if (applyRedPointLabel)
            {
                applyRedPointLabel.text = FGuildManager.Instance.mApplyListMembers.Count.ToString();
            }

		}else{
            if (applyRedPoint != null)
            {
                applyRedPoint.SetActive(false);
            }

		}
    }
}
