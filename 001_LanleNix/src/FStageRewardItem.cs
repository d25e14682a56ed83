/*
 * Fills one stage row of a challenge reward list from FChallengeStageRewardData. Challenge stages
 * show the battle section: a level label, reward slots filled first from rewardItems and then from
 * dropItems in new mode, and totals for gold and diamonds. Award stages show the award section
 * with the stage's gold and challenge money. Both sections are hidden first, so only the one
 * matching levelType stays visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class FStageRewardItem: MonoBehaviour
{
    public UILabel levelLabel;

    public UILabel goldLabel;
    public UILabel chlgMoneyLabel;

    public FUIItem[] rewardItems;

    public GameObject battleData;
    public GameObject awardData;

    public GameObject actualRewardItems;
    public GameObject reachCeilingTips;
    
    public UILabel battleGoldLabel;
    public UILabel battleDiamondLabel;

    /// <summary>
    /// Reset on every SetData call. battleGold starts from the stage gold and then adds gold drops.
    /// </summary>
    int battleGold;
    int battleDiamond;

    public void SetData(FChallengeStageRewardData stageRewardData)
    {
        battleGold = 0;
        battleDiamond = 0;

        battleData.SetActive(false);
        awardData.SetActive(false);

        if (stageRewardData.levelType == ELevelType.Challenge)
        {
            battleGold = battleGold + stageRewardData.gold;

            battleData.SetActive(true);
            // The index is shown 1-based: a levelIdx4Show of 0 is formatted into pop message 280
            // as "1".
            levelLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(280), (stageRewardData.levelIdx4Show + 1).ToString());


            actualRewardItems.SetActive(false);
            reachCeilingTips.SetActive(false);           
           


			// Counts filled slots. It advances only when FUIItem.SetData returns true, so a
			// rejected item leaves no empty slot.
			int rewardItemsIndex = 0;
			protocol.PropItem item = new protocol.PropItem();
			protocol.ChlgDropUnit item_unit = stageRewardData.rewardItems;
            int itemCnt = item_unit.wCnt;
            // Slots are shown when there are reward items or any drop items, even outside new
            // mode. Otherwise the reach-ceiling tip is shown.
            if (itemCnt> 0 || (stageRewardData.dropItems != null && stageRewardData.dropItems.Count > 0))
            {
                actualRewardItems.SetActive(true);
                // Every slot is hidden first, so slots from an earlier call do not stay visible.
                for (int i = 0; i < rewardItems.Length; i++)
                {
                    rewardItems[i].gameObject.SetActive(false);
                }

                for (int i = 0; i < itemCnt; i++)
                {
                    item = item_unit.astItem[i];
                    // Once rewardItemsIndex reaches rewardItems.Length, the remaining items are
                    // skipped.
                    if ((item!= null) && (rewardItemsIndex < rewardItems.Length) && rewardItems[rewardItemsIndex].SetData(item.wResID, 0, item.wNum, 0,-1))
                    {
                        rewardItemsIndex++;
                    }                   
                }


                if (FGlobalMiscData.Instance.IsChallengeNewMode() && stageRewardData.dropItems != null && stageRewardData.dropItems.Count>0)
                {
                    List<protocol.DropItem> dropItems =stageRewardData.dropItems;
                    for (int j = 0; j < dropItems.Count; j++)
                    {
                        if(dropItems[j]==null)
                        {
                            continue;                          
                        }
                        int itemCnt1 = dropItems[j].wCnt;
                        for (int k = 0; k < itemCnt1; k++)
                        {
                            // A k beyond astItem's length is skipped, so a wCnt larger than the
                            // array does not throw.
                            if (dropItems[j].astItem == null || k > (dropItems[j].astItem.Length - 1))
                            {
                                continue;
                            }
                            protocol.PropItem dropItem = dropItems[j].astItem[k];
                            if (dropItem == null)
                            {
                                continue;
                            }

                            // Resource 1000 adds to battleGold and 1001 to battleDiamond instead
                            // of taking a slot. For example, stage gold 50 plus drops of 20 and 30
                            // of resource 1000 gives a battleGold of 100.
                            if (dropItem.wResID == 1000)
                            {
                                battleGold = battleGold + dropItem.wNum;                               
                            }
                            else if (dropItem.wResID == 1001)
                            {
                                battleDiamond = battleDiamond + dropItem.wNum;                                                               
                            }
                            else if (rewardItemsIndex < rewardItems.Length && rewardItems[rewardItemsIndex].SetData(dropItem.wResID, 0, dropItem.wNum, 0,-1))
                            {
                                rewardItemsIndex++;
                            }     
                        }
                    }
                   
                }
            }
            else
            {
                reachCeilingTips.SetActive(true);
            }

            // Both labels are optional. A total of zero or less hides its label.
            if(battleGoldLabel)
            {
                if(battleGold <= 0)
                {
                    battleGoldLabel.gameObject.SetActive(false);
                }
                else
                {
                    battleGoldLabel.gameObject.SetActive(true);
                    battleGoldLabel.text = battleGold.ToString();
                }
            }

            if (battleDiamondLabel)
            {
                if (battleDiamond <= 0)
                {
                    battleDiamondLabel.gameObject.SetActive(false);
                }
                else
                {
                    battleDiamondLabel.gameObject.SetActive(true);
                    battleDiamondLabel.text = battleDiamond.ToString ();
                }
            }
        }
        else if (stageRewardData.levelType == ELevelType.Award)
        {
            // Award stages use pop message 354 and show gold and challenge money directly. The
            // battle labels are left unchanged.
            awardData.SetActive(true);
            levelLabel.text = FTableMgr.Instance.GetPopMsgStr(354);
            goldLabel.text = stageRewardData.gold.ToString();
            chlgMoneyLabel.text = stageRewardData.chlgMoney.ToString();
        }
    }
}
