/*
 * Fills the star-upgrade panel with star rows for the current and next quality of the shown
 * lansquenet. It also shows the consumption count with its minimum-grade stars and the next
 * quality's level cap, all read from the lansquenet quality table.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 创建 21 9 2014 
/// 武器装备升星主面板
/// </summary>
public class FUIActorQualityInfo : MonoBehaviour
{
    public UISprite[] nowQualityStarList;
    public UISprite[] NextQualityStarList;
    public UISprite[] addQualityStarList;
    public UILabel addLabelQian;
    public Transform addLabelHou;
    public UILabel TipsLabel;


	// Use this for initialization
	void Start () {
	
	}

    public void UpdateInfo()
    {
        FTempLansquenetData nowLansquenetData = FUIActorUtil.Instance.GetNowLansquenetData();
        if (nowLansquenetData == null)
        {
            return;
        }

        FUIActorUtil.Instance.SetQualityStar(nowLansquenetData.quality, nowQualityStarList);
        FTempLansquenetData nextlansLansquenetData = FUIActorUtil.Instance.GetUpLansquenetData();
        // With no next-quality data only the current stars change, and the remaining widgets keep
        // earlier values.
        if (nextlansLansquenetData == null)
        {
            return;
        }

        FUIActorUtil.Instance.SetQualityStar(nextlansLansquenetData.quality, NextQualityStarList);

        tdrStruct.ResLansquenetQuality nowQualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nowLansquenetData.quality);
        if (nowQualityRes != null)
        {

            addLabelQian.text = string.Format(FTableMgr.Instance.GetPopMsgStr(398), nowQualityRes.iConsumNum.ToString());

            // The star count is iMinConsumGradeId modulo 5, and a zero remainder counts as 5 for
            // ids of 5 or more. So 7 gives 2, 10 gives 5 and 0 gives 0. The trailing label then
            // moves right by 25 per star plus 113, so 2 stars put it 163 to the right.
            int selectCount = nowQualityRes.iMinConsumGradeId % 5;
            selectCount = selectCount == 0 ? (nowQualityRes.iMinConsumGradeId >= 5 ? 5 : 0) : selectCount;
            addLabelHou.localPosition = addLabelQian.transform.localPosition + new Vector3(selectCount * 25 + 113, 0, 0);

            for (int i = 0; i < addQualityStarList.Length; i++)
            {
                if (i < selectCount)
                {
                    // The sprite depends on iMinConsumGrade, with separate bands for above 10,
                    // above 5 and the rest. Stars past the count are hidden.
                    if (nowQualityRes.iMinConsumGrade > 10)
                    {
                        addQualityStarList[i].spriteName = "T_Icon_Label_08";
                    }
                    else
                    {
                        addQualityStarList[i].spriteName = nowQualityRes.iMinConsumGrade > 5 ? "T_Icon_Label_06" : "T_Icon_Label_04";   
                    }
                    addQualityStarList[i].gameObject.SetActive(true);
                }
                else
                {
                    addQualityStarList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            FDebug.LogError("nowQualityRes is null");
        }

        tdrStruct.ResLansquenetQuality nextQualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(nextlansLansquenetData.quality);
        if (nextQualityRes != null)
        {
            // The tip takes its level cap from the next quality's record, not the current one.
            TipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(399), nextQualityRes.iMaxLevel.ToString());
        }
        else
        {
            FDebug.LogError("nowQualityRes is null");
        }
    }
}
