/*
 * Shows one bounty tier's entry cost and win reward, and starts matchmaking for that tier when its
 * button is clicked. SetInfo stores the config row and fills the labels and icons. The click
 * handler reads that stored row, so SetInfo must run before the button can be clicked. On click
 * the handler checks PVP access, then the remaining daily plays, then the player's entry currency.
 * If all pass, it sets the PVP mode fields and asks FBountyMgr to send the match request.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 赏金赛每档赏金赛item
/// </summary>
public class FBountyItem : MonoBehaviour
{
    /// <summary>
    /// 奖励的赏金
    /// </summary>
    public UILabel awardValue;

    /// <summary>
    /// 奖励的赏金图标
    /// </summary>
    public UISprite awardSprite;

    /// <summary>
    /// 竞猜的筹码
    /// </summary>
    public UILabel costValue;

    /// <summary>
    /// 竞猜筹码图标
    /// </summary>
    public UISprite costSprite;

    /// <summary>
    /// 开始匹配按钮
    /// </summary>
    public GameObject btnItem;

    /// <summary>
    /// 赏金赛配置
    /// </summary>
    private CSBetSoloCfgItem bountyCfg;

	// Use this for initialization
	void Start () {
        // Assigns the click handler rather than adding it, so any earlier onClick delegate on the
        // button is replaced.
        UIEventListener.Get(btnItem).onClick = OnBtnClick;
	}

    public void SetInfo(CSBetSoloCfgItem itemInfo)
    {
        // The row is stored even when it is null; a null row then returns early and leaves the
        // labels and icons showing whatever they held before.
        bountyCfg = itemInfo;
        if (bountyCfg == null)
        {
            return;
        }

        //报名筹码数量
        if (costValue)
        {
            costValue.text = bountyCfg.iApplyResNum.ToString();
        }

        //报名筹码图标
        string costSpriteName = string.Empty;
        // Type 2 maps to the diamond icon and type 1 to the gold icon; any other type clears the
        // sprite name, so no icon shows.
        switch (bountyCfg.iApplyResType)
        {
            case 2:  //钻石
                costSpriteName = "T_Icon_Diamond_01";
                break;
            case 1:  //金币
                costSpriteName = "T_Icon_Gold_01";
                break;
            default:
                costSpriteName = string.Empty;
                break;
        }
        if (costSprite)
        {
            costSprite.spriteName = costSpriteName;
            costSprite.MakePixelPerfect();
        }

        //奖励数量
        if (awardValue)
        {
            awardValue.text = bountyCfg.iWinAwardNum.ToString();
        }

        //奖励道具图标
        string awardSpriteName = string.Empty;
        // The reward icon uses the same type-to-sprite mapping as the entry cost icon.
        switch (bountyCfg.iWinAwardType)
        {
            case 2:  //钻石
                awardSpriteName = "T_Icon_Diamond_01";
                break;
            case 1:  //金币
                awardSpriteName = "T_Icon_Gold_01";
                break;
            default:
                awardSpriteName = string.Empty;
                break;
        }
        if (awardSprite)
        {
            awardSprite.spriteName = awardSpriteName;
            awardSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 点击item
    /// </summary>
    /// <param name="go"></param>
    public void OnBtnClick(GameObject go)
    {
        //是否在禁用列表中
        FSysAccessController.AccessState accessState = FSysAccessController.Instance.CheckAccessState(
            FSysAccessController.SystemType.TYPE_GameMode_PVP);
        if (accessState == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2f, 0f, 0f);
            return;
        }

        //每日比赛次数
        int remainTimesToday = bountyCfg.iDayBetTimes;
        // Remaining plays are the daily limit minus today's count from the cached detail entry;
        // with no cached entry the full limit is assumed. For example, a limit of 5 with
        // iTodayTimes 5 gives 0, which shows the no-times tip and stops.
        if (FBountyMgr.Instance.bountyDetailDic.ContainsKey(bountyCfg.iBetId))
        {
            remainTimesToday -= FBountyMgr.Instance.bountyDetailDic[bountyCfg.iBetId].iTodayTimes;
        }
        if (remainTimesToday <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_No_Enough_Times), 2f, 0f, 0f);
            return;
        }

        //报名货币是否足够
        switch (bountyCfg.iApplyResType)
        {
            // Only the two listed resource types are checked; any other entry type skips the
            // balance check and goes on to matching.
            case (int)ResType.RES_TYPE_CRYSTAL:  //钻石
                if (FGlobalPlayerData.Instance.Diamond < bountyCfg.iApplyResNum)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_Gem_Is_Not_Enough), 2f, 0f, 0f);
                    return;
                }
                break;
            case (int)ResType.RES_TYPE_GOLD:  //金币
                if (FGlobalPlayerData.Instance.Gold < bountyCfg.iApplyResNum)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_Gold_Is_Not_Enough), 2f, 0f, 0f);
                    return;
                }
                break;
            default:
                break;
        }

        //设置模式
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.PVPMST_COMPETITEION;
        FPVPManger.Instance.roomType = RoomType.pvp_ready;

        //请求匹配
        FBountyMgr.Instance.needForceGetDetail = true;
        FBountyMgr.Instance.HandleBountyMatchReq(bountyCfg.iBetId);
    }
}
