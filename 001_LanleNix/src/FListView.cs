/*
 * Lays out a given number of NGUI widget items inside one container widget, stacked top to bottom,
 * bottom to top, left to right or right to left, then shifts the whole stack by one offset to the
 * chosen alignment. BindDataSource is the entry point. The first call checks the prefabs and
 * builds a pool keyed by prefab key. Later calls first return the shown items to that pool. For
 * each index, the key callback picks a prefab, GetItem reuses a pooled instance or creates one,
 * the data callback fills it, and an Add method places it flush against the item placed before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FListView : MonoBehaviour
{
    public enum EListType
    {
        Vertical, // 垂直列表
        Horizontal, // 水平列表
    }

    /// <summary>
    /// In a horizontal list, Top pushes the items to the left edge and Bottom pushes them to the
    /// right edge, as AlignItems shows.
    /// </summary>
    public enum EAlignType
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// Called once per shown item, after the item is parented and resized and before it is
    /// positioned, so size changes made here are used by the placement.
    /// </summary>
    public delegate void UpdateItemByIndex(Transform item, int index);
    /// <summary>
    /// The returned key selects both the prefab to instantiate and the pool list an item is taken
    /// from.
    /// </summary>
    public delegate int UpdateItemKeyByIndex(int index);

    [System.Serializable]
    public class FItemPrefab
    {
        public Transform prefab; // 预设体
        public int key; // 唯一标识
    }

    /// <summary>
    /// Holds the prefab key so the item can go back to the matching pool list, and the data index
    /// it shows.
    /// </summary>
    public class FItem
    {
        public Transform tran;
        public UIWidget widget;
        public int key;
        public int index;
        public Vector3[] worldCorners { get { return widget.worldCorners; } }
        ~FItem()
        {
            widget = null;
            tran = null;
        }
    }

    #region field
    // 可能创建的item
    public FItemPrefab[] itemPrefabs;
    // 设置成自动填充的widget
    public UIWidget widget;
    //  列表类型
    public EListType type;
    //  对齐方式
    public EAlignType align;
    // 从下往上填充内容
    public bool bottomUp = false;
    // 调整每个item的大小
    public bool ItemAdjustSize = false;

    private UpdateItemByIndex SetDataCall;
    private UpdateItemKeyByIndex GetKeyCall;

    /// <summary>
    /// Shown items in placement order: entry i holds data index i, and the last entry is the
    /// reference for the next placement.
    /// </summary>
    private List<FItem> itemList = new List<FItem>();
    /// <summary>
    /// One list of recycled items per prefab key, filled by ResetItemList and drained by GetItem.
    /// </summary>
    private Dictionary<int, List<FItem>> dicItemCache = new Dictionary<int, List<FItem>>();

    private bool isInit = false;
    private int itemCount = 0;
    private Transform cacheRoot = null;
    private Transform widgetTran = null;
    /// <summary>
    /// Edge where the first item is placed, in the container's local space; Init sets only the
    /// list's axis and leaves the other at zero.
    /// </summary>
    private Vector3 itemStartLocalPosition = Vector3.zero;
    #endregion

    void Init()
    {
        widgetTran = widget.transform;//获取widget的组件
        CreateCommon();//创建缓存根节点

        itemList.Clear();//清理当前显示item的 list
        dicItemCache.Clear();//清理item缓存字典
        //为每个prefab的key创建缓存列表
        for (int i = 0; i < itemPrefabs.Length; i++)
        {
            // Every prefab key gets a pool list, so every item GetItem builds from a prefab can be
            // recycled later.
            dicItemCache.Add(itemPrefabs[i].key, new List<FItem>());
        }
        //清理站位
        RemoveAllChild(widgetTran);
        RemoveAllChild(cacheRoot);
        //根据列表方向计算起始位置
        if (type == EListType.Vertical)
        {
            if (bottomUp)
            {
                // A bottom-up vertical list starts at -height/2: a container 400 high gives y =
                // -200, and a top-down list gives +200.
                itemStartLocalPosition.y = -widget.height * 0.5f;
            }
            else
            {
                itemStartLocalPosition.y = widget.height * 0.5f;
            }
        }
        else
        {
            if (bottomUp)
            {
                // A right-to-left list starts at x = +width/2, and a left-to-right list at
                // -width/2.
                itemStartLocalPosition.x = widget.width * 0.5f;
            }
            else
            {
                itemStartLocalPosition.x = -widget.width * 0.5f;
            }
        }
    }

    bool CheckComponent()
    {
        //检查必要的组件
        if (itemPrefabs == null || itemPrefabs.Length <= 0)
        {
            FDebug.LogError("FMultiTierScrollView.BindDataSource the itemPrefabs is null!");
            return false;
        }

        if (widget == null)
        {
            FDebug.LogError("FMultiTierScrollView.BindDataSource the widget is null!");
            return false;
        }

        for (int i = 0; i < itemPrefabs.Length; i++)
        {
            for (int j = 0; j < itemPrefabs.Length; j++)
            {
                // Duplicate keys are rejected because Dictionary.Add in Init throws on a repeated
                // key; every prefab must also carry a UIWidget, which all placement reads.
                if (i != j && itemPrefabs[i].key == itemPrefabs[j].key)
                {
                    FDebug.LogError("FMultiTierScrollView.BindDataSource the itemPrefabs have same key!");
                    return false;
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
    #region interface
    private int DefaultUpdateItemKeyIndex(int index)
    {
        return 0;
    }

    public void BindDataSource(int count, UpdateItemByIndex setDataCall, UpdateItemKeyByIndex getKeyCall = null)
    {
        if (setDataCall == null)
        {
            FDebug.LogError("FMultiTierScrollView.BindDataSource the setDataCall is null!");
            return;
        }
        SetDataCall = setDataCall;
        //如果没有设置获取key的方法 默认key为0
        if (getKeyCall == null)
        {
            GetKeyCall = DefaultUpdateItemKeyIndex;
        }
        else
        {
            GetKeyCall = getKeyCall;
        }
        //如果没有初始化
        if (!isInit)
        {
            // A failed check leaves isInit false, so the next call validates again, while the
            // callbacks stored above stay set.
            if (!CheckComponent()) return;
            Init();
            isInit = true;
        }
        else
        {
            // Returns the currently shown items to the pool, so the layout below can reuse their
            // instances.
            Reset();//回收当前的item
        }
        //item总数
        itemCount = count;

        if (type == EListType.Vertical)
        {
            if (bottomUp)
            {
                RefreshListBottom();
            }
            else
            {
                RefreshListUp();
            }
        }
        else if (type == EListType.Horizontal)
        {
            if (bottomUp)
            {
                RefreshListRight();
            }
            else
            {
                RefreshListLeft();
            }
        }
        AlignItems();//根据对齐方式调整所有item的位置
    }

    /// <summary>
    /// Splits the container evenly along the list axis: 300 high with 4 items gives each item a
    /// height of 75. The sizes are integers, so 7 items give 42. It runs only for an index below
    /// itemCount, so itemCount is at least 1 here.
    /// </summary>
    void AdjustItemSize(UIWidget itemWidget)
    {
        if (!ItemAdjustSize) return;
        if (itemWidget == null) return;
        if (type == EListType.Vertical)
        {
            itemWidget.width = widget.width;
            itemWidget.height = widget.height / itemCount;
        }
        else if (type == EListType.Horizontal)
        {
            itemWidget.width = widget.width / itemCount;
            itemWidget.height = widget.height;
        }
    }

    #region Refresh
    //完全按照生成顺序
    void RefreshListUp()
    {
        FItem refItem = null;
        // Each pass uses the last placed item as the reference, and the first pass has none and
        // starts at itemStartLocalPosition.
        for (int i = 0; i < itemCount; i++)
        {
            refItem = null;
            //这里计算item的pos
            if (itemList.Count > 0)
            {
                refItem = itemList[itemList.Count - 1];
            }
            // A failed placement, such as a key with no prefab, ends the loop, so later indices
            // are not shown.
            if (!AddBottomItem(refItem, i, itemStartLocalPosition))
            {
                break;
            }
        }
    }

    //list最后一个是第0个
    void RefreshListBottom()
    {
        FItem refItem = null;
        for (int i = 0; i < itemCount; i++)
        {
            refItem = null;
            //这里计算item的pos
            if (itemList.Count > 0)
            {
                refItem = itemList[itemList.Count - 1];
            }
            // Builds upward, so itemList[0] ends up lowest.
            if (!AddTopItem(refItem, i, itemStartLocalPosition))
            {
                break;
            }
        }
    }

    void RefreshListLeft()
    {
        FItem refItem = null;
        for (int i = 0; i < itemCount; i++)
        {
            refItem = null;
            if (itemList.Count > 0)
            {
                refItem = itemList[itemList.Count - 1];
            }
            // Builds left to right, so itemList[0] is leftmost.
            if (!AddRightItem(refItem, i, itemStartLocalPosition))
            {
                break;
            }
        }
    }

    void RefreshListRight()
    {
        FItem refItem = null;
        for (int i = 0; i < itemCount; i++)
        {
            refItem = null;
            if (itemList.Count > 0)
            {
                refItem = itemList[itemList.Count - 1];
            }
            // Builds right to left, so itemList[0] is rightmost.
            if (!AddLeftItem(refItem, i, itemStartLocalPosition))
            {
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Measures the gaps between the outer items and the container's edges, then moves every item
    /// by one common offset. NGUI localCorners run bottom-left, top-left, top-right, bottom-right,
    /// so [1] gives the top or left edge, [0] the bottom and [2] the right.
    /// </summary>
    void AlignItems()
    {
        if (itemList.Count <= 0) return;

        float offsetX = 0;
        float offsetY = 0;

        FItem refItem1 = null;
        FItem refItem2 = null;
        // Whichever direction filled the list, refItem1 ends up as the top or leftmost item and
        // refItem2 as the bottom or rightmost item.
        if (bottomUp)
        {
            refItem1 = itemList[itemList.Count - 1];
            refItem2 = itemList[0];
        }
        else
        {
            refItem1 = itemList[0];
            refItem2 = itemList[itemList.Count - 1];
        }
        if (type == EListType.Vertical)
        {
            if (align == EAlignType.Top)//对齐方式是顶对齐
            {
                // Moves the items up by the gap above the top item: zero for a top-down list, and
                // 100 for a bottom-up list holding 300 of content in a 400 container.
                offsetY = Mathf.Abs(refItem1.tran.localPosition.y + refItem1.widget.localCorners[1].y - widget.localCorners[1].y);
            }
            else if (align == EAlignType.Center)
            {
                // Half of the top gap minus the bottom gap: a top gap of 0 and a bottom gap of 100
                // give (0 - 100) * 0.5 = -50, which leaves 50 on each side.
                offsetY = Mathf.Abs(refItem1.tran.localPosition.y + refItem1.widget.localCorners[1].y - widget.localCorners[1].y);
                offsetY -= Mathf.Abs(refItem2.tran.localPosition.y + refItem2.widget.localCorners[0].y - widget.localCorners[0].y);
                offsetY *= 0.5f;
            }
            else if (align == EAlignType.Bottom)
            {
                // Moves the items down by the gap below the bottom item.
                offsetY = -Mathf.Abs(refItem2.tran.localPosition.y + refItem2.widget.localCorners[0].y - widget.localCorners[0].y);
            }
        }
        else if (type == EListType.Horizontal)
        {
            if (align == EAlignType.Top)
            {
                // Moves the items left by the gap before the leftmost item.
                offsetX = -Mathf.Abs(refItem1.tran.localPosition.x + refItem1.widget.localCorners[1].x - widget.localCorners[1].x);
            }
            else if (align == EAlignType.Center)
            {
                // Half of the right gap minus the left gap: a left gap of 0 and a right gap of 100
                // give +50.
                offsetX = Mathf.Abs(refItem1.tran.localPosition.x + refItem1.widget.localCorners[1].x - widget.localCorners[1].x);
                offsetX = Mathf.Abs(refItem2.tran.localPosition.x + refItem2.widget.localCorners[2].x - widget.localCorners[2].x) - offsetX;
                offsetX *= 0.5f;
            }
            else if (align == EAlignType.Bottom)
            {
                // Moves the items right by the gap after the rightmost item.
                offsetX = Mathf.Abs(refItem2.tran.localPosition.x + refItem2.widget.localCorners[2].x - widget.localCorners[2].x);
            }
        }
        MoveAllItems(offsetX, offsetY);
    }

    /// <summary>
    /// A shared offset keeps the spacing between the items unchanged.
    /// </summary>
    void MoveAllItems(float offsetX, float offsetY)
    {
        FItem item;
        for (int i = 0; i < itemList.Count; i++)
        {
            item = itemList[i];
            Vector3 v = item.tran.localPosition;
            v.x += offsetX;
            v.y += offsetY;
            item.tran.localPosition = v;
        }
    }

    #region Add
    /// <summary>
    /// Places the item below refItem, or at startPos for the first item. It adds refItem's bottom
    /// corner to reach refItem's bottom edge, then lowers the item by the distance from its pivot
    /// to its top edge. Example: a ref at y = 0 with bottom corner -50, and a new item 100 high
    /// with pivot 0.5, gives y = 0 - 50 - 50 = -100, so the new item's top touches the ref's
    /// bottom.
    /// </summary>
    bool AddBottomItem(FItem refItem, int index, Vector3 startPos)
    {
        //超过item数量的物体不实例化这个物体了
        if (SetDataCall == null || index >= itemCount)
            return false;

        FItem item = GetItem(index);
        if (item == null)
            return false;

        itemList.Add(item);
        // Data is set before positioning so any size change made by the callback is used in the
        // offset below.
        SetDataCall(item.tran, index);//调用方法 设置某个item的值
        Vector3 posV3 = startPos;

        if (refItem != null)
        {
            posV3 = refItem.tran.localPosition;
            posV3.y += refItem.widget.localCorners[0].y;
        }
        posV3.y -= (1f - item.widget.pivotOffset.y) * item.widget.height;
        item.tran.localPosition = posV3;
        return true;
    }

    /// <summary>
    /// Mirror of AddBottomItem: adds the ref's top edge, then the distance from pivot to bottom. A
    /// 100-high item with pivot 0.5, above a ref whose top edge is at 50, lands at 100.
    /// </summary>
    bool AddTopItem(FItem refItem, int index, Vector3 startPos)
    {
        if (SetDataCall == null || index >= itemCount)
            return false;

        FItem item = GetItem(index);
        if (item == null)
            return false;

        itemList.Add(item);
        SetDataCall(item.tran, index);
        Vector3 posV3 = startPos;

        if (refItem != null)
        {
            posV3 = refItem.tran.localPosition;
            posV3.y += refItem.widget.localCorners[1].y;
        }
        posV3.y += item.widget.pivotOffset.y * item.widget.height;
        item.tran.localPosition = posV3;
        return true;
    }

    /// <summary>
    /// Adds the ref's right edge, then the distance from pivot to left edge. A first item 80 wide
    /// with pivot 0.5, starting at x = -200, lands at -160, with its left edge on the start edge.
    /// </summary>
    bool AddRightItem(FItem refItem, int index, Vector3 startPos)
    {
        if (SetDataCall == null || index >= itemCount)
            return false;

        FItem item = GetItem(index);
        if (item == null)
            return false;

        itemList.Add(item);
        SetDataCall(item.tran, index);
        Vector3 posV3 = startPos;

        if (refItem != null)
        {
            posV3 = refItem.tran.localPosition;
            posV3.x += refItem.widget.localCorners[2].x;
        }
        posV3.x += item.widget.pivotOffset.x * item.widget.width;
        item.tran.localPosition = posV3;
        return true;
    }

    /// <summary>
    /// Adds the ref's left edge, then subtracts the distance from pivot to right edge, so the item
    /// sits left of the reference.
    /// </summary>
    bool AddLeftItem(FItem refItem, int index, Vector3 startPos)
    {
        if (SetDataCall == null || index >= itemCount)
            return false;

        FItem item = GetItem(index);
        if (item == null)
            return false;

        itemList.Add(item);
        SetDataCall(item.tran, index);
        Vector3 posV3 = startPos;

        if (refItem != null)
        {
            posV3 = refItem.tran.localPosition;
            posV3.x += refItem.widget.localCorners[0].x;
        }
        posV3.x -= (1f - item.widget.pivotOffset.x) * item.widget.width;
        item.tran.localPosition = posV3;
        return true;
    }
    #endregion

    // 返回一个尝试是从dicItemCache拿一个item，如果没有则创建一个
    FItem GetItem(int index)
    {
        if (GetKeyCall != null)
        {
            //根据index获取key
            int key = GetKeyCall(index);
            FItem item = null;

            //优先从缓存中取
            if (dicItemCache.ContainsKey(key) && dicItemCache[key].Count > 0)
            {
                // The first pooled item is taken out of its list, so one instance is never shown
                // at two indices.
                item = dicItemCache[key][0];
                dicItemCache[key].RemoveAt(0);
            }

            // An empty pool gives a fresh shell, which the prefab lookup below fills.
            if (item == null)
            {
                item = new FItem();
            }
            //没有transform时根据prefab创建
            if (item.tran == null)
            {
                Transform prefab = null;
                //根据当前的key值获取prefab
                for (int i = 0; i < itemPrefabs.Length; i++)
                {
                    if (itemPrefabs[i].key == key)
                    {
                        prefab = itemPrefabs[i].prefab;
                        break;
                    }
                }
                // If no prefab matches the key, LoadPrefab returns null, and no item is returned.
                item.tran = LoadPrefab(prefab);
                if (item.tran == null)
                {
                    return null;
                }
            }

            if (item.tran != null)
            {
                item.widget = item.tran.GetComponent<UIWidget>();
                if (item.widget == null)
                {
                    return null;
                }
                // Reused items come back from the cache node, so they are re-parented to the
                // container here.
                item.tran.parent = widgetTran;
                // Resizing happens before SetDataCall runs, so the callback sees the final size.
                AdjustItemSize(item.widget);
                // The stored key sends the item back to the same pool list in ResetItemList.
                item.key = key;
                item.index = index;
            }
            return item;
        }
        return null;
    }

    void Reset()
    {
        ResetItemList();
        itemCount = 0;
    }

    /// <summary>
    /// Parks each shown item under the cache node at local zero and appends it to its key's pool
    /// list, without deactivating it.
    /// </summary>
    void ResetItemList()
    {
        FItem item = null;
        for (int i = 0; i < itemList.Count; i++)
        {
            item = itemList[i];
            if (item != null)
            {
                item.tran.parent = cacheRoot; // 挂到缓存根节点下回收
                item.tran.localPosition = Vector3.zero;
                if (dicItemCache.ContainsKey(item.key))
                {
                    dicItemCache[item.key].Add(item);
                }
            }
        }
        itemList.Clear();
    }
    #endregion

    void RemoveAllChild(Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        // Destroys each child's GameObject, walking from the last index down.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            if (null != child)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Returns null for a null prefab, which GetItem treats as a failed item.
    /// </summary>
    Transform LoadPrefab(Transform prefab)
    {
        if (prefab != null)
        {
            var instantiateObj = Instantiate(prefab);
            if (instantiateObj != null)
            {
                instantiateObj.parent = widget.transform; // 挂载到这个UI上 成为其中一员
                instantiateObj.name = "Item";
                // Setting Transform.parent keeps the world scale, so the local scale is reset to
                // match the prefab's size under the UI.
                instantiateObj.localScale = Vector3.one;
                return instantiateObj;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the cache node only once, as a sibling of the container rather than a child, so
    /// clearing the container never destroys parked items; the node sits at world (100, 100, 0).
    /// </summary>
    void CreateCommon()//创建存放被回收item的根节点
    {
        if (widgetTran != null && cacheRoot == null)
        {
            GameObject cacheRootObj = new GameObject();
            cacheRoot = cacheRootObj.transform;
            cacheRoot.name = "CacheRoot";
            cacheRoot.transform.parent = widgetTran.parent;
            cacheRoot.transform.localRotation = Quaternion.identity;
            cacheRoot.transform.localScale = Vector3.one;
            cacheRoot.transform.position = new Vector3(100, 100);
            cacheRootObj.SetActive(true);
        }
    }
}
