/*
 * One daily award cell. SetData takes a config row and shows its day. When the manager holds
 * receive info for that day, it also shows the award items and description, then decides whether
 * the award is already taken or can be claimed. Clicking the cell sends a claim request for the
 * row's day only when it is claimable.
 */
using UnityEngine;

public class FUIOlderWelfareAward : MonoBehaviour
{
    public UILabel day;
    public UILabel tips;
    public FUIItem[] items;
    public GameObject hasGet;
    public GameObject enableGet;
    public UIWidget widget;

    private bool isHasGet;
    private bool isEnableGet;
    private tdrStruct.ResSavePlayerDailyAwardCfg cfg;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        if(cfg != null && isEnableGet)
        {
            FGameRoot.Instance.haulBackMgr.HandleSavePlayerGetDailyAwardReq(cfg.iDays);
        }
    }

    public void SetData(tdrStruct.ResSavePlayerDailyAwardCfg cfg)
    {
        this.cfg = cfg;

        // A null row is still stored, which disables clicks, but the visuals are left as they
        // were.
        if (cfg == null)
            return;

        day.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700505), cfg.iDays);
        tips.text = string.Empty;
        if (FGameRoot.Instance.haulBackMgr.dicOlderDailyAward.ContainsKey(cfg.iDays))
        {
            protocol.SavePlayerDailyAwardReceiveInfo info = FGameRoot.Instance.haulBackMgr.dicOlderDailyAward[cfg.iDays];
            // Only as many slots as both the UI and the info provide are filled, e.g. 4 slots and
            // 2 awards fill slots 0 and 1; the rest are left untouched.
            int count = Mathf.Min(items.Length, info.iAwardCount);
            for (int i = 0; i < count; ++i)
            {
                items[i].SetData(info.astAwards[i].iItemId, info.astAwards[i].iRevId, info.astAwards[i].iItemNum, 0);
            }
            tips.text = FTableMgr.BytesToString(ref info.szDesc);
        }
        if (FGameRoot.Instance.haulBackMgr.dicOlderDailyAward.ContainsKey(cfg.iDays))
        {
            isHasGet = FGameRoot.Instance.haulBackMgr.dicOlderDailyAward[cfg.iDays].chIsReceive > 0;
            // Claimable means the day is not after the login day count and the award is not yet
            // received, e.g. day 3 with 5 login days and chIsReceive 0.
            isEnableGet = cfg.iDays <= FGameRoot.Instance.haulBackMgr.loginDays && FGameRoot.Instance.haulBackMgr.dicOlderDailyAward[cfg.iDays].chIsReceive == 0;
        }
        else
        {
            isHasGet = false;
            isEnableGet = false;
        }

        // A received award is dimmed to 0.7 alpha and is never claimable, whatever the check above
        // gave.
        if (isHasGet)
        {
            widget.alpha = 0.7f;
            isEnableGet = false;
        }
        else
        {
            widget.alpha = 1.0f;
        }
        hasGet.SetActive(isHasGet);
        enableGet.SetActive(isEnableGet);
    }
}
