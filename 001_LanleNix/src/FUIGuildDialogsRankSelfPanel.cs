/*
 * Pops up the player's own guild members ranked by PK or free-move score. Show stores the rank
 * type, fills the guild name and the description for that type, activates the panel and calls
 * Refresh. Refresh copies the keys of the matching member dictionary and binds their count to the
 * scroll view. Each row then receives its member id and the stored rank type through
 * UpdateItemInfo.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FUIGuildDialogsRankSelfPanel : MonoBehaviour
{
    public UILabel guildNameLabel;
    public UILabel descLabel;
    public FScrollView scrollView;
    public GameObject closeObj;

    private List<UInt64> mMembersList = new List<UInt64>();

    GuildRankType rankType = GuildRankType.GRT_PK;

    void Awake()
    {
        if(closeObj)
        {
            UIEventListener.Get(closeObj).onClick = Close;
        }
    }

    public void Show(GuildRankType rankType = GuildRankType.GRT_PK)
    {
        this.rankType = rankType;
        if (guildNameLabel != null)
        {
            // With no self guild, the method returns before activating, so the panel stays closed.
            // This check runs only when guildNameLabel is assigned.
            FGuildSummaryInfo selfGuild = FGuildManager.Instance.mSelfGuildDetailInfo;
            if (selfGuild == null)
            {
                return;
            }
            guildNameLabel.text = selfGuild.strName;
        }
        if(descLabel != null)
        {
            if(rankType == GuildRankType.GRT_PK)
            {
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(700441);
            }
            else if(rankType == GuildRankType.GRT_FREEMOVE)
            {
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(700442);
            }
        }

        this.gameObject.SetActive(true);

        Refresh();
    }

    public void Refresh()
    {
        if (scrollView == null)
        {
            return;
        }
        mMembersList.Clear();
        if(rankType == GuildRankType.GRT_PK)
        {
            mMembersList.AddRange(FGuildManager.Instance.mPvpMemberInfos.Keys);
        }
        else if(rankType == GuildRankType.GRT_FREEMOVE)
        {
            mMembersList.AddRange(FGuildManager.Instance.mFreemoveMemberInfos.Keys);
        }

        // Any other rank type leaves the list empty, so the view binds zero rows.
        scrollView.BindDataSource(mMembersList.Count, UpdateItemInfo, 0);
    }

    public void UpdateItemInfo(Transform tran, int index)
    {
        FUIGuildDialogsRankSelfItem t = tran.GetComponent<FUIGuildDialogsRankSelfItem>();
        if (t != null)
        {
            t.SetData(mMembersList[index], rankType);
        }
    }

    void Close(GameObject btn)
    {
        Hide();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
