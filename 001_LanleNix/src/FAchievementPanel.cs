/*
 * Drives a tabbed panel with role detail, weapon book, mercenary book, achievement and title
 * pages, and puts itself in FFrontEndHUD's achievementPanel slot on Awake and clears it on
 * destroy. Show picks the starting tab from curShowType and routes it through OnTogBottomButton,
 * which fills the matching view and activates only that page's UI root. SetToggleState then sets
 * the matching UIToggle 0.1 seconds later. The achievement and title red points refresh on Show
 * and whenever notifyAchievement or notifyTitle fires while the panel is enabled. The title tab
 * takes clicks only when the title system is enabled; otherwise its lock object shows a tip.
 */
using UnityEngine;
using protocol;

public class FAchievementPanel : MonoBehaviour, IEventListener
{
    public GameObject achievementUIGo;
    public GameObject roleDetailUIGo;
    public GameObject bookSysUIGo;
    public GameObject titleUIGo;

    public GameObject roleDetailToggleObject;						        //「角色详情」页签控件（0）

    public GameObject weaponBookToggleObject;				            //「武器图鉴」页签控件（1）

    public GameObject lansquenetBookToggleObject;                      	    //「雇佣兵图鉴」页签控件（2）

    public GameObject achievementToggleObject;				                //「成就」页签控件（3）
    
    public GameObject titleToggleObject;										//「头衔」页签控件(4)

    public UIToggle roleDetailToggle;										//「角色详情」页签控件

    public UIToggle weaponBookToggle;							        //「武器图鉴」页签控件

    public UIToggle lansquenetBookToggle;					            //「雇佣兵图鉴」页签控件

    public UIToggle achievementToggle;								    //「成就」页签控件
    public UIToggle titleToggle;
    public GameObject achievementToggleRedPoint;					    //「成就」页签红点
    public GameObject titleToggleRedPoint;										//「头衔」页签红点
    public GameObject titleNewSystem;
    public GameObject titleLockGO;
    public Collider titleToggleCollider;
    public FAchievementView achieveView;
    public FRoleDetailView roleDetailView;
    public FBookView bookView;
    public FTitleUIView titleView;

	public UISprite bgLeft;
	public UISprite bgRight;

    /// <summary>
    /// The tab object last routed through OnTogBottomButton. SetToggleState compares it by
    /// reference against the five tab objects, so a toggle is set only when it holds one of them.
    /// </summary>
    private GameObject curBottomTabGo;
    /// <summary>
    /// Set before Show is called. Values 0 and 1 open the achievement tab, 3 opens the title tab,
    /// and 2 or any other value opens role detail. OnTogBottomButton also passes curShowType != 1
    /// to achieveView.Show, so 0 and 1 differ only in that argument.
    /// </summary>
    public int curShowType;
    /// <summary>
    /// When true, both tab red points and the new-title marker stay hidden, and each view's Show
    /// receives it so that page can switch to friend data.
    /// </summary>
    public bool isFriend = false;

    private void Awake()
    {
        // The slot is filled here and emptied in OnDestroy, so it points at this panel for its
        // whole lifetime, including while Init leaves the GameObject inactive.
        FFrontEndHUD.Instance.achievementPanel = this;
        Init();
    }

	private void Start()
	{
		InitPos();
	}

    void OnDestroy() 
    {
        // If the HUD has already been destroyed, its slot is left untouched.
        if( FFrontEndHUD.Instance != null )
        {
            FFrontEndHUD.Instance.achievementPanel = null;
        }
        
    }

    void OnEnable()
	{
        // Listeners exist only while the panel is enabled, so red point events are missed while it
        // is hidden; Show reads the managers directly to cover that gap.
        AttachEvent();
	}

    void OnDisable()
	{
        DetachEvent();
		
        // Drops a pending SetToggleState if the panel is hidden within 0.1 seconds of Show.
        CancelInvoke("SetToggleState");
        FGameRoot.UnloadUnusedAssets();
	}

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.notifyAchievement);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.notifyTitle);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.notifyAchievement);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.notifyTitle);
    }

    /// <summary>
    /// Both cases ignore param1 and param2 and recompute the red point from the managers' current
    /// state, so a repeated event has no extra effect.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.notifyAchievement:
                if (null != achievementToggleRedPoint)
                {
                    achievementToggleRedPoint.SetActive(FAchievementMgr.Instance.completeNum > 0 && !isFriend);
                }
                break;
            case FEventDefine.notifyTitle:
                if (null != titleToggleRedPoint)
                {
                    titleToggleRedPoint.SetActive(FTitleManager.Instance.IsHaveNewTips && !isFriend);
                }
                break;
        }

        return false;
    }

    public void Show()
    {
        // Points the top-left back button at BtnPreClicked, which exits the current front-end
        // state, and passes the string for pop message 443.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(BtnPreClicked, FTableMgr.Instance.GetPopMsgStr(443));
        }
        switch (curShowType)
        {
            case 0:
                curBottomTabGo = achievementToggleObject;
                break;
            case 1:
                curBottomTabGo = achievementToggleObject;
                break;
            case 2:
                curBottomTabGo = roleDetailToggleObject;
                break;
            case 3:
                curBottomTabGo = titleToggleObject;
                break;
            default:
                curBottomTabGo = roleDetailToggleObject;
                break;
        }
        // The page is opened right away; only the toggle widget waits for SetToggleState.
        OnTogBottomButton(curBottomTabGo);
        if (null != achievementToggleRedPoint)
        {
            achievementToggleRedPoint.SetActive(FAchievementMgr.Instance.completeNum > 0 && !isFriend);
        }
        if (null != titleToggleRedPoint)
        {
            titleToggleRedPoint.SetActive(FTitleManager.Instance.IsHaveNewTips && !isFriend);
        }
        if (titleNewSystem)
        {
            titleNewSystem.SetActive(FGlobalMiscData.Instance.TitleSystemNew && !isFriend);
        }
        // When the title system is disabled, the tab's collider stops taking clicks and the lock
        // object is shown. The lock carries the OnClickLockTitle handler set in Init.
        if (FTitleManager.Instance.IsEnabelTitleSystem())
        {
            if (titleToggleCollider)
            {
                titleToggleCollider.enabled = true;
            }
            if (titleLockGO)
            {
                titleLockGO.SetActive(false);
            }
        }
        else
        {
            if (titleToggleCollider)
            {
                titleToggleCollider.enabled = false;
            }
            if (titleLockGO)
            {
                titleLockGO.SetActive(true);
            }
        }
        // If the panel was inactive, this activation runs OnEnable and attaches the listeners. The
        // toggle is set 0.1 seconds after that.
        gameObject.SetActive(true);
        Invoke("SetToggleState", 0.1f); //暂时delay一帧
    }

    public void RefreshTitleNew()
    {
        if (titleNewSystem)
        {
            titleNewSystem.SetActive(FGlobalMiscData.Instance.TitleSystemNew && !isFriend);
        }
    }

    public void Hide()
    {
        // Under low memory, the UI loader handles the GameObject. Otherwise the panel is only
        // deactivated and unused assets are released.
        if (FSystemSetting.IsLowMemory())
        {
            FFrontEndUILoader.Instance.OnUnloadUI(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
            FGameRoot.UnloadUnusedAssets();
        }
    }

    public void SetToggleState()
    {
        // Only the current tab's toggle is written; the other four are not touched.
        if (curBottomTabGo == roleDetailToggleObject)
        {
            roleDetailToggle.value = true;
        }
        else if (curBottomTabGo == weaponBookToggleObject)
        {
            weaponBookToggle.value = true;
        }
        else if (curBottomTabGo == lansquenetBookToggleObject)
        {
            lansquenetBookToggle.value = true;
        }
        else if (curBottomTabGo == achievementToggleObject)
        {
            achievementToggle.value = true;
        }
        else if (curBottomTabGo == titleToggleObject)
        {
            titleToggle.value = true;
        }
    }

    private void Init()
	{
		// All five tabs share one handler, which tells them apart by comparing the clicked object
		// with the tab fields.
		UIEventListener.Get(roleDetailToggleObject).onClick = OnTogBottomButton;
		UIEventListener.Get( weaponBookToggleObject ).onClick = OnTogBottomButton;
		UIEventListener.Get( lansquenetBookToggleObject ).onClick = OnTogBottomButton;
		UIEventListener.Get( achievementToggleObject ).onClick = OnTogBottomButton;
        UIEventListener.Get(titleToggleObject).onClick = OnTogBottomButton;
        if (titleLockGO)
        {
            UIEventListener.Get(titleLockGO).onClick = OnClickLockTitle;
        }

        // In the starting state only the role detail root is active; titleUIGo is not touched
        // here.
        if (null != bookSysUIGo && null != achievementUIGo && null != roleDetailUIGo )
        {
            bookSysUIGo.SetActive(false);
            achievementUIGo.SetActive(false);
            roleDetailUIGo.SetActive(true);
        }
        else
        {
            FFileLogger.LogError("FAchievementPanel::Init() fail, same gameobject is null");
        }
		// The panel starts hidden and appears only through Show.
		gameObject.SetActive(false);
	}

	public void BtnPreClicked()
	{
		FFEStateManager.Instance.ExitState();
	}

    private void OnTogBottomButton(GameObject object1)
    {
        if (null == object1)
        {
            FFileLogger.LogError("FAchievementPanel::OnTogBottomButton() object1 is null");
            return;
        }
        FGameRoot.UnloadUnusedAssets();
        // This is recorded before the title check below, so a refused title click still changes
        // curBottomTabGo while the visible page stays as it was.
        curBottomTabGo = object1;
        if (object1 == roleDetailToggleObject )
        {
            roleDetailView.Show(isFriend);
        }
        else if ( object1 == weaponBookToggleObject)
        {
            bookView.ShowWeaponBook(isFriend);
        }
        else if ( object1 == lansquenetBookToggleObject)
        {
            bookView.ShowLansquenetBook(isFriend);
        }
        else if ( object1 == achievementToggleObject)
        {
            achieveView.Show(curShowType != 1, isFriend);
        }
        else if (object1 == titleToggleObject)
        {
            // Returns before the roots switch, so the previous page remains visible when the title
            // system is disabled.
            if (!FTitleManager.Instance.IsEnabelTitleSystem())
            {
                return;
            }
            titleView.Show(isFriend);
        }
        if ( null != bookSysUIGo && null != achievementUIGo && null != roleDetailUIGo )
        {
            // Each root is set from the clicked object, so exactly one root is active for any of
            // the five tabs; both book tabs share bookSysUIGo.
            roleDetailUIGo.SetActive(object1 == roleDetailToggleObject);
            bookSysUIGo.SetActive(object1 == weaponBookToggleObject || object1 == lansquenetBookToggleObject);
            achievementUIGo.SetActive(object1 == achievementToggleObject);
            titleUIGo.SetActive(object1 == titleToggleObject);
        }
        else
        {
            FFileLogger.LogError("FAchievementPanel::OnTogBottomButton() some gameobject is null");
        }
    }

	/// <summary>
	/// Widens both background sprites by offsetSpriteW and moves them apart by (offsetW - 80) / 2
	/// each, then lowers bgRight's parent by offsetH. For example, offsetW 200 gives 60, so bgRight
	/// moves +60 and bgLeft -60 on x. The method adds to current values and runs once from Start.
	/// </summary>
	private void InitPos()
	{
		float boyOffsetMore = FLayoutConst.offsetSpriteW;
		float viewOffset = (FLayoutConst.offsetW - 80f) / 2;

		// The cast truncates, so an offset of 10.7 adds 10 to the width.
		bgLeft.width += (int)boyOffsetMore;
		bgRight.width += (int)boyOffsetMore;
		
		FLayoutConst.Translate(bgRight.transform, viewOffset, 0);
		FLayoutConst.Translate(bgLeft.transform, -viewOffset, 0);
		
		FLayoutConst.Translate(bgRight.transform.parent, 0, -1 * FLayoutConst.offsetH);
	}

    private void OnClickLockTitle(GameObject go)
    {
        // Shown when the locked title tab is clicked, using pop message 700590.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700590), 2f, 0, 0);
    }
}
