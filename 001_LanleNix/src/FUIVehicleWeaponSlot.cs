/*
 * Shows the vehicle's secondary weapon as two NGUI colour-coded labels. On enable it reads the
 * player's vehicle, and RefreshAttributeFriend reads a friend's VehicleDetail. The upgrade marker
 * appears only for the player's own vehicle, when CanUpgradeSubWeapon passes.
 */
using UnityEngine;

public class FUIVehicleWeaponSlot : MonoBehaviour
{
	public UITexture SpriteWeaponIcon;

	public UILabel LabelWeaponName;

	public UILabel LabelWeaponPower;

	public string NameLabelColor;

	public string PowerLabelColor;

	public UIButton ButtonUpgrade;

	public UISprite UpgradeHotPoint;

	private void OnEnable()
	{
		this.RefreshAttribute();
	}

	private void RefreshAttribute()
	{
		if (this.UpgradeHotPoint)
		{
			this.UpgradeHotPoint.gameObject.SetActive(false);
		}
		FTempVehicleData vehicleData = FVehicleManager.Instance.GetVehicleData();
		if (vehicleData == null)
		{
			return;
		}
		if (this.LabelWeaponName)
		{
			this.LabelWeaponName.gameObject.SetActive(true);
			// Builds NGUI colour markup. With NameLabelColor "ff0000", the result is "[ff0000]【" +
			// table string 173 + "】[-]", where [-] ends the colour.
			this.LabelWeaponName.text = string.Concat(new string[]
			{
				"[",
				this.NameLabelColor,
				"]【",
				FTableMgr.Instance.GetPopMsgStr(173),
				"】[-]"
			});
		}
		if (this.LabelWeaponPower)
		{
			this.LabelWeaponPower.gameObject.SetActive(true);
			// The power text is table string 139, a full-width colon, and RocketDamage, all inside
			// PowerLabelColor markup.
			this.LabelWeaponPower.text = string.Concat(new string[]
			{
				"[",
				this.PowerLabelColor,
				"]",
				FTableMgr.Instance.GetPopMsgStr(139),
				"：",
				vehicleData.RocketDamage.ToString(),
				"[-]"
			});
		}
		// Runs after the early return, so without vehicle data the marker stays hidden.
		if (this.UpgradeHotPoint != null && FVehicleManager.Instance.CanUpgradeSubWeapon())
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
		protocol.VehicleDetail nowVehicleDetail = FFriendSysManager.Instance.GetNowVehicleDetail();
		if (nowVehicleDetail == null)
		{
			return;
		}
		FTempVehicleData fTempVehicleData = new FTempVehicleData();
		fTempVehicleData.Init(nowVehicleDetail);
		if (this.LabelWeaponName)
		{
			this.LabelWeaponName.gameObject.SetActive(true);
			this.LabelWeaponName.text = string.Concat(new string[]
			{
				"[",
				this.NameLabelColor,
				"]【",
				FTableMgr.Instance.GetPopMsgStr(173),
				"】[-]"
			});
		}
		if (this.LabelWeaponPower)
		{
			this.LabelWeaponPower.gameObject.SetActive(true);
			this.LabelWeaponPower.text = string.Concat(new string[]
			{
				"[",
				this.PowerLabelColor,
				"]",
				FTableMgr.Instance.GetPopMsgStr(139),
				"：",
				fTempVehicleData.RocketDamage.ToString(),
				"[-]"
			});
		}
	}
}
