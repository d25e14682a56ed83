/*
 * Fills one row of a round's ranking. The zero-based index picks a medal or a rank number. The row
 * shows the player name, then either a score or an in-progress label. The avatar is loaded from
 * the role ID and picture string.
 */
using UnityEngine;
using System;
using protocol;

public class FChlgSDRankingItem : MonoBehaviour {
    public GameObject rankingOne;
    public GameObject rankingTwo;
    public GameObject rankingThree;
    public UILabel rankingNum;
    public UILabel playerName;
    public UILabel playerScore;
    public UITexture playerIcon;

    public void SetData(MttResultItem info, Int32 index,CSMttRoundInfo curSession)
    {

        rankingOne.SetActive(index == 0);
        rankingTwo.SetActive(index == 1);
        rankingThree.SetActive(index == 2);


        if (index>2)
        {
            rankingNum.text = (index + 1).ToString();
            rankingNum.gameObject.SetActive(true);
        }
        else
        {
            rankingNum.gameObject.SetActive(false);
        }

        //还在游戏中
        bool bMatch = true;//是否还在游戏阶段
        playerName.text = FTableMgr.BytesToString(ref info.szPlayerName);
        // A score is shown only for states 6 to 8, and only while the round is null or has
        // chHasStarted at 0. Every other case leaves bMatch true and shows the in-progress text.
        if (info.iMttState>5 && info.iMttState < 9)//阵亡状态
        {
            if (curSession == null || curSession.chHasStarted == 0)
            {
                playerScore.text = info.iMttScore.ToString();
                bMatch = false;
            }
        }

        if (bMatch)
        {
            playerScore.text = FTableMgr.Instance.GetPopMsgStr(312);
        }
        
        MSDKUserMgr.Instance.AddInForAndLoadIcon(info.ullRoleID.ToString(), false, null, null,FTableMgr.BytesToString(ref info.szPicture), playerIcon);
    }
}
