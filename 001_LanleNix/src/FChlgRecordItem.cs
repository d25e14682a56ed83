/*
 * Fills one row of the challenge history list from an MttHistory: name, rank, score, finish time
 * and award. The history type decides whether the award shows as gold or diamonds. The
 * challenge-coin block moves depending on whether the main award block is visible.
 */
using UnityEngine;
using System;
using protocol;

public class FChlgRecordItem : MonoBehaviour {
    public UISprite sessionType;
    public UILabel sessionName;
    public UILabel rankingNum;
    public UILabel score;
    public UILabel time;
    public UISprite awardType;
    public UILabel awardValue;
    public UILabel awardChlg;

    public void SetData(MttHistory info)
    {
        if(info == null)
        {
            return;
        }
        //场次名称
        sessionName.text = FTableMgr.BytesToString(ref info.szMatchName);
        //排名
        rankingNum.text = string.Format(FTableMgr.Instance.GetPopMsgStr(311), info.iRank);
        //积分
        score.text = info.iScore.ToString();

        //时间
        DateTime dt = DateTime.MinValue;
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        // dwTime counts seconds from the 1970 epoch start. For example, 86400 lands one day after
        // it.
        dt = dtStart.AddSeconds(info.dwTime);
        time.text = dt.ToString("yyyy.MM.dd HH:mm");


        //钻石或金币

        if (info.iType == 1 || info.iType == 2)
        {
            // Types 1 and 2 show the money count with the gold icon, and any other type shows
            // diamonds. A count of zero hides the award block.
            awardValue.text = info.stAward.iMoneyNum.ToString();
            awardType.spriteName = "T_Icon_Gold_01_50x40";
            awardValue.transform.parent.gameObject.SetActive(info.stAward.iMoneyNum > 0);
        }
        else
        {
            awardValue.text = info.stAward.iDiamondNum.ToString();
            awardType.spriteName = "T_Icon_Diamond_01";
            awardValue.transform.parent.gameObject.SetActive(info.stAward.iDiamondNum > 0);
		}
        // The session icon reuses whichever award icon was just chosen.
        sessionType.spriteName = awardType.spriteName;
        //挑战币
        awardChlg.text = info.stAward.iChlgCoinNum.ToString();
        // When the award block is hidden, the challenge-coin block takes its place. Otherwise it
        // sits at the fixed offset (5, 5).
        if (awardValue.transform.parent.gameObject.activeSelf)
        {
            awardChlg.transform.parent.localPosition = new Vector3(5f, 5f);
        }
        else {
            awardChlg.transform.parent.localPosition = awardValue.transform.parent.localPosition;
        }
    }
}
