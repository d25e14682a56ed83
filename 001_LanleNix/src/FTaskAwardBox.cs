/*
 * A reward popup that lays out up to five reward slots in a row, fills its body text and title,
 * and keeps its confirm button locked for about one second after each Show. Each SetData overload
 * copies rewards from a different source record into the first n slots, where n is the smaller of
 * the slot count and the record's own count. It then calls SetComm to position those slots and set
 * the labels, and hides the slots past n. Show disables the button and restarts the countdown that
 * Update runs; when the countdown drops below zero, EnableBtnOK attaches the click handler.
 * Clicking OK fires a tutorial event, hides the panel and lets the matching pop-up queue advance.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FTaskAwardBox : MonoBehaviour
{
    public GameObject btnOK;
    public FUIItem[] items;
    public UILabel content;
    public UILabel title;               /// 任务，当前为空索引保护，所有需要该引用的地方都需要自行添加引用；
    public GameObject specialAwardFlag;
    public UILabel title2;              /// 元旦活动公告

    UITweener[] twns;
    UIButton uiBtn;
    /// <summary>
    /// Starts at one second, so the countdown also runs once from the first frames after load, not
    /// only after Show.
    /// </summary>
    float btnOkDelay = 1f;

    /// <summary>
    /// Registers this panel with whichever HUD singletons exist, front-end and/or in-game, so
    /// either side can reach it.
    /// </summary>
    void Awake()
    {
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.taskAwardPanel = this;

        if (FPlayerController.Instance != null
            && FPlayerController.Instance.myHUD != null)
            FPlayerController.Instance.myHUD.specialAward = this;

        // Every child tween is switched off here so the entrance animation plays only when Show
        // re-enables it.
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if( twns != null )
        {
            for( int i = 0; i < twns.Length; ++i )
            {
                twns[i].enabled = false;
            }
        }
        
        // btnOK has to be assigned; uiBtn may still be null, which EnableBtnOK and Show both
        // check.
        uiBtn = btnOK.GetComponent<UIButton>();

        // The flag starts hidden; the PropItem overload is the only code that turns it on.
        specialAwardFlag.SetActive(false);
    }

    void Update()
    {
        // The countdown uses RealTime.deltaTime, which is real time rather than scaled game time.
        // With frames of 0.4 s it goes 1.0 → 0.6 → 0.2 → -0.2, and EnableBtnOK runs once on that
        // last frame. After that the value stays negative and nothing runs until Show resets it.
        if (btnOkDelay > 0)
        {
            btnOkDelay -= RealTime.deltaTime;
            if (btnOkDelay < 0)
            {
                EnableBtnOK();
            }
        }
    }

    /// <summary>
    /// 公会副本任务数据
    /// </summary>
    /// <param name="conteneStr"></param>
    /// <param name="info"></param>
    public void SetData(string conteneStr, CrusadeDropUnit info){
        // A null record returns at once and leaves the slots and labels from the previous call.
        // This is the only overload that also passes a per-slot quality value.
        if( info == null)
            return;

        // Example: 5 slots and wCnt 3 fill slots 0–2, which SetComm centres at x = -150, 0, 150,
        // and hide slots 3 and 4.
        int n = Mathf.Min( items.Length, info.wCnt );
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(info.astItem[i].wResID, 0, info.astItem[i].wNum, 0, info.szQuality[i]);
        }
        SetComm(conteneStr, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Shows one item of the given resource with count 1. The body text is that item's name, read
    /// from items[0].res after items[0].SetData has run.
    /// </summary>
    public void SetData(int resId)
    {
        if( items.Length > 0 )
        {
            items[0].SetData(resId, 0, 1, 0);
            SetComm(FTableMgr.BytesToString(ref items[0].res.szItemName), 1);
        }

        for (int i = 1; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    public void SetData(string conteneStr, ResNewerGoalCfg info)
    {
        int n = Mathf.Min(items.Length, info.iAwardCount);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(info.astAwards[i].iID, info.astAwards[i].iRevID, info.astAwards[i].iNum, 0);
        }
        SetComm(conteneStr, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 成长目标奖励
    /// </summary>
    /// <param name="conteneStr"></param>
    /// <param name="info"></param>
    public void SetData(string conteneStr, ResOlderGoalCfg info)
    {
        int n = Mathf.Min(items.Length, info.iAwardCount);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(info.astAwards[i].iID, info.astAwards[i].iRevID, info.astAwards[i].iNum, 0);
        }
        SetComm(conteneStr, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    public void SetData(string conteneStr, OneTask info)
    {
        int n = Mathf.Min(items.Length, info.iAwardTypeNum);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(info.astAwardForTask[i].iAwardItemID, info.astAwardForTask[i].iAwardRevID, info.astAwardForTask[i].iAwardNum, 0);
        }
        SetComm(conteneStr, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    public void SetData(string conteneStr, CSAwardNotify giftAward)
    {
        // The unsigned count is cast to int before it is compared with the slot count.
        int n = Mathf.Min(items.Length, (int)giftAward.dwNum);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData((int)giftAward.astAward[i].dwResID, (int)giftAward.astAward[i].dwRevID,
                giftAward.astAward[i].wNum, 0);
        }
        SetComm(conteneStr, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 掉落的物品
    /// </summary>
    /// <param name="drops"></param>
    /// <param name="itemCnt"></param>
    /// <param name="type">地图掉落、商店免费掉落</param>
    public void SetData(PropItem[] drops, int itemCnt, FPopSpecialDrop.EDropType type)
    {
        // itemCnt comes from the caller, so drops has to hold at least n entries.
        int n = Mathf.Min(items.Length, itemCnt);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(drops[i].wResID, 0, drops[i].wNum, 0);
        }

        specialAwardFlag.SetActive(true);
        // Passing an empty string clears the body text, because SetComm only skips null.
        SetComm(string.Empty, n);
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 活动npc掉落的物品，或者分享获得的奖励
    /// </summary>
    /// <param name="titleStr"></param>
    /// <param name="conteneStr"></param>
    /// <param name="resID"></param>
    /// <param name="revID"></param>
    /// <param name="num"></param>
    public void SetData(string conteneStr, int resID, int revID, int num, string titleStr)
    {
        // Slot 0 is written directly. titleStr reaches SetComm, so a non-empty value replaces the
        // default title.
        items[0].SetData(resID, revID, num, 0);
        SetComm(conteneStr, 1, titleStr);
        for (int i = 1; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 元旦活动NPC分享奖励
    /// </summary>
    /// <param name="title"></param>
    /// <param name="item"></param>
    public void SetData(string title, NewyearRewardItem item)
    {
        // The parameter named title hides the field, so the field is reached through this.title
        // below. The string goes into the body text, not the title label. The two label toggles
        // must come after SetComm, because SetComm shows title and hides title2 on every call.
        items[0].SetData(item.iID, item.iRevID, item.iNum, 0);
        SetComm(title, 1);
        // 元旦活动显示特殊标题
        if (this.title)
            this.title.gameObject.SetActive(false);
        if (title2)
            title2.gameObject.SetActive(true);
        for (int i = 1; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 公共
    /// </summary>
    /// <param name="contentStr"></param>
    /// <param name="itemTypeNum"></param>
    /// <param name="titleStr"></param>
    void SetComm(string contentStr, int itemTypeNum, string titleStr = "")
    {
        // Slots are placed symmetrically about x = 0; for a count of 4 they sit at -245, -75, 75
        // and 245. A count of 0 or anything above 5 leaves every position as it was.
        if (itemTypeNum == 1)
        {
            items[0].transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (itemTypeNum == 2)
        {
            items[0].transform.localPosition = new Vector3(-75, 0, 0);
            items[1].transform.localPosition = new Vector3(75, 0, 0);
        }
        else if (itemTypeNum == 3)
        {
            items[0].transform.localPosition = new Vector3(-150, 0, 0);
            items[1].transform.localPosition = new Vector3(0, 0, 0);
            items[2].transform.localPosition = new Vector3(150, 0, 0);
        }
        else if (itemTypeNum == 4)
        {
            items[0].transform.localPosition = new Vector3(-245, 0, 0);
            items[1].transform.localPosition = new Vector3(-75, 0, 0);
            items[2].transform.localPosition = new Vector3(75, 0, 0);
            items[3].transform.localPosition = new Vector3(245, 0, 0);
        }
        else if (itemTypeNum == 5)
        {
            items[0].transform.localPosition = new Vector3(-300, 0, 0);
            items[1].transform.localPosition = new Vector3(-150, 0, 0);
            items[2].transform.localPosition = new Vector3(0, 0, 0);
            items[3].transform.localPosition = new Vector3(150, 0, 0);
            items[4].transform.localPosition = new Vector3(300, 0, 0);
        }
        
        // A null content leaves the current text in place, while an empty string clears it.
        if( contentStr != null )
        {
            content.text = contentStr;
        }
        if( title )
        {
            // An empty titleStr, the default for every overload that doesn't pass one, shows
            // pop-message string 700527 instead.
            title.text = (true == titleStr.Equals(string.Empty)) ? FTableMgr.Instance.GetPopMsgStr(700527) : titleStr;
            title.gameObject.SetActive(true);
        }
        if (title2)
        {
            title2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The click handler is attached only here, so a press during the delay does nothing; Show
    /// clears onClick each time.
    /// </summary>
    void EnableBtnOK()
    {
        if (uiBtn != null)
            uiBtn.enabled = true;

        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The event fires synchronously, after the panel is active.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CONDITION_TASK_AWARD_SURE, null);

        if (uiBtn != null)
            uiBtn.enabled = false;

        UIEventListener.Get(btnOK).onClick = null;

        // The button stays disabled with no handler until Update counts this back down past zero.
        btnOkDelay = 1f;

        if( twns != null )
        {
            for( int i = 0; i < twns.Length; ++i )
            {
                // Each tween is rewound before it is enabled, so the entrance plays from the start
                // on every Show.
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// The HUD that owns the open item tip depends on the game state, so the tip is closed through
    /// that HUD before this object goes inactive.
    /// </summary>
    public void Hide()
    {
        // gameobject隐藏时，无法关闭item弹窗
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            if (FFrontEndHUD.Instance._itemTips)
                FFrontEndHUD.Instance._itemTips.Hide();
        }
        else
        {
            if (FPlayerController.Instance.myHUD._itemTips)
                FPlayerController.Instance.myHUD._itemTips.Hide();
        }
        
        gameObject.SetActive(false);
    }

    void OnBtnOKClick(GameObject btn)
    {
        // The confirm event is sent before Hide, so listeners run while the panel is still active.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CONDITION_TASK_AWARD,
        FTutorialTaskSystem.Operating.OP_AwardConfirm);

        Hide();

        // The pop-up manager that matches the current game state is updated, so it can move on to
        // its next queued UI.
        if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
        {
            FGameRoot.Instance.popUIMgr.Update();
        }
        else
        {
            FGameRoot.Instance.popInnerUIMgr.Update();
        }
    }
}
