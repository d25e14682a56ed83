/*
 * Shows three guild leaderboards (main, PK and free-move), each in its own scroll view, and
 * switches between them with tab objects. OnEnable either asks FGuildManager for each board or, if
 * that board's fetched flag is already set, copies the manager's dictionary keys into a local list
 * and binds the list's count to the matching scroll view. Each row then gets its FUIGuildRankItem
 * filled through a per-row callback. rankType and curTog record the shown tab, and the public
 * Refresh methods rebind a list and re-run the tab switch when that tab is the one shown. When
 * function 30 is locked or forbidden, the PK and free-move tabs and their requests are skipped.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FUIGuildDialogRank : MonoBehaviour
{
    public FScrollView ItemScrollView;
    public FScrollView pvpItemScrollView;
    public FScrollView freemoveItemScrollView;
    public GameObject myGuildObj;
    public FUIGuildDialogsRankSelfPanel myGuildPanel;
    public UILabel myPKScoreLabel;
    public UILabel myFreeMoveScoreLabel;
    public UILabel guildNameLabel;
    public GameObject AllRankTab;
    public GameObject PVPRankTab;
    public GameObject FreeMoveRankTab;

    /// <summary>
    /// Set only by OnClickRankTab. RefreshItemIcon and the Refresh*RankData methods read it to
    /// decide which view to touch.
    /// </summary>
    private GuildRankType rankType;

    /// <summary>
    /// Guild ids copied from the manager's rank dictionaries. A row's index in a scroll view
    /// indexes straight into the matching list.
    /// </summary>
    private List<UInt64> mGuildList = new List<UInt64>();
    private List<UInt64> mPVPGuildList = new List<UInt64>();
    private List<UInt64> mFreeMoveGuildList = new List<UInt64>();


    /// <summary>
    /// Only the shown tab's scroll view has its rows' caption icons refreshed; the two hidden views
    /// are left as they are.
    /// </summary>
    public void RefreshItemIcon()
    {
        if (rankType == GuildRankType.GRT_MAIN)
        {
            RefreshItemIconByScroll(ItemScrollView);
        }
        else if (rankType == GuildRankType.GRT_PK)
        { 
            RefreshItemIconByScroll(pvpItemScrollView);
        }
        else if (rankType == GuildRankType.GRT_FREEMOVE)
        {
            RefreshItemIconByScroll(freemoveItemScrollView);
        }
    }

    public void RefreshItemIconByScroll(FScrollView scroll)
    {
        if (scroll == null)
        {
            return;
        }
        List<Transform> trans = scroll.GetItemList();
        if (trans == null || trans.Count == 0)
        {
            return;
        }
        for (int si = 0; si < trans.Count; si++)
        {
            FUIGuildRankItem item = trans[si].GetComponent<FUIGuildRankItem>();
            if (null != item)
            {
                item.RefreshCaptionIcon();
            }
        }
    }
    /// <summary>
    /// All three tabs share one handler, which tells them apart by comparing the clicked object.
    /// curTog starts on the all-rank tab with its toggle unchecked, and OnEnable then selects it
    /// through OnClickRankTab, which checks it again.
    /// </summary>
    void Awake()
    {
        if (AllRankTab)
        {
            UIEventListener.Get(AllRankTab).onClick = OnClickRankTab;
        }
        if (PVPRankTab)
        {
            UIEventListener.Get(PVPRankTab).onClick = OnClickRankTab;
        }
        if (FreeMoveRankTab)
        {
            UIEventListener.Get(FreeMoveRankTab).onClick = OnClickRankTab;

        }
        curTog = AllRankTab;
        if (curTog != null)
        {
            UIToggle t = curTog.GetComponent<UIToggle>();
            if (t != null)
            {
                t.value = false;
            }
        }
    }

    void OnEnable()
    {
        if (ItemScrollView)
        {
            ItemScrollView.RefreshCurrent(0);
        }
        if (pvpItemScrollView)
        {
            pvpItemScrollView.RefreshCurrent(0);
        }
        if (freemoveItemScrollView)
        {
            freemoveItemScrollView.RefreshCurrent(0);
        }
        // curTog survives disabling, so reopening the dialog returns to the last chosen tab.
        if (curTog)
        {
            OnClickRankTab(curTog);
        }
		if (myGuildPanel) {
			myGuildPanel.Hide ();
		}

        // Each board is requested only while its fetched flag is false; otherwise the cached
        // dictionary is bound at once. Argument 0 pairs with the all-rank flag, 2 with PK and 3
        // with free-move.
        if(!FGuildManager.Instance.isGetAllRankGuilds)
        {
            FGuildManager.Instance.HandleAllRankGuildReq(0);
        }
        else
        {
            RefreshMainRankData();

        }
        
        if (FGlobalMiscData.Instance.CheckFuncLock(30) || FGlobalMiscData.Instance.CheckFuncForbid(30))
        {
            if (this.PVPRankTab)
            {
                this.PVPRankTab.SetActive(false);
            }
            if (this.FreeMoveRankTab)
            {
                this.FreeMoveRankTab.SetActive(false);
            }
        }
        else
        {
            if (this.PVPRankTab)
            {
                this.PVPRankTab.SetActive(true);
            }
            if (this.FreeMoveRankTab)
            {
                this.FreeMoveRankTab.SetActive(true);
            }

            if(!FGuildManager.Instance.isGetPVPRankGuilds)
            {
                FGuildManager.Instance.HandleAllRankGuildReq(2);
            }
            else
            {
                RefreshPVPRankData();

            }
            if(!FGuildManager.Instance.isGetFreeMoveRankGuilds)
            {
                FGuildManager.Instance.HandleAllRankGuildReq(3);
            }
            else
            {
                RefreshFreeMoveRankData();
            }

            // The guild's own PK and free-move detail is requested on every open, whether or not
            // the boards were cached.
            FGuildManager.Instance.HandleSelfRankDetailReq(2);
            FGuildManager.Instance.HandleSelfRankDetailReq(3);
        }

        

        RefreshMyGuildInfo();
    }

    /// <summary>
    /// Row callback for the main board. index is expected to stay below the count given to
    /// BindDataSource, and it is passed on with GRT_MAIN.
    /// </summary>
    void UpdateListItemByIndex(Transform tran,int index)
    {
        FUIGuildRankItem item = tran.GetComponent<FUIGuildRankItem>();
        if(item!=null)
        {
            item.SetData(mGuildList[index], index,GuildRankType.GRT_MAIN);
        }
    }

    void UpdatePVPListItemByIndex(Transform tran,int index)
    {
        FUIGuildRankItem item = tran.GetComponent<FUIGuildRankItem>();
        if(item!=null)
        {
            item.SetData(mPVPGuildList[index], index, GuildRankType.GRT_PK);
        }
    }

    void UpdateFreeMoveListItemByIndex(Transform tran,int index)
    {
        FUIGuildRankItem item = tran.GetComponent<FUIGuildRankItem>();
        if(item!=null)
        {
            item.SetData(mFreeMoveGuildList[index], index, GuildRankType.GRT_FREEMOVE);
        }
    }

    /// <summary>
    /// Row order follows the enumeration order of mAllRankGuilds. Re-running OnClickRankTab for the
    /// shown tab keeps its view active and its toggle checked after rebinding. The PK and free-move
    /// methods below repeat these steps for their own lists and views.
    /// </summary>
    public void RefreshMainRankData()
    {
        mGuildList.Clear();
        mGuildList.AddRange(FGuildManager.Instance.mAllRankGuilds.Keys);
        if (ItemScrollView)
        {
            ItemScrollView.BindDataSource(mGuildList.Count, UpdateListItemByIndex);
        }
        if(rankType == GuildRankType.GRT_MAIN)
        {
            OnClickRankTab(AllRankTab);
        }
    }

    public void RefreshPVPRankData()
    {
        mPVPGuildList.Clear();
        mPVPGuildList.AddRange(FGuildManager.Instance.mPVPRankGuilds.Keys);

        if (pvpItemScrollView)
        {
            pvpItemScrollView.BindDataSource(mPVPGuildList.Count, UpdatePVPListItemByIndex);
        }
        if(rankType == GuildRankType.GRT_PK)
        {
            OnClickRankTab(PVPRankTab);
        }
    }

    public void RefreshFreeMoveRankData()
    {
        mFreeMoveGuildList.Clear();
        mFreeMoveGuildList.AddRange(FGuildManager.Instance.mFreeMoveRankGuilds.Keys);
        if (freemoveItemScrollView)
        {
            freemoveItemScrollView.BindDataSource(mFreeMoveGuildList.Count, UpdateFreeMoveListItemByIndex);
        }
        if(rankType == GuildRankType.GRT_FREEMOVE)
        {
            OnClickRankTab(FreeMoveRankTab);
        }
    }

    public void RefreshGuildRankData()
    {
        RefreshMainRankData();
        RefreshPVPRankData();
        RefreshFreeMoveRankData();
    }

    /// <summary>
    /// The member panel is rebuilt only while it is open. A closed panel picks up new data when
    /// Show next calls Refresh.
    /// </summary>
    public void RefreshSelfMemberData()
    {
        RefreshMyGuildInfo();

        if (myGuildPanel != null && myGuildPanel.gameObject.activeSelf)
        {
            myGuildPanel.Refresh();
        }
    }
    public void CloseBtnClick()
    {
        FFEStateManager.Instance.ExitState();
    }

    GameObject curTog;

    /// <summary>
    /// First hides every scroll view and the own-guild block, then shows only what the clicked tab
    /// needs. The main tab shows its list alone, while the PK and free-move tabs also show
    /// myGuildObj. An object that matches no tab leaves everything hidden and rankType unchanged,
    /// but it still becomes curTog.
    /// </summary>
    void OnClickRankTab(GameObject go)
    {
        if (ItemScrollView)
        {
            ItemScrollView.gameObject.SetActive(false);
        }
        if(pvpItemScrollView)
        {
            pvpItemScrollView.gameObject.SetActive(false);
        }
        if(freemoveItemScrollView)
        {
            freemoveItemScrollView.gameObject.SetActive(false);
        }

        if(myGuildObj)
        {
            myGuildObj.SetActive(false);
        }

        if (go == AllRankTab)
        {
            rankType = GuildRankType.GRT_MAIN;
            if (ItemScrollView)
            {
                ItemScrollView.gameObject.SetActive(true);
            }
        }
        else if(go == PVPRankTab)
        {
            rankType = GuildRankType.GRT_PK;
            if(pvpItemScrollView)
            {
                pvpItemScrollView.gameObject.SetActive(true);
            }

            if(myGuildObj)
            {
                myGuildObj.SetActive(true);
            }
        }
        else if(go == FreeMoveRankTab)
        {
            rankType = GuildRankType.GRT_FREEMOVE;
            if(freemoveItemScrollView)
            {
                freemoveItemScrollView.gameObject.SetActive(true);
            }
            if(myGuildObj)
            {
                myGuildObj.SetActive(true);
            }
        }

        curTog = go;
        if (curTog != null)
        {
            UIToggle t = curTog.GetComponent<UIToggle>();
            if (t != null)
            {
                t.value = true;
            }
        }
    }   

    /// <summary>
    /// The guild name is written only when the detail info exists; both scores are always written
    /// from the manager's current values.
    /// </summary>
    private void RefreshMyGuildInfo()
    {
        if(guildNameLabel!=null && FGuildManager.Instance.mSelfGuildDetailInfo!=null)
        {
            guildNameLabel.text = FGuildManager.Instance.mSelfGuildDetailInfo.strName;
        }

        if(myPKScoreLabel!=null)
        {
            myPKScoreLabel.text = FGuildManager.Instance.pvpScore.ToString();
        }

        if(myFreeMoveScoreLabel!=null)
        {
            myFreeMoveScoreLabel.text = FGuildManager.Instance.freemoveScore.ToString();
        }
    }

    public void OnclickPKMemberDetail()
    {
        if(myGuildPanel!=null)
        {
            myGuildPanel.Show(GuildRankType.GRT_PK);
        }
    }

    public void OnclickFreemoveMemberDetail()
    {
        if (myGuildPanel != null)
        {
            myGuildPanel.Show(GuildRankType.GRT_FREEMOVE);
        }
    }
}
