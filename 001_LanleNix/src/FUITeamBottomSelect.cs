/*
 * Manages a row of team slot buttons. Clicks go to whichever info panel is assigned, while the
 * update methods push team, expedition or friend data into each slot by index. ResetSlotList makes
 * slot 0 the main role, slots 1 to 3 taken lansquenets or empty, and slot 4 the vehicle. In
 * expedition mode, a click on slot 4 opens the hired-friend flow instead of selecting it.
 */
using UnityEngine;


public class FUITeamBottomSelect : MonoBehaviour 
{
	/// <summary>
	/// 队伍槽位
	/// </summary>
	[Tooltip("队伍槽位")]
	public FUITeamBottomSlot[] ItemList;

	public FUITeamInfoPanel infopanel;

	public FUIFriendInfoPanel Friendinfopanel;

	public GameObject btnBench;

    private void OnEnable()
    {
        // The bench button starts hidden whenever the row is enabled, and a missing reference is
        // skipped.
        if (btnBench) btnBench.SetActive(false);
    }

    // Use this for initialization
    void Start () 
	{
		for (int i = 0; i < ItemList.Length; i++) 
		{
			UIEventListener.Get(ItemList [i].gameObject).onClick = OnClickItemObject;
		}
	}

	void OnClickItemObject(GameObject object1)
	{
		for (int i = 0; i < ItemList.Length; i++) 
		{
			// Slots are matched by GameObject name, so with duplicate names every matching slot is
			// selected in turn. infopanel takes priority over Friendinfopanel.
			if (object1.name == ItemList [i].name) 
			{
				if (infopanel != null)
				{
					// In expedition mode, the fifth slot does not select anything and starts the
					// hired-friend flow instead.
					if (i == 4 && FGlobalMiscData.Instance.IsExpeditionMode())
					{
						SelectEpdtFriendSlot();
					}
					else
					{
						infopanel.SelectSlotBySlot(ItemList [i]);
					}
				}
				else if (Friendinfopanel != null)
				{
					Friendinfopanel.SelectSlotBySlot(ItemList [i]);
				}
			}
		}
	}

    public void SelectIndex(int index)
    {
        if (index < 0 || index >= ItemList.Length) return;
        // Turning the slot's toggle on selects it, and then the slot's upgrade hint is hidden.
        var toggle = ItemList[index].GetComponent<UIToggle>();
        toggle.value = true;
        if (ItemList[index] && ItemList[index].UpgradeHotPoint)
        ItemList[index].UpgradeHotPoint.gameObject.SetActive(false);
    }

	public void UpdateList()
	{
		if (FGlobalMiscData.Instance.IsExpeditionMode())
		{
			for (int i = 0; i < ItemList.Length; i++)
			{
				ItemList[i].UpdateInfoInExpedition(i);
			}
		}
		else
		{
			for (int i = 0; i < ItemList.Length; i++)
			{
				ItemList[i].UpdateInfo(i);
			}
		}
	}

	public void UpdateFriendList()
	{
		for (int i = 0; i < ItemList.Length; i++)
		{
			ItemList[i].UpdateFriendInfo(i);
		}
	}

	/// <summary>
	/// 重置网格中所有slot的信息
	/// </summary>
	public void ResetSlotList()
	{
	    // Needs at least five slots because indexes 0 to 4 are addressed directly below.
	    if (ItemList.Length < 5)
	    {
            FDebug.LogError("UITeamInfoPanel  UpdateTeamSlotInfo ItemList.Length < 5");
	        return;
	    }

        for (int i = 0; i < ItemList.Length; i++)
        {
            if (ItemList[i])
            {
                ItemList[i].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE;
                ItemList[i].TeammateGID = 0;
            }
        }

        if (ItemList[0])
        {
            ItemList[0].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_MAIN;
            ItemList[0].TeammateGID = StorageModule.Instance.GetMainRoleGID();
            ItemList[0].TeamIndex = 0;
            ItemList[0].UpdateTeammateCanUpgrade();
        }

	    var mTaken = StorageModule.Instance.GetLansquenetTaken();

        // Lansquenets fill slots 1 to 3 in order. With 2 taken, slots 1 and 2 are filled; with 5
        // taken, the loop breaks at i = 3, after fetching a gid it does not use.
        for (int i = 0; i < mTaken.Count; i++)
        {
            var gid = StorageModule.Instance.GetActiveLanquenetGIdByIndex(i);
            if (i + 1 > 3)
            {
                break;
            }
            if (ItemList[i + 1])
            {
                ItemList[i + 1].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_LANSQUENET;
                ItemList[i + 1].TeammateGID = gid;
                ItemList[i + 1].TeamIndex = i + 1;
                ItemList[i + 1].UpdateTeammateCanUpgrade();
            }
        }

        //为取得佣兵的队长栏设置 默认无 值
        for (int i = 1; i <= 3 - mTaken.Count; i++)
        {
            if (ItemList[mTaken.Count + i])
            {
                ItemList[mTaken.Count + i].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_NONE;
                ItemList[mTaken.Count + i].TeammateGID = 0;
                ItemList[mTaken.Count + i].TeamIndex = mTaken.Count + i;
                ItemList[mTaken.Count + i].UpdateTeammateCanUpgrade();
            }
        }

	    // Slot 4 is set as the vehicle slot, and its TeammateGID stays at the 0 set by the first
	    // loop.
	    if (ItemList[4])
	    {
	        ItemList[4].SlotType = FUITeamBottomSlot.EUITeamSlotType.EUITST_VEHICLE;
            ItemList[4].TeamIndex = 4;
	    }
	}

	void SelectEpdtFriendSlot()
	{
		// With gid 0 the hire-friend state opens. Otherwise the gid becomes the friend being
		// viewed, and ReqFriendOperation is called for it with code 7.
		FEpdtHireFriend hireFriend = FGameRoot.Instance.expeditionMgr.hireFriend;
		if (hireFriend.gid == 0)
		{
			FFEStateManager.Instance.ReplaceState(typeof(FFEHireFriendState));
		}
		else
		{
			FFriendSysManager.Instance.nowViewFriendId = hireFriend.gid;
			FFriendSysManager.Instance.ReqFriendOperation(string.Empty, hireFriend.gid, 7);
		}
	}
}
