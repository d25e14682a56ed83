/*
 * Lists the weapons chosen for batch sale in a scroll view with their count and summed sale price,
 * and sends them to FBusinessMgr when the player confirms. The selection lives in FWeaponUtil;
 * Show and RefreshShowData re-read it into curList before recomputing the totals. A short cooldown
 * started by each sale makes OnEnsure ignore presses until it runs out. Dispatcher events remove
 * single weapons, or on a storage weapon change hide this panel and reopen the storage select
 * pane.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器批量出售
/// </summary>
public class FUIWeaponBatchSalePanel : MonoBehaviour, IEventListener
{
	public FScrollView scrollListView;
	public UILabel chooseNumLabel;
	public UILabel totalPriceLabel;

	private int chooseNum = 0;
	private List<int> curList = null;
	private int totalPrice = 0;
	private bool isCloseCD = false;
	private float interCloseCDTime = 0f;
	/// <summary>
	/// Overwritten by BeginCloseCD's argument before the cooldown is ever counted.
	/// </summary>
	private float cdCloseTime = 5f;

	private void Awake()
	{
		// Registers with the HUD and starts hidden; events are attached later, in Start.
		FFrontEndHUD.Instance.weaponBatchSalePanel = this;
		gameObject.SetActive(false);
	}
	private void Start()
	{
		AttachEvent();
	}

	private void Update()
	{
		if (isCloseCD)
		{
			// Accumulates RealTime.deltaTime until cdCloseTime is reached, then clears the flag so
			// OnEnsure responds again.
			interCloseCDTime += RealTime.deltaTime;
			if (interCloseCDTime >= cdCloseTime)
			{
				isCloseCD = false;
				interCloseCDTime = 0f;
			}
		}
	}

	private void BeginCloseCD(float cdTime)
	{
		isCloseCD = true;
		interCloseCDTime = 0f;
		cdCloseTime = cdTime;
	}

	private void StopCloseCD()
	{
		isCloseCD = false;
		interCloseCDTime = 0f;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		StopCloseCD();
		// Lets the select pane update its view of the batch selection once this panel closes.
		if (null != FFrontEndHUD.Instance._uiStorageSelectPane)
		{
			FFrontEndHUD.Instance._uiStorageSelectPane.RefreshWeaponBatchSale();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		StopCloseCD();
		BuildData();
		RefreshNumAndPrice();
	}

	private void BuildData()
	{
		curList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();

		// A null selection binds an empty list.
		if (null == curList)
		{
			if (null != scrollListView)
			{
				scrollListView.BindDataSource(0, UpdateItemByIndex, 0);
			}
		}
		else
		{
			if (null != scrollListView)
			{
				scrollListView.BindDataSource(curList.Count, UpdateItemByIndex, 0);
			}
		}
	}

	private void UpdateItemByIndex(Transform item, int dataIndex)
	{
		// Skips indexes past the end of a list that shrank after binding.
		if (null == curList || dataIndex >= curList.Count)
		{
			return;
		}

		FUIStorageBatchSaleSlot slot = item.GetComponent<FUIStorageBatchSaleSlot>();
		if (null != slot)
		{
			slot.SetData(curList[dataIndex]);
		}
	}

	private void RefreshNumAndPrice()
	{
		totalPrice = 0;
		chooseNum = 0;
		if (null == curList || curList.Count <= 0)
		{
			totalPrice = 0;
			chooseNum = 0;
		}
		else
		{
			// Every listed weapon counts toward chooseNum, but one whose detail is missing or
			// whose GetWeaponSalePrice returns false adds nothing to the price.
			chooseNum = curList.Count;
			for (int i = 0; i < curList.Count; i++)
			{
				WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(curList[i]);
				if (null == weaponDetail)
				{
					continue;
				}
				int materialValue = 0;
				if (FWeaponUtil.Instance.GetWeaponSalePrice(weaponDetail, out materialValue))
				{
					totalPrice += materialValue;
				}
			}
		}

		if (chooseNumLabel)
		{
			chooseNumLabel.text = chooseNum.ToString();
		}

		if (totalPriceLabel)
		{
			totalPriceLabel.text = totalPrice.ToString();
		}
	}

	public void RefreshShowData()
	{
		if (null == scrollListView)
		{
			return;
		}

		// Re-reads the list because deletions happen in FWeaponUtil, then redraws the visible rows
		// with the new count.
		curList = FWeaponUtil.Instance.GetSelectedBatchWeaponList();

		if (null == curList)
		{
			scrollListView.RefreshCurrent(0);
		}
		else
		{
			scrollListView.RefreshCurrent(curList.Count);
		}

		RefreshNumAndPrice();
	}

	public void DeleteItem(int gid)
	{
		FWeaponUtil.Instance.DelSingleBatchWeapon(gid);
		RefreshShowData();
	}

	/// <summary>
	/// Ignores presses during the cooldown and shows a tip for an empty selection. When a selected
	/// weapon has the up-quality increase type, it asks for confirmation first, and only a positive
	/// answer in ConfirmWithUpLvWeapon leads to the sale.
	/// </summary>
	public void OnEnsure()
	{
		if (isCloseCD)
		{
			return;
		}
		if (null == curList || curList.Count <= 0)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700357), 2, 0, 0);
			return;
		}

		if (FWeaponUtil.Instance.IsBatchWeaponWithUpQuality((uint)IncreaseType.INCREASETYPE_UPQUALITY))
		{
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700283), POPMSG_TYPE.OK_NO,
				string.Empty, ConfirmWithUpLvWeapon, null, null);
		}
		else
		{
			EnsureSale();
		}
	}

	private void ConfirmWithUpLvWeapon(bool confirm)
	{
		if (confirm)
		{
			EnsureSale();
		}
	}

	private void EnsureSale()
	{
		// Starts a two-second cooldown before sending, so repeated presses within that window send
		// nothing.
		BeginCloseCD(2.0f);
		FBusinessMgr.Instance.SoldWeapons(curList);
	}

	#region Event
	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_Batch_DeleteItem);
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_Batch_DeleteItem);
	}

	void OnDestroy()
	{
		DetachEvent();
	}

	public int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public bool OnFireEvent(uint key, object param1, object param2)
	{
		// Events are ignored while the panel is hidden, and every path returns false.
		if (!gameObject.activeSelf)
			return false;

		if (key == LobbyUIEventDefs.Lobby_Storage_Weapon_Change)
		{
			//切换到批量出售选择个界面
			gameObject.SetActive(false);

			FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
			if (	curState is FFEStorageSelectState
				&&	null != FFrontEndHUD.Instance._uiStorageSelectPane
				)
			{
				FFrontEndHUD.Instance._uiStorageSelectPane.ShowPanel();
			}
		}
		else if (key == GameLogicEventDefs.EVENT_Batch_DeleteItem)
		{
			// param1 must hold the weapon gid boxed as an int for this cast.
			DeleteItem((int)param1);
		}
		return false;
	}
	#endregion
}
