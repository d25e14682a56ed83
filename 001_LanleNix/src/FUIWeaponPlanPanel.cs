/*
 * Lists every weapon plan in a scroll view, one FUIWeaponPlanItem per plan ID. Awake registers the
 * panel with FFrontEndHUD and widens the scroll clip. OnEnable sets the header's back button,
 * reloads the plan IDs and rebinds the list. When the team info changes, the panel leaves its
 * state and shows a success tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FUIWeaponPlanPanel : MonoBehaviour, IEventListener
{
	public FScrollView weaponPlanScrollView;

	private List<int> planIDlist;

	private void Awake()
	{
		// FUIWeaponPlanGroup checks this reference before it enters the plan state.
		FFrontEndHUD.Instance.weaponPlanPanel = this;
		Vector4 baseClipRegion = this.weaponPlanScrollView.panel.baseClipRegion;
		// In NGUI, baseClipRegion.z is the clip width, so the width grows by twice offsetW, once
		// in Awake.
		baseClipRegion.z += FLayoutConst.offsetW * 2f;
		this.weaponPlanScrollView.panel.baseClipRegion = baseClipRegion;
	}

	public void OnEnable()
	{
		this.AttachEvent();
		if (FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetData(new FLeftTopPanel.ReturnCcall(this.BtnPreClicked), FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Weapon_Plan_Tips_Id), null);
		}
		// UpdateWeaponPlanItem indexes this snapshot, so the list is rebound on every enable with
		// the current count.
		this.planIDlist = FWeaponPlanMgr.Instance.GetPlanList();
		this.weaponPlanScrollView.BindDataSource(this.planIDlist.Count, new FListView.UpdateItemByIndex(this.UpdateWeaponPlanItem), 0);
	}

	public void OnDisable()
	{
		this.DetachEvent();
	}

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
	}

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		if (key == LobbyUIEventDefs.Lobby_PlayTeamInfo_Change)
		{
			// Exits the state and then shows the tip; other keys are ignored.
			FFEStateManager.Instance.ExitState(null, null);
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Equip_Eapon_Success_Tips_Id), 2f, 0f, 0f);
		}
		return false;
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public void BtnPreClicked()
	{
		FFEStateManager.Instance.ExitState(null, null);
	}

	public void UpdateWeaponPlanItem(Transform tran, int index)
	{
		FUIWeaponPlanItem planItem = tran.gameObject.GetComponent<FUIWeaponPlanItem>();
		if (planItem != null)
		{
			planItem.SetPlanConfigItem(this.planIDlist[index]);
		}
	}
}
