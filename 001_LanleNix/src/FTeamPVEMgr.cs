/*
 * Client-side state for team rooms, held in a singleton that is created on first use. It keeps the
 * current team info and member list, the invite lists and a record used to rebuild a team for
 * another round. It owns a FTeamPVENetDataMgr and links that object back to itself. Chat on one
 * channel, ready toggles, heartbeats, single matching and automatic team creation are all sent
 * through it. Update must run every frame to drive the heartbeat while an invite session is
 * active. The check methods read level table records, role level, remaining plays, power and
 * network delay, and several of them show a tip when they refuse.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FTeamPVEMgr : IEventListener
{
		#region 基础属性
		private static FTeamPVEMgr mInstance;
		/// <summary>
		/// Created on first access; the constructor is private, so this getter is the only way to
		/// obtain the manager.
		/// </summary>
		public static FTeamPVEMgr Instance {
		get { 
			if (mInstance == null)
					mInstance = new FTeamPVEMgr ();
			return mInstance;
		}
		}
		
		
		/// <summary>
		/// Created in the constructor and given a back reference to this manager.
		/// </summary>
		public FTeamPVENetDataMgr NetDataMgr;
		
		//当前所在组队
		public bool IsRoomHost;
		
		//用于组队索引
		public TmpTeamInfo teamInfo;
		
		//netmgr现在的teamMemberList是实时更新的，所以这个的数据和那个相同
		public List<TmpTeamMember> teamMemberList;
		
		//邀请人
		public List<FTeamPVEInviter> inviterList = new List<FTeamPVEInviter> ();
		//被邀请人
		public List<FTeamPVEInvitee> inviteeList = new List<FTeamPVEInvitee> ();
		//一挑一的被邀请人
		public Dictionary<ulong, FOnePKInvitee> dicOnePKInvitee = new Dictionary<ulong, FOnePKInvitee> ();
		
		//邀请标记
		public bool isHasNewInviter;
		
		//玩法信息
		public int curMapID;
		public int curHardType;
		
		
		//入场结算回来是否为准备
		public bool isReady;
		
		//是否在组队邀请过程中
		public bool IsInTeamPVEInvite = false;
		
		//netdelay屏蔽临界值
		public int netDelayBan = 1000;
		
		#endregion
		
		//呼吸计时器
		public float nowBreathTime;
		
		// 副本ID
		public int teamPveBattleId;
		
		//当前选择的章节
		public int curSectionIdx;
		
		//是否最后一局
		public bool IsFinishLastGame;
		
		//邀请房间离开时间
		public float nowleaveTime = 600f;
		
		//当前选择的章节的关卡等级ID列表
		public List<int> nowShowLevelIDList = new List<int> ();

		/// <summary>
		/// Member count at which IsMemberFull reports the team as full.
		/// </summary>
		const int iMaxTeamMemberCount = 4;
		
		//再来一局进入的组队信息记录#00220282
		private TmpTeamInfo playAgainTeamInfo = new TmpTeamInfo ();

		#region 构造析构函数
		/// <summary>
		/// Runs once, from the Instance getter. It wires the network data manager to this instance
		/// and subscribes to chat send events.
		/// </summary>
		private FTeamPVEMgr ()
		{

				NetDataMgr = new FTeamPVENetDataMgr ();
				NetDataMgr.teamMgr = this;
				AttachEvent ();
	
		}
		
		/// <summary>
		/// Handles only chat send events whose first parameter is 5 and whose second parameter is
		/// non-null text. That text is sent as team chat and the method returns true. Every other
		/// event returns false and is left for other listeners.
		/// </summary>
		public bool OnFireEvent (uint key, object param1, object param2)
		{
				if (key == LobbyUIEventDefs.Lobby_Chat_Send) {
						if (param1 != null && (int)param1 == 5) {
								if (param2 != null) {
										NetDataMgr.SendPVETeamChat ((string)param2);
										return true;
								}
						}
				}
				
				return false;
		}
		
		public int GetListenerPriority (uint eventKey)
		{
				return -1;
		}
		
		public void AttachEvent ()
		{
				FGameRoot.rootEventDispatcher.AttachListenerNow (this, LobbyUIEventDefs.Lobby_Chat_Send);
		}
		
		public void DetachEvent ()
		{
				FGameRoot.rootEventDispatcher.DetachListenerNow (this, LobbyUIEventDefs.Lobby_Chat_Send);
		}
		
		/// <summary>
		/// Runs when the object is garbage collected; it drops the network manager and unsubscribes
		/// from chat send events.
		/// </summary>
		~FTeamPVEMgr ()
		{
				NetDataMgr = null;
				DetachEvent ();
		}

		#endregion
		
		#region 组队玩法进入刷新相关函数
		//每次进入刷新信息
		public void RefreshRoleEnterData (protocol.CSRoleEnterData data)
		{
				// The data argument is not read. The method clears the chosen chapter's level list
				// and chapter index, then resets team state the same way leaving does.
				nowShowLevelIDList.Clear ();
				curSectionIdx = 0;
				ResetData ();
			
		}

		//退出重置数据
		public void ResetData ()
		{
				// Ends the invite session and empties the member list in place, keeping the list
				// object. It drops team info, restarts the heartbeat timer and clears both PVE
				// room chat channels. The invite lists and the play-again record are left
				// untouched.
				IsInTeamPVEInvite = false;
				if (teamMemberList != null) {
						teamMemberList.Clear ();
				}
				teamInfo = null;
				nowBreathTime = 0;
				FGameRoot.Instance.chatMgr.ClearRecord (EChatChn.PveRoom);
				FGameRoot.Instance.chatMgr.ClearRecord (EChatChn.PveRoomPanel);
		}

		//通过id获得组队成员信息
		public TmpTeamMember GetTeamMemberByID (ulong roleID)
		{
				// Linear search by role id. It returns the first match, or null when there is no
				// match or no list.
				if (teamMemberList == null) {
						FDebug.LogError ("teamMemberList is null in GetTeamMemberByID");
						return null;
				}
				for (int i=0; i<teamMemberList.Count; ++i) {
						if (teamMemberList [i].ullRoleID == roleID) {
								return teamMemberList [i];
						}
				}

				return null;
		}
	
        //返回自己的TmpTeamMember
		public TmpTeamMember GetMySelfTeamMember ()
		{
				if (teamMemberList == null) {
						
						FDebug.LogError ("teamMemberList is null in GetMySelfTeamMember");
						return null;
				}

				// Finds the local player in the current member list by their global id.
				return GetTeamMemberByID (FGlobalPlayerData.Instance.PlayerGid);
		}
		//通过难度获得副本列表
		public List<int> GetTeamPVESectionIDListByHardType (int hardType)
		{
				// Builds ids as (configured begin number + hardType) * 1000 + 1, then steps by 10
				// while the level table has a record, so the list ends at the first gap. For
				// example, begin 30 and hardType 2 give 32001, 32011, 32021 and so on. If the
				// first id has no record, the list is empty.
				int idBase = FDefaultValues.Instance.GetInt ("TeamPVEMAPbeginNum") + hardType;
				idBase = idBase * 1000 + 1;
				ResSubLevelDesc stRead = FTableMgr.Instance.subLevelDescTable.FindRecord (idBase);
				List<int> retList = new List<int> ();
				while (stRead != null) {
						retList.Add (idBase);
						idBase += 10;
						stRead = FTableMgr.Instance.subLevelDescTable.FindRecord (idBase);
				}
				return retList;
		}

		#endregion
		
		#region 按钮关联函数
		
		
		public void SendReadyOP()
		{
				// The team leader never toggles ready. A member in a PVE room without enough power
				// cannot toggle either; IsPowerEnough returns true outside PVE rooms.
				if(IsMySelfTeamCreate() || !IsPowerEnough())
				{
						return;
				}
				
				TmpTeamMember member = GetMySelfTeamMember();
				
				if(member == null)
				{
						FDebug.LogError ("SelfTmpTeamMember is null in SendReadOP FTeamPVEMgr");
						return;
				}
				
				// Sends the opposite of the member's current flag: 0 sends 1, and any other value
				// sends 0.
				if(member.bIsReady == 0)
				{
						NetDataMgr.SendTeamPVEReady (1);
				}
				else
				{
						NetDataMgr.SendTeamPVEReady (0);
				}
		}
		
		#endregion
		
		#region 身份判定函数
		
		public bool IsMemberFull ()
		{
				return teamMemberList.Count >= iMaxTeamMemberCount;
		}
		//根据角色id判定是否为组队队长
		public bool IsTeamCreaterByRoleID (ulong roleID)
		{
				// With no team info, nobody counts as leader.
				if(teamInfo==null)
				{
						return false;
				}
				
				if (teamInfo.ullMasterID == roleID) {
						return true;
				}
				return false;
		}
		
		//自身是否为队长
		public bool IsMySelfTeamCreate ()
		{
				return IsTeamCreaterByRoleID (FGlobalPlayerData.Instance.PlayerGid);
		}

		#endregion
		
		#region 邀请相关对象
		
		//清除数据
		public void ClearInviteData ()
		{
				// Empties all three invite collections; isHasNewInviter keeps its value.
				inviteeList.Clear ();
				inviterList.Clear ();
				dicOnePKInvitee.Clear ();
		}
		
		//清除需要请求的ID
		public void RemoveInvitee (ulong roleID)
		{
				// Removes only the first matching entry; AddInvitee keeps ids unique, so there is
				// at most one. The one-on-one entry with the same id is dropped as well.
				for (int i=0; i<inviteeList.Count; ++i) {
						if (inviteeList [i].roleID == roleID) {
								inviteeList.RemoveAt (i);
								break;
						}
				}
				
				if (dicOnePKInvitee.ContainsKey (roleID))
						dicOnePKInvitee.Remove (roleID);
		}
		
		//删除邀请人
		public void RemoveIviter (ulong roleID)
		{
				for (int i=0; i<inviterList.Count; ++i) {
						if (inviterList [i].roleID == roleID) {
							
								inviterList.RemoveAt (i);
								break;
						}
				}
				
				// Fires the inviter update event even when no entry matched.
				FGameRoot.rootEventDispatcher.FireSynchorEvent (TeamPVEDefs.TeamPVE_Inviter_Update, null, null);
		}
		
		//判断角色是否已经邀请，防止重复邀请
		public bool IsRoleHasInvite (ulong roleID)
		{
				for (int i=0; i<inviteeList.Count; ++i) {
						if (roleID == inviteeList [i].roleID) {
								return true;
						}
				}
				return false;
		}
	
		//判断角色是否已经在队伍中
		public bool IsInNowTeam (ulong roleID)
		{
				for (int i=0; i<teamMemberList.Count; ++i) {
						if (roleID == teamMemberList [i].ullRoleID) {
								
								return true;
						}
				}
				return false;
		}


		//增加邀请
		public void AddInvitee (ulong friendID)
		{
				// A repeated id is ignored completely, so the one-on-one flag update below is
				// skipped too.
				for (int i=0; i<inviteeList.Count; ++i) {
						if (inviteeList [i].roleID == friendID) {
								return;
						}
				}
				
				FTeamPVEInvitee tmp = new FTeamPVEInvitee ();
				tmp.roleID = friendID;
				inviteeList.Add (tmp);
				
				// Marks an existing one-on-one candidate with this id as invited; it never creates
				// a candidate.
				SetOnePKInvitee (friendID);
		}
		
		//ONEPK专用邀请
		public void SetOnePKInvitee (ulong roleId)
		{
				// Does nothing unless the id was added earlier through AddOnePKInvitee.
				if (dicOnePKInvitee.ContainsKey (roleId))
						dicOnePKInvitee [roleId].isInvited = true;
		}
		
		//ONEPK专用邀请
		public void AddOnePKInvitee (ulong roleId, string name, bool isInvited = false)
		{
				// The first entry for an id is kept; a later call with a different name or flag
				// changes nothing.
				if (!dicOnePKInvitee.ContainsKey (roleId)) {
						FOnePKInvitee tmp = new FOnePKInvitee ();
						tmp.roldId = roleId;
						tmp.name = name;
						tmp.isInvited = isInvited;
						dicOnePKInvitee.Add (roleId, tmp);
				}
		}
		
		//ONEPK获取邀请者
		public FOnePKInvitee GetOnePKInvitee (ulong roleId)
		{
				if (dicOnePKInvitee.ContainsKey (roleId))
						return dicOnePKInvitee [roleId];
				return null;
		}
		
		
		public List<FTeamPVEInvitee> GetInviteeList ()
		{
				return inviteeList;
		}
		
		//清除所有邀请过的人
		public void ClearInvitee ()
		{
				// Leaves the inviter list intact, unlike ClearInviteData.
				inviteeList.Clear ();
				dicOnePKInvitee.Clear ();
		}

		//增加邀请者
		public void AddInviter (ulong friendID, TmpTeamInfo teamInfo, int source, byte[] szName, byte[] szHeadImgUrl, byte bGameVip, int dwCombatPower, int dwFirePower, int title)
		{
				// An inviter already in the list has its entry overwritten in place with the new
				// team and profile data. Otherwise a new entry is appended at the end.
				// isHasNewInviter is not set here.
				for (int i=0; i<inviterList.Count; ++i) {
						if (inviterList [i].roleID == friendID) {
								inviterList [i].teamInfo = teamInfo;
								inviterList [i].teamInfo = teamInfo;
								inviterList [i].sourceType = source;
								inviterList [i].szName = szName;
								inviterList [i].szHeadImgUrl = szHeadImgUrl;
								inviterList [i].bGameVip = bGameVip;
								inviterList [i].dwCombatPower = dwCombatPower;
								inviterList [i].dwFirePower = dwFirePower;
								inviterList [i].titleID = title;
								return;
						}
				}
				
				
				FTeamPVEInviter tmp = new FTeamPVEInviter ();
				tmp.roleID = friendID;
				tmp.teamInfo = teamInfo;
				tmp.sourceType = source;
				tmp.szName = szName;
				tmp.szHeadImgUrl = szHeadImgUrl;
				tmp.bGameVip = bGameVip;
				tmp.dwCombatPower = dwCombatPower;
				tmp.dwFirePower = dwFirePower;
				tmp.titleID = title;
				inviterList.Add (tmp);
		
		}

		#endregion
		
		//删除组队成员
		public void RemoveTeamMemberByID (ulong roleID)
		{
				// Removes the first member with this id. It then either handles the local player's
				// own departure or tells listeners that the list changed.
				if (teamMemberList == null) {
						FDebug.LogError ("teamMemberList is null in RemoveTeammemberByID");
						return;
				}
				//删除队员
				for (int i=0; i<teamMemberList.Count; ++i) {
						if (teamMemberList [i].ullRoleID == roleID) {
					
								teamMemberList.RemoveAt (i);
								break;
						}
				}
				
				//自身离开
				if (FGlobalPlayerData.Instance.PlayerGid == roleID) {
						// When the local player is the one who left and a HUD exists, the
						// front-end state stack is rolled back to the PVP room state or the PVE
						// team member panel, depending on mode, and that state is exited.
						if (FFrontEndHUD.Instance != null) {
							if(FGlobalMiscData.Instance.IsPVPMode ())//PVP返回处理
							{
								FFEStateManager.Instance.RollBackPrev (typeof(FPVPUIRoomteamState));
							}
							else
							{
								FFEStateManager.Instance.RollBackPrev (typeof(FPVETeamMemberPanelState));
							}
							
							FFEStateManager.Instance.ExitState (null, null);
							
						}
						// Runs whether or not a HUD exists, so team state is cleared and the
						// two-second tip is shown in both cases.
						ResetData ();
						FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700134), 2f, 0f, 0f);
				} else {
						// Fired synchronously when another member leaves, so panels redraw from
						// the already-updated list.
						FGameRoot.rootEventDispatcher.FireSynchorEvent (TeamPVEDefs.TEAMPVE_MEMBERLIST_UPDATE, null, null);
				}
		
				
				
		}


		//播放匹配信息
		public void ShowMatchingLayer ()
		{
				// Activates the matching layer only when both the HUD and the layer exist.
				if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPMatchingLayer != null) {
						FFrontEndHUD.Instance.PVPMatchingLayer.gameObject.SetActive (true);
				}
		}

		//进行单人匹配
		public void SingleMatchGame ()
		{
				// Requests a single-player PVE match with curMapID and curHardType, which must be
				// set before this call.
				NetDataMgr.SendSinglematch (curMapID, curHardType, RoomType.ROOM_TYPE_PVE, PVPMatchSubType.PVP_MATCH_SUB_TYPE_SINGLE);
		}

		public bool IsInSingleMatchMode ()
		{
				return false;
		}
		
		//每帧更新
		public void Update ()
		{
				// Must be called every frame, or no heartbeats are sent.
				UpdateBreathTime ();
		}
		//更新呼吸心跳计时
		private void UpdateBreathTime ()
		{
				// Counts only while an invite session is active and the HUD exists.
				if (IsInTeamPVEInvite && FFrontEndHUD.Instance != null) {
						{
								nowBreathTime += RealTime.deltaTime;
								if(teamInfo==null)
								{
										FDebug.LogError("teaminfo is null in UpdateBreathTime FTeamPVEMgr");
										return;
								}
								// Elapsed frame time is compared against the team's breath
								// interval. For example, an interval of 5 with 0.02 s frames sends
								// one heartbeat after 250 frames, then the timer restarts at 0.
								if (nowBreathTime >= teamInfo.iBreathTime) {
										NetDataMgr.SendBreath ();
										nowBreathTime = 0;
								}

								// Decreases from its start value of 600 and can drop below zero.
								nowleaveTime -= RealTime.deltaTime;
						}
			
				}
		}
		
		
		
		#region 玩法判定函数


		//通过玩法判断是否进入副本
		public bool IsLeveltoRequire (int mapID)
		{
				// Returns false for an unknown map id, a missing main role, or a role level below
				// the record's required level; an equal level passes.
				ResSubLevelDesc tmpData = FTableMgr.Instance.subLevelDescTable.FindRecord (mapID);
				
				if (tmpData == null) {
						FDebug.LogError ("IsLeveltoRequire is null in IsCanEnterLevel ID is " + mapID);
						return false;
				}
				
				FMainRoleProp pMainRole = StorageModule.Instance.GetNowMainRoleInfo ();
				
				if (pMainRole == null) {
						return false;
				}
	
				if (pMainRole.teamMemberDetail.iLevel < tmpData.iRequireLevel) {
						return false;
				}
				
				return true;
		}

		//进入单人pve判定
		public bool IsCanEnterLevel (int mapID)
		{
				// Checks run in order: the level record exists, remaining team PVE plays are above
				// zero, power covers the record's cost, role level, then network delay. The first
				// failed check ends the method, and every failure except a missing record or the
				// power check shows a tip here. A missing left top panel fails the power check.
				ResSubLevelDesc tmpData = FTableMgr.Instance.subLevelDescTable.FindRecord (mapID);
				
				if (tmpData == null) {
						FDebug.LogError ("ResSubLevelDesc is null in IsCanEnterLevel ID is " + mapID);
						return false;
				}
				
				//组队玩法次数
				if (FGameRoot.Instance.levelMgr.GetSuplusTeamPveTimes (mapID) <= 0) {
						FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700052), 2f, 0f, 0f);
						return false;
				}
				
				//进入副本体力类型
				FGlobalMiscData.Instance.BeaconUploadVigorType = "TeamPVE";
				
				//耗费体力
				if (FFrontEndHUD.Instance.leftTopPanel == null || !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower (tmpData.iCost)) {
						return false;
				}
				
				if (!IsLeveltoRequire (mapID)) {
						FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr (700112), tmpData.iRequireLevel), 2f, 0f, 0f);
						return false;
				}
				//网络延迟#00217643服务器添加，BanNetDelay配置为：netDelayBan
				if (FPVPManger.Instance.GetNetDelay() >= Instance.netDelayBan)
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700125), 2f, 0f, 0f);
					return false;
				}
				
				return true;
		}
		
		//体力是否足够开始  (点击开始)
		public bool IsPowerEnough ()
		{
				// Outside a PVE room, including when there is no team info, power is not checked
				// and the result is true. Inside a PVE room, the current map's cost is checked.
				if (IsPVEMode () == false) {
						return true;
				}
				
				ResSubLevelDesc tmpData = FTableMgr.Instance.subLevelDescTable.FindRecord (curMapID);
				
				if (tmpData == null) {
						FDebug.LogError ("ResSubLevelDesc is null in IsPowerEnough ID is " + curMapID);
						return false;
				}
				
				//进入副本耗费体力类型
				FGlobalMiscData.Instance.BeaconUploadVigorType = "TeamPVE";
				
				if (FFrontEndHUD.Instance.leftTopPanel == null || !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower (tmpData.iCost)) {
						return false;
				} 
				
				return true;
		
		}

		
		
		//根据MAPID获取模式
		public string GetModeStringByMapId (int mapID)
		{
				// An unknown map id logs an error and gives an empty string.
				ResSubLevelDesc tmpData = FTableMgr.Instance.subLevelDescTable.FindRecord (mapID);
				
				if (tmpData == null) {
						FDebug.LogError ("ResSubLevelDesc is null in GetModeStringByMapId,mapID is" + mapID);
						return string.Empty;
				}
				
				return GetModeStringByMode (tmpData.iMode);
		}
		
		//根据mode获取模式
		public string GetModeStringByMode (int mode)
		{
				// Modes 1 to 4 map to pop message strings; any other mode gives an empty string.
				string modeStr = string.Empty;
				switch (mode) {
				case 1:
						modeStr = FTableMgr.Instance.GetPopMsgStr (241);
						break;
				case 2:
						modeStr = FTableMgr.Instance.GetPopMsgStr (242);
						break;
				case 3:
						modeStr = FTableMgr.Instance.GetPopMsgStr (243);
						break;
				case 4:
						modeStr = FTableMgr.Instance.GetPopMsgStr (701);
						break;
				default:
						break;
				}
				
				return modeStr;
		}

		#endregion

		//删除邀请者
		public void RemoveInviterInfo (ulong ullInviterID)
		{
				
				// Unlike RemoveIviter, this fires the update event only when an entry was actually
				// removed. It also clears the new-inviter flag once the list is empty.
				for (int i=0; i<inviterList.Count; ++i) {
						if (inviterList [i].roleID == ullInviterID) {
					
								inviterList.RemoveAt (i); 
								FGameRoot.rootEventDispatcher.FireSynchorEvent (TeamPVEDefs.TeamPVE_Inviter_Update, null, null);
								break;
						}
				}
				
				if (inviterList.Count <= 0) {
						isHasNewInviter = false;
				}
		}
		
		//成员刷新
		public void RefreshMember (TmpTeamMember memberinfo)
		{
				// Replaces the matching member in place and fires an asynchronous update. A member
				// that is not already in the list is ignored, not added.
				if (memberinfo == null) {
						FDebug.LogError ("memberinfo is Null in Refreshmember FTeamPveMgr");
						return;
				}

				for (int i=0; i<teamMemberList.Count; ++i) {
						if (teamMemberList [i].ullRoleID == memberinfo.ullRoleID) {
								teamMemberList [i] = memberinfo;
								FGameRoot.rootEventDispatcher.FireAsynchorEvent (TeamPVEDefs.TEAMPVE_MEMBERLIST_UPDATE, null, null);
								return;
						}
				}

		}
  
		//是否为组队玩法
		public bool IsPVEMode ()
		{
				// Returns false when there is no team.
				if (teamInfo != null) {
						return teamInfo.iRoomType == (int)RoomType.ROOM_TYPE_PVE;
				}
				
				return  false;
		}
	
		//是否为pvp模式
		public bool IsPVPMode ()
		{
				if (teamInfo != null) {
						return FPVPManger.IsPVPMode (teamInfo.iRoomType);
				}
				return false;
		}

		//是否为组队模式
		public bool IsInTeamMode ()
		{
				// Being in a team is judged only by whether teamInfo is set.
				if (teamInfo != null) {
						return true;
				}
				return false; 
		}
		
		
		//是否能改模式
		public bool IsCanChangeToMode (RoomType roomMode)
		{

				//房间超过2人时不可更改为单挑或修罗模式
				if (roomMode == RoomType.ROOM_TYPE_PVP_ONE_PK || roomMode == RoomType.ROOM_TYPE_PVP_XIU_LUO) {
						// Switching to one-on-one or XIU_LUO is refused with a tip when more than
						// two members are present. For example, 3 members block the switch and 2
						// allow it. Other modes are always allowed.
						if (teamMemberList.Count > 2) {
								FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700218), 2f, 0f, 0f);
								return false;
						}
				}

				return true;
		}
		
		//是否能邀请
		public bool IsNowCanInvite ()
		{
				// Caps per room type: one-on-one and XIU_LUO stop at 2 members, team PVP at 4 and
				// DUOQI at 5. Other room types have no cap here, and every refusal shows the same
				// tip.
				if (teamInfo == null) {
						return false;
				}

				//单挑或者pvp为两个人时不让邀请
				RoomType roomMode = (RoomType)teamInfo.iRoomType;
				if (roomMode == RoomType.ROOM_TYPE_PVP_XIU_LUO || roomMode == RoomType.ROOM_TYPE_PVP_ONE_PK) {
						if (teamMemberList.Count >= 2) {
								FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700216), 2f, 0f, 0f);
								return false;
						}
				}
				//战神堂
				if (roomMode == RoomType.ROOM_TYPE_PVP_TEAM) {
						if (teamMemberList.Count >= 4) {
								FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700216), 2f, 0f, 0f);
								return false;
						}
				}
				
				//夺旗
				if (roomMode == RoomType.ROOM_TYPE_PVP_DUOQI) {
						if (teamMemberList.Count >= 5) {
								FPopMsgMgr.Instance.Show (POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (700216), 2f, 0f, 0f);
								return false;
						}
				}

				return true;
		}
		
		//当前模式是否为修罗模式
		public bool IsNowPkMode ()
		{

				if (teamInfo == null) {
						return false;
				}
				
				// Only the MATCH variants of these room types count, not the room variants checked
				// by IsCanChangeToMode.
				if (teamInfo.iRoomType == (int)RoomType.ROOM_TYPE_PVP_XIU_LUO_MATCH || teamInfo.iRoomType == (int)RoomType.ROOM_TYPE_PVP_ONE_PK_MATCH) {
						return true;
				}
				return false;
		}
		


		
		//逻辑过渡函数：根据camp获得该camp的TeamMemberInfo
		public TmpTeamMember GetMemberByCampId (int camp)
		{
				// Returns the first member whose team side equals camp, or null if none does.
				for (int i=0; i<teamMemberList.Count; ++i) {
						if (camp == teamMemberList [i].bTeamSide) {
								return teamMemberList [i];
						}
				}
				
				return null;
		}
		
		//leavel界面逻辑判定
		public bool ShouldReturnTeamPVEFriendTeamPanel (bool isCheckTeamInfo)
		{
				// Returns true only when the last game is finished and the recorded play-again
				// team has a team PVE room type and a nonzero team id. When isCheckTeamInfo is
				// set, current team info must also exist.
				if (isCheckTeamInfo && teamInfo == null) {
							return false;
				}
				
				if (!IsFinishLastGame) {
						return false;
				}
				
				if (playAgainTeamInfo == null) {
						return false;
				}
				
				
				if (!FPVPManger.IsTeamPVEMode (playAgainTeamInfo.iRoomType)) {
						return false;
				}
				
				if (playAgainTeamInfo.ullTeamID == 0) {
						return false;
				}
				
				return true;
		}
		/// <summary>
		/// Same checks as ShouldReturnTeamPVEFriendTeamPanel, except that the recorded room type
		/// must be a PVP type.
		/// </summary>
		public bool ShouldReturnPVPFriendTeamPanel (bool isCheckTeamInfo)
		{
				if (isCheckTeamInfo && teamInfo == null) {
						return false;
				}
				
				if (!IsFinishLastGame) {
						return false;
				}
				
				if (playAgainTeamInfo == null) {
						return false;
				}
				
				
				if (!FPVPManger.IsPVPMode(playAgainTeamInfo.iRoomType)) {
						return false;
				}
				
				if (playAgainTeamInfo.ullTeamID == 0) {
						return false;
				}
				
				return true;
		}
		
		/// <summary>
		/// Copies the current team's fields into the play-again record rather than storing the
		/// reference, so the record still holds them after ResetData sets teamInfo to null. Does
		/// nothing when there is no team.
		/// </summary>
		public void RecordPlayAgainTeamInfo()
		{
				if (teamInfo == null) {
						return;
				}
				
				if (playAgainTeamInfo != null) {
					playAgainTeamInfo.ullTeamID = teamInfo.ullTeamID;
					playAgainTeamInfo.ullMasterID = teamInfo.ullMasterID;
					playAgainTeamInfo.iRoomType = teamInfo.iRoomType; 
					playAgainTeamInfo.iMapID = teamInfo.iMapID;
					playAgainTeamInfo.iHardLevel = teamInfo.iHardLevel;
				}
		}
		
		/// <summary>
		/// A team id of zero makes both ShouldReturn checks fail; the room type is reset to the
		/// XIU_LUO match variant.
		/// </summary>
		public void ResetPlayAgainTeamInfo()
		{
				if (playAgainTeamInfo != null) {
						playAgainTeamInfo.ullTeamID = 0;
						playAgainTeamInfo.ullMasterID = 0; 
						playAgainTeamInfo.iRoomType = (int)protocol.RoomType.ROOM_TYPE_PVP_XIU_LUO_MATCH; //默认
						playAgainTeamInfo.iMapID = 0;
						playAgainTeamInfo.iHardLevel = 0;
				}
		}
		
		//当ShouldReturnTeamPVEFriendTeamPanel或ShouldReturnPVPFriendTeamPanel时，创建好友大房间准备再来一局
		public bool TryCreateFriendTeamAndPlayAgain()
		{
				// Inside a manual room, the method returns false and leaves the record as it is.
				// If neither return check passes, the record is cleared and the result is false.
				// Otherwise the record is sent to auto-create a team and the method returns true.
				if (FPVPManger.Instance.RoomMgr.IsInManualRoom()) {
						return false;
				}
				
				if (!ShouldReturnPVPFriendTeamPanel(false) && !ShouldReturnTeamPVEFriendTeamPanel(false)) {
						ResetPlayAgainTeamInfo();
						return false;
				}
				
				NetDataMgr.SendAutoCreateTeam(playAgainTeamInfo);
				return true;
		}
}
