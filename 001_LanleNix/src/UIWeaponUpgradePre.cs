using UnityEngine;

/// <summary>
/// The weapon page before an upgrade: the weapon's card with its level-up and quality-up buttons,
/// which open the upgrade screen at that stage, and the sale pop-up. It refreshes the card when a
/// part upgrade or a dismantle changes the weapon.
/// </summary>
public class UIWeaponUpgradePre : MonoBehaviour
{
    public UIWeaponDetailCard detailCard;
    public UIButton btnUpLvl;
    public UIButton btnUpQuality;
    public UIPopWeaponSale popWeaponSale;

    protected WeaponDetail_TssSdt targetDetail;

    void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.weaponUIUpgradePre = this;
        }
        if (btnUpLvl != null)
        {
            UIEventListener.Get(btnUpLvl.gameObject).onClick = OnBtnUpLvlClicked;
        }
        if (btnUpQuality != null)
        {
            UIEventListener.Get(btnUpQuality.gameObject).onClick = OnBtnUpQualityClicked;
        }
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._weaponUIUpgradePre == this)
        {
            FFrontEndHUD.Instance._weaponUIUpgradePre = null;
        }
    }

    /// <summary>
    /// Shows the page for a weapon. resetWeaponUtil false keeps the consume list chosen in storage.
    /// </summary>
    public void ShowWeaponUpPre(WeaponDetail_TssSdt detail, UpgradeStage type, bool resetWeaponUtil = true)
    {
        if (detail == null)
        {
            FDebug.LogError("[UIWeaponUpgradePre]::ShowWeaponUpPre detail is null!");
            return;
        }
        targetDetail = detail;
        if (resetWeaponUtil)
        {
            FWeaponUtil.Instance.SetWeaponUpTarget(detail);
        }
        if (popWeaponSale != null)
        {
            popWeaponSale.gameObject.SetActive(false);
        }
        RefreshShow();
        gameObject.SetActive(true);
    }

    public void HideWeaponUpPre()
    {
        if (popWeaponSale != null)
        {
            popWeaponSale.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    /// <summary>Reads the weapon again after a dismantle changed storage.</summary>
    public void SetWeaponCabCfgInfo()
    {
        ReloadTarget();
    }

    /// <summary>Reads the weapon again after one of its parts was upgraded.</summary>
    public void OnPopWidgetUpDataChanged()
    {
        ReloadTarget();
    }

    private void ReloadTarget()
    {
        if (targetDetail == null)
        {
            return;
        }
        WeaponDetail_TssSdt detail = FWeaponUtil.Instance.GetWeaponDetail(targetDetail.iId);
        if (detail != null)
        {
            targetDetail = detail;
        }
        RefreshShow();
    }

    private void RefreshShow()
    {
        if (detailCard != null)
        {
            detailCard.UpdateWeaponDetailShow(targetDetail, false);
        }
    }

    private void OnBtnUpLvlClicked(GameObject go)
    {
        OpenUpgrade(UpgradeStage.STAGE_UPGRADE_LEV);
    }

    private void OnBtnUpQualityClicked(GameObject go)
    {
        OpenUpgrade(UpgradeStage.STAGE_UPGRADE_QUALITY);
    }

    private void OpenUpgrade(UpgradeStage stage)
    {
        if (targetDetail == null)
        {
            return;
        }
        // The upgrade state reads these static fields on entry, so they are set before the switch.
        FFEWeaponUpState.targetWeaponGID = targetDetail.iId;
        FFEWeaponUpState.startType = stage;
        FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpState), null, null);
    }
}
