/*
 * Fills a main-page share panel with the player's weekly challenge placing, name, last-week score
 * and equipped weapons. Awake rewinds and disables every child tween and registers the panel with
 * the front-end HUD. Show reads the rank from FRankManager and stops early unless it is 1, 2 or 3.
 * Otherwise SetData fills the widgets, the tweens are replayed, the share state is recorded and
 * the object is activated. OnDestroy drops texture references and unregisters from the HUD, and
 * Hide hands the object back to the UI loader.
 */
using UnityEngine;

public class FShareWeekAccountPanel : FSharePanelBase {
	public UILabel winTagLab;
	public UISprite winStarSpr;
	public UITexture iconMainTex;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UILabel descLabel;

	public UILabel mainWeaponLvLabel;
	public UILabel mainWeaponNameLabel;
	public UITexture mainWeaponTex;
	public UISprite mainWeaponQuaSpr;
	public UILabel assistWeaponLvLabel;
	public UILabel assistWeaponNameLabel;
	public UITexture assistWeaponTex;
	public UISprite assistWeaponQuaSpr;

	private int rankLevel;

	private UITweener[] twns;

	public override void Awake()
	{
		// Every child tween is rewound and disabled here, so nothing animates until Show turns
		// them back on.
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

		if (FFrontEndHUD.Instance != null)
		{
			// The HUD keeps a reference to this panel, and OnDestroy clears it again.
			FFrontEndHUD.Instance.shareWeekAccountPanel = this;
		}
		// panelStyle and showTime are inherited fields; showTime is copied only when the share
		// manager exists and is otherwise left unchanged.
		panelStyle = FShareManager.PanelStyle.MainPage;
		if (FShareManager.Instance != null)
			showTime = FShareManager.Instance.shareWeekAcountTime;
	}

	/// <summary>
	/// Show calls this only after checking that rankLevel is 1 to 3, so exactly one of the rank
	/// branches below always runs before the player info and weapon slots are filled.
	/// </summary>
	private void SetData()
	{
		ResetWaitAction();

		if (rankLevel == 1)
		{
			if (winTagLab != null)
				winTagLab.text = FTableMgr.Instance.GetPopMsgStr(700645);
			if (winStarSpr != null)
				winStarSpr.spriteName = "T_BG_Store_20_01";
			if (descLabel != null)
				descLabel.text = FTableMgr.Instance.GetPopMsgStr(587);
		}
		else if (rankLevel == 2)
		{
			if (winTagLab != null)
				winTagLab.text = FTableMgr.Instance.GetPopMsgStr(700646);
			if (winStarSpr != null)
				winStarSpr.spriteName = "T_BG_Store_20_02";
			if (descLabel != null)
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(589);
		}
		else if (rankLevel == 3)
		{
			if (winTagLab != null)
				winTagLab.text = FTableMgr.Instance.GetPopMsgStr(700647);
			if (winStarSpr != null)
				winStarSpr.spriteName = "T_BG_Store_20_03";
			if (descLabel != null)
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(590);
		}

		MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);
		if (FGlobalPlayerData.Instance.AccountInfo != null)
		{
			if (nameLabel != null)
			{
				// The account name is held as a byte buffer and is turned into text with
				// BytesToString.
				nameLabel.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
			}
			if (scoreLabel != null)
				scoreLabel.text = FGlobalPlayerData.Instance.AccountInfo.iChlgLastWkScore.ToString();
		}

		protocol.PlayListDetail playListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
		WeaponDetail_TssSdt mainWeaponDetail = null;
		WeaponDetail_TssSdt assistWeaponDetail= null;
		if (playListDetail != null)
		{
			FWeaponProp mainWeaponProp = StorageModule.Instance.GetWeaponInfo(playListDetail.iMainHandID);
			FWeaponProp assistWeaponProp = StorageModule.Instance.GetWeaponInfo(playListDetail.iOffHandID);
			if (mainWeaponProp != null)
				mainWeaponDetail = mainWeaponProp.weaponDetail;
			if (assistWeaponProp != null)
				assistWeaponDetail = assistWeaponProp.weaponDetail;
			// When the main-hand lookup fails, the off-hand detail moves into the main slot and
			// the assist slot is cleared. For example, with no main weapon and a valid off-hand,
			// the main slot shows the off-hand and the assist slot stays blank.
			if (mainWeaponProp == null)
			{
				mainWeaponDetail = assistWeaponDetail;
				assistWeaponDetail = null;
			}
		}
		
		if (mainWeaponDetail != null)
		{
			if (mainWeaponQuaSpr != null)
				mainWeaponQuaSpr.gameObject.SetActive(true);
			if (mainWeaponLvLabel != null)
				mainWeaponLvLabel.text = "Lv" + mainWeaponDetail.nLevel.ToString();
			if (mainWeaponQuaSpr != null)
			{
				string qualityStr = string.Empty;
				// The colour level returned for the quality is appended to the sprite prefix, so a
				// level of 3 selects the name ending in 03.
				int iColorlvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc (mainWeaponDetail.bQuality, out qualityStr);
				mainWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + iColorlvl;
			}
			
			// Name and icon are written only when a weapon type record exists; otherwise the level
			// and quality are shown, and the name and icon keep whatever they held before.
			tdrStruct.ResWeaponType m_weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(mainWeaponDetail.iResId);
			if (m_weaponType != null)
			{
				if (mainWeaponNameLabel != null)
				{
					// A skin avatar name takes priority over the base weapon type name.
					tdrStruct.ResWeaponAvatarInfo tmpCfg = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mainWeaponDetail.iSkinAvatarId);
					if (tmpCfg != null)
					{
						mainWeaponNameLabel.text = FTableMgr.BytesToString(ref tmpCfg.szAvatarName);
					}
					else
					{
						mainWeaponNameLabel.text = FTableMgr.BytesToString(ref m_weaponType.szWeaponName);
					}
				}
				string iconPathStr = FWeaponUtil.Instance.GetWeapon2DIconPath2(mainWeaponDetail.iResId, mainWeaponDetail.iSkinAvatarId);
				if (mainWeaponTex != null)
					FResourceMgr.Instance.LoadTexture(mainWeaponTex, iconPathStr);
			}
		}
		else
		{
			// The empty slot is blanked and its quality sprite is hidden, so a reused panel shows
			// no weapon from an earlier call.
			if (mainWeaponLvLabel != null)
				mainWeaponLvLabel.text = string.Empty;
			if (mainWeaponNameLabel != null)
				mainWeaponNameLabel.text = string.Empty;
			if (mainWeaponTex != null)
				mainWeaponTex.mainTexture = null;
			if (mainWeaponQuaSpr != null)
				mainWeaponQuaSpr.gameObject.SetActive(false);
		}

		// The assist slot follows the same steps as the main slot, using the off-hand detail left
		// after the promotion above.
		if (assistWeaponDetail != null)
		{
			if (assistWeaponQuaSpr != null)
				assistWeaponQuaSpr.gameObject.SetActive(true);
			if (assistWeaponLvLabel != null)
				assistWeaponLvLabel.text = "Lv" + assistWeaponDetail.nLevel.ToString();
			if (assistWeaponQuaSpr != null)
			{
                string qualityStr = string.Empty;
                int iColorlvl = FWeaponUtil.Instance.GetWeaponQualityLevelDesc (assistWeaponDetail.bQuality, out qualityStr);
				assistWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + iColorlvl;
			}
			
			tdrStruct.ResWeaponType m_weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(assistWeaponDetail.iResId);
			if (m_weaponType != null)
			{
				if (assistWeaponNameLabel != null)
				{
					tdrStruct.ResWeaponAvatarInfo tmpCfg = FTableMgr.Instance.weaponAvatarCfg.FindRecord(assistWeaponDetail.iSkinAvatarId);
					if (tmpCfg != null)
					{
						assistWeaponNameLabel.text = FTableMgr.BytesToString(ref tmpCfg.szAvatarName);
					}
					else
					{
						assistWeaponNameLabel.text = FTableMgr.BytesToString(ref m_weaponType.szWeaponName);	
					}
				}
				string iconPathStr = FWeaponUtil.Instance.GetWeapon2DIconPath2(assistWeaponDetail.iResId, assistWeaponDetail.iSkinAvatarId);
				if (assistWeaponTex != null)
					FResourceMgr.Instance.LoadTexture(assistWeaponTex, iconPathStr);
			}
		}
		else
		{
			if (assistWeaponLvLabel != null)
				assistWeaponLvLabel.text = string.Empty;
			if (assistWeaponNameLabel != null)
				assistWeaponNameLabel.text = string.Empty;
			if (assistWeaponTex != null)
				assistWeaponTex.mainTexture = null;
			if (assistWeaponQuaSpr != null)
				assistWeaponQuaSpr.gameObject.SetActive(false);
		}
	}

	public override void Start()
	{
		base.Start();

	}

	public void Show()
	{
		rankLevel = FRankManager.Instance.ChgleRankPlace;
		// A placing outside the top three leaves the panel untouched and inactive.
		if (rankLevel < 1 || rankLevel > 3)
		{
			return;
		}

		SetData();

		if (twns != null)
		{
			// Tweens are rewound and re-enabled on every Show, so the animations replay each time
			// the panel appears.
			for (int i = 0; i < twns.Length; ++i)
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
		
		// The share manager is told which panel is current before the object becomes active.
		FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.WEEKACOUNT;
		gameObject.SetActive(true);
	}
	
	public override void Update()
	{
		base.Update();
		
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// The textures are released so the destroyed widgets no longer hold the loaded icons.
		if (iconMainTex != null)
			iconMainTex.mainTexture = null;
		if (mainWeaponTex != null)
			mainWeaponTex.mainTexture = null;
		if (assistWeaponTex != null)
			assistWeaponTex.mainTexture = null;
		
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.shareWeekAccountPanel = null;
		}
	}

	public override void Hide()
	{
		// Hide unloads the object through the UI loader instead of only deactivating it.
		FFrontEndUILoader.Instance.OnUnloadUI(gameObject, false);
		
	}
}
