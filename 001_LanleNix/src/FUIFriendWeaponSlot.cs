/*
 * Fills one weapon slot from a weapon GID. It looks up the weapon in storage and writes its battle
 * power into the power label. It takes the display name from the skin table when the skin id
 * resolves, and otherwise from the weapon type table. It then picks one of two icon sprites by
 * weapon type. Labels use NGUI color markup of the form [color]text[-].
 */
using tdrStruct;
using UnityEngine;

public class FUIFriendWeaponSlot : MonoBehaviour
{
    public UISprite SpriteWeaponIcon;
    public UILabel LabelWeaponName;
    public UILabel LabelWeaponPower;
    public string NameLabelColor;
    public string PowerLabelColor;

    [HideInInspector]
    public int WeaponResID;
    [HideInInspector]
    public int WeaponGID;

    void Start()
    {
        
    }

    public void SetWeaponInfo(int weaponGID)
    {
        FWeaponProp info = StorageModule.Instance.GetWeaponInfo(weaponGID);
        // An unknown GID returns early, so the slot keeps whatever it showed before.
        if (info == null)
        {
            return;
        }
        WeaponDetail_TssSdt weaponInfo = info.weaponDetail;
        int power = 0;
        if (weaponInfo != null)
        {
            if (LabelWeaponPower)
            {
                power = FWeaponUtil.Instance.GetWeaponBattlePower(weaponInfo);
                // Pop message 1126 is used as a format string with the power as its only argument,
                // and the result is wrapped in the power color.
                LabelWeaponPower.text = "[" + PowerLabelColor + "]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1126), power.ToString()) + "[-]";
            }

            // Name and icon both depend on this type record; if it is missing they stay as before,
            // while the power has already been updated.
            ResWeaponType sysInfo = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponInfo.iResId);
            if (sysInfo != null)
            {
                if (LabelWeaponName)
                {
                    // 检查是否有皮肤信息
                    ResWeaponAvatarInfo avatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(weaponInfo.iSkinAvatarId);
                    if (avatarInfo != null)
                    {
                        LabelWeaponName.text = string.Format("[" + NameLabelColor + "]" + "【" + FTableMgr.BytesToString(ref avatarInfo.szAvatarName) + "】" + "[-]");
                    }
                    else
                    {
                        LabelWeaponName.text = string.Format("[" + NameLabelColor + "]" + "【" + FTableMgr.BytesToString(ref sysInfo.szWeaponName) + "】" + "[-]");
                    }
                }

                if (SpriteWeaponIcon)
                {
                    // Type 1 gets weapon_icon_1; every other type value, including 0, gets
                    // weapon_icon_2.
                    if (sysInfo.iWeaponType == 1)
                    {
                        SpriteWeaponIcon.spriteName = "weapon_icon_1";
                    }
                    else
                    {
                        SpriteWeaponIcon.spriteName = "weapon_icon_2";
                    }
                }
            }
        }
    }
}
