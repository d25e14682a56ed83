/*
 * Drives the challenge-mode result panel shown between levels, and holds the per-level save data
 * that the panel reads. Show records a start time, fills the labels through SetData (battle stats
 * and rewards, or the award-level grade), then rewinds and plays the tweeners. Update counts the
 * score up and, once the show time has passed, either hands control to level loading or hides the
 * panel and enters the challenge level. A scroll view lists the main role, the qualifying
 * lansquenets and any friend, row by row, through UpdateRoleChlgGameInfo from the shared
 * chlgRoleGameData list. ChallengeLevelSaveData collects headshot, multikill, kill and HP figures
 * during a level, and the panel reads them back afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using protocol;
using System;
/// <summary>
/// Awake stores this panel in myHUD.newChlgLevelResult and OnDestroy clears that slot again,
/// provided the player controller and its HUD exist at those moments.
/// </summary>
public class FChallengeNewLevelLoading : MonoBehaviour
{
    /// <summary>
    /// A fixed pool of reward slots. SetRewardItems fills them in sorted order and drops any
    /// rewards beyond Length.
    /// </summary>
    public FUIItem[] rewardItems;

    public UILabel scoreLabel;
    public UILabel goldLabel;
    public UILabel chlgMoneyLabel;
    public UILabel battleGoldLabel;
    public UILabel battleDiamondLabel;
	public UILabel levelIndexLabel;
    public UILabel headShotTitleLabel;
    public UILabel headshotNumLabel;
    public UILabel headshotScoreLabel;
    public UILabel multikillNumLabel;
    public UILabel multikillScoreLabel;
    public GameObject battleTitle;
    public GameObject awardTitle;
    public GameObject battleLevelInfo;
    public GameObject awardLevelInfo;
    public GameObject actualRewardItems;
    public GameObject reachCeilingTips;

    public GameObject successChlgObj;
    public GameObject goldLevelObj;
    public GameObject niceObj;
    public GameObject goodObj;
    public GameObject perfectObj;

    public AudioSource scroeAudio;
    public AudioSource scroeAudioEnd;

    public FScrollView scrollView;

    /// <summary>
    /// Count-up state. While scoreAddFlag is set, Update calls StartScoreAdd every frame. All times
    /// are real seconds from Time.realtimeSinceStartup, so a paused timeScale does not stall the
    /// count.
    /// </summary>
    private bool scoreAddFlag = false;
    private int toScore = 0;
    private int curShowScore = 0;
    /// <summary>
    /// The minimum real seconds between two count-up steps.
    /// </summary>
    private float addScoreSpeed = 0.04f;
    private float durTime;
    private float preTime;
    private float curTime;
    /// <summary>
    /// With delayTime at 0, counting begins on the first frame after InitScoreAdd.
    /// </summary>
    private float delayTime = 0f;
    private float delayDurTime = 0f;

    /// <summary>
    /// isShow stays true from Show until Update finishes the panel. isShowWhenLoading selects which
    /// of Update's two exit paths runs.
    /// </summary>
    private bool isShow = false;
    private bool isShowWhenLoading = false;
	
    private float showTimeStart;
    private float showTime;
	
    /// <summary>
    /// Holds only the tweeners on children that are active at Awake, because
    /// GetComponentsInChildren skips inactive objects by default.
    /// </summary>
    private UITweener[] effects;
    /// <summary>
    /// Captured in Awake so that OnDisable can undo the centering offset that SetRewardItems adds.
    /// </summary>
    private Vector3 initRewardItemsPos;
    /// <summary>
    /// Totals of resource 1000 and resource 1001 gathered in SetRewardItems. Both are reset at the
    /// start of each SetData.
    /// </summary>
    private int battleGold = 0;
    private int battleDiamond = 0;
	
    /// <summary>
    /// Row keys for the scroll view: the main role GID first, then lansquenet IDs widened to ulong,
    /// then the friend GID if there is one.
    /// </summary>
    protected List<ulong> chlgRoleGameData = new List<ulong>();

    void Awake()
    {
        effects = GetComponentsInChildren<UITweener>();
        initRewardItemsPos = actualRewardItems.transform.localPosition;
        if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.newChlgLevelResult = this;
        }
    }
    void OnDisable()
    {
        // Restores the reward row so the next SetRewardItems centers from the original position
        // rather than an already shifted one.
        actualRewardItems.transform.localPosition = initRewardItemsPos;
    }
    void OnDestroy()
    {
        if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.newChlgLevelResult = null;
        }
    }
    /// <summary>
    /// Hides every title and grade object first and then turns on only those of the chosen branch,
    /// so nothing from an earlier result stays visible. Show calls this before activating the
    /// panel.
    /// </summary>
    void SetData()
    {
        FDebug.Log("---FStageResult SetData");
        battleGold = 0;
        battleDiamond = 0;
        battleTitle.SetActive(false);
        awardTitle.SetActive(false);
        battleLevelInfo.SetActive(false);
        awardLevelInfo.SetActive(false);
        if (successChlgObj)
        {
            successChlgObj.SetActive(false);
        }
        if (goldLevelObj)
        {
            goldLevelObj.SetActive(false);
        }
        if (niceObj)
        {
            niceObj.SetActive(false);
        }
        if (goodObj)
        {
            goodObj.SetActive(false);
        }
        if (perfectObj)
        {
            perfectObj.SetActive(false);
        }
        headShotTitleLabel.text = FTableMgr.Instance.GetPopMsgStr(1005034);
        // The server-confirmed score, used by both branches.
        int resultScore = FChallengeNewManager.Instance.ServerConfirmLevelGainScore;
        
        //奖励关
        if (!FChallengeNewManager.Instance.IsAwardLevel(FChallengeNewManager.Instance.LastLevelIndex))
        {
            int battleLevel = FChallengeNewManager.Instance.CurrentBattleLevelIndex;
            battleTitle.SetActive(true);
            battleLevelInfo.SetActive(true);
            if (successChlgObj)
            {
                successChlgObj.SetActive(true);
            }
            levelIndexLabel.text = battleLevel.ToString();
            headshotNumLabel.text = FChallengeNewManager.Instance.LevelSaveData.ShootHeadNum.ToString();
            headshotScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), FChallengeNewManager.Instance.LevelSaveData.ShootHeadScore)+"）";
            multikillNumLabel.text = FChallengeNewManager.Instance.LevelSaveData.MaxMultiKillNum.ToString();
            multikillScoreLabel.text = "（+" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000016), FChallengeNewManager.Instance.LevelSaveData.MultiKillScore)+"）";
            // This runs only in the battle branch. As a result, battleGold and battleDiamond stay
            // at 0 on award levels, and their labels are hidden below.
            SetRewardItems();
        }
        else
        {
            if (goldLevelObj)
            {
                goldLevelObj.SetActive(true);
            }
            // The grade comes from the kill-target count. Any grade other than NICE, GOOD or
            // PERFECT falls back to the plain success marker.
            ChlgGoldLV glv = FChallengeNewManager.Instance.GetChlgGoldLV(FChallengeNewManager.Instance.LevelSaveData.KillTargetCount);
            if(glv == ChlgGoldLV.NICE)
            {
                if (niceObj)
                {
                    niceObj.SetActive(true);
                }
            }
            else if (glv == ChlgGoldLV.GOOD)
            {
                if (goodObj)
                {
                    goodObj.SetActive(true);
                }
            }
            else if(glv == ChlgGoldLV.PERFECT)
            {
                if (perfectObj)
                {
                    perfectObj.SetActive(true);
                }
            }
            else
            {
                if (successChlgObj)
                {
                    successChlgObj.SetActive(true);
                }
            }
            awardTitle.SetActive(true);
            awardLevelInfo.SetActive(true);
            goldLabel.text = FChallengeNewManager.Instance.ServerConfirmLevelGainGold.ToString();
            // When the bound flag is set, a message is appended after the amount in parentheses.
            // The money label below works the same way.
            if (FChallengeNewManager.Instance.IsReachGoldBound)
            {
                goldLabel.text += " (" + FTableMgr.Instance.GetPopMsgStr(387) + ")";
            }
            chlgMoneyLabel.text = FChallengeNewManager.Instance.ServerConfirmLevelGainChlgMoney.ToString();
            if (FChallengeNewManager.Instance.IsReachChlgMoneyBound)
            {
                chlgMoneyLabel.text += " (" + FTableMgr.Instance.GetPopMsgStr(387) + ")";
            }
        }
        
        toScore = resultScore;
        // A positive score counts up through InitScoreAdd. A zero or negative score is written at
        // once.
        if (toScore > 0)
        {
            InitScoreAdd();
        }
        else
        {
            scoreLabel.text = resultScore.ToString();
        }
        // Both labels are optional. Each one is shown only when its amount is above zero.
        if (battleGoldLabel)
        {
            battleGoldLabel.text = "+" + battleGold.ToString();
            if (battleGold > 0)
            {
                battleGoldLabel.gameObject.SetActive(true);
            }
            else
            {
                battleGoldLabel.gameObject.SetActive(false);
            }
        }
        if (battleDiamondLabel)
        {
            battleDiamondLabel.text = "+" + battleDiamond.ToString();
            if (battleDiamond > 0)
            {
                battleDiamondLabel.gameObject.SetActive(true);
            }
            else
            {
                battleDiamondLabel.gameObject.SetActive(false);
            }
        }
        ShowDamageStatisticData();

    }
      //显示挑战模式中每个玩家造成的伤害值
    void ShowDamageStatisticData()
    {
        // Rebuilds the row list from scratch. After the main role, it adds each lansquenet that
        // has an overall damage entry and an active state. Such a lansquenet must also be either
        // alive or have died in the current level, so one killed in an earlier level is left out.
        chlgRoleGameData.Clear();
        chlgRoleGameData.Add((ulong)StorageModule.Instance.GetMainRoleGID());
        int curLevel = FChallengeNewManager.Instance.GetCurPreLevelID();
        foreach(int lansID in FGlobalPlayerData.Instance.ChlgLansDamageOutputs.Keys)
        {
            LansquenetInGameState lansInGameState = FLansquenetManager.Instance.GetLanGameInState(lansID);
            if (lansInGameState != null && lansInGameState.isActive)
            {
                if (lansInGameState.bLansDied)
                {
                    if (lansInGameState.diedLevelID == curLevel)
                    {
                        chlgRoleGameData.Add((ulong)lansID);
                   }
                }
                else
                {
                    chlgRoleGameData.Add((ulong)lansID);
                }
            }
        }
        if (FGlobalPlayerData.Instance.ChlgFriendGid != 0)
        {
            chlgRoleGameData.Add(FGlobalPlayerData.Instance.ChlgFriendGid);
        }
        if (scrollView)
        {
            // The row count is fixed here. The scroll view then calls UpdateRoleChlgGameInfo with
            // an item and its index.
            scrollView.BindDataSource(chlgRoleGameData.Count, UpdateRoleChlgGameInfo);
        }
    }
    /// <summary>
    /// Fills one row. The friend, dead and HP markers are hidden first so that every call starts
    /// from a clean row, and each branch below turns on only what applies.
    /// </summary>
    protected void UpdateRoleChlgGameInfo(Transform item, int index)
    {
        if (index >= chlgRoleGameData.Count)
        {
            return;
        }
        RoleChlgGameDataDetail cDataDetail = item.GetComponent<RoleChlgGameDataDetail>();
        if (cDataDetail == null)
        {
            return;
        }
        if (cDataDetail.friendObj != null)
        {
            cDataDetail.friendObj.SetActive(false);
        }
        if(cDataDetail.deadObj != null)
        {
            cDataDetail.deadObj.SetActive(false);
        }
        if(cDataDetail.hpSlider != null)
        {
            cDataDetail.hpSlider.gameObject.SetActive(false);
        }
        // The damage figures are recomputed for every row. Each slider is scaled by the largest
        // damage among the player, the friend and all lansquenets, so the top dealer gets a full
        // bar. Example: player 300, friend 200 and one lansquenet 100 give a max of 300 and a
        // total of 600; the bars come out at 1.0, 0.67 and 0.33.
        float dmgOutLevelMaxValue = 0f;
        float dmgTotal = 0f;
        dmgOutLevelMaxValue = Math.Max(FGlobalPlayerData.Instance.ChlgLevelDamageOutput, FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput);
        dmgTotal += FGlobalPlayerData.Instance.ChlgLevelDamageOutput + FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput;
        foreach (KeyValuePair<int, TssSdtFloat> pair in FGlobalPlayerData.Instance.ChlgLevelLansDamageOutputs)
        {
            dmgOutLevelMaxValue = Math.Max(dmgOutLevelMaxValue, (float)pair.Value);
            dmgTotal += (float)pair.Value;
        }
        //当前关卡的数据
        ulong curGid = chlgRoleGameData[index];
        string headIcon = string.Empty;
        ulong mainGid = (ulong)StorageModule.Instance.GetMainRoleGID();
        if (curGid == mainGid)
        {
            headIcon = FFriendSysManager.Instance.GetRoleGameHeadIcon(mainGid);
            if (cDataDetail.icon)
            {
                if(string.IsNullOrEmpty(headIcon))
                {
                    // A fixed icon is used when no head icon is known for the role.
                    FUICommon.SetItemIconByName(cDataDetail.icon, "iteml_icon_205001");
                }
                else
                {
                    FUICommon.SetItemIconByPath(cDataDetail.icon, headIcon);
                }
            }
            // The text shows the role's damage value formatted by GetDamagePercentStr.
            cDataDetail.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgLevelDamageOutput, (int)dmgTotal);
            // When the max is below 1, every bar is empty. This also avoids dividing by zero when
            // nobody dealt damage.
            if (dmgOutLevelMaxValue < 1)
            {
                cDataDetail.damageOutputSlider.value = 0;
            }
            else
            {
                cDataDetail.damageOutputSlider.value = FGlobalPlayerData.Instance.ChlgLevelDamageOutput/dmgOutLevelMaxValue;
            }
            if (cDataDetail.name)
            {
                cDataDetail.name.text = FGlobalPlayerData.Instance.PlayerName;
            }

            int curHP = FChallengeNewManager.Instance.LevelSaveData.GetPlayerHealth();
            int maxHP = FChallengeNewManager.Instance.LevelSaveData.GetPlayerMaxHealth();
            // HP at or below 0 shows the dead marker. The HP bar appears only for a non-negative
            // HP with a positive max, so a role at exactly 0 of 100 shows both the marker and an
            // empty bar.
            if (curHP <= 0)
            {
                if(cDataDetail.deadObj)
                {
                    cDataDetail.deadObj.SetActive(true);
                }
            }
            if(curHP >= 0 && maxHP > 0 && cDataDetail.hpSlider != null)
            {
                cDataDetail.hpSlider.gameObject.SetActive(true);
                cDataDetail.hpSlider.value = (float)curHP/maxHP;
            }
        }
        else if (FGlobalPlayerData.Instance.ChlgFriendGid != 0 && curGid == FGlobalPlayerData.Instance.ChlgFriendGid)
        {
            // Mirrors the main-role branch, but reads the friend's damage and health and turns on
            // the friend marker.
            headIcon = FFriendSysManager.Instance.GetRoleGameHeadIcon(FGlobalPlayerData.Instance.ChlgFriendGid);
            if (cDataDetail.icon)
            {
                if (string.IsNullOrEmpty(headIcon))
                {
                    FUICommon.SetItemIconByName(cDataDetail.icon, "iteml_icon_205001");
                }
                else
                {
                    FUICommon.SetItemIconByPath(cDataDetail.icon, headIcon);
                }
            }
            cDataDetail.damageOutput.text = GetDamagePercentStr((int)FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput, (int)dmgTotal);
            if (dmgOutLevelMaxValue < 1)
            {
                cDataDetail.damageOutputSlider.value = 0f;
            }
            else
            {
                cDataDetail.damageOutputSlider.value =  FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput/dmgOutLevelMaxValue;
            }
            if (cDataDetail.friendObj != null)
            {
                cDataDetail.friendObj.SetActive(true);
            }
            if (cDataDetail.name)
            {
                cDataDetail.name.text = FFriendSysManager.Instance.GetFriendBaseName(FGlobalPlayerData.Instance.ChlgFriendGid);
            }
            int curHP = FChallengeNewManager.Instance.LevelSaveData.GetFriendHealth();
            int maxHP = FChallengeNewManager.Instance.LevelSaveData.GetFriendMaxHealth();
            if (curHP <= 0)
            {
                if(cDataDetail.deadObj)
                {
                    cDataDetail.deadObj.SetActive(true);
                }
            }
            if(curHP >= 0 && maxHP > 0 && cDataDetail.hpSlider != null)
            {
                cDataDetail.hpSlider.gameObject.SetActive(true);
                cDataDetail.hpSlider.value = (float)curHP/maxHP;
            }
        }
        else
        {            
            // Narrowing back to int recovers the lansquenet ID that ShowDamageStatisticData
            // widened.
            int curLansID = (int)curGid;
            // A row whose ID has no overall damage entry, or whose lansquenet data is missing,
            // keeps only the cleared markers and its previous icon and texts.
            if (FGlobalPlayerData.Instance.ChlgLansDamageOutputs.ContainsKey(curLansID))
            {
                FTempLansquenetData tempLanData = FLansquenetManager.Instance.FindLansquenetData(curLansID);
                if (tempLanData == null)
                {
                    return;
                }
                FUICommon.SetItemIcon(tempLanData.resId, cDataDetail.icon);
                // A lansquenet with an overall entry but none for this level counts as 0 damage.
                float damageValue = 0;
                if(FGlobalPlayerData.Instance.ChlgLevelLansDamageOutputs.ContainsKey(curLansID))
                {
                    damageValue = (float)FGlobalPlayerData.Instance.ChlgLevelLansDamageOutputs[curLansID];
                }
                cDataDetail.damageOutput.text = GetDamagePercentStr((int)damageValue, (int)dmgTotal);
                if (dmgOutLevelMaxValue < 1)
                {
                    cDataDetail.damageOutputSlider.value = 0f;
                }
                else
                {
                    cDataDetail.damageOutputSlider.value = damageValue / dmgOutLevelMaxValue;
                }
                if (cDataDetail.name)
                {
                    cDataDetail.name.text = tempLanData.roleName;
                }

                // An ID never reported to ChallengeLevelSaveData returns 0 for both values, so its
                // row shows the dead marker and no HP bar.
                int curHP = FChallengeNewManager.Instance.LevelSaveData.GetLansquenetHp(curLansID);
                int maxHP = FChallengeNewManager.Instance.LevelSaveData.GetLansquenetMaxHp(curLansID);
                if (curHP <= 0)
                {
                    if(cDataDetail.deadObj)
                    {
                        cDataDetail.deadObj.SetActive(true);
                    }
                }
                if(curHP >= 0 && maxHP > 0 && cDataDetail.hpSlider != null)
                {
                    cDataDetail.hpSlider.gameObject.SetActive(true);
                    cDataDetail.hpSlider.value = (float)curHP/maxHP;
                }
            }
        }
    }
    /// <summary>
    /// Returns the share of value in totalValue, clamped to at most 1, and returns 0 when the total
    /// is not positive. Example: 150 of 600 gives 0.25, and 700 of 600 gives 1.
    /// </summary>
    float getDamagePerValue(int value, int totalValue)
    {
        if (totalValue > 0)
        {
            float ret = value/(float)totalValue;
            if(ret > 1)
            {
                ret = 1;
            }
            return ret;
        }
        return 0f;
        
    }
	/// <summary>
	/// Formats only value, as a plain integer.
	/// </summary>
	string GetDamagePercentStr(int value, int totalValue)
	{
        return value.ToString();
	}
	
    /// <summary>
    /// Gathers this level's drops into battleGold, battleDiamond and a sorted list of item rewards,
    /// then fills the slots. If the ceiling flag is set, it shows the tip and returns before
    /// counting anything, so even the level gold stays out of battleGold.
    /// </summary>
    void SetRewardItems()
    {
        reachCeilingTips.SetActive(false);
        actualRewardItems.SetActive(false);
        if (FGlobalPlayerData.Instance.ChlgRewardItemsReachCeiling)
        {//已经达到道具上限了不再添加
            reachCeilingTips.SetActive(true);
            return;
        }
        else
        {
            actualRewardItems.SetActive(true);
        }
        if (rewardItems == null)
        {
            return;
        }
        // Every slot starts hidden so that slots from a longer earlier list do not linger.
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }
        // Both lookups use the index one below CurrentLevelIndex.
        ChlgDropUnit dropUnit = FChallengeNewManager.Instance.GetLevelDropItems(FChallengeNewManager.Instance.CurrentLevelIndex-1, FChallengeNewManager.eDropItemsType.Level);
        List<DropItem> dropBoxs = FChallengeNewManager.Instance.GetLevelDropBoxItems(FChallengeNewManager.Instance.CurrentLevelIndex-1);
        //算上本关的金币
        battleGold += FChallengeNewManager.Instance.ServerConfirmLevelGainGold;

        List<FChallengeRewardItem> rewards = new List<FChallengeRewardItem>();
        //由关卡得到的道具
        if (dropUnit != null && dropUnit.astItem != null)
        {
            // wCnt is the declared count, but each index is checked against astItem.Length, so a
            // count larger than the array just skips the extra indices.
            for(int i=0; i<dropUnit.wCnt; ++i)
            {
                if(i >= dropUnit.astItem.Length)
                    continue;
                PropItem item = dropUnit.astItem[i];
                if(item == null)
                    continue;
                // Resource 1000 only adds to battleGold and is never shown as an item. Resource
                // 1001 adds to battleDiamond and is not shown either, because only the final else
                // branch builds a reward.
                if(item.wResID == 1000)
                {//金币
                    battleGold += item.wNum;
                    continue;
                }
                else if(item.wResID == 1001)
                {//挑战铁牌
                    battleDiamond += item.wNum;
                }
                else
                {
                    int quality = 0;
                    // Quality comes from the parallel szQuality array, or 0 when that array is
                    // shorter, and ResetQuality may then replace it.
                    if(i < dropUnit.szQuality.Length)
                    {
                        quality = dropUnit.szQuality[i];
                    }
                    FChallengeRewardItem rewardItem = new FChallengeRewardItem(item.wResID, quality, item.wNum);
                    rewardItem.quality = ResetQuality(rewardItem.resId, rewardItem.quality);
                    rewards.Add(rewardItem);
                }
            }
        }
        //由基础宝箱得到的道具
        List<FChallengeRewardItem> drops = FChallengeNewManager.Instance.ListDropItemToListChlgItem(dropBoxs);
        if(drops != null && drops.Count > 0)
        {
            // Walks backwards so that RemoveAt never shifts an entry not yet visited. For example,
            // removing index 3 of 5 leaves indices 0 to 2 where they were.
            for(int i=drops.Count-1; i>=0; --i)
            {
                if(drops[i] != null && drops[i].resId == 1000)
                {//金币
                    battleGold += drops[i].count;
                    drops.RemoveAt(i);
                }
                else if(drops[i] != null && drops[i].resId == 1001)
                {//挑战币
                    battleDiamond += drops[i].count;
                    drops.RemoveAt(i);
                }
            }
        }
        if(drops != null && drops.Count > 0)
        {
            rewards.AddRange(drops);
        }
        int index = 0;
        if (rewards.Count > 0)
        {
            // Sorting happens before the slots are filled, so when there are more rewards than
            // slots, the ones that sort last are dropped.
            rewards.Sort(FChallengeRewardItemQualityComparer.Instance.Compare);
            for (int i = 0; i < rewards.Count; i++)
            {
                if (index >= rewardItems.Length)
                    break;
                // index advances only when SetData returns true, so a rejected reward leaves no
                // gap between the shown ones.
                if (rewardItems[index] != null && rewardItems[index].SetData(rewards[i].resId, 0, rewards[i].count, rewards[i].quality))
                {
                    index++;
                }
            }
            float posX = 0f;
            // Shifts the row right by half a 90-unit slot for each slot short of 4. One item gives
            // (4-1)*90/2 = 135, three items give 45, and four or more give 0.
            if (index < 4)
            {//道具不足4个时居中显示
                posX = (4 - index) * 90f / 2f;
            }
            Vector3 tmpPos = actualRewardItems.transform.localPosition;
            tmpPos.x += posX;
            actualRewardItems.transform.localPosition = tmpPos;
        }
    }
    /// <summary>
    /// Plays forward only the tweeners whose own object is active now, so the objects that SetData
    /// turned off do not animate.
    /// </summary>
    void ShowEffects()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i] != null && effects[i].gameObject.activeSelf)
            {
                effects[i].PlayForward();
            }
        }
    }
    /// <summary>
    /// Both exit paths wait showTime real seconds after Show. In loading mode, the panel also waits
    /// for both load flags, then starts the game UI and ends level loading while staying active.
    /// Otherwise it fires the fade-in event, hides itself and enters the challenge level. Clearing
    /// isShow makes either path run once per Show.
    /// </summary>
    void Update()
    {
        if (scoreAddFlag)
        {
            // The count-up runs regardless of the exit timing. Once the panel is hidden, Update no
            // longer runs, so an unfinished count stops there.
            StartScoreAdd();
        }
        if (isShowWhenLoading)
        {
            if (isShow
                && FChallengeNewManager.Instance.IsLoadLevelFinish
                && FChallengeNewManager.Instance.IsTaskLevelLoadFinish
                && Time.realtimeSinceStartup - showTimeStart > showTime)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Stage_Result_UI_Show_Finish, null, null);
                isShow = false;
                FChallengeNewManager.Instance.InitGameUI();
                FChallengeNewManager.Instance.OnEndLevelLoading(FGlobalMiscData.ProgressInfo.CurLevelID);
            }
        }
        else if (isShow && Time.realtimeSinceStartup - showTimeStart > showTime)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Stage_Result_UI_Show_Finish, null, null);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_Stage_Transition_FadeIn, 1.0f, null);
            isShow = false;
            gameObject.SetActive(false);
            FChallengeNewManager.Instance.DoEnterChallengeLevel();
        }
    }
    /// <summary>
    /// Resets ChlgCurGoldPawnShowLv even when a show is already running, and then ignores the
    /// repeated call. SetData sets which objects are active before the panel is enabled, and the
    /// tweeners are rewound before they play so a reused panel animates from the start.
    /// </summary>
    public void Show(float showTime, bool isShowWhenLoading)
    {
        FGlobalPlayerData.Instance.ChlgCurGoldPawnShowLv = 0;
        if (isShow)
            return;
        FFileLogger.Log(string.Format("show challenge loading panel, showTime:{0}, isShowWhenLading:{1}", showTime, isShowWhenLoading));
        showTimeStart = Time.realtimeSinceStartup;
        this.showTime = showTime;
        isShow = true;
        this.isShowWhenLoading = isShowWhenLoading;
        SetData();
        transform.localPosition = Vector3.zero;
        this.gameObject.SetActive(true);
        ResetEffects();
        ShowEffects();
    }
    /// <summary>
    /// Uses the same activeSelf check as ShowEffects, so both act on the same set of tweeners.
    /// </summary>
    void ResetEffects()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i] != null && effects[i].gameObject.activeSelf)
            {
                effects[i].ResetToBeginning();
            }
        }
    }
    /// <summary>
    /// Starts the count from 0. The loop sound plays only when sound is enabled. Both timers start
    /// at the current time so that the first step adds no stale elapsed time.
    /// </summary>
    void InitScoreAdd()
    {
        if(FGlobalMiscData.IsPlaySound)
        {
            if (scroeAudio != null)
            {
                scroeAudio.playOnAwake = true;
                scroeAudio.Play();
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
    /// 计数动画
    /// </summary>
    void StartScoreAdd()
    {
        // Takes at most one step per frame. When durTime passes addScoreSpeed it is reset to 0 and
        // the excess is dropped. The step is toScore/12 with a minimum of 1: 100 steps by 8 up to
        // 96, the 13th step reaches 104, and the label then shows exactly 100. A score of 5 counts
        // by 1.
        curTime = Time.realtimeSinceStartup;
        delayDurTime += curTime - preTime;
        durTime += curTime - preTime;
        preTime = curTime;
       
        if (delayDurTime > delayTime)
        {
            if (durTime > addScoreSpeed)
            {
                durTime = 0;
                curShowScore += Math.Max(1, toScore/12);
                if(curShowScore >= toScore)
                {
                    scoreAddFlag = false;
                    // The end sound plays only when the loop sound exists.
                    if (scroeAudio != null)
                    {
                        scroeAudio.Stop();
                        scroeAudio.playOnAwake = false;
                        if (scroeAudioEnd != null)
                        {
                            scroeAudioEnd.Play();
                        }
                    }
                    if (scoreLabel != null) scoreLabel.text = toScore + "";
                }
                else
                {
                    if (scoreLabel != null) scoreLabel.text = curShowScore + "";
                }
            }
        }
    }
    /// <summary>
    /// Keeps the given quality for cards, props and IDs missing from the item table, while other
    /// types take the quality mapped from the item colour. A matrix item with a non-zero
    /// iComposeRevID instead takes iQuality from the reverse table when that record exists.
    /// </summary>
    int ResetQuality(int resId, int qual)
    {
        tdrStruct.ResItemInfo record = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if(record == null)
            return qual;
        int quality = qual;
        switch(record.iType)
        {
            case (int)EItemType.EIT_CARD:
            case (int)EItemType.EIT_PROP:
                break;
            default:
                quality = StorageModule.Instance.GetItemQualityByColor(record.iColor);
                break;
        }
        if(record.iType == (int)EItemType.EIT_MATRIX && record.iComposeRevID != 0)
        {//铭文求反查配表
            tdrStruct.ResItemRevInfo tabInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(record.iComposeRevID);
            if(tabInfo != null)
            {
                quality = tabInfo.iQuality;
            }
        }
        return quality;
    }
}
/// <summary>
/// The HP snapshot for one lansquenet, stored by ChallengeLevelSaveData under its ID.
/// </summary>
public class LansquenetMaxHps
{
    public int iId;
    public int iHp;
    public int iMaxHp;
    public LansquenetMaxHps()
    {
        iId = 0;
        iHp = 0;
        iMaxHp = 0;
    }
}
/// <summary>
/// Holds per-level stats that OnEnterLevel resets, plus health snapshots it does not reset, so
/// health carries from one level to the next. Health is stored in TssSdtInt fields and converted to
/// and from int on assignment and return.
/// </summary>
public class ChallengeLevelSaveData
{
    private ulong friendGid = 0;
    public int ShootHeadNum = 0;
    public int MaxMultiKillNum = 0;
    public int TotalKillCount = 0;
    public int ShootHeadScore = 0;
    public int MultiKillScore = 0;
    public int KillTargetCount = 0;
    public int LevelGainScore = 0;
    public int LevelGainGold = 0;
    public List<GameWeaponSaveData> gameWeaponSaveDataList = new List<GameWeaponSaveData>();
    private TssSdtInt playerHealth = 0;
    private TssSdtInt playerMaxHealth = 0;
    private TssSdtInt friendHealth = 0;
    private TssSdtInt friendMaxHealth = 0;
    private Dictionary<int, LansquenetMaxHps> lansquenets = new Dictionary<int, LansquenetMaxHps>();
    /// <summary>
    /// Both indexes are -1 on a new instance, and OnEnterLevel sets them to 0.
    /// </summary>
    public int SuperSoldierIndexAlloc = -1;
    public int GoblinIndexAlloc = -1;
    public List<ushort> SuperSoldierDropItems = new List<ushort>();
    public List<ushort> GlobinDropItems = new List<ushort>();

    public void SetFriendGid(ulong friendUid)
    {
        friendGid = friendUid;
    }
	public ulong GetFriendGid()
    {
        return friendGid;
    }
    public int GetFriendHealth()
    {
        return friendHealth;
    }
    public int GetFriendMaxHealth()
    {
        return friendMaxHealth;
    }
    public void SetPlayerHealth(int health)
    {
        playerHealth = health;
    }
    public void SetPlayerMaxHealth(int health)
    {
        playerMaxHealth = health;
    }

    public int GetPlayerHealth()
    {
        return playerHealth;
    }
    public int GetPlayerMaxHealth()
    {
        return playerMaxHealth;
    }
    public Dictionary<int, LansquenetMaxHps> GetLansquenetHps()
    {
        return lansquenets;
    }
    /// <summary>
    /// Does nothing outside the new challenge mode. With isFriend set, it writes the friend fields
    /// and ignores lanGID. For a lansquenet, the first report stores both HP and max HP, and later
    /// reports change only HP, so the max keeps its first value.
    /// </summary>
    public void OnLansquenetHpChange(int lanGID, int hp, int maxHp, bool isFriend = false)
    {
        if (!FGlobalMiscData.Instance.IsChallengeNewMode())
            return;
        if (isFriend)
        {
            friendHealth = hp;
            friendMaxHealth = maxHp;
        }
        else
        { 
            LansquenetMaxHps lanSH = null;
            if (lansquenets.TryGetValue(lanGID, out lanSH))
            {
                lanSH.iHp = hp;
            }
            else
            {
                lanSH = new LansquenetMaxHps();
                lanSH.iId = lanGID;
                lanSH.iHp = hp;
                lanSH.iMaxHp = maxHp;
                lansquenets.Add(lanGID, lanSH);
            }
        }

    }
    /// <summary>
    /// Returns true once any HP change has been recorded for that ID, whatever its current HP.
    /// </summary>
    public bool IsSubLanActive(int subLanGID)
    {
        if (lansquenets.ContainsKey(subLanGID))
            return true;
        return false;
    }

    public void OnPlayerHpChange(int hp)
    {
        if (!FGlobalMiscData.Instance.IsChallengeNewMode())
            return;
        playerHealth = hp;
    }

    public int GetPlayerHp()
    {
        return playerHealth;
    }
    public int GetFriendHp()
    {
        return friendHealth;
    }
    /// <summary>
    /// Unknown IDs return 0 here and in GetLansquenetMaxHp.
    /// </summary>
    public int GetLansquenetHp(int lanGID)
    {
        LansquenetMaxHps lanSH = null;
        if (lansquenets.TryGetValue(lanGID, out lanSH))
        {
            return lanSH.iHp;
        }
        return 0;
    }
    public int GetLansquenetMaxHp(int lanGID)
    {
        LansquenetMaxHps lanSH = null;
        if (lansquenets.TryGetValue(lanGID, out lanSH))
        {
            return lanSH.iMaxHp;
        }
        return 0;
    }
    /// <summary>
    /// Records the drop's wIndex and skips null drops. OnGlobinDropItem does the same for its own
    /// list.
    /// </summary>
    public void OnSuperSoliderDropItem(DropItem item)
    {
        if (item != null)
        {
            SuperSoldierDropItems.Add(item.wIndex);
        }
    }
    public void OnGlobinDropItem(DropItem item)
    {
        if (item != null)
        {
            GlobinDropItems.Add(item.wIndex);
        }

    }
    /// <summary>
    /// spawnPointIndex defaults to -1.
    /// </summary>
    public class BotSaveData
    {
        public int npcResId;
        public int spawnPointIndex = -1;
    }
    /// <summary>
    /// The saved state of a weapon and its sub-weapon: the ammo in the current charge and the
    /// remaining reload time for each.
    /// </summary>
    public class GameWeaponSaveData
    {
        public WeaponDetail_TssSdt targetDetail;
        public int iSaveTime = 0;
        public int iWeaponCurAmmoInCharge = 0;
        public int iWeaponReloadLeftTime = 0;
        public int iSubWeaponCurAmmoInCharge = 0;
        public int iSubWeaponReloadLeftTime = 0;
        private List<int> buffSaveList = new List<int>();
    }
    public class PawnSaveData
    {
        public int iSaveTime = 0;
        private List<int> buffSaveList = new List<int>();
    }

    /// <summary>
    /// Clears the per-level counters and the drop lists. Health, lansquenet entries, the friend GID
    /// and the weapon list are left untouched.
    /// </summary>
    public void OnEnterLevel()
    {
        ShootHeadNum = 0;
        MaxMultiKillNum = 0;
        TotalKillCount = 0;
        ShootHeadScore = 0;
        MultiKillScore = 0;
        KillTargetCount = 0;
        LevelGainGold = 0;
        LevelGainScore = 0;
        SuperSoldierIndexAlloc = 0;
        GoblinIndexAlloc = 0;
        SuperSoldierDropItems.Clear();
        GlobinDropItems.Clear();
    }
    public void OnExitLevel()
    {
    }
}
