/*
 * Adds pull-to-refresh to a list shown by an FScrollView. InitScrollViewRefreshData records the
 * starting positions and clip region and hooks the scroll view's drag-finished event. After that,
 * Update runs CheckRankRefresh every frame to move an indicator with the list and choose a state
 * from how far the list is pulled down. Releasing in the Wait state shrinks the clip region and
 * calls the stored callback. Once the caller reports completion through RefreshEndCallBack, the
 * Refreshing state ends no sooner than one second after the release, and the clip region is
 * restored.
 */
using UnityEngine;

public class FScrollViewDragRefresh : MonoBehaviour 
{
    // 刷新出现距离
    public float Refresh_Rank_Doistance = 70;
    /// <summary>
    /// Pulled beyond Refresh_Rank_Doistance + offset (75 by default), the state becomes Wait; below
    /// the distance minus the offset (65), it returns to None; in between, it keeps its current
    /// state.
    /// </summary>
    public float Refresh_Rank_Doistance_Offset = 5;
    // 刷新高度
    public float Refresh_Label_Height = 60;

    public Transform refreshRankGo;
    public GameObject xiaLaRefreshGo;
    public GameObject shiFangRefreshGo;
    public GameObject refreshingGo;

    UIScrollView rankSV;
    UIPanel rankPanel;
    RankRefreshState rankRefreshState;

    /// <summary>
    /// Baselines captured in InitScrollViewRefreshData; the pull distance and the indicator
    /// position are measured as offsets from them.
    /// </summary>
    float rankListInitPosY;
    float rankListDeltaPosY;
    float rankRefreshInitPosX;
    float rankRefreshInitPosY;
    float rankRefreshInitPosZ;
    float rankPanelHeight;
    float rankPanelCenterY;

    public FScrollView refreshScrollView;
    public ScrollviewDragEndCallBack refreshCallBack;

    /// <summary>
    /// Seconds since the last release into Refreshing, or since init; Update keeps adding to it in
    /// every state.
    /// </summary>
    float refreshingDutTime;
    bool refreshEnd;

    void Start() 
    {
    	
    }
    
    void Update() 
    {
        CheckRankRefresh();
        refreshingDutTime += Time.deltaTime;
        // The finish runs only after the caller has reported completion and more than one second
        // has passed since the release.
        if (refreshingDutTime > 1f && refreshEnd)
        {
            RefreshEndCallBackDelay();
        }
    }

    public void InitScrollViewRefreshData(ScrollviewDragEndCallBack callBack)
    {
        refreshEnd = false;
        refreshingDutTime = 0;
        refreshCallBack = callBack;

        if(null == refreshScrollView)
        {
            FFileLogger.LogError("FUICompetitionMainPanel::InitRankRefreshData() refreshScrollView is null");
            return;
        }

        // Panel and scroll view are read from refreshScrollView's object; without a panel, the
        // recorded clip height and centre stay unset.
        rankPanel = refreshScrollView.GetComponent<UIPanel>();
        if(rankPanel)
        {
            rankPanelHeight = rankPanel.baseClipRegion.w;
            rankPanelCenterY = rankPanel.baseClipRegion.y;
        }

        rankListInitPosY = refreshScrollView.transform.localPosition.y;
        rankSV = refreshScrollView.GetComponent<UIScrollView>();
        if(rankSV)
        {
            // Assigning replaces any existing drag-finished handler rather than adding to it.
            rankSV.onDragFinished = new UIScrollView.OnDragFinished(this.RankDragEndCallBack);
        }

        if (refreshRankGo)
        {
            rankRefreshInitPosX = refreshRankGo.localPosition.x;
            rankRefreshInitPosY = refreshRankGo.localPosition.y;
            rankRefreshInitPosZ = refreshRankGo.localPosition.z;
        }
    }


    public void ResetScrollViewRefreshData()
    {
        // Returns to None and restores the original clip region, without the one-second wait or
        // position reset used after a refresh.
        rankRefreshState = RankRefreshState.None;
        if (rankPanel)
        {
            rankPanel.baseClipRegion = new Vector4(rankPanel.baseClipRegion.x, rankPanelCenterY, rankPanel.baseClipRegion.z, rankPanelHeight);
        }
    }

    //排行榜下拉刷新
    void CheckRankRefresh()
    {
        // The per-frame logic does nothing unless refreshingGo is also set.
        if (null == refreshingGo || null == refreshScrollView)
        {
            return;
        }

        // While refreshing, a list pulled down less than Refresh_Label_Height is put back with
        // ResetPosition, and the indicator keeps following the list.
        if (rankRefreshState == RankRefreshState.Refreshing)
        {
            if (refreshScrollView.transform.localPosition.y > rankListInitPosY - Refresh_Label_Height)
            {
                rankSV.ResetPosition();
            }

            rankListDeltaPosY = rankListInitPosY - refreshScrollView.transform.localPosition.y;
            if (refreshRankGo)
            {
                refreshRankGo.transform.localPosition = new Vector3(rankRefreshInitPosX, rankRefreshInitPosY - rankListDeltaPosY, rankRefreshInitPosZ);
            }
        }
        else
        {
            // Positive when the list is dragged below its starting y; the indicator moves down by
            // the same amount.
            rankListDeltaPosY = rankListInitPosY - refreshScrollView.transform.localPosition.y;
            if (refreshRankGo)
            {
                refreshRankGo.localPosition = new Vector3(rankRefreshInitPosX, rankRefreshInitPosY - rankListDeltaPosY, rankRefreshInitPosZ);
            }

            if (rankListDeltaPosY > Refresh_Rank_Doistance + Refresh_Rank_Doistance_Offset)
            {
                rankRefreshState = RankRefreshState.Wait;
            }
            else if (rankListDeltaPosY < Refresh_Rank_Doistance - Refresh_Rank_Doistance_Offset)
            {
                rankRefreshState = RankRefreshState.None;
            }
        }

        // Each indicator object is shown only in its own state.
        if (xiaLaRefreshGo)
        {
            xiaLaRefreshGo.SetActive(rankRefreshState == RankRefreshState.None);
        }

        if (shiFangRefreshGo)
        {
            shiFangRefreshGo.SetActive(rankRefreshState == RankRefreshState.Wait);
        }

        if (refreshingGo)
        {
            refreshingGo.SetActive(rankRefreshState == RankRefreshState.Refreshing);
        }
    }



    public void RankDragEndCallBack()
    {
        // Only a release in Wait starts a refresh. The clip region loses Refresh_Label_Height from
        // its top: with the defaults, the centre drops 30 and the height drops 60, so the bottom
        // edge stays put.
        if (rankRefreshState == RankRefreshState.Wait)
        {
            refreshingDutTime = 0;
            if (rankPanel)
            {
                rankPanel.baseClipRegion = new Vector4(rankPanel.baseClipRegion.x, rankPanelCenterY - (Refresh_Label_Height / 2), rankPanel.baseClipRegion.z, rankPanelHeight - Refresh_Label_Height);
            }
            rankRefreshState = RankRefreshState.Refreshing;
            refreshCallBack();
        }
    }

    public void RefreshEndCallBack()
    {
        // Completion reported outside the Refreshing state is ignored.
        if (rankRefreshState == RankRefreshState.Refreshing)
        {
            refreshEnd = true;
        }
    }

    private void RefreshEndCallBackDelay()
    {
        // Clears the flags, then resets the scroll view position, restores the original clip
        // region and restricts the content to its bounds again.
        refreshEnd = false;
        refreshingDutTime = 0;
        rankRefreshState = RankRefreshState.None;
        if (rankPanel && rankSV)
        {
            rankSV.ResetPosition();
            rankPanel.baseClipRegion = new Vector4(rankPanel.baseClipRegion.x, rankPanelCenterY, rankPanel.baseClipRegion.z, rankPanelHeight);
            rankSV.RestrictWithinBounds(false);
        }


    }
}
