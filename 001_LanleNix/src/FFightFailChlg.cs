/*
 * Shows and drives the end-of-run result panel for challenge mode: level reached, an animated
 * score count-up, the experience bar, reward items, bonus badges and the exit buttons. Show(int,
 * int, int, int) is the entry point: it resets the per-show counters, stores the platform bonus
 * arguments, then fills the panel through ShowChlgCompletionInfo, ShowRewardItems and
 * ShowExtraBonus in that order. The gold and diamond labels are written only after
 * ShowRewardItems, because that step adds drop-box currency into battleGold and battleDiamond.
 * Update then plays the experience bar, the score count-up and the delayed pop-up manager enable,
 * all timed with real time. The score thresholds loaded on show are read again by the show-off and
 * detail buttons, and every exit button goes through ExitChlgResult.
 */
using UnityEngine;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using protocol;

public class FFightFailChlg : MonoBehaviour, IEventListener
{
    public FUIItem[] rewardItems;
    public UILabel curLevelLabel;
    public	UILabel curLevelBgLabel;
    public UILabel curScoreLabel;
    public UILabel curGoldLabel;
    public UILabel curChlgMoneyLabel;
    public UILabel curDiamondLabel;
	
	public UILabel curCharacterLevelLabel;
	public UILabel expLabel;
	public UISlider expSlider;
    public GameObject btnExpAdd;
    public GameObject expAddTipsGo;
    public UILabel expAddTitle;
    public UILabel expAddDesc;
	
    //extra bonus
    public GameObject QQPlatformVipObj;
    public UILabel QQPlatformVipLabel;
    public UISprite QQVipLog;
    public UILabel QQVipDesc;
    public GameObject WXPlatformVipObj;
    public UILabel WXPlatformVipLabel;
    public GameObject QQPlatformLoginObj;
    public UILabel QQPlatformLoginLabel;
    public GameObject WarblessExpObj;
    public UILabel WarblessExpLabel;
    public GameObject WarblessScoreObj;
    public UILabel WarblessScoreLabel;
    public GameObject GameVipObj;
    public UILabel GameVipLabel;
    public GameObject IDIPScoreObj;
    public UILabel IDIPScoreLabel;
    public GameObject IDIPGoldObj;
    public UILabel IDIPGoldLabel;
    public GameObject MCardObj;
    public UILabel MCardLabel;
    //bottom btns
    public GameObject btnReturn;
    public GameObject btnGetTaskAward;
    public GameObject btnGetAchieveAward;
    public GameObject btnPlayAgain;
    public GameObject btnShowOff;
    public GameObject btnDetail;
    public GameObject btnRewardItemDetail;

    //show off
    public GameObject breakRecord;
    public GameObject justOK;
    public GameObject weeklyHighest;

    public GameObject effect1;
    public GameObject effect2;
	
    //anim
    public UIPanel uiPanel;
    public GameObject boxEffect;

    private int curLevel = 0;
    private float curScore = 0;
    private int curGold = 0;
    private int curChlgMoney = 0;
    private int weeklyHighestScore = 0;
    private int historicHighestScore = 0;    
    private int platVip;
    private int platLogin;
    private int platVipBonusValue;
    private int platLoginBonusValue;
    /// <summary>
    /// Seconds between score count-up ticks in StartScoreAdd.
    /// </summary>
    private float addScoreSpeed = 0.04f;

    /// <summary>
    /// Set only by its initializer and decremented in every Update, so the experience bar waits
    /// about three seconds of active frames before it starts filling.
    /// </summary>
    private float expAnimDelay = 3.0f;
    /// <summary>
    /// Counts down in Update and is reset to 2 by Show; when it crosses zero, the inner pop-up
    /// manager is enabled and updated once.
    /// </summary>
    private float delayShowSpecial = 2.0f;
    public AudioSource scroeAudio;
    public AudioSource scroeAudioEnd;
	public GameObject shareAward;
    public GameObject firstChlgAddObj;

    /// <summary>
    /// True while the score count-up is running; it stays set across Hide, so Show(bool) can resume
    /// the count-up and its sound.
    /// </summary>
    private bool scoreAddFlag;
    private int toScore;
    private int curShowScore;
    private float durTime;
    private float preTime;
    private float curTime;
    private float delayTime;
    private float delayDurTime;
    private float scoreMusicDelay;

    /// <summary>
    /// Role level after the run, read in ShowLevelExp; Update writes it to the label when the bar
    /// animation ends.
    /// </summary>
    private int curLv;
    /// <summary>
    /// Level at the start of the run; Update increments it each time the bar wraps, so during the
    /// animation it is the level on display.
    /// </summary>
    private int initLv;
    private float initExp;
    /// <summary>
    /// Bar distance to animate, in level units, where 1.0 is one full level; it includes whole
    /// levels gained plus the change in fraction.
    /// </summary>
    private float addExp;
    private float curAddExp;
    private float curValue;
    /// <summary>
    /// Bar position in the range 0 to 1 that Update advances; it starts from the fraction computed
    /// in Awake.
    /// </summary>
    private float curSliderValue;
    private bool bAnimAddExp;

    private UICamera uiCamera;
    /// <summary>
    /// Gold and diamond counts taken out of drop-box items in ShowRewardItems; Show clears both
    /// first because they are added with +=.
    /// </summary>
    private int battleGold;
    private int battleDiamond;
	
    /// <summary>
    /// Registers the panel on the HUD, then hides it until Show is called. It also copies the
    /// role's level and experience at the start of the run into the bar. GetLevelTotalExp is used
    /// as a cumulative total. For example, with initLv 3, a total of 100 for level 2, 300 for level
    /// 3 and initExp 150, the bar starts at (150-100)/(300-100) = 0.25.
    /// </summary>
    void Awake()
    {
        if(FPlayerController.Instance!=null && FPlayerController.Instance.myHUD!=null)
        {
            FPlayerController.Instance.myHUD.fightFailChlg = this;
        }

        if (btnExpAdd)
            UIEventListener.Get(btnExpAdd).onPress = OnBtnExpAddPress;

        if (expAddTipsGo)
            expAddTipsGo.SetActive(false);

        // UICamera.mainCamera is used without a null check, so a UI camera must exist before this
        // component wakes.
        uiCamera = UICamera.mainCamera.GetComponent<UICamera>();
        gameObject.SetActive(false);
        effect1.SetActive(false);
        effect2.SetActive(false);
        // Attached here and detached in OnDestroy, so the panel keeps receiving ShowOffAct while
        // hidden.
        AttachEvent();
		
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (roleData != null)
        {
            initLv = FGlobalPlayerData.Instance.ChlgInitCharacterLevel;
            initExp = FGlobalPlayerData.Instance.ChlgInitExp;

            if (initLv <= 1)
            {
                expSlider.value = initExp / roleData.GetLevelTotalExp(initLv);
            }
            else
            {
                expSlider.value = (initExp - roleData.GetLevelTotalExp(initLv - 1)) / (roleData.GetLevelTotalExp(initLv) - roleData.GetLevelTotalExp(initLv - 1));
            }
            curCharacterLevelLabel.text = "LV." + initLv.ToString();

            curSliderValue = expSlider.value;
        }

        if (btnShowOff)
            btnShowOff.SetActive(false);

        // The panel starts fully transparent, so its alpha must be raised elsewhere for it to
        // appear.
        if (uiPanel)
            uiPanel.alpha = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the bar forward by real frame time, which is one level per second, until the total
        // distance addExp is covered. Each time the bar passes 1.0 it wraps and the displayed
        // level goes up by one.
        if (bAnimAddExp && expAnimDelay < 0)
        {
            if (curAddExp < addExp)
            {
                float deltaV = RealTime.deltaTime;
                curAddExp += deltaV;
                // When the last frame overshoots, the overshoot is taken off this frame's step, so
                // the bar stops at the target. For example, with addExp 1.25, curAddExp 1.24 and a
                // delta of 0.03, the step becomes 0.02.
                if (curAddExp > addExp)
                    deltaV += addExp - curAddExp;

                curSliderValue += deltaV;
                if (curSliderValue >= 1.0f)
                {
                    curSliderValue -= 1.0f;
                    initLv++;
                    curCharacterLevelLabel.text = "LV." + initLv.ToString();
                }
                expSlider.value = curSliderValue;
            }
            else
            {
                // Sets the final level from the role data, in case the wrap count and the real
                // level differ.
                curCharacterLevelLabel.text = "LV." + curLv.ToString();
                bAnimAddExp = false;
            }
        }

        expAnimDelay -= RealTime.deltaTime;


        // Score count-up runs every frame until StartScoreAdd clears the flag.
        if (scoreAddFlag)
            StartScoreAdd();


        if (delayShowSpecial > 0)
        {
            delayShowSpecial -= RealTime.deltaTime;

            // Fires only on the frame where the countdown crosses zero; after that
            // delayShowSpecial stays negative until Show resets it.
            if (delayShowSpecial < 0)
            {
                FGameRoot.Instance.popInnerUIMgr.Enable();
                FGameRoot.Instance.popInnerUIMgr.Update();
            }
                
        }

    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ShowOffAct);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShowOffAct);
    }

    /// <summary>
    /// On ShowOffAct, when the share panel in use is the high-score one and every share is done,
    /// swaps the show-off button back to play-again. It returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.ShowOffAct:
                if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.HIGHSCORE)
                {
                    if (FShareManager.Instance.IsShareAllDone())
                        HideShareBtn();
                }
                break;
        }
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Lays out the buttons and picks one result badge. The bottom buttons move to a higher row
    /// when task series 1 has a finished task, leaving room for the task award button. The score
    /// thresholds and flags must be loaded before this is called, which ShowChlgCompletionInfo
    /// does.
    /// </summary>
    void ShowState()
    {
        bool taskDoneSeries = FTaskSysMgr.Instance.HasTaskDoneBySeries(1);
        if (taskDoneSeries)
        {
            btnReturn.transform.localPosition = new Vector3(-202.6f, -30.25f, 0);
            btnPlayAgain.transform.localPosition = new Vector3(325f, -28.92f, 0);
            btnShowOff.transform.localPosition = new Vector3(325f, -28.92f, 0);
        }
        else
        {
            btnReturn.transform.localPosition = new Vector3(-75.12f, -200f, 0);
            btnPlayAgain.transform.localPosition = new Vector3(325f, -200f, 0);
            btnShowOff.transform.localPosition = new Vector3(325f, -200f, 0);
        }
        breakRecord.SetActive(false);
        weeklyHighest.SetActive(false);
        justOK.SetActive(false);

        // The achievement award button takes priority: when it shows, the task award button is
        // hidden even if a task is finished.
        bool hasAchieveDone = FAchievementMgr.Instance.IsChlgAchieveDone() && !FAchievementMgr.Instance.IsFuncDisable();

        if (btnGetAchieveAward)
            btnGetAchieveAward.SetActive(hasAchieveDone);

        if (btnGetTaskAward)
            btnGetTaskAward.SetActive(hasAchieveDone? false : FTaskSysMgr.Instance.HasTaskDoneBySeries(1));

        //weekly/breakrecord/just ok
        btnPlayAgain.SetActive(false);
        btnShowOff.SetActive(false);
        // The checks run in order: beating the all-time best comes before beating the weekly best.
        // With the review or guest flag set, both are skipped and the result falls to the plain
        // case. Show-off and play-again are never active together here.
        if (curScore >= historicHighestScore &&!FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin)
        {
            breakRecord.SetActive(true);
            btnShowOff.SetActive(true);
        }
        else if (curScore >= weeklyHighestScore&&!FGlobalMiscData.Instance.isAppleReview&& !FGlobalMiscData.Instance.IsGuestLogin)
        {
            weeklyHighest.SetActive(true);
            btnShowOff.SetActive(true);
        }
        else
        {
            justOK.SetActive(true);
            btnPlayAgain.SetActive(true);
        }
    }
	
	/// <summary>
	/// Compares the role's experience now with the start-of-run values taken in Awake, and sets up
	/// the bar animation in level units.
	/// </summary>
	void ShowLevelExp()
	{
        FTempRoleData tempRoleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (tempRoleData == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgEndResult Role Data Null");
            return;
        }

        bAnimAddExp = true;
        curLv = tempRoleData.level;

        // Experience needed for the current level alone. For example, with totals of 100 for level
        // 3 and 300 for level 4, level 4 spans 200.
        long curExp = 1;
        if (curLv <= 1)
        {
            curExp = tempRoleData.GetLevelTotalExp(curLv);
        }
        else
        {
            curExp = tempRoleData.GetLevelTotalExp(curLv) - tempRoleData.GetLevelTotalExp(curLv - 1);
        }
        // A zero or negative span leaves addExp as it was, so Update ends the animation at once
        // and only sets the level label.
        if (curExp <= 0)
        {
            curExp = 1;
        }
        else
        {
            if (curLv <= 1)
            {
                curValue = tempRoleData.curExp / (float)curExp;
            }
            else
            {
                curValue = (tempRoleData.curExp - tempRoleData.GetLevelTotalExp(curLv - 1)) / (float)curExp;
            }

            // Distance is the fraction change plus whole levels gained. For example, going from
            // 0.25 at level 3 to 0.5 at level 4 gives (0.5-0.25)+4-3 = 1.25.
            addExp = (curValue - expSlider.value) + curLv - initLv;
        }

        // Shows the raw experience gained this run, not the bar distance.
        expLabel.text = (tempRoleData.curExp - initExp).ToString();
        SetExpAddBuff();
    }

    /// <summary>
    /// Shows the experience-bonus button and its tooltip text when CheckHasExpAdd reports a bonus
    /// for the last level info; without that info the button is hidden.
    /// </summary>
    public void SetExpAddBuff()
    {
        FRoleLvBaseInfo tempInfo = FRoleManager.Instance.lastLvInfo;
        bool isShow = false;
        string title = string.Empty;
        string desc = string.Empty;

        if (tempInfo != null)
        {
            FGlobalMiscData.Instance.CheckHasExpAdd(tempInfo.lv, ref isShow, ref title, ref desc);

        }

        if (btnExpAdd)
            btnExpAdd.SetActive(isShow);

        if (isShow)
        {
            if (expAddTitle)
                expAddTitle.text = title;
            if (expAddDesc)
                expAddDesc.text = desc;

        }
    }
    /// <summary>
    /// Works out the level number to show, loads the score and currency totals and the score
    /// thresholds, then runs ShowState and ShowLevelExp. It starts the score count-up, or shows the
    /// score at once when it isn't positive.
    /// </summary>
    void ShowChlgCompletionInfo()
    {
        if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (FChallengeNewManager.Instance)
            {
                curLevel = FChallengeNewManager.Instance.CurrentBattleLevelIndex;
            }
        }
        else if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            // In the classic mode, one more is added when the current level is a battle level. For
            // example, with passedIdx 4 it shows 6 on a battle level and 5 otherwise.
            curLevel = FChallengeManager.levels4Show.passedIdx + 2;
        }
        else
        {
            curLevel = FChallengeManager.levels4Show.passedIdx + 1;
        }

        curScore = FGlobalPlayerData.Instance.ChlgTotalScore;
        curGold = FGlobalPlayerData.Instance.ChlgTotalGold;
        curChlgMoney = FGlobalPlayerData.Instance.ChlgTotalChlgMoney;
        weeklyHighestScore = FGlobalMiscData.Instance.chlgWeeklyHighestScore;
        historicHighestScore = FGlobalMiscData.Instance.chlghistoricHighestScore;

        ShowState();
        ShowLevelExp();

        curLevelLabel.text = curLevel.ToString();
		curLevelBgLabel.text = curLevel.ToString();
        curChlgMoneyLabel.text = curChlgMoney.ToString();
        // Truncated to int for the count-up; a fractional score is shown exactly only in the
        // non-positive branch.
        toScore = (int)curScore;

        if (toScore > 0)
        {
            InitScoreAdd();
        }
        else
        {
            curScoreLabel.text = curScore.ToString();
        }
    }

    /// <summary>
    /// Fills the reward slots, highest quality first by the comparer's order. Items past the slot
    /// count are not shown. In the new mode, drop-box items join the list after their currency
    /// entries are taken out.
    /// </summary>
    void ShowRewardItems()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }

        List<FChallengeRewardItem> itemList = new List<FChallengeRewardItem>();

        foreach (FChallengeRewardItem item in FGlobalPlayerData.Instance.ChlgTotalRewardItems.Values)
        {
            itemList.Add(item);
            // Writes the recomputed quality back onto each shared item, so the value also changes
            // for any other reader of ChlgTotalRewardItems.
            item.quality = ResetQuality(item.resId, item.quality);
        }

        if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            List<FChallengeRewardItem> extraBoxItemList = new List<FChallengeRewardItem>();

            if (FGlobalMiscData.Instance!=null&&FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                Dictionary<int, List<DropItem>> dropBoxList = FChallengeNewManager.Instance.GetAllDropBoxItems();
                if (dropBoxList != null && dropBoxList.Count > 0)
                {
                    List<int> gridList = new List<int>();
                    gridList.AddRange(dropBoxList.Keys);
                    for (int i = 0; i < gridList.Count; i++)
                    {
                        if (!dropBoxList.ContainsKey(gridList[i]))
                            continue;

                        List<FChallengeRewardItem> boxList = FChallengeNewManager.Instance.ListDropItemToListChlgItem(dropBoxList[gridList[i]]);

                        if (boxList != null && boxList.Count > 0)
                        {
                            extraBoxItemList.AddRange(boxList);
                        }
                    }
                }
            }

            if (extraBoxItemList != null && extraBoxItemList.Count > 0)
            {
                // Walks backwards so that RemoveAt doesn't shift items that are still unvisited.
                // Entries with resId 1000 go into battleGold and entries with resId 1001 into
                // battleDiamond, and only the other items stay for the slots.
                for (int i = extraBoxItemList.Count - 1; i >= 0; i--)
                {
                    if (extraBoxItemList[i] != null && extraBoxItemList[i].resId == 1000)
                    {
                        battleGold += extraBoxItemList[i].count;
                        extraBoxItemList.RemoveAt(i);
                    }
                    else if (extraBoxItemList[i] != null && extraBoxItemList[i].resId == 1001)
                    {
                        battleDiamond += extraBoxItemList[i].count;
                        extraBoxItemList.RemoveAt(i);
                    }

                }
            }
            if (extraBoxItemList != null && extraBoxItemList.Count > 0)
            {
                itemList.AddRange(extraBoxItemList);
            }
        }

        itemList.Sort(FChallengeRewardItemQualityComparer.Instance.Compare);
        // With 10 items and 7 slots, only the first 7 after sorting are set, and the other slots
        // stay hidden from the loop above.
        int shownCount = System.Math.Min(itemList.Count, rewardItems.Length);
        for (int i = 0; i < shownCount; i++)
        {
            rewardItems[i].SetData(itemList[i].resId, 0, itemList[i].count, 0, itemList[i].quality);
        }

        btnRewardItemDetail.SetActive(false);
        // Counts only the base reward items, not the added drop-box items, when deciding whether
        // the detail button appears.
        if (FGlobalPlayerData.Instance.ChlgTotalRewardItems.Count > 7)
            btnRewardItemDetail.SetActive(true);

        if (boxEffect)
        {
            // When FGlobalMiscData.Instance is null, the else branch runs, so the box effect
            // follows the reward count.
            if (FGlobalMiscData.Instance != null && !FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                boxEffect.SetActive(false);
            }
            else
            {
                if (FGlobalPlayerData.Instance.ChlgTotalRewardItems.Count > 0)
                {
                    boxEffect.SetActive(true);
                }
                else
                {
                    boxEffect.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the quality to show for an item. Types 1 and 2 keep the quality passed in, while the
    /// other types take the quality mapped from the item's colour. Compose-crystal items then take
    /// the quality of their reverse-table record when it exists. Unknown ids return the input
    /// unchanged.
    /// </summary>
    int ResetQuality(int resId, int qual)
    {
        tdrStruct.ResItemInfo Item = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (Item == null)
            return qual;

        int tmpQual = qual;

        switch (Item.iType)
        {
            case 1://EGoodsType.ItmeType_Compound
            case 2://equipment
                
                break;
            default:
                tmpQual = StorageModule.Instance.GetItemQualityByColor(Item.iColor);
                break;
        }

        if (Item.iType == (int)EGoodsType.ItmeType_ComposeCrytal)
        {
            if (Item.iComposeRevID != 0)
            {
                tdrStruct.ResItemRevInfo revInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(Item.iComposeRevID);
                if (revInfo != null)
                    tmpQual = revInfo.iQuality;
            }
        }

        return tmpQual;
    }

    void ShowExtraBonus()
    {
        ShowPlatformVipBonus();
        ShowWarbless();
        ShowGameVipBonus();
        ShowIDIPGoldBonus();
        ShowIDIPScoreBonus();
        ShowWCardBonus();
    }

    /// <summary>
    /// Shows the month-card badge only while the card end time is later than server time and config
    /// record 50083 has a positive value.
    /// </summary>
    void ShowWCardBonus()
    {
        if (MCardObj != null)
        {
            uint monthCardEndTime = FGlobalPlayerData.Instance.MonthCardEndTime;

            if (monthCardEndTime > FGlobalPlayerData.Instance.NowServerTime)
            {
                tdrStruct.ResGlobalCfg vipConfig = null;
                // The config is read only when MCardLabel is assigned, so without a label the
                // badge always stays hidden.
                if(MCardLabel)
                    vipConfig = FTableMgr.Instance.globalCfg.FindRecord(50083);

                if (vipConfig == null || vipConfig.iValue <= 0)
                {
                    MCardObj.SetActive(false);
                }
                else
                {
                    MCardObj.SetActive(true);
                    if (MCardLabel)
                        MCardLabel.text = vipConfig.iValue + "%";
                }
            }
            else
            {
                MCardObj.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// All three platform badges start hidden. Nothing shows unless platVipBonusValue is positive
    /// and the review-or-guest check fails; this applies to the login badge in the Weixin branch as
    /// well.
    /// </summary>
    void ShowPlatformVipBonus()
    {
        QQPlatformVipObj.SetActive(false);
        WXPlatformVipObj.SetActive(false);
        QQPlatformLoginObj.SetActive(false);
        if (platVipBonusValue > 0 && !FShareManager.Instance.CheckIsAppleReviewOrGuest())
        {
            if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
            {
                // Bit 1 of platVip is tested before bit 0, so when both are set the bit-1 sprite
                // and text win. Both bits show the same bonus percentage.
                if ((1 << 1 & platVip) != 0)
                {
                    QQPlatformVipObj.SetActive(true);
                    QQVipLog.spriteName = "QQvip_03";
                    QQVipDesc.text = FTableMgr.Instance.GetPopMsgStr(272);
                    QQPlatformVipLabel.text = platVipBonusValue.ToString() + "%";
                }
                else if ((1 << 0 & platVip) != 0)
                {
                    QQPlatformVipObj.SetActive(true);
                    QQVipLog.spriteName = "QQvip_02";
                    QQVipDesc.text = FTableMgr.Instance.GetPopMsgStr(774);
                    QQPlatformVipLabel.text = platVipBonusValue.ToString() + "%";
                }
                
                // The login badge doesn't depend on the VIP bits, only on platLogin being
                // positive.
                if (platLogin > 0)
                {
                    QQPlatformLoginObj.SetActive(true);
                    QQPlatformLoginLabel.text = platLoginBonusValue.ToString() + "%";
                }

            }
            else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
            {
                if (platLogin > 0)
                {
                    WXPlatformVipLabel.text = platLoginBonusValue.ToString() + "%";
                    WXPlatformVipObj.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Shows at most one blessing badge: type 3 fills the score badge and type 4 the experience
    /// badge; any other type or no blessing leaves both hidden.
    /// </summary>
    void ShowWarbless()
    {
        WarblessExpObj.SetActive(false);
        WarblessScoreObj.SetActive(false);
        FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetCarriedBlessing();
        if (blessingInfo != null && blessingInfo.iType == (TssSdtInt) 3)
        {
            WarblessScoreLabel.text = blessingInfo.iValue.ToString() + "%";
            WarblessScoreObj.SetActive(true);
        }
        else if (blessingInfo != null && blessingInfo.iType == (TssSdtInt)4)
        {
            WarblessExpLabel.text = blessingInfo.iValue.ToString() + "%";
            WarblessExpObj.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the VIP score bonus for the player's VIP level when the table has that level and its
    /// bonus is positive.
    /// </summary>
    void ShowGameVipBonus()
    {
        GameVipObj.SetActive(false);
        tdrStruct.ResVipCfg vipConfig = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel);
        if (vipConfig != null)
        {
            int vipBonus = vipConfig.iScoreBonus;
            if (vipBonus > 0)
            {
                GameVipLabel.text = vipBonus.ToString() + "%";
                GameVipObj.SetActive(true);
            }
        }
    }

    void ShowIDIPGoldBonus()
    {

    }

    /// <summary>
    /// Besides the score bonus, this also sets the gold bonus badge, using key 2 for the state
    /// check and for the percentage.
    /// </summary>
    void ShowIDIPScoreBonus()
    {
        IDIPScoreObj.SetActive(false);
        int tempAddBonus = FGameRoot.Instance.idipActiveMgr.GetChlgAddScorePercent();
        if (tempAddBonus > 0)
        {
            IDIPScoreLabel.text = tempAddBonus.ToString() + "%";
            IDIPScoreObj.SetActive(true);
        }
        
        if(FGameRoot.Instance.idipActiveMgr.CheckNormalGoldAddState(2))
        {
            int bonus = FGameRoot.Instance.idipActiveMgr.GetNormalAddGoldPercent(2);
            IDIPGoldLabel.text = bonus.ToString() + "%";
            IDIPGoldObj.SetActive(true);
    }
        else
        {
            IDIPGoldObj.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the per-show counters and stores the platform bonus values that ShowExtraBonus and
    /// OnDetail read. It then fills the panel in a fixed order and shows it. The PLAYER_SHOW_UI
    /// event is fired synchronously first, before anything is filled.
    /// </summary>
    public void Show(int platVip, int platLogin, int platVipBonusValue, int platLoginBonusValue)
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);

        if (FShareManager.Instance != null)
            FShareManager.Instance.ResetState();

        this.battleDiamond = 0;
        this.battleGold = 0;
        this.curGold = 0;
        this.platVip = platVip;
        this.platLogin = platLogin;
        this.platVipBonusValue = platVipBonusValue;
        this.platLoginBonusValue = platLoginBonusValue;
        ShowChlgCompletionInfo();
        ShowRewardItems();
        ShowExtraBonus();

        if (curDiamondLabel != null)
        {
            curDiamondLabel.text = battleDiamond.ToString();
        }

        if (curGoldLabel != null)
        {
            // Combines the challenge gold total with gold taken out of drop boxes, so it must
            // follow ShowRewardItems.
            curGoldLabel.text = (curGold + battleGold).ToString();
        }

        if (FGameManager.Instance != null)
        {
            FGameManager.Instance.IsInChlgEndResult = true;
        }

        transform.localPosition = Vector3.zero;
        // Activating the object lets Update run, which starts the timers set up while filling.
        gameObject.SetActive(true);
        RefreshShareAward();

        effect1.SetActive(true);
        effect2.SetActive(true);

        FZeroIncomeMgr.Instance.ShowPunishPopMsg(4);


        if (uiCamera != null)
        {
            uiCamera.allowMultiTouch = false;
        }

        // Restarts the countdown that enables the inner pop-up manager two seconds after the panel
        // shows.
        delayShowSpecial = 2.0f;

        if (firstChlgAddObj)
        {
            if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                firstChlgAddObj.SetActive(FGlobalMiscData.Instance.IsTodayDnaChlg);
            }
            else
            {
                firstChlgAddObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the panel again without refilling it, for example after a detail panel. When the
    /// count-up hasn't finished, the score sound plays again. The play-again button's tweeners are
    /// turned off, and boxEffect is set active to the argument's value.
    /// </summary>
    public void Show(bool isDiabledBoxEffect = false)
    {
        if (scoreAddFlag)
        {
            if (scroeAudio != null)
            {
                scroeAudio.Play();
            }
        }

        gameObject.SetActive(true);
        RefreshShareAward();

        if (btnPlayAgain)
        {
            UITweener[] tweenAnims = btnPlayAgain.GetComponentsInChildren<UITweener>();

            if(tweenAnims!=null)
            {
                for(int i=0;i< tweenAnims.Length;i++)
                {
                    tweenAnims[i].enabled = false;
                }
            }

        }

        if (boxEffect)
        {
            boxEffect.SetActive(isDiabledBoxEffect);
        }
    }

    /// <summary>
    /// The share-award marker shows when either the high-score share type or the recall-friend
    /// share type is active.
    /// </summary>
    private void RefreshShareAward()
    {
        if (shareAward)
        {
            if (FShareManager.Instance.CheckActiveState(FShareManager.SHARETYPE.HIGHSCORE) || FShareManager.Instance.CheckActiveState(FShareManager.SHARETYPE.RECALLFRIEND))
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
    /// Stops the score sound and hides the panel and both effects. The count-up state is kept, so
    /// Update carries on from the same score after the next Show.
    /// </summary>
    public void Hide()
    {
        if (scroeAudio != null)
            scroeAudio.Stop();

        gameObject.SetActive(false);
        effect1.SetActive(false);
        effect2.SetActive(false);
    }

    /// <summary>
    /// bottom btn callback start
    /// </summary>
    public void OnReturn()
    {
        ExitChlgResult(EExitGameType.EnterMode);
    }

    public void OnGetTaskAward()
    {
        ExitChlgResult(EExitGameType.OpenDailyTask);
    }

    public void OnGetAchieveAward()
    {
        ExitChlgResult(EExitGameType.OpenAchievePanel);
    }

    public void OnReChallenge()
    {
        ExitChlgResult(EExitGameType.PlayAgain);
    }
    /// <summary>
    /// Clears the daily flag and hides the panel before leaving. In VS mode the exit type is stored
    /// on the VS result panel, so the real exit waits for that panel. Otherwise the challenge flag
    /// is cleared and the game exits at once with this exit type.
    /// </summary>
    void ExitChlgResult(EExitGameType exitType)
    {
        FGlobalMiscData.Instance.IsTodayDnaChlg = false;
        Hide();

        if (FGlobalMiscData.Instance.IsChlgVS() && FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.chlgVSResult.Show(FShareManager.PanelStyle.InGame);
            FPlayerController.Instance.myHUD.chlgVSResult.chlgVsExitGameInnerType = exitType;
        }
        else
        {
            FChallengeManager.IsChlging = false;
            FGlobalMiscData.Instance.ExitGameInner(exitType);
        }
    }

    /// <summary>
    /// Uses the same threshold order as ShowState, so the share panel type matches the badge shown.
    /// The review and guest flags aren't checked here.
    /// </summary>
    public void OnShowOff()
    {
        if (curScore >= historicHighestScore)
        {
            FPlayerController.Instance.myHUD.shareWeekHighScore.Show(FShareWeekHighScorePanel.PanelType.BREAKRECORD);
        }

        else if (curScore >= weeklyHighestScore)
        {
            FPlayerController.Instance.myHUD.shareWeekHighScore.Show(FShareWeekHighScorePanel.PanelType.WEEKHIGH);
        }
    }

    public void OnDetail()
    {
        Hide();
        // The third argument is true only when the score reaches the weekly best, the
        // review-or-guest check fails and some share isn't done yet.
        FPlayerController.Instance.MyHUD.fightFailChlgDetail.Show(platVip, platVipBonusValue, curScore >= weeklyHighestScore && !FShareManager.Instance.CheckIsAppleReviewOrGuest() && !FShareManager.Instance.IsShareAllDone());
    }

    public void OnRewardItemDetail()
    {
        Hide();
        FPlayerController.Instance.MyHUD.fightFailChlgRewardItem.Show();
    }
    /// <summary>
    /// bottom btn callback end
    /// </summary>

    void InitScoreAdd()
    {
        if (FGlobalMiscData.IsPlaySound)
        {
            if (scroeAudio != null)
            {
                scroeAudio.PlayDelayed(scoreMusicDelay);
            }
            else
            {
                FDebug.LogError("scoreCount aduio is null");
            }
        }
        durTime = 0;
        delayDurTime = 0;
        curTime = Time.realtimeSinceStartup;
        preTime = curTime;
        scoreAddFlag = true;
        curShowScore = 0;
    }

    /// <summary>
    /// Adds elapsed real time on each call, and once delayTime has passed it advances the shown
    /// score every addScoreSpeed seconds. Each tick adds at least 1, or toScore/50, so the count
    /// takes about 50 ticks, roughly two seconds. For example, toScore 1234 gives steps of 24: tick
    /// 52 reaches 1248, and the label shows exactly 1234.
    /// </summary>
    void StartScoreAdd()
    {
        curTime = Time.realtimeSinceStartup;
        delayDurTime += (curTime - preTime);
        durTime += (curTime - preTime);
        preTime = curTime;
        if (delayDurTime > delayTime && durTime > addScoreSpeed)
        {
            durTime = 0;
            curShowScore += Mathf.Max(1, toScore / 50);
            // On the last tick the label shows the exact target instead of the overshoot, and the
            // loop sound gives way to the end sound.
            if (curShowScore >= toScore)
            {
                scoreAddFlag = false;
                if (scroeAudio != null)
                {
                    scroeAudio.Stop();
                    if (scroeAudioEnd != null)
                    {
                        scroeAudioEnd.Play();
                    }
                }
                if (curScoreLabel != null)
                    curScoreLabel.text = toScore.ToString();
            }
            else if (curScoreLabel != null)
            {
                curScoreLabel.text = curShowScore.ToString();
            }
        }
    }

    /// <summary>
    /// Swaps show-off for play-again only when show-off is active, so calling it again changes
    /// nothing.
    /// </summary>
    public void HideShareBtn()
    {
        if (btnShowOff && btnShowOff.activeSelf)
        {
            btnShowOff.SetActive(false);
            if (btnPlayAgain)
                btnPlayAgain.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the experience-bonus tooltip while the button is held and hides it on release.
    /// </summary>
    public void OnBtnExpAddPress(GameObject go, bool isPress)
    {
        if (null == expAddTipsGo)
            return;

        expAddTipsGo.SetActive(isPress);
    }
}



/// <summary>
/// Groups the widgets of one role's damage row; Serializable lets Unity show and save it as a
/// nested field in the inspector.
/// </summary>
[System.Serializable]
public class ChlgRoleDamage
{
    public GameObject go;
    public UITexture icon;
    public UILabel damageOutput;
    public UILabel damageInput;
    public UISlider damageOutputSlider;
    public UISlider damageInputSlider;
}
