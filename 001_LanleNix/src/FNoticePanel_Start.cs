/*
 * Runs the start-up text notice sequence taken from MSDK. CheckHasNotice fetches the notices and
 * shows the first one; each OK click hides the current notice and shows the next. After the last
 * one, the index returns to -1 and noticeOverCallBack is called. On a device's first run outside
 * review, a special statement built from table strings is placed first in the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FNoticePanel_Start : MonoBehaviour
{
    public GameObject NotifyOKBtn;
    public UILabel labelNotifyTitle;
    public UILabel labelNotifyContent;

    public NOTICE_INFO_CALLBACK noticeOverCallBack;

    private List<NoticeInfo> noticeInfos;
    /// <summary>
    /// Index of the notice on screen, or -1 when none is showing; IsNoticeOver reads it.
    /// </summary>
    private int curShowingIndex = -1;
    
    void Awake()
    {
        if (NotifyOKBtn != null)
        {
            UIEventListener.Get(NotifyOKBtn).onClick = OnBtnOKClick;
        }

        transform.localPosition = new Vector3(0, 0, 0);

        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Returns true only if there is at least one notice and the first one is now showing. It
    /// returns false when MSDK is absent or the list is empty.
    /// </summary>
    public bool CheckHasNotice()
    {
        if (MSDK.Instance != null)
        {
            noticeInfos = MSDK.Instance.getNoticeData(NoticeType.All, "34");

            // 审核的时候不弹"特别声明"的公告
            if (!FGlobalMiscData.Instance.isAppleReview)
            {
                // The PlayerPrefs flag is set as soon as the statement is queued, so the statement
                // appears at most once per device, even if it is never dismissed.
                int hasPlayed = PlayerPrefs.GetInt("OBLERO_USER_DATA_NOTICE_PLAYED", -1);
                if (hasPlayed < 0)
                {
                    if (noticeInfos == null)
                    {
                        noticeInfos = new List<NoticeInfo>();
                    }

                    NoticeInfo item = new NoticeInfo();
                    item.contentType = NoticeContentType.Text;
                    item.noticeContent = FTableMgr.Instance.GetPopMsgStr(410) +
                                         FTableMgr.Instance.GetPopMsgStr(411) +
                                         FTableMgr.Instance.GetPopMsgStr(412);
                    item.noticeTitle = FTableMgr.Instance.GetPopMsgStr(409); //特别声明
                    // Inserting at index 0 makes the statement show before any MSDK notice.
                    noticeInfos.Insert(0, item);

                    PlayerPrefs.SetInt("OBLERO_USER_DATA_NOTICE_PLAYED", 1);
                }
            }
            
            if (noticeInfos != null && noticeInfos.Count > 0)
            {
                ShowNoticeInfo(0);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    private void OnBtnOKClick(GameObject btn)
    {
        HideNoticeInfo();
    }

    private void HideNoticeInfo()
    {
        gameObject.SetActive(false);

        // After the last index, the index is reset to -1 before the callback runs, so IsNoticeOver
        // already reports true inside the callback.
        if (curShowingIndex >= noticeInfos.Count - 1)
        {
            curShowingIndex = -1;
			if (noticeOverCallBack != null)
			{
            	noticeOverCallBack();
			}
        }
        else
        {
            ShowNoticeInfo(curShowingIndex + 1);
        }
    }

    private void ShowNoticeInfo(int index)
    {
        FDebug.Log("ShowNoticeInfo: " + index);
        if (noticeInfos != null && index < noticeInfos.Count)
        {
            curShowingIndex = index;
            gameObject.SetActive(true);
            labelNotifyContent.text = noticeInfos[index].noticeContent;
            labelNotifyTitle.text = noticeInfos[index].noticeTitle;
        }
        else
        {
            FDebug.LogWarning("Show Notice Info out of index range:" + index);
        }
    }

    public bool IsNoticeOver()
    {
        if (noticeInfos == null)
            return true;

        // Also true before the first notice is shown and after the sequence ends, because the
        // index is -1 in both cases.
        return curShowingIndex < 0 || curShowingIndex >= noticeInfos.Count;
    }
}
