/*
 * Lists the player's challenge history. Show requests the history and activates the panel.
 * RefreshRecordList runs once the manager holds the reply: it binds the scroll view to the reply's
 * count and asks for the result of the first unread round. Rows are filled on demand through the
 * index callback from the stored reply.
 */
using UnityEngine;
using System;
using protocol;

public class FChlgRecordPanel : MonoBehaviour {
    public GameObject btnClose;
    public FMultiTierScrollView svRecords;

    private CSMttGetHistoryRsp history;
    
    private void Awake()
    {
        // Registers itself on the HUD so other code can reach the panel.
        FFrontEndHUD.Instance.chlgRecordPanel = this;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        // Clicking the panel background also closes it.
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;
    }
   
        
    public void Show()
    {
        FGameRoot.Instance.gamebleMgr.HandleChlgHistoryReq();
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Clear()
    {
        svRecords.Clear();
    }

    private void OnBtnCloseClick(GameObject go)
    {
        Hide();
    }

    public void RefreshRecordList()
    {
        history = FGameRoot.Instance.gamebleMgr.chlghistory;
        if(history != null)
        {
            svRecords.BindDataSource(history.iHistoryNum, UpdateItemByIndex, UpdateKeyByIndex);
            // Only the first unread round found gets a result request, because the loop stops
            // after it.
            for (int i = 0; i < history.iHistoryNum; i++)
            {
                if (FGameRoot.Instance.gamebleMgr.CheckIsUnReadResult(history.astHistories[i].ullRoundID))
                {
                    FGameRoot.Instance.gamebleMgr.HandleResultReq(history.astHistories[i].ullRoundID,true);
                    break;
                }
            }
        }
    }

    private void UpdateItemByIndex(Transform item, Int32 index)
    {
        FChlgRecordItem itemRecord = item.GetComponent<FChlgRecordItem>();
        if(itemRecord != null)
        {
            // Skips any index the scroll view asks for past the history count.
            if (index < history.iHistoryNum)
            {
                itemRecord.SetData(history.astHistories[index]);
            }
        }
    }

    /// <summary>
    /// Returns the same key for every index.
    /// </summary>
    private Int32 UpdateKeyByIndex(Int32 index)
    {
        return 1;
    }
}
