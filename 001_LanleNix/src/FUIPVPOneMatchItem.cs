/*
 * Fills one row of the PVP battle history list from the PvpSingleBattleInfo held in
 * battleRecordInfo, which must be assigned before UpdateInfo is called. The row shows the avatar
 * head, battle and mode names, a relative "time ago" text, the result icon, the weapon icon and
 * quality, and kill and death counts. Clicking the row passes the same record to the entrance
 * panel's ShowMatchRecordPanel.
 */
using UnityEngine;

public class FUIPVPOneMatchItem : MonoBehaviour {

    public UITexture headTex;
    public UILabel battleTypeName;
    public UILabel modeTypeName;
    public UILabel timeLabel;
    public UISprite winorLostSprite;
    public UITexture gunTex;
    public UISprite gunQuailtySprite;
    public UILabel killLabel;
    public UILabel deadLabel;
    /// <summary>
    /// Set by the owner of the list before UpdateInfo runs. A null value makes UpdateInfo log an
    /// error and return.
    /// </summary>
    public protocol.PvpSingleBattleInfo battleRecordInfo;

    void Start() {
    }

    public void UpdateInfo()
    {
        if (battleRecordInfo == null)
        {
            FDebug.LogError("PvpSingleBattleInfo is null in PUIPVPOneMatchItem UpdateInfo");
            return;
        }

        //set head texture
        tdrStruct.ResAvatarType copyInfo = StorageModule.Instance.GetLocalAvatarInfo(battleRecordInfo.iAvatarResId);
        if (copyInfo != null)
        {
            if (headTex != null)
            {
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref copyInfo.stAvatorDesc.szHeadIconPath), headTex);
            }
        }
        //set battle type name
        if (battleTypeName != null)
        {
            // The plain 1V1, 2V2 and 4V4 modes use message 572. Every other room type, including
            // the guild variants and 3V3, uses PK_Type_Tips2.
            if (battleRecordInfo.chRoomType == (int)protocol.PVPMode.PVPMode_1V1 ||
                battleRecordInfo.chRoomType == (int)protocol.PVPMode.PVPMode_2V2 ||
                battleRecordInfo.chRoomType == (int)protocol.PVPMode.PVPMode_4V4)
            {
                battleTypeName.text = FTableMgr.Instance.GetPopMsgStr(572);
            }
            else
            {
                battleTypeName.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.PK_Type_Tips2);
            }
        }
        //set mode type name
        if (modeTypeName != null)
        {
            // Guild variants share the label of their plain mode, and the barrack mode shows
            // "5V5". Any other room type leaves the label text unchanged.
            switch (battleRecordInfo.chRoomType)
            {
                case (int)protocol.PVPMode.PVPMode_1V1:
                case (int)protocol.PVPMode.PVPMode_1V1_GUILD:
                    modeTypeName.text = "1V1";
                    break;
                case (int)protocol.PVPMode.PVPMode_2V2:
                case (int)protocol.PVPMode.PVPMode_2V2_GUILD:
                    modeTypeName.text = "2V2";
                    break;
                case (int)protocol.PVPMode.PVPMode_3V3:
                    modeTypeName.text = "3V3";
                    break;
                case (int)protocol.PVPMode.PVPMode_4V4:
                    modeTypeName.text = "4V4";
                    break;
                case (int)protocol.PVPMode.PVPMode_BARRACK:
                    modeTypeName.text = "5V5";
                    break;
                default:
                    break;
            }
        }
        //set time
        if (timeLabel != null)
        {
            // Seconds since the battle. The value is clamped to 0 when the battle time is later
            // than the server time, so a battle time ahead of the server clock reads as zero
            // rather than as a negative span.
            uint currentTimeStamp = (uint)(FGlobalPlayerData.Instance.NowServerTime < battleRecordInfo.iBattleTime ? 0 : FGlobalPlayerData.Instance.NowServerTime - battleRecordInfo.iBattleTime);
            uint minuteCount = currentTimeStamp / 60;
            string timeWords;
            // Anything under 60 seconds counts as zero minutes and uses message 429.
            if (minuteCount == 0)
            {
                timeWords = FTableMgr.Instance.GetPopMsgStr(429);//刚刚
            }
            else if (minuteCount < 60)
            {
                timeWords = string.Format(FTableMgr.Instance.GetPopMsgStr(430),minuteCount.ToString());//X 分钟 前
            }
            else
            {
                uint hourCount = minuteCount / 60;
                // Hours only switch to days above 24, so exactly 24 hours still uses the hour
                // message. For example, 1500 minutes is 25 hours, which gives 1 day with message
                // 654.
                if (hourCount > 24)
                {
                    uint dayCount = hourCount / 24;
                    timeWords = string.Format(FTableMgr.Instance.GetPopMsgStr(654), dayCount.ToString());
                }
                else
                {
                    timeWords = string.Format(FTableMgr.Instance.GetPopMsgStr(431), hourCount.ToString());
                }
            }
            timeLabel.text = timeWords;
        }
        //set win or lost
        if (winorLostSprite != null)
        {
            if (battleRecordInfo.chReason > 0)
            {
                winorLostSprite.spriteName = "T_icon_pvpjilu_01";
            }
            else
            {
                winorLostSprite.spriteName = "T_icon_pvpjilu_02";
            }
        }
        //set gun quality
        if (gunQuailtySprite != null)
        {
            string quality = string.Empty;
            int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(battleRecordInfo.bWeaponQuality, out quality);
            gunQuailtySprite.spriteName = "T_Icon_pvppinzhi_0" + qualityLevel;
        }

        //set gun 2d icon
        tdrStruct.ResWeaponType itemWeaponRes = FTableMgr.Instance.weaponTypeTable.FindRecord(battleRecordInfo.iWeaponId);
        if (itemWeaponRes != null)
        {
            if (gunTex != null)
            {
                // The path comes from GetWeapon2DIconPath2 with the weapon id and the skin avatar
                // id. The weaponTypeTable lookup above only decides whether this runs; its record
                // is not otherwise used.
                string iconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(battleRecordInfo.iWeaponId,battleRecordInfo.iWeaponSkinAvatarId);

                FLoadReq gunReq = FResourceMgr.CreateLoadReq(iconPath, ELoadResType.Default);
                FResourceMgr.Instance.Load(gunReq, false);
                // A failed load clears the texture instead of keeping a previous image.
                if (gunReq != null && gunReq.asset != null)
                {
                    gunTex.mainTexture = gunReq.asset as Texture;
                }
                else
                {
                    gunTex.mainTexture = null;
                }
            }
        }
        //set kill label
        if (killLabel != null)
        {
            killLabel.text = battleRecordInfo.iKillCnt.ToString();
        }
        //set dead label
        if (deadLabel != null)
        {
            deadLabel.text = battleRecordInfo.iKilledCnt.ToString();
        }
    }

    /// <summary>
    /// //显示战斗详细情况
    /// </summary>
    public void OnClickShowRecord()
    {
        // Nothing happens when the HUD or its entrance panel is absent.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.pvpEntrancePanel != null)
        {
            FFrontEndHUD.Instance.pvpEntrancePanel.ShowMatchRecordPanel(battleRecordInfo);
        }
    }
}
