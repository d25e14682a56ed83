/*
 * Fills one NGUI weapon slot with either the local player's owned weapon, looked up by GID in
 * storage, or a friend's weapon, and falls back to a placeholder built from a weapon resource ID
 * when no weapon is found. SetWeaponInfo and SetFriendWeaponInfo first reset the overlay widgets
 * and switch the rest on or off, then hand the weapon detail to Updateinfo or UpdateInfoFriend to
 * write text, sprites and icon. Both of those call SetSpriteMat, which picks a quality-based
 * material whose interval value Update later turns into a global shader time shared by every slot.
 */
using UnityEngine;
using System;
using tsf4g_tdr_csharp;
using tdrStruct;

public class FUITeamWeaponSlot : MonoBehaviour
{
    public UITexture SpriteWeaponIcon = null;

    public UILabel LabelWeaponName = null;

    public UILabel LabelWeaponPower = null;
    /// <summary>
    /// Not read by the code shown here, unlike PowerLabelColor, which is used for every power text.
    /// </summary>
    public string NameLabelColor;
    
    /// <summary>
    /// NGUI color code placed inside square brackets before each power text, closed by "[-]"; for
    /// example "ff0000" gives "[ff0000]…[-]".
    /// </summary>
    public string PowerLabelColor;

    public UIButton ButtonUpgrade = null;

    public UIButton ButtonSelect = null;

    public UIButton ButtonSelectAndUpgrade = null;

    public UISprite WeaponQualitySprite = null;

    public UISprite WeaponQualityrighttopSprite = null;

    public UISprite WeaponTypeSprite = null;

    public GameObject pinzhiObject;

    [Tooltip("武器升级的提示原点")]
    public UISprite UpgradeHotPoint = null;

    [Tooltip("武器的评级")]
    public UISprite TipsWeaponRatings = null;

	/// <summary>
	/// Shown only on the empty-slot path, when the fallback resource ID matches a weapon type
	/// record.
	/// </summary>
	public GameObject WeaponEquipTips = null;
	[HideInInspector]
    public int WeaponResID = 0;
    [HideInInspector]
    public int WeaponGID = 0;

    public UILabel LevelLabel = null;
	
	/// <summary>
	/// Tint-flash period read from the applied material's "_TimeInterval"; Update raises it to at
	/// least 3 before using it as a modulus.
	/// </summary>
	protected float mTimeInterval;

    void Start()
    {
    }

    /// <summary>
    /// Static, so it is shared by every slot instance and lets only the first slot that runs Update
    /// in a frame set the global shader value.
    /// </summary>
    private static int mFrameCount = 0;

    //单纯的更新数据
    public void SetWeaponInfo(int weaponGID,int weaponresid = 0)
    {
        // These four overlays start hidden on every call, so a stale hot point, rating or equip
        // tip from the previous weapon never carries over; later steps switch them back on only
        // when their condition holds.
        if (SpriteWeaponIcon)
        {
            SpriteWeaponIcon.gameObject.SetActive(false);
        }
        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }
        if (WeaponEquipTips)
        {
            WeaponEquipTips.SetActive(false);
        }
        if (TipsWeaponRatings)
        {
            TipsWeaponRatings.gameObject.SetActive(false);
        }

        // A null result means the GID is not in the player's storage, including GID 0; the slot
        // then becomes a placeholder keyed by weaponresid.
        FWeaponProp ret = StorageModule.Instance.GetWeaponInfo(weaponGID);
        if (ret == null)
        {
            if (SpriteWeaponIcon)
            {   
                SpriteWeaponIcon.gameObject.SetActive(false);
                // The equip tip is shown only if weaponresid names a real weapon type, so passing
                // the default 0 leaves it hidden unless the table has a record for 0.
                ResWeaponType record = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponresid);
                if (record != null)
                {
                    if(WeaponEquipTips)
                    {
                        WeaponEquipTips.SetActive(true);
                    }
                    
                }
                else
                {
                    if (WeaponEquipTips)
                    {
                        WeaponEquipTips.SetActive(false);
                    }
                }
            }

            if (LabelWeaponPower)
            {
                LabelWeaponPower.gameObject.SetActive(true);
                // Power for an empty slot is the level-1 figure of the fallback weapon, taken from
                // its level detail with the extra arguments at zero; with no detail found, the
                // label is hidden.
                WeaponDetail_TssSdt weaponPro = FWeaponUtil.Instance.GetWeaponLevelDetail(weaponresid, 1, 0, false);
                if (weaponPro != null)
                {
                    int power = FWeaponUtil.Instance.GetWeaponBattlePower(weaponPro, 0, 0, 0);
                    LabelWeaponPower.gameObject.SetActive(true);
                    LabelWeaponPower.text = "[" + PowerLabelColor + "]" + FTableMgr.Instance.GetPopMsgStr(130) + " " + power.ToString() + "[-]";
                }
                else
                {
                    LabelWeaponPower.gameObject.SetActive(false);
                }
            }
            if (LabelWeaponName)
            {
                LabelWeaponName.gameObject.SetActive(false);
            }
            if (LevelLabel)
            {
                LevelLabel.gameObject.SetActive(false);
            }

            if (WeaponQualitySprite)
            {
                WeaponQualitySprite.gameObject.SetActive(false);
            }

            if (WeaponTypeSprite)
            {
                WeaponTypeSprite.gameObject.SetActive(false);
            }

            if (WeaponQualityrighttopSprite)
            {
                WeaponQualityrighttopSprite.gameObject.SetActive(false);
            }
            if (pinzhiObject)
            {
                pinzhiObject.SetActive(false); 
            }
            // The placeholder path returns without touching the buttons, so they keep whatever
            // state an earlier call gave them.
            return;
        }

        if (SpriteWeaponIcon)
        {
            SpriteWeaponIcon.gameObject.SetActive(true);
        }

        if (LabelWeaponPower)
        {
            LabelWeaponPower.gameObject.SetActive(true);
        }

        if (LabelWeaponName)
        {
            LabelWeaponName.gameObject.SetActive(true);
        }

        if (LevelLabel)
        {
            LevelLabel.gameObject.SetActive(true);
        }

        if (WeaponQualitySprite)
        {
            WeaponQualitySprite.gameObject.SetActive(true);
        }

        if (WeaponTypeSprite)
        {
            WeaponTypeSprite.gameObject.SetActive(true);
        }

        if (WeaponQualityrighttopSprite)
        {
            WeaponQualityrighttopSprite.gameObject.SetActive(true);
        }
        if (pinzhiObject)
        {
            pinzhiObject.SetActive(true);
        }   
        // Only the filled path activates these buttons; the select-and-upgrade button is enabled
        // at component level rather than activated.
        if (ButtonSelect)
        {
            ButtonSelect.gameObject.SetActive(true);
        }
        if (ButtonUpgrade)
        {
            ButtonUpgrade.gameObject.SetActive(true);
        }
        if (ButtonSelectAndUpgrade)
        {
            ButtonSelectAndUpgrade.enabled = true;
        }
        // The upgrade dot needs a positive GID, either upgrade tip check to pass for the weapon's
        // ID, and the component-upgrade system to be in any state except disabled.
        if (UpgradeHotPoint && weaponGID > 0)
        {
            if (FWeaponUtil.Instance.OnTipUserToUpWeapon(ret.weaponDetail.iId) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(ret.weaponDetail.iId))
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponCompUpgrade) != FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    UpgradeHotPoint.gameObject.SetActive(true);
                }
            }
        }
        // All visible data comes from the stored weapon's detail, so this must run after the
        // activations above, which only switch widgets on.
        Updateinfo(ret.weaponDetail);
    }

    //仅对于好有系统
    public void SetFriendWeaponInfo(int weaponGID, int defaultWeaponResId = 0)
    {
        if (UpgradeHotPoint)
        {
            UpgradeHotPoint.gameObject.SetActive(false);
        }
        if (WeaponEquipTips)
        {
            WeaponEquipTips.SetActive(false);
        }
        if (TipsWeaponRatings)
        {
            TipsWeaponRatings.gameObject.SetActive(false);
        }
        // GID 0 is forced to the placeholder path whatever the friend manager returns for it.
        WeaponDetail_TssSdt ret = FFriendSysManager.Instance.GetNowFriendWepondetail(weaponGID);
        if(weaponGID == 0)
        {
            ret = null;
        }
        if (ret == null)
        {
            if (SpriteWeaponIcon)
            {
                SpriteWeaponIcon.gameObject.SetActive(true);
                ResWeaponType record = FTableMgr.Instance.weaponTypeTable.FindRecord(defaultWeaponResId);
                if (record != null)
                {
                    if (WeaponEquipTips)
                    {
                        WeaponEquipTips.SetActive(true);
                    }

                    // The placeholder icon is loaded synchronously from the type record's second
                    // icon path and drawn at half alpha with its material cleared, so it reads as
                    // an empty, unowned slot.
                    string Weapon2DIconPathDefalut = FTableMgr.BytesToString(ref record.stWeaponIconPath.szItemIconPath2);
                    FLoadReq req1 = FResourceMgr.CreateLoadReq(Weapon2DIconPathDefalut, ELoadResType.Default, null, null);
                    FResourceMgr.Instance.Load(req1, false);
                    if (req1 != null && req1.asset != null)
                        SpriteWeaponIcon.mainTexture = req1.asset as Texture;
                    else
                        SpriteWeaponIcon.mainTexture = null;
                    SpriteWeaponIcon.alpha = 0.5f;
                    SetSpriteMat(null);
                }
                else
                {
                    if (WeaponEquipTips)
                    {
                        WeaponEquipTips.SetActive(false);
                    }
                    // With no type record, the icon is hidden instead, so the slot shows only the
                    // power label, or nothing when no level detail exists.
                    SpriteWeaponIcon.gameObject.SetActive(false);
                }
            }

            if (LabelWeaponPower)
            {
                LabelWeaponPower.gameObject.SetActive(true);
                WeaponDetail_TssSdt weaponPro = FWeaponUtil.Instance.GetWeaponLevelDetail(defaultWeaponResId, 1, 0, false);
                if (weaponPro != null)
                {
                    int power = FWeaponUtil.Instance.GetWeaponBattlePower(weaponPro, 0, 0, 0);
                    LabelWeaponPower.gameObject.SetActive(true);
                    LabelWeaponPower.text = "[" + PowerLabelColor + "]" + FTableMgr.Instance.GetPopMsgStr(130) + " " + power.ToString() + "[-]";
                }
                else
                {
                    LabelWeaponPower.gameObject.SetActive(false);
                }
            }
            if (LabelWeaponName)
            {
                LabelWeaponName.gameObject.SetActive(false);
            }
            if (LevelLabel)
            {
                LevelLabel.gameObject.SetActive(false);
            }

            if (WeaponQualitySprite)
            {
                WeaponQualitySprite.gameObject.SetActive(false);
            }

            if (WeaponTypeSprite)
            {
                WeaponTypeSprite.gameObject.SetActive(false);
            }

            if (WeaponQualityrighttopSprite)
            {
                WeaponQualityrighttopSprite.gameObject.SetActive(false);
            }
            if (pinzhiObject)
            {
                pinzhiObject.SetActive(false);
            }
            return;
        }

        if (SpriteWeaponIcon)
        {
            SpriteWeaponIcon.gameObject.SetActive(true);
        }

        if (LabelWeaponPower)
        {
            LabelWeaponPower.gameObject.SetActive(true);
        }

        if (LabelWeaponName)
        {
            LabelWeaponName.gameObject.SetActive(true);
        }

        if (LevelLabel)
        {
            LevelLabel.gameObject.SetActive(true);
        }

        if (WeaponQualitySprite)
        {
            WeaponQualitySprite.gameObject.SetActive(true);
        }

        if (WeaponTypeSprite)
        {
            WeaponTypeSprite.gameObject.SetActive(true);
        }

        if (WeaponQualityrighttopSprite)
        {
            WeaponQualityrighttopSprite.gameObject.SetActive(true);
        }
        if (pinzhiObject)
        {
            pinzhiObject.SetActive(true);
        }    
        if (ButtonSelectAndUpgrade != null)
        {
            // A friend's weapon cannot be selected or upgraded from this slot, so the component is
            // disabled, while ButtonSelect and ButtonUpgrade are left as they were.
            ButtonSelectAndUpgrade.enabled = false;
        }
        UpdateInfoFriend(ret);
    }

    /// <summary>
    /// Writes the power, level, quality sprites, rating, type sprite, name and icon for one weapon
    /// detail; a null detail changes nothing, and only the power, level and quality parts run when
    /// the weapon's type record is missing.
    /// </summary>
    public void Updateinfo(WeaponDetail_TssSdt weapon)
    {
        int Power = 0;

        if (weapon != null)
        {
            if (LabelWeaponPower)
            {
                 Power = FWeaponUtil.Instance.GetWeaponBattlePower(weapon, 0, 0, 0);
                LabelWeaponPower.gameObject.SetActive(true);
                // The power text is the pop-message string 130 plus a space and the number,
                // wrapped in PowerLabelColor markup; for example a power of 1520 gives "[color]" +
                // text + " 1520[-]".
                LabelWeaponPower.text = "[" + PowerLabelColor + "]" + FTableMgr.Instance.GetPopMsgStr(130) + " " + Power.ToString() + "[-]";
            }

            if (LevelLabel)
            {
                LevelLabel.text = "LV" + weapon.nLevel.ToString();
            }

            if (WeaponQualitySprite)
            {
                string strQualityName = string.Empty;
                int Quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out strQualityName);
                // The quality level is appended to a fixed prefix; level 3 gives
                // "T_Icon_Quality_03", and the corner sprite below becomes "T_Icon_Quality_03_1".
                WeaponQualitySprite.spriteName = "T_Icon_Quality_0" + Quality;
            }

            if (WeaponQualityrighttopSprite)
            {
                string strQualityName = string.Empty;
                int Quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out strQualityName);
                WeaponQualityrighttopSprite.spriteName = "T_Icon_Quality_0" + Quality + "_1";
            }
            ResWeaponType record = FTableMgr.Instance.weaponTypeTable.FindRecord(weapon.iResId);
            if (record != null)
            {
                if (TipsWeaponRatings)
                {
                    // The rating sprite becomes visible only when the record carries a non-empty
                    // sprite name, so it stays hidden from the reset at the start of SetWeaponInfo
                    // otherwise.
                    String spriteStp = FTableMgr.BytesToString(ref record.szWeaponRatings);
                    if (!string.IsNullOrEmpty(spriteStp))
                    {
                        TipsWeaponRatings.spriteName = spriteStp;
                        TipsWeaponRatings.gameObject.SetActive(true);
                    }
                }
				if (WeaponTypeSprite) {
					// Weapon types count from 1, so type 1 maps to index 0 of the flag array; a
					// type beyond the array's end is logged and the sprite keeps its old name.
					if(FWeaponUtil.mWeaponTypeFlag1.Length > record.iWeaponType -1)
					{
						WeaponTypeSprite.spriteName = FWeaponUtil.mWeaponTypeFlag1[record.iWeaponType - 1];
					}
					else
					{
						FFileLogger.LogError("FUITeamWeaponSlot::Updateinfo() iWeaponType is out,iWeaponType:" +record.iWeaponType);
					}
                
                }               

                if (LabelWeaponName)
                {
                    LabelWeaponName.gameObject.SetActive(true);
                    // A skin avatar's name takes priority; for example, a weapon with a matching
                    // avatar record shows that avatar's name in 【】, otherwise the base weapon type
                    // name.
                    ResWeaponAvatarInfo ResWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weapon.iSkinAvatarId);
                    if (ResWeaponAvatar != null)
                    {
                        LabelWeaponName.text = "【" + FTableMgr.BytesToString(ref ResWeaponAvatar.szAvatarName) + "】";
                    }
                    else
                    {
                        LabelWeaponName.text = "【" + FTableMgr.BytesToString(ref record.szWeaponName) + "】";
                    }

                }

                if (SpriteWeaponIcon)
                {
                    SpriteWeaponIcon.gameObject.SetActive(true);
                    if (SpriteWeaponIcon)
                    {
                        string Weapon2DIconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(weapon.iResId, weapon.iSkinAvatarId);
                        // The icon path depends on both resource and skin IDs; the material is
                        // applied only when a texture actually arrived, otherwise it is cleared.
                        FResourceMgr.Instance.LoadTexture(this.SpriteWeaponIcon, Weapon2DIconPath);
                        if (SpriteWeaponIcon.mainTexture != null)
                        {
                            SetSpriteMat(weapon);
                        }
                        else
                        {
                            SetSpriteMat(null);
                        }

                        // Full alpha undoes the 0.5 used for friend placeholders, since the same
                        // slot may be reused.
                        SpriteWeaponIcon.alpha = 1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置材质
    /// </summary>
    /// <param name="weapon"></param>
    protected void SetSpriteMat(WeaponDetail_TssSdt weapon)
    {
        // Chooses the icon's material from the weapon's quality: null weapon or missing material
        // record clears it, low graphics or a zero material count leaves the current material
        // untouched.
        if (SpriteWeaponIcon == null)
        {
            return;
        }

        //没有武器数据，就卸载了吧
        if (weapon == null)
        {
            if (SpriteWeaponIcon.material)
            {
                SpriteWeaponIcon.material = null;
            }
            return;
        }
        
        // On low graphics the method returns before any lookup, so a material set earlier at a
        // higher setting stays in place.
        if (FSystemSetting.GetGraphicLevel() == EGraphicLevel.LOW)
        {
            return;
        }

        ResWeaponUIMat record = FTableMgr.Instance.weaponUIMatTable.FindRecord(weapon.iResId);
        if (record == null)
        {
            // Recursing with null is the clearing path above, so an unknown resource ID removes
            // the material.
            SetSpriteMat(null);
            return;
        }

        if (record.iMatNum <= 0)
        {
            return;
        }

        bool bNotFind = false;
        FLoadReq req2 = null;

        // Quality indexes the material list from 1; with iMatNum 4 and quality 2, entry
        // astUIMats[1] is used, while quality 5 would skip the block and clear the material.
        if (weapon.bQuality <= record.iMatNum)
        {
            string weaponMatPath = FTableMgr.BytesToString(ref record.astUIMats[weapon.bQuality - 1].szWeaponMatPath);
            if (weaponMatPath != string.Empty)
            {
                req2 = FResourceMgr.CreateLoadReq(weaponMatPath, ELoadResType.Default, null, null);
                FResourceMgr.Instance.Load(req2, false);
                if (req2 != null && req2.asset != null)
                {
                    SpriteWeaponIcon.material = req2.asset as Material;
                    if (SpriteWeaponIcon.material != null)
                    {
                        int[] rgb = record.astUIMats[weapon.bQuality - 1].RGB;
                        // Table RGB is 0–255 and is scaled to Unity's 0–1 range; for example (255,
                        // 128, 0) becomes (1.0, about 0.502, 0.0).
                        Color newCol = new Color(rgb[0] / 255.0f, rgb[1] / 255.0f, rgb[2] / 255.0f);
                        SpriteWeaponIcon.material.SetColor("_TintColor", newCol);
                        // Stores the material's flash period for Update; a material whose value is
                        // below 3 still flashes every 3 seconds because of the clamp there.
                        mTimeInterval = SpriteWeaponIcon.material.GetInt("_TimeInterval");
                        bNotFind = true;
                    }
                }
            }
        }
        // Despite its name, bNotFind is true only after a material was loaded and tinted; every
        // other route through the quality branch ends here with the material removed.
        if (!bNotFind)
        {
            SpriteWeaponIcon.material = null;
        }
    }
    /// <summary>
    /// Removes the icon's material while its GameObject is inactive, then reactivates it, so the
    /// widget's disable and enable callbacks run around the change.
    /// </summary>
    public void CloseShowMat()
    {
        if (SpriteWeaponIcon == null)
        {
            return;
        }
        if (SpriteWeaponIcon.gameObject)
        {
            SpriteWeaponIcon.gameObject.SetActive(false);

            if (SpriteWeaponIcon.material)
            {
                SpriteWeaponIcon.material = null;
            }

            SpriteWeaponIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counterpart to CloseShowMat: reapplies the quality material for the given weapon inside the
    /// same deactivate and reactivate pair, and a null weapon clears it.
    /// </summary>
    public void RestoreShowMat(WeaponDetail_TssSdt weapon)
    {
        if (SpriteWeaponIcon == null)
        {
            return;
        }
        if (SpriteWeaponIcon.gameObject)
        {
            SpriteWeaponIcon.gameObject.SetActive(false);
            SetSpriteMat(weapon);
            SpriteWeaponIcon.gameObject.SetActive(true);
        }
    }

	void Update()
    {
		// Many slots can be alive at once; the shared static frame counter makes this body run
		// once per frame in total, using the interval of whichever slot got there first.
		if(mFrameCount == Time.frameCount)
			return;

		mFrameCount = Time.frameCount;
		mTimeInterval = Mathf.Max(3.0f, mTimeInterval);
		// The global time cycles from 0 up to the interval; with an interval of 3 and 10.5 seconds
		// of real time, shaders receive 1.5.
		Shader.SetGlobalFloat("_WepFlashTimePassed", Time.realtimeSinceStartup % mTimeInterval);
    }

    //仅对于好有系统
    public void UpdateInfoFriend(WeaponDetail_TssSdt weapon)
    {
        if (weapon != null)
        {
            if (LabelWeaponPower)
            {
                LabelWeaponPower.gameObject.SetActive(true);                
                // Unlike Updateinfo, the friend text formats pop-message string 1000014 with the
                // power as its argument, so the number's position comes from that string.
                LabelWeaponPower.text = "[" + PowerLabelColor + "]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1000014),FWeaponUtil.Instance.GetWeaponBattlePower(weapon, 0, 0, 0)) + "[-]";
            }

            if (LevelLabel)
            {
                LevelLabel.text = "LV" + weapon.nLevel.ToString();
            }

            if (WeaponQualitySprite)
            {
                string strQualityName = string.Empty;
                int Quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out strQualityName);
                WeaponQualitySprite.spriteName = "T_Icon_Quality_0" + Quality;
            }

            if (WeaponQualityrighttopSprite)
            {
                string strQualityName = string.Empty;
                int Quality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weapon.bQuality, out strQualityName);
                WeaponQualityrighttopSprite.spriteName = "T_Icon_Quality_0" + Quality + "_1";
            }

            ResWeaponType record = FTableMgr.Instance.weaponTypeTable.FindRecord(weapon.iResId);
            if (record != null)
            {
                if (TipsWeaponRatings)
                {
                    String spriteStp = FTableMgr.BytesToString(ref record.szWeaponRatings);
                    if (!string.IsNullOrEmpty(spriteStp))
                    {
                        TipsWeaponRatings.spriteName = spriteStp;
                        TipsWeaponRatings.gameObject.SetActive(true);
                    }
                }
                if (WeaponTypeSprite)
                {
                    if (FWeaponUtil.mWeaponTypeFlag1.Length > record.iWeaponType - 1)
                    {
                        WeaponTypeSprite.spriteName = FWeaponUtil.mWeaponTypeFlag1[record.iWeaponType - 1];
                    }
                    else
                    {
                        FFileLogger.LogError("FUITeamWeaponSlot::UpdateInfoFriend() iWeaponType is out,iWeaponType:" + record.iWeaponType);
                    }

                }

                if (LabelWeaponName)
                {
                    LabelWeaponName.gameObject.SetActive(true);
                    ResWeaponAvatarInfo ResWeaponAvatar = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weapon.iSkinAvatarId);
                    if (ResWeaponAvatar != null)
                    {
                        LabelWeaponName.text = "【" + FTableMgr.BytesToString(ref ResWeaponAvatar.szAvatarName) + "】";
                    }
                    else
                    {
                        LabelWeaponName.text = "【" + FTableMgr.BytesToString(ref record.szWeaponName) + "】";                        
                    }
                }

                if (SpriteWeaponIcon)
                {             
                    SpriteWeaponIcon.gameObject.SetActive(true);
                    if (SpriteWeaponIcon)
                    {
                        string Weapon2DIconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(weapon.iResId, weapon.iSkinAvatarId);
                        // The friend icon is loaded synchronously here instead of through
                        // LoadTexture; the texture and material are replaced only when the asset
                        // loaded, otherwise the previous texture stays.
                        FLoadReq req1 = FResourceMgr.CreateLoadReq(Weapon2DIconPath, ELoadResType.Default, null, null);
                        FResourceMgr.Instance.Load(req1, false);
                        if (req1 != null && req1.asset != null)
                        {
                            SpriteWeaponIcon.mainTexture = null;
                            SpriteWeaponIcon.mainTexture = req1.asset as Texture;
                            SetSpriteMat(weapon);
                        }
                        // Tweens the icon to opaque white over 0.1 seconds, undoing the half alpha
                        // a placeholder may have left on this slot.
                        TweenColor.Begin(this.SpriteWeaponIcon.gameObject, 0.1f, new Color(1, 1, 1, 1));
                    }
                }
            }
        }
    }
}
