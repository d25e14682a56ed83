// Stand-in for the NGUI infinite-list extension's row: which data entry it shows and which row it is; DeleteItem asks its list to drop that entry.
using UnityEngine;

public class InfiniteItemBehavior : MonoBehaviour
{
	public int itemDataIndex = -1;
	public int itemNumber;
	public InfiniteListPopulator populator;

	public void DeleteItem()
	{
		if (populator != null) populator.DeleteItem(itemDataIndex);
	}
}
