/*
 * Fills a match-record popup from one PvpSingleBattleInfo: it totals each team's kills, picks the
 * result icon, and gives each roster slot either a player entry or an empty placeholder. Player
 * slots are FUIPVPMatchRecordPlayerItem components, and their UpdateInfo fills in each player's
 * details.
 */
using UnityEngine;

public class FUIPVPMatchRecordPanel : MonoBehaviour {
    public UILabel blueKillLabel;
    public UILabel redKillLabel;
    public UISprite winorlostSprite;//胜利or失败标志

    public FUIPVPMatchRecordPlayerItem[] bluePlayerItemList;
    public FUIPVPMatchRecordPlayerItem[] redPlayerItemList;

    /// <summary>
    /// Only the first iCountA entries of astTeamA and the first iCountB entries of astTeamB are
    /// read. A null record leaves every widget as it was.
    /// </summary>
    public void UpdateInfo(protocol.PvpSingleBattleInfo battleRecordInfo)
    {
        if (battleRecordInfo == null)
        {
            return;
        }
        if (blueKillLabel != null)
        {
            int blueKill = 0;
            // Sums iKillCnt over the team's filled entries; with an iCountA of 0 the label shows
            // "0".
            for (int i = 0; i < battleRecordInfo.iCountA;i++ )
            {
                blueKill += battleRecordInfo.astTeamA[i].iKillCnt;
            }
            blueKillLabel.text = blueKill.ToString();
        }
        if (redKillLabel != null)
        {
            int redKill = 0;
            for (int i = 0; i < battleRecordInfo.iCountB; i++)
            {
                redKill += battleRecordInfo.astTeamB[i].iKillCnt;
            }
            redKillLabel.text = redKill.ToString();
        }

        if (winorlostSprite != null)
        {
            // A chReason above zero selects the first record icon; zero or below selects the
            // second.
            if (battleRecordInfo.chReason > 0)
            {
                winorlostSprite.spriteName = "T_icon_pvpjilu_01";
            }
            else
            {
                winorlostSprite.spriteName = "T_icon_pvpjilu_02";
            }
        }

        // Slots at or past the team count show nullPlayerObject. For example, with an iCountA of 3
        // and five slots, slots 0 to 2 get players and slots 3 and 4 get placeholders.
        for (int bluelop = 0; bluelop < bluePlayerItemList.Length; bluelop++ )
        {
            if (battleRecordInfo.iCountA <= bluelop)
            {
                bluePlayerItemList[bluelop].playerPartObject.SetActive(false);
                bluePlayerItemList[bluelop].nullPlayerObject.SetActive(true);
            }
            else
            {
                bluePlayerItemList[bluelop].playerPartObject.SetActive(true);
                bluePlayerItemList[bluelop].nullPlayerObject.SetActive(false);
                bluePlayerItemList[bluelop].UpdateInfo(battleRecordInfo.astTeamA[bluelop]);
            }
        }

        for (int redlop = 0; redlop < redPlayerItemList.Length; redlop++)
        {
            if (battleRecordInfo.iCountB <= redlop)
            {
                redPlayerItemList[redlop].playerPartObject.SetActive(false);
                redPlayerItemList[redlop].nullPlayerObject.SetActive(true);
            }
            else
            {
                redPlayerItemList[redlop].playerPartObject.SetActive(true);
                redPlayerItemList[redlop].nullPlayerObject.SetActive(false);
                redPlayerItemList[redlop].UpdateInfo(battleRecordInfo.astTeamB[redlop]);
            }
        }
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
