/*
 * Keeps an NGUI scroll list in step with one FChatRecord. BindDataSource stores the record, zeroes
 * its unread count, redraws and scrolls to the bottom; Update then polls the record every frame
 * and redraws and scrolls again when its line count or overCnt has moved. Rows are cloned from
 * itemTemplate only when the record outgrows them and are never destroyed, so extra rows are just
 * hidden. The ParseUrl setter hands the link parser to rows already made, and RefreshData hands it
 * to rows made later.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of chat lines bound to one channel's record: one FChatItem row per message,
/// rebuilt whenever the record grows or drops old lines.
/// </summary>
public class FChatText : MonoBehaviour
{
    public UIScrollView scrollView;
    /// <summary>Lays the rows out; the row template is its first child.</summary>
    public UITable table;
    public FChatItem itemTemplate;

    private FChatRecord mRecord;
    /// <summary>
    /// These start at -1, a count no record has, until RefreshData stores what it last drew.
    /// </summary>
    private int mShownCount = -1;
    private int mShownOver = -1;
    private FLabelClick.ParseUrlFunc mParseUrl;
    private readonly List<FChatItem> mItems = new List<FChatItem>();

    public FLabelClick.ParseUrlFunc ParseUrl
    {
        set
        {
            mParseUrl = value;
            for (int i = 0; i < mItems.Count; ++i)
            {
                if (mItems[i].chatLabel != null)
                {
                    mItems[i].ParseUrl = value;
                }
            }
        }
    }

    public void BindDataSource(FChatRecord record)
    {
        mRecord = record;
        if (mRecord != null)
        {
            mRecord.unreadCnt = 0;
        }
        RefreshData();
        MoveToBottom();
    }

    /// <summary>Rebuilds every row from the bound record.</summary>
    public void RefreshData()
    {
        int count = (mRecord == null) ? 0 : mRecord.chats.Count;
        while (mItems.Count < count && itemTemplate != null)
        {
            GameObject parent = (table != null) ? table.gameObject : gameObject;
            GameObject go = NGUITools.AddChild(parent, itemTemplate.gameObject);
            go.SetActive(true);
            FChatItem item = go.GetComponent<FChatItem>();
            if (item.chatLabel != null && mParseUrl != null)
            {
                item.ParseUrl = mParseUrl;
            }
            mItems.Add(item);
        }
        for (int i = 0; i < mItems.Count; ++i)
        {
            bool used = i < count;
            mItems[i].gameObject.SetActive(used);
            if (used)
            {
                mItems[i].SetData(mRecord.chats[i]);
            }
        }
        mShownCount = count;
        mShownOver = (mRecord == null) ? 0 : mRecord.overCnt;
        if (table != null)
        {
            table.Reposition();
        }
    }

    public void MoveToBottom()
    {
        if (scrollView != null)
        {
            scrollView.SetDragAmount(0f, 1f, false);
        }
    }

    void Update()
    {
        // overCnt is watched as well because a full record keeps its Count: at 50 lines,
        // FChatMgr.AddToRecord adds one line and drops the oldest, so Count stays 50 and only
        // overCnt rises.
        if (mRecord != null && (mRecord.chats.Count != mShownCount || mRecord.overCnt != mShownOver))
        {
            RefreshData();
            MoveToBottom();
        }
    }
}
