/*
 * Fills a match-result panel from the PVP result manager: ladder level with its experience change,
 * the currency change, and military rank with its experience change. The ladder and currency parts
 * read either the normal PVP fields or the free-move fields, chosen by isFreeMoveMode, while the
 * military rank part is the same in both modes. Each label is skipped when null, but the arrow
 * objects are used without checks. Every UpdateInfo call hides the arrows before deciding which to
 * show.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FPVPUIPlayerResultInfo : MonoBehaviour
{
    public UILabel CurRankTxt;

    public UILabel ChangedRankTxt;

    public GameObject RankArrowUpObejct;

    public GameObject RankArrowDonwObject;

    public UILabel junxianTxt;

    public UILabel junxianExpChangeTxt;

    public GameObject MilitaryArrowUpObject;

    public UILabel pvpmoneychange;

    private void Start()
    {
    }

    public void UpdateInfo()
    {
        global::FPVPResultManger resultMgr = global::FPVPManger.Instance.ResultMgr;
        if (!global::FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if (this.CurRankTxt != null)
            {
                // Shows the level name followed by a colon, and ChangedRankTxt carries the change
                // figure beside it.
                this.CurRankTxt.text = global::FPVPResultManger.GetLadderString(resultMgr.BaseData.iPVPLadderLevel) + ":";
            }
            tdrStruct.ResPvpRankCfg resPvpRankCfg = global::FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(resultMgr.BaseData.iPVPLadderLevel);
            // Both arrows are hidden first, so only the branch taken below turns one on, and none
            // shows when the capped message is used.
            this.RankArrowDonwObject.SetActive(false);
            this.RankArrowUpObejct.SetActive(false);
            if (this.ChangedRankTxt != null)
            {
                if (0 <= resultMgr.ladderExpChanged)
                {
                    // Inside the outer check this can only hold when the change is exactly zero.
                    // So a zero gain on a win with today's ladder cap reached shows pop message
                    // 564, while a zero change after a loss shows "0" with the up arrow.
                    if (0 >= resultMgr.ladderExpChanged && resultMgr.IsTodayLadderMax() && resultMgr.IsNowWin)
                    {
                        this.ChangedRankTxt.text = global::FTableMgr.Instance.GetPopMsgStr(564);
                    }
                    else
                    {
                        this.RankArrowUpObejct.SetActive(true);
                        this.ChangedRankTxt.text = resultMgr.ladderExpChanged.ToString();
                    }
                }
                else
                {
                    this.RankArrowDonwObject.SetActive(true);
                    // Negative changes are wrapped in color tags, so a change of -12 is shown as a
                    // red "-12" next to the down arrow.
                    this.ChangedRankTxt.text = "[ff0000]" + resultMgr.ladderExpChanged.ToString() + "[-]";
                }
            }
            if (this.pvpmoneychange != null)
            {
                // The message replaces the number only when money is full and nothing was gained.
                // A positive change still shows its number even when money is full.
                if (true == global::FPVPManger.Instance.ResultMgr.IsPvpMoneyFull() && resultMgr.moneyChange <= 0)
                {
                    this.pvpmoneychange.text = global::FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    this.pvpmoneychange.text = resultMgr.moneyChange.ToString();
                }
            }
        }
        else
        {
            // This free-move branch follows the same steps as the normal branch, but uses the
            // free-move ladder level, the free-move daily cap check and the free-move money-full
            // check.
            if (this.CurRankTxt != null)
            {
                this.CurRankTxt.text = global::FPVPResultManger.GetLadderString(resultMgr.BaseData.iFreeMoveLadderLevel) + ":";
            }
            tdrStruct.ResPvpRankCfg resPvpRankCfg2 = global::FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(resultMgr.BaseData.iFreeMoveLadderLevel);
            this.RankArrowDonwObject.SetActive(false);
            this.RankArrowUpObejct.SetActive(false);
            if (this.ChangedRankTxt != null)
            {
                if (0 <= resultMgr.ladderExpChanged)
                {
                    if (0 >= resultMgr.ladderExpChanged && resultMgr.IsTodayFreeMoveLadderMax() && resultMgr.IsNowWin)
                    {
                        this.ChangedRankTxt.text = global::FTableMgr.Instance.GetPopMsgStr(564);
                    }
                    else
                    {
                        this.RankArrowUpObejct.SetActive(true);
                        this.ChangedRankTxt.text = resultMgr.ladderExpChanged.ToString();
                    }
                }
                else
                {
                    this.RankArrowDonwObject.SetActive(true);
                    this.ChangedRankTxt.text = "[ff0000]" + resultMgr.ladderExpChanged.ToString() + "[-]";
                }
            }
            if (this.pvpmoneychange != null)
            {
                if (true == global::FPVPManger.Instance.ResultMgr.IsFreePvpMoneyFull() && resultMgr.moneyChange <= 0)
                {
                    this.pvpmoneychange.text = global::FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    this.pvpmoneychange.text = resultMgr.moneyChange.ToString();
                }
            }
        }
        if (this.junxianTxt != null)
        {
            this.junxianTxt.text = global::FPVPResultManger.GetRankString(resultMgr.BaseData.iMilitaryRankLevel) + ":";
        }
        // Military rank has only an up arrow. It is shown for every value that is not replaced by
        // the message, including negative numbers.
        this.MilitaryArrowUpObject.SetActive(false);
        if (this.junxianExpChangeTxt != null)
        {
            // Unlike the ladder part there is no split by sign: any zero-or-less change on a win
            // with today's military cap reached shows message 564, and anything else is printed as
            // a plain number.
            if (0 >= resultMgr.militaryRankExpChanged && resultMgr.IsTodayMilitaryMax() && resultMgr.IsNowWin)
            {
                this.junxianExpChangeTxt.text = global::FTableMgr.Instance.GetPopMsgStr(564);
            }
            else
            {
                this.MilitaryArrowUpObject.SetActive(true);
                this.junxianExpChangeTxt.text = resultMgr.militaryRankExpChanged.ToString();
            }
        }
    }
}
