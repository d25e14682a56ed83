/*
 * Shows a sell-confirmation popup for one weapon and reacts when the server-side change arrives.
 * OnShowPopWeaponSale fills the name, level, icon, power, quality sprites and sale price, then
 * activates the popup. Confirming sets FWeaponUtil.WeaponInSold and sends a sell request through
 * FBusinessMgr. The storage weapon-change event, listened for from Start until OnDestroy, closes
 * the popup and exits the current state, showing a tip for high-experience weapons. WeaponInSold
 * is cleared again whenever the popup is hidden.
 */
using tdrStruct;
using UnityEngine;

public class UIPopWeaponSale : MonoBehaviour, IEventListener
{
    public UIButton btnConfirmSale;
    public UIButton btnCancelSale;

    public UILabel labelWeaponName;
    public UILabel labelWeaponLvl;

    public UITexture txuWeaponIcon;

    public UISprite spQualityColor;
    public UISprite spQualityColorEx;

    public UILabel labelWeaponPower;
    public FUILabelIcon labelIconSale;

    protected WeaponDetail_TssSdt targetDetail;

    protected bool isInSold;
    protected bool isAwaked;

    void Awake()
    {

    }

	/// <summary>
	/// The listener is attached in Start, so events are only received once this object has been
	/// active at least once.
	/// </summary>
	void Start () 
    {
        AttachEvent();
	}

    public void OnHidePopWeaponSale()
    {
        // Clears both the local flag and FWeaponUtil's flag, so the sold state never outlives the
        // popup.
        isInSold = false;
        FWeaponUtil.Instance.WeaponInSold = false;
        gameObject.SetActive(false);
    }

    public void OnShowPopWeaponSale(WeaponDetail_TssSdt detail)
    {
        if (detail == null)
            return;
        // A show request is ignored while the popup is already visible, which keeps the weapon it
        // was opened for.
        if (gameObject.activeSelf)
            return;
        isInSold = false;
        targetDetail = detail;
        UpdateSaleWeaponShow();
        gameObject.SetActive(true);
    }

    protected void UpdateSaleWeaponShow()
    {
        if (targetDetail == null)
            return;
        UpdateWeaponDetailShow();
        int saleValue = 0;
        string strSaleValue = string.Empty;
        // The price label is left empty when GetWeaponSalePrice reports failure.
        if (FWeaponUtil.Instance.GetWeaponSalePrice(targetDetail, out saleValue))
        {
            strSaleValue = saleValue.ToString();
        }

        if (labelIconSale)
        {
            labelIconSale.TextShow = strSaleValue;
        }
    }

    protected void UpdateWeaponDetailShow()
    {
        if (targetDetail == null)
            return;

        tdrStruct.ResWeaponType resWeapon = FTableMgr.Instance.weaponTypeTable.FindRecord(targetDetail.iResId);
        if (resWeapon == null)
            return;

        // Unlike the decompose popup, the labels here keep their own colour; only the text is set.
        if (labelWeaponLvl)
        {
            labelWeaponLvl.text = "LV" + targetDetail.nLevel.ToString();
        }
        string weaponName = FTableMgr.BytesToString(ref resWeapon.szWeaponName);

        //处理皮肤 临时处理

        tdrStruct.ResWeaponAvatarInfo resAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(targetDetail.iSkinAvatarId);
        if (resAvatarInfo != null)
        {
            weaponName = FTableMgr.BytesToString(ref resAvatarInfo.szAvatarName);
        }
        else
        {
            weaponName = FTableMgr.BytesToString(ref resWeapon.szWeaponName);
        }


        if (labelWeaponName)
        {
            labelWeaponName.text = FWeaponUtil.Instance.GetWeaponQualityDesc(weaponName, targetDetail.bQuality);
        }

        if (txuWeaponIcon)
        {
            FLoadReq fileReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(targetDetail.iResId, targetDetail.iSkinAvatarId), ELoadResType.Default, null, null);
            FResourceMgr.Instance.Load(fileReq, false);
            if (fileReq != null && fileReq.asset != null)
            {
                txuWeaponIcon.mainTexture = (fileReq.asset as Texture);
            }
        }

        if (labelWeaponPower)
        {
            labelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(targetDetail, true).ToString();
        }

        string strWeaponQualityIconName = string.Empty;
        string strWeaponQualityIconNameEx = string.Empty;
        string strQualityDesc = string.Empty;

        int iWeaponLevelDesc = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(targetDetail.bQuality, out strQualityDesc);
        // Uses its own sprite prefix. For example, level 2 gives "T_Icon_Quality_02" and
        // "T_Icon_Quality_02_1".
        strWeaponQualityIconName = "T_Icon_Quality_0" + iWeaponLevelDesc.ToString();
        strWeaponQualityIconNameEx = "T_Icon_Quality_0" + iWeaponLevelDesc.ToString() + "_1";

        if (spQualityColor)
        {
            spQualityColor.spriteName = strWeaponQualityIconName;
        }

        if (spQualityColorEx)
        {
            spQualityColorEx.spriteName = strWeaponQualityIconNameEx;
        }


    }

    public void OnBtnConfirmSaleClicked()
    {
        // An id of 0 is treated as having no weapon, and no request is sent.
        if (targetDetail == null || targetDetail.iId == 0)
            return;
        // The flag is raised before the request and is only lowered by OnHidePopWeaponSale.
        FWeaponUtil.Instance.WeaponInSold = true;
        FDebug.Log("[UIPopWeaponSale]::OnBtnConfirmSaleClicked GID = " + targetDetail.iId);
        protocol.SellOpType opType =  protocol.SellOpType.XSSI_WEAPON;
        // Sells exactly one unit of the weapon, identified by its id, as a weapon-type sale.
        FBusinessMgr.Instance.SoldItem(opType, targetDetail.iId, 1);
    }

    public void OnBtnCancelSaleClicked()
    {
        OnHidePopWeaponSale();
    }

    #region Event

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
    }

    void OnDestroy()
    {
        DetachEvent();       
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Every path returns false. A hidden popup or one with no weapon does nothing.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (gameObject.activeSelf == false)
            return false;

        if (targetDetail == null)
            return false;

        FDebug.Log("[UIPopWeaponSale]::OnFireEvent GID = " + targetDetail.iId);
        if (key == LobbyUIEventDefs.Lobby_Storage_Weapon_Change)
        {
            // Shows message 50009 for 2 seconds when 70% of dwExp is at least 1000. For example,
            // dwExp 1500 gives 1050 and shows it; 1400 gives 980 and does not.
            if ((targetDetail.dwExp * 0.7f) >= 1000)
            {
                string str = FTableMgr.Instance.GetPopMsgStr(50009);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, str, 2f, 0f, 0f);
            }
            OnHidePopWeaponSale();

            FFEStateManager.Instance.ExitState(null,null);
        }

        return false;
    }

    #endregion

}
