/*
 * Fills the mail screen from FMailManager's lists: ShowTab lists one kind of mail and
 * ShowMailDetailPanel shows one mail. ShowTab draws rows from a pool that only grows, made from
 * the prefab under the grid and reused on every tab. OnEnable hides the detail and redraws the tab
 * last shown, so reopening the screen returns to the same kind of mail. ShowMailDetailPanel stores
 * the shown mail's id and kind, and the take button later sends those two, so a take only makes
 * sense after a detail has been shown.
 */
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// The mail screen: one tab per kind of mail (system, friend, important), the tab's mails as
/// FMailItem rows, and the detail of the mail clicked (title, content, and the time it was sent).
/// Showing a system or friend mail's detail marks it read; an important mail is marked read by
/// its row when clicked. The detail's take button, shown while the mail has attachments, asks
/// the server for them.
/// </summary>
public class FMailPanel : MonoBehaviour
{
    public UIGrid mailGrid;
    public GameObject mailItemPrefab;
    public GameObject detailRoot;
    public UILabel detailTitle;
    public UILabel detailContent;
    public UILabel detailTime;
    public GameObject btnGetAttach;
    public GameObject emptyTips;

    /// <summary>
    /// The tab shown last. OnEnable redraws it, and it starts on system mail.
    /// </summary>
    private MailCommType curType = MailCommType.MailCommType_System;
    /// <summary>
    /// Set only when a detail is shown; OnClickGetAttach sends this id and detailType.
    /// </summary>
    private int detailMailID;
    private MailCommType detailType;
    private readonly List<FMailItem> rows = new List<FMailItem>();

    /// <summary>
    /// Hooks the panel to the HUD and the take button, then hides the panel, so it stays closed
    /// until something activates it.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.mailPanel = this;
        if (btnGetAttach != null)
        {
            UIEventListener.Get(btnGetAttach).onClick = OnClickGetAttach;
        }
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._mailPanel == this)
        {
            FFrontEndHUD.Instance.mailPanel = null;
        }
    }

    void OnEnable()
    {
        HideDetail();
        ShowTab(curType);
    }

    /// <summary>Lists the mails of a kind, newest first.</summary>
    public void ShowTab(MailCommType type)
    {
        curType = type;
        // Sorts a copy, so the manager's list keeps the order the server sent.
        List<Mail> list = new List<Mail>(FMailManager.Instance.GetMailList(type));
        // Sorts by dwCreateTime, largest first: mails sent at 300 and 500 list the 500 one first.
        list.Sort(delegate(Mail a, Mail b) { return b.dwCreateTime.CompareTo(a.dwCreateTime); });

        for (int i = 0; i < list.Count; i++)
        {
            FMailItem row = GetRow(i);
            if (row == null)
            {
                // With no grid, no prefab or no FMailItem on the prefab, the listing stops and the
                // remaining mails get no row.
                break;
            }
            row.gameObject.SetActive(true);
            switch (type)
            {
                case MailCommType.MailCommType_Friend:
                    row.SetItemFriendInfo(list[i]);
                    break;
                case MailCommType.MailCommType_Important:
                    row.SetImportMailItemInfo(list[i]);
                    break;
                default:
                    row.SetItemSysteminfo(list[i]);
                    break;
            }
        }
        // Rows past the list's end stay in the pool, only hidden, ready for a later tab with more
        // mails.
        for (int i = list.Count; i < rows.Count; i++)
        {
            rows[i].gameObject.SetActive(false);
        }
        if (emptyTips != null)
        {
            emptyTips.SetActive(list.Count == 0);
        }
        if (mailGrid != null)
        {
            mailGrid.Reposition();
        }
    }

    private FMailItem GetRow(int index)
    {
        // Creates rows until the index exists: asking for index 3 while holding 2 rows adds two
        // more.
        while (rows.Count <= index)
        {
            if (mailGrid == null || mailItemPrefab == null)
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(mailGrid.gameObject, mailItemPrefab);
            FMailItem row = go.GetComponent<FMailItem>();
            if (row == null)
            {
                return null;
            }
            rows.Add(row);
        }
        return rows[index];
    }

    public void ShowMailDetailPanel(int mailID, MailCommType type)
    {
        Mail mail = FMailManager.Instance.FindMail(mailID, type);
        if (mail == null)
        {
            FFileLogger.LogWarning("[FMailPanel] no mail " + mailID + " of " + type);
            return;
        }
        // The read request also sets bIsRead to 1 on this same mail object at once, so the row
        // shows it read without waiting for the server.
        if (type != MailCommType.MailCommType_Important && mail.bIsRead == 0)
        {
            FMailManager.Instance.MailOperation(mailID, MailOpType.MailOpType_Read, type, true);
        }
        if (detailRoot != null)
        {
            detailRoot.SetActive(true);
        }
        if (detailTitle != null)
        {
            detailTitle.text = FTableMgr.BytesToString(ref mail.szTitle);
        }
        if (detailContent != null)
        {
            detailContent.text = FTableMgr.BytesToString(ref mail.szContent);
        }
        if (detailTime != null)
        {
            // dwCreateTime counts seconds from 1970-01-01 UTC and is shown in the device's local
            // time: 86400 shows 1970-01-02 00:00 where local time is UTC.
            detailTime.text = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(mail.dwCreateTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
        }
        detailMailID = mailID;
        detailType = type;
        if (btnGetAttach != null)
        {
            // A chAttachNum of 0 hides the button, so the take request is only offered for mails
            // with attachments.
            btnGetAttach.SetActive(mail.chAttachNum > 0);
        }
    }

    /// <summary>The detail's take button: the shown mail's attachments.</summary>
    public void OnClickGetAttach(GameObject go)
    {
        // isSilent is false here, unlike reading, so this request goes out with the wait mask.
        FMailManager.Instance.MailOperation(detailMailID, MailOpType.MAILOPTYPE_GETATTACH, detailType, false);
    }

    public void HideDetail()
    {
        if (detailRoot != null)
        {
            detailRoot.SetActive(false);
        }
    }
}
