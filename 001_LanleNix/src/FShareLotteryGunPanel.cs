/*
 * Fills a shareable weapon card and manages how it is shown. Show stores the weapon id, level,
 * quality and parts. SetData looks the weapon up in tables and computes its battle power at that
 * level and quality. SetPanel writes the labels, loads the icon and sets the quality sprites and
 * stars. Awake registers the panel with the front-end HUD and takes its display time from the
 * share manager.
 */
using System;
using UnityEngine;
using tdrStruct;
using protocol;
public class FShareLotteryGunPanel : FSharePanelBase
{
    public UITexture iconMainTex;
    public UILabel nameMainLabel;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UILabel powerLabel;
    public UILabel fullPowerLabel;
    public UITexture iconTexture;
    public UISprite partsQuality;
    public UISprite partsQuality02;
    public GameObject qualityStarPa;
    public UISprite[] qualitys;
    [Tooltip("武器的评级")]
    public UISprite TipsWeaponRatings;
    /// <summary>
    /// 分享等级
    /// </summary>
    private int ilevel;
    /// <summary>
    /// 分享的名称
    /// </summary>
    private string nameStr;
    /// <summary>
    /// 分享的战斗力
    /// </summary>
    private int ipower;

    private int fullIpower;
    /// <summary>
    /// 分享的图片路径
    /// </summary>
    private string iconPathStr;
    /// <summary>
    /// 武器ID
    /// </summary>
    private int resId;

    private ResItemInfo res;
    private ResWeaponType weaponType;
    /// <summary>
    /// Detail built for level 1 and then overwritten with the shown level, quality and parts;
    /// battle power and the icon path are computed from it.
    /// </summary>
    private WeaponDetail_TssSdt weaponDetail;
    private int quality;
    private ushort[] part;

    /// <summary>
    /// Base Awake runs first; this panel then uses the main-page style, and its display time comes
    /// from the manager when one exists.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareLotteryGunPanel = this;
        }

        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.shareLotteryGunTime;
        }
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (iconTexture != null)
        {
            iconTexture.mainTexture = null;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareLotteryGunPanel = null;
        }
    }

    /// <summary>
    /// Sets the manager's current panel to GUN before filling data, so other code reading
    /// currentPanel, such as the interface panel's award tip, sees the weapon panel.
    /// </summary>
    public void Show(int resId, int level, int quality, ushort[] part)
    {
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.GUN;
        this.resId = resId;
        this.quality = quality;
        this.ilevel = level;
        this.part = part;
        SetData();
        SetPanel();
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Only deactivates the panel.
    /// </summary>
    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up the item and weapon-type records for resId. The weapon detail lookup runs before
    /// the null check.
    /// </summary>
    public void SetData()
    {
        ResetWaitAction();
        if (TipsWeaponRatings)
        {
            TipsWeaponRatings.gameObject.SetActive(false);
        }
        res = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(resId);
        weaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(resId, 1, 0, false);
        // If either record is missing, the method returns and nameStr, ipower and the icon path
        // keep their previous values, which SetPanel still displays.
        if (res == null || weaponType == null)
        {
            return;
        }

        nameStr = FTableMgr.BytesToString(ref res.szItemName);
        // Level and quality are narrowed by the casts: level to Int16 and quality to byte.
        weaponDetail.nLevel = (Int16)ilevel;
        weaponDetail.bQuality = (byte)quality;
        if (part != null)
        {
            // A null part array keeps the parts from the level-1 lookup.
            weaponDetail.Part = part;
        }

        ipower = FWeaponUtil.Instance.GetWeaponBattlePower(weaponDetail, false);
        fullIpower = FWeaponUtil.Instance.GetWeaponLimitBattlePower(weaponDetail);
        iconPathStr = FWeaponUtil.Instance.GetWeapon2DIconPath2(weaponDetail.iResId, weaponDetail.iSkinAvatarId);

        if (TipsWeaponRatings != null)
        {
            string weaponRatings = FTableMgr.BytesToString(ref weaponType.szWeaponRatings);
            if (!String.IsNullOrEmpty(weaponRatings))
            {
                TipsWeaponRatings.spriteName = weaponRatings;
                TipsWeaponRatings.gameObject.SetActive(true);
            }
        }


        // Fills the player's own avatar and account name on the card.
        MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);
        if (FGlobalPlayerData.Instance.AccountInfo != null && nameMainLabel != null)
        {
            nameMainLabel.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
        }
    }

    /// <summary>
    /// Each label and the icon are null-checked, so any of them may be left unassigned.
    /// </summary>
    public void SetPanel()
    {
        if (nameLabel != null)
        {
            nameLabel.text = nameStr;
        }

        if (levelLabel != null)
        {
            levelLabel.text = "Lv" + ilevel.ToString();
        }

        if (powerLabel != null)
        {
            powerLabel.text = ipower.ToString();
        }

        if (fullPowerLabel)
        {
            fullPowerLabel.text = fullIpower.ToString();
        }

        if (iconTexture != null)
        {
            FResourceMgr.Instance.LoadTexture(iconTexture, iconPathStr);
        }

        SetQualtiy(quality);
    }

    /// <summary>
    /// 武器背景品质
    /// </summary>
    /// <param name="qualtiy">服务器传过来的武器品阶</param>
    private void SetQualtiy(int qualtiy)
    {
        // Negative quality leaves the sprites as they were.
        if (qualtiy < 0)
        {
            return;
        }
        int flag = 0;
        int num = 0;
        GetWeaponQualtiyFlagInfo(qualtiy, out flag, out num);

        string qualityImg = StorageModule.Instance.GetQualityFlagImg(flag, false);
        if (partsQuality)
        {
            string qualityName = string.Empty;

            // Reads the field quality, which SetPanel passes in as the parameter, so the two
            // values match.
            int icon = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(quality, out qualityName);
            partsQuality.spriteName = "T_Icon_xuanyaopinzhi_0" + icon;
        }

        if (partsQuality02)
        {
            partsQuality02.spriteName = partsQuality.spriteName;
        }
        // Shows the first num stars with the flag image and hides the rest. Null entries are
        // skipped.
        for (int i = 0; i < qualitys.Length; i++)
        {
            if (qualitys[i] != null)
            {
                if (i < num)
                {
                    qualitys[i].spriteName = qualityImg;
                    qualitys[i].gameObject.SetActive(true);
                }
                else
                {
                    qualitys[i].gameObject.SetActive(false);
                }
            }
        }

        if (qualityStarPa && num <= 5)
        {
            // Shifts the star row to centre it. Each missing star moves it by half of 42. For
            // example, num 2 gives (5 − 2) / 2 × 42 = 63.
            float dist = (5 - num) / 2f * 42f;
            qualityStarPa.transform.localPosition = new Vector3(dist,
                qualityStarPa.transform.localPosition.y,
                qualityStarPa.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Splits quality into a tier flag and a star count from 1 to 5. For example, 7 gives flag 1
    /// and 2 stars, 10 gives flag 1 and 5 stars, 5 gives flag 0 and 5 stars, and 0 gives flag −1
    /// and 5 stars.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = qualtiy / 5 - 1;
            num = 5;
        }
        else
        {
            flag = qualtiy / 5;
            num = qualtiy % 5;
        }
    }
}
