/*
 * Shows one role skin. Awake registers the panel with the front-end HUD, hooks the wear button and
 * hides the panel until ShowCharactorAvatar is called. ShowCharactorAvatar stores the skin id in
 * curAvatarID, which CanWear, the wear button and its click handler all read later; it fills the
 * labels from the local skin table and shows the 3D character in that skin. HideCharactorAvatar
 * passes skin id 0 to the character controller and hides the panel.
 */
using protocol;
using tdrStruct;
using UnityEngine;

/// <summary>
/// The role skin (avatar) screen: the skin on the 3D character with its name and description,
/// and a wear button while the skin is owned, not expired and not already worn. Entered from the
/// shop (with the shop item id), it also shows the item's price.
/// </summary>
public class FUICharactorAvatarShow : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel priceLabel;
    public GameObject btnWear;

    private int curAvatarID;

    void Awake()
    {
        FFrontEndHUD.Instance.charactorAvatarPanel = this;
        if (btnWear != null)
        {
            UIEventListener.Get(btnWear).onClick = OnBtnWearClick;
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Clears the HUD link only while it still points at this panel, so destroying an older
        // panel does not unregister a newer one.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._charactorAvatarPanel == this)
        {
            FFrontEndHUD.Instance.charactorAvatarPanel = null;
        }
    }

    public void ShowCharactorAvatar(int avatarID, FFECharacterAvatarState.EnterType enterType, int shopID)
    {
        // Set before RefreshWearButton, which reads it through CanWear.
        curAvatarID = avatarID;
        gameObject.SetActive(true);

        ResAvatarType res = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (nameLabel != null)
        {
            nameLabel.text = (res == null || res.stAvatorDesc == null) ? string.Empty : FTableMgr.BytesToString(ref res.stAvatorDesc.szName);
        }
        if (descLabel != null)
        {
            descLabel.text = (res == null || res.stAvatorDesc == null) ? string.Empty : FTableMgr.BytesToString(ref res.stAvatorDesc.szDesc);
        }
        if (priceLabel != null)
        {
            // A price is shown only for a shop entry with a nonzero shop id; for example, a shop
            // entry with shopID 0 leaves item null and hides the price label.
            FShopItemInfo item = (enterType == FFECharacterAvatarState.EnterType.EnterType_Shop && shopID != 0) ? FGameRoot.Instance.businessMgr.GetShopItem(shopID) : null;
            priceLabel.gameObject.SetActive(item != null);
            if (item != null)
            {
                priceLabel.text = item.cfg.iPrice.ToString();
            }
        }
        RefreshWearButton();

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left, avatarID);
        }
    }

    /// <summary>Owned, not expired and not the one worn.</summary>
    public bool CanWear()
    {
        SkinOne skin = StorageModule.Instance.GetAvatarInfoByID(curAvatarID);
        if (skin == null || StorageModule.Instance.IsAvatarExpired(curAvatarID))
        {
            return false;
        }
        SkinOne worn = StorageModule.Instance.GetEquipAvatarInfo();
        // Having no worn skin counts as wearable; with skin 5 worn and curAvatarID 5, this returns
        // false.
        return worn == null || worn.iAvatarID != curAvatarID;
    }

    public void RefreshWearButton()
    {
        if (btnWear != null)
        {
            btnWear.SetActive(CanWear());
        }
    }

    void OnBtnWearClick(GameObject go)
    {
        // Checks again at click time instead of relying on the button's visibility.
        if (CanWear())
        {
            StorageModule.Instance.HandleAvatarReqOperation(curAvatarID, SkinOpType.TYPE_WEAR);
        }
    }

    public void HideCharactorAvatar()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance._uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left, 0);
        }
        gameObject.SetActive(false);
    }
}
