/*
 * Holds one weapon GID in the batch sale list; SetData draws its icon and quality from the weapon
 * detail record, and DeleteItem fires a synchronous event asking for that GID to be removed.
 */
using UnityEngine;

public class FUIStorageBatchSaleSlot : MonoBehaviour
{
	public FUIItem item;
	private int gid = 0; // 道具物品GID
	void Start()
	{
		
	}
	
	public void SetData(int gid)
	{
		// The GID is stored before the early returns, so DeleteItem still reports it when no icon
		// could be drawn.
		this.gid = gid;
		if (item == null)
		{
			return;
		}
		WeaponDetail_TssSdt resourceInfo = FWeaponUtil.Instance.GetWeaponDetail(gid);
		if (resourceInfo == null)
		{
			return;
		}
		item.SetData(resourceInfo.iResId, 0, 0, 0, resourceInfo.bQuality);
	}
	// 配售界面武器单元格删除时调用
	public void DeleteItem()
	{
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_Batch_DeleteItem, gid);//从配售界面将该武器删除
	}
}
