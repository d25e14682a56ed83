/*
 * Drives the challenge-mode lobby panel and the row of level nodes inside it.
 * FChallengLevelPanel.Show fills the player summary and today's reward ceilings, then
 * RefreshLevelItemState works out a Passed, InProgress or Lock state for each FChallengLevelItem
 * and passes it to SetChallengeLevelInfo. Two data sources are used throughout:
 * FChallengeNewManager when IsChallengeNewMode() is true, and the older FChallengeManager
 * otherwise. Each level item builds a friend-avatar widget from the panel's chlgItem prefab and
 * fills up to three avatars from the friend list for its levelSub. The panel also routes the shop,
 * rule, start-battle and return buttons to state changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// One node on the challenge level path: it toggles passed, current and locked visuals, the
/// farthest-level flag and the friend avatars shown above the node.
/// </summary>
public class FChallengLevelItem : MonoBehaviour
{
    [Tooltip("已通过关卡所有组件的容器")]
    public UIWidget PassedContainer;
    [Tooltip("当前所在关卡所有组件的容器")]
    public UIWidget CurContainer;
    [Tooltip("未通过关卡所有组件的容器")]
    public UIWidget LockContainer;
    [Tooltip("关卡之间的亮线")]
    public UISprite SpriteLine;
    [Tooltip("表示最远关卡的小旗子")]
    public UISprite SpriteFlag;

    [Tooltip("IDIP通关得奖励")]
    public GameObject idipPassLevel;
    /// <summary>
    /// Kept as a plain field next to the activity toggle; this class only ever toggles
    /// idipPassLevel.
    /// </summary>
    public FLevelItemIDIP levelItemIDIP;
    [Tooltip("通关路径小圆点")]
    public GameObject[] passLock;

    /// <summary>
    /// These arrays start unset and are replaced by the arrays of the FChallengeFriendItem on the
    /// instantiated prefab. ShowFriends needs at least three avatar slots before it draws anything.
    /// </summary>
    public UITexture[] friend;
    public UILabel[] friendVip;
    [Tooltip("好友项UI事件监听")]
    public UIEventListener FriendItemEvent;
    private GameObject friItem;

    /// <summary>
    /// A 1-based level number that the panel assigns (list index + 1) each refresh. It is the key
    /// for the friend-level lookup and for the drop view.
    /// </summary>
    public int levelSub;

    /// <summary>
    /// The item must be a child of an FChallengLevelPanel so it can clone the panel's chlgItem. The
    /// clone is parented under this node at local y 108, and its avatar and VIP arrays are taken
    /// over. Friend avatars are drawn right away with whatever levelSub currently holds.
    /// </summary>
    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickShow;
        FChallengLevelPanel panel = transform.GetComponentInParent<FChallengLevelPanel>();
        if (panel != null && panel.chlgItem != null)
        {
            if (friend == null || friItem == null)
            {
	            friItem = Instantiate(panel.chlgItem);
	            friItem.transform.parent = gameObject.transform;
	            friItem.transform.localPosition = new Vector3(0, 108, 0);
	            friItem.transform.localScale = Vector3.one;

                FChallengeFriendItem cmpt = friItem.GetComponent<FChallengeFriendItem>();
                if (cmpt != null)
                {
                    friend = cmpt.friend;
                    friendVip = cmpt.friendVip;
                    FriendItemEvent = cmpt.friendItemEvent;
                    FriendItemEvent.onClick = OnFriendClick;
                }
            }
        }
        ShowFriends();
    }

    /// <summary>
    /// Drops the texture references held by the avatar textures so they are not kept alive by this
    /// item after it is gone.
    /// </summary>
    public void OnDestroy()
    {
        if (friend != null)
        {
            for (int i = 0; i < friend.Length; i++)
            {
                if (friend[i] != null && friend[i].mainTexture != null)
                {
                    friend[i].mainTexture = null;
                }
            }
        }
    }

    /// <summary>
    /// A null subLevel leaves the node unchanged. Otherwise every container and the flag are hidden
    /// first, so the state branches below only switch on what they need. This way a reused node
    /// carries no visuals over from an earlier state.
    /// </summary>
    public void SetChallengeLevelInfo(FSubLevel subLevel, FChallengeLevelState state)
    {
        if (subLevel == null)
        {
            return;
        }

        PassedContainer.gameObject.SetActive(false);
        CurContainer.gameObject.SetActive(false);
        LockContainer.gameObject.SetActive(false);
        SpriteFlag.gameObject.SetActive(false);

        SeSpriteLine(state);
        int curIndx = 0;
        // Where the farthest-level index comes from depends on function 36. If that function is
        // locked or forbidden, the static index on FChallengeManager is used; otherwise the new
        // manager's index is used. The index stays 0 when neither applies.
        if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
        {
            curIndx = FChallengeManager.historicMaxLevelIdx;
        }
        else if(FChallengeNewManager.Instance!=null)
        {
             curIndx = FChallengeNewManager.Instance.HistoricMaxLevelIdx;
        }
        // The flag marks the node whose subLevelId equals that farthest index. For example, with
        // an index of 4, only the node with subLevelId 4 shows the flag.
        if (subLevel.subLevelId == curIndx)
        {
            SpriteFlag.gameObject.SetActive(true);
        }
        if (state == FChallengeLevelState.Passed)
        {
            PassedContainer.gameObject.SetActive(true);
            SetLockDot(false);
        }
        else if (state == FChallengeLevelState.InProgress)
        {
            CurContainer.gameObject.SetActive(true);
            SetLockDot(true);
        }
        else if (state == FChallengeLevelState.Lock)
        {
            PassedContainer.gameObject.SetActive(true);
            LockContainer.gameObject.SetActive(true);
            SetLockDot(true);
        }
        
        RefreshIDIPAct();
    }

    /// <summary>
    /// Only ever hides the activity reward marker; nothing here turns it on.
    /// </summary>
    public void RefreshIDIPAct()
    {
		if (idipPassLevel)
		{
			idipPassLevel.SetActive(false);
		}
    }

    /// <summary>
    /// Applies one visibility value to every non-null dot; a null or empty array does nothing.
    /// </summary>
    public void SetLockDot(bool value)
    {
        if (passLock != null && passLock.Length > 0)
        {
            for (int i = 0; i < passLock.Length; i++)
            {
                if (passLock[i] != null)
                {
                    passLock[i].SetActive(value);
                }
            }
        }
    }

    /// <summary>
    /// Locked nodes get a different line sprite from passed and in-progress nodes. The panel's
    /// fallback for missing level data uses the same locked sprite name.
    /// </summary>
    private void SeSpriteLine(FChallengeLevelState state)
    {
        if (SpriteLine)
        {
            if (state == FChallengeLevelState.Lock)
            {
                SpriteLine.spriteName = "T_BG_tiaozhan_07";
            }
            else
            {
                SpriteLine.spriteName = "linshi02";
            }
        }
    }

    /// <summary>
    /// Opens the level-friends list for this node's levelSub with the same list that ShowFriends
    /// draws from. Nothing opens when the HUD has no LevelFriends view.
    /// </summary>
    private  void OnFriendClick(GameObject btn)
    {
        List<FriendNewBaseInfo> friends = FGameRoot.Instance.levelMgr.GetChlgFriendLevels(levelSub);
        if (FFrontEndHUD.Instance.LevelFriends)
        {
            FFrontEndHUD.Instance.LevelFriends.Show(friends, 0, levelSub.ToString());
        }
    }

    /// <summary>
    /// If fewer than three avatar slots are bound, this builds the friend widget again, the same
    /// way Awake does. It then returns early when the slots are still unavailable, so later
    /// indexing into friend[0..2] is only reached with at least three slots.
    /// </summary>
    public void ShowFriends()
    {
        if (friend == null || friend.Length < 3 || friItem == null)
        {
            FChallengLevelPanel panel = transform.GetComponentInParent<FChallengLevelPanel>();
            if (panel != null && panel.chlgItem != null)
            {
                friItem = Instantiate(panel.chlgItem);
                friItem.transform.parent = gameObject.transform;
                friItem.transform.localPosition = new Vector3(0, 108, 0);
                friItem.transform.localScale = Vector3.one;

                FChallengeFriendItem cmpt = friItem.GetComponent<FChallengeFriendItem>();
                if (cmpt != null)
                {
                    friend = cmpt.friend;
                    friendVip = cmpt.friendVip;
                    FriendItemEvent = cmpt.friendItemEvent;
                    FriendItemEvent.onClick = OnFriendClick;
                }
            }
        }

        if (friend == null || friend.Length < 3)
        {
            return;
        }

        // Every avatar's parent is hidden first, so an empty or shorter friend list leaves no
        // stale avatars from an earlier refresh.
        for (int i = 0; i < friend.Length; i++)
        {
            if (friend[i] != null)
            {
                friend[i].transform.parent.gameObject.SetActive(false);
            }
        }

        List<FriendNewBaseInfo> friends = FGameRoot.Instance.levelMgr.GetChlgFriendLevels(levelSub);

        if (friends == null || friends.Count <= 0)
        {
            return;
        }

        // Checks whether the player appears among the friends who reached this level. If so, slot
        // 0 is kept for the player's own icon and VIP level.
        bool friendmainplayer = false;
        for( int i=0; i<friends.Count; i++ )
        {
            if (friends[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
            {
                friendmainplayer = true;
                break;
            }

        }
        int indx = 0;
        if (friendmainplayer)
        {
            // With the player present, the widget sits at y 108 and the other friends start from
            // slot 1. Without the player, it is lowered to y 80 and friends start from slot 0.
            friItem.transform.localPosition = new Vector3(0, 108, 0);
            friend[0].transform.parent.gameObject.SetActive(true);
            MSDKUserMgr.Instance.GetSelfIcon(ref friend[0]);
            int level = FGlobalPlayerData.Instance.VipLevel;
            if (friendVip != null && friendVip.Length > 0 && friendVip[0] != null)
            {
                friendVip[0].text = level.ToString();
                if (level > 0 && FGlobalPlayerData.Instance.IsShowGameVip)
                {
                    friendVip[0].gameObject.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    friendVip[0].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
            indx++;
        }
        else
        {
            friItem.transform.localPosition = new Vector3(0, 80, 0);
        }
        // The loop covers at most min(slot count, list count) entries, and indx < 3 caps the drawn
        // friends at three. The player's own entry is skipped because it was already drawn. For
        // example, with friends [A, self, B, C] and three slots: self takes slot 0, A takes slot
        // 1, self is skipped, B takes slot 2, and C is never reached because the loop stops at i =
        // 2.
        int length = Mathf.Min(friend.Length, friends.Count);

        for (int i = 0; i < length; i++)
        {
            if (friends[i].ullGID != FGlobalPlayerData.Instance.PlayerGid && indx < 3)
            {
                // A GID of 10000 or lower gets the default head icon instead of an icon fetched by
                // GID.
                if (friends[i].ullGID <= 10000ul)
                {
                    FUICommon.SetDefaultHeadIcon(friend[indx]);
                }
                else
                {
                    MSDKUserMgr.Instance.GetUserIcon(friends[i].ullGID.ToString(), ref friend[indx]);
                }  
                friend[indx].transform.parent.gameObject.SetActive(true);
                int bGameVip = friends[i].stRoleBaseInfo.bGameVip;
                // The VIP badge is shown only for a positive bGameVip, and only when a label
                // exists for that slot.
                if (friendVip.Length > indx && friendVip[indx] != null)
                {
                    if (bGameVip <= 0)
                    {
                        friendVip[indx].gameObject.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        friendVip[indx].gameObject.transform.parent.gameObject.SetActive(true);
                        friendVip[indx].text = bGameVip.ToString();
                    }
                }
                indx++;
            }
        }
    }

	/// <summary>
	/// Opens the drop view for this level, but only in the new challenge mode and only when the HUD
	/// and its drop view exist.
	/// </summary>
	private void OnClickShow(GameObject obj)
	{
        if (FGlobalMiscData.Instance.IsChallengeNewMode() && FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.challengeCanDropView != null)
        {
            FFrontEndHUD.Instance.challengeCanDropView.Show(levelSub);
        }
	}
}

/// <summary>
/// The lobby challenge panel. It registers itself with the HUD in Awake, starts hidden, and becomes
/// visible at the end of Show.
/// </summary>
public class FChallengLevelPanel : MonoBehaviour
{
    /// <summary>
    /// Level nodes in path order; the array index becomes each node's levelSub minus one.
    /// </summary>
    public FChallengLevelItem[] LevelItemList;

    public GameObject ObjHeadIcon;
    public UITexture TexHeadIcon;
    public UILabel TopVipLabel;
    public UIWidget DragWidget;
    public UILabel TotalScore;
    public GameObject ObjFlag;
    public UITexture playerHeadIcon;
    public UILabel VipLabel;
    public UILabel playerLevel;
    public UILabel playerName;
    public UILabel playerPower;
    public UILabel playerWeaponPower;
    public UIProgressBar playerExp;
    //今日金币
    public UILabel goldCeilingLabel;
    //今日挑战币
    public UILabel chlgMoneyCeilingLabel;
    public GameObject ButtonStartBattle;

    [Tooltip("挑战商城入口new")]
    public GameObject newPoint;
    [Tooltip("挑战商城入口hot")]
    public GameObject hotPoint;
    [Tooltip("挑战特殊掉落活动")]
    public GameObject chlgSpecialDrop;

    public UITexture[] bottomFriTexs;

    /// <summary>
    /// The prefab that each FChallengLevelItem clones for its friend-avatar widget.
    /// </summary>
    public GameObject chlgItem;

    public UILabel strengthConsumeLabel;

    public GameObject btnRule;

    public GameObject firstChlgAddObj;
    public UILabel firstChlgAddNum;

    /// <summary>
    /// Opens the rules panel with the challenge rule type when both the HUD and its rule panel
    /// exist.
    /// </summary>
    private void OnRuleClick(GameObject go)
    {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
        {
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.CHLG);
        }
    }

    //显示主界面的挑战本面板
    public void Show()
    {
        // Fills the panel from the current player data. The player icon is fetched before
        // RefreshLevelItemState runs, because that method copies playerHeadIcon's texture into the
        // head marker. The panel is only activated near the end, after all labels are set.
        FFileLogger.Log("CHALLENGE: ChallengeLevelPanel.Show");
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(305), FTableMgr.Instance.GetPopMsgStr(306));
        }

        // Role data for the main role can be null. Each label that uses it then falls back to
        // level 0, power 0 and an empty experience bar.
        FTempRoleData info = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        
        ObjFlag.SetActive(false);
        ObjHeadIcon.SetActive(false);
        FFileLogger.Log("CHALLENGE: ChallengeLevelPanel Show Player Icon");
        if (playerHeadIcon != null)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref playerHeadIcon);
        }

        if (VipLabel!=null)
        {
            // The VIP badge is hidden when the VIP level is 0 or below, or when game VIP display
            // is turned off.
            if ( FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                VipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                VipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
            }
        }
        if (playerLevel != null)
        {
            if (info != null)
            {
                playerLevel.text = string.Format("Lv.{0}", info.level);
            }
            else
            {
                playerLevel.text = "Lv.0";
            }
        }
        if (playerName != null && FGlobalPlayerData.Instance.AccountInfo != null)
        {
            string nameInfo = FTableMgr.BytesToString( ref FGlobalPlayerData.Instance.AccountInfo.szName );
            playerName.text = nameInfo;
        }
        if (playerPower != null)
        {
            if (info != null)
            {
                playerPower.text = string.Format("{0}", info.attrCalculator.BattlePower );
            }
            else
            {
                playerPower.text = "0";
            }
        }
        // Weapon power is read from the main role's equipped main-hand weapon. It shows 0 when
        // there is no loadout record or the weapon lookup fails.
        if (playerWeaponPower)
        {
            PlayListDetail taken = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (taken == null)
            {
                playerWeaponPower.text = "0";
            }
            else
            {
                FWeaponProp weapon = StorageModule.Instance.GetWeaponInfo(taken.iMainHandID);
                if (weapon != null)
                {
                    playerWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(weapon.weaponDetail, true).ToString();
                }
                else
                {
                    playerWeaponPower.text = "0";
                }
            }
        }

        if (playerExp != null)
        {
            if (info != null)
            {
                // Progress is measured within the current level: experience above the total needed
                // for earlier levels, divided by the amount this level needs. For example, curExp
                // 1500 with 1000 needed before and 2000 needed now gives 500 / 2000 = 0.25. A
                // required amount of 0.1 or less shows an empty bar instead of dividing.
                float exp = info.curExp - info.GetLevelTotalExp(info.level - 1);
                float fullExp = info.GetLeveUpNeedExp(info.level - 1);

                if ( (fullExp - 0.1f) <= 0f )
                {
                    playerExp.value = 0f;
                }
                else
                {
                    playerExp.value = exp / fullExp;
                }
            }
            else
            {
                playerExp.value = 0f;
            }
        }

        if (goldCeilingLabel != null)
        {
            // The gold ceiling defaults to 40000 unless global config record 50022 gives a value.
            // Today's amount comes from the new manager or from player data, depending on the
            // mode, and is shown as "today/max".
            int maxGold = 40000;
            ResGlobalCfg goldCfg = FTableMgr.Instance.globalCfg.FindRecord(50022);
            if (goldCfg != null)
            {
                maxGold = goldCfg.iValue;
            }

            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                goldCeilingLabel.text = FChallengeNewManager.Instance.ChallengeTodayGold.ToString() + "/" + maxGold.ToString();
            }
            else
            {
                goldCeilingLabel.text = FGlobalPlayerData.Instance.ChlgTodayGold.ToString() + "/" + maxGold.ToString();
            }
        }

        if (chlgMoneyCeilingLabel != null)
        {
            // Same pattern as the gold ceiling, with a default of 300 and config record 50023.
            int maxChlgMoney = 300;
            ResGlobalCfg challMoneyCfg = FTableMgr.Instance.globalCfg.FindRecord(50023);
            if (challMoneyCfg != null)
            {
                maxChlgMoney = challMoneyCfg.iValue;
            }
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                chlgMoneyCeilingLabel.text = FChallengeNewManager.Instance.ChallengeTodayMoney.ToString() + "/" + maxChlgMoney.ToString();
            }
            else
            {
                chlgMoneyCeilingLabel.text = FGlobalPlayerData.Instance.ChlgTodayChlgMoney.ToString() + "/" + maxChlgMoney.ToString();
            }
        }

        // Done before the score and network requests so the nodes show their states as soon as the
        // panel is activated.
        RefreshLevelItemState();
        
        TotalScore.text = FGlobalMiscData.Instance.chlghistoricHighestScore.ToString();

        if (strengthConsumeLabel != null)
        {
            // The stamina cost label is only shown when config record 50013 exists. Its value is
            // formatted into pop message 307.
            ResGlobalCfg strengthConsumeCfg = FTableMgr.Instance.globalCfg.FindRecord(50013);
            if (strengthConsumeCfg != null)
            {
                strengthConsumeLabel.gameObject.SetActive(true);
                strengthConsumeLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(307), strengthConsumeCfg.iValue);
            }
        }

        FGameRoot.Instance.levelMgr.HandleFriendLevelReq(9999);

        // The skip-check request goes to the manager for the current mode. The whole step is gated
        // on the old FChallengeManager instance existing, even in new mode.
        if (FChallengeManager.Instance != null)
        {
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FChallengeNewManager.Instance.HandleSkipChlgIsOpenReq();
            }
            else
            {
                FChallengeManager.Instance.HandleSkipChlgIsOpenReq();
            }
        }
        RefreshIDIPSpecailDrop();
        // Activating the object runs OnEnable, which refreshes the shop dots and the daily bonus
        // marker.
        this.gameObject.SetActive(true);

        CheckIsToPrepare();
    }

    /// <summary>
    /// In new mode, the start flow is reopened right away if the last exit was one of the two
    /// play-again types. The exit type is then reset to None in both modes, so it triggers at most
    /// once per Show.
    /// </summary>
    private void CheckIsToPrepare()
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (FChallengeNewManager.Instance.lastExitGameType == EExitGameType.PlayChlgAgain || FChallengeNewManager.Instance.lastExitGameType == EExitGameType.PlayNewChlgAgain)
                FGameRoot.Instance.challengeNewMgr.OnClickStartButton();
        }
        FChallengeNewManager.Instance.lastExitGameType = EExitGameType.None;
    }

    //更新主界面的挑战本面板的关卡悬浮框
    public void RefreshLevelItemState()
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            // The head marker is hidden first and only reattached below, so with a weekly best
            // score of 0 no node carries it.
            ObjHeadIcon.SetActive(false);

            FChallengeNewManager.SubLevelInfo[] subInfoArr = null;

            subInfoArr = FChallengeNewManager.Instance.GetLevelInfos();

            for (int i = 0; i < LevelItemList.Length; i++)
            {
                FChallengLevelItem item = LevelItemList[i];
                if (item == null)
                {
                    continue;
                }
                item.levelSub = i + 1;
                // New-mode level data comes as an array from the new manager. A node is treated as
                // missing when the array is null, too short or has a null entry at that index.
                if (subInfoArr != null && i < subInfoArr.Length && subInfoArr[i] != null)
                {
                    FSubLevel subinfo = subInfoArr[i].mSubLevel;
                    FChallengeLevelState status = FChallengeLevelState.Passed;
                    if (i == 0)
                    {
                        status = FChallengeLevelState.InProgress;
                    }
                    else if (i > FGlobalMiscData.Instance.weekMaxLevelIdx)
                    {
                        status = FChallengeLevelState.Lock;
                    }
                    // When the node at the weekly farthest index has a positive weekly best score,
                    // the shared head marker is moved under that node at y 108 and given the
                    // player's icon texture.
                    if (i == FGlobalMiscData.Instance.weekMaxLevelIdx)
                    {
                        if(FGlobalMiscData.Instance.chlgWeeklyHighestScore > 0)
                        {
                            ObjHeadIcon.SetActive(true);
                            ObjHeadIcon.transform.parent = item.transform;
                            ObjHeadIcon.transform.localPosition = new Vector3(0, 108, 0);
                            
                            TexHeadIcon.mainTexture = playerHeadIcon.mainTexture;

                            if (TopVipLabel != null)
                            {
                                if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip )
                                {
                                    TopVipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TopVipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                                    TopVipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
                                }
                            }

                            TexHeadIcon.gameObject.SetActive(false);
                            TopVipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                            UISprite icon = ObjHeadIcon.GetComponent<UISprite>();
                            if (icon != null)
                            {
                                icon.enabled = false;
                            }
                        }
                    }
                    item.SetChallengeLevelInfo(subinfo, status);
                }
                else
                {
                    if (item.SpriteLine != null)
                    {
                        item.SpriteLine.spriteName = "T_BG_tiaozhan_07";
                    }
                    if (item.PassedContainer != null)
                    {
                        item.PassedContainer.gameObject.SetActive(true);
                    }
                    if (item.LockContainer != null)
                    {
                        item.LockContainer.gameObject.SetActive(true);
                    }
                    item.SetLockDot(true);
                    if (item.idipPassLevel)
                    {
                        item.idipPassLevel.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // The old mode reads a static levels object and indexes its levels array directly. It
            // uses the same state rules as the new-mode branch.
            ObjHeadIcon.SetActive(false);

            FChallengeLevels item4Show = FChallengeManager.levels4Show;

            for (int i = 0; i < LevelItemList.Length; i++)
            {
                FChallengLevelItem item = LevelItemList[i];
                if (item == null)
                {
                    continue;
                }
                item.levelSub = i + 1;
                if (item4Show != null && i < item4Show.levels.Length)
                {
                    FSubLevel subinfo = item4Show.levels[i];
                    FChallengeLevelState status = FChallengeLevelState.Passed;
                    if (i == 0 )
                    {
                        status = FChallengeLevelState.InProgress;
                    }
                    else if (i > FGlobalMiscData.Instance.weekMaxLevelIdx)
                    {
                        status = FChallengeLevelState.Lock;
                    }
                    if (i == FGlobalMiscData.Instance.weekMaxLevelIdx )
                    {
                        if(FGlobalMiscData.Instance.chlgWeeklyHighestScore > 0)
                        {
                            ObjHeadIcon.SetActive(true);
                            ObjHeadIcon.transform.parent = item.transform;
                            ObjHeadIcon.transform.localPosition = new Vector3(0, 108, 0);
                            
                            TexHeadIcon.mainTexture = playerHeadIcon.mainTexture;

                            if (TopVipLabel != null)
                            {
                                if (FGlobalPlayerData.Instance.VipLevel <= 0 || !FGlobalPlayerData.Instance.IsShowGameVip)
                                {
                                    TopVipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TopVipLabel.gameObject.transform.parent.gameObject.SetActive(true);
                                    TopVipLabel.text = FGlobalPlayerData.Instance.VipLevel.ToString();
                                }
                            }
                            TexHeadIcon.gameObject.SetActive(false);
                            TopVipLabel.gameObject.transform.parent.gameObject.SetActive(false);
                            UISprite icon = ObjHeadIcon.GetComponent<UISprite>();
                            if (icon != null)
                            {
                                icon.enabled = false;
                            }
                        }
                    }
                    item.SetChallengeLevelInfo(subinfo, status);
                }
                else
                {
                    item.SpriteLine.spriteName = "T_BG_tiaozhan_07";
                    item.PassedContainer.gameObject.SetActive(true);
                    item.LockContainer.gameObject.SetActive(true);
                    item.SetLockDot(true);
                    if (item.idipPassLevel)
                    {
                        item.idipPassLevel.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 商店按钮回调方法
    /// </summary>
    public void OnShop()
    {
        if (newPoint && newPoint.activeSelf)
        {
            FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StoreCHLG, -1);
            SetChlgShopTips();
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEChlgShopState), null, null);
    }

    /// <summary>
    /// 设置挑战商店new、hot提示
    /// </summary>
    private void SetChlgShopTips()
    {
        if (newPoint) 
        {
            newPoint.SetActive(false);
        }

        if (hotPoint)
        { 
            hotPoint.SetActive(false);
        }

        if (newPoint && FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StoreCHLG, -1))
        {
            newPoint.SetActive(true);
            return;
        }
        if (hotPoint && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StoreCHLG, -1))
        {
            hotPoint.SetActive(true);
        }

    }

    //隐藏主界面的挑战本面板，隐藏时机，挑战开战时，或退出时
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    //点击开始挑战按钮回调方法
    public void OnClickBtnStartBattle()
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FGameRoot.Instance.challengeNewMgr.OnClickStartButton();
        }
        else
        {
            DoChlgStartBattle();
        }
    }

    /// <summary>
    /// Static, so it can be called without a panel instance. The tutorial click event fires before
    /// any check, so it is sent even when the battle doesn't start.
    /// </summary>
    public static void DoChlgStartBattle()
    {
        FDebug.Log("---FFEChallengeState.DoChlgStartBattle");
        FFileLogger.Log("CHALLENGE: DoChlgStartBattle");

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILOBBY_CLICK, TutorialClick.BUTTON_Chalg_Level_Start, null);

        //判断体力是否足够
        ResGlobalCfg powerInfo = FTableMgr.Instance.globalCfg.FindRecord(50012);
        // The minimum stamina comes from config record 50012. Without that record the battle does
        // not start and an error is logged.
        if (powerInfo == null )
        {
            FDebug.LogError("---FChallengLevelPanel.OnClickBtnStartBattle powerInfo is null");
            FFileLogger.LogError("CHALLENGE: Fail to Read Min Power for Challenge");
            return;
        }
        FGlobalMiscData.Instance.BeaconUploadVigorType = "Challenge";                      
        // CheckIsEnoughPower on the left-top panel decides whether the battle starts. When that
        // panel is missing, nothing starts.
        if ( FFrontEndHUD.Instance.leftTopPanel == null || !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(powerInfo.iValue) )
        {
            return;
        }

        // Moves the front end to the fight-prepare state and then runs the root GC helper.
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null, null);
        FGameRoot.GC();
    }

    /// <summary>
    /// Hides every node's activity marker and refreshes the special-drop marker. Unlike
    /// RefreshChlgFriendLevel, this loop does not skip null nodes.
    /// </summary>
    public void RefreshIDIPAct()
    {
        for (int i = 0; i < LevelItemList.Length; i++)
        {
            LevelItemList[i].RefreshIDIPAct();
        }
        RefreshIDIPSpecailDrop();
    }
    /// <summary>
    /// 刷新关卡好友头像
    /// </summary>
    public void RefreshChlgFriendLevel()
    {
        for (int i = 0; i < LevelItemList.Length; i++)
        {
            FChallengLevelItem item = LevelItemList[i];
            if (item == null)
            {
                continue;
            }
            item.ShowFriends();
        }
    }

    /// <summary>
    /// The special-drop object is shown exactly when the activity manager reports the challenge
    /// special-drop state as on.
    /// </summary>
    public void RefreshIDIPSpecailDrop()
    {
        chlgSpecialDrop.SetActive(FGameRoot.Instance.idipActiveMgr.CheckSpecialDropState(IDIP_ACT_TYPE.Challenge));
    }

    /// <summary>
    /// The panel registers itself as the HUD's challenge panel only when the HUD and its left-top
    /// panel exist. It then wires the rule button and starts hidden until Show.
    /// </summary>
    private void Awake()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.challengeLevelPanel = this;
        }
        UIEventListener.Get(btnRule).onClick = OnRuleClick;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the HUD's challenge panel field so nothing reaches the destroyed panel through it.
    /// </summary>
    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null) 
        {
            FFrontEndHUD.Instance.challengeLevelPanel = null;
        }
    }

    /// <summary>
    /// Shifts the drag area left by the layout width offset once, at start.
    /// </summary>
    private void Start()
    {
        DragWidget.transform.localPosition += new Vector3(-FLayoutConst.offsetW, 0, 0);
    }

    /// <summary>
    /// Leaves the current front-end state and clears the static in-challenge flag. Show passes this
    /// method to the left-top panel as its return callback.
    /// </summary>
    public void OnReturn()
    {
        FFEStateManager.Instance.ExitState(null, null);
        FChallengeManager.IsChlging = false;
    }

    /// <summary>
    /// Runs on each activation, including the one in Show, so the shop dots and the daily bonus
    /// marker follow the latest data.
    /// </summary>
    private void OnEnable()
    {
        SetChlgShopTips();
        RefreshTodayDnaChlg();
    }

    public void RefreshTodayDnaChlg()
    {
        if (firstChlgAddObj)
        {
            // When function 36 is locked or forbidden, the first-challenge bonus marker stays
            // hidden. Otherwise it follows IsTodayDnaChlg, and its label text is set only when
            // config record 50087 exists.
            if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
            {
                firstChlgAddObj.SetActive(false);
            }
            else
            {
                firstChlgAddObj.SetActive(FGlobalMiscData.Instance.IsTodayDnaChlg);
                if(firstChlgAddNum)
                {
                    ResGlobalCfg globalCfg = FTableMgr.Instance.globalCfg.FindRecord(50087);
                    if(globalCfg!=null)
                    {
                        firstChlgAddNum.text = FTableMgr.Instance.GetPopMsgStr(700563);
                    }
                }
            }
        }
    }
}
