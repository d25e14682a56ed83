/*
 * Builds the challenge loading cards from the current session's start response, with the local
 * player first. SetPercent passes one progress value to every card.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

/// <summary>
/// 挑战模式加载界面，包含所有玩家Icon和加载进度.
/// </summary>
public class FChlgVSLoading: MonoBehaviour
{
    public FChlgVSLoadingCardItem[] cards;

    public UILabel tipsLabel;
    public void SetPercent(int percent)
    {
        for(int i = 0; i < cards.Length; i++)
        {
            cards[i].SetPercent(percent);
        }
    }

    public void UpdateInfo()
    {
        CSMttStartRsp rsp = FGameRoot.Instance.gamebleMgr.curSessionStart;
        if (rsp != null)
        {
            // The entry whose role ID matches PlayerGid is moved to index 0, so the local player
            // always takes cards[0]. Other entries keep their response order.
            List<MttStartInfo> dataList = new List<MttStartInfo>();
            for(int i = 0; i< rsp.iItemCnt; i++)
            {
                if(rsp.astStartInfoList[i].ullRoleID==FGlobalPlayerData.Instance.PlayerGid)
                {
                    dataList.Insert(0, rsp.astStartInfoList[i]);
                }
                else
                {
                    dataList.Add(rsp.astStartInfoList[i]);
                }
            }
            
            // Every card is hidden first. SetData turns each filled card back on, so cards left
            // without data stay hidden.
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i].gameObject.SetActive(false);
            }

            // Progress is hidden on every card except cards[0], so only the local player's card
            // shows loading progress.
            for (int i = 1; i < cards.Length; i++)
            {
                cards[i].HidePercent();
            }

            int count = Mathf.Min(cards.Length, dataList.Count);
            for(int i = 0; i < count; i++)
            {
                cards[i].SetData(dataList[i]);
            }
        }
    }
}
