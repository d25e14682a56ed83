/*
 * Builds and shows a main-page share panel for a competition rank. It sets the rank's grade icon
 * and name from the resLMLevelCfg table, the player's icon and name, and the main-hand and
 * off-hand weapons equipped by the main role. Show stores the rank, fills the widgets through
 * SetData, rewinds and starts every child tweener, marks the share state and activates the object.
 * Awake parks the tweeners and registers the panel on the front-end HUD, which OnDestroy clears
 * along with the loaded textures. Hide passes the object to FFrontEndUILoader rather than only
 * deactivating it.
 */
using UnityEngine;
using protocol;

public class FShareCompetitonUpRank : FSharePanelBase
{
    public UITexture gradeIcon;

    public UILabel rankNameLabel;

    public UITexture iconMainTex;

    public UILabel nameLabel;

    public UILabel mainWeaponLvLabel;

    public UILabel mainWeaponNameLabel;

    public UITexture mainWeaponTex;

    public UISprite mainWeaponQuaSpr;

    public UILabel assistWeaponLvLabel;

    public UILabel assistWeaponNameLabel;

    public UITexture assistWeaponTex;

    public UISprite assistWeaponQuaSpr;


    /// <summary>
    /// Key for the resLMLevelCfg lookups. Show sets it on each call, and it starts at 0.
    /// </summary>
    private int rankLevel = 0;

    /// <summary>
    /// Child tweeners collected in Awake, disabled there until Show rewinds and enables them.
    /// </summary>
    private UITweener[] twns;
    public override void Awake()
    {
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }
        base.Awake();

        // Only the front-end HUD receives a reference to this panel, and OnDestroy clears it.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareCompetitionUpRank = this;
        }

        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.shareCompetitionUpTime;
        }
    }



    /// <summary>
    /// The icon and the name come from the same rank record. A missing record yields empty strings,
    /// so the label goes blank and the icon path is built from an empty icon name.
    /// </summary>
    private void SetRankIconAndName()
    {
        if (gradeIcon != null)
        {
            FUICommon.SetItemIconByPath(gradeIcon, FCompetitionMgr.Instance.DefaultIconPath(getRankIconName(rankLevel)));
        }

        if (rankNameLabel != null)
        {
            rankNameLabel.text = getRankName(rankLevel);
        }
    }

    /// <summary>
    /// Returns the record's grade icon name decoded by FTableMgr.BytesToString, or an empty string
    /// when the rank has no record.
    /// </summary>
    private string getRankIconName(int rank)
    {
        var table = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (table != null)
        {
            return FTableMgr.BytesToString(ref table.szGradeIcon);
        }
        return string.Empty;
    }

    /// <summary>
    /// Same lookup as getRankIconName, but returns the rank's display name, or an empty string when
    /// no record exists.
    /// </summary>
    private string getRankName(int rank)
    {
        var table = FTableMgr.Instance.resLMLevelCfg.FindRecord(rank);
        if (table != null)
        {
            return FTableMgr.BytesToString(ref table.szName);
        }
        return string.Empty;
    }

    void SetData()
    {
        // Rank visuals are set first, then the player's icon and name, then the weapon rows.
        ResetWaitAction();

        SetRankIconAndName();

        MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);
        if (FGlobalPlayerData.Instance.AccountInfo != null && nameLabel != null)
        {
            nameLabel.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
        }

        {
            // Reads the main role's weapon loadout and resolves both hand ids to weapon details.
            // An unresolved id or a missing loadout leaves the matching slot null.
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
                // An unresolved main hand promotes the off-hand weapon to the main row and empties
                // the assist row. For example, an unresolved main hand with a valid off-hand shows
                // that weapon as the main weapon.
                if (mainWeaponProp == null)
                {
                    mainWeapon = assistWeapon;
                    assistWeapon = null;
                }
            }

            // A present main weapon fills level, quality frame, name and icon. A missing one
            // blanks the texts and texture and hides the frame's object.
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
                    // The returned quality level is appended to a fixed prefix, so level 2 gives
                    // T_Icon_xuanyaopinzhi_02. The quality name output is unused.
                    int qualityLevol = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(mainWeapon.bQuality, out qualityName);
                    mainWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + qualityLevol;
                }
                // Without a weapon type record, the name label and icon are left as they were.
                var tempWeaponData = FTableMgr.Instance.weaponTypeTable.FindRecord(mainWeapon.iResId);
                if (tempWeaponData != null)
                {
                    if (mainWeaponNameLabel != null)
                    {
                        // A found skin avatar record supplies the name; otherwise the weapon
                        // type's name is shown.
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
                    // The icon path is derived from both the resource id and the skin avatar id.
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

            // The off-hand row mirrors the main-hand logic with the assist widgets.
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

    public override void Start()
    {
        base.Start();
    }


    /// <summary>
    /// The rank defaults to 0, which is looked up in resLMLevelCfg like any other key. Tweeners are
    /// rewound on every call, so repeated shows replay the animation from the start.
    /// </summary>
    public void Show(int rank = 0)
    {
        rankLevel = rank;
        SetData();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.COMPETITIONUP;
        gameObject.SetActive(true);
    }

    public override void Update()
    {
        base.Update();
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
            FFrontEndHUD.Instance.shareCompetitionUpRank = null;
        }
    }

    /// <summary>
    /// Hide hands the whole object to FFrontEndUILoader.OnUnloadUI with false instead of only
    /// deactivating it.
    /// </summary>
    public override void Hide()
    {
		FFrontEndUILoader.Instance.OnUnloadUI( gameObject, false);
    }
}
