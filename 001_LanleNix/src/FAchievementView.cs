/*
 * Shows the achievement page, with one tab listing tasks and one listing medals. Each tab is
 * filled by an FScrollView that calls back per item with an index into a cached list. Show records
 * whether a friend is viewed, opens the task tab for the player and the medal tab for a friend,
 * and syncs the UIToggles 0.1 seconds later. While enabled, the view handles four events: a gained
 * award records the medal and pushes a popup, a new achievement rebuilds both lists, an award end
 * replays a three-second effect, and a share notification refreshes the share button. A medal tip
 * panel shows one config held in curShowXunZhang, and its share button opens the HUD share panel
 * for that medal.
 */
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;
using protocol;

public class FAchievementView : MonoBehaviour, IEventListener
{
	public GameObject achieveTopToggleGo;
	public UIToggle achievementToggle;
	/// <summary>
	/// Disabled for a friend, so the task tab cannot be chosen while viewing someone else.
	/// </summary>
	public BoxCollider achievementToggleCollider;
	public GameObject xunzhangTopToggleGo;
	public UIToggle xunzhangToggle;
	
	public GameObject achieveUIGo;
	public GameObject xunzhangUIGo;
    public FScrollView xunzhangScrollView;
    public FScrollView achieveScrollView;

	//奖状
	public UILabel xunzhangNum;
	
    //新勋章Tips
    public GameObject xunZhangTips;
	public UILabel xunzhangTipsDesc;
	public UILabel xunzhangTipsName;
	public UITexture xunzhangTipsTexture;
	public GameObject btnXunZhangCloseCollider;
	public GameObject btnCloseXunZhangTips;
	public GameObject btnXunZhangXuanYao;
    public GameObject getNewXunZhangEffect;

	public GameObject shareAward;

    /// <summary>
    /// The top tab object last chosen; SetToggleState matches it by reference to decide which
    /// toggle to turn on.
    /// </summary>
    private GameObject curTabGo;
    /// <summary>
    /// Set by each Show call and read by tab clicks and by the tip share button.
    /// </summary>
    private bool isFriend = false;

    /// <summary>
    /// The config opened by ShowXunZhangTips; the share button logic and share click read it. It is
    /// null until the first tip is shown.
    /// </summary>
    private ResAchieveTaskCfg curShowXunZhang;

    /// <summary>
    /// Replaced whole by UpdateAchievementUI. Item callbacks index into it, so it must match the
    /// count bound to the scroll view.
    /// </summary>
    List<FAchievementBase> listShowAchievement = new List<FAchievementBase>();
    /// <summary>
    /// Cleared and refilled in place by UpdateXunzhangUI, then sorted with SortXunZhangList.
    /// </summary>
    List<int> listShowXunZhang = new List<int>();  //为了自己和好友通用

    void Awake()
    {
        Init();        
    }

	void OnEnable()
	{
	    AttachEvent();
	}

	void OnDestroy() 
	{
	    DetachEvent();
	}

	public void Show(bool isAchieve = true, bool isFriendShow = false)
	{
        isFriend = isFriendShow;

        // Task data is loaded only for the player's own view.
        if (!isFriend)
        {
            UpdateAchievementUI();
        }

		if (achievementToggleCollider) 
		{
			achievementToggleCollider.enabled = !isFriend;
		}
        // For a friend, the list is built from that friend's finished achievements; otherwise from
        // the player's medal list.
        UpdateXunzhangUI(isFriend);

        if (!isFriendShow)
        {
            curTabGo = achieveTopToggleGo;
        }
        else
        {
            curTabGo = xunzhangTopToggleGo;
        }
        // Switches the visible page without a click; the toggle widgets are synced afterwards.
        OnAchieveTogButton(curTabGo);
		
        Invoke("SetToggleState", 0.1f); //暂时delay一帧
	}

	public void SetToggleState()
	{
        // Both toggles are set explicitly, so exactly one ends up on for either tab.
        if (curTabGo == achieveTopToggleGo)
        {
			achievementToggle.value = true;
			xunzhangToggle.value = false;
        }
        else if (curTabGo == xunzhangTopToggleGo)
        {
            xunzhangToggle.value = true;
			achievementToggle.value = false;
        }
    }

    void OnDisable()
	{
        // Events are handled only while the view is enabled; OnEnable attaches them again.
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.gainNewAchievement);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.gainAward);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.getAwardEnd);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.notifySharedAchievement);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.gainNewAchievement);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.gainAward);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.getAwardEnd);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.notifySharedAchievement);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // param1 must be a boxed int achievement ID. It is recorded as a new medal and then
            // used for the award popup.
            case FEventDefine.gainAward:
                if (param1 != null)
                {
                    FAchievementMgr.Instance.AddNewXunZhang((int)param1);
                    UpdateGetAwardIndex((int)param1);
                }
                break;
            // UpdateXunzhangUI is called without an argument, so the medal list is rebuilt from
            // the player's own data with the player's item callback.
            case FEventDefine.gainNewAchievement:
                UpdateAchievementUI();
                UpdateXunzhangUI();
                break;
            case FEventDefine.getAwardEnd:
                GetAwardEnd();
                break;
            case FEventDefine.notifySharedAchievement:
                RefreshShowXunZhangShareBtn();
                break;
        }
        return false;
    }

	private void Init()
	{
        UIEventListener.Get(xunzhangTopToggleGo).onClick = OnAchieveTogButton;
        UIEventListener.Get(achieveTopToggleGo).onClick = OnAchieveTogButton;
		UIEventListener.Get(btnXunZhangCloseCollider).onClick = OnXunZhangTipsOnClick;
		UIEventListener.Get(btnCloseXunZhangTips).onClick = OnXunZhangTipsOnClick;
		UIEventListener.Get(btnXunZhangXuanYao).onClick = OnXuanYaoXunZhangOnClick;

        // The gain effect starts hidden until GetAwardEnd plays it.
        CloseGetNewXunZhangEffect();
		
		if (null != xunZhangTips)
		{
			xunZhangTips.SetActive(false);
		}
		else
		{
			FFileLogger.LogError("FAchievementView::Init() fail, xunZhangTips null");
		}
	}
	
	/// <summary>
	/// Only the selected tab's list is rebuilt, then its root is shown and the other hidden. Any
	/// other object just sets curTabGo and hides both roots.
	/// </summary>
	private void OnAchieveTogButton(GameObject object1)
	{
        if (null == object1)
        {
            FFileLogger.LogError("FAchievementView::OnAchieveTogButton() object1 is null");
            return;
        }
		curTabGo = object1;
		if ( object1 == achieveTopToggleGo )
		{
			UpdateAchievementUI();
		}
		else if ( object1 == xunzhangTopToggleGo)
        {
            UpdateXunzhangUI(isFriend);
		}
        if (null != achieveUIGo && null != xunzhangUIGo)
        {
            achieveUIGo.SetActive(object1 == achieveTopToggleGo);
            xunzhangUIGo.SetActive(object1 == xunzhangTopToggleGo);
            RefreshShareAward();
        }
        else
        {
            FFileLogger.LogError("FAchievementView::OnAchieveTogButton() some gameobject is null");
        }
	}

	/// <summary>
	/// The share-award marker is shown when either the achievement share activity or the
	/// CLI_SHAREFB_ONE activity is active.
	/// </summary>
	private void RefreshShareAward()
	{
		if( shareAward)
		{
			// 成就页面
			if( FShareManager.Instance.CheckActiveState(ActivityOpType.Share_Achievement) || FShareManager.Instance.CheckActiveState((ActivityOpType)CLIOPERTYPE.CLI_SHAREFB_ONE))
			{
				shareAward.SetActive(true);
			}
			else
			{
				shareAward.SetActive(false);
			}
		}
	}

    private void UpdateAchievementUI()
	{
        listShowAchievement = FAchievementMgr.Instance.GetShowAchieveList();
        // The scroll view gets the item count and a callback, which it calls with an item
        // transform and a data index.
        achieveScrollView.BindDataSource(listShowAchievement.Count, UpdateAchievementItem);
	}
	
	private void UpdateXunzhangUI(bool isFriend = false)
	{
		// Clearing first keeps repeated calls from stacking duplicate IDs.
		listShowXunZhang.Clear();
        if (isFriend)
        {
            // Each finished entry of the friend currently shown contributes its iAchieveID as a
            // medal ID.
            AchieveFinish[] finishs = FFriendSysManager.Instance.GetNowShowFriendData().astAchieveFinish;
            for (int i = 0; i < finishs.Length; i++)
            {
                listShowXunZhang.Add(finishs[i].iAchieveID);
            }
        }
        else
        {
            // The IDs are copied one by one, so the sort below reorders only this view's list, not
            // the list the manager returned.
            List<int> xunzhangList = FAchievementMgr.Instance.GetShowXunZhangList();
            for (int i = 0; i < xunzhangList.Count; i++)
            {
                listShowXunZhang.Add(xunzhangList[i]);
            }
        }
        
        // Orders by config iLevel, highest first, with ties broken by ascending ID.
        listShowXunZhang.Sort(SortXunZhangList);
        if (xunzhangNum)
        {
        	xunzhangNum.text = listShowXunZhang.Count.ToString();
        }
		else
		{
			FFileLogger.LogError("FAchievementView::UpdateXunzhangUI() xunzhangNum is null");
		}

        // The two callbacks differ only in the second SetData flag: true for a friend, false for
        // the player.
        if (isFriend)
        {
            xunzhangScrollView.BindDataSource(listShowXunZhang.Count, UpdateFriendXunZhangItem);
        }
        else
        {
            xunzhangScrollView.BindDataSource(listShowXunZhang.Count, UpdateMyXunZhangItem);
        }
	}
	
	private void UpdateMyXunZhangItem(Transform item, int dataIndex)
	{
        // An index beyond the current list leaves the item as it was.
        if (dataIndex < listShowXunZhang.Count)
		{
			FXunZhangItem xzItem = item.GetComponent<FXunZhangItem>();
			xzItem.SetData(listShowXunZhang[dataIndex], false);
		}
	}

    private void UpdateFriendXunZhangItem(Transform item, int dataIndex)
    {
        if (dataIndex < listShowXunZhang.Count)
        {
            FXunZhangItem xzItem = item.GetComponent<FXunZhangItem>();
            xzItem.SetData(listShowXunZhang[dataIndex], true);
        }
    }

	private void UpdateAchievementItem(Transform item, int dataIndex)
	{
        if (dataIndex < listShowAchievement.Count)
        {
            FAchieveItem achieveItem = item.GetComponent<FAchieveItem>();
            achieveItem.index = dataIndex;
            achieveItem.SetData(listShowAchievement[dataIndex]);
			// Handlers are assigned on every bind. Assigning with = replaces the previous handler,
			// so a reused item never holds two.
			UIEventListener.Get(achieveItem.btnNormal).onClick = OnAchieveTaskItemClick;
			UIEventListener.Get(achieveItem.btnFinish).onClick = OnAchieveTaskItemClick;
        }
	}

	private void OnAchieveTaskItemClick(GameObject btn)
	{
		// The buttons sit under the item, so the item component is looked up on the button's
		// parent.
		FAchieveItem achieveItem = btn.transform.parent.GetComponent<FAchieveItem>();

		if( achieveItem != null )
		{
			// 此处必须加以判断， item上这个按钮与鼠标点击热区并不完全吻合
			if( !achieveItem.info.state)
			{
				return;
			}
			achieveItem.info.OnGetAward();
		}
	}

    private void UpdateGetAwardIndex(int awardAchieveId)
    {
        // An ID with no config shows no popup, although AddNewXunZhang has already recorded it.
        ResAchieveTaskCfg achieveCfg = FAchievementMgr.Instance.GetAchievementCfg(awardAchieveId);
        if (achieveCfg != null)
        {
            string title = string.Format(FTableMgr.BytesToString(ref achieveCfg.szTitle));
            // The popup manager is enabled before the award popup is pushed onto it.
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUIAchieveAward(title, achieveCfg));
        }
    }


    private void GetAwardEnd()
    {
        // Deactivating and reactivating restarts the effect, and cancelling the pending close
        // resets the timer. An award at t=0 closes the effect at 3; another at t=2 moves the close
        // to 5.
        if (null != getNewXunZhangEffect)
        {
            getNewXunZhangEffect.SetActive(false);
            CancelInvoke("CloseGetNewXunZhangEffect");
            getNewXunZhangEffect.SetActive(true);
            Invoke("CloseGetNewXunZhangEffect", 3.0f);
        }
    }

    private void CloseGetNewXunZhangEffect()
    {
        if (null != getNewXunZhangEffect)
        {
            getNewXunZhangEffect.SetActive(false);
        }
    }

	public void ShowXunZhangTips( ResAchieveTaskCfg achieveCfg, bool isFriend)
	{
		if (achieveCfg == null)
		{
			return;
		}

        // Stored before the panel is filled, so RefreshShowXunZhangShareBtn and the share click
        // act on this medal.
        curShowXunZhang = achieveCfg;

		xunZhangTips.SetActive(true);
		if (null != xunzhangTipsTexture)
		{
			FUICommon.SetItemIconByPath(xunzhangTipsTexture,FTableMgr.BytesToString(ref achieveCfg.szIcon));
		}
		if (null != xunzhangTipsDesc)
		{
			// szContent is used as a format string, with iParam1 filling its first placeholder.
			xunzhangTipsDesc.text = string.Format(FTableMgr.BytesToString(ref achieveCfg.szContent), achieveCfg.iParam1);
		}
		if (null != xunzhangTipsName)
		{
		    xunzhangTipsName.text = string.Format(FTableMgr.BytesToString(ref achieveCfg.szTitle));
		}
        // This first value comes from the argument. RefreshShowXunZhangShareBtn then recomputes
        // the button from the isFriend field and the share state, so the field decides the final
        // state.
        btnXunZhangXuanYao.gameObject.SetActive(!isFriend);
        RefreshShowXunZhangShareBtn();
	}

    private void RefreshShowXunZhangShareBtn()
    {
        if (isFriend)
        {
            btnXunZhangXuanYao.gameObject.SetActive(false);
        }
        else if (curShowXunZhang != null)
        {
            //苹果审核
            if (FAchievementMgr.Instance.IsSharedXunZhangByID(curShowXunZhang.iAchievementID) || FGlobalMiscData.Instance.isAppleReview || FGlobalMiscData.Instance.IsGuestLogin)
            {
                btnXunZhangXuanYao.gameObject.SetActive(false);
            }
            else
            {
                btnXunZhangXuanYao.gameObject.SetActive(true);
            }
        }
    }
	
	private void OnXunZhangTipsOnClick(GameObject go)
	{
		if (null != xunZhangTips)
		{
			xunZhangTips.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Resets share state, then disables the friend and space channels already used for this medal
	/// before opening the share panel with curShowXunZhang.
	/// </summary>
	private void OnXuanYaoXunZhangOnClick(GameObject go)
	{
        if (FShareManager.Instance)
        {
            FShareManager.Instance.ResetState();
            if (FAchievementMgr.Instance)
            {
                if (FAchievementMgr.Instance.IsSharedFriendByID(curShowXunZhang.iAchievementID))
                {
                    FShareManager.Instance.isDisabledFriend = true;
                }
                if (FAchievementMgr.Instance.IsSharedSpaceByID(curShowXunZhang.iAchievementID))
                {
                    FShareManager.Instance.isDisabledSpace = true;
                }
            }
        }
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.shareAchievementPanel.Show(curShowXunZhang);
        }
	}

    /// <summary>
    /// Comparison for List.Sort. The higher iLevel comes first; equal levels, or a missing config
    /// on either side, fall back to ascending ID. For example, ID 5 at level 3 against ID 2 at
    /// level 1 returns -1, so 5 comes first. At equal levels it returns 1, so 2 comes first.
    /// </summary>
    public static int SortXunZhangList(int xunZhangA, int xunZhangB)
    {
        ResAchieveTaskCfg achieveA = FAchievementMgr.Instance.GetAchievementCfg(xunZhangA);
        ResAchieveTaskCfg achieveB = FAchievementMgr.Instance.GetAchievementCfg(xunZhangB);
        if (achieveA != null && achieveB != null)
        {
            if (achieveA.iLevel > achieveB.iLevel)
            {
                return -1;
            }
            else if (achieveB.iLevel > achieveA.iLevel)
            {
                return 1;
            }
        }
        if (xunZhangA < xunZhangB)
        {
            return -1;
        }
        else if (xunZhangB < xunZhangA)
        {
            return 1;
        }
        return 0;
    }
}
