/*
 * Shows rule text for one rule panel type, with a menu list and a scrollable content area.
 * InitPanel runs on the first Show. It collects the table records whose iType equals rulePanelType
 * and binds them to the menu scroll view. A menu click sets curSelectIndex. UpdateRuleInfo then
 * lays out the content at once and again through a coroutine after the frame ends. The content is
 * split on ']' into segments, and each segment goes into a reused FRuleInfoItem stacked downward
 * by the height its SetData returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tdrStruct;

public class FUIGuildRuleInfoPanel : MonoBehaviour
{
    public UIScrollView contentScrollView;
    public FScrollView menuScrollView;
    public GameObject ruleInfoItem;
    public RulePanelType rulePanelType;

    private UIPanel contentPanel;
    /// <summary>
    /// Index into ruleInfoList, starting at the first entry.
    /// </summary>
    private int curSelectIndex = 0;
    private List<ResRuleInfoCfg> ruleInfoList = new List<ResRuleInfoCfg>();
    private List<FRuleInfoItem> infoItemList = new List<FRuleInfoItem>();
    /// <summary>
    /// Limits the table scan and menu binding to the first Show, so a later change to rulePanelType
    /// is not picked up.
    /// </summary>
    private bool isInit=false;
    
    void Awake()
    {
        if (contentScrollView)
        {
            contentPanel = contentScrollView.GetComponent<UIPanel>();
        }
        
    }

    public  void Show()
    {
        if (!isInit)
        {
            InitPanel();
            isInit = true;
        }
        gameObject.SetActive(true);
        UpdateRuleInfo();
    }

    private void UpdateRuleInfo()
    {
        UpdateRuleInfoByCfg(curSelectIndex);
        // The coroutine is started by name; it repeats the same layout after a frame has passed.
        StartCoroutine("UpdateInfoPos");
    }

    IEnumerator UpdateInfoPos()
    {
        // Waits one frame and then for the end of the next frame before laying out the content
        // again with the current index.
        yield return 0;
        yield return new WaitForEndOfFrame();
        UpdateRuleInfoByCfg(curSelectIndex);
    }

    public void InitPanel()
    {
        ruleInfoList.Clear();
        ResRuleInfoCfg cfg = null;
        for (int i = 0; i < FTableMgr.Instance.resRuleInfoCfg.Count; i++)
        {
            cfg = FTableMgr.Instance.resRuleInfoCfg.GetRecord(i);
            if (cfg.iType == (int)rulePanelType)
            {
                ruleInfoList.Add(cfg);
            }
            
        }
        menuScrollView.BindDataSource(ruleInfoList.Count, UpdateMenuItemByIndex);

    }
    
    private void UpdateMenuItemByIndex(Transform item, int index)
    {
        FRuleMenuItem menuItem = item.GetComponent<FRuleMenuItem>();
        if (menuItem != null)
        {
            menuItem.SetData(FTableMgr.BytesToString (ref ruleInfoList[index].szMenuName), index);
        }
        // The handler is attached only when none exists, so calling this again for the same item
        // object keeps the existing handler.
        if (UIEventListener.Get(item.gameObject).onClick == null)
        {
            UIEventListener.Get(item.gameObject).onClick = OnMenuClick;
        }
    }
    
    void OnMenuClick(GameObject go)
    {
        FRuleMenuItem menuItem = go.GetComponent<FRuleMenuItem>();
        if (null == menuItem)
        {
            FFileLogger.LogError("FRuliInfoPanel::OnMenuClick() menuItem is null");
            return;
        }
        
        curSelectIndex = menuItem.menuIndex;
    
        var uiTog = go.GetComponent<UIToggle>();
        // The toggle is set on in code so the selected state follows the click.
        uiTog.value = true;
        UpdateRuleInfo();
        StartCoroutine("UpdateInfoPos");
    }

    void UpdateRuleInfoByCfg(int showIndex)
    {
        // An out-of-range index, which includes any index when the list is empty, logs an error
        // and leaves the content as it was.
        if (0 > showIndex || ruleInfoList.Count <= showIndex)
        {
            FFileLogger.LogError("FRuliInfoPanel::UpdateRuleInfoByCfg() showIndex is invalid, showIndex:" +
                                 showIndex);
            return;
        }
        
        if (contentScrollView)
        {
            contentScrollView.ResetPosition();
        }
        
        
        var cfg = ruleInfoList[showIndex];
        if (cfg == null)
        {
            FFileLogger.LogError("FRuliInfoPanel::UpdateRuleInfoByCfg() cfg is null, showIndex:" + showIndex);
            return;
        }
        var ruleDesc = FTableMgr.BytesToString(ref cfg.szContent);
        ruleDesc = ruleDesc.Trim(' ');
        //这里已把他拆开了
        string[] rules = ruleDesc.Split(']');
        
        //实例出固定的Item，不能用Pool由于Scrollow会检测子节点大小
        InitRuleInfoItems(rules.Length);
        if (infoItemList.Count < rules.Length)
        {
            FFileLogger.LogError("FRuliInfoPanel::UpdateRuleInfoByCfg() infoItem num is error, itemNum:" +
                                 infoItemList.Count + " needNum:" + rules.Length);
        }
        // posY starts at 0 and drops by each item's returned height; heights 40 and 60 place items
        // at 0 and -40 and leave posY at -100.
        float posY = 0f;
        for (int i = 0; i < rules.Length; i++)
        {
            infoItemList[i].transform.localPosition = new Vector3(infoItemList[i].transform.localPosition.x, posY, infoItemList[i].transform.localPosition.z);
            posY -= infoItemList[i].SetData(rules[i]);
        }
        //设置区域是否可拖
        if (contentScrollView && contentPanel)
        {
            // For example, a total height of 100 against a clip height w of 80 enables dragging,
            // and 60 against 80 disables it.
            contentScrollView.enabled = -posY > contentPanel.finalClipRegion.w;
        }
    }

    void InitRuleInfoItems(int num)
    {
        // Existing items are hidden first, then clones of the template are added until the list
        // holds num items; the list never shrinks.
        for (int i = 0; i < infoItemList.Count; i++)
        {
            infoItemList[i].gameObject.SetActive(false);
        }
        for (int i = infoItemList.Count; i < num; i++)
        {
            // Each clone copies the template's parent and local transform, so it starts where the
            // template sits, and it is created inactive.
            GameObject newItem = Instantiate(ruleInfoItem);
            newItem.transform.parent = ruleInfoItem.transform.parent;
            newItem.transform.localPosition = ruleInfoItem.transform.localPosition;
            newItem.transform.localRotation = ruleInfoItem.transform.localRotation;
            newItem.transform.localScale = ruleInfoItem.transform.localScale;
            newItem.SetActive(false);
            FRuleInfoItem item = newItem.GetComponent<FRuleInfoItem>();
            infoItemList.Add(item);
        }
    }
    
    void OnCloseClick(GameObject go)
    {
        Hide();
    }
    
    public void Hide()
    {
        // Hiding exits the current state through the state manager rather than deactivating this
        // object.
        FFEStateManager.Instance.ExitState(null, null);
    }
}
