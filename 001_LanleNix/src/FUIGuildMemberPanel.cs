/*
 * Lists guild members in a scroll view, sorted by one of four toggles, with an exact-name search.
 * UpdateList copies the member ids from the guild manager's mMemberInfos, sorts them with the
 * comparator for the current toggle and binds the count to the scroll view. UpdateItemInfo then
 * fills each visible row from mMembersList by index. SearchBtnClick replaces mMembersList with at
 * most one matching id and sets isSearch, so RefreshMember repeats the search instead of
 * re-sorting. nowTogObject, curState and listMoveIndex carry the chosen sort and the scroll start
 * position between calls.
 */
using UnityEngine;
using System.Collections.Generic;



public class FUIGuildMemberPanel : MonoBehaviour
{
    /// <summary>
    /// Show maps the values in this order to levelTog, jobTog, weekAtTog and historyAtTog.
    /// </summary>
    public enum TogState
    {
        Level = 0,
        Job,
        WeekAt,
        HistoryAt,
    };
    public GameObject levelTog;
    public GameObject jobTog;
    public GameObject weekAtTog;
    public GameObject historyAtTog;
    public UILabel memberNumLabel;
    public FScrollView scrollView;
    public UIInput inputBar;
    
    private GameObject nowTogObject;
    [HideInInspector]
    public int listMoveIndex = 0;
    [HideInInspector]
    public TogState curState = TogState.Job;
    /// <summary>
    /// True while the list shows a search result; Show, any toggle click and the start of
    /// SearchBtnClick clear it.
    /// </summary>
    private bool isSearch = false;
    /// <summary>
    /// Ids currently bound to the scroll view; UpdateItemInfo indexes into this list, so it must
    /// not change without a rebind.
    /// </summary>
    private List<ulong> mMembersList = new List<ulong>();
    /// <summary>
    /// Scratch copy of all member ids that SearchBtnClick scans.
    /// </summary>
    private List<ulong> mMembersSearchList = new List<ulong>();
    
    void Awake()
    {
        // The job toggle is the sort until Show or a click picks another.
        nowTogObject = jobTog;
        UIEventListener.Get(levelTog).onClick = OnTogClick;
        UIEventListener.Get(jobTog).onClick = OnTogClick;
        UIEventListener.Get(weekAtTog).onClick = OnTogClick;
        UIEventListener.Get(historyAtTog).onClick = OnTogClick;
    }

    void Start()
    {
    }

    public void Show(TogState showState = TogState.Job)
    {
        isSearch = false;
        gameObject.SetActive(true);
        
        if (inputBar)
        {
            inputBar.value = string.Empty;
        }
        
        RefreshMemberNum();
        // Any value other than Level, Job and WeekAt falls through to the history toggle.
        curState = showState;
        if(showState == TogState.Level)
        {
            nowTogObject = levelTog;
        }
        else if(showState == TogState.Job)
        {
            nowTogObject = jobTog;
        }
        else if(showState == TogState.WeekAt)
        {
            nowTogObject = weekAtTog;
        }
        else
        {
            nowTogObject = historyAtTog;
        }

        // Routed through OnTogClick so curState, the toggle's on state and the list rebuild happen
        // the same way as for a user click.
        OnTogClick(nowTogObject);
    }
    
    public void OnTogClick(GameObject obj)
    {
        // The search flag is cleared even when obj is null and nothing else happens.
        isSearch = false;
        if (obj == null)
        {
            return;
        }

        nowTogObject = obj;
        if (nowTogObject == levelTog)
        {
            curState = TogState.Level;
        }
        else if (nowTogObject == jobTog)
        {
            curState = TogState.Job;
        }
        else if (nowTogObject == weekAtTog)
        {
            curState = TogState.WeekAt;
        }
        else
        {
            // Any object other than the first three toggles counts as the history toggle.
            curState = TogState.HistoryAt;
        }

        
        var togObj = nowTogObject.GetComponent<UIToggle>();
        if (togObj != null)
        {
            // The toggle is set on in code because this method is also reached from Show, not only
            // from clicks.
            togObj.value = true;    
        }
        UpdateList();
    }
    
    public void RefreshMemberNum()
    {
       
        FGuildSummaryInfo data = FGuildManager.Instance.mSelfGuildDetailInfo;
          
        if (memberNumLabel && data != null)
        {
            // Shown as count/max, for example "12/30"; nothing is written while the guild detail
            // info is null.
            memberNumLabel.text = data.nMemberCount + "/" + data.nMaxMemberNum;
        }
    }
        
    public void RefreshMember()
    {
        RefreshMemberNum();
        // While a search is active, the search is run again so the list keeps showing its result.
        if (isSearch)
        {
            SearchBtnClick();
            return;
        }
        
        
        // The scroll view's right border item index, clip offset and local position are captured
        // before the rebuild and restored after it.
        FFEGuildPanelState.FGuildStateData stateData = new FFEGuildPanelState.FGuildStateData();
        stateData.listEndIndex = scrollView.GetRightBorderItemIndex();
        stateData.clipOffset = scrollView.panel.clipOffset;
        stateData.svLocalPos = scrollView.transform.localPosition;

        UpdateList();

        // This takes effect on the next UpdateList; the rebuild just above already used the
        // previous value.
        listMoveIndex = stateData.listEndIndex;
        scrollView.MoveScrollView(stateData.clipOffset, stateData.svLocalPos);
    }

    //刷新指定的Item的数据
    public void RefreshMemberItemOne(ulong guild)
    {
        // Only rows that currently exist in the scroll view are searched, and each row's
        // mCurMemberGID is compared against the given id.
        List<Transform> items = scrollView.GetItemList();
        if (items == null || items.Count == 0)
        {
            return;
        }
        //查找改组织ID的Item
        for (int i = 0; i < items.Count; i++)
        {
            FUIGuildMemberNewItem item = items[i].GetComponent < FUIGuildMemberNewItem>();
            if (null != item)
            {
                if (item.mCurMemberGID == guild)
                {
                    // Only the first matching row is refreshed.
                    item.SetData(guild);
                    return;
                }
            }
        }
    }

    private void UpdateList()
    {   
        if (scrollView == null)
        {
            return;
        }
            
        mMembersList.Clear();
        // Rebuilt from the manager's keys on every call, so members added or removed since the
        // last call appear here.
        mMembersList.AddRange(FGuildManager.Instance.mMemberInfos.Keys);
        if (nowTogObject == levelTog)
        {
            //等级
            mMembersList.Sort(this.CompareByLevel);
        }
        else if (nowTogObject == weekAtTog)
        {
            //战功
            mMembersList.Sort(this.CompareByWeekAt);
        }
        else if (nowTogObject == historyAtTog)
        {
            //总贡献
            mMembersList.Sort(this.CompareByHistoryAt);
        }
        else
        {
            mMembersList.Sort(this.CompareByJob);
        }

        scrollView.BindDataSource(mMembersList.Count, UpdateItemInfo, listMoveIndex);
    }

    public void UpdateItemInfo(Transform tran, int index)
    {
        FUIGuildMemberNewItem item = tran.GetComponent < FUIGuildMemberNewItem>();
        if (item != null)
        {
            // index is a position in mMembersList as last sorted or searched.
            item.SetData(mMembersList[index]);
        }
    }

    public void SearchBtnClick()
    {
        isSearch = false;
        if (inputBar == null)
        {
            return;
        }
        
        if (scrollView == null)
        {
            return;
        }

        // Empty input brings back the full sorted list, and isSearch stays false.
        if (string.IsNullOrEmpty(inputBar.value))
        {
            UpdateList();
            return;
        }
        mMembersList.Clear();
        mMembersSearchList.Clear();
        mMembersSearchList.AddRange(FGuildManager.Instance.mMemberInfos.Keys);
        // Match is exact and case-sensitive on strName, null entries are skipped, and the loop
        // stops at the first hit, so at most one member is listed even when names repeat.
        for (int i = 0; i < mMembersSearchList.Count; ++i)
        {
            if (FGuildManager.Instance.mMemberInfos[mMembersSearchList[i]] != null &&
                FGuildManager.Instance.mMemberInfos[mMembersSearchList[i]].strName == inputBar.value)
            {
                mMembersList.Add(mMembersSearchList[i]);
                break;
            }
        }
        isSearch = true;
        // Bound without listMoveIndex, so a search result uses BindDataSource's default start.
        scrollView.BindDataSource(mMembersList.Count, UpdateItemInfo);
    }

    /// <summary>
    /// Higher level sorts first and equal levels fall back to ascending role id; for example,
    /// levels 30 and 25 put the level-30 member first, and two level-30 members with ids 7 and 9
    /// put id 7 first.
    /// </summary>
    private int CompareByLevel(ulong a, ulong b)
    {
        //若为同个角色时，直接返回
        if (a == b)
        {
            return 0;
        }

        int al = FGuildManager.Instance.GetMemberLevel(a);
        int bl = FGuildManager.Instance.GetMemberLevel(b);
        //等级越高越排前面
        if (al > bl)
        {
            return -1;
        }
        else if (al < bl)
        {
            return 1;
        }
        else
        {
            return a.CompareTo(b);
        }
    }

    private int CompareByJob(ulong a, ulong b)
    {
        //若为同个角色时，直接返回
        if (a == b)
        {
            return 0;
        }

        int aj = FGuildManager.Instance.GetMemberTitle(a);
        int bj = FGuildManager.Instance.GetMemberTitle(b);

        // A LEADER sorts ahead of anyone else.
        if (aj == (int)FGuildManager.GUILD_LEVEL.LEADER)
        {
            return -1;
        }
        if (bj == (int)FGuildManager.GUILD_LEVEL.LEADER)
        {
            return 1;
        }

        // Equal titles other than LEADER compare as 0 here.
        if (aj == bj)
        {
            return 0;
        }

        // After the LEADER, ADMIN members come before all remaining titles.
        if (aj == (int)FGuildManager.GUILD_LEVEL.ADMIN)
        {
            return -1;
        }
        if (bj == (int)FGuildManager.GUILD_LEVEL.ADMIN)
        {
            return 1;
        }

        // Reached only when the two titles differ and neither is LEADER nor ADMIN; it orders by
        // role id.
        return a.CompareTo(b);
    }

    private int CompareByWeekAt(ulong a, ulong b)
    {
        //若为同个角色时，直接返回
        if (a == b)
        {
            return 0;
        }

        // Same pattern as CompareByLevel: the higher weekly activity goes first and ties fall back
        // to role id.
        int wa = FGuildManager.Instance.GetMemberWeekActivity(a);
        int wb = FGuildManager.Instance.GetMemberWeekActivity(b);
        //周战功越高越排前面
        if (wa > wb)
        {
            return -1;
        }
        else if (wa < wb)
        {
            return 1;
        }
        else
        {
            return a.CompareTo(b);
        }
    }

    private int CompareByHistoryAt(ulong a, ulong b)
    {
        //若为同个角色时，直接返回
        if (a == b)
        {
            return 0;
        }

        // Same pattern with historical activity.
        int wa = FGuildManager.Instance.GetMemberHisActivity(a);
        int wb = FGuildManager.Instance.GetMemberHisActivity(b);
        //历史战功越高越排前面
        if (wa > wb)
        {
            return -1;
        }
        else if (wa < wb)
        {
            return 1;
        }
        else
        {
            return a.CompareTo(b);
        }
    }
    
    public void Hide()
    {
        this.gameObject.SetActive(false);
        // Resetting the index means the next list bind starts at index 0; Close leaves it
        // unchanged.
        this.listMoveIndex = 0;
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (inputBar)
        {
            // The input's onChange handlers are cleared when the panel is destroyed.
            inputBar.onChange.Clear();
        }
    }
}
