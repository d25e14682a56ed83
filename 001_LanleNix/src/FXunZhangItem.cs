/*
 * List cell for one achievement medal: SetData loads the medal's config by ID and fills name, icon
 * and new marker, and a click shows the medal's tips through the achievement view and clears its
 * new state.
 */
using UnityEngine;

using tdrStruct;

public class FXunZhangItem : MonoBehaviour
{
    public UILabel xunzhangName;
    public UITexture xunzhangIcon;
    public GameObject newRedPoint;

    /// <summary>
    /// Kept from SetData for the click handler.
    /// </summary>
    public int xunZhangId = 0;
    public ResAchieveTaskCfg cfg = null;

    public bool isFriendXunZhang = false;

    void Awake()
    {
        cfg = null;
        UIEventListener.Get(this.gameObject).onClick = OnXunZhangClick;
    }

    public void SetData(int id, bool isFriend)
    {
        this.isFriendXunZhang = isFriend;
        xunZhangId = id;
        // On a missing config the method returns early, so name and icon keep their previous
        // contents while the ID and friend flag are already updated.
        cfg = FAchievementMgr.Instance.GetAchievementCfg(xunZhangId);
        if (cfg == null)
        {
            FFileLogger.LogError("FXunZhangItem::SetDat() cfg is null, xunzhang id:" + xunZhangId);
            return;
        }

        if (xunzhangName)
        {
            xunzhangName.text = string.Format(FTableMgr.BytesToString(ref cfg.szTitle));
        }

        if (xunzhangIcon)
        {
            FUICommon.SetItemIconByPath(xunzhangIcon, FTableMgr.BytesToString(ref cfg.szIcon));
        }

        if (newRedPoint)
        {
            // Friend medals never show the new marker.
            if (this.isFriendXunZhang)
            {
                newRedPoint.SetActive(false);
            }
            else
            {
                newRedPoint.SetActive(FAchievementMgr.Instance.IsNewXunZhang(xunZhangId));
            }
        }
    }

    private void OnXunZhangClick(GameObject go)
    {
        // Skipped if the HUD chain is incomplete; cfg is null here if SetData found no config.
        if(null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.achievementPanel && null != FFrontEndHUD.Instance.achievementPanel.achieveView)
        {
            FFrontEndHUD.Instance.achievementPanel.achieveView.ShowXunZhangTips(cfg, isFriendXunZhang);
        }

        // The new state for this ID is cleared on every click, including in friend mode.
        FAchievementMgr.Instance.RemoveNewXunZhangList(this.xunZhangId);
        if (newRedPoint)
        {
            newRedPoint.SetActive(false);
        }
    }
}
