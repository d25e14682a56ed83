/*
 * Lays out a scroll list whose items can differ in size: the caller's UpdateItem callback places
 * each item given where the previous one ended and returns the new end position. Items are pooled:
 * they are created from ItemPrefab when the count grows and hidden, not destroyed, when it
 * shrinks. Each refresh puts the view position and clip offset back to the values recorded in
 * Awake, so the list returns to its start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 不规则滚动列表
/// </summary>
public class FUnevenScrollView : MonoBehaviour {
    public UIScrollView ScrollView;
    public UIPanel Panel;
    public Transform ItemPrefab;
    /// <summary>
    /// true：横向滚动， false：纵向滚动
    /// </summary>
    public bool isHorizontal = true;

    /// <summary>
    /// 已进行初始化
    /// </summary>
    private bool awaked = false;
    /// <summary>
    /// 滚动列表第一项的坐标位置
    /// </summary>
    Vector3 mBeginPos;
    /// <summary>
    /// 滚动列表的初始坐标位置
    /// </summary>
    Vector3 mViewBeginPos;
    Vector2 mPanelOffset;
    /// <summary>
    /// 行刷新回调
    /// </summary>
    UpdateItem mItemCallBack;
    /// <summary>
    /// 列表总行数
    /// </summary>
    int mItemCount = 0;
    /// <summary>
    /// 子项集合
    /// </summary>
    List<Transform> mItemList = new List<Transform>();

    /// <summary>
    /// 子项刷新方法回调
    /// </summary>
    public delegate Vector3 UpdateItem(Transform item, int index, bool ishorizontal, Vector3 lastEndPos);

    void Awake()
    {
        awaked = true;
        mBeginPos = Vector3.zero;
        // The first item starts at the clip region's top-left corner; a clip centred at (0,0) and
        // sized 400 by 300 gives (-200, 150).
        mBeginPos.x = Panel.baseClipRegion.x - Panel.width / 2f;
        mBeginPos.y = Panel.baseClipRegion.y + Panel.height / 2f;
        mViewBeginPos = transform.localPosition;
        mPanelOffset = Panel.clipOffset;

        // Data bound before Awake is laid out here; with no callback bound yet, nothing happens.
        UpdateItems();
    }

    /// <summary>
    /// 刷新滚动视图的子项
    /// </summary>
    void UpdateItems()
    {
        if(mItemCallBack == null)
            return;

        ScrollView.Press(true);
        transform.localPosition = mViewBeginPos;
        Panel.clipOffset = mPanelOffset;
        Vector3 lastEndPos = mBeginPos;
        Transform child = null;
        for (int i = 0; i < mItemCount; i++)
        {
            child = null;
            if (i < mItemList.Count)
            {
                child = mItemList[i];
            }
            else
            {
                // LoadPrefab adds each new instance to mItemList, keeping pool indices aligned
                // with i; a null prefab yields no child, so that item is skipped and lastEndPos
                // does not move.
                child = LoadPrefab(ItemPrefab, "item");
            }
            if (child != null)
            {
                lastEndPos = mItemCallBack(child, i, isHorizontal, lastEndPos);
                // The item is activated only after the callback has positioned it.
                child.gameObject.SetActive(true);
            }
        }
        if (mItemCount < mItemList.Count)
        {
            for (int i = mItemCount; i < mItemList.Count; i++)
            {
                mItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 创建一个预设子对象在列表中
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    Transform LoadPrefab(Transform prefab, string name)
    {
        if (prefab == null) return null;
        Transform go = Instantiate(prefab);
        if (go != null)
        {
            go.parent = ScrollView.transform; 
            go.name = name;
            go.localScale = Vector3.one;
            mItemList.Add(go);
            go.gameObject.SetActive(false);
        }
        return go;
    }

    /// <summary>
    /// 绑定滚动列表数据
    /// </summary>
    /// <param name="count">行数</param>
    /// <param name="callback"></param>
    /// <param name="toIndex">初始滚动位置</param>
    public void BindDataSource(int count, UpdateItem callback, int toIndex = 0)
    {
        mItemCallBack = callback;
        mItemCount = count;

        // Before Awake only the data is stored, and Awake performs the first layout; after Awake
        // the list is laid out immediately.
        if (awaked)
            UpdateItems();
    }
}
