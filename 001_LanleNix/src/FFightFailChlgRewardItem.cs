/*
 * Shows the challenge stage reward list. On the first Show it binds the scroll view to
 * FGlobalPlayerData.ChlgStageRewardDataList, and UpdateStageRewardItem fills each item with the
 * entry at its index. OnReturn also hides the list and reopens the challenge fail panel.
 */
using System;
using System.Linq;
using UnityEngine;

public class FFightFailChlgRewardItem : MonoBehaviour
{
    public FScrollView scrollView;

    /// <summary>
    /// Set once the scroll view is bound; later Show calls keep the first binding and its item
    /// count.
    /// </summary>
    private bool isSetData = false;

	private void Awake()
	{
		if (FPlayerController.Instance != null && FPlayerController.Instance.MyHUD != null)
		{
			FPlayerController.Instance.MyHUD.fightFailChlgRewardItem = this;
		}

		this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新挑战模式的阶段奖励物品.
    /// </summary>
    private void UpdateStageRewardItem(Transform item, int index)
    {
        FStageRewardItem rewardItem = item.GetComponent<FStageRewardItem>();
        if (rewardItem != null)
        {
            rewardItem.SetData(FGlobalPlayerData.Instance.ChlgStageRewardDataList[index]);
        }
    }

	public void Show()
	{
        if (!isSetData)
        {
            scrollView.BindDataSource(FGlobalPlayerData.Instance.ChlgStageRewardDataList.Count, UpdateStageRewardItem, 0); 
            isSetData = true;
        }

		this.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnReturn()
	{
		Hide();
		
		FPlayerController.Instance.MyHUD.fightFailChlg.Show(false);
	}
}
