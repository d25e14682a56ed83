/*
 * Shows a rank reward popup for one of two reward kinds, chosen by the flag passed to Show: the
 * Chgle ranking or the MultPVE ranking. Awake registers the panel with FFrontEndHUD and hides it.
 * Show reads the matching place, award list and pending flag from FRankManager, fills the item
 * slots, then lays out the share and confirm buttons. The chosen kind is kept in isChgleAward,
 * which CheckIsShowShare and OnClickConfirm read later. Confirming clears that kind's pending
 * flag, and the panel is unloaded only once neither kind is still pending.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FUIChgleRankAwardPanel : MonoBehaviour
{
    [Tooltip("领取奖励按钮")]
    public GameObject ButtonConfirm;
    [Tooltip("名字显示文本")]
    public UILabel LabelSelfPlace;
    [Tooltip("奖品列表")]
    public FUIItem[] AwardItemSlots;
    [Tooltip("类型提示文字")]
    public UILabel AwardTypeTips;
    [Tooltip("分享炫耀按钮")]
    public GameObject ButtonShow;
    public GameObject shareAward;
    /// <summary>
    /// Which reward kind the panel shows. Every Show call sets it, even one that returns early, and
    /// it is true until the first call.
    /// </summary>
    private bool isChgleAward = true;

    void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ChgleRankAwardPanel = this;
        }
        // The panel starts hidden, and Show activates it only when the chosen reward kind is still
        // pending.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ChgleRankAwardPanel = null;
        }
    }

    public void Show(bool isChgle)
    {
        if (FShareManager.Instance != null)
        {
            // Share state is reset before the pending check, so the reset happens even when Show
            // returns without displaying anything.
            FShareManager.Instance.ResetState();
        }

        isChgleAward = isChgle;
        // Nothing is shown unless FRankManager still marks the chosen kind's reward as pending,
        // and an early return leaves the panel's visibility unchanged.
        if (isChgleAward)
        {
            if (!FRankManager.Instance.IsShowChgleRankAward)
            {
                return;
            }
        }
        else
        {
            if (!FRankManager.Instance.IsShowMultPVERankAward)
            {
                return;
            }
        }
        // All slots are hidden first, so any slot past the end of the award list, or whose SetData
        // fails, stays hidden. With 5 slots and 3 awards, slots 3 and 4 remain off.
        for (int i = 0; i < AwardItemSlots.Length; i++)
        {
            if (AwardItemSlots[i])
            {
                AwardItemSlots[i].gameObject.SetActive(false);
            }
        }

        if (AwardTypeTips)
        {
            if(isChgle)
                AwardTypeTips.text = FTableMgr.Instance.GetPopMsgStr(700402);
            else
                AwardTypeTips.text = FTableMgr.Instance.GetPopMsgStr(700403);
        }

        gameObject.SetActive(true);
        // The place comes from the Chgle ranking unless the MultPVE kind was chosen, and is then
        // formatted into the self-place message.
        int place = FRankManager.Instance.ChgleRankPlace;
        if(!isChgleAward)
            place = FRankManager.Instance.MultPVEAwardPlace;
            
        if (LabelSelfPlace)
        {
            LabelSelfPlace.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005011), place.ToString());
        }

        List<CSFriendTopAwardItem> listReward = FRankManager.Instance.AwardChgleRankList;
        if(!isChgleAward)
            listReward = FRankManager.Instance.AwardMultPVERankList;
        
        // The loop stops at the smaller of the slot count and the list count. A null slot or null
        // entry is skipped, and that slot stays hidden.
        for (int i = 0; i < AwardItemSlots.Length && i < listReward.Count; i++)
        {
            if (AwardItemSlots[i] != null && listReward[i] != null)
            {
                bool ret = AwardItemSlots[i].SetData(listReward[i].iItemId, listReward[i].iRevId, listReward[i].iItemNum, 1, -1);
                // A slot is shown only when SetData accepts the item. A rejected item is logged
                // with its ids and count.
                if (ret)
                {
                    AwardItemSlots[i].gameObject.SetActive(true);
                }
                else
                {
                    FFileLogger.LogError("[FUIChgleRankAwardPanel]:Show isChgleAward = " + isChgleAward + " Error. item=" + listReward[i].iItemId + " " + listReward[i].iItemNum + " " + listReward[i].iRevId);
                }
            }
        }

        CheckIsShowShare();
        RefreshShareAward();
    }

    private void RefreshShareAward()
    {
        if(shareAward)
        {
            // The marker is shown when share state 7 or share state 0 is active.
            if(FShareManager.Instance.CheckActiveState(7) || FShareManager.Instance.CheckActiveState(0))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Shows the share button only for a Chgle reward with place 1 to 3, outside review mode, for a
    /// non-guest login, and while sharing is not all done. The place always comes from the Chgle
    /// ranking, but the isChgleAward check keeps MultPVE rewards out. With the share button,
    /// confirm sits at x = -100 and share at x = 100. Without it, confirm is centred at x = 0. Only
    /// x changes, so y and z keep their scene values.
    /// </summary>
    public void CheckIsShowShare()
    {
        int place = FRankManager.Instance.ChgleRankPlace;
        if(isChgleAward && place >= 1 && place <= 3 && !FGlobalMiscData.Instance.isAppleReview
        && !FGlobalMiscData.Instance.IsGuestLogin && !FShareManager.Instance.IsShareAllDone())
        {
            if (ButtonShow)
            {
                ButtonShow.SetActive(true);
                Vector3 localPos = ButtonShow.transform.localPosition;
                ButtonShow.transform.localPosition = new Vector3(100, localPos.y, localPos.z);
            }

            if(ButtonConfirm)
            { 
                Vector3 localPos = ButtonConfirm.transform.localPosition;
                ButtonConfirm.transform.localPosition = new Vector3(-100, localPos.y, localPos.z);
            }
        }
        else
        {
            if (ButtonShow)
            {
                ButtonShow.SetActive(false);
            }

            if(ButtonConfirm)
            { 
                Vector3 localPos = ButtonConfirm.transform.localPosition;
                ButtonConfirm.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
            }
        }
    }
    
    public void OnClickConfirm()
    {
        if (isChgleAward)
        {
            FRankManager.Instance.IsShowChgleRankAward = false;
        }
        else
        {
            FRankManager.Instance.IsShowMultPVERankAward = false;
        }

        gameObject.SetActive(false);
        // The panel is unloaded only when neither reward kind is still pending. Otherwise it is
        // only deactivated and stays loaded.
        if (!FRankManager.Instance.IsShowMultPVERankAward && !FRankManager.Instance.IsShowChgleRankAward)
        {
            FFrontEndUILoader.Instance.OnUnloadUI(gameObject, true);
        }
        // The mouse-enable event fires on every confirm, whether or not the panel was unloaded.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EnableMouseEvent, null);
    }
    
    public void OnClickShow()
    {
        // Does nothing when the HUD has no share panel.
        if (FFrontEndHUD.Instance.shareWeekAccountPanel != null)
        {
            FFrontEndHUD.Instance.shareWeekAccountPanel.Show();
        }
    }
    /// <summary>
    /// Hides the share button and recentres confirm at x = 0, the same layout CheckIsShowShare uses
    /// when sharing is not offered.
    /// </summary>
    public void HideShareBtn()
    {
        if (ButtonShow)
        {
            ButtonShow.SetActive(false);
        }

        if(ButtonConfirm)
        { 
            Vector3 localPos = ButtonConfirm.transform.localPosition;
            ButtonConfirm.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
        }
    }
}
