/*
 * One summon-count award cell. SetData titles it with the required success count and works out
 * from the manager whether it is received or claimable. Pressing the cell claims the award when it
 * is claimable; otherwise it opens the shared award detail popup at the cell. Releasing it hides
 * the popup.
 */
using UnityEngine;

public class FUISummonAward : MonoBehaviour
{
    public UILabel title;
    public UITexture icon;
    public GameObject hasGet;
    public GameObject enableGet;
    public UIWidget widget;

    private tdrStruct.ResSavePlayerAwardCfg cfg;
    private bool isHasGet;
    private bool isEnableGet;

    void Awake()
    {
        UIEventListener.Get(gameObject).onPress = OnItemPress;
    }

    void OnItemPress(GameObject go, bool isPressed)
    {
        // Does nothing unless the summon-friends view exists, since the popup is reached through
        // it.
        if(!FFrontEndHUD.Instance._summonFriends)
        {
            return;
        }

        if (isPressed && cfg != null)
        {
            if(isEnableGet)
            {
                FGameRoot.Instance.haulBackMgr.HandleSavePlayerGetAwardReq(cfg.iSuccessNum);
                // Cleared at once, so a second press before the refresh opens the detail popup
                // instead of sending another claim.
                isEnableGet = false;
            }
            else
            {
                FFrontEndHUD.Instance._summonFriends.awardDetail.Show(cfg, isHasGet, transform.position);
            }
        }
        else
        {
            // A release, or a press with no config, hides the popup.
            FFrontEndHUD.Instance._summonFriends.awardDetail.Hide();
        }
    }

    public void SetData(tdrStruct.ResSavePlayerAwardCfg cfg)
    {
        // Unlike the daily award cell, a null row is not stored, and the previous row stays in
        // place.
        if (cfg == null)
            return;

        this.cfg = cfg;

        title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700504), cfg.iSuccessNum);
        if (FGameRoot.Instance.haulBackMgr.dicSummonAward.ContainsKey(cfg.iSuccessNum))
        {        
            isHasGet = FGameRoot.Instance.haulBackMgr.dicSummonAward[cfg.iSuccessNum].chIsReceive > 0;
            // Claimable when the success count does not exceed beSummonedNum and the award is not
            // yet received, e.g. threshold 3 with 4 summoned.
            isEnableGet = cfg.iSuccessNum <= FGameRoot.Instance.haulBackMgr.beSummonedNum && FGameRoot.Instance.haulBackMgr.dicSummonAward[cfg.iSuccessNum].chIsReceive == 0;
        }
        else
        {
            isHasGet = false;
            isEnableGet = false;
        }

        // A received award is dimmed and made unclaimable.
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
