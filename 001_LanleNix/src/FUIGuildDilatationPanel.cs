/*
 * Previews and buys guild member capacity with one or ten expansion cards. RefreshPanel shows the
 * current maximum and the maximum after each choice, capped at Global_MembetNum_Limit. The two
 * confirm methods check the limit and the count of item 3184, then send HandleGuildDilatationReq.
 * Each send starts a two-second cooldown that Update counts down; further requests are ignored
 * until it ends.
 */
using UnityEngine;

public class FUIGuildDilatationPanel : MonoBehaviour
{
    public UILabel tenNow;
    public UILabel tenLater;
    public UILabel oneNow;
    public UILabel oneLater;

    private bool isCD = false;
    private float interCdTime = 0.0f;
    private float CDTime = 2.0f;

    public void Show()
    {
        gameObject.SetActive(true);
        RefreshPanel();
    }

    void Update()
    {
        if (isCD)
        {
            interCdTime += UnityEngine.Time.deltaTime;
            if (interCdTime >= CDTime)
            {
                interCdTime = 0;
                isCD = false;
            }
        }
    }

    /// <summary>
    /// Returns false without touching the labels when the panel is inactive or the guild detail is
    /// missing. For example, with a maximum of 50 and 5 per card, one card previews 55 and ten
    /// preview 100, each lowered to the limit if it would go past it.
    /// </summary>
    public bool RefreshPanel()
    {
        if(!this.gameObject.activeSelf)
        {
            return false;
        }
        FGuildSummaryInfo selfGuild = FGuildManager.Instance.mSelfGuildDetailInfo;
        if(selfGuild == null)
        {
            return false;
        }

        if(tenNow)
        {
            tenNow.text = selfGuild.nMaxMemberNum.ToString();
        }
        if(oneNow)
        {
            oneNow.text = selfGuild.nMaxMemberNum.ToString();
        }

        int oneMax = selfGuild.nMaxMemberNum + 1 * FGuildManager.Global_DilatationNum_PerCard;
        int tenMax = selfGuild.nMaxMemberNum + 10 * FGuildManager.Global_DilatationNum_PerCard;

        if (tenMax > FGuildManager.Global_MembetNum_Limit)
        {
            tenMax = FGuildManager.Global_MembetNum_Limit;
        }
        if (oneMax > FGuildManager.Global_MembetNum_Limit)
        {
            oneMax = FGuildManager.Global_MembetNum_Limit;
        }

        if(tenLater)
        {
            tenLater.text = tenMax.ToString();
        }
        if (oneLater)
        {
            oneLater.text = oneMax.ToString();
        }

        return true;
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    private void BeginCD()
    {
        isCD = true;
        interCdTime = 0;
    }

    /// <summary>
    /// Unlike the preview, which clamps, this refuses outright when one card would take the maximum
    /// past the limit. With no card in storage, a yes/no popup offers the shop instead. The
    /// cooldown starts only after a request is sent.
    /// </summary>
    public void EnsureChangeOne()
    {
        if (isCD)
        { 
            return; 
        }

        if (FGuildManager.Instance)
        {
            FGuildSummaryInfo selfGuild = FGuildManager.Instance.mSelfGuildDetailInfo;
            if(selfGuild != null && selfGuild.nMaxMemberNum+1 * FGuildManager.Global_DilatationNum_PerCard > FGuildManager.Global_MembetNum_Limit)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700475), 2.0f, 0, 0);
                return;
            }
            if (StorageModule.Instance.GetItemCount(3184) <= 0)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700427),POPMSG_TYPE.OK_NO,string.Empty, OnCheckIsBuy, null);
                return;
            }

            FGuildManager.Instance.HandleGuildDilatationReq(1);
            BeginCD();
        }
    }

    public void EnsureChangeTen()
    {
        if (isCD)
        {
            return;
        }

        if (FGuildManager.Instance)
        {
            FGuildSummaryInfo selfGuild = FGuildManager.Instance.mSelfGuildDetailInfo;
            if (selfGuild != null && selfGuild.nMaxMemberNum + 10 * FGuildManager.Global_DilatationNum_PerCard > FGuildManager.Global_MembetNum_Limit)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700475), 2.0f, 0, 0);
                return;
            }
            // The ten-card request needs ten cards; holding fewer than ten offers the shop, even
            // if some are held.
            if(StorageModule.Instance.GetItemCount(3184) < 10)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700427), POPMSG_TYPE.OK_NO, string.Empty, OnCheckIsBuy, null);
                return;
            }

            FGuildManager.Instance.HandleGuildDilatationReq(10);
            BeginCD();
        }
    }

    /// <summary>
    /// On yes, replaces the current state with the shop opened on its PropConsum tab.
    /// </summary>
    private void OnCheckIsBuy(bool isTrue)
    {
        if(isTrue)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
        }
    }
}
