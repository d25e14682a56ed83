/*
 * Keeps a long NGUI scroll list of mixed item prefabs running with only the items near the visible
 * panel instantiated, recycling the rest. BindDataSource validates setup, records the panel edges
 * and fills the list from a start index. Afterwards, each frame, Update runs the vertical or
 * horizontal check. That check adds at most one item at an edge where a gap has opened and parks
 * at most one item that has drifted more than a panel length away. itemList holds the live items
 * in ascending data index, and dicItemCache pools parked items per prefab key under an inactive
 * root.
 */
using UnityEngine;
using System.Collections.Generic;

public class FMultiTierScrollView : MonoBehaviour
{
	#region parameters
	public delegate void UpdateItemByIndex(Transform item, int index);
	/// <summary>
	/// Maps a data index to the key of the prefab that should display it; the key chooses both the
	/// pool bucket and the prefab to instantiate.
	/// </summary>
	public delegate int UpdateItemKeyByIndex(int index);
	public delegate void CheckScroll();

	/// <summary>
	/// Inspector entry pairing a prefab with the key GetKeyCall returns for it; CheckComponent
	/// requires the keys to be unique and each prefab to carry a UIWidget.
	/// </summary>
	[System.Serializable]
	public class FItemPrefab
	{
		public Transform prefab;
		public int key;
		
		public FItemPrefab()
		{
		}
	}

	/// <summary>
	/// One row, live or pooled: its instance, the widget used for sizes and edges, the prefab key
	/// that picks its pool bucket, and the data index it currently shows.
	/// </summary>
	public class FItem
	{
		public Transform tran;
		public UIWidget widget;
		public int key;
		public int index;

		public FItem() { }
		~FItem()
		{
			widget = null;
			tran = null;
		}

		/// <summary>
		/// Reads through to widget, so it only works once GetItem has assigned the widget.
		/// </summary>
		public Vector3[] worldCorners
		{
			get { return widget.worldCorners; }
		}
	}

	public FItemPrefab[] itemPrefabs;
	
	public UIPanel panel;
	public UIScrollView scrollView;

	//info
	private UpdateItemByIndex SetDataCall = null ;
	private UpdateItemKeyByIndex GetKeyCall = null;
	private CheckScroll CheckScrollCall = null;

	/// <summary>
	/// Live items in ascending data index: [0] is the top or left item and the last entry is the
	/// bottom or right item.
	/// </summary>
	private List<FItem> itemList = new List<FItem>();
	/// <summary>
	/// One pool bucket per prefab key, created in Init; items whose key has no bucket are not
	/// pooled when removed.
	/// </summary>
	private Dictionary<int, List<FItem>> dicItemCache = new Dictionary<int, List<FItem>>();

	/// <summary>
	/// Top edge (vertical) or left edge (horizontal) of the first item in scroll view local space,
	/// set in RefreshSizeInfo.
	/// </summary>
	private Vector3 itemStartLocalPosition = Vector3.zero;
	/// <summary>
	/// x holds the panel height for vertical lists and y holds the panel width for horizontal
	/// lists.
	/// </summary>
	private Vector2 panelSize = new Vector2();
	private Vector4 panelBorder = new Vector4();//top,bottom,left,right,
	/// <summary>
	/// Captured by RefreshSizeInfo so Reset and Clear can put the scroll back to its starting
	/// offset.
	/// </summary>
	private Vector2 baseClipOffset;
	private Vector3 baseSVPosition;
	private bool isInit = false;
	/// <summary>
	/// Number of data rows; AddBottomItem and AddRightItem refuse any index at or past it.
	/// </summary>
	private int itemCount = 0;

	//cache info
	private GameObject cacheRoot = null;
	//for localcorners
	private GameObject widgetGo = null;
	/// <summary>
	/// Besides supplying a panel-sized widget, widgetGo's active state acts as a flag while a list
	/// is built: it stays active only while the panel has not yet been filled.
	/// </summary>
	private UIWidget widget = null;

	/// <summary>
	/// When false, Update stops adding and recycling items, while the items already placed stay
	/// where they are.
	/// </summary>
	private bool enableUpdate = true;
	public bool EnableUpdate
	{
		get { return enableUpdate; }
		set { enableUpdate = value; }
	}

	public bool IsInit
	{
		get { return isInit; }
	} 
	#endregion

	#region enter and exit
	/// <summary>
	/// This only creates the helper objects when scrollView is already assigned; Init calls
	/// CreateCommon again to cover the case where it is not.
	/// </summary>
	void Awake()
	{
		CreateCommon();
	}

	void OnDestroy()
	{
		// Pooled items are children of cacheRoot, so destroying cacheRoot below also destroys
		// them.
		itemList.Clear();
		dicItemCache.Clear();
		panel = null;
		scrollView = null;
		itemPrefabs = null;
		SetDataCall = null;
		GetKeyCall = null;
		CheckScrollCall = null;
		widget = null;
		if (cacheRoot != null)
		{
			GameObject.Destroy(cacheRoot);
		}
		if (widgetGo != null)
		{
			GameObject.Destroy(widgetGo);
		}
	} 
	#endregion

	#region main
	void Update()
	{
		//check item and scrollview
		if (enableUpdate && itemList.Count > 0 && CheckScrollCall != null)
		{
			CheckScrollCall();
		}
	}

	/// <summary>
	/// Corner indices follow NGUI order: 0 bottom-left, 1 top-left, 2 top-right, 3 bottom-right.
	/// </summary>
	private void CheckVerticalScroll()
	{
		FItem topItem = itemList[0];
		FItem bottomItem = itemList[itemList.Count - 1];

		Vector3[] topCorners = topItem.worldCorners;
		Vector3[] bottomCorners = bottomItem.worldCorners;

		// A top item whose top edge is below the panel top leaves a gap, so one item is prepended.
		// Otherwise, a bottom item whose bottom edge is above the panel bottom causes one item to
		// be appended.
		if (topCorners[1].y < panelBorder.x) 
		{
			// A successful add turns restrictWithinPanel off so the view does not spring back
			// while more rows exist; a failed add at index -1 or itemCount turns it back on at the
			// list's end.
			scrollView.restrictWithinPanel = !AddTopItem(topItem, topItem.index - 1, itemStartLocalPosition);
		}
		else if (bottomCorners[0].y > panelBorder.y)
		{
			scrollView.restrictWithinPanel = !AddBottomItem(bottomItem, bottomItem.index + 1, itemStartLocalPosition);       
		}

		// An item is parked only when it lies fully outside the panel and the remaining span still
		// exceeds panelSize.x. For example, with a panel height of 400, the bottom item goes once
		// the distance from the top item's top to the bottom item's top is over 400.
		if(bottomCorners[1].y < panelBorder.y)
		{
			if (topCorners[1].y - bottomCorners[1].y > panelSize.x)
			{
				RemoveItem(bottomItem);
			}
		}
		else if(topCorners[0].y > panelBorder.x)
		{
			if (topCorners[0].y - bottomCorners[0].y > panelSize.x)
			{
				RemoveItem(topItem);
			}
		}
	}   

	private void CheckHorizontalScroll()
	{
		FItem leftItem = itemList[0];
		FItem rightItem = itemList[itemList.Count - 1];

		Vector3[] leftCorners = leftItem.worldCorners;
		Vector3[] rightCorners = rightItem.worldCorners;

		// The same logic mirrored on x: a gap at the left prepends, a gap at the right appends,
		// and an item fully past an edge is parked once the span exceeds panelSize.y.
		if (leftCorners[0].x > panelBorder.z)
		{
			scrollView.restrictWithinPanel = !AddLeftItem(leftItem, leftItem.index - 1, itemStartLocalPosition);
		}
		else if (rightCorners[2].x < panelBorder.w)
		{
			scrollView.restrictWithinPanel = !AddRightItem(rightItem, rightItem.index + 1, itemStartLocalPosition);       
		}

		if (rightCorners[0].x > panelBorder.w)
		{
			if (rightCorners[0].x - leftCorners[0].x > panelSize.y)
			{
				RemoveItem(rightItem);
			}
		}
		else if (leftCorners[2].x < panelBorder.z)
		{
			if (rightCorners[2].x - leftCorners[2].x > panelSize.y)
			{
				RemoveItem(leftItem);
			}
		}   
	}
	#endregion

	#region init
	/// <summary>
	/// Returns false at the first problem. Each pair of prefab entries is compared, so any repeated
	/// key fails, and every prefab needs a UIWidget because GetItem relies on one.
	/// </summary>
	bool CheckComponent()
	{
		if(itemPrefabs == null || itemPrefabs.Length <= 0)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the itemPrefabs is null!");
			return false;
		}
		if (panel == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the panel is null!");
			return false;
		}
		if (scrollView == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the scrollView is null!");
			return false;
		}
		if (scrollView.movement != UIScrollView.Movement.Vertical
			&& scrollView.movement != UIScrollView.Movement.Horizontal)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the movement of scrollView must be vertical or horizontal");
			return false;
		}
		for (int i = 0; i < itemPrefabs.Length; ++i)
		{
			for (int j = 0; j < itemPrefabs.Length; ++j)
			{
				if (i != j)
				{
					if (itemPrefabs[i].key == itemPrefabs[j].key)
					{
						FDebug.LogError("FMultiTierScrollView.BindDataSource the itemPrefabs have same key!");
						return false;
					}
				}
				if (itemPrefabs[i].prefab.GetComponent<UIWidget>() == null)
				{
					FDebug.LogError("FMultiTierScrollView.BindDataSource the prefab need UIWidget!");
					return false;
				}
			}
		}
		return true;
	}

	void Init()
	{
		itemList.Clear();
		dicItemCache.Clear();
		for (int i = 0; i < itemPrefabs.Length; ++i )
		{
			// A bucket exists only for configured keys, which is what the ContainsKey checks in
			// RemoveItem and ResetItemList test.
			dicItemCache.Add(itemPrefabs[i].key, new List<FItem>());
		}

		CreateCommon();

		// Destroys every existing child of the scroll view and of the pool before the first fill.
		ClearChildItem();
		itemCount = 0;
		RefreshSizeInfo();   
	}

	/// <summary>
	/// cacheRoot is an inactive sibling of the scroll view, so parking an item under it hides the
	/// item. widgetGo is an inactive child sized to the panel.
	/// </summary>
	void CreateCommon()
	{
		if (scrollView != null)
		{
			if (cacheRoot == null)
			{
				cacheRoot = new GameObject();
				cacheRoot.name = "CacheRoot";
				cacheRoot.transform.parent = scrollView.transform.parent;
				cacheRoot.transform.localRotation = Quaternion.identity;
				cacheRoot.transform.localScale = Vector3.one;
				cacheRoot.transform.localPosition = new Vector3(3000, 3000);
				cacheRoot.SetActive(false);
			}

			if (widgetGo == null)
			{
				widgetGo = new GameObject();
				widgetGo.name = "widget";
				widgetGo.transform.parent = scrollView.transform;
				widgetGo.transform.localRotation = Quaternion.identity;
				widgetGo.transform.localScale = Vector3.one;
				widgetGo.transform.position = scrollView.transform.position;
				widget = widgetGo.AddComponent<UIWidget>();
				widgetGo.SetActive(false);
			}
		}
	}
	#endregion

	#region reset
	void ClearChildItem()
	{
		// Moves widgetGo out of the scroll view for the duration of RemoveAllChild so it is not
		// destroyed with the items.
		widgetGo.transform.parent = cacheRoot.transform.parent;
		RemoveAllChild(scrollView.transform);
		RemoveAllChild(cacheRoot.transform);
		widgetGo.transform.parent = scrollView.transform;//for widgetRoot
	}

	/// <summary>
	/// Public so callers can re-read the panel geometry after the panel is resized or moved; the
	/// borders are world-space values.
	/// </summary>
	public void RefreshSizeInfo()
	{
		baseClipOffset = panel.clipOffset;
		baseSVPosition = scrollView.transform.localPosition;

		if (cacheRoot == null)
		{
			FFileLogger.LogError("The cacheRoot in scrollview is null!");
		}
		if(widgetGo == null || widget == null)
		{
			FFileLogger.LogError("The widget in scrollview is null!");
		}

		if (scrollView.movement == UIScrollView.Movement.Vertical)
		{
			panelBorder.x = panel.worldCorners[1].y;
			panelBorder.y = panel.worldCorners[0].y;
			panelSize.x = panelBorder.x - panelBorder.y;
			// Half the panel height puts the first item's top edge at the panel top when the
			// scroll view origin sits at the panel centre; the horizontal case likewise uses minus
			// half the width for the left edge.
			itemStartLocalPosition.y = panel.height * 0.5f;
			CheckScrollCall = CheckVerticalScroll;
		}
		else if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			panelBorder.z = panel.worldCorners[0].x;
			panelBorder.w = panel.worldCorners[2].x;
			panelSize.y = panelBorder.w - panelBorder.z;
			itemStartLocalPosition.x = -panel.width * 0.5f;
			CheckScrollCall = CheckHorizontalScroll;
		}

		if (widget != null)
		{
			widget.width = (int)panel.width;
			widget.height = (int)panel.height;
		}
		widgetGo.SetActive(false);
	}
	/// <summary>
	/// Parks all live items and restores the scroll position captured in RefreshSizeInfo; itemCount
	/// becomes 0, so callers must set it again before refilling.
	/// </summary>
	public void Reset()
	{
		if (!isInit)
			return;

		ResetItemList();

		itemCount = 0;

		if (panel)
		{
			panel.clipOffset = baseClipOffset;
		}
		scrollView.transform.localPosition = baseSVPosition;
		scrollView.restrictWithinPanel = true;
	}

	/// <summary>
	/// Returns every live item to its pool bucket and empties itemList; the instances are kept for
	/// reuse.
	/// </summary>
	private void ResetItemList()
	{
		FItem item = null;
		for (int i = 0; i < itemList.Count; ++i )
		{
			item = itemList[i];
			if (item != null)
			{
				item.tran.parent = cacheRoot.transform;

				if(dicItemCache.ContainsKey(item.key))
				{
					dicItemCache[item.key].Add(item);
				}
			}
		}
		itemList.Clear();
	}
	#endregion 

	#region common method
	private void RemoveAllChild(Transform parent)
	{
		if (parent == null)
			return;
		int count = parent.childCount;
		// Iterates backwards so that indexes stay valid while children are taken out.
		for (int i = count - 1; i >= 0; --i)
		{
			Transform child = parent.GetChild(i);
			if (child != null)
			{
                GameObject.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Activates the instance and forces unit scale, because placement adds local corner offsets
	/// that assume unscaled items.
	/// </summary>
	private Transform LoadPrefab(Transform prefab)
	{
		if(prefab != null)
		{
			Transform tr = GameObject.Instantiate(prefab);
			if (tr != null)
			{
				tr.parent = scrollView.transform;
				tr.name = "Item";
				tr.localScale = Vector3.one;
				tr.gameObject.SetActive(true);
                return tr;
			}               
		}
		return null;
	}

	/// <summary>
	/// Returns false before index 0 or without a fill callback. The item is filled before it is
	/// positioned, so a height changed by SetDataCall is used for placement.
	/// </summary>
	private bool AddTopItem(FItem refItem, int index, Vector3 startPos)
	{
		if (SetDataCall == null || index < 0)
			return false;
		FItem item = GetItem(index);
		if (item == null)
			return false;
		itemList.Insert(0, item);
		SetDataCall(item.tran, index);
		Vector3 pos = startPos;
		if (refItem != null)
		{
			pos = refItem.tran.localPosition;
			// Moves pos to the reference item's top edge. The next line then lifts the new item so
			// its bottom edge lands there: for a height of 100 and pivot y 0.5, the pivot sits 50
			// above that edge.
			pos.y += refItem.widget.localCorners[1].y;
		}
		pos.y += item.widget.pivotOffset.y * item.widget.height;
		item.tran.localPosition = pos;
		return true;
	}

	/// <summary>
	/// Mirror of AddTopItem downward. With no reference item, the top edge goes at startPos; with
	/// one, it goes at the reference item's bottom edge. For example, a height of 80 with pivot y 1
	/// puts the pivot exactly on that edge.
	/// </summary>
	private bool AddBottomItem(FItem refItem, int index, Vector3 startPos)
	{
		if (SetDataCall == null || index >= itemCount)
			return false;
		FItem item = GetItem(index);
		if (item == null)
			return false;
		itemList.Add(item);
		SetDataCall(item.tran, index);
		Vector3 pos = startPos;
		if (refItem != null)
		{
			pos = refItem.tran.localPosition;
			pos.y += refItem.widget.localCorners[0].y;
		}
		pos.y -= (1.0f - item.widget.pivotOffset.y) * item.widget.height;
		item.tran.localPosition = pos;
		return true;
	}

	/// <summary>
	/// Places the new item so its right edge touches the reference item's left edge, or so it ends
	/// at startPos when there is no reference item.
	/// </summary>
	private bool AddLeftItem(FItem refItem, int index, Vector3 startPos)
	{
		if (SetDataCall == null || index < 0)
			return false;
		FItem item = GetItem(index);
		if (item == null)
			return false;
		itemList.Insert(0, item);
		SetDataCall(item.tran, index);
		Vector3 pos = startPos;
		if (refItem != null)
		{
			pos = refItem.tran.localPosition;
			pos.x += refItem.widget.localCorners[0].x;
		}
		pos.x -= (1.0f - item.widget.pivotOffset.x) * item.widget.width;
		item.tran.localPosition = pos;
		return true;
	}

	private bool AddRightItem(FItem refItem, int index, Vector3 startPos)
	{
		if (SetDataCall == null || index >= itemCount)
			return false;
		FItem item = GetItem(index);
		if (item == null)
			return false;
		itemList.Add(item);
		SetDataCall(item.tran, index);
		Vector3 pos = startPos;
		if (refItem != null)
		{
            // Only x is copied from the reference item, so y always comes from startPos; the new
            // item's left edge is then set at the reference item's right edge.
            pos.x = refItem.tran.localPosition.x;
			pos.x += refItem.widget.localCorners[2].x;
		}
		pos.x += item.widget.pivotOffset.x * item.widget.width;
		item.tran.localPosition = pos;
		return true;
	}

	/// <summary>
	/// Parks an item under cacheRoot, which hides it, and queues it for reuse under its key.
	/// </summary>
	private void RemoveItem(FItem item)
	{
		if (item != null)
		{
			item.tran.parent = cacheRoot.transform;
			itemList.Remove(item);
			if (dicItemCache.ContainsKey(item.key))
			{
				dicItemCache[item.key].Add(item);
			}
		}
	}

	/// <summary>
	/// Takes the oldest pooled item for the index's key, or instantiates that key's prefab. Returns
	/// null when there is no key callback, when no prefab matches the key, or when the instance
	/// lacks a UIWidget.
	/// </summary>
	private FItem GetItem(int index)
	{
		if (GetKeyCall != null)
		{
			int key = GetKeyCall(index);
			FItem item = null;
			//get from cache
            if (dicItemCache.ContainsKey(key) && dicItemCache[key].Count > 0)
			{
				item = dicItemCache[key][0];
				dicItemCache[key].RemoveAt(0);
			}

            //create new
			if (item == null)
			{
				item = new FItem();
			}
			//load prefab
			if (item.tran == null)
			{
				Transform prefab = null;
				for(int i = 0; i < itemPrefabs.Length; ++i)
				{
					if(itemPrefabs[i].key == key)
					{
						prefab = itemPrefabs[i].prefab;
						break;
					}
				}

				item.tran = LoadPrefab(prefab);
				if (item.tran == null)
					return null;
			}

			if (item.tran != null)
			{
				item.widget = item.tran.GetComponent<UIWidget>();
				if (item.widget == null)
					return null;
				item.key = key;
				item.index = index;
				// Reparenting out of cacheRoot makes a pooled item visible again.
				item.tran.parent = scrollView.transform;
			}
			
			return item;
		}
		return null;
	}
	#endregion

	#region outer method
	/// <summary>
	/// Destroys every instance and marks the view uninitialised, so the next BindDataSource runs
	/// the full check and Init again.
	/// </summary>
	public void Clear()
	{
		ClearItems();
        if (isInit)
        {
            if (panel)
            {
                panel.clipOffset = baseClipOffset;
            }
            scrollView.transform.localPosition = baseSVPosition;
            scrollView.restrictWithinPanel = true;
        }
        isInit = false;
	}

	public void ClearItems()
	{
		itemList.Clear();
		List<int> keys = new List<int>(dicItemCache.Keys);
		for (int i = 0; i < keys.Count; ++i)
		{
			dicItemCache[keys[i]].Clear();
		}
		ClearChildItem();
	}

	/// <summary>
	/// Rebinds data to a changed count while keeping the first visible row where it is, where
	/// possible.
	/// </summary>
	public void RefreshCurrent(int count)
	{
		if (!isInit)
		{
			FDebug.LogError("The scrollview is not initialize.");
			return;
		}

		// A full rebuild from index 0 happens when nothing was bound or the last visible index no
		// longer exists. For example, if rows 8 to 12 are shown and count drops to 10, the list
		// restarts at the top.
		if (itemCount <= 0 || (itemList.Count > 0 && itemList[itemList.Count - 1].index >= count))
		{
			scrollView.Press(true);
			Reset();            
			this.itemCount = count;
			if (scrollView.movement == UIScrollView.Movement.Vertical)
			{
				InitVerticalList(0);
			}
			else if (scrollView.movement == UIScrollView.Movement.Horizontal)
			{
				InitHorizontalList(0);
			}
			return;
		}
        
		this.itemCount = count;

        int beginIndex = 0;
        Vector3 beginPos = Vector3.zero;
        if (itemList.Count > 0)
		{
			beginIndex = itemList[0].index;
			beginPos = itemList[0].tran.localPosition;

			if (scrollView.movement == UIScrollView.Movement.Vertical)
			{
				// Converts the first item's pivot position to its top edge (left edge for
				// horizontal), which is the form RefreshVerticalList expects as its base.
				beginPos.y += (1.0f - itemList[0].widget.pivotOffset.y) * itemList[0].widget.height;
			}
			else if (scrollView.movement == UIScrollView.Movement.Horizontal)
			{
				beginPos.x -= itemList[0].widget.pivotOffset.x * itemList[0].widget.width;
			}
		}

		ResetItemList();

		if (scrollView.movement == UIScrollView.Movement.Vertical)
		{
			RefreshVerticalList(beginIndex, beginPos);
		}
		else if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			RefreshHorizontalList(beginIndex, beginPos);
		}
	}

    /// <summary>
    /// Moves the scroll view transform by offset and shifts clipOffset by the opposite amount; for
    /// a vertical list, a positive offset moves the transform up.
    /// </summary>
    public void MoveScrollView(float offset)
    {
        if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            Vector2 offsetClip = panel.clipOffset;
            offsetClip.y -= offset;
            Vector3 offsetSV = scrollView.transform.localPosition;
            offsetSV.y += offset;
            panel.clipOffset = offsetClip;
            scrollView.transform.localPosition = offsetSV;
        }
        else if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            Vector2 offsetClip = panel.clipOffset;
            offsetClip.x += offset;
            Vector3 offsetSV = scrollView.transform.localPosition;
            offsetSV.x -= offset;
            panel.clipOffset = offsetClip;
            scrollView.transform.localPosition = offsetSV;
        }
    }

	public void BindDataSource(int count, UpdateItemByIndex setDataCall, UpdateItemKeyByIndex getKeyCall)
	{
		if (setDataCall == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the setDataCall is null!");
			return;
		}
		if (getKeyCall == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the getKeyCall is null!");
			return;
		}

		this.SetDataCall = setDataCall;
		this.GetKeyCall = getKeyCall;

        // Validates the callbacks first, then sets up on the first call or resets on later calls.
        // itemCount is assigned after Reset because Reset zeroes it.
        if (scrollView.panel)
        {
            scrollView.Press(true);
        }        

		if (!isInit)
		{
			if (!CheckComponent())
				return;
			Init();
			isInit = true;
		}
		else
		{
			Reset();
		}

		this.itemCount = count;

		if (scrollView.movement == UIScrollView.Movement.Vertical)
		{
			InitVerticalList(0);
		}
		else if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			InitHorizontalList(0);
		}
	}

	public void BindDataSource(int count, UpdateItemByIndex setDataCall, UpdateItemKeyByIndex getKeyCall, int startIndex)
	{
		if (setDataCall == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the setDataCall is null!");
			return;
		}
		if (getKeyCall == null)
		{
			FDebug.LogError("FMultiTierScrollView.BindDataSource the getKeyCall is null!");
			return;
		}

		this.SetDataCall = setDataCall;
		this.GetKeyCall = getKeyCall;

        if (scrollView.panel)
        {
            scrollView.Press(true);
        }        

		if (!isInit)
		{
			if (!CheckComponent())
				return;
			Init();
			isInit = true;
		}
		else
		{
			Reset();
		}

		this.itemCount = count;
		// Clamps startIndex into 0 to count-1. With count 0 it becomes -1 and then 0, and the fill
		// loop adds nothing.
		if (startIndex >= itemCount)
		{
			startIndex = itemCount - 1;
		}
		if (startIndex < 0)
		{
			startIndex = 0;
		}
		
		if(scrollView.movement == UIScrollView.Movement.Vertical)
		{			
			InitVerticalList(startIndex);
		}
		else if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			InitHorizontalList(startIndex);
		}
	}

	/// <summary>
	/// The int passed to the callback is the position within the visible list, not the data index.
	/// </summary>
	public void ScrllViewItemFadeIn(UpdateItemByIndex fadeInCall)
	{
		if (fadeInCall != null)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				fadeInCall(itemList[i].tran, i);
			}
		}
	}
	
	public void ScrllViewItemFadeOut(UpdateItemByIndex fadeOutCall)
	{
		if (fadeOutCall != null)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				fadeOutCall(itemList[i].tran, i);
			}
		}
	}

	#endregion

	#region vertical or horizontal
	private void InitVerticalList(int index = 0)
	{
		RefreshVerticalList(index, itemStartLocalPosition);
	}

	private void InitHorizontalList(int index = 0)
	{
		RefreshHorizontalList(index, itemStartLocalPosition);
	}

	/// <summary>
	/// Appends rows from beginIndex until the last row's bottom edge passes the panel bottom, which
	/// clears the widgetGo flag, or until the data runs out. Any space left over is then filled
	/// upward.
	/// </summary>
	private void RefreshVerticalList(int beginIndex, Vector3 basePos)
	{
        widgetGo.SetActive(true);
		FItem refItem = null;
		for (int i = beginIndex; i < itemCount; ++i)
		{
			refItem = null;
			if (itemList.Count > 0)
			{
                refItem = itemList[itemList.Count - 1];
			}
			if (refItem != null && refItem.widget.worldCorners[0].y < panelBorder.y)
			{
                widgetGo.SetActive(false);
				break;
			}
			if (!AddBottomItem(refItem, i, basePos))
				break;
		}
		AdjustVerticalList(beginIndex, basePos);
	}

	private void AdjustVerticalList(int beginIndex, Vector3 basePos)
	{
		// This only runs when the fill started past row 0 and ran out of rows before reaching the
		// panel bottom.
		if (beginIndex > 0 && beginIndex < itemCount && widgetGo.activeSelf)
		{
            FItem topItem = null;
            FItem bottomItem = null;
			for (int i = beginIndex - 1; i >= 0; --i)
			{
                topItem = bottomItem = null;
				if (itemList.Count > 0)
				{
                    topItem = itemList[0];
                    bottomItem = itemList[itemList.Count - 1];
				}

                if (topItem != null && bottomItem != null)
                {
                    // Once the live span exceeds the panel height, every item is shifted in world
                    // space so the last item's bottom edge meets the panel bottom, and the loop
                    // stops.
                    if (topItem.widget.worldCorners[1].y - bottomItem.widget.worldCorners[0].y > panelSize.x)
                    {
                        widgetGo.SetActive(false);
                        MoveAllItemsEx(0, panel.worldCorners[0].y - bottomItem.widget.worldCorners[0].y);
                        break;
                    }
                    else
                    {
                        // Otherwise every item moves down by the current top item's height before
                        // the previous row is prepended above it.
                        MoveAllItems(0, -topItem.widget.height);
                    }
                }

                if(!AddTopItem(topItem, i, basePos))
					break;
			}
		}
	}

	/// <summary>
	/// Horizontal counterpart of RefreshVerticalList: it fills rightwards until the last item
	/// passes the panel's right edge.
	/// </summary>
	private void RefreshHorizontalList(int beginIndex, Vector3 basePos)
	{
        widgetGo.SetActive(true);
		FItem refItem = null;
		for (int i = beginIndex; i < itemCount; ++i)
		{
			refItem = null;
			if (itemList.Count > 0)
			{
				refItem = itemList[itemList.Count - 1];
			}
			if (refItem != null && refItem.widget.worldCorners[2].x > panelBorder.w)
			{
                widgetGo.SetActive(false);
				break;
			}
			if (!AddRightItem(refItem, i, basePos))
				break;
		}
		AdjustHorizontalList(beginIndex, basePos);
	}

	private void AdjustHorizontalList(int beginIndex, Vector3 basePos)
	{
		if (beginIndex > 0 && beginIndex < itemCount && widgetGo.activeSelf)
		{
			FItem leftItem = null;
			FItem rightItem = null;
			for (int i = beginIndex - 1; i >= 0; --i)
			{
                leftItem = null;
                rightItem = null;
                if (itemList.Count > 0)
                {
                    leftItem = itemList[0];
                    rightItem = itemList[itemList.Count - 1];
                }

                if (leftItem != null && rightItem != null)
                {
                    if (rightItem.widget.worldCorners[2].x - leftItem.widget.worldCorners[0].x > panelSize.y)
                    {
                        widgetGo.SetActive(false);
                        // Snaps the last item's right edge onto the panel's right edge once the
                        // span exceeds the panel width. Until then, each step moves every item
                        // right by the left item's width before prepending.
                        MoveAllItemsEx(panel.worldCorners[2].x - rightItem.widget.worldCorners[2].x, 0);
                        break;
                    }
                    else
                    {
                        MoveAllItems(leftItem.widget.width, 0);
                    }
                }

                if (!AddLeftItem(leftItem, i, basePos))
                    break;
			}
		}
	}

	/// <summary>
	/// Offsets are in the items' local space, matching the local positions set by the Add methods.
	/// </summary>
	private void MoveAllItems(float offsetX, float offsetY)
	{
        FItem item = null;
		Vector3 pos;
		for (int i = 0; i < itemList.Count; ++i)
		{
            item = itemList[i];
			pos = item.tran.localPosition;
			pos.x += offsetX;
			pos.y += offsetY;
            item.tran.localPosition = pos;
		}
	}

    /// <summary>
    /// Offsets are in world space, because callers pass differences between world corners.
    /// </summary>
    private void MoveAllItemsEx(float offsetX, float offsetY)
    {
        FItem item = null;
        Vector3 pos;
        for (int i = 0; i < itemList.Count; ++i )
        {
            item = itemList[i];
            pos = item.tran.position;
            pos.x += offsetX;
            pos.y += offsetY;
            item.tran.position = pos;
        }
    }
	#endregion
}
