/*
 * Shows a medal or title card, together with the player's equipped main and off-hand weapons, on
 * the front-end HUD for sharing. Show restarts the tweens, stores the title ID and calls SetData.
 * SetData arms the base timer, fills the title widgets through FTitleManager, and then fills each
 * weapon block from StorageModule and the weapon tables. When the share interface reports a share,
 * SetMedalShared records it on FTitleManager using the stored title ID and fires the MedalShare
 * event.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class FShareTitleDonPanel : FSharePanelBase
{
    public UITexture medalTex;
    public UITexture titleRibbon;
    public UILabel medalName;
    public UILabel medalDesc;

    public UILabel mainWeaponLvLabel;
    public UILabel mainWeaponNameLabel;
    public UITexture mainWeaponTex;
    public UISprite mainWeaponQuaSpr;

    public UILabel assistWeaponLvLabel;
    public UILabel assistWeaponNameLabel;
    public UITexture assistWeaponTex;
    public UISprite assistWeaponQuaSpr;

    /// <summary>
    /// Tweeners restarted on every Show. This panel has no particle systems to replay.
    /// </summary>
    private UITweener[] twns;

    /// <summary>
    /// Title passed to the last Show. SetMedalShared reports this ID, so a share always refers to
    /// the title shown most recently.
    /// </summary>
    private int mTitleID;

    public override void Awake()
    {
        // Collected before base.Awake deactivates the panel, so the lookup still sees the
        // children.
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
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareTitlePanel = this;
        }
        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            // The show duration is taken from FShareManager's achievement setting when the manager
            // exists.
            this.showTime = FShareManager.Instance.shareAchieveDoneTime;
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

    public void Show(int titleID)
    {
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
        // scaleFactor is never assigned in this class, so the base default of 0.78 goes to the
        // share interface.
        mTitleID = titleID;
        SetData(titleID);
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.TITLE;
        // SetData has already armed the countdown; activation lets Update start counting.
        this.gameObject.SetActive(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Detaches both weapon textures from their widgets before the HUD reference is dropped.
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
            FFrontEndHUD.Instance.shareTitlePanel = null;
        }
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void ShareFriendDone()
    {
        SetMedalShared(0);
    }

    public override void ShareSpaceDone()
    {
        SetMedalShared(1);
    }

    /// <summary>
    /// num is 0 for a friend share and 1 for a space share. Without an FTitleManager, nothing is
    /// recorded and no event fires.
    /// </summary>
    public void SetMedalShared(int num = 0)
    {
        if (FTitleManager.Instance)
        {
            FTitleManager.Instance.SetSharedXunZhangByID(mTitleID, num, true);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MedalShare, null);
        }
    }

    private void SetData(int titleID)
    {
        // Arms the capture countdown before the widgets are filled.
        ResetWaitAction();
        FTitleManager.Instance.SetUITitleInfoLarge(titleID, medalName, medalDesc, medalTex, titleRibbon);

        // Looks up the weapons held by the main role. If there is no record, both weapon infos
        // stay null and both blocks are cleared below.
        protocol.PlayListDetail playerWeaponTakenDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        WeaponDetail_TssSdt mainWeaponInfo = null;
        WeaponDetail_TssSdt assistWeaponInfo = null;
        if (playerWeaponTakenDetail != null)
        {
            FWeaponProp mainWeapon = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenDetail.iMainHandID);
            FWeaponProp assistWeapon = StorageModule.Instance.GetWeaponInfo(playerWeaponTakenDetail.iOffHandID);
            if (mainWeapon != null)
                mainWeaponInfo = mainWeapon.weaponDetail;
            if (assistWeapon != null)
                assistWeaponInfo = assistWeapon.weaponDetail;
            // When the main-hand weapon is missing, the off-hand weapon moves into the main slot
            // and the assist block is cleared. For example, with no main hand and a level 20
            // off-hand, the main block shows Lv20 and the assist block is empty.
            if (mainWeapon == null)//副装备转主武器
            {
                mainWeaponInfo = assistWeaponInfo;
                assistWeaponInfo = null;
            }
        }
        if (mainWeaponInfo != null)
        {
            if (mainWeaponQuaSpr != null)
                mainWeaponQuaSpr.gameObject.SetActive(true);
            if (mainWeaponLvLabel != null)
                mainWeaponLvLabel.text = "Lv" + mainWeaponInfo.nLevel.ToString();

            if (mainWeaponQuaSpr != null)
            {
                string outDesc = string.Empty;
                // Only the returned quality number is used; the description is discarded. The
                // sprite name is the fixed prefix with that number appended, so quality number 3
                // selects the prefix followed by 3.
                int quaNum = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(mainWeaponInfo.bQuality, out outDesc);
                mainWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + quaNum;
            }

            tdrStruct.ResWeaponType mainWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(mainWeaponInfo.iResId);
            // The name and icon are set only when a weapon type record exists for the resource ID.
            if (mainWeaponType != null)
            {
                if (mainWeaponNameLabel != null)
                {
                    //名字读皮肤表
                    var skinDataInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mainWeaponInfo.iSkinAvatarId);
                    // A name from the skin table takes precedence over the weapon type's own name.
                    if (skinDataInfo != null)
                    {
                        mainWeaponNameLabel.text = FTableMgr.BytesToString(ref skinDataInfo.szAvatarName);
                    }
                    else
                    {
                        mainWeaponNameLabel.text = FTableMgr.BytesToString(ref mainWeaponType.szWeaponName);
                    }
                }
                // The icon path is built from both the resource ID and the skin ID, then loaded
                // into the texture widget.
                string basePath = FWeaponUtil.Instance.GetWeapon2DIconPath2(mainWeaponInfo.iResId, mainWeaponInfo.iSkinAvatarId);
                if (mainWeaponTex != null)
                    FResourceMgr.Instance.LoadTexture(mainWeaponTex, basePath);
            }
        }
        else
        {
            // With no main weapon, the texts are emptied, the texture is removed and the quality
            // sprite is hidden, so nothing from an earlier Show remains.
            if (mainWeaponLvLabel != null)
                mainWeaponLvLabel.text = string.Empty;
            if (mainWeaponNameLabel != null)
                mainWeaponNameLabel.text = string.Empty;
            if (mainWeaponTex != null)
                mainWeaponTex.mainTexture = null;

            if (mainWeaponQuaSpr != null)
                mainWeaponQuaSpr.gameObject.SetActive(false);
        }
        // The off-hand block goes through the same steps as the main block, using the off-hand
        // fields.
        if (assistWeaponInfo != null)
        {
            if (assistWeaponQuaSpr != null)
                assistWeaponQuaSpr.gameObject.SetActive(true);
            if (assistWeaponLvLabel != null)
                assistWeaponLvLabel.text = "Lv" + assistWeaponInfo.nLevel.ToString();

            if (assistWeaponQuaSpr != null)
            {
                string outDesc = string.Empty;
                int quaNum = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(assistWeaponInfo.bQuality, out outDesc);
                assistWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0" + quaNum;
            }

            // As for the main weapon, the name and icon change only when the weapon type record is
            // found.
            tdrStruct.ResWeaponType assistWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(assistWeaponInfo.iResId);
            if (assistWeaponType != null)
            {
                if (assistWeaponNameLabel != null)
                {
                    //名字读皮肤表
                    var skinDataInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(assistWeaponInfo.iSkinAvatarId);
                    // The skin name is preferred; the weapon type name is the fallback.
                    if (skinDataInfo != null)
                    {
                        assistWeaponNameLabel.text = FTableMgr.BytesToString(ref skinDataInfo.szAvatarName);
                    }
                    else
                    {
                        assistWeaponNameLabel.text = FTableMgr.BytesToString(ref assistWeaponType.szWeaponName);
                    }
                }
                string basePath = FWeaponUtil.Instance.GetWeapon2DIconPath2(assistWeaponInfo.iResId, assistWeaponInfo.iSkinAvatarId);
                if (assistWeaponTex != null)
                    FResourceMgr.Instance.LoadTexture(assistWeaponTex, basePath);
            }
        }
        else
        {
            // With no off-hand weapon, including after it moved to the main slot, every off-hand
            // widget is emptied or hidden.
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
}
