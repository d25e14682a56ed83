/*
 * Drives the level-up and quality-up info panel for the current lansquenet, comparing its present
 * data with the preview data FUIActorUtil computes for the pending upgrade. UpdateInfo rebuilds
 * everything in one pass: name and type, current versus preview level, battle power and experience
 * bars, quality stars, the consumption hint, and which of the two sub-panels is visible.
 * UpdateinLevelUp is the lighter call used while a level-up plays out. It hides the preview
 * widgets and moves the current bar, and the next UpdateInfo turns those widgets back on.
 */
using UnityEngine;

public class FUIActorUpLevelInfo : MonoBehaviour
{

    public UILabel ActorName;
    
    public UISprite qualitySprite;
    public UISprite workSprite;
    public UILabel workLabel;
    public UILabel NowLevelLabel;
    public UILabel NextLevelLabel;
    public GameObject NextLevelArrow;
    public UILabel NowBattlePower;
    public UILabel NextBattlePower;
    public GameObject NextBattlePowerArrow;
    public UILabel NowGetExp;
    public UILabel NowNeedexp;
    public UISlider NowSlide;
    public GameObject NowSlideExp;
    public UISlider NexSilde;
    public GameObject NextSlideExp;
    
    public UISprite[] nowQualityStarList;
    public UISprite[] MaxQualityStarList;
    public UISprite[] addQualityStarList;
    public UILabel FullLevelLabel;
    public UISprite MaxQualityFlagSprite;
    public UILabel addLabelQian;
    public Transform addLabelHou;
    public UILabel TipsLabel;


    public GameObject levelupinfo;
    public GameObject qualityinfo;

    public float OneLevelTime = 0.5f;

    void Start()
    {

    }

    public void UpdateInfo()
    {
        FTempLansquenetData nowData = FUIActorUtil.Instance.GetNowLansquenetData();
        FTempLansquenetData nextData = FUIActorUtil.Instance.GetUpLansquenetData();
        // Both the current and the preview data are needed. If either is missing, the panel keeps
        // whatever it showed before.
        if (nowData == null || nextData == null)
        {
            return;
        }

        tdrStruct.ResLansquenetBase LansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nowData.resId);
        if (ActorName != null && LansquenetBase != null)
        {
            ActorName.text = FTableMgr.BytesToString(ref LansquenetBase.szDisplayName);
        }
        
        string desc;
        int QualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(nowData.quality, out desc);

        qualitySprite.spriteName = "T_Icon_pvppinzhi_0" + QualityLevel;
        // iWeaponType counts from 1, so type 1 picks element 0 of the flag array.
        workSprite.spriteName = FWeaponUtil.mWeaponTypeFlag1[LansquenetBase.iWeaponType - 1];
        tdrStruct.ResItemInfo itembase = FTableMgr.Instance.itemDescTable.FindRecord(nowData.resId);
        if (itembase!=null)
        {
            workLabel.text =  FTableMgr.BytesToString(ref itembase.szSubTypeName);
        }

        if (NowLevelLabel)
        {
            NowLevelLabel.text = nowData.level.ToString();
        }

    
        if (NextLevelLabel)
        {
            // The preview level and its arrow appear only once the selected items add experience.
            // With 0 experience both are hidden, and the same rule drives the preview battle power
            // below.
            if (FUIActorUtil.Instance.GetNowAllItemExp() > 0)
            {
                NextLevelLabel.text = nextData.level.ToString();
                NextLevelLabel.gameObject.SetActive(true);
       
                NextLevelArrow.gameObject.SetActive(true);
            }
            else
            {
                NextLevelLabel.gameObject.SetActive(false);
                NextLevelArrow.gameObject.SetActive(false);
            }
        }

        if (NowBattlePower)
        {
            NowBattlePower.text =  nowData.attrCalculator.BattlePower.ToString();
        }
        if (NextBattlePower)
        {
            if (FUIActorUtil.Instance.GetNowAllItemExp() > 0)
            {
                NextBattlePower.gameObject.SetActive(true);
                NextBattlePowerArrow.gameObject.SetActive(true);
                NextBattlePower.text =  nextData.attrCalculator.BattlePower.ToString();
            }
            else
            {
                NextBattlePower.gameObject.SetActive(false);
                NextBattlePowerArrow.gameObject.SetActive(false);
            }

        }

        if (NowGetExp)
        {
            NowGetExp.text =  FUIActorUtil.Instance.GetNowAllItemExp().ToString();
        }

        if (NowNeedexp)
        {
            NowNeedexp.text = FUIActorUtil.Instance.GetToNowMaxLevelNeedExp().ToString();
        }
        if (NowSlide)
        {
            // The cast makes this a float division so the bar gets a fraction: 30 of 120
            // experience gives 0.25. The experience overlay shows only when the fraction is above
            // zero.
            NowSlide.value = nowData.curExpToFrontlevel / (float)nowData.ToNextLevelTotalExp;
            if (NowSlideExp)
            {
                NowSlideExp.SetActive(NowSlide.value > 0f);
            }
            else
            {
                FDebug.LogError("NowSlideExp overlow is null");
            }

        }
        else
        {
            FDebug.LogError("NowSlide is null");
        }

        if (NexSilde)
        {
            // Reactivated here because UpdateinLevelUp hides it.
            NexSilde.gameObject.SetActive(true);
            NexSilde.value = nextData.curExpToFrontlevel / (float)nextData.ToNextLevelTotalExp;

            if (NextSlideExp)
            {
                NextSlideExp.SetActive(NexSilde.value > 0f);
            }
            else
            {
                FDebug.LogError("NextSlide overlow is null");
            }
        }
        else
        {
            FDebug.LogError("NexSilde is null");
        }


		//英雄的品质

        FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
		if (data == null)
		{
			return;
		}
		FUIActorUtil.Instance.SetQualityStar(data.quality, nowQualityStarList);

	    FTempLansquenetData limitdata = FUIActorUtil.Instance.GetUpLansquenetData();
        if (limitdata == null)
        {
            return;
        }
        // The max-star row starts at the preview quality. Below, it is then either partly hidden
        // or overwritten with the limit quality for this gid.
        FUIActorUtil.Instance.SetQualityStar(limitdata.quality,MaxQualityStarList);
        int UpQuality = FUIActorUtil.Instance.GetLimitQualityByGid(data.lansquenetGID);
        // When the lansquenet is at or above its limit quality and at that quality's max level,
        // the first max star and the full-level label give way to the max flag.
        if (data.quality>=UpQuality && data.level >= FUIActorUtil.Instance.GetQualityMaxlevel(UpQuality))
        {
            MaxQualityStarList[0].gameObject.SetActive(false);
            FullLevelLabel.gameObject.SetActive(false);
            MaxQualityFlagSprite.gameObject.SetActive(true);
        }
        else
        {
            FUIActorUtil.Instance.SetQualityStar(UpQuality, MaxQualityStarList);
            MaxQualityStarList[0].gameObject.SetActive(true);
            FullLevelLabel.gameObject.SetActive(true);
            MaxQualityFlagSprite.gameObject.SetActive(false);
        }

        tdrStruct.ResLansquenetQuality nowQualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
	    if (nowQualityRes != null)
	    {
	        addLabelQian.text = string.Format(FTableMgr.Instance.GetPopMsgStr(398), nowQualityRes.iConsumNum.ToString());
	        // The star count comes from the minimum consumed grade id, taken modulo 5. A remainder
	        // of 0 means 5 unless the id is below 5. For example, 7 gives 2, 10 gives 5, and 0
	        // gives 0.
	        int quializ = nowQualityRes.iMinConsumGradeId%5;
	        quializ = quializ == 0 ? (nowQualityRes.iMinConsumGradeId >= 5 ? 5 : 0) : quializ;
	        

	        // The trailing label sits 113 units to the right of the leading one, plus 25 per star,
	        // so 2 stars place it 163 units away.
	        addLabelHou.localPosition = addLabelQian.transform.localPosition + new Vector3(quializ  * 25 + 113, 0, 0);

	        for (int i = 0; i < addQualityStarList.Length; i++)
	        {
                if (i < quializ)
                {
                    // The grade picks the star sprite: one sprite above 10, another above 5, and a
                    // third for 5 and below. Stars past the count are hidden.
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

         tdrStruct.ResLansquenetQuality UpQualityRes = FTableMgr.Instance.lansquenetQualityTable.FindRecord(limitdata.quality);
	     if (UpQualityRes != null)
         {
             // The tip quotes the max level of the preview quality.
             TipsLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(399), UpQualityRes.iMaxLevel.ToString());
         }
         else
         {
             FDebug.LogError("nowQualityRes is null");
         }

        // Both sub-panels start hidden. In quality mode the quality panel opens only below max
        // quality, so at max quality neither panel shows. Outside quality mode the level-up panel
        // opens.
        levelupinfo.SetActive(false);
	    qualityinfo.SetActive(false);
	    if (FUIActorUtil.Instance.IsQuailityMode())
	    {
	        if (!FUIActorUtil.Instance.IsLansquenetMaxquality())
	        {
                qualityinfo.SetActive(true);
	        }
	    }
	    else
	    {
            levelupinfo.SetActive(true);
	    }
    }
#region 升级

    /// <summary>
    /// The caller passes the bar value to display. A null data only moves the bar. Non-null data
    /// also hides the preview slider, level, battle power and arrows, and shows the level and
    /// battle power of data.
    /// </summary>
    public void UpdateinLevelUp(float barvalue, FTempLansquenetData data)
    {

        if (data != null)
        {
            NexSilde.gameObject.SetActive(false);
            NextLevelLabel.gameObject.SetActive(false);
            NextLevelArrow.gameObject.SetActive(false);
            NextBattlePower.gameObject.SetActive(false);
            NextBattlePowerArrow.gameObject.SetActive(false);
            NowLevelLabel.text = data.level.ToString();
            NowBattlePower.text = data.attrCalculator.BattlePower.ToString();
            NowSlideExp.gameObject.SetActive(true);
        }
        NowSlide.value = barvalue;



    }

#endregion

}
