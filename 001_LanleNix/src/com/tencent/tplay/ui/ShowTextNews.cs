/*
 * Fills a text news panel. Awake builds three hidden rows from m_itemTemplate. SetInfo stores the
 * title, content, action URL, show times and notice, then setVal writes them at once. Row 1
 * carries the content, row 0 the show time range and row 2 the notice, and rows are hidden when
 * their data is "0" or blank. setVal then resets the scroll view, sets the collider and asks the
 * table to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using com.tencent.tplay.comm;
using com.tencent.tplay.business;



namespace com.tencent.tplay.ui
{
    class ShowTextNews : MonoBehaviour
    {
        public UILabel lbTitle = null;
        public UISprite mSpriteTitle = null;
        public UIButton bt = null;
        public UIScrollView sv = null;
        public GameObject GameObject_scroll;

        public GameObject m_itemTemplate;
        public UITable m_table;
        string strTitle = string.Empty;
        string strContent = string.Empty;
        string strActUrl = string.Empty;

        string dtShowBegTime = string.Empty;
        string dtShowEndTime = string.Empty;
        string sNotice = string.Empty;

        /// <summary>
        /// Rows in creation order. setVal indexes 0 to 2, so it relies on all three template copies
        /// having a UIItem.
        /// </summary>
        List<UIItem> m_lstChild = new List<UIItem>();

        void Start()
        {
        }

        /// <summary>
        /// Reads a Unix timestamp in seconds. Appending seven zeros turns seconds into
        /// 100-nanosecond ticks, so "1" becomes 10,000,000 ticks, one second, which is added to the
        /// epoch converted to local time. Non-digit input makes long.Parse throw.
        /// </summary>
        DateTime StampToDateTime(string timeStamp)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }

        /// <summary>
        /// Drops one character at a time from the end until the UTF-8 byte length fits m_nMaxChars,
        /// and adds "..." only if something was cut. Example: "abcd" with limit 2 becomes "ab...".
        /// The ellipsis is added after the check, so the result can pass the limit by three bytes.
        /// A limit of 0 or less returns the text unchanged.
        /// </summary>
        string DeleteExtraChar(string strText,int m_nMaxChars)
        {
            string backupStr = strText;

            byte[] arr = System.Text.Encoding.UTF8.GetBytes(strText);

            //截断过长字符串，避免显示超出
            if (m_nMaxChars > 0 && arr.Length > m_nMaxChars)
            {
                strText = strText.Substring(0, strText.Length - 1);

                while (System.Text.Encoding.UTF8.GetBytes(strText).Length > m_nMaxChars)
                {
                    strText = strText.Substring(0, strText.Length - 1);
                }
            }

            if (backupStr.Equals(strText))
            {
                return strText;
            }   
            else
            {
                return (strText + "...");
            }

        }

        public void initItemTable()
        {
            for (int i = 0; i < 3; i++)
            {
                // Each copy starts hidden and is named 1 to 3; only copies that have a UIItem join
                // m_lstChild.
                GameObject instance = NGUITools.AddChild(m_table.gameObject, m_itemTemplate);
                if (null != instance)
                {
                    instance.SetActive(false);
                    instance.name = (i + 1).ToString();

                    UIItem item = instance.GetComponent<UIItem>();

                    if (null != item)
                    {
                        m_lstChild.Add(item);
                    }
                }
            }
        }


        void setItemData(UIItem itemInstance, string strTitle, string strContent)
        {
            itemInstance.gameObject.SetActive(true);
            itemInstance.setLabelTitle(strTitle);
            itemInstance.setLabelContent(strContent);
        }

        void Awake()
        {
            initItemTable();
        }

        void setVal()
        {
            if (null != lbTitle)
            {
                lbTitle.text = DeleteExtraChar(strTitle,48);
            }


            // The content is turned into rich text in place and colored by service type before it
            // goes into row 1 under a table message title.
            if (null != m_lstChild[1])
            {
                RichText.convertToRichText(ref strContent);
                setItemData(m_lstChild[1], string.Format(FTableMgr.Instance.GetPopMsgStr(1001015)), getDefaultContentColor(strContent));
            }
           
                       
            if (null != bt)
            {
                ButtonJoin _bj = bt.GetComponent<ButtonJoin>();
                if (null != _bj)
                {
                    _bj.setUrl(strActUrl);
                }
            }

            //更新活动条目
            if (null != mSpriteTitle)
            {
                mSpriteTitle.UpdateAnchors();
            }


            //活动时间
            Logger.d("dtShowBegTime:" + dtShowBegTime);
            // A "0" begin or end time hides row 0 and the title and sprite of row 1, but keeps the
            // content of row 1 visible. Otherwise both rows are shown, and row 0 gets the range
            // formatted with a pattern from the table.
            if (dtShowBegTime.Equals("0") || dtShowEndTime.Equals("0"))
            {
                if (null != m_lstChild[0])
                {
                    m_lstChild[1].m_labItemTitle.gameObject.SetActive(false);
                    m_lstChild[1].m_sprItemContent.gameObject.SetActive(false);
                    m_lstChild[0].gameObject.SetActive(false);
                }
            }
            else
            {               
                if (null != m_lstChild[0])
                {
                    m_lstChild[0].gameObject.SetActive(true);
                    m_lstChild[1].gameObject.SetActive(true);
                    m_lstChild[1].m_labItemTitle.gameObject.SetActive(true);
                    m_lstChild[1].m_sprItemContent.gameObject.SetActive(true);
                    
                    DateTime timeA = StampToDateTime(dtShowBegTime);
                    DateTime timeB = StampToDateTime(dtShowEndTime);
                    if (null != m_lstChild[1])
                    {
                        setItemData(m_lstChild[0], FTableMgr.Instance.GetPopMsgStr(1001016), string.Format(FTableMgr.Instance.GetPopMsgStr(1001018), timeA.ToString(FTableMgr.Instance.GetPopMsgStr(1001017)), timeB.ToString(FTableMgr.Instance.GetPopMsgStr(1001017))));
                    }
                }
                else
                {
                    Logger.d("set false");
                }

            }

            //开服公告
            if (sNotice.Trim().Equals(string.Empty))
            {
                if (null != m_lstChild[2])
                {
                    // A notice that is only whitespace hides row 2.
                    m_lstChild[2].gameObject.SetActive(false);                   
                }
            }
            else
            {
                if (null != m_lstChild[2])
                {
                    m_lstChild[2].gameObject.SetActive(true);
                    RichText.convertToRichText(ref sNotice);
                    if (null != m_lstChild[2])
                    {                    
                        setItemData(m_lstChild[2], FTableMgr.Instance.GetPopMsgStr(1001019), getDefaultContentColor(sNotice));
                    }
                }
            }

            
            if (null != sv)
            {                
                // Resets the scroll view's position and clip offset and marks the panel dirty so
                // it redraws.
                sv.transform.localPosition = new Vector3(3, -3, 0);
                
                sv.GetComponent<UIPanel>().clipOffset = new Vector2(0, -1);
                sv.GetComponent<UIPanel>().SetDirty();
            }
            
            if (null != GameObject_scroll)
            {
                // The collider is resized to the widgets first; a height under 300 disables it,
                // and any other height enables it.
                NGUITools.UpdateWidgetCollider(GameObject_scroll);

                BoxCollider b = GameObject_scroll.GetComponent<BoxCollider>();
                if (null != b)
                {
                    if (b.size.y < 300)
                    {
                        b.enabled = false;
                    }
                    else
                    {
                        b.enabled = true;
                    }
                }
            }          
            
            if(null!=m_table)
            {
                // The table repositions on its next update.
                m_table.repositionNow = true;
            }
        }

        /// <summary>
        /// Writes to the widgets at once, so it relies on Awake having built the rows.
        /// </summary>
        public void SetInfo(string title, string content, string url, string dtShowBegTime,string dtShowEndTime,string sNotice)
        {
            strContent = content;
            strActUrl = url;
            strTitle = title;
            Logger.d("in set info:"+title);

            this.dtShowBegTime = dtShowBegTime;
            this.dtShowEndTime = dtShowEndTime;

            this.sNotice = sNotice;
            
            setVal();
        }

        /// <summary>
        /// Wraps the text in an NGUI color tag closed by [-] for two service types; any other type
        /// gets the text unchanged.
        /// </summary>
        string getDefaultContentColor(string strContent)
        {            
            if (CUserData.user.sServiceType.Equals("9lz"))
            {
                return "[9c9c9c]" + strContent + "[-]";
            }
            else if (CUserData.user.sServiceType.Equals("fenbevo"))
            {
                return "[94c8ec]" + strContent + "[-]";
            }
            return strContent;
        }

    }
}
