/*
 * Runs a row of toggles where toggle index i stands for weapon plan ID i+1. Clicking an unlocked
 * plan equips it, or offers the plan editor when its main weapon is empty. Clicking a locked plan
 * shows how to unlock it, and plan 3 can be bought with diamonds after a confirmation. Two
 * dispatcher events keep the row current: a plan change redraws the selection, and an unlock
 * redraws the lock icons. Listening is attached on enable and detached on disable and destroy.
 */
using System;
using UnityEngine;

public class FUIWeaponPlanGroup : MonoBehaviour, IEventListener
{
	public FToggleBtn[] weaponPlanToggle;

	private void Awake()
	{
		for (int i = 0; i < this.weaponPlanToggle.Length; i++)
		{
			UIEventListener.Get(this.weaponPlanToggle[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPlanTypeToggleClick);
		}
	}

	private void OnDestroy()
	{
		this.DetachEvent();
	}

	private void Start()
	{
		this.UpdateSelectWeaponPlan();
	}

	private void OnEnable()
	{
		this.AttachEvent();
	}

	private void OnDisable()
	{
		this.DetachEvent();
	}

	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_SELECT_WEAPON_PLAN_CHANGE);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_UnLock_WeaponPlan_Success);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_SELECT_WEAPON_PLAN_CHANGE);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_UnLock_WeaponPlan_Success);
	}

	/// <summary>
	/// Routes the plan-change event to UpdateSelectWeaponPlan and the unlock event to
	/// UpdateWeaponPlanState, and returns false for every key.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		uint num = key;
		if (num != GameLogicEventDefs.EVENT_SELECT_WEAPON_PLAN_CHANGE)
		{
			if (num == LobbyUIEventDefs.Lobby_UnLock_WeaponPlan_Success)
			{
				this.UpdateWeaponPlanState();
			}
		}
		else
		{
			this.UpdateSelectWeaponPlan();
		}
		return false;
	}

	public void ShowWeaponPlanGroup()
	{
		this.UpdateSelectWeaponPlan();
		this.UpdateWeaponPlanState();
	}

	private void OnPlanTypeToggleClick(GameObject go)
	{
		for (int i = 0; i < this.weaponPlanToggle.Length; i++)
		{
			if (go == this.weaponPlanToggle[i].gameObject)
			{
				// Toggle index i maps to plan i+1; for example, the third toggle checks plan 3.
				// The loop stops at the first match.
				if (FWeaponPlanMgr.Instance.CheckWeaponPlanIsUnLock(i + 1))
				{
					this.SwitchEquipByPlay(i + 1);
				}
				else
				{
					this.ShowUnLockInfo(i + 1);
				}
				break;
			}
		}
	}

	private void ShowUnLockInfo(int planID)
	{
		if (FTableMgr.Instance.equipSchemeUnlockCfg == null)
		{
			FFileLogger.LogError("FUIWeaoponPlanGroup::ShowUnLockInfo() equipSchemeUnlockCfg is null");
			return;
		}
		tdrStruct.EquipSchemeUnlockCfg equipSchemeUnlockCfg = FTableMgr.Instance.equipSchemeUnlockCfg.FindRecord(planID);
		if (equipSchemeUnlockCfg == null)
		{
			FFileLogger.LogError("FUIWeaoponPlanGroup::ShowUnLockInfo() equipUnlockCfg is null, planID:" + planID);
			return;
		}
		// Only plans 3 and 4 have unlock text. Plan 3 gets an OK/NO prompt that leads to
		// EnsureUseGemToUnLock; plan 4 gets a tip showing the VIP level it needs; any other ID
		// shows nothing.
		if (planID == 3)
		{
			// string.Format throws FormatException when the table string's placeholders do not fit
			// the arguments; the error is logged and no popup appears.
			try
			{
				string pMsg = string.Format(FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Ensure_Use_Gem_UnLock_Weapon_Plan_Tips_Id), equipSchemeUnlockCfg.iVipLevel, equipSchemeUnlockCfg.iDiamondNum, equipSchemeUnlockCfg.iDiamondNum);
				FPopMsgMgr.Instance.Show(pMsg, POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(this.EnsureUseGemToUnLock), null, null, 0, false, null, null);
			}
			catch (Exception ex)
			{
				FFileLogger.LogError(string.Concat(new string[]
				{
					"FUIWeaoponPlanGroup::ShowUnLockInfo() str is invaild, str:",
					FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Ensure_Use_Gem_UnLock_Weapon_Plan_Tips_Id),
					",e=",
					ex.ToString()
				}));
			}
		}
		else if (planID == 4)
		{
			try
			{
				string pMsg2 = string.Format(FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.UnLock_Weapon_Plan_Tips_Id), equipSchemeUnlockCfg.iVipLevel);
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, pMsg2, 2f, 0f, 0f);
			}
			catch (Exception ex2)
			{
				FFileLogger.LogError(string.Concat(new string[]
				{
					"FUIWeaoponPlanGroup::ShowUnLockInfo() str is invaild, str:",
					FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.UnLock_Weapon_Plan_Tips_Id),
					",e=",
					ex2.ToString()
				}));
			}
		}
	}

	public void EnsureUseGemToUnLock(bool isUnLock)
	{
		if (!isUnLock)
		{
			return;
		}
		// Always unlocks plan 3, the only plan that the diamond prompt in ShowUnLockInfo uses.
		tdrStruct.EquipSchemeUnlockCfg equipSchemeUnlockCfg = FTableMgr.Instance.equipSchemeUnlockCfg.FindRecord(3);
		if (equipSchemeUnlockCfg == null)
		{
			return;
		}
		// When the player has too few diamonds, asks whether to buy more; otherwise it sends the
		// unlock request for plan 3.
		if (equipSchemeUnlockCfg.iDiamondNum > FGlobalPlayerData.Instance.Diamond)
		{
			FPopMsgMgr.Instance.Show(400033, POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(this.OnCheckIsBuyDiamond), FTableMgr.Instance.GetPopMsgStr(154), null, 0);
		}
		else
		{
			FWeaponPlanMgr.Instance.HandleUnLockPlanReq(3);
		}
	}

	private void OnCheckIsBuyDiamond(bool isBuy)
	{
		if (isBuy)
		{
			// Skips the switch if recharge is already current. Otherwise it passes "WeaponPlan" as
			// the state parameter.
			if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
			{
				return;
			}
			FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "WeaponPlan");
		}
	}

	private void SwitchEquipByPlay(int planId)
	{
		if (FWeaponPlanMgr.Instance.CheckHaveMainWeaponByPlanId(planId))
		{
			FWeaponPlanMgr.Instance.SwitchEquipPlay(planId);
		}
		else
		{
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Plan_Main_Weapon_Is_Empty_TipsID), POPMSG_TYPE.OK_NO, string.Empty, new POPMSG_CALLBACK(this.GoToWeaponPlanPanel), null, null, 0, false, null, null);
		}
	}

	private void UpdateWeaponPlanState()
	{
		for (int i = 0; i < this.weaponPlanToggle.Length; i++)
		{
			Transform lockIcon = this.weaponPlanToggle[i].transform.FindChild("Lock");
			if (lockIcon)
			{
				lockIcon.gameObject.SetActive(!FWeaponPlanMgr.Instance.CheckWeaponPlanIsUnLock(i + 1));
			}
		}
	}

	public void GoToWeaponPlanPanel(bool isGo)
	{
		if (!isGo)
		{
			return;
		}
		this.ShowWeaponPlanPanel();
	}

	private void ShowWeaponPlanPanel()
	{
		// Refuses to enter the plan state until FUIWeaponPlanPanel has registered itself in
		// FFrontEndHUD during its Awake.
		if (null == FFrontEndHUD.Instance.weaponPlanPanel)
		{
			FFileLogger.LogError("FUITeamWeaponGroup::OnBtnPlanSet() weaponPlanPanel is null");
			return;
		}
		FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponPlanState), null);
	}

	public void UpdateSelectWeaponPlan()
	{
		int curPlanID = FWeaponPlanMgr.Instance.curPlanID;
		// Plan 0 means no plan is selected, so every toggle is cleared.
		if (curPlanID == 0)
		{
			for (int i = 0; i < this.weaponPlanToggle.Length; i++)
			{
				this.weaponPlanToggle[i].SetToggle(false);
			}
			return;
		}
		// IDs beyond the toggle count are logged and leave the toggles unchanged.
		if (curPlanID > this.weaponPlanToggle.Length)
		{
			FFileLogger.LogError("FUIWeaponPlanGroup::UpdateSelectWeaponPlan() invaild planID：" + curPlanID);
			return;
		}
		for (int j = 0; j < this.weaponPlanToggle.Length; j++)
		{
			this.weaponPlanToggle[j].SetToggle(false);
		}
		// Clears all toggles and then checks one, so exactly one is on; for example, curPlanID 2
		// checks index 1.
		this.weaponPlanToggle[curPlanID - 1].SetToggle(true);
	}
}
