using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// The player's mail box, one list per kind (system, friend, important). GetAllMail asks the
/// server for every list; each list comes back as a list notify (MailRes op 2) that replaces the
/// list of its kind. An important mail not yet read pops up on its own, one at a time, while
/// pop-ups are allowed (FGlobalMiscData.IsPopMailEnable); once popped it is remembered in
/// FGlobalMiscData.AryLocalReadImportMail and marked read, so it never pops again.
/// </summary>
public class FMailManager : MonoBehaviour
{
    private static FMailManager instance;
    public static FMailManager Instance
    {
        get
        {
            if (instance == null && FGameRoot.HasInstance())
            {
                instance = FGameRoot.Instance.mailManager;
            }
            return instance;
        }
    }

    private readonly Dictionary<MailCommType, List<Mail>> mails = new Dictionary<MailCommType, List<Mail>>();
    private readonly Queue<Mail> waitPopMails = new Queue<Mail>();
    private bool registered;

    void Awake()
    {
        instance = this;
        InstanceInit();
    }

    void OnDestroy()
    {
        if (registered && FNetMsgManager.Instance != null)
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MAIL_RES, HandleMailRes);
        }
        registered = false;
        if (instance == this)
        {
            instance = null;
        }
    }

    public void InstanceInit()
    {
        mails.Clear();
        waitPopMails.Clear();
        if (!registered && FNetMsgManager.Instance != null)
        {
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MAIL_RES, HandleMailRes);
            registered = true;
        }
    }

    /// <summary>The mails of a kind as the server last listed them (never null).</summary>
    public List<Mail> GetMailList(MailCommType type)
    {
        List<Mail> list;
        if (!mails.TryGetValue(type, out list))
        {
            list = new List<Mail>();
            mails[type] = list;
        }
        return list;
    }

    public Mail FindMail(int mailID, MailCommType type)
    {
        return GetMailList(type).Find(delegate(Mail m) { return m.iID == mailID; });
    }

    /// <summary>How many mails of every kind are not read.</summary>
    public int GetUnReadMailNum()
    {
        int count = 0;
        foreach (List<Mail> list in mails.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].bIsRead == 0)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>No mail of any kind is held.</summary>
    public bool IsMailEmpty()
    {
        foreach (List<Mail> list in mails.Values)
        {
            if (list.Count > 0)
            {
                return false;
            }
        }
        return true;
    }

    public void GetAllMail()
    {
        MailReq req = new MailReq();
        req.chOp = (sbyte)MailOpType.MAILOPTYPE_LISTALL;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MAIL_REQ, req, null, false, true);
    }

    /// <summary>
    /// Sends an operation on one mail, naming the mail where the operation's request has room
    /// for it (taking its attachment). Reading marks the mail read here at once (the server is
    /// told with a mark-read request); isSilent sends without the wait mask.
    /// </summary>
    public void MailOperation(int mailID, MailOpType op, MailCommType type, bool isSilent)
    {
        MailReq req = new MailReq();
        if (op == MailOpType.MailOpType_Read)
        {
            Mail mail = FindMail(mailID, type);
            if (mail != null)
            {
                mail.bIsRead = 1;
            }
            req.chOp = (sbyte)MailOpType.MAILOPTYPE_MARK_READ;
            MailMarkReadReq markRead = (MailMarkReadReq)req.stDataReq.select((long)MailOpType.MAILOPTYPE_MARK_READ);
            markRead.iID = mailID;
            markRead.bMailCommType = (byte)type;
        }
        else
        {
            req.chOp = (sbyte)op;
            MailMarkReadReq named = req.stDataReq.select((long)op) as MailMarkReadReq;
            if (named != null)
            {
                named.iID = mailID;
                named.bMailCommType = (byte)type;
            }
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MAIL_REQ, req, null, false, isSilent);
    }

    /// <summary>Shows the next important mail waiting, if pop-ups are allowed now.</summary>
    public void PopWaitMail()
    {
        if (waitPopMails.Count == 0 || !FGlobalMiscData.Instance.IsPopMailEnable)
        {
            return;
        }
        Mail mail = waitPopMails.Dequeue();
        RememberPopped(mail.iID);
        FPopMsgMgr.Instance.Show(FTableMgr.BytesToString(ref mail.szContent), POPMSG_TYPE.OK, FTableMgr.BytesToString(ref mail.szTitle),
            delegate(bool ok)
            {
                MailOperation(mail.iID, MailOpType.MailOpType_Read, MailCommType.MailCommType_Important, true);
                PopWaitMail();
            });
    }

    bool HandleMailRes(ushort msgID, ref CSMsgBody pkg)
    {
        MailRes res = pkg.stMailRes;
        if (res == null)
        {
            return false;
        }
        if (res.iCode != 0)
        {
            FFileLogger.LogError("[FMailManager] op " + res.chOp + " failed: " + res.iCode);
            if (FTableMgr.Instance.GetPopMsgType(res.iCode) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(res.iCode), 2f);
            }
            return false;
        }
        if (res.chOp == (sbyte)MailOpType.MAILOPTYPE_LISTNOTIFY && res.stDataRes != null && res.stDataRes.stMailListNotify != null)
        {
            OnMailList(res.stDataRes.stMailListNotify);
        }
        return true;
    }

    /// <summary>Replaces the list of the notify's kind and queues the important mails not yet popped.</summary>
    public void OnMailList(MailListNotify notify)
    {
        MailCommType type = (MailCommType)notify.bMailCommType;
        if (notify.bMailCommType == 0)
        {
            type = (notify.bIsSysMail != 0) ? MailCommType.MailCommType_System : MailCommType.MailCommType_Friend;
        }
        List<Mail> list = GetMailList(type);
        list.Clear();
        for (int i = 0; notify.astMailList != null && i < notify.iTotalNum && i < notify.astMailList.Length; i++)
        {
            if (notify.astMailList[i] != null)
            {
                list.Add(notify.astMailList[i]);
            }
        }
        if (type != MailCommType.MailCommType_Important)
        {
            return;
        }
        List<int> popped = new List<int>(FGlobalMiscData.AryLocalReadImportMail);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].bIsRead == 0 && !popped.Contains(list[i].iID) && !waitPopMails.Contains(list[i]))
            {
                waitPopMails.Enqueue(list[i]);
            }
        }
        PopWaitMail();
    }

    private static void RememberPopped(int mailID)
    {
        List<int> popped = new List<int>(FGlobalMiscData.AryLocalReadImportMail);
        if (!popped.Contains(mailID))
        {
            popped.Add(mailID);
            FGlobalMiscData.AryLocalReadImportMail = popped.ToArray();
        }
    }
}
