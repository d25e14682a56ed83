/*
 * Fills one row of the challenge-VS result list from a protocol result item and then activates the
 * row. The row shows a rank based on the list index, the player name, a marker for the local
 * player, either the score or an in-game marker depending on the state, the weapon icon and
 * quality frame, and the player's avatar.
 */
using UnityEngine;

public class FFightChlgVSPlayeritem : MonoBehaviour
{
    #region Components
    public UILabel rankingNum;

    public UITexture icon;

    public UILabel playerName;

    public UILabel score;

    public UITexture weapon;

    public UISprite weaponQuality;

    public GameObject self;

    public GameObject inGame;

    #endregion

    #region Methods
    public void SetData(protocol.MttResultItem info, int index)
    {
        // A null item leaves the row untouched, so it keeps whatever visibility the caller gave
        // it.
        if (info == null)
            return;

        // Rank is the index plus one, so index 0 shows "1".
        rankingNum.text = (index + 1).ToString();
        playerName.text = FTableMgr.BytesToString(ref info.szPlayerName);
        self.SetActive(info.ullRoleID == FGlobalPlayerData.Instance.PlayerGid);

        // States 6, 7 and 8 show the score (by enabling the score's parent); every other state
        // shows the in-game marker instead.
        if (info.iMttState == 6 || info.iMttState == 7 || info.iMttState == 8)
        {
            score.transform.parent.gameObject.SetActive(true);
            score.text = info.iMttScore.ToString();
            inGame.SetActive(false);
        }
        else
        {
            score.transform.parent.gameObject.SetActive(false);
            inGame.SetActive(true);
        }

        tdrStruct.ResWeaponType weaponTypeRes = FTableMgr.Instance.weaponTypeTable.FindRecord(info.iWeaponResID);
        // If the weapon id has no weapon-type record, the texture is not touched and keeps
        // whatever the row showed before.
        if (weaponTypeRes != null)
        {
            string iconName = FWeaponUtil.Instance.GetWeapon2DIconPath2(info.iWeaponResID, info.iWeaponSkinAvatarId);
            FLoadReq req = FResourceMgr.CreateLoadReq(iconName);
            FResourceMgr.Instance.Load(req);
            // The asset is read right after Load; if it isn't available then, the texture is
            // cleared instead of waiting.
            if (req != null && req.asset != null)
            {
                weapon.mainTexture = req.asset as Texture;
            }
            else
            {
                weapon.mainTexture = null;
            }
        }
        // The quality byte is turned into a color index, which then picks the frame sprite.
        int qulityIdx = StorageModule.Instance.GetColorIndexByQuality(info.bWeaponQuality);
        weaponQuality.spriteName = this.GetQualityLineImgName(qulityIdx);

        //头像用到原生插件不能动态创建
        MSDKUserMgr.Instance.GetUserIcon(info.ullRoleID.ToString(), ref icon);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取装备槽上紫装以上品质装备的底框对应图片名称
    /// </summary>
    /// <param name="iColor">图片品质</param>
    /// <returns>图片名称</returns>
    private string GetQualityLineImgName(int iColor)
    {
        // Only color indices 2, 3, 6 and 10 have their own frame; every other index falls back to
        // the _01 sprite.
        switch (iColor)
        {
            case 3:
                return "T_Icon_pvppinzhi_03";
            case 6:
                return "T_Icon_pvppinzhi_04";
            case 2:
                return "T_Icon_pvppinzhi_02";
            case 10:
                return "T_Icon_pvppinzhi_06";
            default:
                return "T_Icon_pvppinzhi_01";
        }
    }

    #endregion
}
