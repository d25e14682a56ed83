// Stand-in for the NGUI infinite-list extension's populator: rows made from a row prefab under a table, each filled by the bound callback with its data index.
using System.Collections.Generic;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
	public delegate void ItemCallback(Transform item, int dataIndex);
	public delegate void DeleteCallback(int dataIndex);

	// The row prefab; it should carry an InfiniteItemBehavior.
	public GameObject itemPrefab;
	public UITable table;

	public DeleteCallback _ProcessDeleteItem;

	ItemCallback mCallback;
	int mDataCount;
	readonly List<InfiniteItemBehavior> mItems = new List<InfiniteItemBehavior>();

	// One row per data entry, numbered in order; the callback fills each.
	public void BindDataSource(int dataCount, ItemCallback callback)
	{
		mCallback = callback;
		mDataCount = dataCount;
		Refresh();
	}

	// The data grew (or shrank) to newCount entries; every row is filled again.
	public void AddItemData(int newCount)
	{
		mDataCount = newCount;
		Refresh();
	}

	// Called by a row: the owner drops the entry, then the rows are filled again one fewer.
	public void DeleteItem(int dataIndex)
	{
		if (dataIndex < 0 || dataIndex >= mDataCount) return;
		if (_ProcessDeleteItem != null) _ProcessDeleteItem(dataIndex);
		mDataCount--;
		Refresh();
	}

	void Refresh()
	{
		GameObject parent = table != null ? table.gameObject : gameObject;
		while (mItems.Count < mDataCount && itemPrefab != null)
		{
			GameObject go = NGUITools.AddChild(parent, itemPrefab);
			InfiniteItemBehavior item = go.GetComponent<InfiniteItemBehavior>();
			if (item == null) item = go.AddComponent<InfiniteItemBehavior>();
			item.populator = this;
			mItems.Add(item);
		}
		for (int i = 0; i < mItems.Count; i++)
		{
			bool used = i < mDataCount;
			mItems[i].gameObject.SetActive(used);
			mItems[i].itemNumber = i;
			mItems[i].itemDataIndex = used ? i : -1;
			if (used && mCallback != null) mCallback(mItems[i].transform, i);
		}
		if (table != null) table.Reposition();
	}
}
