/*
 * Renders one title cell in a title list and handles clicks on it. SetData clears the cell, then
 * fills the name, gradient, icon and ribbon from FTitleManager's config. In the player's own view
 * it also shows the time left, the equipped or owned state and the unseen dot from server data; a
 * friend's view only shows the owned state. A click first clears the global NEW badge for
 * legendId, then either marks an unseen title as seen and opens the view box, or shows the title's
 * tips.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FTitleUIItem : MonoBehaviour {

    public UITexture titleIcon;
    public UITexture titleRibbon;
    public UILabel titleName;
    public UILabel titleTime;
    public GameObject titleEquipState;
    public GameObject titleHaveState;
    public GameObject titleUnuseState;
    public GameObject titleNewPoint;
    public GameObject newObj;
    /// <summary>
    /// The ID and view mode are stored by SetData so that the click handler can act on them later.
    /// </summary>
    private int mTitleID;
    private bool mIsFriend;

    /// <summary>
    /// The only title whose NEW badge follows the global TitleSystemNew flag instead of per-title
    /// server data.
    /// </summary>
    private int legendId = 3006;     //传奇称号,初始NEW

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = OnTitleClick;
    }

    private void RefreshShowNewObj()
    {
        if (newObj == null)
        {
            return;
        }
        // The badge appears only for legendId in the player's own view while the global flag is
        // set; every other cell hides it.
        if (mTitleID == legendId && !mIsFriend)
        {
            newObj.SetActive(FGlobalMiscData.Instance.TitleSystemNew);
        }
        else
        {
            newObj.SetActive(false);
        }
    }

    public void SetData(int id, bool isFriend)
    {
        // Cells are reused, so all state widgets are hidden first. If the config is missing, the
        // cell stays blank, with only the NEW badge updated.
        ResetState();

        mTitleID = id;
        mIsFriend = isFriend;
        RefreshShowNewObj();
      
        ResTitleCfg titleCfg = FTitleManager.Instance.GetTitleLocalCfg(mTitleID);
        if (titleCfg == null)
        {
            return;
        }
        if (titleName)
        {
            titleName.text = FTableMgr.BytesToString(ref titleCfg.szTitleName);
            // The same level clamp as in FTitleManager: levels outside 1..5 use the first gradient
            // pair.
            if (titleCfg.iLevel > 5 || titleCfg.iLevel < 1)
            {
                titleName.applyGradient = true;
                titleName.gradientTop = FTitleManager.Instance.LevelGradientColorUp[0];
                titleName.gradientBottom = FTitleManager.Instance.LevelGradientColorDown[0];
            }
            else
            {
                titleName.applyGradient = true;
                titleName.gradientTop = FTitleManager.Instance.LevelGradientColorUp[titleCfg.iLevel - 1];
                titleName.gradientBottom = FTitleManager.Instance.LevelGradientColorDown[titleCfg.iLevel - 1];
            }
        }
        if (titleIcon)
        {
            FUICommon.SetItemIconByPath(titleIcon, FTableMgr.BytesToString(ref titleCfg.szIcon));
        }
        if (titleRibbon)
        {
            if (titleCfg.iRibbonLevel > 5 || titleCfg.iRibbonLevel < 1)
            {
                FUICommon.SetItemIconByPath(titleRibbon, FDefaultValues.Instance.GetString(FTitleManager.Instance.ribbonNameLarge[0]));
            }
            else
            {
                FUICommon.SetItemIconByPath(titleRibbon, FDefaultValues.Instance.GetString(FTitleManager.Instance.ribbonNameLarge[titleCfg.iRibbonLevel - 1]));
            }
        }

        // A friend's title is shown as owned with no time or new dot, because this player's server
        // data does not describe it.
        if (isFriend)
        {
            if (titleHaveState)
                titleHaveState.SetActive(true);
            return;
        }

        TitleInfo curTitleInfo = FTitleManager.Instance.GetTitleNetInfo(mTitleID);
        if (curTitleInfo != null)
        {
            uint timeNow = FGlobalPlayerData.Instance.NowServerTime;
            // Checking before subtracting keeps the unsigned subtraction from wrapping. With
            // expire 1000 and now 400, 600 seconds remain; any expired title passes 0.
            if (curTitleInfo.dwExpireTime < timeNow)
            {
                SetTimeDesc(0);
            }
            else
            {
                uint timeLeft = curTitleInfo.dwExpireTime - timeNow;
                SetTimeDesc(timeLeft);
            }

            if (curTitleInfo.chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_EQUIP)
            {
                if (titleEquipState)
                    titleEquipState.SetActive(true);
            }
            else if (curTitleInfo.chState == (byte)TITLE_STATE.TITLE_STATE_TITLE_HAVE)
            {
                if (titleHaveState)
                    titleHaveState.SetActive(true);
            }
            if (titleNewPoint)
            {
                // The per-title dot comes from chHaveShow, which is separate from the legendId
                // badge above.
                titleNewPoint.SetActive(FTitleManager.Instance.IsNewTipsTitleByID(mTitleID));
            }
        }
        else
        {
            // No server info means the player does not own the title.
            if (titleUnuseState)
                titleUnuseState.SetActive(true);
        }
    }



    void OnTitleClick(GameObject go)
    {
        // Clearing the global flag refreshes this cell's badge and the panel's title-new marker;
        // it does not stop the checks below.
        if (mTitleID == legendId && FGlobalMiscData.Instance.TitleSystemNew && !mIsFriend)
        {
            FGlobalMiscData.Instance.TitleSystemNew = false;
            RefreshShowNewObj();

            if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._achievementPanel != null)//刷新新称号主页签红点显示
            {
                FFrontEndHUD.Instance._achievementPanel.RefreshTitleNew();
            }
        }

        // Marks the title seen and recomputes the aggregate flag before the tab red point reads
        // IsHaveNewTips, so that it reflects this click.
        if (!mIsFriend && FTitleManager.Instance.IsNewTipsTitleByID(mTitleID))
        {
            FTitleManager.Instance.SetNewTipsTitleByID(mTitleID);
            FTitleManager.Instance.RefreshAllTitleNewState();
            if (titleNewPoint)
            {
                titleNewPoint.SetActive(false);
            }
            if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance._achievementPanel 
                && null != FFrontEndHUD.Instance.achievementPanel.titleToggleRedPoint)
            {
                FFrontEndHUD.Instance.achievementPanel.titleToggleRedPoint.SetActive(FTitleManager.Instance.IsHaveNewTips);
            }

            if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.titleGetViewBoxPanel)
            {
                FFrontEndHUD.Instance.titleGetViewBoxPanel.SetData(mTitleID);
                FFrontEndHUD.Instance.titleGetViewBoxPanel.Show(false);
                // An unseen title opens the view box instead of the tips, and the return skips the
                // tips below.
                return;
            }
        }

        // 称号已经查看过
        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.achievementPanel
            && null != FFrontEndHUD.Instance.achievementPanel.titleView)
            FFrontEndHUD.Instance.achievementPanel.titleView.ShowTitleTips(mTitleID);
    }

    void ResetState()
    {
        if (titleName)
            titleName.text = string.Empty;
        if (titleTime)
            titleTime.gameObject.SetActive(false);
        if (titleEquipState)
            titleEquipState.SetActive(false);
        if (titleHaveState)
            titleHaveState.SetActive(false);
        if (titleUnuseState)
            titleUnuseState.SetActive(false);
        if (titleNewPoint)
            titleNewPoint.SetActive(false);
    }

    void SetTimeDesc(uint time)
    {
        if (titleTime == null)
            return;
        if (titleTime)
            titleTime.gameObject.SetActive(true);
        // Zero, for both expired and exactly-now, uses its own message. 90000 seconds is over
        // 86400 and shows 1 day, because integer division truncates. Exactly 86400 falls through
        // to the hours branch and shows 24.
        if (time == 0)
        {
            titleTime.text = FTableMgr.Instance.GetPopMsgStr(700579);
        }
        else if (time > 86400)
        {
            titleTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003005), time / 86400);
        }
        else if (time > 3600)
        {
            titleTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003006), time / 3600);
        }
        else if(time > 60)
        {
            titleTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003007), time / 60);
        }
        else
        {
            titleTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1003008), time);
        }
    }
}
