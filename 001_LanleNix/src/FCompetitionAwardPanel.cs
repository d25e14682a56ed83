/*
 * Shows the current league's award list in a scroll view. Show activates the panel, asks the
 * competition manager for award data and renders whatever is already cached. While enabled, the
 * panel listens for the award response and renders again when it arrives. The list is flattened
 * into rows: a header and the rank-range awards, then a header and the grade awards.
 * UpdateLMAwardItem fills each row from the cached award config.
 */
using UnityEngine;
using protocol;

public class FCompetitionAwardPanel : MonoBehaviour, IEventListener
{
    public GameObject btnClose;
    public FScrollView awardScrollView;
    /// <summary>
    /// Set by UpdateLMAwardInfo and read by each row callback, so rows draw from the config fetched
    /// by the latest refresh.
    /// </summary>
    LmAwardCfg awardCfg;
    public UILabel awardDesc;

    void Awake()
    {
        UIEventListener.Get(btnClose).onClick = OnCloseClick;
    }

    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
        // Closing the panel also releases assets that are no longer referenced.
        FGameRoot.UnloadUnusedAssets();
    }

    public int GetListenerPriority(uint eventKey)
    {
        // The same priority is given for every event key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.LM_AWARD_RSP);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LM_AWARD_RSP);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        uint nKey = key;
        switch (nKey)
        {
            case FEventDefine.LM_AWARD_RSP:
                UpdateLMAwardInfo();
                break;
        }
        // Returns false for every key, including the one it handles.
        return false;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        FCompetitionMgr.Instance.HandleGetLmAwardReq();
        UpdateLMAwardInfo();
    }

    void UpdateLMAwardInfo()
    {
        LmCommCfg config = FCompetitionMgr.Instance.GetCurLmConfigInfo();
        if (config != null && null != awardDesc)
        {
            awardDesc.text = FTableMgr.BytesToString(ref config.szAwardDescription);
        }

        awardCfg = FCompetitionMgr.Instance.GetCurLmAward();
        if (awardCfg == null)
        {
            return;
        }

        int itemCount = 0;
        if (awardCfg.stLmGodAwardCfg != null)
        {
            itemCount += awardCfg.stLmGodAwardCfg.astAwards.Length;
        }
        if (awardCfg.stLmGradeAwardCfg != null)
        {
            itemCount += awardCfg.stLmGradeAwardCfg.astAwards.Length;
        }

        if (itemCount <= 0)
        {
            FFileLogger.LogError("FCompetitionAwardPanel::UpdateLMAwardInfo() count is invaild, count:" + itemCount);
            return;
        }

        // Two extra rows hold the two section headers; for 3 rank awards and 4 grade awards the
        // view gets 9 rows.
        awardScrollView.BindDataSource(itemCount + 2, UpdateLMAwardItem);
    }

    public void UpdateLMAwardItem(Transform tran, int index)
    {
        FCompetitionAwardItem item = tran.GetComponent<FCompetitionAwardItem>();
        if (null == item)
        {
            return;
        }

        if (awardCfg == null)
        {
            return;
        }

        // Rows are filled only when the rank award section exists, and this applies to the grade
        // rows as well.
        if (awardCfg.stLmGodAwardCfg == null)
        {
            return;
        }

        if (index == 0)
        {
            item.SetItemInfo(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.God_Award_Tips_ID) + ":", index);
            return;
        }

        // With 3 rank awards, indices 1 to 3 map to rank awards 0 to 2, and index 4 is the grade
        // header.
        if (index - 1 < awardCfg.stLmGodAwardCfg.astAwards.Length)
        {
            item.SetItemInfo(awardCfg.stLmGodAwardCfg.astAwards[index - 1], index);
        }
        else if (index - 1 == awardCfg.stLmGodAwardCfg.astAwards.Length)
        {
            item.SetItemInfo(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Grade_Award_Tips_ID) + ":", index);
        }
        else if (awardCfg.stLmGradeAwardCfg != null)
        {
            int reverseMaxIndex = awardCfg.stLmGradeAwardCfg.astAwards.Length;
            // Grade awards are listed in reverse: with 3 rank and 4 grade awards, index 5 gives
            // offset 0 and shows grade award 3, and index 8 gives offset 3 and shows grade award
            // 0.
            int reverseSelfIndex = index - 2 - awardCfg.stLmGodAwardCfg.astAwards.Length;
            if (reverseSelfIndex < reverseMaxIndex)
            {
                item.SetItemInfo(awardCfg.stLmGradeAwardCfg.astAwards[reverseMaxIndex - reverseSelfIndex - 1], index);
            }
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnCloseClick(GameObject go)
    {
        Hide();
    }
}
