/*
 * Shows rule pages from the rule-info table for one RulePanelType. InitPanel keeps the table rows
 * whose iType matches and binds the menu scroll view to them, and the selected row is then laid
 * out. Its byte content is decoded, split on ']' into sections and placed in pooled FRuleInfoItems
 * stacked downward by their reported heights. Clicking a menu item selects another row and repeats
 * the layout, once immediately and once after the frame ends.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using tdrStruct;

public class FRuleInfoPanel : MonoBehaviour
{
    public UIScrollView contentScrollView;
    public FScrollView menuScrollView;

    public GameObject ruleInfoItem;

    /// <summary>
    /// Set by Show before InitPanel, which filters table rows by it.
    /// </summary>
    private RulePanelType rulePanelType;
    private UIPanel contentPanel;

    /// <summary>
    /// Table rows for the current panel type in table order, so menu index i maps to row i.
    /// </summary>
    List<tdrStruct.ResRuleInfoCfg> ruleInfoList = new List<ResRuleInfoCfg>();

    List<FRuleInfoItem> infoItemList = new List<FRuleInfoItem>();

    int curSelectIndex = 0;
    void Awake()
    {
        if (contentScrollView)
        {
            contentPanel = contentScrollView.GetComponent<UIPanel>();
        }
    }

    void OnDestroy()
    {
    }

    public void Show(RulePanelType panelType)
    {
        rulePanelType = panelType;
        // Each Show starts on the first matching row.
        curSelectIndex = 0;
        InitPanel();
        gameObject.SetActive(true);
        UpdateRuleInfo();
    }

    private void UpdateRuleInfo()
    {
        UpdateRuleInfoByCfg(curSelectIndex);
        StartCoroutine("UpdateInfoPos");
    }

    IEnumerator UpdateInfoPos()
    {
        // Lays out again after the frame ends so the stacked positions use label heights after the
        // widgets refresh.
        yield return 0;
        yield return new WaitForEndOfFrame();
        UpdateRuleInfoByCfg(curSelectIndex);
    }

    public void InitPanel()
    {
        ruleInfoList.Clear();
        ResRuleInfoCfg ruleCfg = null;
        // Scans every table record and skips rows of other types.
        for (int i = 0; i < FTableMgr.Instance.resRuleInfoCfg.Count; i++)
        {
            ruleCfg = FTableMgr.Instance.resRuleInfoCfg.GetRecord(i);
            if (ruleCfg.iType == (int)rulePanelType)
            {
                    ruleInfoList.Add(ruleCfg);
                }
            }

        menuScrollView.BindDataSource(ruleInfoList.Count, UpdateMenuItemByIndex);
        }

    void UpdateMenuItemByIndex(Transform item, int index)
    {
        FRuleMenuItem menuItem = item.GetComponent<FRuleMenuItem>();
        if (menuItem != null)
        {
            // Menu names are stored as byte fields and decoded through FTableMgr.BytesToString.
            menuItem.SetData(FTableMgr.BytesToString(ref ruleInfoList[index].szMenuName), index);
        }

        // The handler is attached once per recycled item.
        if (UIEventListener.Get(item.gameObject).onClick == null)
        {
            UIEventListener.Get(item.gameObject).onClick = OnMenuClick;
        }

        UIToggle toggle = item.GetComponent<UIToggle>();
        if (toggle)
        {
            toggle.mIsActive = (index == curSelectIndex);
            toggle.value = (index == curSelectIndex);
        }
        menuItem.SetMenuToggle(index == curSelectIndex);
    }

    void OnMenuClick(GameObject go)
    {
        FRuleMenuItem menuItem = go.GetComponent<FRuleMenuItem>();
        if (null == menuItem)
        {
            FFileLogger.LogError("FRuleInfoPanel::OnMenuClick() menuItem is null");
            return;
        }

        // menuIndex was stored by UpdateMenuItemByIndex, so it indexes ruleInfoList directly.
        curSelectIndex = menuItem.menuIndex;
        UIToggle temptoggle = go.GetComponent<UIToggle>();

        UpdateRuleInfo();
        StartCoroutine("UpdateInfoPos");
    }

    void UpdateRuleInfoByCfg(int showIndex)
    {
        if (0 > showIndex || ruleInfoList.Count <= showIndex)
        {
            FFileLogger.LogError(string.Format(
                "FRuleInfoPanel::UpdateRuleInfoByCfg() showIndex is invalid, showIndex:{0}", showIndex));
            return;
        }

        if (contentScrollView)
        {
            contentScrollView.ResetPosition();
        }

        ResRuleInfoCfg cfg = ruleInfoList[showIndex];
        if (cfg == null)
        {
            FFileLogger.LogError(string.Format(
            "FRuleInfoPanel::UpdateRuleInfoByCfg() cfg is null, showIndex:{0}", showIndex));
            return;
        }

        string str = FTableMgr.BytesToString(ref cfg.szContent);
        str = str.Trim(new char[] { ' ' });
        // Sections are separated by ']', and each one becomes one FRuleInfoItem that parses the
        // inner '|' and ';' format.
        string[] infoStr = str.Split(new char[] { ']' });
        InitRuleInfoItems(infoStr.Length);
        if (infoItemList.Count < infoStr.Length)
        {
            FFileLogger.LogError(string.Format(
            "FRuleInfoPanel::UpdateRuleInfoByCfg() infoItem num is error, itemNum:{0} needNum:{1}", infoItemList.Count, infoStr.Length));
        }

        // offsetY builds up negative heights so that each item sits below the previous one.
        float offsetY = 0;
        for (int i = 0; i < infoStr.Length; i++)
        {
            infoItemList[i].transform.localPosition = new Vector3(infoItemList[i].transform.localPosition.x, offsetY, infoItemList[i].transform.localPosition.z);
            offsetY -= infoItemList[i].SetData(infoStr[i]);
        }

        if (contentScrollView && contentPanel)
        {
            // Scroll only when the stacked height is greater than the clip region's height, the w
            // of finalClipRegion.
            contentScrollView.enabled = (-offsetY > contentPanel.finalClipRegion.w);
        }
    }

    void InitRuleInfoItems(int num)
    {
        // The pool only grows, and unused items stay hidden.
        for (int i = 0; i < infoItemList.Count; i++)
        {
            infoItemList[i].gameObject.SetActive(false);
        }

        for (int i = infoItemList.Count; i <num ; i++)
        {
            GameObject go = GameObject.Instantiate(ruleInfoItem);
            go.transform.parent = ruleInfoItem.transform.parent;
            go.transform.localPosition = ruleInfoItem.transform.localPosition;
            go.transform.localRotation = ruleInfoItem.transform.localRotation;
            go.transform.localScale = ruleInfoItem.transform.localScale;
            go.SetActive(false);
            FRuleInfoItem item = go.GetComponent<FRuleInfoItem>();
            infoItemList.Add(item);
        }
    }

    void OnCloseClick(GameObject go)
    {
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
