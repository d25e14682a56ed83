/*
 * Displays one grade of guild liveness gift: the required liveness, the first configured award,
 * and one of three states taken from FGuildManager. RefreshData derives the state each time from
 * the claimed flag for the grade and from the player's daily activity against node.iLiveness, then
 * toggles the mask and the status label. Clicking the award asks the manager to claim the grade.
 * Clicking the mask only shows a tip while the gift is neither claimed nor reached.
 */
using UnityEngine;
using protocol;

public class FUIGuildGiftItem : MonoBehaviour
{
    public FUIItem item;
    public UILabel activityLabel;
    public UILabel getLabel;
    public GameObject maskBg;
    public GameObject getMark;

    private GuildLivenessGiftCfgNode node;
    private bool isGet = false;
    /// <summary>
    /// One-based; FUIGuildGiftPanel passes its array index plus one.
    /// </summary>
    private int grade;      //奖励档次

    void Awake()
    {
        if (item != null)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickGetGift;
        }
        if (maskBg != null)
        {
            UIEventListener.Get(maskBg).onClick = OnClickMask;
        }
    }

    void Start()
    {

    }

    public void SetData(GuildLivenessGiftCfgNode cfgNode,int grade)
    {
        if (cfgNode == null)
        {
            return;
        }
        this.node = cfgNode;
        this.grade = grade;
        RefreshData();
    }

    public void RefreshData()
    {
        // Nothing is drawn until SetData has supplied a configuration node.
        if (node == null)
        {
            return;
        }
        isGet = FGuildManager.Instance.GetGiftGradeGetState(grade);
        if (activityLabel)
        {
            activityLabel.text = string.Format("{0}{1}", node.iLiveness, FTableMgr.Instance.GetPopMsgStr(920));
        }
        if (node.iAwardCount > 0 && item != null)
        {
            if (node.astAwards != null && node.astAwards.Length > 0)
            {
                if (node.astAwards[0] != null)
                {
                    // Only the first award of the node is shown, even when iAwardCount is larger.
                    item.SetData(node.astAwards[0].iResID, node.astAwards[0].iRevID, node.astAwards[0].iNum);
                }
            }
        }
        if (getMark)
        {
            getMark.SetActive(isGet);
        }
        // Claimed: the mask stays on and the status label shows message 700487.
        if (isGet)
        {
            if (maskBg)
            {
                maskBg.SetActive(true);
            }
            if (getLabel)
            {
                getLabel.gameObject.SetActive(true);
                getLabel.text = FTableMgr.Instance.GetPopMsgStr(700487);
            }
        }
        else
        {
            // Not claimed but activity at or above the threshold: the mask is hidden and the label
            // shows message 700486; below the threshold the mask is on and the label is hidden.
            if (FGuildManager.Instance.GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid) >= node.iLiveness)
            {
                if (maskBg)
                {
                    maskBg.SetActive(false);
                }
                if (getLabel)
                {
                    getLabel.gameObject.SetActive(true);
                    getLabel.text = FTableMgr.Instance.GetPopMsgStr(700486);
                }
            }
            else
            {
                if (maskBg)
                {
                    maskBg.SetActive(true);
                }
                if (getLabel)
                {
                    getLabel.gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnClickGetGift(GameObject obj)
    {
        // Sends the one-based grade; this method itself does not check isGet or activity.
        FGuildManager.Instance.HandleGetGiftReq(grade);
    }

    public void OnClickMask(GameObject obj)
    {
        if (!isGet && FGuildManager.Instance.GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid) < node.iLiveness)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700497), 2.0f);
        }
    }
}
