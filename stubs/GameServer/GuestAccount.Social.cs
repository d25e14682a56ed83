// Stands in for the game server's social store: a role's friends, mail box and guild.
using System.Collections.Generic;
using System.Text;
using protocol;

public partial class GuestAccount
{
    /// <summary>Game friends by role id; a friendship is kept on both sides.</summary>
    public List<ulong> Friends = new List<ulong>();
    /// <summary>The guild the role belongs to; 0 for none.</summary>
    public ulong GuildID;
    private Dictionary<MailCommType, List<Mail>> mails;
    private int nextMailID = 1;

    /// <summary>
    /// The mail box by kind. A new role's holds the welcome mail, with weapon upgrade items attached.
    /// </summary>
    public Dictionary<MailCommType, List<Mail>> Mails
    {
        get
        {
            if (mails == null)
            {
                mails = new Dictionary<MailCommType, List<Mail>>();
                mails[MailCommType.MailCommType_System] = new List<Mail>();
                mails[MailCommType.MailCommType_Friend] = new List<Mail>();
                mails[MailCommType.MailCommType_Important] = new List<Mail>();
                Mail welcome = NewMail(MailTypeDefine.MAIL_TYPE_SYS_NOTICE, "欢迎", "新兵补给已随信附上，请查收。");
                welcome.chAttachNum = 1;
                welcome.astAttachList[0].iResId = 11001;
                welcome.astAttachList[0].iResNum = 2;
                mails[MailCommType.MailCommType_System].Add(welcome);
            }
            return mails;
        }
    }

    public Mail NewMail(MailTypeDefine type, string title, string content)
    {
        Mail mail = new Mail();
        mail.ullRecverID = RoleGID;
        mail.chMailType = (sbyte)type;
        mail.iID = nextMailID++;
        mail.dwCreateTime = GameServer.Now();
        mail.szTitle = Encoding.UTF8.GetBytes(title);
        mail.szContent = Encoding.UTF8.GetBytes(content);
        return mail;
    }

    /// <summary>What others see of the role: its id, name and level.</summary>
    public FriendNewBaseInfo FriendInfo()
    {
        FriendNewBaseInfo info = new FriendNewBaseInfo();
        info.ullGID = RoleGID;
        info.stRoleBaseInfo.szName = Encoding.UTF8.GetBytes(RoleName);
        info.stRoleBaseInfo.iLevel = MainRole != null ? MainRole.iLevel : 1;
        info.stMsdkFriendInfo.szOpenId = Encoding.UTF8.GetBytes(OpenID);
        info.stMsdkFriendInfo.szNickName = Encoding.UTF8.GetBytes(RoleName);
        return info;
    }
}
