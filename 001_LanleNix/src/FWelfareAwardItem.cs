/*
 * Fills one reward row for a welfare activity and handles its go button. SetWelfareAwardItem
 * stores the reward info, activity type and config in fields, shows up to items.Length reward
 * icons, and toggles the go button, the done mark and the get label by completion state. It then
 * builds the description text from the type-specific values iCon1 and iCon2 through message-table
 * templates. Clicking go first checks the config end time; an ended activity asks for
 * confirmation, and the click then reaches GoOtherPanel, which switches to the screen that matches
 * the activity type. The click handlers rely on the fields set by the last SetWelfareAwardItem
 * call.
 */
using System;
using protocol;
using tdrStruct;
using UnityEngine;

public class FWelfareAwardItem : MonoBehaviour
{
    public UILabel labelGetDesc;
    public GameObject btnGo;
    public GameObject doneGo;
    public UILabel awardDesc;
    public FUIItem[] items;
    public UIButton moreTipsBtn;
    public FWelfareInfoAwardMode awardMode;
    /// <summary>
    /// These three fields hold the latest SetWelfareAwardItem arguments. GoOtherPanel,
    /// CheckActivityIsEnd and the VIP tip handlers read them later, so clicks before the first call
    /// see default values.
    /// </summary>
    ActivityAwardInfo activityArgInfo;
    WFActivityType activityType;
    ActivityCfg activityCfg;
    /// <summary>
    /// Passed as the message id of the confirmation popup shown when an activity counts as ended.
    /// </summary>
    private const int ACTIVITY_IS_END_ACTIVITY = 700148;
    /// <summary>
    /// CheckActivityIsEnd subtracts this many seconds from the end timestamp. The welcome-back sign
    /// case also multiplies iCon1 by it before formatting.
    /// </summary>
    private const int ACTIVITY_END_OFFSET = 60; // 活动结束提前60s。

    void Awake()
    {
        // The go button handler is wired once here; what it does depends on the fields stored by
        // SetWelfareAwardItem.
        UIEventListener.Get(btnGo).onClick = OnBtnGoClick;
    }

    public void SetWelfareAwardItem(ActivityAwardInfo activityArgInfo,WFActivityType activityType,ActivityCfg activityCfg, bool enableGoto = true)
    {
        // A null info is logged and rejected before any field or widget changes, so the row keeps
        // its previous content.
        if (activityArgInfo == null)
        {
            FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() activityArgInfo is null");
            return;
        }
        this.activityArgInfo = activityArgInfo;
        this.activityType = activityType;
        this.activityCfg = activityCfg;
        // Each icon slot i shows the i-th reward when the list is long enough and the item id is
        // nonzero. For example, with 4 slots and 2 rewards, slots 2 and 3 are hidden, and a reward
        // with id 0 also leaves its slot hidden.
        for (int i = 0; i < items.Length; i++)
        {
            if (i < activityArgInfo.astItemList.Count && activityArgInfo.astItemList[i].iItemID != 0)
            {
                items[i].SetData(activityArgInfo.astItemList[i].iItemID, activityArgInfo.astItemList[i].iItemLevel, activityArgInfo.astItemList[i].iItemNum, 1, activityArgInfo.astItemList[i].iItemQuality);
                items[i].gameObject.SetActive(true);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        // The go button appears only for unfinished, non-welcome-back activities, while the get
        // label appears only for unfinished welcome-back ones, so at most one of them is shown.
        btnGo.SetActive(!activityArgInfo.isComplete && activityType != WFActivityType.WF_ACT_WELCOMEBACK);
        doneGo.SetActive(activityArgInfo.isComplete);

        labelGetDesc.gameObject.SetActive(activityType == WFActivityType.WF_ACT_WELCOMEBACK && !activityArgInfo.isComplete);

        switch (activityType)
        {
            case WFActivityType.WF_ACT_SIGN_IN:
                int signDay = activityArgInfo.iCon1;
                // A sign-in day of 0 selects template 702; any other day selects 525 with the day
                // number.
                if(signDay == 0)
                {
                    // String.Format throws FormatException when a template refers to more
                    // arguments than are passed. Each catch here logs the id and shows the raw
                    // template instead.
                    try
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(702), activityArgInfo.iCon1.ToString());
                    }
	                catch
	                {
                        FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 702);
	                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(702);
	                }
                }
                else
                {
                    try
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(525), signDay.ToString());
                    }
                    catch
                    {
                        FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 525);
                        awardDesc.text = FTableMgr.Instance.GetPopMsgStr(525);
                    }
                }
                break;
            case WFActivityType.WF_ACT_WELCOMEBACK:
                // The first argument is the type text that FWelfareMgr derives from iCon2,
                // followed by the raw iCon1.
                awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(1000036), FWelfareMgr.Instance.GetChouJiangType(activityArgInfo.iCon2), activityArgInfo.iCon1);
                break;
            case WFActivityType.WF_ACT_USE_GEM:
                awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(526), activityArgInfo.iCon2, FWelfareMgr.Instance.GetXiaoHaoType(activityArgInfo.iCon1));
                break;
            case WFActivityType.WF_ACT_TOP_UP:
            case WFActivityType.WF_ACT_VIP:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(527), activityArgInfo.iCon1.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 527);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(527);
                }
                break;
            case WFActivityType.WF_ACT_MONTH_CARD:
                // ChangeDiamondToRMB returns 0 when no table row has a base number equal to iCon1.
                // That case falls back to template 703 with the raw iCon1, and a match uses 528
                // with the looked-up value.
                int buyGemNum = ChangeDiamondToRMB(activityArgInfo.iCon1);
                if(buyGemNum == 0)
                {
                    try
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(703), activityArgInfo.iCon1.ToString());
                    }
                    catch
                    {
                        FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 703);
                        awardDesc.text = FTableMgr.Instance.GetPopMsgStr(703);
                    }
                }
                else
                {
                    try
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(528), buyGemNum.ToString());
                    }
                    catch
                    {
                        FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 528);
                        awardDesc.text = FTableMgr.Instance.GetPopMsgStr(528);
                    }
                }
                break;
            case WFActivityType.WF_ACT_WELCOME_BACK_SIGN:
                // iCon1 is multiplied by 60 before TransTime, so iCon1 = 5 passes 300.
                awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(529), FWelfareMgr.Instance.TransTime(activityArgInfo.iCon1 * ACTIVITY_END_OFFSET));
                break;
            case WFActivityType.WF_ACT_LEVEL_TIME:
                try
                {
                    // iCon1 is a packed version number that GetVersionStr splits into three dotted
                    // parts.
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Update_Get_Award_Item_Desc_Tips), GetVersionStr(activityArgInfo.iCon1));
                }
	            catch
	            {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700325);
	                awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Update_Get_Award_Item_Desc_Tips);
	            }
                break;
            case WFActivityType.WF_ACT_PKSCORE:
            case WFActivityType.WF_ACT_WINTIMS:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Join_PK_Get_Award_Item_Desc_Tips), GetPKActiveTypeStr(activityArgInfo.iCon2), activityArgInfo.iCon1.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700326);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Join_PK_Get_Award_Item_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_PKSTREAK_WIN:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Win_Get_Award_Item_Desc_Tips), GetPKActiveTypeStr(activityArgInfo.iCon2), activityArgInfo.iCon1.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700327);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Win_Get_Award_Item_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_BAIZHANCOUNT:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_High_Score_Award_Item_Desc_Tips), activityArgInfo.iCon1.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700334);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_High_Score_Award_Item_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_KILL_BOSS:
                try
                {
                    // When the gold boss challenge is locked or forbidden, the shown value is
                    // iCon1 * 3 + iCon2 - 1; otherwise it is iCon1 + iCon2 - 1. For iCon1 = 2 and
                    // iCon2 = 1 that gives 6 or 2.
                    if (FGlobalMiscData.Instance.CheckFuncLock((int)FUProtocolConst.FUNCFORBIT_TYPE.FUNCTION_BOSS_GOLD_CHALLENGE)
                        || FGlobalMiscData.Instance.CheckFuncForbid((int)FUProtocolConst.FUNCFORBIT_TYPE.FUNCTION_BOSS_GOLD_CHALLENGE))
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_Chlg_Award_Item_Desc_Tips), ((activityArgInfo.iCon1 * 3) + activityArgInfo.iCon2 - 1).ToString());
                    }
                    else
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_Chlg_Award_Item_Desc_Tips), (activityArgInfo.iCon1 + activityArgInfo.iCon2 - 1).ToString());
                    }
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700335);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_Chlg_Award_Item_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_PASS_TEAMPVE:
                // Both team-PvE helpers return an empty string when the level record is missing,
                // which leaves the description blank.
                awardDesc.text = GetPassTeamPveActStr(activityArgInfo.iCon1, activityArgInfo.iCon2);
                break;
            case WFActivityType.WF_ACT_TEAMPVE_SCORE:
                awardDesc.text = GetTeamPVEScoreActStr(activityArgInfo.iCon1, activityArgInfo.iCon2);
                break;
            case WFActivityType.WF_ACT_LEVEL_REACH:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Main_Role_Upgrade_Award_Desc), activityArgInfo.iCon1.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700422);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Main_Role_Upgrade_Award_Desc);
                }
                break;
            case WFActivityType.WF_ACT_COMPETING_DAYRANK:
                try
                {
                    awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Win_Desc_Tips), activityArgInfo.iCon2.ToString());
                }
                catch
                {
                    FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() tips is invaild, id:" + 700454);
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Win_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_COMPETING_DAILY:
                awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMRankMatch_XX_Desc_Tips);
                break;
            case WFActivityType.WF_ACT_COMPETING_LEVEL:
                try
                {
                    // The level name comes from the record keyed by iCon2. A missing record logs
                    // and shows the unformatted template.
                    ResLmLevelConfig fromLevelCfg = FTableMgr.Instance.resLMLevelCfg.FindRecord(activityArgInfo.iCon2);
                    if (fromLevelCfg != null)
                    {
                        awardDesc.text = String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Promotion_Desc_Tips), FTableMgr.BytesToString(ref fromLevelCfg.szName));
                    }
                    else
                    {
                        FFileLogger.LogError("FWelfareAwardItem::SetWelfareAwardItem() fromLevelCfg is null" + activityArgInfo.iCon2);
                        awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Promotion_Desc_Tips);
                    }
                }
                catch
                {
                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Promotion_Desc_Tips);
                }
                break;
            case WFActivityType.WF_ACT_MUSIC_HERO:
                // Nothing is written to the description when the shop item is unknown, so the
                // previous text stays.
                FShopItemInfo itemInfo = FBusinessMgr.Instance.GetShopItem(activityArgInfo.iCon1);
                if (itemInfo != null)
                {
                    BuyType type = BuyType.BUY_IDIP;
                    int resId = 0;
                    int revId = 0;
                    int qualityIndex = -1; //颜色index
                    string itemName = string.Empty;
                    // The idip entry is preferred over the cfg entry, and only the first item of
                    // the chosen entry is read. If neither exists, the type stays BUY_IDIP with an
                    // empty name.
                    if (itemInfo.idip != null)
                    {
                        type = (BuyType)itemInfo.idip.chShopType;
                        resId = itemInfo.idip.astItems[0].iResID;
                        revId = itemInfo.idip.astItems[0].iRevID;
                        itemName = FTableMgr.BytesToString(ref itemInfo.idip.szName);
                    }
                    else if (itemInfo.cfg != null)
                    {
                        type = (BuyType)itemInfo.cfg.chShopType;
                        resId = itemInfo.cfg.astItems[0].iResID;
                        revId = itemInfo.cfg.astItems[0].iRevID;
                        itemName = FTableMgr.BytesToString(ref itemInfo.cfg.szName);
                    }

                    // The quality colour is looked up only for weapons; other types keep index -1
                    // and pass it to GetColorDesc as is.
                    if (type == BuyType.BUY_WEAPON) //武器类
                    {
                        ResItemRevInfo reward = FTableMgr.Instance.itemIDRevTable.FindRecord(revId);
                        ResWeaponType db_weapon = FTableMgr.Instance.weaponTypeTable.FindRecord(resId);
                        if (db_weapon == null)
                        {
                            FFileLogger.Log("[FWelfareAwardItem]:: weapon == null");
                            // This early return also skips the go-button colouring and the VIP tip
                            // setup below, so those keep their previous state.
                            return;
                        }

                        if (reward != null)
                        {
                            // The quality of the reward-revision record wins; the weapon table
                            // quality is used only when that record is missing.
                            qualityIndex = StorageModule.Instance.GetColorIndexByQuality(reward.iQuality);
                        }
                        else
                        {
                            qualityIndex = StorageModule.Instance.GetColorIndexByQuality(db_weapon.iWeaponQuality);
                        }
                    }

                    awardDesc.text = FTableMgr.Instance.GetPopMsgStr(106) + "【" + StorageModule.Instance.GetColorDesc(qualityIndex) + itemName + "】";
                }
                break;
        }

        UIButton btn_go = btnGo.GetComponent<UIButton>();
        if (btn_go != null)
        {
            // Disabling the collider blocks clicks, and grey is only the visual cue; UpdateColor
            // applies the new default colour at once.
            btnGo.collider.enabled = enableGoto;
            if (enableGoto)
            {
                btn_go.defaultColor = Color.white;
            }
            else
            {
                btn_go.defaultColor = Color.gray;
            }
            btn_go.UpdateColor(true, true);
        }

        if (activityType == WFActivityType.WF_ACT_VIP)
        {
            int buyGemNum = activityArgInfo.iCon1;
            // VIP records 1, 3 and 5 are checked in rising order, and each threshold met
            // overwrites the click handler, so the highest level reached wins. For example, if
            // iCon1 meets the first two thresholds but not the third, the tips show level 3. The
            // button is switched on only by the first check.
            if (FTableMgr.Instance.vipcfg.FindRecord(1).iSaveGem <= buyGemNum)
            {
                moreTipsBtn.gameObject.SetActive(true);
                UIEventListener.Get(moreTipsBtn.gameObject).onClick = ShowVIP1Tips;
            }
            if (FTableMgr.Instance.vipcfg.FindRecord(3).iSaveGem <= buyGemNum)
            {
                UIEventListener.Get(moreTipsBtn.gameObject).onClick = ShowVIP3Tips;
            }
            if (FTableMgr.Instance.vipcfg.FindRecord(5).iSaveGem <= buyGemNum)
            {
                UIEventListener.Get(moreTipsBtn.gameObject).onClick = ShowVIP5Tips;
            }
        }
        else
        {
            moreTipsBtn.gameObject.SetActive(false);
        }
    }

    public void ShowVIP1Tips(GameObject go)
    {
        // The tip handlers do nothing without an awardMode, and they pass the VIP level with iCon1
        // from the stored info.
        if(awardMode)
        {
            awardMode.TipsDetail.Show(1, activityArgInfo.iCon1);
        }
    }
    public void ShowVIP3Tips(GameObject go)
    {
        if (awardMode)
        {
            awardMode.TipsDetail.Show(3, activityArgInfo.iCon1);
        }
    }
    public void ShowVIP5Tips(GameObject go)
    {
        if (awardMode)
        {
            awardMode.TipsDetail.Show(5, activityArgInfo.iCon1);
        }
    }

    private string GetVersionStr(int con)
    {
        // Splits a packed value into major, minor and patch parts: 1020003 gives 1, 20 and 3,
        // written as "1.20.3". Leading zeros are not padded.
        return (con / 1000000).ToString() + "." + ((con % 1000000) / 1000).ToString() + "." + (con % 1000).ToString();
    }

    private bool GetTeamPVEDifficultString(int levelId, out string difficult, out string levelName)
    {
        // Both outputs start empty, so callers get empty strings when false is returned.
        difficult = string.Empty;
        levelName = string.Empty;
        ResSubLevelDesc db_level = FTableMgr.Instance.subLevelDescTable.FindRecord(levelId);
        if (db_level == null)
        {
            FFileLogger.LogError("FWelfareAwardItem::GetTeamPVEDifficultString() desc is null, con1:" + levelId);
            return false;
        }

        levelName = FTableMgr.BytesToString(ref db_level.szName);
        // The level's iMode selects the difficulty label, and any mode without its own case gets
        // the general "any" label.
        switch ((ELevelDIF)db_level.iMode)
        {
            case ELevelDIF.LEVEL_DIF_EASY:
                difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Easy_Tips);
                break;
            case ELevelDIF.LEVEL_DIF_COMM:
                difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Comm_Tips);
                break;
            case ELevelDIF.LEVEL_DIF_NIGHTMARE:
                difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_NIGHTMARE_Tips);
                break;
            case ELevelDIF.LEVEL_DIF_HELL:
                difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_HELL_Tips);
                break;
            default:
                difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Any_Tips);
                break;
        }
        return true;
    }

    private string GetTeamPVEScoreActStr(int con1, int con2)
    {
        string difficult = string.Empty;
        string levelName = string.Empty;
        // A con1 of 0 means no specific level: the difficulty becomes the "any" label and the
        // level name stays empty. Otherwise a missing level aborts with an empty string.
        if (con1 == 0)
        {
            difficult = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Any_Tips);
        }
        else if (!GetTeamPVEDifficultString(con1, out difficult, out levelName))
        {
            FDebug.LogForDebug("GetTeamPVEScoreActStr, failed, levelId:" + con1);
            return string.Empty;
        }
        try
        {
            // The template receives the level name, the difficulty and con2, in that order.
            return String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Total_Score_Award_Desc), levelName, difficult, con2.ToString());
        }
        catch
        {
            FFileLogger.LogError("FWelfareAwardItem::GetTeamPVEScoreActStr() tips is invaild, id:" + 700419);
            return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Total_Score_Award_Desc);
        }
    }

    private string GetPassTeamPveActStr(int con1, int con2)
    {
        string difficult = string.Empty;
        string levelName = string.Empty;
        // Unlike the score variant, this one has no level-0 shortcut, so con1 must name an
        // existing level.
        if (!GetTeamPVEDifficultString(con1, out difficult, out levelName))
        {
            FDebug.LogForDebug("GetTeamPVEDifficultString, failed, levelId:" + con1);
            return string.Empty;
        }
        try
        {
            return String.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_TeamPve_Award_Item_Desc_Tips), levelName, difficult, con2.ToString());
        }
        catch
        {
            FFileLogger.LogError("FWelfareAwardItem::GetPassTeamPveActStr() tips is invaild, id:" + 700336);
            return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_TeamPve_Award_Item_Desc_Tips);
        }
    }
	private string GetPKActiveTypeStr(int type)
    {
        // Maps a PK activity type to its label; types without a case give an empty string, which
        // the caller formats as-is.
        switch ((PKActType)type)
        {
            case PKActType.PK_ACT_1V1:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips3);
            case PKActType.PK_ACT_COMPETITION:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips4);
            case PKActType.PK_ACT_ZONE:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips2);
            case PKActType.PK_ACT_TOPCOMPETITION:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips5);
            case PKActType.PK_ACT_KINGCOMPETITION:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips6);
            case PKActType.PK_ACT_ALL:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips1);
            case PKActType.PK_ACT_1V1_PVE:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips7);
            default:
                return string.Empty;
        }
    }

    private int ChangeDiamondToRMB(int diamond)
    {
        int rmb = 0;
        ResAndroidDiamondCfg record = null;
        // This is a linear scan that returns the iRMB of the first row whose iBaseNum equals the
        // input; with no match the result is 0.
        for (int i = 0; i < FTableMgr.Instance.androidDiamondCfg.Count; i++)
        {
            record = FTableMgr.Instance.androidDiamondCfg.GetRecord(i);
            if (record.iBaseNum == diamond)
            {
                return record.iRMB;
            }
        }
        return rmb;
    }

    void OnGoEnsure(bool isGo)
    {
        // Callback of the ended-activity popup: only the confirming answer navigates, and the
        // other answer just closes.
        if (isGo)
        {
            GoOtherPanel();
        }
    }

    public void OnBtnGoClick(GameObject object1)
    {
        // An ended activity does not block navigation. It asks first, and OnGoEnsure then calls
        // GoOtherPanel on confirmation.
        if (CheckActivityIsEnd())
        {
            FPopMsgMgr.Instance.Show(ACTIVITY_IS_END_ACTIVITY, POPMSG_TYPE.OK_NO, string.Empty, OnGoEnsure,
                        FTableMgr.Instance.GetPopMsgStr(100), FTableMgr.Instance.GetPopMsgStr(101));
        }
        else
        {
            GoOtherPanel();
        }
    }

    private void GoOtherPanel()
    {
        // Each activity type selects a target screen, and types without a case do nothing on
        // click.
        switch (activityType)
        {
            case WFActivityType.WF_ACT_MONTH_CARD:
            case WFActivityType.WF_ACT_TOP_UP:
            case WFActivityType.WF_ACT_VIP:
            case WFActivityType.WF_ACT_TITAN:
                {
                    //进入充值界面
                    if (FFEStateManager.Instance.CheckIsExist(typeof(FFERechargeState)))
                    {
                        break;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState),string.Empty);
                    break;
                }
            case WFActivityType.WF_ACT_WELCOMEBACK:
            case WFActivityType.WF_ACT_USE_GEM:
                {
                    // A disabled shop shows a 2-second tip instead of switching; otherwise the
                    // shop opens on the Lottery tab.
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)FUMSG_ID.FUMSG_BONUS_GOTO_NO_OPEN), 2.0f);
                    }
                    else
                    {
                        //进入商店界面->特惠商店
                        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Lottery, null);
                        break;
                    }
                    break;
                }
            case WFActivityType.WF_ACT_LEVEL_TIME:
                {
                    Application.OpenURL("http://portal.example/act/a20150730update/");
                    break;
                }
            case WFActivityType.WF_ACT_PKSCORE:
            case WFActivityType.WF_ACT_WINTIMS:
            case WFActivityType.WF_ACT_PKSTREAK_WIN:
                {
                    //进入对战界面
                    RoomType roomType = RoomType.ROOM_TYPE_CTF;
                    PVPMatchSubType matchSubType = PVPMatchSubType.PVP_MATCH_SUB_MAX;
                    // iCon2 holds the PK type, and GetPVPType fills the room and match subtype for
                    // it before the PvP entry is opened.
                    GetPVPType((PKActType)activityArgInfo.iCon2,out roomType,out matchSubType);
                    FRandTaskMgr.OnGotoPVP(roomType, matchSubType);
                    break;
                }
            case WFActivityType.WF_ACT_BAIZHANCOUNT:
            case WFActivityType.WF_ACT_KILL_BOSS:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)FUMSG_ID.FUMSG_BONUS_GOTO_NO_OPEN), 2.0f);
                    }
                    else
                    {
                        // The same lock-or-forbid check as the description picks the challenge
                        // state: the older one when the boss gold challenge is unavailable, the
                        // newer one otherwise.
                        if (FGlobalMiscData.Instance.CheckFuncLock((int)FUProtocolConst.FUNCFORBIT_TYPE.FUNCTION_BOSS_GOLD_CHALLENGE)
                            || FGlobalMiscData.Instance.CheckFuncForbid((int)FUProtocolConst.FUNCFORBIT_TYPE.FUNCTION_BOSS_GOLD_CHALLENGE))
                        {
                            //切换到挑战->挑战界面
                            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState),null,null);
                        }
                        else
                        {
                            //切换到挑战->挑战界面
                            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState), null, null);
                        }
                        break;
                    }
                    break;
                }
            case WFActivityType.WF_ACT_PASS_TEAMPVE:
            case WFActivityType.WF_ACT_TEAMPVE_SCORE:
                {
                    //进入多人副本界面
                    FRandTaskMgr.OnGotoPVETeam(activityArgInfo.iCon1);
                    break;
                }
            case WFActivityType.WF_ACT_LEVEL_REACH:
                {
                    // The upgrade state is not re-entered when it already exists. Otherwise the
                    // main role's GID is set as the shown actor before switching, so the screen
                    // opens on that role.
                    if (FFEStateManager.Instance.CheckIsExist(typeof(FFEPlayerUpgradeState)))
                    {
                        break;
                    }
                    FUIActorUtil.Instance.NowShowGid = StorageModule.Instance.GetMainRoleGID();
                    FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState), null, null);
                    break;
                }
            case WFActivityType.WF_ACT_COMPETING_DAYRANK:
                {
                    //竞技场当日战力排行
                    if (FCompetitionMgr.Instance.GetLMID() != -1)
                    {
                        FFEStateManager.Instance.ReplaceState(typeof(FFECompetitionState), null, null);
                    }
                    else
                    {
                        FCompetitionMgr.Instance.NeedGoto = 2;
                        FJJCRequest.Instance.SendApplyPlayerInfo();
                    }

                    break;
                }
            case WFActivityType.WF_ACT_COMPETING_DAILY:
                {
                    //竞技场当日战力排行
                    if (FCompetitionMgr.Instance.GetLMID() != -1)
                    {
                        FFEStateManager.Instance.ReplaceState(typeof(FFECompetitionState), null, null);
                    }
                    else
                    {
                        FCompetitionMgr.Instance.NeedGoto = 3;
                        FJJCRequest.Instance.SendApplyPlayerInfo();
                    }

                    break;
                }
            case WFActivityType.WF_ACT_COMPETING_LEVEL:
                {
                    //竞技场当日战力排行
                    if (FCompetitionMgr.Instance.GetLMID() != -1)
                    {
                        FFEStateManager.Instance.ReplaceState(typeof(FFECompetitionState), null, null);
                    }
                    else
                    {
                        FCompetitionMgr.Instance.NeedGoto = 4;
                        FJJCRequest.Instance.SendApplyPlayerInfo();
                    }

                    break;
                }
            case WFActivityType.WF_ACT_MUSIC_HERO:
                {
                    FShopItemInfo itemInfo = FBusinessMgr.Instance.GetShopItem(activityArgInfo.iCon1);
                    if (itemInfo != null)
                    {
                        BuyType type = BuyType.BUY_IDIP;
                        // The shop type is resolved the same way as in the description, with idip
                        // before cfg. It selects the shop tab, and types without a case do
                        // nothing.
                        if (itemInfo.idip != null)
                        {
                            type = (BuyType)itemInfo.idip.chShopType;
                        }
                        else if (itemInfo.cfg != null)
                        {
                            type = (BuyType)itemInfo.cfg.chShopType;
                        }

                        switch (type)
                        {
                            case BuyType.BUY_WEAPON: //武器
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropWeapon, null);
                                break;
                            case BuyType.BUY_WEAPON_HAND_ARMOR: //盾
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropLansquent, null);
                                break;
                            case BuyType.BUY_CONSUMABLE_ITEM:  //道具类
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum, null);
                                break;
                            case BuyType.BUY_WEAPON_SKIN: //武器皮肤
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropSkin, null);
                                break;
                            case BuyType.BUY_WEAPONMOUDLE: //武器配件
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropWeaponSkin, null);
                                break;
                            case BuyType.BUY_BAG: //背包type=9
                                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropBag, null);
                                break;
                        }
                    }
                    break;
                }

        }
    }

    public bool CheckActivityIsEnd()
    {
        //活动无结束时间，不显示
        if (activityCfg.dwEndTimeStamp == 0)
        {
            return false;
        }

        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
        // The activity counts as ended 60 seconds before its end timestamp. With an end of 1000, a
        // server time of 941 returns true and 940 returns false.
        if (activityCfg.dwEndTimeStamp - ACTIVITY_END_OFFSET < nowTime)
        {
            return true;
        }
        return false;
    }

    private void GetPVPType(PKActType pkActType,out RoomType roomType,out PVPMatchSubType matchSubType)
    {
        // Types other than the two listed keep the CTF room and the SUB_MAX subtype set here.
        roomType = RoomType.ROOM_TYPE_CTF;
        matchSubType = PVPMatchSubType.PVP_MATCH_SUB_MAX;
        switch (pkActType)
        {
            case PKActType.PK_ACT_1V1_PVE:
                roomType = RoomType.ROOM_TYPE_1V1;
                matchSubType = PVPMatchSubType.PVP_MATCH_SUB_1V1_PVE;
                break;
            case PKActType.PK_ACT_3V3:
                roomType = RoomType.ROOM_TYPE_3V3;
                matchSubType = PVPMatchSubType.PVP_MATCH_SUB_3V3;
                break;
            default:
                break;
        }
    }
}
