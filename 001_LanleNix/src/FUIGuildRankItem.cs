/*
 * Fills one row of a guild ranking list from the summary info looked up by guild id and rank type.
 * Ranks 1 to 3 show a crown sprite, and lower ranks show a number. The rank type stored by SetData
 * decides, through RefreshByRankType, which of three score labels stays visible. The captain's
 * role id is kept so that RefreshCaptionIcon can reload the leader icon later without the row
 * data.
 */
using UnityEngine;
using protocol;

public class FUIGuildRankItem : MonoBehaviour
{
    public UITexture TextureIcon;
    public UILabel LabelIndex;
    public UISprite ObjectMC1;
    
    public UILabel LabelName;
    public UILabel LabelActivity;
    public UILabel LabelPKScore;
    public UILabel LabelFreemoveScore;
    
    public UISprite SpriteLevel;
    public UILabel LabelLevel;
    public UILabel LabelMemberCount;
    public UILabel LabelLeaderName;
    
    public UITexture TexureLeaderIcon;
    /// <summary>
    /// Captain id from the last successful SetData; 0 makes RefreshCaptionIcon do nothing.
    /// </summary>
    private ulong ullCaptainRoleID;
    
    /// <summary>
    /// Stored before the lookup so the lookup and RefreshByRankType use the same rank type.
    /// </summary>
    private GuildRankType rankType = GuildRankType.GUILD_RANK;

    public void SetData(ulong guildID, int index,GuildRankType rankType = GuildRankType.GUILD_RANK)
    {
        this.rankType = rankType;
        
        FGuildSummaryInfo data = FGuildManager.Instance.GetRankGuildInfo(guildID, this.rankType);
        if (data == null)
        {
            FFileLogger.LogError("[FUIGuildRankItem]:SetData Guild=" + guildID + " is not exist");
            // A missing record hides the row and leaves the previous captain id in place.
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        if (TextureIcon)
        {
            FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(data.nIconIndex));
        }

        // index is zero-based: indexes 0, 1 and 2 pick crown sprites ending in 01, 02 and 03, and
        // index 3 shows the label "4".
        if (index < 3)
        {
            if (ObjectMC1)
            {
                ObjectMC1.spriteName = "Icon_Crown_0" + (index + 1);
                ObjectMC1.gameObject.SetActive(true);
            }
            if (LabelIndex)
            {
                LabelIndex.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ObjectMC1)
            {
                ObjectMC1.gameObject.SetActive(false);
            }
            if (LabelIndex)
            {
                LabelIndex.text = (index + 1).ToString();
                LabelIndex.gameObject.SetActive(true);
            }
        }

        if (LabelName)
        {
            LabelName.text = data.strName;
        }

        if (LabelActivity)
        {
            // The text templates for activity and member count come from the pop message table and
            // are filled with the guild's numbers.
            LabelActivity.text = string.Format(FTableMgr.Instance.GetPopMsgStr(676) , data.nActivity);
        }
        if(LabelPKScore)
        {
            LabelPKScore.text = data.iPvpScore.ToString();
        }
        if (LabelFreemoveScore)
        {
            LabelFreemoveScore.text = data.iFreeMovePvpScore.ToString();
        }
        
        // Runs after all three score labels are filled, and leaves visible only the label for the
        // current rank type.
        RefreshByRankType();
        
        if (LabelLevel)
        {
            LabelLevel.text= FGuildManager.getGuildLevelTypeName(data.nLevel);
        }
        
        if (SpriteLevel)
        {
            SpriteLevel.spriteName = FGuildManager.getGuildLevelTypeIcon(data.nLevel);
        }
        
        if (LabelMemberCount)
        {
            LabelMemberCount.text = string.Format(FTableMgr.Instance.GetPopMsgStr(677), data.nMemberCount, data.nMaxMemberNum);
        }

        if (LabelLeaderName)
        {
            LabelLeaderName.text = data.strCaptainName;
        }
    
        ullCaptainRoleID = data.ullCaptainRoleID;
        
        if (TexureLeaderIcon && FGlobalPlayerData.Instance != null)
        {
            FGlobalPlayerData.Instance.GetIconByRoleId(data.ullCaptainRoleID, TexureLeaderIcon , data.headImageUrl);
        }

    }

    public void RefreshCaptionIcon()
    {
        if (TexureLeaderIcon == null)
        {
            return;
        }
        
        if(ullCaptainRoleID != 0 && FGlobalPlayerData.Instance != null)
        {
            // An empty head image url is passed here, whereas SetData passes the guild's
            // headImageUrl.
            FGlobalPlayerData.Instance.GetIconByRoleId(ullCaptainRoleID, TexureLeaderIcon , string.Empty);
        }
    }
    
    
    private void RefreshByRankType()
    {
        // All three labels are hidden first, so a rank type other than the three listed leaves
        // none visible.
        if(LabelActivity)
        {
            LabelActivity.gameObject.SetActive(false);
        }
        if(LabelPKScore)
        {
            LabelPKScore.gameObject.SetActive(false);
        }
        if(LabelFreemoveScore)
        {
            LabelFreemoveScore.gameObject.SetActive(false);
        }
        if(rankType == GuildRankType.GUILD_RANK)
        {
            if(LabelActivity)
            {
                LabelActivity.gameObject.SetActive(true);
            }
        }
        else if( rankType == GuildRankType.GUILDDEFTIME_RANK)
        {
            if(LabelPKScore)
            {
                LabelPKScore.gameObject.SetActive(true);
            }
        }
        else if( rankType == GuildRankType.GUILDPKMATCH_RANK )
        {
            if(LabelFreemoveScore)
            {
                LabelFreemoveScore.gameObject.SetActive(true);
            }
        }
        
        
    }
}
