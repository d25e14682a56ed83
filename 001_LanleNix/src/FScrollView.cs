/*
 * Shows a list of any length in an NGUI scroll view by reusing a small pool of item transforms
 * instead of one object per entry. BindDataSource validates the setup and, on first use, runs Init
 * to measure the panel and pick the vertical or horizontal routines. It then sizes the pool and
 * fills items through the caller's callback, either from the start or through MoveToIndex. After
 * that, Update runs the chosen recycle routine every frame: when the content passes one line of
 * cells, the pool is rotated and the moved items take the next or previous data indices. Rotation
 * keeps pool item k holding data index beginIndex + k, and the refill loops and
 * GetRightBorderItemIndex rely on that mapping.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Signature of the per-frame recycle routine; Init binds it to UpdateVList or UpdateHList
/// according to the scroll direction.
/// </summary>
public delegate void UpdateScrollList();
/// <summary>
/// Position routines return nothing; they write the cell's local position into the shared newPos
/// field, which SetItemData reads right after the call.
/// </summary>
public delegate void GetItemPosition(int index);

public class FScrollView : MonoBehaviour
{
    /// <summary>
    /// Template that LoadPrefab clones for every pooled item; CheckComponent refuses to start
    /// without it.
    /// </summary>
    public Transform itemPrefab;

    public UIPanel panel;

    public UIScrollView scrollView;

    /// <summary>
    /// Cell size in the scroll view's local units; both values must be above zero or CheckComponent
    /// fails, and they set the spacing used by the position and scroll-threshold math.
    /// </summary>
    public float cellWidth = 0;

    public float cellHeight = 0;

    /// <summary>
    /// Grid size in cells. For vertical scrolling enableShowColumn is the number of cells per row,
    /// and for horizontal scrolling enableShowRow is the number of cells per column, so each also
    /// sets how many items one recycle step moves.
    /// </summary>
    public int enableShowRow = 0;

    public int enableShowColumn = 0;

    /// <summary>
    /// Pool of instantiated items, ordered so the item at position k shows data index beginIndex +
    /// k; the recycle routines rotate this list instead of reassigning every item.
    /// </summary>
    List<Transform> itemList = new List<Transform>();

    [HideInInspector]
    public int iplayerData;

    /// <summary>
    /// Caller's fill routine, given an item and its data index each time SetItemData places that
    /// item.
    /// </summary>
    FListView.UpdateItemByIndex callback;

    UpdateScrollList updateScrollList;

    GetItemPosition getItemPosition;

    UIWidget widget;

    /// <summary>
    /// Shared output of GetVItemPos and GetHItemPos; z is zeroed in Awake and is not written
    /// anywhere else, so every item sits at z 0.
    /// </summary>
    Vector3 newPos;

    /// <summary>
    /// Half-open window [beginIndex, endIndex) of the data indices currently loaded into the pool.
    /// </summary>
    int beginIndex;

    int endIndex;

    /// <summary>
    /// Centre of the top-left cell in panel-local space, measured after Init recentres the clip
    /// region; every item position is an offset from it.
    /// </summary>
    Vector2 beginPos;

    Vector2 endPos;

    /// <summary>
    /// Number of cells visible at once, enableCR * enableRC; recycling runs only when the data
    /// count is larger than this.
    /// </summary>
    int showCount;

    //最大显示数
    int maxShowCount;

    /// <summary>
    /// Number of bound data entries; SetItemData ignores any index at or above it.
    /// </summary>
    int itemDataCount;

    /// <summary>
    /// Scroll thresholds counted in lines of cells. Moving beyond curCRCount lines loads the next
    /// line, and moving back below lastCRCount lines loads the previous one; they start at 1 and 0
    /// and always step together.
    /// </summary>
    int curCRCount;

    int lastCRCount;

    /// <summary>
    /// Scroll view position captured in Init; both the scrolled distance and the MoveScrollViewIn*
    /// targets are measured from it.
    /// </summary>
    Vector3 svBasePos;

    Vector4 panelBaseClipRegion;

    /// <summary>
    /// Number of items the last forward recycle moved, which is less than a full line when the data
    /// ran out, so the next backward step moves that same number back.
    /// </summary>
    int surplusShowNum;

    /// <summary>
    /// One-frame countdown that switches restrictWithinPanel back on after the window touches
    /// either end of the data.
    /// </summary>
    int withinCount;

    /// <summary>
    /// enableCR counts the visible cells across the scroll direction and enableRC counts them along
    /// it; each is rounded up to whole cells and capped by the configured grid.
    /// </summary>
    int enableCR;

    int enableRC;

    /// <summary>
    /// Set by BindDataSource after a successful Init and cleared by ReInit; Update does nothing
    /// until it is set.
    /// </summary>
    bool isInit = false;

    #region mono events

    void Awake()
    {
        newPos.x = 0f;
        newPos.y = 0f;
        newPos.z = 0f;
    }

    void Update()
    {
        if (isInit)
        {
            updateScrollList();
        }
    }

    /// <summary>
    /// Clears the delegates, destroys every child of the scroll view transform (pooled or not) and
    /// empties the pool list.
    /// </summary>
    void OnDestroy()
    {
        callback = null;
        updateScrollList = null;
        getItemPosition = null;
        if (scrollView != null)
        {
            RemoveAllChild(scrollView.transform);
        }
        itemList.Clear();
    }

    /// <summary>
    /// When re-enabled with data bound, calls scrollView.Press(true), as BindDataSource and ReInit
    /// also do before they move the content.
    /// </summary>
    void OnEnable()
    {
        if (itemDataCount > 0 && scrollView != null)
        {
            scrollView.Press(true);
        }
    }

    #endregion

    //检查组件是否正常
    bool CheckComponent()
    {
        // Checks run in order and stop at the first failure, logging it. Only strictly horizontal
        // or vertical movement is accepted, and the grid counts fail only when they are exactly
        // zero.
        if (itemPrefab == null)
        {
            FDebug.LogError("FScrollView itemPrefab is null");
            return false;
        }

        if (panel == null)
        {
            FDebug.LogError("FScrollView panel is null");
            return false;
        }

        if (scrollView == null)
        {
            FDebug.LogError("FScrollView scrollView is null");
            return false;
        }

        if (scrollView.movement != UIScrollView.Movement.Horizontal &&
            scrollView.movement != UIScrollView.Movement.Vertical)
        {
            FDebug.LogError("the movement of scrollView is not horizontal or vertical!");
            return false;
        }

        if (enableShowColumn == 0 || enableShowRow == 0)
        {
            FDebug.LogError("the column or row of show is zero!");
            return false;
        }

        if (cellHeight <= 0 || cellWidth <= 0)
        {
            FDebug.LogError("the cellHight or cellWidth of show is less than zero!");
            return false;
        }

        return true;
    }

    //初始化
    void Init()
    {
        if (scrollView == null)
        {
            return;
        }

        // Rebuilds from scratch: old pooled items are destroyed (Destroy takes effect at the end
        // of the frame) and the list is emptied, so CreateItemPrefab instantiates a fresh pool.
        RemoveAllChild(scrollView.transform);
        itemList.Clear();

        // Shifts the panel transform by the clip centre and then zeroes that centre, so the
        // visible area stays where it was but is centred on the panel's origin. Example: a clip
        // centre of (20, -30) on a panel at (0, 0) moves the panel to (20, -30) and leaves the
        // centre at (0, 0).
        panelBaseClipRegion = panel.baseClipRegion;

        Vector3 basePos = panel.transform.localPosition;
        basePos.x += panelBaseClipRegion.x;
        basePos.y += panelBaseClipRegion.y;
        basePos.z = 0;

        panel.transform.localPosition = basePos;

        panelBaseClipRegion.x = 0;
        panelBaseClipRegion.y = 0;

        panel.baseClipRegion = panelBaseClipRegion;

        //起始位置
        beginPos.x = panel.baseClipRegion.x - panel.width / 2f + cellWidth / 2;
        // With a 400 x 600 panel and 100 x 120 cells, beginPos is (-150, 240), the centre of the
        // top-left cell, and endPos is (150, -240), the centre of the bottom-right cell.
        beginPos.y = panel.baseClipRegion.y + panel.height / 2f - cellHeight / 2;
        //结束位置
        endPos.x = panel.baseClipRegion.x + panel.width / 2f - cellWidth / 2;
        endPos.y = panel.baseClipRegion.y - panel.height / 2f + cellHeight / 2;

        svBasePos = scrollView.transform.localPosition;
        //添加UIWidget
        if (widget == null)
        {
            // The widget spans the whole panel; CheckIsSetSpringBack turns it on only while the
            // data fill fewer cells than are visible.
            widget = gameObject.AddComponent<UIWidget>();
            widget.width = (int)panel.width;
            widget.height = (int)panel.height;
        }

        int removeNum = 0;
        //默认会增加一排（列）
        //垂直滑动
        if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            removeNum += enableShowColumn;

            //列
            enableCR = (int)(panel.width / cellWidth);
            // Rounds up to whole cells: 400 / 100 gives exactly 4 and stays 4, while 450 / 100
            // gives 4 and becomes 5 before the cap by enableShowColumn.
            if (enableCR * cellWidth < panel.width)
            {
                enableCR++;
            }
            
            enableCR = Mathf.Min(enableCR, enableShowColumn);
            //行
            enableRC = (int)(panel.height / cellHeight);
            if (enableRC * cellHeight < panel.height)
            {
                enableRC++;
            }
            
            enableRC = Mathf.Min(enableRC, enableShowRow);

            // Vertical scrolling recycles whole rows and lays positions out row by row.
            updateScrollList = new UpdateScrollList(UpdateVList);

            getItemPosition = new GetItemPosition(GetVItemPos);
        }

        //横滑
        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // Mirrors the vertical case with the axes swapped: enableCR counts visible rows and
            // enableRC counts visible columns.
            removeNum += enableShowRow;
            
            //行
            enableCR = (int)(panel.height / cellHeight);
            if (enableCR * cellHeight < panel.height)
            {
                enableCR++;
            }

            enableCR = Mathf.Min(enableCR, enableShowRow);
            //列
            enableRC = (int)(panel.width / cellWidth);
            if (enableRC * cellWidth < panel.width)
            {
                enableRC++;
            }

            enableRC = Mathf.Min(enableRC, enableShowColumn);

            updateScrollList = new UpdateScrollList(UpdateHList);

            getItemPosition = new GetItemPosition(GetHItemPos);

        }

        // Example: vertical scrolling, a 400 x 600 panel, 100 x 120 cells and a grid of 4 columns
        // by 6 rows give enableCR 4, enableRC 5, showCount 20 and maxShowCount 4 + 24 = 28.
        showCount = enableCR * enableRC;
        maxShowCount = removeNum + (enableShowColumn * enableShowRow);
    }

    /// <summary>
    /// Returns the content to its start position and clears isInit, so the next BindDataSource runs
    /// Init again and rebuilds the pool from the current settings.
    /// </summary>
    public void ReInit()
    {
        if (isInit)
        {
            if (itemDataCount > 0)
            {
                scrollView.Press(true);
            }

            if (scrollView.movement == UIScrollView.Movement.Horizontal)
            {
                MoveScrollViewInH(0);
            }
            else if (scrollView.movement == UIScrollView.Movement.Vertical)
            {
                MoveScrollViewInV(0);
            }
        }
        isInit = false;
    }

    //初始化显示参数
    void RefreshShowParam(int newCount)
    {
        // Resets the window to empty at data index 0, with thresholds of one line forward and none
        // back, then tops up the pool for the new count; it does not fill any items itself.
        scrollView.restrictWithinPanel = true;
        itemDataCount = newCount;
        curCRCount = 1;
        lastCRCount = 0;
        beginIndex = 0;
        endIndex = 0;
        withinCount = 0;
        CreateItemPrefab();
    }

    //初始化显示数据列表
    void InitUserDataList()
    {
        // Fills pool positions 0 onward with data 0 onward, up to the pool capacity, leaving
        // endIndex one past the last filled index; it expects beginIndex and endIndex to be 0.
        int count = Mathf.Min(maxShowCount, itemDataCount);
        for (int i = 0; i < count; i++)
        {
            SetItemData(itemList[i], endIndex);
            endIndex++;
        }
        
        CheckIsSetSpringBack();
    }

    //绑定数据列表
    public void BindDataSource(int count, FListView.UpdateItemByIndex callback, int toIndex = 0)
    {
        // Both checks log and return without changing any state.
        if (scrollView == null)
        {
            FDebug.LogError("FScrollView.BindDataSource the scrollView is null!");
            return;
        }

        if (callback == null)
        {
            FDebug.LogError("FScrollView.BindDataSource the callback is null!");
            return;
        }

        // The first call validates and measures. Later calls keep the pool and layout and only
        // move the content back to its start before rebinding.
        if (!isInit)
        {
            if (!CheckComponent())
            {
                return;
            }

            Init();
            isInit = true;
        }
        else
        {
            if (itemDataCount > 0)
            {
                scrollView.Press(true);
            }

            if (scrollView.movement == UIScrollView.Movement.Horizontal)
            {
                MoveScrollViewInH(0);
            }
            else if (scrollView.movement == UIScrollView.Movement.Vertical)
            {
                MoveScrollViewInV(0);
            }
        }

        this.callback = callback;
        RefreshShowParam(count);

        // Every pooled item is hidden first, so items beyond the new data count stay hidden after
        // the fill.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        // Only a positive toIndex jumps; 0 and negative values fill from the first entry.
        if (toIndex > 0)
        {
            MoveToIndex(toIndex);
        }
        else
        {
            InitUserDataList();
        }
    }

    public void MoveToIndex(int index)
    {
        // An index equal to the count is treated as the last entry; any other out-of-range index
        // is ignored.
        if (index == itemDataCount)
        {
            index--;
        }

        if (index < 0 || index >= itemDataCount)
        {
            return;
        }

        // 1-based line number that holds index; for example, index 50 with 4 cells per line gives
        // 13.
        int tempMoveCount = index / enableCR + 1;
        // Targets inside the first screen keep the window at the start and only scroll the
        // content.
        if (index < showCount)
        {
            beginIndex = 0;
            endIndex = 0;
            curCRCount = 1;
            lastCRCount = 0;
            InitUserDataList();

            if (scrollView.movement == UIScrollView.Movement.Horizontal)
            {
                MoveScrollViewInH(tempMoveCount);
            }
            else if (scrollView.movement == UIScrollView.Movement.Vertical)
            {
                MoveScrollViewInV(tempMoveCount);
            }
            return;
        }

        int offsetCount = tempMoveCount - enableRC;

        endIndex = Mathf.Min(tempMoveCount * enableCR, itemDataCount);
        // The window covers the pool capacity and ends at the target line, clamped at data index
        // 0; pool position j takes data index beginIndex + j.
        beginIndex = endIndex - maxShowCount;

        if (beginIndex < 0)
        {
            beginIndex = 0;
        }

        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            MoveScrollViewInH(tempMoveCount);
        }
        else if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            MoveScrollViewInV(tempMoveCount);
        }


        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        int j = 0;
        for (int i = beginIndex; i < endIndex; i++)
        {
            j = i - beginIndex;
            SetItemData(itemList[j], i);
        }

        if (endIndex != itemDataCount)
        {
            surplusShowNum = enableCR;
        }
        else
        {
            surplusShowNum = itemDataCount - (tempMoveCount - 1) * enableCR;
        }

        // Without a partial-cell adjustment, a scroll distance of offsetCount lines equals the
        // forward threshold exactly, so neither recycle step fires until the content moves.
        curCRCount = offsetCount;
        lastCRCount = curCRCount - 1;
        CheckIsSetSpringBack();
    }

    /// <summary>
    /// Rebinds to a new count while keeping the current window and scroll position. Items are
    /// hidden first, and for a count of zero or less they stay hidden with itemDataCount set to 0.
    /// </summary>
    public void RefreshCurrent(int newItemDataCount)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        if (newItemDataCount <= 0)
        {
            itemDataCount = 0;
            return;
        }

        // Positive when the list shrank, negative when it grew.
        int tempItemDataCount = itemDataCount - newItemDataCount;

        itemDataCount = newItemDataCount;
        
        // The pool only grows, to at most maxShowCount items.
        CreateItemPrefab();

        // After a shrink, an endIndex past the new count is pulled back by the number removed; for
        // example, old 30, new 25 and endIndex 28 give 23.
        if (endIndex > itemDataCount && tempItemDataCount > 0)
        {
            endIndex -= tempItemDataCount;
        }

        int itemCount = Mathf.Min(itemDataCount, maxShowCount);
        // After a growth, a window shorter than the pool capacity is extended; for example, old
        // 10, new 15 and endIndex 10 give 15.
        if (endIndex < itemCount && tempItemDataCount < 0)
        {
            endIndex = itemCount;
        }

        // If the window is larger than the pool, refilling would index past the list, so the items
        // are left hidden.
        if (endIndex - beginIndex > itemList.Count)
        {
        	return;
        }

        int j = 0;
        for (int i = beginIndex; i < endIndex; i++)
        {
            j = i - beginIndex;
            SetItemData(itemList[j], i);
        }

        CheckIsSetSpringBack();
    }

    /// <summary>
    /// Rebinds to a new count while trying to keep the view in place. It records the item nearest
    /// the right edge plus the current clip offset and position, rebuilds from the start, jumps to
    /// that item, then restores the recorded offset and position.
    /// </summary>
    public void RefreshCureentEx(int count)
    {
        if (panel == null || scrollView == null)
        {
            return;
        }

        int index = GetRightBorderItemIndex();

        Vector2 clipOffset = panel.clipOffset;
        Vector3 localPosition = scrollView.transform.localPosition;

        if (itemDataCount > 0)
        {
            scrollView.Press(true);
        }

        if ((scrollView.movement == UIScrollView.Movement.Horizontal))
        {
            MoveScrollViewInH(0);
        }
        else if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            MoveScrollViewInV(0);
        }

        RefreshShowParam(count);

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        // A count of 0 or 1 fills from the start instead of jumping.
        if (count > 1)
        {
            MoveToIndex(index);
        }
        else
        {
            InitUserDataList();
        }

        MoveScrollView(clipOffset, localPosition);
    }

    /// <summary>
    /// itemIndex is a pool position, not a data index; out-of-range values return null.
    /// </summary>
    public Transform GetItemByItemIndex(int itemIndex)
    {
        if (itemIndex >= 0 && itemIndex < itemList.Count)
        {
            return itemList[itemIndex];
        }

        return null;
    }

    /// <summary>
    /// Returns the live pool list, whose order changes as the view scrolls.
    /// </summary>
    public List<Transform> GetItemList()
    {
        return itemList;
    }

    /// <summary>
    /// Returns the data index of the active item whose world x is closest to
    /// panel.worldCorners[2].x, counting only items within 100 world units; if none is that close
    /// it returns 0.
    /// </summary>
    public int GetRightBorderItemIndex()
    {
        int itemIndex = 0;
        int beginTempIndex = beginIndex;
        float dis = 100.0f;
        float rightBorderX = panel.worldCorners[2].x;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].gameObject.activeSelf)
            {
                if (dis > Mathf.Abs(itemList[i].position.x - rightBorderX))
                {
                    dis = Mathf.Abs(itemList[i].position.x - rightBorderX);
                    itemIndex = beginTempIndex;
                }
            }

            // Counts every pool position, active or not, so the result stays beginIndex +
            // position.
            beginTempIndex++;
        }

        return itemIndex;
    }

    /// <summary>
    /// Both values are absolute, and the Vector2 position sets z to 0. If the window is at the end
    /// of the data and the content's x is already greater than the target x, nothing is restored.
    /// </summary>
    public void MoveScrollView(Vector2 clipOffset, Vector2 localPosition)
    {
        if (panel != null && scrollView != null)
        {
            if (endIndex >= itemDataCount)
            {
                if (scrollView.transform.localPosition.x > localPosition.x)
                {
                    return;
                }
            }
            panel.clipOffset = clipOffset; 
            scrollView.transform.localPosition = localPosition;
        }
    }

    //滚动1列
    void UpdateVList()
    {
        // Runs every frame. With no more entries than visible cells there is nothing to recycle.
        if (showCount > 0 && showCount < itemDataCount)
        {
            // Grows as the content moves up, that is, as later rows scroll into view.
            float distanceY = scrollView.transform.localPosition.y - svBasePos.y;

            // Forward step: once the content has moved past curCRCount rows, one row of items
            // moves from the front of the pool to the back and takes the next entries. Example
            // with 120-high cells: starting from curCRCount 1, passing 120 loads the next row and
            // raises the thresholds to 2 and 1.
            if (distanceY > cellHeight * curCRCount && endIndex < itemDataCount)
            {
                // Bounds restriction is switched off while items move; the withinCount block below
                // turns it back on at the ends of the data.
                scrollView.restrictWithinPanel = false;

                Transform tempItem = null;
                // Fewer than a full row moves when the data ends partway through a row.
                int tempEnableCR = Mathf.Min(enableShowColumn, itemDataCount - endIndex);
                for (int i = 0; i < tempEnableCR; i++)
                {
                    tempItem = itemList[0];
                    itemList.RemoveAt(0);
                    itemList.Insert(itemList.Count, tempItem);

                    SetItemData(tempItem, endIndex);

                    endIndex++;
                    beginIndex++;
                }

                surplusShowNum = tempEnableCR;
                curCRCount++;
                lastCRCount++;
            }

            // Backward step: below lastCRCount rows, the last surplusShowNum items (or fewer near
            // index 0) move to the front of the pool and take the previous entries.
            if (distanceY < cellHeight * lastCRCount && beginIndex > 0)
            {
                scrollView.restrictWithinPanel = false;

                Transform tempItem = null;
                int tempEnableCR = Mathf.Min(beginIndex, surplusShowNum);
                for (int i = 0; i < tempEnableCR; i++)
                {
                    beginIndex--;
                    endIndex--;

                    tempItem = itemList[itemList.Count - 1];
                    itemList.RemoveAt(itemList.Count - 1);
                    itemList.Insert(0, tempItem);

                    SetItemData(tempItem, beginIndex);
                }

                // Any further backward step moves a full row, or fewer if beginIndex is smaller.
                surplusShowNum = enableShowColumn;
                curCRCount--;
                lastCRCount--;
            }

            // When the window touches either end of the data, withinCount becomes 1 and the next
            // frame turns restrictWithinPanel back on.
            if (withinCount <= 0)
            {
                if (beginIndex <= 0 || endIndex >= itemDataCount)
                {
                    withinCount = 1;
                }
            }
            else
            {
                withinCount--;
                if (withinCount <= 0)
                {
                    scrollView.restrictWithinPanel = true;
                }
            }
        }
    }

    //滚动1行
    void UpdateHList()
    {
        // Horizontal mirror of UpdateVList: lines are columns of enableShowRow items, and the
        // distance grows as the content moves left.
        if (showCount > 0 && showCount < itemDataCount)
        {
            float distanceX = svBasePos.x - scrollView.transform.localPosition.x;

            if (distanceX > cellWidth * curCRCount && endIndex < itemDataCount)
            {
                scrollView.restrictWithinPanel = false;

                Transform tempItem = null;
                int tempEnableCR = Mathf.Min(enableShowRow, itemDataCount - endIndex);
                for (int i = 0; i < tempEnableCR; i++)
                {
                    tempItem = itemList[0];
                    itemList.RemoveAt(0);
                    itemList.Insert(itemList.Count, tempItem);

                    SetItemData(tempItem, endIndex);

                    endIndex++;
                    beginIndex++;
                }

                surplusShowNum = tempEnableCR;
                curCRCount++;
                lastCRCount++;
            }

            // The backward threshold is one unit higher than in the vertical case; with 100-wide
            // cells and lastCRCount 2 it fires below 201.
            if (distanceX < cellWidth * lastCRCount + 1 && beginIndex > 0)
            {
                scrollView.restrictWithinPanel = false;

                Transform tempItem = null;
                int tempEnableCR = Mathf.Min(beginIndex, surplusShowNum);
                for (int i = 0; i < tempEnableCR; i++)
                {
                    beginIndex--;
                    endIndex--;

                    tempItem = itemList[itemList.Count - 1];
                    itemList.RemoveAt(itemList.Count - 1);
                    itemList.Insert(0, tempItem);

                    SetItemData(tempItem, beginIndex);
                }

                surplusShowNum = enableShowRow;
                curCRCount--;
                lastCRCount--;
            }


            if (withinCount <= 0)
            {
                if (beginIndex <= 0 || endIndex >= itemDataCount)
                {
                    withinCount = 1;
                }
            }
            else
            {
                withinCount--;
                if (withinCount <= 0)
                {
                    scrollView.restrictWithinPanel = true;
                }
            }
            
        }
    }

    //移动ScrollView到指定位置(垂直)
    void MoveScrollViewInV(int offsetCount)
    {
        // Moves the content so that line offsetCount (1-based) is the last one in view; 0 or any
        // value below enableRC returns to the base position.
        if (panel != null)
        {
            // verticalLen is how far the visible rows overflow the panel, and adding it lines the
            // last row up with the panel's bottom edge. Example: 6 rows of 120 in a 650-high panel
            // overflow by 70, so offsetCount 8 moves 2 * 120 + 70 = 310.
            float verticalLen = (enableRC * cellHeight) - panel.height;
            float moveY = (offsetCount - enableRC) * cellHeight;
            if (moveY < 0)
            {
                moveY = 0;
            }

            if (offsetCount >= enableRC)
            {
                if (verticalLen > 0)
                {
                    moveY += verticalLen;
                }
            }

            // The clip offset and the transform move by equal and opposite amounts from svBasePos,
            // which keeps the clip area fixed while the content shifts.
            panel.clipOffset = new Vector2(panel.clipOffset.x, -moveY);
            moveY += svBasePos.y;
            scrollView.transform.localPosition = new Vector3(svBasePos.x, moveY);
        }
    }

    //移动ScrollView到指定位置(横向)
    void MoveScrollViewInH(int offsetCount)
    {
        if (panel != null)
        {
            float horizontalLen = (enableRC * cellWidth) - panel.width;
            float moveX = (offsetCount - enableRC) * cellWidth;
            if (moveX < 0)
            {
                moveX = 0;
            }

            if (offsetCount >= enableRC)
            {
                if (horizontalLen > 0)
                {
                    moveX += horizontalLen;
                }
            }

            // Horizontal content moves left, so the transform goes to svBasePos.x - moveX while
            // the clip offset goes to +moveX.
            panel.clipOffset = new Vector2(moveX, panel.clipOffset.y);
            moveX -= svBasePos.x;
            scrollView.transform.localPosition = new Vector3(-moveX, svBasePos.y);
        }
    }

    /// <summary>
    /// Places an item at the cell for index and fills it, hiding it while the callback runs and
    /// showing it afterwards. Indices past the data count are skipped, leaving the item as it was.
    /// </summary>
    void SetItemData(Transform item, int index)
    {
        if (item == null || index >= itemDataCount)
        {
            return;
        }

        item.gameObject.SetActive(false);
        // Must run first, because it writes newPos, which the next line reads.
        getItemPosition(index);
        item.localPosition = newPos;
        callback(item, index);
        item.gameObject.SetActive(true);
    }

    //检查ScrollView是否需要弹回
    void CheckIsSetSpringBack()
    {
        if (widget == null)
        {
            return;
        }

        // The panel-sized widget is enabled only while the data fit inside the visible cells, for
        // example 12 entries with showCount 20.
        if (itemDataCount < showCount)
        {
            widget.enabled = true;
        }
        else
        {
            widget.enabled = false;
        }
    }

    //创建格子节点
    void CreateItemPrefab()
    {
        // Tops the pool up to min(itemDataCount, maxShowCount). It never removes items, so a
        // smaller count leaves extra items in the pool.
        if (itemDataCount <= 0)
        {
            return;
        }

        int preNum = Mathf.Min(itemDataCount, maxShowCount);
        preNum -= itemList.Count;
        if (preNum <= 0)
        {
            return;
        }

        for (int i = 0; i < preNum; i++)
        {
            LoadPrefab(itemPrefab, "Item");
        }
    }

    //垂直方向获取格子位置
    void GetVItemPos(int index)
    {
        // Row-major layout: with 4 columns, 100 x 120 cells and beginPos (-150, 240), index 5
        // lands in column 1, row 1, at (-50, 120).
        newPos.x = index % enableShowColumn * cellWidth + beginPos.x;
        newPos.y = beginPos.y - index / enableShowColumn * cellHeight;
    }

    //水平方向获取格子位置
    void GetHItemPos(int index)
    {
        // Column-major layout: with 3 rows, index 7 lands in column 2, row 1.
        newPos.x = (index / enableShowRow) * cellWidth + beginPos.x;
        newPos.y = beginPos.y - (index % enableShowRow) * cellHeight;
    }

    /// <summary>
    /// Each clone is placed under the scroll view, named Item, set to unit scale, appended to the
    /// pool and hidden until SetItemData fills it.
    /// </summary>
    void LoadPrefab(Transform prefab, string name)
    {
        Transform item;
        if (prefab != null)
        {
            item = Instantiate(prefab);
            if (item != null)
            {
                item.parent = scrollView.transform;
                item.name = name;
                item.localScale = Vector3.one;

                itemList.Add(item);

                //隐藏显示格子
                item.gameObject.SetActive(false);
            }
        }
    }

    //释放所有子物体
    void RemoveAllChild(Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        // Walks the children backward; Destroy takes effect at the end of the frame, so they
        // remain under the parent until then.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform item = parent.GetChild(i);
            if (item != null)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }

    //进度条所有显示格子淡出和淡入接口
    public void OnRestItemTweenToStart(FListView.UpdateItemByIndex fadeInCall)
    {
        //所有显示格子淡入
        if (fadeInCall != null)
        {
            //通过格子索引返回格子淡入淡出对象
            for (int i = 0; i < itemList.Count; i++)
            {
                // Passes every pooled item, hidden ones included, with its pool position rather
                // than its data index.
                fadeInCall(itemList[i], i);
            }
        }
    }

    //进度条所有显示格子淡出和淡入接口
    public void ScrllViewItemFadeIn(FListView.UpdateItemByIndex fadeInCall)
    {
        if (fadeInCall != null)
        {
            //通过格子索引返回格子淡入淡出对象
            for (int i = 0; i < itemList.Count; i++)
            {
                // Same iteration as above: pool positions, hidden items included.
                fadeInCall(itemList[i], i);
            }
        }
    }

    //进度条所有显示格子淡出和淡入接口
    public void ScrllViewItemFadeOut(FListView.UpdateItemByIndex fadeOutCall)
    {
        if (fadeOutCall != null)
        {
            //通过格子索引返回格子淡入淡出对象
            for (int i = 0; i < itemList.Count; i++)
            {
                // Same iteration as above: pool positions, hidden items included.
                fadeOutCall(itemList[i], i);
            }
        }
    }
}
