/*
 * Fills one row of the competition award list in one of three ways: from a rank-range award entry,
 * from a grade award entry, or as a text-only header. Each overload shades alternate rows and
 * writes the row label. The two award overloads put each award into a reward slot in order and
 * hide spare slots. When the title system is enabled, they also place a title into one slot.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FCompetitionAwardItem : MonoBehaviour
{
    public UILabel rankLabel;
    public GameObject upGo;
    public FUIItem[] awradItemList;

    public string LMGodAward_Title_1 = "LmGodAwardTitle1";
    public string LMGodAward_Title_2 = "LmGodAwardTitle2";
    public string LMGodAward_Title_3 = "LmGodAwardTitle3";
    public string LMGodAward_Title_4 = "LmGodAwardTitle4";
    public string LMGodAward_Title_5 = "LmGodAwardTitle5";
    public string LMGodAward_Title_6 = "LmGodAwardTitle6";

    /// <summary>
    /// Channels are 0-255 values divided by 255 because Unity colors use a 0 to 1 range; award rows
    /// use this color while header rows use white.
    /// </summary>
    public Color Rank_Label_Color = new Color(98f / 255f, 124f / 255f, 159f / 255f, 255f / 255f);

    /// <summary>
    /// A null entry returns at once, so a reused row keeps whatever it showed before.
    /// </summary>
    public void SetItemInfo(LmGodAwardCfgItem godAward, int index)
    {
        if (godAward == null)
        {
            return;
        }

        if (upGo)
        {
            // Even indices show the marker and odd ones hide it, which gives alternating row
            // shading.
            upGo.SetActive(index % 2 == 0);
        }

        if (rankLabel)
        {
            // A single rank uses the one-argument text, for example ranks 1 to 1 show rank 1; a
            // span such as 4 to 10 uses the range text with both ends.
            rankLabel.text = godAward.iRankBegin == godAward.iRankEnd ? string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Rank_Tips_ID), godAward.iRankBegin) :
                string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Rank_Zone_Tips_ID), godAward.iRankBegin, godAward.iRankEnd);
            rankLabel.color = Rank_Label_Color;
        }

        // Slot i gets award i and slots past the award count are hidden: with 4 slots and 2
        // awards, slots 0 and 1 are filled and 2 and 3 are hidden.
        for (int nItem = 0; nItem < awradItemList.Length; nItem++)
        {
            if (nItem < godAward.astAwards.Length)
            {
                awradItemList[nItem].SetData(godAward.astAwards[nItem].iID, godAward.astAwards[nItem].iRevID, godAward.astAwards[nItem].iNum);
            }
            else
            {
                awradItemList[nItem].gameObject.SetActive(false);
            }
        }

        // The title goes into the slot after the last award, or into the last slot when the awards
        // fill every slot: 4 slots with 2 awards gives 2, and 4 slots with 6 awards gives 3.
        int maxIndex = godAward.astAwards.Length >= awradItemList.Length ? awradItemList.Length-1 : godAward.astAwards.Length;

        if (FTitleManager.Instance.IsEnabelTitleSystem())
        {
            awradItemList[maxIndex].SetDataTitle(godAward.iTitle);
        }

    }

    public void SetItemInfo(LmGradAwardCfgItem goradeAward, int index)
    {
        if (goradeAward == null)
        {
            return;
        }

        if (upGo)
        {
            upGo.SetActive(index % 2 == 0);
        }
        // The grade row takes its label from the level record; an unknown grade leaves the row
        // unchanged apart from the shading.
        ResLmLevelConfig lmLevelConfig = FTableMgr.Instance.resLMLevelCfg.FindRecord(goradeAward.iGrade);
        if (lmLevelConfig == null) return;

        if (rankLabel)
        {
            rankLabel.text = FTableMgr.BytesToString(ref lmLevelConfig.szName);
            rankLabel.color = Rank_Label_Color;
        }

        for (int nItem = 0; nItem < awradItemList.Length; nItem++)
        {
            if (nItem < goradeAward.astAwards.Length)
            {
                awradItemList[nItem].SetData(goradeAward.astAwards[nItem].iID, goradeAward.astAwards[nItem].iRevID, goradeAward.astAwards[nItem].iNum);
            }
            else
            {
                awradItemList[nItem].gameObject.SetActive(false);
            }
        }

        int maxIndex = goradeAward.astAwards.Length >= awradItemList.Length ? awradItemList.Length-1 : goradeAward.astAwards.Length;

        if (FTitleManager.Instance.IsEnabelTitleSystem())
        {
            awradItemList[maxIndex].SetDataTitle(goradeAward.iTitle);
        }
    }

    /// <summary>
    /// Header row: label only, in white, with every reward slot hidden.
    /// </summary>
    public void SetItemInfo(string desc, int index)
    {
        if (upGo)
        {
            upGo.SetActive(index % 2 == 0);
        }

        if (rankLabel)
        {
            rankLabel.text = desc;
            rankLabel.color = Color.white;
        }

        for (int nItem = 0; nItem < awradItemList.Length; nItem++)
        {
            awradItemList[nItem].gameObject.SetActive(false);
        }
    }
}
