/*
 * Fills the post-match result popup from the shared result manager FPVPManger.Instance.ResultMgr
 * and its BaseData, and rebuilds it on every OnEnable. It shows the ladder rank and its progress,
 * the military rank and its progress, the bonus factors from the ladder and VIP tables, the local
 * player's kill and streak scores, the win or loss base score, and the PVP money change. The
 * free-move flag decides whether the free-move or the normal ladder fields and caps are used. A
 * missing config row or missing score data ends Updateinfo early and leaves every later widget
 * untouched.
 */
using System.Collections.Generic;
using UnityEngine;
public class FUIPvpResultPopInfo : MonoBehaviour {
    public UISprite duanweiSprite;
    public UILabel duanweilabel;
    public UILabel nowduanweiExp;
    public UILabel nextduanweiExp;
    public UILabel getduanweiExp;
    public UISlider duanweislider;
    public UILabel rightbottomjunxianlabel;
    public UILabel junxianAddJifen;
    public UILabel viplabel;
    public UILabel vipAddjifen;
    public UILabel killNum;
    public UILabel killNumJifen;
    public UILabel lianshaNum;
    public UILabel lianshaNumjifen;
    public UILabel WinLabel;
    public UILabel WinLabeljifen;
    public UISprite junxianSprite;
    public UILabel junxianLabel;
    public UILabel nowJunxinajifen;
    public UILabel netxjunxianjifen;
    public UILabel getjunxianexp;
    public UISlider junxianslider;
    public GameObject bgObject;
    public UILabel vipTomiliExpAddLabel;
    public GameObject vipTomiliExpAddObject;
    public GameObject winScoreObject;
    public UILabel winScoreLabel;
    public UILabel pvpmoneychange;
    public GameObject qqVipjifenObject;
    public UILabel qqVipjifenbuffLabel;
    public GameObject vipPvpMoneyObject;
    public UILabel vipPvpMoneybuffLabel;
    public UILabel activationLabel;    //活跃度加成
    public UILabel guildMoneyChangeLabel;  //军团资金加成

    void Start() {
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each activation re-reads the result manager, so the popup reflects the latest result
    /// whenever it is shown.
    /// </summary>
    void OnEnable()
    {
        Updateinfo();
    }

    /// <summary>
    /// Only the guild activity and guild money labels are rewritten. When the popup is inactive it
    /// returns at once, because OnEnable refreshes these labels the next time the popup is shown.
    /// </summary>
    public void RefreshGuildInfo()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }

        if(activationLabel)
        {
            activationLabel.text =  "+"+FPVPManger.Instance.ResultMgr.guildactionChange.ToString();
        }
        if(guildMoneyChangeLabel)
        {
            guildMoneyChangeLabel.text =  "+"+ FPVPManger.Instance.ResultMgr.guildMoneyChange.ToString();
        }
    }

    public void Updateinfo()
    {
        if(activationLabel)
        {
            activationLabel.text =  "+"+FPVPManger.Instance.ResultMgr.guildactionChange.ToString();
        }
        if(guildMoneyChangeLabel)
        {
            guildMoneyChangeLabel.text =  "+"+ FPVPManger.Instance.ResultMgr.guildMoneyChange.ToString();
        }

        FPVPResultManger resultmgr = FPVPManger.Instance.ResultMgr;
        // info is the player's base data after the match; its ladder, free-move and military
        // fields drive the progress bars below.
        protocol.PvpBaseData info = FPVPManger.Instance.ResultMgr.BaseData;

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if(pvpmoneychange != null)
            {
				// When money is capped and the change is zero or negative, message 564 replaces
				// the number. A positive change is still shown even at the cap.
				if (FPVPManger.Instance.ResultMgr.IsPvpMoneyFull() && resultmgr.moneyChange <= 0)
                {
                    pvpmoneychange.text = FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    pvpmoneychange.text = resultmgr.moneyChange.ToString();
                }
            }

            // Progress is measured against the next level's iScore; at a level with no next row,
            // it falls back to the current level's row. For example, an exp of 300 against an
            // iScore of 1000 puts the slider at 0.3.
            tdrStruct.ResPvpRankCfg rankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iPVPLadderLevel + 1);
            if (rankcfg == null)
            {
                rankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iPVPLadderLevel);
                if (rankcfg == null)
                {
                    FDebug.LogError("GetRankCfg Error In ResultPopInfo");
                    return;
                }
            }

            // The current level's row is only checked for existence here; its values are not read.
            tdrStruct.ResPvpRankCfg getrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iPVPLadderLevel);

            if (getrankcfg == null)
            {
                FDebug.LogError("GetNowRankcfg error in fuipvpresultpopinfo");
                return;
            }

            // The level number is appended after "0" to form the rank icon name.
            duanweiSprite.spriteName = "Icon_DuanWei_0" + info.iPVPLadderLevel;
            duanweilabel.text = FPVPResultManger.GetLadderString(info.iPVPLadderLevel);
            nowduanweiExp.text = info.iPVPLadderExp.ToString();
            nextduanweiExp.text = rankcfg.iScore.ToString();
            duanweislider.value = info.iPVPLadderExp / (float)rankcfg.iScore;
            // Gains of zero or more get a "+" prefix. Negative ones are wrapped in NGUI color tags
            // to show in red; for example, -15 becomes "[ff0000]-15[-]".
            if (resultmgr.ladderExpChanged >= 0)
            {
                // Message 564 only replaces the gain when nothing was gained, today's ladder cap
                // has been reached and the match was won.
                if (resultmgr.ladderExpChanged <= 0 && resultmgr.IsTodayLadderMax() && resultmgr.IsNowWin)
                {
                    getduanweiExp.text = FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    getduanweiExp.text = "+" + resultmgr.ladderExpChanged;
                }
            }
            else
            {
                getduanweiExp.text = "[ff0000]" + resultmgr.ladderExpChanged.ToString() + "[-]";
            }
        }
        else
        {
            // Follows the same steps as the normal ladder branch, but on the free-move ladder
            // level, exp and cap checks.
            if(pvpmoneychange != null)
            {
                if (FPVPManger.Instance.ResultMgr.IsFreePvpMoneyFull() && resultmgr.moneyChange <= 0)
                {
                    pvpmoneychange.text = FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    pvpmoneychange.text = resultmgr.moneyChange.ToString();
                }
            }

            tdrStruct.ResPvpRankCfg rankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iFreeMoveLadderLevel + 1);
            if (rankcfg == null)
            {
                rankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iFreeMoveLadderLevel);
                if (rankcfg == null)
                {
                    FDebug.LogError("GetRankCfg Error In ResultPopInfo");
                    return;
                }
            }

            tdrStruct.ResPvpRankCfg getrankcfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(info.iFreeMoveLadderLevel);

            if (getrankcfg == null)
            {
                FDebug.LogError("GetNowRankcfg error in fuipvpresultpopinfo");
                return;
            }

            duanweiSprite.spriteName = "Icon_DuanWei_0" + info.iFreeMoveLadderLevel;
            duanweilabel.text = FPVPResultManger.GetLadderString(info.iFreeMoveLadderLevel);
            nowduanweiExp.text = info.iFreeMoveLadderExp.ToString();
            nextduanweiExp.text = rankcfg.iScore.ToString();
            duanweislider.value = info.iFreeMoveLadderExp / (float)rankcfg.iScore;
            if (resultmgr.ladderExpChanged >= 0)
            {
                if (resultmgr.ladderExpChanged <= 0 && resultmgr.IsTodayFreeMoveLadderMax() && resultmgr.IsNowWin)
                {
                    getduanweiExp.text = FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    getduanweiExp.text = "+" + resultmgr.ladderExpChanged;
                }
            }
            else
            {
                getduanweiExp.text = "[ff0000]" + resultmgr.ladderExpChanged.ToString() + "[-]";
            }
        }

        // The military rank uses the same next-level lookup with fallback; that row's iExpValue is
        // both the slider denominator and the displayed target.
        tdrStruct.ResPvpRankLevelCfg rankLevelcfg = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(info.iMilitaryRankLevel + 1);
        if (rankLevelcfg == null)
        {
            rankLevelcfg = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(info.iMilitaryRankLevel);
            if (rankLevelcfg == null)
            {
                FDebug.LogError("GetJunxianCfg Error iN ResultPopInfo");
                return;
            }
        }

        junxianSprite.spriteName = "LevelIcon_" + info.iMilitaryRankLevel;
        junxianLabel.text = FPVPResultManger.GetRankString(info.iMilitaryRankLevel);
        nowJunxinajifen.text = info.iMilitaryRankExp.ToString();
        netxjunxianjifen.text = rankLevelcfg.iExpValue.ToString();
        // The military gain has no red branch; any value not replaced by message 564 is shown with
        // a "+" prefix.
        if (resultmgr.militaryRankExpChanged <= 0 && resultmgr.IsTodayMilitaryMax() && resultmgr.IsNowWin)
        {
            getjunxianexp.text = FTableMgr.Instance.GetPopMsgStr(564);
        }
        else
        {
            getjunxianexp.text = "+" + resultmgr.militaryRankExpChanged.ToString();
        }
        junxianslider.value = info.iMilitaryRankExp / (float)rankLevelcfg.iExpValue;

        // The military-exp bonus row is keyed by the normal PVP ladder level, even in free-move
        // mode.
        tdrStruct.ResRankToExpCfg junxianAddcfg = FTableMgr.Instance.ResRankToExpCfgTable.FindRecord(info.iPVPLadderLevel);

        if (junxianAddcfg == null)
        {
            FDebug.LogError("GetJrankToJunxianExpcfg Error iN ResultPopInfo");
            return;
        }

        // Stays 0 when the VIP row is missing, so the VIP labels then read "0%".
        float vipaddrate = 0.0f;
        tdrStruct.ResVipToRankExpCfg vipaddcfg = FTableMgr.Instance.ResVipToRankExpCfgTable.FindRecord(FGlobalPlayerData.Instance.VipLevel);
        if (vipaddcfg == null)
        {
            FDebug.LogError("ResVipToRankExpCfgTable Error iN ResultPopInfo");
        }
        else
        {
            vipaddrate = vipaddcfg.fFactor;
        }
        // As used below, rows 1 to 4 of ResPvpRankExpBaseCfgTable supply the win score, the loss
        // score, the per-kill score and the per-streak score.
        int killEXP = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(3).iBaseValue;
        int lianshaRateKey = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(4).iBaseValue;
        rightbottomjunxianlabel.text = FPVPResultManger.GetLadderString(info.iPVPLadderLevel);
        // Factors are shown as percentages; for example, 0.15 becomes "15%".
        junxianAddJifen.text = (junxianAddcfg.fFactor * 100.0f).ToString() + "%";
        viplabel.text = "VIP" + FGlobalPlayerData.Instance.VipLevel.ToString();
        vipAddjifen.text = (vipaddrate * 100.0f).ToString() + "%";
        if (vipTomiliExpAddLabel != null)
        {
            vipTomiliExpAddLabel.text = (vipaddrate * 100.0f).ToString() + "%";
        }

        // The VIP bonus rows are hidden when the VIP level is 0 or below, or when IsShowGameVip is
        // false.
        if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
        {
            if (vipTomiliExpAddObject != null)
            {
                vipTomiliExpAddObject.SetActive(false);
            }

            if (vipPvpMoneyObject)
            {
                vipPvpMoneyObject.SetActive(false);
            }
        }
        else
        {
            if (vipTomiliExpAddObject != null)
            {
                vipTomiliExpAddObject.SetActive(true);
            }

            if (vipPvpMoneyObject)
            {
                vipPvpMoneyObject.SetActive(true);
            }
        }

        // An empty score list logs an error and stops, leaving the kill, streak, win and money
        // widgets untouched.
        List<PlayerScoreData> playerscoredata = FPVPManger.Instance.PlayerScoreList;
        if (playerscoredata.Count <= 0)
        {
            FDebug.LogError("GetPlayerScoreError in PopResultPanel");
            return;
        }

        PlayerScoreData myselfdata = null;
        // The loop does not stop at a match, so if the player's id appears more than once, the
        // last entry is used.
        for (int i = 0; i < playerscoredata.Count; i++)
        {
            if (playerscoredata[i].roleId == FGlobalPlayerData.Instance.PlayerGid)
            {
                myselfdata = playerscoredata[i];
            }
        }

        if (myselfdata == null)
        {
            FDebug.LogError("myscore is null");
            return;
        }

        if (killNum != null)
        {
            killNum.text = myselfdata.KillCount.ToString();
        }

        if (killNumJifen)
        {
            // Offline PVP, manual rooms and any non-default match subtype show 0 for the kill
            // score. Otherwise the score is killEXP times KillCount; for example, 10 per kill and
            // 3 kills gives 30.
            if(FPVPManger.Instance.IsOfflinePVP() || FPVPManger.Instance.RoomMgr.IsInManualRoom()
                || (FPVPManger.Instance.matchSubType != protocol.PVPMatchSubType.PVPMatchSubType_Default))
            {//离线和巅峰赛不显示加成 
                killNumJifen.text = "(" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), 0) + ")";
            }
            else
            {
                killNumJifen.text = "(" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), killEXP * myselfdata.KillCount) + ")";
            }
        }
        if (lianshaNum != null)
        {
            lianshaNum.text = resultmgr.nowmutiKillCount.ToString();
        }

        if (lianshaNumjifen != null)
        {
            // The streak score drops to 0 only for offline PVP and manual rooms; the match subtype
            // is not checked here.
            if (FPVPManger.Instance.IsOfflinePVP() || FPVPManger.Instance.RoomMgr.IsInManualRoom())
            {//离线显示不加成  
                lianshaNumjifen.text = "(" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), 0) + ")";
            }
            else
            {
                lianshaNumjifen.text = "(" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), lianshaRateKey * resultmgr.nowmutiKillCount) + ")";
            }
        }
        // A win uses base row 1 and a loss uses row 2 for winScoreLabel. If the row is missing,
        // the label keeps its old text.
        if (WinLabel != null)
        {
            if (FPVPManger.Instance.ResultMgr.IsNowWin)
            {
                WinLabel.text = FTableMgr.Instance.GetPopMsgStr(655);
                if(winScoreLabel != null)
                {
                    tdrStruct.ResPvpRankExpBaseCfg winCfg = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(1);
                    if(winCfg != null)
                    {
                        winScoreLabel.text = "+" + winCfg.iBaseValue;
                    }
                }
            }
            else
            {
                WinLabel.text = FTableMgr.Instance.GetPopMsgStr(104);
                if(winScoreLabel != null)
                {
                    tdrStruct.ResPvpRankExpBaseCfg lostCfg = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(2);
                    if(lostCfg != null)
                    {
                        winScoreLabel.text = "+" + lostCfg.iBaseValue;
                    }
                }
            }
        }

        // WinLabeljifen shows the same base score as winScoreLabel, formatted through message
        // 1000016 inside parentheses.
        if(WinLabeljifen != null)
        {
            tdrStruct.ResPvpRankExpBaseCfg getWinOrLostCfg = null;
            if(FPVPManger.Instance.ResultMgr.IsNowWin)
            {
                getWinOrLostCfg = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(1);
            }
            else
            {
                getWinOrLostCfg = FTableMgr.Instance.ResPvpRankExpBaseCfgTable.FindRecord(2);
            }

            if(getWinOrLostCfg != null)
            {
                WinLabeljifen.text = "(" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), getWinOrLostCfg.iBaseValue) + ")";
            }
        }

        // vipaddrate is reused for the PVP money factor; if this row is missing, it still holds
        // the rank-exp factor read above.
        tdrStruct.ResVipToPvpValueCfg pvpmoneyaddratecfg = FTableMgr.Instance.ResVipToPvpMoneyCfgTable.FindRecord(FGlobalPlayerData.Instance.VipLevel);

        if (pvpmoneyaddratecfg == null)
        {
            FDebug.LogError("ResVipToRankExpCfgTable Error iN ResultPopInfo");
        }
        else
        {
            vipaddrate = pvpmoneyaddratecfg.fFactor;
        }
        if (vipPvpMoneybuffLabel != null)
        {
            vipPvpMoneybuffLabel.text = (vipaddrate * 100.0f).ToString() + "%";
        }
    }
}
