using UnityEngine;
using protocol;

/// <summary>
/// One row of the mail list. Each Set method records the mail and its type, sets the header icons
/// and labels, and then calls SetMailBaseInfo to fill the time label and the first attachment.
/// OnClickMail and GetLeaveTime read the stored m_mail and mailType, so a Set method must run
/// before either is used.
/// </summary>
public class FMailItem : MonoBehaviour
{
    /// <summary>
    /// Assigned by every Set method right after its null check. GetLeaveTime and OnClickMail read
    /// this field rather than taking a parameter.
    /// </summary>
    public protocol.Mail m_mail;//当前邮件
    public UITexture friendHeadIcon;//好友头像,系统提示无
    public GameObject sysHeadIconClose;//信件关闭
    public GameObject sysHeadIconOpen;//信件开启 未读则为关闭状态,已读为开启状态

    public UILabel roleNamelabel;//邮件标题
    public UILabel Contentlabel;//信件内容
    public UILabel timelabel;//离现在时间

    public UISprite pinzhi;
    public GameObject suipian;
    public GameObject xianshiGo;
    public UITexture itemIcon;//附件图标
    public UILabel itemnumlabel;//附件数量
    public UILabel attachNumlabel;//附加道具数量
    public GameObject attachNumGo;

    /// <summary>
    /// Set by whichever Set method ran last. GetLeaveTime uses it to choose how days are shown, and
    /// OnClickMail uses it to decide whether to send a read operation.
    /// </summary>
    public MailCommType mailType;//邮件类型

    void Start()
    {
    }

    /// <summary>
    /// Buckets the elapsed time. Under one minute uses message 429. Under 60 minutes uses 430 with
    /// the minute count. Up to 24 hours uses 431 with the hour count. Anything longer is shown in
    /// days.
    /// </summary>
    public string GetLeaveTime()
    {
        uint createTime = m_mail.dwCreateTime;

        // If the server clock is behind the creation time, elapsed time is clamped to 0 instead of
        // underflowing the unsigned subtraction.
        uint sec = (uint)((FGlobalPlayerData.Instance.NowServerTime < createTime) ? 0 : (int)(FGlobalPlayerData.Instance.NowServerTime - createTime));

        uint totalMin = sec / 60;

        string lefttime;
        if (totalMin == 0)
        {
            lefttime = FTableMgr.Instance.GetPopMsgStr(429);
        }
        else if (totalMin < 60)
        {
            lefttime = string.Format(FTableMgr.Instance.GetPopMsgStr(430), totalMin.ToString());
        }
        else
        {
            uint totalHour = totalMin / 60;
            // The test is strictly greater, so 1440 to 1499 minutes still shows "24" hours. At
            // 1500 minutes the hour count is 25, which becomes 1 day.
            if (totalHour > 24)
            {
                uint totalDay = totalHour / 24;
                if (mailType == MailCommType.MailCommType_Important)
                {
                    lefttime = string.Format(FTableMgr.Instance.GetPopMsgStr(654), totalDay.ToString());
                }
                else
                {
                    // Other mail types show 30 minus the elapsed days, never below "0". For
                    // example, 26 hours gives 1 day and shows 29, while 45 days shows 0.
                    lefttime = string.Format(FTableMgr.Instance.GetPopMsgStr(432), 30 > totalDay ? (30 - totalDay).ToString() : "0");
                }

            }
            else
            {
                lefttime = string.Format(FTableMgr.Instance.GetPopMsgStr(431), totalHour.ToString());
            }
        }

        return lefttime;
    }

    /// <summary>
    /// 设置开发者系统消息
    /// </summary>
    /// <param name="mail"></param>
    public void SetItemSysteminfo(protocol.Mail mail)
    {
        if (null == mail)
        {
            return;
        }

        m_mail = mail;
        mailType = MailCommType.MailCommType_System;

        // bIsRead 0 shows the closed icon and 1 shows the open icon. Any other value shows
        // neither.
        sysHeadIconClose.SetActive(mail.bIsRead == 0);
        sysHeadIconOpen.SetActive(mail.bIsRead == 1);

        friendHeadIcon.gameObject.SetActive(false);

        // A row with id -1 gets fixed texts and no time or attachment. Clicking it opens
        // AmsManager's dialog instead of the mail detail.
        if (m_mail.iID == -1)
        {
            roleNamelabel.text = FTableMgr.Instance.GetPopMsgStr(433);
            Contentlabel.text = FTableMgr.Instance.GetPopMsgStr(434);
            timelabel.text = string.Empty;
            itemIcon.transform.parent.gameObject.SetActive(false);
            if (null != attachNumGo)
            {
                attachNumGo.SetActive(false);
            }
        }
        else
        {
            roleNamelabel.text = FTableMgr.Instance.GetPopMsgStr(435);//标题(全游戏不可修改)
            // For system mail the title label holds a fixed string, so the mail's own title goes
            // into the content label.
            Contentlabel.text = FTableMgr.BytesToString(ref mail.szTitle);
            SetMailBaseInfo(mail);
        }
    }

    /// <summary>
    /// 设置社交好友消息
    /// </summary>
    /// <param name="mail"></param>
    public void SetItemFriendInfo(protocol.Mail mail)
    {
        if (null == mail)
        {
            return;
        }
        m_mail = mail;
        mailType = MailCommType.MailCommType_Friend;

        // Returning here leaves every label as it was, even though m_mail and mailType have
        // already been replaced.
        if (mail.stMailData == null)
        {
            FFileLogger.LogError("friendmail stMailData is null");
            return;
        }

        FriendBaseInfo info = mail.stMailData.stFriendPresentVigor;
        // When the friend info is missing, the name and head icon keep their previous contents,
        // but the content and base info below are still filled.
        if (null == info)
        {
            FFileLogger.LogError("FMailItem::setItemFriendInfo() mail.stMailData.stFriendPresentVigor is null. mailId:" + mail.iID);
        }
        else
        {
            roleNamelabel.text = FTableMgr.BytesToString(ref info.szFreindName);

            FriendNewBaseInfo friend = FFriendSysManager.Instance.GetFriendById((ulong)info.llFriendID, false);
            // The head is hidden while its texture is assigned and shown again after the system
            // icons are turned off.
            friendHeadIcon.gameObject.SetActive(false);
            if (null != friend)
            {
                MSDKUserMgr.Instance.GetUserIcon(friend.ullGID.ToString(), ref friendHeadIcon);
            }
            else
            {
                friendHeadIcon.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
                FFileLogger.Log("FMailItem::setItemFriendInfo() baseinfo is null. friendId:" + info.llFriendID);
            }

            sysHeadIconClose.SetActive(false);
            sysHeadIconOpen.SetActive(false);
            friendHeadIcon.gameObject.SetActive(true);
        }

        Contentlabel.text = FTableMgr.BytesToString(ref mail.szContent);
        SetMailBaseInfo(mail);
    }

    /// <summary>
    /// 设置重要通知
    /// </summary>
    /// <param name="mail"></param>
    public void SetImportMailItemInfo(protocol.Mail mail)
    {
        if (null == mail)
        {
            return;
        }

        m_mail = mail;
        mailType = MailCommType.MailCommType_Important;

        sysHeadIconClose.SetActive(mail.bIsRead == 0);
        sysHeadIconOpen.SetActive(mail.bIsRead == 1);

        friendHeadIcon.gameObject.SetActive(false);
        roleNamelabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Import_Mail_Send_Name_ID);//重要通知(全游戏不可修改)
        Contentlabel.text = FTableMgr.BytesToString(ref mail.szTitle);
        SetMailBaseInfo(mail);
    }

    private void SetMailBaseInfo(protocol.Mail mail)
    {
        if (null == mail)
        {
            return;
        }

        // GetLeaveTime reads m_mail, not this parameter. Every caller sets m_mail to the same mail
        // first, so the two agree.
        timelabel.text = GetLeaveTime();

        // Only the first entry of astAttachList is displayed. The count label shows "X" plus the
        // number of attachments, so 3 becomes "X3".
        if (mail.chAttachNum > 0)//检测是否有附件
        {
            itemIcon.enabled = true;
            itemnumlabel.enabled = true;
            if (null != attachNumlabel)
            {
                attachNumlabel.enabled = true;
                attachNumlabel.text = "X"+mail.chAttachNum;
            }
            if (null != attachNumGo)
            {
                attachNumGo.SetActive(true);
            }
            //图标
            itemIcon.transform.parent.gameObject.SetActive(true);
            AttachData data = mail.astAttachList[0];

            // For resource 1008 the amount shown is the 50014 global value plus iResNum times the
            // VIP rate divided by 100, using integer maths. For example, value 100, num 50 and
            // rate 120 give 100 + 6000 / 100 = 160.
            if (data.iResId != 1008//不是朋友赠送金币
                )
            {
                itemnumlabel.text = data.iResNum.ToString();
            }
            else
            {
                tdrStruct.ResVipCfg resVipCfg = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel);
                tdrStruct.ResGlobalCfg globalCfgData = FTableMgr.Instance.globalCfg.FindRecord(50014);
                itemnumlabel.text = (globalCfgData.iValue + data.iResNum * resVipCfg.iFriendHelpGoldAwardRate / 100).ToString();
            }

            tdrStruct.ResItemInfo itemRes = StorageModule.Instance.GetLocalItemDescByResID(data.iResId);//通过ID查配置表 得到资源表

            // This return comes after the icon container and count label are already shown, so the
            // icon, fragment marker and quality frame keep whatever they held before.
            if (null == itemRes)
            {
                FFileLogger.LogError("FMailItem::SetMailBaseInfo() resItemInfo is null. mailId:" + mail.iID + " resId:" + data.iResId);
                return;
            }

            if (itemRes.iType == (int)ResourceItemType.RESOURCE_ITEM_HECHENG)//道具为碎片,根据碎片表查id
            {
                // Uses iComposeID when it is nonzero and falls back to the attachment's own id
                // when it is 0.
                FUICommon.SetItemIcon(itemRes.iComposeID == 0 ? data.iResId : itemRes.iComposeID, itemIcon, data.iParam1, xianshiGo);

                if (suipian != null)
                {
                    suipian.SetActive(true);
                }
                else
                {
                    FDebug.LogError("icon's suipian child is null");
                }
            }
            else
            {
                FUICommon.SetItemIcon(data.iResId, itemIcon, data.iParam1, xianshiGo);

                if (suipian != null)
                {
                    suipian.SetActive(false);
                }
            }

            if (pinzhi != null)
            {
                pinzhi.gameObject.SetActive(true);
                // The quality frame colour is chosen by FMailUtil from the item type, the
                // attachment's iParam1 and its resource id.
                FMailUtil.SetItemColor(itemRes.iType, ref pinzhi, data.iParam1, data.iResId);
            }
        }
        else
        {
            // With no attachments, the container is hidden and the icon and count labels are
            // disabled, so nothing from a reused row stays visible.
            itemIcon.transform.parent.gameObject.SetActive(false);
            itemIcon.enabled = false;
            itemnumlabel.enabled = false;
            if (null != attachNumlabel)
            {
                attachNumlabel.enabled = false;
            }
            if (null != attachNumGo)
            {
                attachNumGo.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 响应 + 点中邮件
    /// </summary>
    public void OnClickMail()
    {
        // Only an unread important mail sends a read operation here, before the detail panel
        // opens. Other types open the detail panel directly.
        if (m_mail.iID != -1)
        {
            if (mailType == MailCommType.MailCommType_Important && m_mail.bIsRead == 0)
            {
                FMailManager.Instance.MailOperation(m_mail.iID, MailOpType.MailOpType_Read, MailCommType.MailCommType_Important, false);
            }

            FFrontEndHUD.Instance.mailPanel.ShowMailDetailPanel(m_mail.iID, mailType);
        }
        else
        {
            AmsManager.Instance.ShowGongGaoDialog();
        }
    }

    void OnDestroy()
    {
        // Unloads whatever texture the friend head holds, whether it came from GetUserIcon or the
        // default icon, and then clears the reference.
        Resources.UnloadAsset(friendHeadIcon.mainTexture);
        friendHeadIcon.mainTexture = null;
    }
}

/// <summary>
/// Pairs a mail with its type so both can be passed around together.
/// </summary>
public class PopMail
{
    public MailCommType mailType;
    public protocol.Mail mail;

    public PopMail(MailCommType type, protocol.Mail newMail)
    {
        mailType = type;
        mail = newMail;
    }
}
