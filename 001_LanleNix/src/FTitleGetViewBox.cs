/*
 * Popup that presents one earned title with equip, OK and share buttons, and on closing can step
 * through further titles still flagged as new. The instance registers itself on the HUD in Awake,
 * and Hide relaunches the next new title through that HUD reference with SetData then Show, so
 * SetData must come before Show for the panel to describe the right title. Show disables the
 * buttons and clears their handlers, a delayed EnableBtnOK restores them, and the child tweeners
 * replay on every Show. A share-success event, heard only while enabled, refreshes the share
 * button and layout.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;

public class FTitleGetViewBox : MonoBehaviour, IEventListener
{
	public GameObject btnOK;
	public GameObject btnEquip;
	public GameObject btnShare;
	public GameObject shareAward;

	public UILabel title;
	public UILabel titleDesc;
	public UITexture titleIcon;
	public UITexture titleRibbon;

	/// <summary>
	/// Collected once in Awake and disabled there, so nothing animates until Show restarts them.
	/// </summary>
	UITweener[] twns;

	UIButton uiBtnEquip;
	UIButton uiBtnOK;
	UIButton uiShare;

	/// <summary>
	/// Title currently displayed; a value of 0 or less hides the share button in RefreshBtn.
	/// </summary>
	int titleID;
	/// <summary>
	/// When false, Hide skips the search for further new titles.
	/// </summary>
	bool showAllTitle = true;

    void Awake()
    {
		if (FFrontEndHUD.Instance != null)
			FFrontEndHUD.Instance.titleGetViewBoxPanel = this;

		twns = gameObject.GetComponentsInChildren<UITweener>();

		if(twns != null)
		{
			for(int i=0; i<twns.Length; ++i)
			{
				twns[i].enabled = false;
			}
		}

		// Cached so Show and EnableBtnOK can toggle the button components without a lookup each
		// time.
		uiBtnEquip = btnEquip.GetComponent<UIButton>();
		uiShare = btnShare.GetComponent<UIButton>();
		uiBtnOK = btnOK.GetComponent<UIButton>();
	}

	void OnDestroy()
	{
		// Clears the HUD's registration so later lookups through it do not reach this destroyed
		// instance.
		if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._titleGetViewBoxPanel != null)
		   FFrontEndHUD.Instance.titleGetViewBoxPanel = null;
	}

	void OnEnable()
	{
		AttachEvent();
	}

	void OnDisable()
	{
		DetachEvent();
	}

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.TITLE_SHARE_SUCCESS);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.TITLE_SHARE_SUCCESS);
    }

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
		case FEventDefine.TITLE_SHARE_SUCCESS:
			{
				RefreshBtn();
			}
			break;
		}

		return false;
	}

    /// <summary>
    /// 每次传入的要显示（代替所有）的数据
    /// </summary>
    /// <param name="id"></param>
    public void SetData(int id)
	{
		titleID = id;

		// The title manager fills the name, description, icon and ribbon widgets for this id.
		FTitleManager.Instance.SetUITitleInfoLarge(titleID, title, titleDesc, titleIcon, titleRibbon);

		RefreshBtn();
    }

    /// <summary>
    /// 1s后再能点击，避免窗口一出来就有点击，造成误点
    /// </summary>
	void EnableBtnOK()
    {
        if (uiBtnEquip != null)
        {
            uiBtnEquip.enabled = true;
        }

        UIEventListener.Get(btnEquip).onClick = OnBtnEquipClick;

        if (uiShare != null)
        {
            uiShare.enabled = true;
        }

        // Show clears the equip and OK handlers but not this one, so only the share handler
        // persists between shows.
        UIEventListener.Get(btnShare).onClick = UIEventListener.Get(btnShare).onClick = OnXuanYaoXunZhangOnClick;

        if (uiBtnOK != null)
        {
            uiBtnOK.enabled = true;
        }

        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;       
    }

	/// <summary>
	/// 二次一定要是Show()的调用，不然升级会不显示称号信息界面
	/// </summary>
	public void Show(bool needShowAllNewTitle = true)
	{
		showAllTitle = needShowAllNewTitle;

		gameObject.SetActive(true);

        // The three button components stay disabled until EnableBtnOK runs.
        if (uiBtnEquip != null)
        {
            uiBtnEquip.enabled = false;
        }

        if (uiShare != null)
        {
            uiShare.enabled = false;
        }

        if (uiBtnOK != null)
        {
            uiBtnOK.enabled = false;
        }

        UIEventListener.Get(btnEquip).onClick = null;
		UIEventListener.Get(btnOK).onClick = null;

        RefreshShareAward();

        // Invoke looks the method up by name, so renaming EnableBtnOK without updating this string
        // stops the buttons from being re-enabled.
        Invoke("EnableBtnOK", 1f);

		if(twns != null)
		{
			for(int i=0; i<twns.Length; ++i)
			{
				// Resetting before enabling makes each tween replay from its start on every Show.
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
    }

	private void RefreshShareAward()
	{
		if (shareAward)
		{
			// The award marker shows when either share activity 18 or share activity 0 is active.
			if (FShareManager.Instance.CheckActiveState(18) ||
				FShareManager.Instance.CheckActiveState(0))
			{
				shareAward.SetActive(true);
			}
			else
			{
				shareAward.SetActive(false);
			}
		}
	}

    /// <summary>
    /// 检查是否存在未显示的称号
    /// 这个函数不会再进入，因为当前的标签已经标记为已显示
    /// </summary>
	public void Hide()
	{
		// Deactivates first, then looks for the first title still flagged new. A title found there
		// is passed to SetNewTipsTitleByID, the new states are refreshed, and the HUD panel is
		// refilled and shown again, so each close moves on to the next new title.
		gameObject.SetActive(false);

		if (showAllTitle)
		{
			List<int> keys = FTitleManager.Instance.GetAllTitleList();
			for (int i = 0; i < keys.Count; i++)
			{
				if (FTitleManager.Instance.IsNewTipsTitleByID(keys[i]))
				{
					FTitleManager.Instance.SetNewTipsTitleByID(keys[i]);

					FTitleManager.Instance.RefreshAllTitleNewState();

					if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.titleGetViewBoxPanel)
					{
						FFrontEndHUD.Instance.titleGetViewBoxPanel.SetData(keys[i]);
						
						FFrontEndHUD.Instance.titleGetViewBoxPanel.Show();
					}
					else if (FFEMainPageState.curProgress == FFEMainPageState.EInitProgress.NewTitle)
					{
						FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MAIN_RESTART_NEWUSER_GUIDE, null);
					}

					return;
				}
			}
		}

		// Reached when no new title remains or showAllTitle is false; the new-user guide resumes
		// only when the main page's init progress is at NewTitle.
		if (FFEMainPageState.curProgress == FFEMainPageState.EInitProgress.NewTitle)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MAIN_RESTART_NEWUSER_GUIDE, null);
		}
	}

	/// <summary>
	/// An expired title, one whose expire time is earlier than server now, shows a tip and keeps
	/// the popup open. Otherwise an equip request is sent. A missing network record skips the
	/// request, and both that case and the request path close the popup through Hide.
	/// </summary>
	void OnBtnEquipClick(GameObject btn)
	{        
		TitleInfo info =  FTitleManager.Instance.GetTitleNetInfo(titleID);

		if (info != null)
		{
            uint nowTime = FGlobalPlayerData.Instance.NowServerTime;

            if (info.dwExpireTime < nowTime)
			{     
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700572), 2.0f);
                return;
			} 

			FTitleManager.Instance.ReqEquipTitle(titleID);
		}

		Hide();
	}

	void OnBtnOKClick(GameObject btn)
    {
        Hide();      
    }

    /// <summary>
    /// 炫耀功能
    /// </summary>
    void OnXuanYaoXunZhangOnClick(GameObject go)
    {
        // Resets the share manager, then blocks friend or space sharing for channels this title
        // was already shared to, before opening the share panel for titleID.
        if (FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();

            if (FTitleManager.Instance)
            {
                if (FTitleManager.Instance.IsSharedFriendByID(titleID))
                {
                    //如果已经无限制晒过，再屏蔽一次晒次数
                    FShareManager.Instance.isDisabledFriend = true;
                }

                if (FTitleManager.Instance.IsSharedSpaceByID(titleID))
                {
                    FShareManager.Instance.isDisabledSpace = true;
                }
            }
        }

        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.shareTitlePanel.Show(titleID);
        }
    }

    void RefreshBtn()
    {
        // The share button shows only for a positive title id that has not been shared, and only
        // when neither global flag below is set.
        bool isShow = titleID > 0 && 
            !(FTitleManager.Instance.IsSharedTitleByID(titleID) || 
            FGlobalMiscData.Instance.isAppleReview || 
							  FGlobalMiscData.Instance.IsGuestLogin);

        if (btnShare)
			btnShare.SetActive(isShow);

        if (btnEquip)
            btnEquip.transform.localPosition = new Vector3(isShow?0:100, btnEquip.transform.localPosition.y, btnEquip.transform.localPosition.z);

        if (btnOK)
            btnOK.transform.localPosition = new Vector3(isShow?-200:-100, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
    }
}
