/*
 * Shows the before and after values of a vehicle level-up. The "from" values come from
 * FVehicleManager's cached level, HP and power, and the "to" values are read from the current
 * vehicle data. Show fills the labels and activates the popup, and OnBtnClostClicked hides it.
 */
using UnityEngine;

public class FVehicleLevelUpResult : MonoBehaviour
{
    public UILabel LevelFrom;
    public UILabel LevelTo;
    public UILabel HPFrom;
    public UILabel HPTo;
    public UILabel PowerFrom;
    public UILabel PowerTo;

    private void Awake()
    {
        FFrontEndHUD.Instance.vehicleLevelUpResult = this;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.vehicleLevelUpResult = null;
        }
    }

    public void Show()
    {
        //已经显示,则不显示
        if (gameObject.activeSelf)
        {
            // A popup that is already open keeps its first values; a second Show while it is
            // visible changes nothing.
            return;
        }

        FTempVehicleData targetVehicleData = FVehicleManager.Instance.GetVehicleData();

        // Without vehicle data the popup stays hidden.
        if (targetVehicleData == null)
            return;

        if (LevelFrom)
        {
            LevelFrom.text = FVehicleManager.Instance.cacheTargetLevel.ToString();
        }

        if (LevelTo)
        {
            LevelTo.text = targetVehicleData.Level.ToString();
        }

        if (HPFrom)
        {
            HPFrom.text = FVehicleManager.Instance.cacheHp.ToString();
        }

        if (HPTo)
        {
            HPTo.text = targetVehicleData.HP.ToString();
        }

        if (PowerFrom)
        {
            PowerFrom.text = FVehicleManager.Instance.cachePower.ToString();
        }

        if (PowerTo)
        {
            PowerTo.text = targetVehicleData.GetPower(targetVehicleData.Level).ToString();
        }

        // Activation comes last, so the popup only appears with every present label already
        // filled.
        gameObject.SetActive(true);
    }

    protected void OnBtnClostClicked()
    {
        gameObject.SetActive(false);
    }
}
