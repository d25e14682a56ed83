/*
 * Fills one row of the guild's member score list from GetRankGuildMemberInfo. It shows the
 * zero-based rankIndex plus one (0 shows as 1), the name, and the PK or free-move score chosen by
 * the rankType argument. An unknown member leaves the row untouched, and other rank types leave
 * the score label as it was.
 */
using UnityEngine;
using protocol;

public class FUIGuildDialogsRankSelfItem : MonoBehaviour
{
    public UILabel LabelRank;
    public UILabel LabelGameName;
    public UILabel LabelScore;

    private GuildRankType rankType = GuildRankType.GRT_PK;

    public void SetData(ulong ullRoleID, GuildRankType rankType =GuildRankType.GRT_PK)
    {
        FGuildMemberInfo data = FGuildManager.Instance.GetRankGuildMemberInfo(ullRoleID, rankType);
        if (data == null)
        {
            return;
        }

        if (LabelRank)
        {
            LabelRank.text = (data.rankIndex + 1).ToString();
        }

        if (LabelGameName)
        {
            LabelGameName.text = data.strName;
        }

        if (LabelScore)
        {
            if(rankType == GuildRankType.GRT_PK)
            {
                LabelScore.text = data.pvpRankScore.ToString();
            }
            else if(rankType == GuildRankType.GRT_FREEMOVE)
            {
                LabelScore.text = data.freeMoveRankScore.ToString();
            }

        }
    }
}
