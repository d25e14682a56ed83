using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// One weapon skin in the storage list: its name and whether it is worn; a click hands the slot to
/// onClickSlot.
/// </summary>
public class FUIStorageWeaponSkinSlot : MonoBehaviour
{
    public delegate void ParamDelegate(FUIStorageWeaponSkinSlot slot);

    public UILabel labelName;
    /// <summary>Shown while the skin is worn.</summary>
    public GameObject equipMark;

    public ParamDelegate onClickSlot;
    /// <summary>The skin's instance id (WeaponSkinInfo.iId); 0 when the slot is empty.</summary>
    public int mWeaponAvatarInsID;

    public int GetWeaponSkinInsID()
    {
        return mWeaponAvatarInsID;
    }

    /// <summary>Fills the slot from the player's weapon skins; an unknown id leaves it empty.</summary>
    public bool SetSkinInfo(int insID)
    {
        mWeaponAvatarInsID = 0;
        WeaponSkinInfo info = null;
        List<WeaponSkinInfo> skins = StorageModule.Instance.WeaponAvatarInfoList;
        for (int i = 0; i < skins.Count; ++i)
        {
            if (skins[i] != null && skins[i].iId == insID)
            {
                info = skins[i];
                break;
            }
        }
        if (info == null)
        {
            return false;
        }
        mWeaponAvatarInsID = insID;
        ResWeaponAvatarInfo res = FTableMgr.Instance.weaponAvatarCfg.FindRecord(info.iAvatarId);
        if (labelName != null)
        {
            labelName.text = (res == null) ? string.Empty : res.szAvatarName;
        }
        if (equipMark != null)
        {
            equipMark.SetActive(info.chState == protocol.protocolMacros.SKIN_STATE_ON);
        }
        return true;
    }

    public void OnClick()
    {
        if (onClickSlot != null)
        {
            onClickSlot(this);
        }
    }
}
