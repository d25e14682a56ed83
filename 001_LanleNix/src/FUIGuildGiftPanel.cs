/*
 * Lists the guild liveness gift grades and the player's daily activity. SetPanel asks
 * FGuildManager for the gift configuration when it has not been fetched and function 33 is neither
 * locked nor forbidden. It fills the item slots only once that configuration is present, so after
 * the request the gifts appear on a later RefreshPanel call. Closing leaves the front-end state,
 * and ShowAward hands claim results to the award panel registered on FFrontEndHUD.
 */
using UnityEngine;
using protocol;

public class FUIGuildGiftPanel : MonoBehaviour 
{
    public UILabel activityLabel;
    public FUIGuildGiftItem[] guildGiftItems;

    void Start()
    {
  
    }

    public void Show()
    {
        SetPanel();
        gameObject.SetActive(true);
    }

    public void RefreshPanel()
    {
        SetPanel();
    }

    private void SetPanel()
    {
        if (!FGuildManager.Instance.isGetGiftCfg && !FGlobalMiscData.Instance.CheckFuncLock(33) && !FGlobalMiscData.Instance.CheckFuncForbid(33))
        {
            FGuildManager.Instance.HandleGuildLivenessGiftCfgReq();
        }
        if (activityLabel != null)
        {
            activityLabel.text = FGuildManager.Instance.GetMemberDayActivity(FGlobalPlayerData.Instance.PlayerGid).ToString();
        }
        SetGiftItems();
    }

    private void SetGiftItems()
    {
        if (guildGiftItems == null || guildGiftItems.Length <= 0)
        {
            return;
        }
        if (!FGuildManager.Instance.isGetGiftCfg)
        {
            return;
        }
        GuildLivenessGiftCfg cfg = FGuildManager.Instance.guildLivenessGiftCfg;
        if (cfg == null)
        {
            return;
        }
        if (cfg.astLivenessGiftCfg == null)
        {
            return;
        }
        if (cfg.iNum <= 0)
        {
            return;
        }
        // Null slots are skipped; the loop stops once the slot index passes the configured array
        // length, and any slots beyond it are left untouched.
        for (int i = 0; i < guildGiftItems.Length; ++i)
        {
            if (guildGiftItems[i] == null)
            {
                continue;
            }
            if (i > cfg.astLivenessGiftCfg.Length - 1)
            {
                return;
            }
            if (cfg.astLivenessGiftCfg[i] != null)
            {
                //以领取档次为准
                guildGiftItems[i].SetData(cfg.astLivenessGiftCfg[i],i + 1);
            }
        }
    }


    void OnCloseClick(GameObject go)
    {
        Hide();
    }

    public void Hide()
    {
        FFEStateManager.Instance.ExitState();
    }

    public void ShowAward(CSGuildGetLivenessGiftRsp award)
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.guildGiftAwardPanel != null)
        {
            FFrontEndHUD.Instance.guildGiftAwardPanel.Show(award);
        }
    }
}
