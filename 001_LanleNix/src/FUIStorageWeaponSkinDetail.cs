using protocol;
using tdrStruct;
using UnityEngine;

/// <summary>
/// The detail of one owned weapon skin, opened from its storage slot by the skin's instance id:
/// its name, description, icon, the weapon it belongs to and, for a skin that runs out, its
/// expiry time. An id the storage does not hold closes the panel.
/// </summary>
public class FUIStorageWeaponSkinDetail : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel weaponLabel;
    public UILabel expireLabel;
    public UITexture icon;
    public GameObject btnClose;

    private WeaponSkinInfo curSkin;

    void Awake()
    {
        FFrontEndHUD.Instance.UIStorageWeaponSkinDetail = this;
        if (btnClose != null)
        {
            UIEventListener.Get(btnClose).onClick = delegate(GameObject go) { Hide(); };
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._uiStorageWeaponSkinDetail == this)
        {
            FFrontEndHUD.Instance.UIStorageWeaponSkinDetail = null;
        }
    }

    public void Show(int insID)
    {
        curSkin = StorageModule.Instance.WeaponAvatarInfoList.Find(delegate(WeaponSkinInfo s) { return s.iId == insID; });
        if (curSkin == null)
        {
            FFileLogger.LogWarning("[FUIStorageWeaponSkinDetail] no weapon skin " + insID);
            Hide();
            return;
        }
        gameObject.SetActive(true);
        ResWeaponAvatarInfo res = FTableMgr.Instance.weaponAvatarCfg.FindRecord(curSkin.iAvatarId);
        if (nameLabel != null)
        {
            nameLabel.text = (res == null) ? string.Empty : FTableMgr.BytesToString(ref res.szAvatarName);
        }
        if (descLabel != null)
        {
            descLabel.text = (res == null) ? string.Empty : FTableMgr.BytesToString(ref res.szDesc);
        }
        if (weaponLabel != null)
        {
            weaponLabel.text = FTableMgr.Instance.GetItemName(curSkin.iWeaponId);
        }
        if (expireLabel != null)
        {
            expireLabel.gameObject.SetActive(curSkin.dwExpireTime != 0);
            if (curSkin.dwExpireTime != 0)
            {
                expireLabel.text = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(curSkin.dwExpireTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
            }
        }
        if (icon != null && res != null)
        {
            FResourceMgr.Instance.LoadTexture(icon, FTableMgr.BytesToString(ref res.szIconPathBig));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
