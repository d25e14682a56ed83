/*
 * Lays out a titled grid of drop items, reusing item instances across calls. It stretches the
 * divider line, the box collider and the reported size by the number of extra rows. A negative
 * flag hides every item and shows a notice instead.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;


public class FTeamPveLevelDrop : MonoBehaviour
{

    public UILabel titleLb;
    public UILabel negativeLb;
    public GameObject line;
	public Transform itemPrefab;

    /// <summary>
    /// Local position of the first cell. Rows go down from y and columns go right from x.
    /// </summary>
    public Vector3 beginPos; //x = left , y = top 
    public Vector3 baseSize;

    /// <summary>
    /// Items per row. It is used as a divisor, so it must not be zero.
    /// </summary>
    public int collum;
    public int itemWidth;
    public int itemHeight;

    private BoxCollider mBox;
    private Vector3 mLineBeginPos;
    private Vector3 mBoxBeginPos;
    private Vector3 mBoxBeginSize;

    private List<Transform> mItemObjs = new List<Transform>();
    private ItemNode[] mItems;
    private Vector3 mSize;
    bool inited = false;

    void Awake()
    {
        InitBeginPos();
    }

    /// <summary>
    /// Records the collider's and the line's original values once. Every SetData then offsets from
    /// those values rather than piling up offsets. SetData also calls this, in case it runs before
    /// Awake.
    /// </summary>
    private void InitBeginPos()
    {
        if (inited == false)
        {
            inited = true;
            mBox = GetComponent<BoxCollider>();
            if (mBox != null)
            {
                mBoxBeginPos = mBox.center;
                mBoxBeginSize = mBox.size;
            }
            mLineBeginPos = line.transform.localPosition;

        }

    }

    public void SetData(string name, bool isNegative, ItemNode[] items, int itemCount)
    {
        InitBeginPos();
        mItems = items;
        titleLb.text = name;

        mSize = baseSize;
        if (!isNegative)
        {
            negativeLb.gameObject.SetActive(false);
        }
        else
        {
            // Forcing the count to zero hides every pooled item and keeps the height at 0.
            itemCount = 0;
            negativeLb.gameObject.SetActive(true);
        }
        for (int i = 0; i < itemCount; i++)
        {
            Transform item = null;
            // Creates a new instance only when the pool is too small. Extra instances are kept and
            // hidden below.
            if (i >= mItemObjs.Count)
            {
				item = Object.Instantiate(itemPrefab);
                if (item != null)
                {
                    item.parent = base.transform;
					item.localScale = Vector3.one;
                    mItemObjs.Add(item);
                }

            }
            else
            {
                item = mItemObjs[i];

            }

            if (item != null)
            {
                SetItemData(item, i);
                SetItemPos(item, i);
                item.gameObject.SetActive(true);
            }

        }
        if (itemCount < mItemObjs.Count)
        {
            for (int i = itemCount; i < mItemObjs.Count; i++)
            {
                mItemObjs[i].gameObject.SetActive(false);
            }
        }


        float height = 0;
        if (!isNegative )
        {
            if (itemCount > 0)
            {
                // Adds height only for rows after the first, using integer division. With collum
                // 4, 9 items gives (9-1)/4 = 2 rows of itemHeight, and 4 items gives 0.
                height = (itemCount - 1) / collum * itemHeight;
            }
        }
        else
        {
            height = 0;
        }
        line.transform.localPosition = mLineBeginPos + new Vector3(0, -height, 0);

        if (mBox != null)
        {
            // The center moves down by half the added height while the size grows by the full
            // height, so the collider's top edge stays fixed.
            mBox.center = mBoxBeginPos + new Vector3(0, -height / 2, 0);
            mBox.size = mBoxBeginSize + new Vector3(0, height, 0);
        }
        // mSize starts from baseSize on each call, so the height does not accumulate.
        mSize.y += height;

    }

    private void SetItemData(Transform item, int index)
    {
        FUIItem uiItem = item.GetComponent<FUIItem>();
        if (uiItem != null)
        {
            // Reads mItems at the same index as the slot, so items needs at least itemCount
            // entries.
            uiItem.SetData((int)mItems[index].dwResID, (int)mItems[index].dwRevID, mItems[index].wNum, 0, -1);
        }
    }

    private void SetItemPos(Transform item, int index)
    {
        // Index 5 with collum 4 gives column 1, row 1.
        int indexX = (index % collum);
        int indexY = index / collum;

        float x = beginPos.x + indexX * itemWidth;
        float y = beginPos.y - indexY * itemHeight;
        item.localPosition = new Vector3(x, y, item.localPosition.z);
    }

    public Vector3 GetSize()
    {
        return mSize;
    }

    public void SetLeftTopPos(float x, float y)
    {
        // Turns a top-left point into a center using baseSize, not the grown mSize.
        base.transform.localPosition = new Vector3(x + baseSize.x / 2, y - baseSize.y / 2, 0);
    }


}
