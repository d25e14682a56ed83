/*
 * Shows one rule page from a menu title and a content string passed in by the caller. Show stores
 * the pair as the only RuleInfo, binds the menu scroll view to that list and lays out the content.
 * The string is split on ']' into sections, and each section goes into a pooled FRuleInfoItem
 * stacked downward by the height it reports. Layout runs immediately and again from a coroutine
 * after the frame ends.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// A menu title paired with a raw content string in the format read by FRuleInfoItem.
/// </summary>
public class RuleInfo
{
    public string ruleMenu;
    public string ruleInfo;
    public RuleInfo(string menu, string info)
    {
        ruleMenu = menu;
        ruleInfo = info;
    }
}

public class FRuleInfoByContentPanel : MonoBehaviour
{
    List<RuleInfo> ruleInfoList = new List<RuleInfo>();

    /// <summary>
    /// Pool of content items that grows as needed and is reused across pages.
    /// </summary>
    List<FRuleInfoItem> infoItemList = new List<FRuleInfoItem>();

    public UIScrollView contentScrollView;
    public FScrollView menuScrollView;

    public GameObject ruleInfoItem;

    private UIPanel contentPanel;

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

    public void Show(string menuStr, string content)
    {
        // An empty menu or content is logged, and the panel is left unchanged.
        if (menuStr.Equals(string.Empty) || content.Equals(string.Empty))
        {
            FFileLogger.LogError(string.Format(
              "FRuleInfoByContentPanel::Show() menu or content is null, menuStr:{0} content:{1}",
              menuStr, content));
            return;
        }
        curSelectIndex = 0;
        ruleInfoList.Clear();
        ruleInfoList.Add(new RuleInfo(menuStr, content));
        InitPanel();
        gameObject.SetActive(true);
        UpdateRuleInfo();
    }

    private void UpdateRuleInfo()
    {
        UpdateRuleInfoByIndex(curSelectIndex);
        StartCoroutine("UpdateInfoPos");
    }

    IEnumerator UpdateInfoPos()
    {
        // Waits one frame and then until the end of the frame before laying out again, so the
        // second pass uses label heights after the widgets have refreshed.
        yield return 0;
        yield return new WaitForEndOfFrame();
        UpdateRuleInfoByIndex(curSelectIndex);
    }

    public void InitPanel()
    {
        menuScrollView.BindDataSource(ruleInfoList.Count, UpdateMenuItemByIndex);
    }

    void UpdateMenuItemByIndex(Transform item, int index)
    {
        FRuleMenuItem menuItem = item.GetComponent<FRuleMenuItem>();
        if (menuItem != null)
        {
            menuItem.SetData(ruleInfoList[index].ruleMenu, index);
        }

        // The scroll view recycles items, so the click handler is attached only the first time.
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
        if (null != menuItem)
        {
            menuItem.SetMenuToggle(index == curSelectIndex);
        }
    }

    void OnMenuClick(GameObject go)
    {
        FRuleMenuItem menuItem = go.GetComponent<FRuleMenuItem>();
        if (null == menuItem)
        {
            FFileLogger.LogError("FRuleInfoByContentPanel::OnMenuClick() menuItem is null");
            return;
        }

        curSelectIndex = menuItem.menuIndex;
        UIToggle temptoggle = go.GetComponent<UIToggle>();

        UpdateRuleInfo();
        StartCoroutine("UpdateInfoPos");
    }

    void UpdateRuleInfoByIndex(int showIndex)
    {
        if (0 > showIndex || ruleInfoList.Count <= showIndex)
        {
            FFileLogger.LogError(string.Format(
                "FRuleInfoByContentPanel::UpdateRuleInfoByIndex() showIndex is invalid, showIndex:{0}", showIndex));
            return;
        }

        if (contentScrollView)
        {
            contentScrollView.ResetPosition();
        }

        RuleInfo ruleInfo = ruleInfoList[showIndex];
        if (ruleInfo == null)
        {
            FFileLogger.LogError(string.Format(
            "FRuleInfoByContentPanel::UpdateRuleInfoByIndex() ruleInfo is null, showIndex:{0}", showIndex));
            return;
        }

        string str = ruleInfo.ruleInfo;
        str = str.Trim(new char[] { ' ' });
        // "A|x;y]B|z" gives the sections "A|x;y" and "B|z". A trailing ']' leaves an empty last
        // section that SetData rejects with height 0, so its item stays hidden.
        string[] infoStr = str.Split(new char[] { ']' });
        InitRuleInfoItems(infoStr.Length);
        if (infoItemList.Count < infoStr.Length)
        {
            FFileLogger.LogError(string.Format(
            "FRuleInfoByContentPanel::UpdateRuleInfoByIndex() infoItem num is error, itemNum:{0} needNum:{1}", infoItemList.Count, infoStr.Length));
        }

        // Each item is placed at the running offset, and offsetY then drops by the height it
        // reports, so items stack top to bottom.
        float offsetY = 0;
        for (int i = 0; i < infoStr.Length; i++)
        {
            infoItemList[i].transform.localPosition = new Vector3(infoItemList[i].transform.localPosition.x, offsetY, infoItemList[i].transform.localPosition.z);
            offsetY -= infoItemList[i].SetData(infoStr[i]);
        }

        if (contentScrollView && contentPanel)
        {
            // Scrolling is enabled only when the content is taller than the clip region. Items of
            // 200 and 150 give 350, which scrolls in a panel 300 high.
            contentScrollView.enabled = (-offsetY > contentPanel.finalClipRegion.w);
        }
    }

    void InitRuleInfoItems(int num)
    {
        // All pooled items are hidden first, and SetData reactivates only the ones in use.
        for (int i = 0; i < infoItemList.Count; i++)
        {
            infoItemList[i].gameObject.SetActive(false);
        }

        for (int i = infoItemList.Count; i < num; i++)
        {
            // New items copy the template's parent and local transform, and they start hidden.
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
