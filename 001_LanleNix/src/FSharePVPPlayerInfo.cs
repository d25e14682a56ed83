using UnityEngine;

/// <summary>
/// PVP分享界面玩家数据信息
/// </summary>
public class SharePVPData
{
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel labelName;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture spriteHeadIcon;
    /// <summary>
    /// 击杀数
    /// </summary>
    public int killNum;
    /// <summary>
    /// 武器图片
    /// </summary>
    public UITexture WeaponTexture;
    /// <summary>
    /// 武器名字
    /// </summary>
    public string weaponName;
    /// <summary>
    /// 武器质量
    /// </summary>
    public int qualityIndex;
    /// <summary>
    /// 武器 等级
    /// </summary>
    public int weaponLv;
    /// <summary>
    ///  gid
    /// </summary>
    public ulong playerGid;
}

public class FSharePVPPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel labelName;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture headIcon;
    /// <summary>
    /// 击杀数
    /// </summary>
    public UILabel labelKill;
    /// <summary>
    /// 武器 图标
    /// </summary>
    public UITexture weaponTexture;
    /// <summary>
    /// 武器 名字
    /// </summary>
    public UILabel weaponName;
    /// <summary>
    /// 武器品质
    /// </summary>
    public UISprite weaponQuality;
    /// <summary>
    /// 武器等级
    /// </summary>
    public UILabel weaponLv;


    /// <summary>
    /// Converts through the share manager, then fills the row like the SharePVPData overload.
    /// </summary>
    public void SetData(FPVPPersonInfo info)
    {
        SharePVPData datas = FShareManager.Instance.PerInfoToPVPData(info);

        SetData(datas);
    }

    public void SetData(SharePVPData personInfo)
    {
        //保险
        if (personInfo == null)
        {
            // A null entry leaves the row showing its previous contents.
            return;
        }

        //名字
        if (labelName != null && personInfo.labelName != null)
        {
            labelName.text = personInfo.labelName.text;
        }

        //微信头像
        if (headIcon != null && personInfo.spriteHeadIcon != null)
        {
            headIcon.mainTexture = personInfo.spriteHeadIcon.mainTexture;
        }

        //击杀数
        if (labelKill)
        {
            labelKill.text = personInfo.killNum.ToString();
        }

        //武器 图片
        if (weaponTexture != null && personInfo.WeaponTexture != null)
        {
            weaponTexture.mainTexture = personInfo.WeaponTexture.mainTexture;
        }

        //武器名字
        if (weaponName)
        {
            weaponName.text = personInfo.weaponName;
        }

        //武器品质
        if (weaponQuality)
        {
            // The sprite name is the prefix plus the quality index, e.g. index 3 gives
            // "T_Icon_xuanyaopinzhi_03"; a sprite must exist for every index used.
            weaponQuality.spriteName = "T_Icon_xuanyaopinzhi_0" + personInfo.qualityIndex;
        }

        //武器等级
        if (weaponLv)
        {
            // Shown as "LV" plus the level, e.g. "LV12".
            weaponLv.text = "LV" + personInfo.weaponLv;
        }
    }
}
