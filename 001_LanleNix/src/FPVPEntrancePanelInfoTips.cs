/*
 * Fills a PVP stats pop-up from FPVPManger.Instance.ResultMgr (BaseData plus the winNumKd and
 * jishaKd ratios), the two rank tables in FTableMgr, and the PVPMoney value in FGlobalPlayerData.
 * The duanwei ladder, the free-move duanwei ladder and the junxian level each show a current and a
 * next entry. When a level has no record after it, the next entry repeats the current one. Nothing
 * in this class calls Updateinfo, so the panel only shows what was read at its last call. Clicking
 * bgobject hides the panel and flips the arrow pair on the entrance panel.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using protocol;
using tdrStruct;

public class FPVPEntrancePanelInfoTips : MonoBehaviour
{
    /// <summary>
    /// Background object whose click closes the panel, wired in Start.
    /// </summary>
    public GameObject bgobject;

    public UILabel winNumLabel;
    public UILabel winKDLabel;
    public UILabel jishaNumLabel;
    public UILabel jishaNumKDLabel;

    public UISprite nowduanweiSprite;
    public UISprite nextduanweiSprite;
    public UILabel nowduanweilabel;
    public UILabel nextduanweilabel;
    public UILabel nowduanweijifenlabel;
    public UILabel nextduanweijifenlabel;

    public UISprite freenowduanweiSprite;
    public UISprite freenextduanweiSprite;
    public UILabel freenowduanweilabel;
    public UILabel freenextduanweilabel;
    public UILabel freenowduanweijifenlabel;
    public UILabel freenextduanweijifenlabel;

    public UISprite nowjunxiansprite;
    public UISprite nextjunxiansprite;
    public UILabel nowjunxianlabel;
    public UILabel nextjunxianlabel;
    public UILabel nowjunxianjifenlabel;
    public UILabel nextjunxianjifenlabel;

    public UILabel pvpmoneylabel;

    void Start()
    {
        // Plain assignment rather than += replaces any click handler already set on bgobject.
        UIEventListener.Get(bgobject).onClick = CloseObject;
    }

    public void Updateinfo()
    {
        // BaseData is read once, so every label set below reflects this one snapshot.
        PvpBaseData sr = FPVPManger.Instance.ResultMgr.BaseData;
        // Only some widgets are null-checked. The unchecked ones must be assigned in the
        // Inspector, or an exception stops the method with later labels unchanged.
        if (winNumLabel != null)
        {
            winNumLabel.text = sr.iPVPTotalWin.ToString();
        }        
        if (jishaNumLabel != null)
        {
            jishaNumLabel.text = sr.iTotalKillCount.ToString();
        }
        // A missing record for level + 1 means the current level is the table's top. Example:
        // level 5 looks up 6; if that is null it falls back to record 5 and sets the max flag.
        ResPvpRankCfg nextrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(sr.iPVPLadderLevel + 1);
        ResPvpRankCfg freenextrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(sr.iFreeMoveLadderLevel+1);
        bool isDuanWeiMAX = false;
        bool isFreeDuanWeiMax = false;
        if (nextrankcfg == null)
        {
            nextrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(sr.iPVPLadderLevel);
            isDuanWeiMAX = true;
            // If even the current level has no record, the early return leaves every widget below,
            // including money and the KD labels, showing the previous values.
            if (nextrankcfg == null)
            {
                FDebug.LogError("GetRankCfg Error In ResultPopInfo");
                return;
            }
        }
		
        // The free-move ladder does the same fallback independently, using the same
        // ResPvpRankCfgTable.
        if (freenextrankcfg == null)
        {
            freenextrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(sr.iFreeMoveLadderLevel);
            isFreeDuanWeiMax = true;
            if (freenextrankcfg == null)
            {
                FDebug.LogError("GetRankCfg Error In ResultPopInfo");
                return;
            }
        }
        // Levels of zero or below use the first icon. Otherwise the level is appended to the
        // prefix, so level 3 gives "Icon_DuanWei_03".
        if (sr.iPVPLadderLevel <= 0)
        {
            nowduanweiSprite.spriteName = "Icon_DuanWei_01";
        }
        else
        {
            nowduanweiSprite.spriteName = "Icon_DuanWei_0" + sr.iPVPLadderLevel;
        }

        if (freenowduanweiSprite != null)
        {
            if (sr.iFreeMoveLadderLevel <= 0)
            {
                freenowduanweiSprite.spriteName = "Icon_DuanWei_01";
            }
            else
            {
                freenowduanweiSprite.spriteName = "Icon_DuanWei_0" + sr.iFreeMoveLadderLevel;
            }
        }

        nowduanweilabel.text = FPVPResultManger.GetLadderString(sr.iPVPLadderLevel);
        // The (bool) cast uses UnityEngine.Object truthiness, which is false for destroyed objects
        // as well as null.
        if ((bool)freenowduanweilabel)
        {
            freenowduanweilabel.text = FPVPResultManger.GetLadderString(sr.iFreeMoveLadderLevel);
        }
        // At max the next sprite and label repeat the current level, so the panel shows the same
        // rank twice.
        if (isDuanWeiMAX == false)
        {
            nextduanweiSprite.spriteName = "Icon_DuanWei_0" + (sr.iPVPLadderLevel + 1);
            nextduanweilabel.text = FPVPResultManger.GetLadderString(sr.iPVPLadderLevel + 1);
        }
        else
        {
            nextduanweiSprite.spriteName = "Icon_DuanWei_0" + (sr.iPVPLadderLevel);
            nextduanweilabel.text = FPVPResultManger.GetLadderString(sr.iPVPLadderLevel);

        }
        if (isFreeDuanWeiMax == false)
        {
            if ((bool)freenextduanweiSprite)
            {
                freenextduanweiSprite.spriteName = "Icon_DuanWei_0" + (sr.iFreeMoveLadderLevel + 1);
            }
            if ((bool)freenextduanweilabel)
            {
                freenextduanweilabel.text = FPVPResultManger.GetLadderString(sr.iFreeMoveLadderLevel + 1);
            }
        }
        else
        {
            if ((bool)freenextduanweiSprite)
            {
                freenextduanweiSprite.spriteName = "Icon_DuanWei_0" + (sr.iFreeMoveLadderLevel);
            }
            if ((bool)freenextduanweilabel)
            {
                freenextduanweilabel.text = FPVPResultManger.GetLadderString(sr.iFreeMoveLadderLevel);
            }
        }
        nowduanweijifenlabel.text = sr.iPVPLadderExp.ToString();
        if ((bool)freenowduanweijifenlabel)
        {
            freenowduanweijifenlabel.text = sr.iFreeMoveLadderExp.ToString();
        }
        // At max nextrankcfg is the current level's record, so this shows that level's own iScore.
        nextduanweijifenlabel.text = nextrankcfg.iScore.ToString();
        if ((bool)freenextduanweijifenlabel)
        {
            freenextduanweijifenlabel.text = freenextrankcfg.iScore.ToString();
        }
        bool isJunxianMax = false;
        // The junxian level uses ResPvpRankLevelCfgTable with the same level + 1 lookup and max
        // fallback, and shows iExpValue instead of iScore.
        ResPvpRankLevelCfg nextjunxiancfg = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(sr.iMilitaryRankLevel + 1);
        if (nextjunxiancfg == null)
        {
            isJunxianMax = true;
            nextjunxiancfg = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(sr.iMilitaryRankLevel);
            if (nextjunxiancfg == null)
            {
                FDebug.LogError("GetJunxianCfg Error iN ResultPopInfo");
                return;
            }

        }
        // No padding is applied here, so level 12 gives "LevelIcon_12".
        nowjunxiansprite.spriteName = "LevelIcon_" + sr.iMilitaryRankLevel;
        if (isJunxianMax == false)
        {
            nextjunxiansprite.spriteName = "LevelIcon_" + (sr.iMilitaryRankLevel + 1).ToString();
            nextjunxianlabel.text = FPVPResultManger.GetRankString(sr.iMilitaryRankLevel + 1);
        }
        else
        {
            nextjunxiansprite.spriteName = "LevelIcon_" + sr.iMilitaryRankLevel.ToString();
            nextjunxianlabel.text = FPVPResultManger.GetRankString(sr.iMilitaryRankLevel);
        }
        nowjunxianlabel.text = FPVPResultManger.GetRankString(sr.iMilitaryRankLevel);
        nowjunxianjifenlabel.text = sr.iMilitaryRankExp.ToString();
        nextjunxianjifenlabel.text = nextjunxiancfg.iExpValue.ToString();
        pvpmoneylabel.text = FGlobalPlayerData.Instance.PVPMoney.ToString();

        // The ratio is scaled to a rounded percentage, so 0.537 becomes "54%".
        winKDLabel.text = (FPVPManger.Instance.ResultMgr.winNumKd * 100f).ToString("0") + "%";
        // Values of 1.0 or more show two decimals (1.234 shows "1.23"). Anything lower shows "<1".
        if (FPVPManger.Instance.ResultMgr.jishaKd >= 1.0f)
            jishaNumKDLabel.text = FPVPManger.Instance.ResultMgr.jishaKd.ToString("0.00");
        else
            jishaNumKDLabel.text = "<1";
    }

    /// <summary>
    /// Hides this panel and shows the entrance panel's up arrow instead of its down arrow. It needs
    /// FFrontEndHUD.Instance.pvpEntrancePanel to be set.
    /// </summary>
    public void CloseObject(GameObject object1)
    {
        gameObject.SetActive(false);
        FFrontEndHUD.Instance.pvpEntrancePanel.infoTipsUpArrow.SetActive(true);
        FFrontEndHUD.Instance.pvpEntrancePanel.infoTipsDownArrow.SetActive(false);
    }
	
}
