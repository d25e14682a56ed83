/*
 * Shows one activity entry. The type text is picked from the pop-message table by actType, and
 * iCon1 gives the match count. The reward shows diamonds if there are any, otherwise gold. With
 * neither, it hides the award texts and shows awardGo instead.
 */
using protocol;
using tsf4g_tdr_csharp;
using UnityEngine;

public class FPVPIDIPItem : MonoBehaviour
{
    private const string Join_Sprite_Name = "canyu";
    private const string Win_Sprite_Name = "T_BG_share_04_01";
    private const string Gold_Sprite_Name = "T_bg_jifen_gold";
    private const string Gem_Sprite_Name = "T_bg_jifen_Diamond";

    [Tooltip("活动要求比赛场次")]
    public UILabel matchNumLabel;
    public UILabel goldNum;
    public UILabel gemNum;
    [Tooltip("奖励类型")]
    public UILabel awardTypeLabel;
    [Tooltip("活动类型")]
    public UILabel activityTypeLabel;

    public UILabel matchType;

    public GameObject awardGo;

    public void SetData(ActivityArgInfo info, WFActivityType actType)
    {
        if (activityTypeLabel)
        {
            activityTypeLabel.text = actType == WFActivityType.WF_EVT_PVP_NEW_MODE_QUEST ? FTableMgr.Instance.GetPopMsgStr(778) : FTableMgr.Instance.GetPopMsgStr(655);
        }

        if (matchNumLabel)
        {
            matchNumLabel.text = info.iCon1.ToString();
        }

        // Diamonds win over gold. With 50 diamonds and 100 gold, only gemNum shows and
        // awardTypeLabel uses the diamond text. With 0 and 0, both amounts and awardTypeLabel hide
        // and awardGo shows.
        int nCaiFu = info.iDiamond;
        int nGold = info.iMoney;

        if (gemNum)
        {
            gemNum.text = nCaiFu.ToString();
            gemNum.gameObject.SetActive(nCaiFu > 0);
        }
        if (goldNum)
        {
            goldNum.text = nGold.ToString();
            goldNum.gameObject.SetActive(nGold > 0 && nCaiFu <=0);
        }

        if (awardTypeLabel)
        {
            awardTypeLabel.gameObject.SetActive(nCaiFu > 0 || nGold > 0);
            // With no diamonds this picks the non-diamond text, even when the label itself was
            // just hidden because gold is also zero.
            awardTypeLabel.text = info.iDiamond > 0 ? FTableMgr.Instance.GetPopMsgStr(776) : FTableMgr.Instance.GetPopMsgStr(777);
        }

        if (awardGo)
        {
            awardGo.SetActive(nCaiFu <= 0 && nGold <= 0);
        }
    }
}
