/*
 * Simulates the guild server on the client, so the guild UI can run without a network connection.
 * Start seeds ten recommended guilds. Each public Req_ method first changes the local state: the
 * player's guild, its members, its applicants and its log. It then uses Unity's Invoke to run a
 * matching Command_ method after 0.1 to 0.3 seconds. That method builds a CSMsgBody response and
 * hands it to the FGuildManager handler. Arguments pass from a Req_ method to its Command_ method
 * through the fields tmpGuild, tmpPosition and bJoinOther, so a second request of the same kind
 * before the delay ends overwrites the first one's values.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FGuildSystemTest : MonoBehaviour
{

    /// <summary>
    /// Holds the ID for the pending response: a guild ID for a join request, but a member's role ID
    /// for firing, appointing or confirming an applicant.
    /// </summary>
    public ulong tmpGuild;
    /// <summary>
    /// Holds the new position for an appointment response. For an applicant confirmation it holds
    /// the result code instead: 1 means agreed and 2 means rejected.
    /// </summary>
    public sbyte tmpPosition;

    /// <summary>
    /// Filled once in Start with the ten seeded guilds and returned as the recommendation list.
    /// Element 0 is the guild with ID 1000001, the only one with bJoinState 0.
    /// </summary>
    List<GuildSummary> recommendList = new List<GuildSummary>();
    /// <summary>
    /// Holds the same guilds as recommendList, keyed by ullID. Req_JoinGuild uses it to ignore IDs
    /// that were never seeded.
    /// </summary>
    Dictionary<ulong, GuildSummary> recommendDic = new Dictionary<ulong, GuildSummary>();
    /// <summary>
    /// Collects the guild IDs the player applied to but did not join directly. Only its count is
    /// reported by Command_QueryApplyGuildList.
    /// </summary>
    List<ulong> recommendApplyList = new List<ulong>();
    /// <summary>
    /// The player's own guild, filled either by joining (CopyGuildDetail) or by creating one
    /// (Req_CreateGuild), and returned as-is by Command_QueryGuildDetail.
    /// </summary>
    GuildDetail selfGuildInfo = new GuildDetail();
    List<GuildMemberDetail> memberList = new List<GuildMemberDetail>();
    /// <summary>
    /// Applicants to the player's guild. Req_CreateGuild appends to it without clearing it, so each
    /// creation adds nine more entries. Req_AddApplyRole removes one entry per call.
    /// </summary>
    List<ApplyForJoinGuildPlayer> applyList = new List<ApplyForJoinGuildPlayer>();
    /// <summary>
    /// Log entries are only ever appended here, in call order, and are returned whole by
    /// Command_QueryLogView.
    /// </summary>
    List<GuildLogNode> logViewList = new List<GuildLogNode>();

    /// <summary>
    /// Nine slogans. Start picks one with Random.Range(0, 9), whose integer form excludes the upper
    /// bound, so indices 0 to 8 cover every entry.
    /// </summary>
    string[] slogon = {"效率成就品牌，诚信铸就未来。",
                    "只要精神不滑坡，办法总比困难多。",
                    "建设节约型企业从我做起，节约就是效益节约就是增效。",
                    "实施三大战略创信誉，培育企业文化树形象。",
                    "因为有我，所以会更好。",
                    "不要小看自己，人有无限可能。",
                    "态度决定一切，细节决定成败。",
                    "只有勇于承担责任，才能承担更大的责任。",
                    "多点沟通，少点抱怨。多点理解，少点争执。"};

    /// <summary>
    /// Names for generated members. The member loops read indices 1 to 9 only, so the first and
    /// last entries are not used.
    /// </summary>
    string[] globalName = {
                          "说爱才寂寞",
                          "简单、就好",
                          "蓝色的冰",
                          "小、泡泡。",
                          "晚 安 安╮",
                          "婲落ヽ紅顏誶",
                          "如影随形",
                          "望不穿的泪妆",
                          "言不由衷",
                          "丶爱上了瘾ゝ",
                          "芙蓉妹妹"
                          };

    /// <summary>
    /// Names for generated applicants, read at indices 1 to 9 by Req_CreateGuild.
    /// </summary>
    string[] globalName2 = {
                          "九轮真弓",
                          "冰儿",
                          "水晶之恋",
                          "冰莹",
                          "冰点",
                          "蓝色妖姬",
                          "朵朵",
                          "冷酷的云",
                          "一条寂寞的鱼",
                          "我心寂寞"
                          };
    public FGuildSystemTest()
    {

    }
    /// <summary>
    /// Unity calls this once before the first frame. For i = 1 to 10 it builds a guild with ID
    /// 1000000 + i, so IDs run from 1000001 to 1000010. Liveness is random in 400 to 19999, and the
    /// level is derived from it by GetGuildLevel. The member count is 1 to 50 against a maximum of
    /// 50.
    /// </summary>
    private void Start()
    {
        for(int i = 1; i < 11; ++i)
        {
            GuildSummary data = new GuildSummary();
            data.ullID = (ulong)(i + 1000000);
            data.szName = FTableMgr.StringToBytes(string.Format(FTableMgr.Instance.GetPopMsgStr(680), i.ToString()));
            data.dwLiveness = (uint)Random.Range(400, 20000);
            data.wLevel = (ushort)GetGuildLevel(data.dwLiveness);
            data.bBadge = (byte)Random.Range(0, FGuildManager.Global_Default_IconCount);
            data.dwMaxMemberNum = 50;
            data.wMemberCount = (ushort)Random.Range(1, 51);

            // Only the first guild gets join state 0. Req_JoinGuild treats that state as "join at
            // once"; every other guild gets state 1 and takes the apply path.
            if(i == 1)
            {
                data.bJoinState = 0;
            }
            else
            {
                data.bJoinState = 1;
            }
            data.szSlogon = FTableMgr.StringToBytes(slogon[Random.Range(0, 9)]);
            data.ullCaptainRoleID = 0;
            data.szCaptainName = FTableMgr.StringToBytes(string.Format(FTableMgr.Instance.GetPopMsgStr(1000019), i));

            recommendList.Add(data);
            recommendDic[data.ullID] = data;
            
        }
    }

    /// <summary>
    /// Maps liveness to a level band with inclusive upper limits of 500, 1000, 2000, 4000 and 8000,
    /// and anything above 8000 falls into the top band. For example, 1500 fails the checks against
    /// 500 and 1000, passes the check against 2000, and returns LevelType_HJ. Exactly 500 still
    /// returns LevelType_QT.
    /// </summary>
    GuildLevelType GetGuildLevel(uint liveness)
    {
      
        if(liveness <= 500)
        {
            return GuildLevelType.LevelType_QT;
        }
        else if(liveness <= 1000)
        {
            return GuildLevelType.LevelType_BY;
        }
        else if(liveness <= 2000)
        {
            return GuildLevelType.LevelType_HJ;
        }
        else if(liveness <= 4000)
        {
            return GuildLevelType.LevelType_BJ;
        }
        else if(liveness <= 8000)
        {
            return GuildLevelType.LevelType_ZS;
        }
        else
        {
            return GuildLevelType.LevelType_JZ;
        }

    }

   /// <summary>
   /// Builds the player's guild after a direct join. It copies the summary fields and then creates
   /// a fresh member list: the player first, with position Member, then nine generated members.
   /// </summary>
   void CopyGuildDetail(GuildSummary summary)
   {
       selfGuildInfo.ullID = summary.ullID;
       selfGuildInfo.szName = summary.szName;
       selfGuildInfo.szSlogon = summary.szSlogon;
       selfGuildInfo.wLevel = summary.wLevel;
       // Fixed at 10 to match the list built below: the player plus nine generated members.
       selfGuildInfo.wMemberCount = 10;
       selfGuildInfo.dwMaxMemberNum = summary.dwMaxMemberNum;
       // Starts from the summary's liveness; each generated member's liveness is added to it in
       // the loop below.
       selfGuildInfo.dwLiveness = summary.dwLiveness;
       selfGuildInfo.bBadge = summary.bBadge;
       selfGuildInfo.bJoinState = summary.bJoinState;
       selfGuildInfo.wLevelLimit = 1;


       // The list is cleared so that joining again replaces the old roster instead of adding to
       // it.
       memberList.Clear();

       GuildMemberDetail captain = new GuildMemberDetail();
       captain.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
       captain.szName = FTableMgr.StringToBytes(FGlobalPlayerData.Instance.PlayerName);
       int roleId = FRoleManager.Instance.GetActiveRoleGID();
       FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(roleId);
       if (roleData != null)
       {
           captain.wLevel = (ushort)roleData.level;
       }
       captain.dwLiveness = 1000;
       captain.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Member;
       captain.wLevel = 40;

       memberList.Add(captain);

       // The generated role IDs are start + 1 to start + 9, with start in 1000 to 9999, so the
       // nine IDs are consecutive and unique within one call.
       int start = Random.Range(1000, 10000);
       for(int i = 1; i < 10; ++i)
       {
           GuildMemberDetail menber = new GuildMemberDetail();
           menber.ullRoleID = (ulong)(start + i);
           menber.szName = FTableMgr.StringToBytes(globalName[i]);
           menber.wLevel = (ushort)Random.Range(1, 50);
           menber.dwLiveness = (uint)Random.Range(100, 10001);
           selfGuildInfo.dwLiveness += menber.dwLiveness;
           // The first generated member becomes Admin, so the joined guild always has exactly one
           // admin and no leader among the generated members.
           if(i == 1)
           {
               menber.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Admin;
           }
           else
           {
               menber.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Member;
           }

           memberList.Add(menber);
       }
   }


   /// <summary>
   /// Adds one log entry stamped with the current server time. Names longer than 12 characters are
   /// cut to their first 12 characters before being stored.
   /// </summary>
   void AddLog(string ueser, GuildLogViewOpType type)
   {
       if(ueser.Length > 12)
       {
           ueser = ueser.Substring(0, 12);
       }
       protocol.GuildLogNode node = new protocol.GuildLogNode();
       node.chType = (sbyte)type;
       node.szName = FTableMgr.StringToBytes(ueser);
       node.ullTime = FGlobalPlayerData.Instance.NowServerTime;
       logViewList.Add(node);
   }
   public void Req_RecommendGuildList()
   {
       // Invoke finds the method by its name string, so renaming any Command_ method without
       // updating these strings stops its response from arriving.
       Invoke( "Command_RecommendGuildList", 0.3f);
   }
   public void Req_SreachGuildList()
   {
       Invoke("Command_SreachGuildList", 0.3f);
   }
   public void Req_QueryApplyGuildList()
   {
       Invoke("Command_QueryApplyGuildList", 0.1f);
   }
    /// <summary>
    /// Does nothing for an ID that Start did not seed. Otherwise it records the ID and the join
    /// mode for Command_JoinGuild to use. A guild with join state 0 is joined directly; any other
    /// state becomes a pending application.
    /// </summary>
    public void Req_JoinGuild(ulong guild)
   {
       if(recommendDic.ContainsKey(guild))
       {
           tmpGuild = guild;
           if (recommendDic[guild].bJoinState == 0)
           {
               bJoinOther = true;
           }
           else
           {
               bJoinOther = false;
           }
           Invoke("Command_JoinGuild", 0.3f);
       }
   }

    /// <summary>
    /// Creates the player's guild with the player as Leader, nine generated Members and nine
    /// generated applicants, then answers after 0.3 seconds. The guild ID is random in 10000 to
    /// 99999, so it cannot clash with the seeded recommended IDs from 1000001 upward.
    /// </summary>
    public void Req_CreateGuild(string name, string slogon, int state, int icon)
    {
        selfGuildInfo.ullID = (ulong)Random.Range(10000, 100000);
        selfGuildInfo.szName = FTableMgr.StringToBytes(name);
        selfGuildInfo.szSlogon = FTableMgr.StringToBytes(slogon);
        selfGuildInfo.wLevel = 1;
        selfGuildInfo.bBadge = (byte)icon;
        selfGuildInfo.bJoinState = (byte)state;
        selfGuildInfo.wLevelLimit = 1;
        // Base liveness 1000; each member's liveness is added to it below, as in CopyGuildDetail.
        selfGuildInfo.dwLiveness = 1000;
        selfGuildInfo.dwMaxMemberNum = 100;
        selfGuildInfo.szAnnouncement = FTableMgr.StringToBytes(string.Empty);
        selfGuildInfo.wMemberCount = 10;

        memberList.Clear();

        GuildMemberDetail captain = new GuildMemberDetail();
        captain.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
        captain.szName = FTableMgr.StringToBytes(FGlobalPlayerData.Instance.PlayerName);
        int roleId = FRoleManager.Instance.GetActiveRoleGID();
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(roleId);
        if (roleData != null)
        {
            captain.wLevel = (ushort)roleData.level;
        }
        captain.dwLiveness = 1000;
        captain.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Leader;
        captain.wLevel = 40;

        memberList.Add(captain);

        int start = Random.Range(1000, 10000);
        for (int i = 1; i < 10; ++i)
        {
            GuildMemberDetail menber = new GuildMemberDetail();
            menber.ullRoleID = (ulong)(start + i);
            menber.szName = FTableMgr.StringToBytes(globalName[i]);
            menber.wLevel = (ushort)Random.Range(1, 50);
            menber.dwLiveness = (uint)Random.Range(100, 10001);
            selfGuildInfo.dwLiveness += menber.dwLiveness;
            menber.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Member;

            memberList.Add(menber);
        }

        // Applicant IDs start from 10000 to 19999, so they are kept apart from the member IDs
        // above, which run from 1001 to 10008.
        start = Random.Range(10000, 20000);
        for (int i = 1; i < 10; ++i)
        {
            ApplyForJoinGuildPlayer player = new ApplyForJoinGuildPlayer();
            player.ullRoleID = (ulong)(start + i);
            player.szName = FTableMgr.StringToBytes(globalName2[i]);
            player.wLevel = (ushort)Random.Range(1, 50);
            // Backdates each application by 10 to 4999 seconds. In FUIGuildApplyListItem this
            // shows as "within a minute", a number of minutes, or one hour.
            player.ullTime = (uint)((int)FGlobalPlayerData.Instance.NowServerTime - Random.Range(10, 5000));

            applyList.Add(player);
        }

        Invoke("Command_CreateGuild", 0.3f);
    }
    public void Req_QueryGuildDetail()
    {
        Invoke("Command_QueryGuildDetail", 0.3f);
    }
    public void Req_QueryGuildMember()
    {
        Invoke("Commond_QueryGuildMemberDetail", 0.3f);
    }
    public void Req_QueryAllRankGuild()
    {
        Invoke("Command_QueryAllRankGuild", 0.3f);
    }
    public void Req_QueryApplyRoleList()
    {
        Invoke("Command_QueryApplyList", 0.3f);
    }
    public void Req_QueryLogViewData()
    {
        Invoke("Command_QueryLogView", 0.3f);
    }


    /// <summary>
    /// Every Modify request stores the new value in selfGuildInfo at once, so a query made before
    /// the response already returns the new value.
    /// </summary>
    public void Req_ModifySlogon(string slogon)
    {
        selfGuildInfo.szSlogon = FTableMgr.StringToBytes(slogon);
        Invoke("Command_ModifySlogon", 0.3f);
    }

    public void Req_ModiftyNotify(string notify)
    {
        selfGuildInfo.szAnnouncement = FTableMgr.StringToBytes(notify);
        Invoke("Command_ModiftyNotify", 0.3f);
    }
    public void Req_ModifyIcon(int nIcon)
    {
        selfGuildInfo.bBadge = (byte)nIcon;
        Invoke("Command_ModifyIcon", 0.3f);
    }
    public void Req_ModifyState(int nState)
    {
        selfGuildInfo.bJoinState = (byte)nState;
        Invoke("Command_ModifyState", 0.3f);
    }
    public void Req_ModifyLevel(int nLevel)
    {
        selfGuildInfo.wLevelLimit = (ushort)nLevel;
        Invoke("Command_ModifyLevel", 0.3f);
    }
    /// <summary>
    /// Removes only the first member whose role ID matches, then sets the member count from the
    /// list. An unknown ID leaves the list as it is but still sends a fired response for that ID.
    /// </summary>
    public void Req_MemberFire(ulong ullRole)
    {
        for(int i = 0; i < memberList.Count; ++i)
        {
            if(memberList[i].ullRoleID == ullRole)
            {
                memberList.RemoveAt(i);
                break;
            }
        }
        selfGuildInfo.wMemberCount = (ushort)memberList.Count;

        tmpGuild = ullRole;
        Invoke("Command_MemberFire", 0.3f);
    }
    /// <summary>
    /// Sets the position of each member with the matching role ID and logs the change under that
    /// member's name. If no member matches, the log uses "xxx".
    /// </summary>
    public void Req_MemberPosition(ulong ullRole, int position)
    {
        string name = "xxx";
       for(int i = 0; i < memberList.Count; ++i)
       {
           if(memberList[i].ullRoleID == ullRole)
           {
               memberList[i].chPosition = (sbyte)position;
               name = FTableMgr.BytesToString(ref memberList[i].szName);
           }

           // Handing over leadership demotes the local player to Admin. It also schedules a guild
           // detail response after 0.1 seconds, which arrives before the appointment response at
           // 0.3 seconds.
           if(position == (sbyte)GuildMemberPosition.GuildMemberPosition_Leader && memberList[i].ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
           {
               memberList[i].chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Admin;
               Invoke("Command_QueryGuildDetail", 0.1f);
           }
           
       }
       tmpGuild = ullRole;
       tmpPosition = (sbyte)position;

       // Chooses the log type from the new position: Admin logs a grant, Member logs a revoke, and
       // Leader logs a handover. Any other value adds no log entry.
       if(position == (sbyte)GuildMemberPosition.GuildMemberPosition_Admin)
       {
           this.AddLog(name, GuildLogViewOpType.Log_Op_GiveAdmin);
       }
       else if(position == (sbyte)GuildMemberPosition.GuildMemberPosition_Member)
       {
           this.AddLog(name, GuildLogViewOpType.Log_Op_CancelAdmin);
       }
       else if(position == (sbyte)GuildMemberPosition.GuildMemberPosition_Leader)
       {
           this.AddLog(name, GuildLogViewOpType.Log_Op_SwitchLeader);
       }
       
       selfGuildInfo.wMemberCount = (ushort)memberList.Count;
       Invoke("Command_MemberPosstion", 0.3f);

    }

    /// <summary>
    /// Finds the first applicant with the given role ID and removes it whether agreed or rejected.
    /// Agreeing first adds that applicant as a Member with zero liveness and logs the addition. The
    /// result code goes to tmpPosition: 1 for agree, 2 for reject.
    /// </summary>
    public void Req_AddApplyRole(ulong ullRole, bool isAgree)
    {
        for (int i = 0; i < applyList.Count; ++i)
        {
            if (applyList[i].ullRoleID == ullRole)
            {
                if(isAgree)
                {
                    GuildMemberDetail add = new GuildMemberDetail();
                    add.ullRoleID = ullRole;
                    add.szName = applyList[i].szName;
                    add.wLevel = (ushort)Random.Range(1, 50);
                    add.dwLiveness = 0;
                    add.chPosition = (sbyte)GuildMemberPosition.GuildMemberPosition_Member;
                    memberList.Add(add);

                    this.AddLog(FTableMgr.BytesToString(ref applyList[i].szName), GuildLogViewOpType.Log_Op_AddMember);
                }
                

                applyList.RemoveAt(i);
                break;
            }
        }
        tmpGuild = ullRole;
        if(isAgree)
        {
            tmpPosition = 1;
            // The member count is updated only on agree, because rejecting does not change
            // memberList.
            selfGuildInfo.wMemberCount = (ushort)memberList.Count;
        }
        else
        {
            tmpPosition = 2;
        }

        Invoke("Command_AddApplyRole", 0.2f);
    }
    public void Req_LeaveGuild()
    {
        Invoke("Command_LeaveGuild", 0.2f);
    }

    /// <summary>
    /// Returns every seeded guild, with iNum equal to the array length.
    /// </summary>
    void Command_RecommendGuildList()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stQueryGuildListRsp = new CSQueryGuildListRsp();
        msg.stQueryGuildListRsp.astGuildList = recommendList.ToArray();
        msg.stQueryGuildListRsp.iEno = 0;
        msg.stQueryGuildListRsp.iNum = recommendList.Count;
        FGuildManager.Instance.HandleRecommendGuildRsp((ushort)tagSCPacketID.S_QueryGuildListRsp, ref msg);
    }

    /// <summary>
    /// Answers with a single result, the first recommended guild, with iNum set to 1.
    /// </summary>
    void Command_SreachGuildList()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stQueryGuildListRsp = new CSQueryGuildListRsp();
        msg.stQueryGuildListRsp.astGuildList[0] = recommendList[0];
        msg.stQueryGuildListRsp.iEno = 0;
        msg.stQueryGuildListRsp.iNum = 1;
        FGuildManager.Instance.HandleRecommendGuildRsp((ushort)tagSCPacketID.S_QueryGuildListRsp, ref msg);
    }

    void Command_QueryApplyGuildList()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = (int)GuildHROpType.GuildHROpType_QueryApplyGuildList;
        msg.stGuildHRRsp.stDataRsp.stQueryApplyGuildListRsp = new CSQueryApplyGuildListRsp();
        msg.stGuildHRRsp.stDataRsp.stQueryApplyGuildListRsp.iEno = 0;
        // Reports how many guilds the player has applied to, using the count from
        // recommendApplyList.
        msg.stGuildHRRsp.stDataRsp.stQueryApplyGuildListRsp.iNum = recommendApplyList.Count;

        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }


    /// <summary>
    /// Set by Req_JoinGuild and read by Command_JoinGuild. True means the target guild has join
    /// state 0.
    /// </summary>
    public bool bJoinOther = false;
    void Command_JoinGuild()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = (int)GuildHROpType.GuildHROpType_ApplyForJoinGuild;
        msg.stGuildHRRsp.stDataRsp.stApplyForJoinGuildRsp = new CSApplyForJoinGuildRsp();
        msg.stGuildHRRsp.stDataRsp.stApplyForJoinGuildRsp.iEno = 0;
        // bResult 1 means joined: the player's guild is rebuilt from recommendList[0], which is
        // the only guild with join state 0, and a join is logged. bResult 2 means applied: the
        // guild ID is added to recommendApplyList.
        if(bJoinOther)
        {
            msg.stGuildHRRsp.stDataRsp.stApplyForJoinGuildRsp.bResult = 1;
            CopyGuildDetail(recommendList[0]);
            AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_AddMember);
        }
        else
        {
            msg.stGuildHRRsp.stDataRsp.stApplyForJoinGuildRsp.bResult = 2;
            recommendApplyList.Add(tmpGuild);
        }
        msg.stGuildHRRsp.stDataRsp.stApplyForJoinGuildRsp.ullGuildID = tmpGuild;
        
        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

    void Command_CreateGuild()
    {
       
        // The creation is logged before the response is sent, so a log query made right after
        // creation includes it.
        AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_Create);

        CSMsgBody msg = new CSMsgBody();
        msg.stNewCreateGuildRsp = new CSNewCreateGuildRsp();
        msg.stNewCreateGuildRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        
        FGuildManager.Instance.HandleCreateGuildRsp((ushort)tagSCPacketID.S_NewCreateGuildRsp, ref msg);
    }

    void Command_QueryGuildDetail()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stQueryGuildDetailRsp = new CSQueryGuildDetailRsp();
        msg.stQueryGuildDetailRsp.dwVersion = 1;
        msg.stQueryGuildDetailRsp.iEno = 0;
        // Sends the current selfGuildInfo, so the response reflects every Modify and membership
        // change made so far.
        msg.stQueryGuildDetailRsp.stDetail = selfGuildInfo;
        FGuildManager.Instance.HandleSelfGuildInfoRsp((ushort)tagSCPacketID.S_QueryGuildDetailRsp, ref msg);
    }
    void Commond_QueryGuildMemberDetail()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stQueryGuildMemberRsp = new CSQueryGuildMemberRsp();
        // Sends the whole member list, with iNum equal to the array length.
        msg.stQueryGuildMemberRsp.iNum = memberList.Count;
        msg.stQueryGuildMemberRsp.astMemberList = memberList.ToArray();
        FGuildManager.Instance.HandleSelfGuildMemberInfoRsp((ushort)tagSCPacketID.S_QueryGuildMemberRsq, ref msg);
    }

     void Command_QueryAllRankGuild()
    {
        CSMsgBody msg = new CSMsgBody();
        // Sends only a success code for the rank list query, with no guild data.
        msg.stQueryGuildRankListRsp = new global::protocol.CSQueryGuildRankListRsp();
        msg.stQueryGuildRankListRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleAllRankGuildRsp((ushort)tagSCPacketID.S_QueryGuildRankListRsp, ref msg);
    }

    void Command_QueryApplyList()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = (int)GuildHROpType.GuildHROpType_QueryApplyList;
        msg.stGuildHRRsp.stDataRsp.stQueryApplyListRsp = new CSQueryApplyListRsp();
        msg.stGuildHRRsp.stDataRsp.stQueryApplyListRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        // Sends the current applicants, which reflects removals made by Req_AddApplyRole.
        msg.stGuildHRRsp.stDataRsp.stQueryApplyListRsp.iNum = applyList.Count;
        msg.stGuildHRRsp.stDataRsp.stQueryApplyListRsp.astPlayerList = applyList.ToArray();

        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

    void Command_QueryLogView()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stQueryGuildLogRsp = new CSQueryGuildLogRsp();
        msg.stQueryGuildLogRsp.iEno = 0;
        msg.stQueryGuildLogRsp.astGuildLogList = logViewList.ToArray();
        msg.stQueryGuildLogRsp.iNum = logViewList.Count;

        FGuildManager.Instance.HandleLogViewDataRsp((ushort)tagSCPacketID.S_QueryGuildLogRsp, ref msg);
    }

    // 修改宣言宗旨返回
    public void Command_ModifySlogon()
    {

        AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_Setingslogon);
        CSMsgBody msg = new global::protocol.CSMsgBody();
        msg.stManagementGuildRsp = new global::protocol.CSManagementGuildRsp();
        msg.stManagementGuildRsp.chOperation = (int)GuildManagementOpType.GuildManagementOpType_ModifyGuildSlogon;
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildSlogonRsp = new global::protocol.CSModifyGuildSlogonRsp();
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildSlogonRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleManagermentGuildRsp((ushort)tagSCPacketID.S_ManagementGuildRsp, ref msg);
    }
    // 修改公告返回
    public void Command_ModiftyNotify()
    {
        CSMsgBody msg = new global::protocol.CSMsgBody();
        msg.stManagementGuildRsp = new global::protocol.CSManagementGuildRsp();
        msg.stManagementGuildRsp.chOperation = (int)GuildManagementOpType.GuildManagementOpType_ModifyGuildAnnouncement;
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildAnnouncementRsp = new global::protocol.CSModifyGuildAnnouncementRsp();
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildAnnouncementRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleManagermentGuildRsp((ushort)tagSCPacketID.S_ManagementGuildRsp, ref msg);
    }
    // 修改图标返回
    public void Command_ModifyIcon()
    {
        AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_SettingIcon);
        CSMsgBody msg = new global::protocol.CSMsgBody();
        msg.stManagementGuildRsp = new global::protocol.CSManagementGuildRsp();
        msg.stManagementGuildRsp.chOperation = (int)GuildManagementOpType.GuildManagementOpType_ModifyGuildBadge;
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildBadgeRsp = new global::protocol.CSModifyGuildBadgeRsp();
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildBadgeRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleManagermentGuildRsp((ushort)tagSCPacketID.S_ManagementGuildRsp, ref msg);
    }
    // 修改状态返回
    public void Command_ModifyState()
    {
        AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_SettingJoin);
        CSMsgBody msg = new global::protocol.CSMsgBody();
        msg.stManagementGuildRsp = new global::protocol.CSManagementGuildRsp();
        msg.stManagementGuildRsp.chOperation = (int)GuildManagementOpType.GuildManagementOpType_ModifyGuildJoinState;
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildJoinStateRsp = new global::protocol.CSModifyGuildJoinStateRsp();
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildJoinStateRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleManagermentGuildRsp((ushort)tagSCPacketID.S_ManagementGuildRsp, ref msg);
    }
    //修改等级返回
    public void Command_ModifyLevel()
    {
        AddLog(FGlobalPlayerData.Instance.PlayerName, GuildLogViewOpType.Log_Op_SettingLevel);
        CSMsgBody msg = new global::protocol.CSMsgBody();
        msg.stManagementGuildRsp = new global::protocol.CSManagementGuildRsp();
        msg.stManagementGuildRsp.chOperation = (int)GuildManagementOpType.GuildManagementOpType_ModifyGuildLevelLimit;
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildLevelLimitRsp = new global::protocol.CSModifyGuildLevelLimitRsp();
        msg.stManagementGuildRsp.stDataRsp.stModifyGuildLevelLimitRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleManagermentGuildRsp((ushort)tagSCPacketID.S_ManagementGuildRsp, ref msg);
    }

    /// <summary>
    /// Reports the removed role ID, which Req_MemberFire placed in tmpGuild.
    /// </summary>
    public void Command_MemberFire()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = ((int)GuildHROpType.GuildHROpType_GuildMemberFired);
        msg.stGuildHRRsp.stDataRsp.stGuildMemberFiredRsp = new CSGuildMemberFiredRsp();
        msg.stGuildHRRsp.stDataRsp.stGuildMemberFiredRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        msg.stGuildHRRsp.stDataRsp.stGuildMemberFiredRsp.ullRoleID = tmpGuild;
        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

    /// <summary>
    /// Reports the target role ID and the new position saved by Req_MemberPosition.
    /// </summary>
    public void Command_MemberPosstion()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = ((int)GuildHROpType.GuildHROpType_GuildMemberAppointment);
        msg.stGuildHRRsp.stDataRsp.stGuildMemberAppointmentRsp = new CSGuildMemberAppointmentRsp();
        msg.stGuildHRRsp.stDataRsp.stGuildMemberAppointmentRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        msg.stGuildHRRsp.stDataRsp.stGuildMemberAppointmentRsp.ullRoleID = tmpGuild;
        msg.stGuildHRRsp.stDataRsp.stGuildMemberAppointmentRsp.chPosition = tmpPosition;
        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

    void Command_AddApplyRole()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = (int)GuildHROpType.GuildHROpType_ConfirmJoinApply;
        msg.stGuildHRRsp.stDataRsp.stConfirmJoinApplyRsp = new protocol.CSGuildConfirmJoinApplyRsp();
        msg.stGuildHRRsp.stDataRsp.stConfirmJoinApplyRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        msg.stGuildHRRsp.stDataRsp.stConfirmJoinApplyRsp.ullRoleID = tmpGuild;
        // The result byte is tmpPosition from Req_AddApplyRole: 1 for agree, 2 for reject.
        msg.stGuildHRRsp.stDataRsp.stConfirmJoinApplyRsp.bResult = (byte)tmpPosition;
        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

    /// <summary>
    /// Answers success only; none of the local guild state is cleared here.
    /// </summary>
    void Command_LeaveGuild()
    {
        CSMsgBody msg = new CSMsgBody();
        msg.stGuildHRRsp = new CSGuildHRRsp();
        msg.stGuildHRRsp.chOperation = (int)GuildHROpType.GuildHROpType_LeaveGuild;
        msg.stGuildHRRsp.stDataRsp.stLeaveGuildRsp = new CSLeaveGuildRsp();
        msg.stGuildHRRsp.stDataRsp.stLeaveGuildRsp.iEno = (int)AllProtocol.ErrorCodeEnum.OK;
        FGuildManager.Instance.HandleGuildHROperationRsp((ushort)tagSCPacketID.S_GuildHRRsp, ref msg);
    }

}
