/*
 * Fills a vehicle panel with name, power, level, fire power and level progress. On enable it reads
 * the player's vehicle from FVehicleManager. RefreshAttributeFriend builds a temporary
 * FTempVehicleData from the friend's VehicleDetail instead. Each label is optional and is skipped
 * when unassigned.
 */
using UnityEngine;
using protocol;

public class FUIVehicleInfo : MonoBehaviour
{
	public UILabel LabelName;

	public UILabel LabelPower;

	public UILabel LabelLevel;

	public UIProgressBar ProgressLevel;

	public UISprite UpgradeHotPoint;

	public UILabel LabelWeaponPower;

	private void OnEnable()
	{
		this.RefreshAttribute();
	}

	private void RefreshAttribute()
	{
		// The upgrade marker is hidden first, so it stays hidden on the early return and is shown
		// only when an upgrade check passes.
		if (this.UpgradeHotPoint)
		{
			this.UpgradeHotPoint.gameObject.SetActive(false);
		}
		FTempVehicleData vehicleData = FVehicleManager.Instance.GetVehicleData();
		if (vehicleData == null)
		{
			return;
		}
		if (this.LabelName)
		{
			this.LabelName.text = vehicleData.Name;
		}
		if (this.LabelPower)
		{
			this.LabelPower.text = vehicleData.GetPower(vehicleData.Level).ToString();
		}
		if (this.LabelLevel)
		{
			this.LabelLevel.text = vehicleData.Level.ToString();
		}
		if (this.LabelWeaponPower)
		{
			this.LabelWeaponPower.text = vehicleData.GetVehicleFirePower().ToString();
		}
		if (this.ProgressLevel)
		{
			int levelEndExp = 0;
			int levelStartExp = 0;
			levelStartExp = vehicleData.GetLevelTotalExp(vehicleData.Level);
			levelEndExp = vehicleData.GetLevelTotalExp(vehicleData.Level + 1);
			// Gives the fraction of the current level reached, capped at 1. For example, with
			// level totals of 100 and 300 and Exp of 200, the value is (200-100)/200 = 0.5.
			this.ProgressLevel.value = Mathf.Min((vehicleData.Exp - levelStartExp) / (float)(levelEndExp - levelStartExp), 1f);
		}
		if (this.UpgradeHotPoint != null && (FVehicleManager.Instance.CanUpgradeVehicle() || FVehicleManager.Instance.CanUpgradeMainWeapon()))
		{
			this.UpgradeHotPoint.gameObject.SetActive(true);
		}
	}

	public void RefreshAttributeFriend()
	{
		if (this.UpgradeHotPoint)
		{
			this.UpgradeHotPoint.gameObject.SetActive(false);
		}
		VehicleDetail nowVehicleDetail = FFriendSysManager.Instance.GetNowVehicleDetail();
		if (nowVehicleDetail == null)
		{
			return;
		}
		// A fresh FTempVehicleData is filled from the friend's data, so the player's own vehicle
		// data is not touched.
		FTempVehicleData fTempVehicleData = new FTempVehicleData();
		fTempVehicleData.Init(nowVehicleDetail);
		if (this.LabelName)
		{
			this.LabelName.text = fTempVehicleData.Name;
		}
		if (this.LabelPower)
		{
			this.LabelPower.text = fTempVehicleData.GetPower(fTempVehicleData.Level).ToString();
		}
		if (this.LabelLevel)
		{
			this.LabelLevel.text = fTempVehicleData.Level.ToString();
		}
		if (this.LabelWeaponPower)
		{
			this.LabelWeaponPower.text = fTempVehicleData.GetVehicleFirePower().ToString();
		}
		if (this.ProgressLevel)
		{
			// No progress is computed for a friend; the bar is hidden instead.
			this.ProgressLevel.gameObject.SetActive(false);
		}
	}
}
