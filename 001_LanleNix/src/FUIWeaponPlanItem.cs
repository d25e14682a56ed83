/*
 * Shows one weapon plan as a list row: its title, its main and off weapons, and a Use or Used
 * button. SetPlanConfigItem must be called before the click handlers mean anything, because they
 * all read planId, which stays 0 until then. Clicking either weapon opens the selection pane in
 * major or vice mode for this plan.
 */
using UnityEngine;

public class FUIWeaponPlanItem : MonoBehaviour
{
	public FUIWeaponPlanWeaponItem mainWeeapon;

	public FUIWeaponPlanWeaponItem offWeeapon;

	public GameObject btnUse;

	public GameObject btnUsed;

	public UILabel title;

	private int planId;

	private void Start()
	{
		UIEventListener.Get(this.mainWeeapon.gameObject).onClick = new UIEventListener.VoidDelegate(this.MainWeaponOnClick);
		UIEventListener.Get(this.offWeeapon.gameObject).onClick = new UIEventListener.VoidDelegate(this.OffWeaponOnClick);
		UIEventListener.Get(this.btnUse).onClick = new UIEventListener.VoidDelegate(this.OnUseClick);
		UIEventListener.Get(this.btnUsed).onClick = new UIEventListener.VoidDelegate(this.OnUsedClick);
	}

	public void SetPlanConfigItem(int weaponPlanId)
	{
		this.planId = weaponPlanId;
		// The title is a table format string that receives the plan ID as {0}.
		this.title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Weapon_Plan_TipsId), this.planId);
		int weaponGId = FWeaponPlanMgr.Instance.GetMainWeaponGIdByPlanId(this.planId);
		int weaponGId2 = FWeaponPlanMgr.Instance.GetOffWeaponGIdByPlanId(this.planId);
		this.mainWeeapon.SetWeaponInfo(weaponGId);
		this.offWeeapon.SetWeaponInfo(weaponGId2);
		// Use and Used are mutually exclusive: Used appears only on the row of the current plan.
		this.btnUse.SetActive(this.planId != FWeaponPlanMgr.Instance.CurPlanID);
		this.btnUsed.SetActive(this.planId == FWeaponPlanMgr.Instance.CurPlanID);
	}

	public void MainWeaponOnClick(GameObject go)
	{
		// The pane is configured before the state switch, so the select state opens with this plan
		// and mode already set.
		FFrontEndHUD.Instance.uiWeaponPlanSelectPane.SetSelectModeConfig(this.planId, SelectMode.SelectModeMajor);
		FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponPlanSelectState), null);
	}

	public void OffWeaponOnClick(GameObject go)
	{
		FFrontEndHUD.Instance.uiWeaponPlanSelectPane.SetSelectModeConfig(this.planId, SelectMode.SelectModeVice);
		FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponPlanSelectState), null);
	}

	public void OnUseClick(GameObject go)
	{
		// A plan with no main weapon cannot be equipped; a tip is shown instead.
		if (FWeaponPlanMgr.Instance.CheckHaveMainWeaponByPlanId(this.planId))
		{
			FWeaponPlanMgr.Instance.SwitchEquipPlay(this.planId);
		}
		else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Main_Weapon_Is_Empty_Could_Not_Equip_TipsID), 2f, 0f, 0f);
		}
	}

	public void OnUsedClick(GameObject go)
	{
		FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Weapon_Plan_Is_Already_Use_TipsID), 2f, 0f, 0f);
	}
}
