/*
 * Builds and shows a share panel for a match result held in a protocol.MttResultItem. It sets
 * rank-dependent banner sprites, the player's icon and name, the reward amount with a diamond or
 * gold marker, and the main-hand and off-hand weapons equipped by the main role. Show stores the
 * result, fills the widgets through SetData, rewinds and starts every child tweener, applies the
 * caller's panel style, marks the share state, activates the object and then replays the child
 * particle effects. Awake collects the tweeners and particle systems and registers the panel on
 * both the front-end HUD and the player HUD. OnDestroy clears both registrations and releases the
 * textures.
 */
using UnityEngine;
using protocol;

public class FShareChlgVSWinPanel : FSharePanelBase
{

	public UISprite winTagSpr;
    /// <summary>
    /// 胜利星星
    /// </summary>
    public UISprite winStarSpr;

    public UITexture iconMainTex;

    public UILabel nameLabel;

    public UILabel scoreLabel;

    public UILabel descLabel;

    public GameObject goldObj;

    public GameObject diamondObj;

    public UILabel mainWeaponLvLabel;

    public UILabel mainWeaponNameLabel;

	public UITexture mainWeaponTex;

    public UISprite mainWeaponQuaSpr;

    public UILabel assistWeaponLvLabel;

    public UILabel assistWeaponNameLabel;

	public UITexture assistWeaponTex;

    public UISprite assistWeaponQuaSpr;

    /// <summary>
    /// Child tweeners gathered in Awake. They are disabled there and re-enabled from their
    /// beginning on each Show.
    /// </summary>
    private UITweener[] twns;

    /// <summary>
    /// Child UnpauseParticleSystem components, gathered once in Awake and replayed at the end of
    /// each Show.
    /// </summary>
    private UnpauseParticleSystem[] UnPar = null;

    /// <summary>
    /// Rank copied from selfInfo.iRankResult in SetData. Only the values 1 and 2 change the banner
    /// sprites.
    /// </summary>
    private int rankLevel = 0;

     /// <summary>
     /// Result being displayed. SetData reads its fields directly, so it relies on Show having
     /// returned early for null.
     /// </summary>
     private protocol.MttResultItem selfInfo = null;
	
    public override void Awake()
    {
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if(twns != null)
        {
            for(int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }

        UnPar = this.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();

        base.Awake();
        // The panel registers with each HUD singleton that exists, so either one can reach it.
        // OnDestroy removes both references.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareChlgVSWinPanel = this;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.shareChlgVSWinPanel = this;
        }

        // Default style only: every Show replaces it with the style passed by the caller.
        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.shareChlgVSTime;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
		
    }

    public void Show(protocol.MttResultItem info, FShareManager.PanelStyle panelSty)
    {
        // selfInfo is assigned before the null check. A null call therefore still overwrites the
        // stored result, but returns without filling or showing anything.
        selfInfo = info;
        if ( info == null ) return ;
        SetData();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        panelStyle = panelSty ;
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.CHLGVS;
        gameObject.SetActive(true);

        // Particle replays run only after the object has been activated.
        if (UnPar != null)
        {
            for (int i = 0; i < UnPar.Length; i++)
            {
                UnPar[i].Replay();
            }
        }
    }
    
    void SetData()
    {
        ResetWaitAction();

        rankLevel = selfInfo.iRankResult;

        // Ranks other than 1 and 2 leave both sprites as set by an earlier show or by the prefab.
        if (rankLevel == 1)
        {
            if (winTagSpr != null)
            {
                winTagSpr.spriteName = "T_TXT_Store_08";
            }
            if (winStarSpr != null)
            {
                winStarSpr.spriteName = "T_BG_Store_20_01";
            }
        }
        else if (rankLevel == 2)
        {
            if (winTagSpr != null)
            {
                winTagSpr.spriteName = "T_TXT_Store_09";
            }
            if (winStarSpr != null)
            {
                winStarSpr.spriteName = "T_BG_Store_20_02";
            }
        }

        MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);
        if (FGlobalPlayerData.Instance.AccountInfo != null && nameLabel != null)
        {
            nameLabel.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
        }

        // Both reward markers are hidden first, so at most one is visible. Diamonds take priority:
        // with 0 diamonds and 500 money the gold marker shows and the label reads 500. With both
        // at zero neither marker shows, and scoreLabel keeps its previous text.
        if (goldObj != null)
        {
            goldObj.SetActive(false);
        }
        if (diamondObj != null)
        {
            diamondObj.SetActive(false);
        }
        if (selfInfo.stAwardInfo.iDiamondNum > 0)
        {
            if (diamondObj != null)
            {
                diamondObj.SetActive(true);
            }
            if (scoreLabel != null)
            {
                scoreLabel.text = selfInfo.stAwardInfo.iDiamondNum.ToString();
            }
        }
        else if (selfInfo.stAwardInfo.iMoneyNum > 0)
        {
            if (goldObj != null)
            {
                goldObj.SetActive(true);
            }
            if (scoreLabel != null)
            {
                scoreLabel.text = selfInfo.stAwardInfo.iMoneyNum.ToString();
            }
        }
        

        {
            // Reads the main role's weapon loadout, then resolves the main-hand and off-hand ids
            // to weapon details. Either id may fail to resolve and leave its slot null, and a
            // missing loadout leaves both slots null.
            PlayListDetail takenList = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            WeaponDetail_TssSdt mainWeapon = null;
            WeaponDetail_TssSdt assistWeapon = null;
            if (takenList != null)
            {
                FWeaponProp mainWeaponProp = StorageModule.Instance.GetWeaponInfo(takenList.iMainHandID);
                FWeaponProp assistWeaponProp = StorageModule.Instance.GetWeaponInfo(takenList.iOffHandID);
                if (mainWeaponProp != null)
                {
                    mainWeapon = mainWeaponProp.weaponDetail;
                }
                if (assistWeaponProp != null)
                {
                    assistWeapon = assistWeaponProp.weaponDetail;
                }
                // When the main hand does not resolve, the off-hand weapon moves into the main
                // slot and the assist slot is emptied. For example, an unresolved main hand with a
                // resolved off-hand shows that weapon in the main row and blanks the assist
                // widgets.
                if (mainWeaponProp == null)
                {
                    mainWeapon = assistWeapon;
                    assistWeapon = null;
                }
            }



            // A present weapon gets level, quality frame, name and icon. Without one, every main
            // widget is blanked and the quality frame's object is hidden.
            if (mainWeapon != null)
            {
                if (mainWeaponQuaSpr != null)
                {
                    mainWeaponQuaSpr.gameObject.SetActive(true);
                }
                if (mainWeaponLvLabel != null)
                {
                    mainWeaponLvLabel.text = "Lv" + mainWeapon.nLevel;
                }
                if (mainWeaponQuaSpr != null)
                {
                    string qualityName = string.Empty;
                    // Only the returned level builds the sprite name; the quality name output is
                    // unused. Level 3 gives T_Icon_xuanyaopinzhi_03, while a two-digit level such
                    // as 10 gives T_Icon_xuanyaopinzhi_010.
                    int qualityLevol = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(mainWeapon.bQuality, out qualityName);
                    mainWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + qualityLevol;
                }
                // Name and icon are both gated on the weapon type record. When it is missing, the
                // name label and texture are left as they were.
                var tempWeaponData = FTableMgr.Instance.weaponTypeTable.FindRecord(mainWeapon.iResId);
                if (tempWeaponData != null)
                {
                    if (mainWeaponNameLabel != null)
                    {
                        // A skin avatar record, when found, supplies the displayed name. Otherwise
                        // the weapon type's own name is used.
                        var tempWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mainWeapon.iSkinAvatarId);
                        if (tempWeaponAvatar != null)
                        {
                            mainWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponAvatar.szAvatarName);
                        }
                        else
                        {
                            mainWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponData.szWeaponName);
                        }
                        
                    }
                    // The icon path depends on both the resource id and the skin avatar id.
                    string path = FWeaponUtil.Instance.GetWeapon2DIconPath2(mainWeapon.iResId, mainWeapon.iSkinAvatarId);
                    if (mainWeaponTex != null)
                    {
                        FResourceMgr.Instance.LoadTexture(mainWeaponTex, path);
                    }
                }
            }
            else
            {
                if (mainWeaponLvLabel != null)
                {
                    mainWeaponLvLabel.text = string.Empty;
                }
                if (mainWeaponNameLabel != null)
                {
                    mainWeaponNameLabel.text = string.Empty;
                }
                if (mainWeaponTex != null)
                {
                    mainWeaponTex.mainTexture = null;
                }
                if (mainWeaponQuaSpr != null)
                {
                    mainWeaponQuaSpr.gameObject.SetActive(false);
                }
            }

            // The off-hand row follows the same rules as the main row, using the assist widgets.
            if (assistWeapon != null)
            {
                if (assistWeaponQuaSpr != null)
                {
                    assistWeaponQuaSpr.gameObject.SetActive(true);
                }
                if (assistWeaponLvLabel != null)
                {
                    assistWeaponLvLabel.text = "Lv" + assistWeapon.nLevel;
                }
                if (assistWeaponQuaSpr != null)
                {
                    string qualityName = string.Empty;
                    int qualityLevol = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(assistWeapon.bQuality, out qualityName);
                    assistWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + qualityLevol;
                }

                var tempWeaponData = FTableMgr.Instance.weaponTypeTable.FindRecord(assistWeapon.iResId);
                if (tempWeaponData != null)
                {
                    if (assistWeaponNameLabel != null)
                    {
                        var tempWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(assistWeapon.iSkinAvatarId);
                        if (tempWeaponAvatar != null)
                        {
                            assistWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponAvatar.szAvatarName);
                        }
                        else
                        {
                            assistWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponData.szWeaponName);
                        }
                        
                    }
                    string path = FWeaponUtil.Instance.GetWeapon2DIconPath2(assistWeapon.iResId, assistWeapon.iSkinAvatarId);
                    if (assistWeaponTex != null)
                    {
                        FResourceMgr.Instance.LoadTexture(assistWeaponTex, path);
                    }
                }
            }
            else
            {
                if (assistWeaponLvLabel != null)
                {
                    assistWeaponLvLabel.text = string.Empty;
                }
                if (assistWeaponNameLabel != null)
                {
                    assistWeaponNameLabel.text = string.Empty;
                }
                if (assistWeaponTex != null)
                {
                    assistWeaponTex.mainTexture = null;
                }
                if (assistWeaponQuaSpr != null)
                {
                    assistWeaponQuaSpr.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Hide only deactivates the object. The HUD registrations made in Awake stay until the panel
    /// is destroyed.
    /// </summary>
    public override void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // The player icon and both weapon textures drop their references when the panel is
        // destroyed.
        if (iconMainTex != null)
        {
            iconMainTex.mainTexture = null;
        }

        if (mainWeaponTex != null)
        {
            mainWeaponTex.mainTexture = null;
        }
        if (assistWeaponTex != null)
        {
            assistWeaponTex.mainTexture = null;
        }

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareChlgVSWinPanel = null;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.shareChlgVSWinPanel = null;
        }
    }
}
