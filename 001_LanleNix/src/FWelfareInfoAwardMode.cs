/*
 * Fills a welfare-activity panel from one FIdipAct. SetWelfareInfo stores the act, its cfg and its
 * type, refreshes the VIP/level limit labels and hides the optional widgets. It then dispatches on
 * the activity type to one Update…WelfareInfo method. Each of those sets the header texture and a
 * description, some also fill a progress row, and each ends in SetWelfareItem. That call rebuilds
 * activityAwardList by merging config args with equal iCon1/iCon2 and turning resource amounts
 * into leading items, then binds the scroll view, which calls UpdateWelfareAwardItem once per row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FWelfareInfoAwardMode : MonoBehaviour
{
    /// <summary>
    /// Pop-message table IDs read by the Update…WelfareInfo methods below; the two LJCZ IDs are
    /// shared by UpdateLJCZWelfareInfo and UpdateNewerLJCZWelfareInfo, and the two CZFZ IDs are
    /// chosen between by activity ID.
    /// </summary>
    private const int SCCZ_WELFARE_DESC_TIPS_ID = 530;
    private const int CJ_WELFARE_DESC_TIPS_ID = 531;
    private const int LJXH_WELFARE_DESC_TIPS_ID = 532;
    private const int LJXH_WELFARE_PROCESS_DESC_TIPS_ID = 533;
    private const int LJCZ_WELFARE_DESC_TIPS_ID = 534;
    private const int LJCZ_WELFARE_PROCESS_DESC_TIPS_ID = 535;
    private const int CZFZ_WELFARE_DESC_TIPS_ID1 = 536;
    private const int CZFZ_WELFARE_DESC_TIPS_ID2 = 537;
    private const int ZXSC_WELFARE_DESC_TIPS_ID = 672;
    private const int ZXSC_WELFARE_PROCESS_DESC_TIPS_ID = 538;
    public FScrollView welFareAwardsScrollView;
    public UITexture welfareTexture;
    public UILabel welfareDesc;
    /// <summary>
    /// processValue, processLabel and processSprite are filled only by the XH, LJCZ and newer LJCZ
    /// views, which then show processGo; processDesc is filled and shown only by the ZXSC view.
    /// </summary>
    public UILabel processValue;
    public UILabel processLabel;
    public UISprite processSprite;
    public UILabel processDesc;
    public GameObject processGo;
    public UILabel vipLimit;
    public UILabel levelLimit;

    public FWelfareNewerAwardDetail TipsDetail;

    /// <summary>
    /// Set by SetWelfareInfo and read by every later step, including the row callback and
    /// CheckAwardIsGetted; activityCfg is idipAct.cfg and activityType is its chType cast to the
    /// enum.
    /// </summary>
    private protocol.WFActivityType activityType;
    private FIdipAct idipAct;
    private protocol.ActivityCfg activityCfg;
    /// <summary>
    /// Cleared and refilled in place by GetActivityArgList on each SetWelfareItem; the scroll
    /// view's row callback indexes into it, so its count must stay the one that was bound.
    /// </summary>
    private List<ActivityAwardInfo> activityAwardList = new List<ActivityAwardInfo>();
    /// <summary>
    /// Starts true and is recomputed by RefreshLimit on every SetWelfareInfo, then passed unchanged
    /// to every award row.
    /// </summary>
    private bool enableBtnGoto = true; //玩家VIP等级与等级是否可以跳转

    #region 福利信息通用接口

    /// <summary>
    /// A null act or null cfg is logged and the panel is left as it was. The fields are stored
    /// first because every update method reads them. HideInfo runs before the switch, so widgets
    /// shown for the previous activity stay hidden unless the new type turns them on again.
    /// WF_EVALUATION and any type missing from the switch get their limits refreshed and widgets
    /// hidden, but no texture, description or award list.
    /// </summary>
    public void SetWelfareInfo(FIdipAct idipAct)
    {
        if (idipAct == null || null == idipAct.cfg) {
            FFileLogger.LogError("FWelfareInfo::SetWelfareInfo() dicShowActive is error");
            return;
        }
        this.idipAct   = idipAct;
        this.activityCfg  = idipAct.cfg;
        this.activityType = (protocol.WFActivityType)idipAct.cfg.chType;
        RefreshLimit(idipAct.cfg);

        HideInfo();

        switch (activityType) {
        case protocol.WFActivityType.WF_IDIPACT_SINGLE_CHANNEL_MONEY_TODAY:
            UpdateSCCZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_MONEY_SERIAL:
            UpdateCJWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_COST_ACCUMULATE:
            UpdateXHWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_MONEY_ACCUMULATE:
            UpdateLJCZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_MONEY_ACCUMULATE_NEWER:
            UpdateNewerLJCZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_FIRST_PAY:
            UpdateCZFZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_TIME_ONLINE:
            UpdateZXSCWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_CHAT_FRIEND:
            UpdateGXBBWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_PK_FRIEND:
            UpdateCYPKWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_TEAM_FRIEND:
            UpdatePKSLWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_INVITATION_FRIEND:
            UpdateTZGFWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_INVITED_FRIEND:
            UpdateTGTZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_INVITED_REGISTER:
            UpdateTGHZWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_TEAM_ROLE_SCORE:
            UpdateTeamPVEScoreWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_ROLE_UP:
            UpdateRoleUpgradeWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_PVP_MATCH_RESULT_WIN:
            UpdateLMMatchWinWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_PVP_MATCH_WIN_STREAK:
            UpdateLMRankMatchXXWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_FIRSTMAP:
            UpdatePromotionWelfareInfo();
            break;
        case protocol.WFActivityType.WF_IDIPACT_GIVE_GIFT:
            UpdatePropGiveGiftInfo();
            break;
        case protocol.WFActivityType.WF_EVALUATION:
            //需要在FWelfareMgr里剔除活动
            break;
        }
    }

    /// <summary>
    /// Hides the progress row, the progress description and the main description. The Unity object
    /// checks let a prefab leave any of the three unassigned.
    /// </summary>
    private void HideInfo()
    {
        if (processGo)
            processGo.SetActive(false);
        if (processDesc)
            processDesc.gameObject.SetActive(false);
        if (welfareDesc)
            welfareDesc.gameObject.SetActive(false);
    }

    //福利顶部的标题
    private void SetWelfareTexture(string path)
    {
        if (null == welfareTexture){
            FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareTexture() welfareTexture is null");
            return;
        }
        welfareTexture.enabled = false;
        FResourceMgr.Instance.LoadTexture(welfareTexture, path);
        welfareTexture.enabled = true;
    }

    //福利描述，包括活动周期等
    private void SetWelfareDesc(string desc, protocol.ActivityCfg activityCfg = null)
    {
        if (null == welfareDesc){
            FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareDesc() welfareDesc is null");
            return;
        }

        if (activityCfg != null && activityCfg.chType != (int)protocol.WFActivityType.WF_IDIPACT_FIRST_PAY) {
            desc = Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szBeginTime)).ToString("yyyy/MM/dd HH:mm") + " - " +
                   Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szEndTime)).ToString("yyyy/MM/dd HH:mm") + desc;
        }
        

        welfareDesc.text = desc;
        welfareDesc.gameObject.SetActive(true);
    }

    /// <summary>
    /// Must run after activityCfg is set. It rebuilds activityAwardList from the cfg's astArgList
    /// and binds the scroll view with the resulting count; the rows are then filled through
    /// UpdateWelfareAwardItem.
    /// </summary>
    private void SetWelfareItem()
    {
        GetActivityArgList(activityCfg.astArgList);
        welFareAwardsScrollView.BindDataSource(activityAwardList.Count, UpdateWelfareAwardItem);
    }

    #endregion

    private void UpdateSCCZWelfareInfo()        //1
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_06"));

        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(SCCZ_WELFARE_DESC_TIPS_ID), activityCfg);

        SetWelfareItem();
    }

    private void UpdateCJWelfareInfo()          //2
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_02"));

        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(CJ_WELFARE_DESC_TIPS_ID), activityCfg);

        SetWelfareItem();
    }

    private void UpdateXHWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_04"));

        // Formats the description with the text FWelfareMgr.GetXiaoHaoType returns for iCon1 of
        // idipAct.args[0], so args needs at least one entry.
        string desc = string.Format(FTableMgr.Instance.GetPopMsgStr(LJXH_WELFARE_DESC_TIPS_ID),
                                    FWelfareMgr.Instance.GetXiaoHaoType(idipAct.args[0].iCon1));
        SetWelfareDesc(desc, activityCfg);

        // The progress value is the activity state's iMiscData, or "0" when the manager holds no
        // state for this activity ID.
        FIDIPActiveState info = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(activityCfg.iActivityID);
        processValue.text = info==null? "0" : info.iMiscData.ToString();
        processLabel.text = FTableMgr.Instance.GetPopMsgStr(LJXH_WELFARE_PROCESS_DESC_TIPS_ID);

        if (activityAwardList != null && activityAwardList.Count > 0) {
            // iCon1 of the first award entry picks the icon: 2 selects the gold sprite sized
            // 43x42, and any other value selects the diamond sprite sized 50x40.
            processSprite.spriteName = activityAwardList[0].iCon1 == 2 ? "T_Icon_Gold_01" : "T_Icon_Diamond_01";
            processSprite.width  = activityAwardList[0].iCon1 == 2 ? 43 : 50;
            processSprite.height = activityAwardList[0].iCon1 == 2 ? 42 : 40;
        }
        
        processGo.SetActive(true);


        SetWelfareItem();
    }

    private void UpdateLJCZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_03"));

        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(LJCZ_WELFARE_DESC_TIPS_ID), activityCfg);

        FIDIPActiveState info = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(activityCfg.iActivityID);
        processValue.text = info==null? "0" : info.iMiscData.ToString();
        processLabel.text = FTableMgr.Instance.GetPopMsgStr(LJCZ_WELFARE_PROCESS_DESC_TIPS_ID);
        // Unlike the XH view, this view always uses the diamond icon at 50x40.
        processSprite.spriteName = "T_Icon_Diamond_01";
        processSprite.width = 50;
        processSprite.height = 40;
        processGo.SetActive(true);

        SetWelfareItem();
    }

    private void UpdateNewerLJCZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_29"));

        // Uses the same description and progress texts as UpdateLJCZWelfareInfo; only the header
        // texture differs.
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(LJCZ_WELFARE_DESC_TIPS_ID), activityCfg);
        
        FIDIPActiveState info = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(activityCfg.iActivityID);
        processValue.text = info==null? "0" : info.iMiscData.ToString();
        processLabel.text = FTableMgr.Instance.GetPopMsgStr(LJCZ_WELFARE_PROCESS_DESC_TIPS_ID);
        processSprite.spriteName = "T_Icon_Diamond_01";
        processSprite.width = 50;
        processSprite.height = 40;
        processGo.SetActive(true);
        
        SetWelfareItem();
    }

    //首充
    private void UpdateCZFZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_01"));

        // Activity ID -2 selects the first description text and any other ID selects the second.
        // SetWelfareDesc adds no time prefix here, because this is the first-pay type.
        if (activityCfg.iActivityID == -2){
            SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(CZFZ_WELFARE_DESC_TIPS_ID1), activityCfg);
        }else{
            SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(CZFZ_WELFARE_DESC_TIPS_ID2), activityCfg);
        }

        SetWelfareItem();
    }

    //在线时长
    private void UpdateZXSCWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_05"));

        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(ZXSC_WELFARE_DESC_TIPS_ID), activityCfg);

        FIDIPActiveState info = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(activityCfg.iActivityID);
        // The caption and the time value are each wrapped in a color tag closed by [-]. With no
        // state, message 1000010 is formatted with "0"; otherwise FWelfareMgr.TransTime formats
        // iMiscData.
        processDesc.text = "[57ff40]"+FTableMgr.Instance.GetPopMsgStr(ZXSC_WELFARE_PROCESS_DESC_TIPS_ID) + "[-]" +"[ffd51c]"
                           + (info == null ? string.Format(FTableMgr.Instance.GetPopMsgStr(1000010),"0") : FWelfareMgr.Instance.TransTime(info.iMiscData) ) +"[-]";
        processDesc.gameObject.SetActive(true);

        SetWelfareItem();
    }

    private void UpdateGXBBWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_09"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Update_Get_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdateCYPKWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_10"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Join_PK_Get_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdatePKSLWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_11"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Win_Get_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdateTZGFWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_12"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Chlg_High_Score_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdateTGTZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_13"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_Chlg_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdateTGHZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_14"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_TeamPve_Award_Desc_Tips), activityCfg);
        SetWelfareItem();
    }

    private void UpdateTeamPVEScoreWelfareInfo()
    {
        // Shares the Welfare_TOP_14 header texture with UpdateTGHZWelfareInfo.
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_14"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Team_PVE_Total_Score_Detail_Desc), activityCfg);
        SetWelfareItem();
    }

    private void UpdateRoleUpgradeWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_23"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Main_Role_Upgrade_Detail_Desc), activityCfg);
        SetWelfareItem();
    }

    private void UpdateLMMatchWinWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_24"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Win_Desc), activityCfg);
        SetWelfareItem();
    }

    private void UpdateLMRankMatchXXWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_25"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMRankMatch_XX_Desc), activityCfg);
        SetWelfareItem();
    }

    private void UpdatePromotionWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_26"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Pass_LMMatch_Promotion_Desc), activityCfg);
        SetWelfareItem();
    }

    private void UpdatePropGiveGiftInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_27"));
        SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Prop_Give_Gift_Desc), activityCfg);
        SetWelfareItem();
    }

    /// <summary>
    /// Each arg is merged into an entry with the same iCon1 and iCon2 pair, and entries keep the
    /// order of their first appearance. A later duplicate appends its items, skipping iItemID 0,
    /// and adds its diamond, money, physical and score amounts to that entry. For example, args
    /// (1,5, diamond 10) and (1,5, diamond 20, one item) give one entry with diamond 30 plus that
    /// item. isComplete is set only when an entry is first created.
    /// </summary>
    private void GetActivityArgList(protocol.ActivityArgInfo[] arg)
    {
        activityAwardList.Clear();

        for (int i = 0; i < arg.Length; i++) {
            bool merged = false;
            for (int j = 0; j < activityAwardList.Count; j++) {
                if (activityAwardList[j].iCon1 == arg[i].iCon1 && activityAwardList[j].iCon2 == arg[i].iCon2) {
                    for (int k = 0; k < arg[i].astItemList.Length; ++k) {
                        if (arg[i].astItemList[k].iItemID == 0)
                            continue;

                        activityAwardList[j].astItemList.Add(arg[i].astItemList[k]);
                    }

                    activityAwardList[j].iDiamond  += arg[i].iDiamond;
                    activityAwardList[j].iMoney    += arg[i].iMoney;
                    activityAwardList[j].iPhysical += arg[i].iPhysical;
                    activityAwardList[j].iScore    += arg[i].iScore;
                    merged = true;
                    break;
                }
            }

            if (!merged) {
                ActivityAwardInfo info = new ActivityAwardInfo();
                info.iCon1 = arg[i].iCon1;
                info.iCon2 = arg[i].iCon2;
                info.iDiamond  = arg[i].iDiamond;
                info.iMoney    = arg[i].iMoney;
                info.iPhysical = arg[i].iPhysical;
                info.iScore    = arg[i].iScore;

                for (int j = 0; j < arg[i].astItemList.Length; ++j) {
                    info.astItemList.Add(arg[i].astItemList[j]);
                }

                info.isComplete = CheckAwardIsGetted(arg[i].iCon1, arg[i].iCon2);

                activityAwardList.Add(info);
            }
        }

        // Runs after merging, so each summed amount becomes a single item rather than one item per
        // arg.
        AdjustMoneyToItems();
    }

    /// <summary>
    /// Every insert goes to index 0, so an entry's list ends up ordered diamond, money, power,
    /// point, then the config items. Point items get quality 7 and the others 0.
    /// </summary>
    private void AdjustMoneyToItems()
    {
        for (int i = 0; i < activityAwardList.Count; ++i) {
            AddItemToList((int)protocol.ActResID.AR_IDIP_RES_POINT,   activityAwardList[i].iScore, 7,  ref activityAwardList[i].astItemList);
            AddItemToList((int)protocol.ActResID.AR_IDIP_RES_POWER,   activityAwardList[i].iPhysical, 0, ref activityAwardList[i].astItemList);
            AddItemToList((int)protocol.ActResID.AR_IDIP_RES_MONEY,   activityAwardList[i].iMoney, 0, ref activityAwardList[i].astItemList);
            AddItemToList((int)protocol.ActResID.AR_IDIP_RES_DIAMOND, activityAwardList[i].iDiamond, 0, ref activityAwardList[i].astItemList);
        }
    }

    /// <summary>
    /// Builds an item whose iItemID is the resource ID and whose count is num. Only a zero amount
    /// is skipped; a negative amount is still inserted.
    /// </summary>
    private void AddItemToList(int resId, int num, int quality, ref List<protocol.ActivityItemInfo> itemList)
    {
        if (0 == num)
            return;

        protocol.ActivityItemInfo info = new protocol.ActivityItemInfo();
        info.iItemID = resId;
        info.iItemNum = num;
        info.iItemQuality = quality;
        itemList.Insert(0,info);
    }

    private void GetAwardItems()
    {
    }

    /// <summary>
    /// Returns true when the activity state has an activityUDOne record with the same iCon1/iCon2
    /// pair. It returns false when the state or the array is missing. It reads activityCfg, so
    /// SetWelfareInfo must have run first.
    /// </summary>
    public bool CheckAwardIsGetted(int con1, int con2)
    {
        FIDIPActiveState info = FGameRoot.Instance.idipActiveMgr.GetIdipActivityState(activityCfg.iActivityID);
        if (info == null || null == info.activityUDOne)
            return false;

        for (int i = 0; i < info.activityUDOne.Length; ++i) {
            if (info.activityUDOne[i].iCon1 == con1 && info.activityUDOne[i].iCon2 == con2)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Scroll-view callback; index must lie within activityAwardList. Rows without
    /// FWelfareAwardItem are left untouched. Other rows get a back reference to this mode plus
    /// their entry, the activity type, the cfg and enableBtnGoto.
    /// </summary>
    public void UpdateWelfareAwardItem(Transform tran, int index)
    {
        FWelfareAwardItem item = tran.gameObject.GetComponent<FWelfareAwardItem>();
        if (item != null) {

            item.awardMode = this;
            item.SetWelfareAwardItem(activityAwardList[index], activityType, activityCfg, enableBtnGoto);
        }
    }

    //显示VIP与等级跳转条件
    private void RefreshLimit(protocol.ActivityCfg cfg)
    {
        // Resets to allowed and hides both labels first, so a null cfg leaves no stale limits.
        // Otherwise FGlobalMiscData.CheckVipAndLevelEnable decides enableBtnGoto from the four
        // bounds.
        enableBtnGoto = true;

        vipLimit.gameObject.SetActive(false);
        levelLimit.gameObject.SetActive(false);
        if (null == cfg) {
            return;
        }

        enableBtnGoto = FGlobalMiscData.CheckVipAndLevelEnable(cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel,
                            cfg.chCompassableMinLevel, cfg.chCompassableMaxLevel);

        //VIP
        if (cfg.chCompassableMaxVIPLevel != 0) {
            // A VIP max of 0 means no VIP bound, and the label stays hidden. Equal min and max
            // format message 1118 with the single level and nest the result in 700406; unequal
            // bounds pass min and max to 1117.
            vipLimit.gameObject.SetActive(true);
            //只有最大VIPLevel
            if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel) {
                string temp = string.Format(FTableMgr.Instance.GetPopMsgStr(1118),cfg.chCompassableMaxVIPLevel);
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700406), temp);
            } else {
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1117),
                    cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel);
            }
        }

        //角色等级
        if (cfg.chCompassableMaxLevel != 0) {
            // Same rule for role level, but both cases use message 700408. Equal bounds pass the
            // level; otherwise a string is built from min and max, so min 10 and max 30 give
            // "10~30".
            levelLimit.gameObject.SetActive(true);

            if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel) {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMaxLevel);
            } else {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408),
                                        cfg.chCompassableMinLevel+"~"+cfg.chCompassableMaxLevel);
            }
        }
    }
}
