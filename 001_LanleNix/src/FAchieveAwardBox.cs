/*
 * Shows the award popup for one achievement. SetData fills the medal icon, award slots, title and
 * share-button layout from a config record, and Show activates the panel and replays its tweens.
 * After Show, both buttons stay inert for one second, until the delayed EnableBtnOK re-enables
 * them and attaches their click handlers. While the object is enabled, it listens for dispatcher
 * event 5075 and re-evaluates the share button each time. OK fires 5072 and hides the panel; the
 * share button opens the share panel with targets pre-disabled from stored flags.
 */
using UnityEngine;

public class FAchieveAwardBox : MonoBehaviour, IEventListener
{
    public GameObject btnOK;
    public FUIItem[] items;
    public UILabel title;
    public UITexture xunzhang;
    public GameObject btnXunZhangXuanYao;
    public GameObject shareAward;
    /// <summary>
    /// Every tweener under this object. Awake caches them and disables them, so none plays until
    /// Show rewinds and enables them.
    /// </summary>
    private UITweener[] twns;
    private UIButton uiBtn;
    private UIButton uiShare;
    /// <summary>
    /// Config of the achievement last passed to SetData. It is null until then, which keeps the
    /// share button hidden in RefreshBtn.
    /// </summary>
    private tdrStruct.ResAchieveTaskCfg achieveInfo;

    /// <summary>
    /// Dispatcher keys: 5075 is the only key listened for here, and 5072 is only fired.
    /// </summary>
    private const uint CmdInterfaceShareManager = 5075u;
    private const uint CmdPopMsgCallbackEvent = 5072u;
    /// <summary>
    /// Share types passed to CheckActiveState; the share reward hint shows if either one is active.
    /// </summary>
    private const int ShareTypeFastPublish = 11;
    private const int ShareTypeWebCallBack = 0;

    private void Awake()
    {
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.achieveAwardPanel = this;

        twns = gameObject.GetComponentsInChildren<UITweener>();

        if (null != twns)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].enabled = false;
            }
        }
        // The button components are cached so Show and EnableBtnOK can toggle them. A missing
        // component leaves the field null, and those toggles are then skipped.
        uiBtn = btnOK.GetComponent<UIButton>();
        uiShare = btnXunZhangXuanYao.GetComponent<UIButton>();
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._achieveAwardPanel != null)
            FFrontEndHUD.Instance._achieveAwardPanel = null;
    }

    private void OnEnable()
    {
        // Listening follows the enabled state, so a hidden panel ignores 5075, and Hide stops
        // listening by deactivating the object.
        AttachEvent();
    }

    private void OnDisable()
    {
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        // The same priority, -1, is reported for every key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, CmdInterfaceShareManager);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, CmdInterfaceShareManager);
    }
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Each 5075 event re-runs RefreshBtn, and false is returned for every key.
            case CmdInterfaceShareManager:
                {
                    RefreshBtn();
                }
                break;
         }
        return false;
    }

    public void SetData(string titleStr, tdrStruct.ResAchieveTaskCfg info)
    {
        if (null == info)
        {
            FFileLogger.LogError("FAchieveAwardBox::SetData() achieveInfo is null");
            return;
        }
        achieveInfo = info;
        
        if (xunzhang)
        {
            FUICommon.SetItemIconByPath(xunzhang, FTableMgr.BytesToString(ref info.szIcon));
        }
        
        // Only slots that both exist and have an award are filled. With 3 slots and iAwardCount 2,
        // slots 0 and 1 get data and the loop below hides slot 2.
        int itemCount = Mathf.Min(items.Length, info.iAwardCount);
        for (int i = 0; i < itemCount; ++i)
        {
            items[i].SetData(info.astAwards[i].iID, info.astAwards[i].iRevID, info.astAwards[i].iNum, 0, -1);
        }
        // Layout uses the raw iAwardCount, not itemCount. Any count other than 1 or 2, including
        // 0, positions three slots, so items needs at least three entries.
        SetComm(titleStr,info.iAwardCount);
        for (int i = itemCount; i < items.Length; ++i)
        {
            items[i].gameObject.SetActive(false);
        }
        RefreshBtn();
    }

    private void SetComm(string titleStr, int itemTypeNum)
    {
        // Slots sit at y -75 and 150 units apart: x 0 for one award, -75 and 75 for two, and -150,
        // 0, 150 otherwise.
        switch (itemTypeNum)
        {
            case 1:
                items[0].transform.localPosition = new Vector3(0, -75, 0);
                break;
            case 2:
                items[0].transform.localPosition = new Vector3(-75, -75, 0);
                items[1].transform.localPosition = new Vector3(75, -75, 0);
                break;
            default:
                items[0].transform.localPosition = new Vector3(-150, -75, 0);
                items[1].transform.localPosition = new Vector3(0, -75, 0);
                items[2].transform.localPosition = new Vector3(150, -75, 0);
                break;
        }
        // A null title keeps the label's current text.
        if (null != titleStr)
        {
            title.text = titleStr;
        }
    }

    /// <summary>
    /// Show invokes this by name after one second. It re-enables both buttons and attaches their
    /// click handlers.
    /// </summary>
    private void EnableBtnOK()
    {
        if (null != uiBtn)
        {
            uiBtn.enabled = true;
        }
        
        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
        if (null != uiShare)
        {
            uiShare.enabled = true;
        }
        
        UIEventListener.Get(btnXunZhangXuanYao).onClick = UIEventListener.Get(btnXunZhangXuanYao).onClick = OnXuanYaoXunZhangOnClick;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        
        if (null != uiBtn)
        {
            uiBtn.enabled = false;
        }
        if (null != uiShare)
        {
            uiShare.enabled = false;
        }
        // Only the OK handler is cleared here. The share button is held inert by disabling its
        // UIButton, and EnableBtnOK reassigns its handler.
        UIEventListener.Get(btnOK).onClick = null;

        RefreshShareAward();
        // Invoke resolves the method by name, so this string must match EnableBtnOK exactly.
        Invoke("EnableBtnOK", 1.0f);

        if (null != twns)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                // Rewinding before enabling makes every Show replay the tweens from their start
                // instead of leaving them at their end.
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
    }

    private void RefreshShareAward()
    {
        if (shareAward)
        {
            if (FShareManager.Instance.CheckActiveState(ShareTypeFastPublish)
                || FShareManager.Instance.CheckActiveState(ShareTypeWebCallBack))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    public void Hide()
    {
        if (FFrontEndHUD.Instance._itemTips)
        {
            FFrontEndHUD.Instance._itemTips.Hide();
        }
        gameObject.SetActive(false);
    }

    private void OnBtnOKClick(GameObject btn)
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdPopMsgCallbackEvent, null, null);
        Hide();
        FGameRoot.Instance.popUIMgr.Update();
    }

    private void OnXuanYaoXunZhangOnClick(GameObject go)
    {      
        if (FShareManager.Instance)
        {
            // ResetState runs first. The friend and space disable flags are set after it from the
            // per-achievement PlayerPrefs flags, so targets already shared to arrive pre-disabled
            // in the share panel.
            FShareManager.Instance.ResetState();
            if (FAchievementMgr.Instance)
            {
                if (FAchievementMgr.Instance.IsSharedFriendByID(achieveInfo.iAchievementID))
                {
                    FShareManager.Instance.isDisabledFriend = true;
                }
                if (FAchievementMgr.Instance.IsSharedSpaceByID(achieveInfo.iAchievementID))
                {
                    FShareManager.Instance.isDisabledSpace = true;
                }
            }                     
        }

        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.shareAchievementPanel.Show(achieveInfo);
        }
    }
    
    private void RefreshBtn()
    {
        // The button is visible only when an achievement is set and none of these hold: it was
        // shared to both friend and space, the review flag is set, or the login is a guest login.
        // Sharing to just one target keeps it visible.
        bool isActive = (null != achieveInfo 
            && !(FAchievementMgr.Instance.IsSharedXunZhangByID(achieveInfo.iAchievementID)
                || FGlobalMiscData.Instance.isAppleReview || FGlobalMiscData.Instance.IsGuestLogin)
            );
        if (btnXunZhangXuanYao)
        {
            btnXunZhangXuanYao.SetActive(isActive);
        }
        
        if (btnOK)
        {
            // When the share button shows, OK moves to x -90 beside it; otherwise OK is centered
            // at x 0. Its y and z are kept.
            btnOK.transform.localPosition = new Vector3(isActive ? -90 : 0, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
        }
    }
   
}
