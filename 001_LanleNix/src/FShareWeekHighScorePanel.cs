/*
 * Shows an in-game share panel for a challenge high score, in either a break-record layout or a
 * week-high layout. Show picks the layout, and SetData collects the values into cached fields: the
 * player's rank among friends, the highest level reached, the week and historic scores, and
 * main-weapon details. SetPanel then writes those fields into the widgets, so it must run after
 * SetData. Awake registers the panel with the player controller's HUD, and OnDestroy removes it.
 */
using UnityEngine;

public class FShareWeekHighScorePanel : FSharePanelBase {
	public UITexture weaponTex;
	public UILabel weaponNameLabel;
	public UILabel weaponLvLabel;
	public UISprite weaponQualitySpr;
	
	public UILabel highLvLabelUp;
	public UILabel highLvLabelDown;
	public UILabel weekScoreLabel;
	public UILabel historyScoreLabel;
	public UILabel weekRankLabel;

	public GameObject weekHighObj;
	public GameObject breakRecordObj;
	string weaponIconPathStr;
	int iweaponLv = 0;
	int iweaponQuality = 0;
	string weaponNameStr;
	int iHighLv = 0;
	int iWeekScore = 0;
	int iHistoryScore = 0;
	int iWeekRank = 0;

	public enum PanelType
	{
		BREAKRECORD = 0,
		WEEKHIGH = 1,
	}

	private UITweener[] twns;

	public override void Awake()
	{
		// Child tweens start rewound and disabled until Show enables them.
		twns = gameObject.GetComponentsInChildren<UITweener>();
		if (twns != null)
		{
			for (int i = 0; i < twns.Length; ++i)
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = false;
			}
		}
		
		base.Awake();

		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			// The in-game HUD keeps a reference to this panel, and OnDestroy clears it.
			FPlayerController.Instance.myHUD.shareWeekHighScore = this;
		}
		panelStyle = FShareManager.PanelStyle.InGame;
		if (FShareManager.Instance != null)
			showTime = FShareManager.Instance.shareHighScoreTime;		
		
	}

	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		weaponTex.mainTexture = null;
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.shareWeekHighScore = null;
		}
	}

	public void Show(PanelType panelType)
	{
		// Any value other than the two enum members returns here, and nothing is shown or changed.
		if (panelType == PanelType.BREAKRECORD)
		{
			if (weekHighObj != null)
				weekHighObj.SetActive(false);
			if (breakRecordObj != null)
				breakRecordObj.SetActive(true);
		}
		else if (panelType == PanelType.WEEKHIGH)
		{
			if (weekHighObj != null)
				weekHighObj.SetActive(true);
			if (breakRecordObj != null)
				breakRecordObj.SetActive(false);
		}
		else
			return;

		// SetPanel reads only the cached fields, so SetData has to fill them first.
		SetData();
		SetPanel();

		if (twns != null)
		{
			for (int i = 0; i < twns.Length; ++i)
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
		
		FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.HIGHSCORE;
		gameObject.SetActive(true);
	}

	private void SetData()
	{
		ResetWaitAction();


		// The friend list is sorted first, and the player's rank is then their 1-based position in
		// it; a player at index 2 gets rank 3.
		FGameRoot.Instance.rankManager.SortFriendRankForChalg();
		var Rank = FGameRoot.Instance.rankManager.FriendChgleRankList;
		if (Rank != null)
		{
			for (int i = 0; i < Rank.Count; ++i)
			{
				if (Rank[i] == FGlobalPlayerData.Instance.PlayerGid)
				{
					iWeekRank = i + 1;
				}
			}
		}

		// The new challenge mode takes the level index straight from its manager. Otherwise
		// passedIdx is raised by 2 when the current level is a battle level and by 1 when it is
		// not; with passedIdx 4 that gives 6 or 5.
		if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			if(FChallengeNewManager.Instance)
			{
				iHighLv = FChallengeNewManager.Instance.CurrentBattleLevelIndex;
			}
		}
		else
		{
			if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
			{
				iHighLv = FChallengeManager.levels4Show.passedIdx + 2;
			}
			else
			{
				iHighLv = FChallengeManager.levels4Show.passedIdx + 1;
			}
		}

		iWeekScore = FGlobalPlayerData.Instance.ChlgTotalScore;
		iHistoryScore = FGlobalMiscData.Instance.chlghistoricHighestScore;


		// Only the main-hand weapon is read here, with no off-hand fallback.
		protocol.PlayListDetail playListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
		WeaponDetail_TssSdt mWeaponDetail = null;
		if (playListDetail != null)
		{
			FWeaponProp mWeaponProp = StorageModule.Instance.GetWeaponInfo(playListDetail.iMainHandID);
			if (mWeaponProp != null)
				mWeaponDetail = mWeaponProp.weaponDetail;
		}

		if (mWeaponDetail != null)
		{
			iweaponLv = mWeaponDetail.nLevel;
			iweaponQuality = mWeaponDetail.bQuality;
			tdrStruct.ResWeaponType m_weaponTypeCurrent = FTableMgr.Instance.weaponTypeTable.FindRecord(mWeaponDetail.iResId);
			if (m_weaponTypeCurrent != null)
			{
				// A skin avatar name takes priority over the base weapon type name, and the icon
				// path uses both ids.
				tdrStruct.ResWeaponAvatarInfo tmpCfg = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mWeaponDetail.iSkinAvatarId);
				if (tmpCfg != null)
				{
					weaponNameStr = FTableMgr.BytesToString(ref tmpCfg.szAvatarName);
				}
				else
				{
					weaponNameStr = FTableMgr.BytesToString(ref m_weaponTypeCurrent.szWeaponName);
				}
				weaponIconPathStr = FWeaponUtil.Instance.GetWeapon2DIconPath2(mWeaponDetail.iResId, mWeaponDetail.iSkinAvatarId);
			}
		}
	}
	
	private void SetPanel()
	{
		if (weaponLvLabel != null)
			weaponLvLabel.text = iweaponLv.ToString();

		if (highLvLabelUp != null)
			highLvLabelUp.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005017), iHighLv);

		if (highLvLabelDown != null)
			highLvLabelDown.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1005017), iHighLv);

		if (weekScoreLabel != null)
			weekScoreLabel.text = iWeekScore.ToString();

		if (historyScoreLabel != null)
			historyScoreLabel.text = iHistoryScore.ToString();
		
		if (weekRankLabel != null)
			weekRankLabel.text = iWeekRank.ToString();

		if (weaponNameLabel != null)
			weaponNameLabel.text = weaponNameStr;

		if (weaponTex != null)
			FResourceMgr.Instance.LoadTexture(weaponTex, weaponIconPathStr);

		if (weaponQualitySpr != null)
		{
            string qualityStr = string.Empty;
            // The quality colour level is appended to the sprite prefix, in the same way as the
            // weekly account panel.
            int iColorlvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc (iweaponQuality, out qualityStr);
			weaponQualitySpr.spriteName = "T_Icon_xuanyaopinzhi_0" + iColorlvl;
		}
	}

	public override void Hide()
	{
		// Hide only deactivates the object, so it stays loaded and registered with the HUD.
		gameObject.SetActive(false);
	}
}
