/// <summary>
/// Declares 135 uint identifiers for lobby events such as login, storage, shop, chat, tasks, guild
/// and ranked matches, numbered without gaps from 5000 to 5134. Section comments gather some
/// related events, but the numbering simply follows declaration order, so no numeric sub-range
/// marks a section. After the highest value, 5135 to 5149 stay unused before DownloadEventDefs
/// begins at 5150. That limits how many identifiers can be appended here while every EventDefs
/// value stays distinct.
/// </summary>
public class LobbyUIEventDefs {
    public const uint Lobby_TaskSys_Notify = 5000u;
    public const uint Lobby_Taken_Prop = 5001u;
	public const uint Lobby_CSLogin_Req = 5002u;
	public const uint Lobby_CSCreateRole_Req = 5003u;
	public const uint Lobby_CreateRolePanel_Open = 5004u;
	public const uint Lobby_LoginSuccess = 5005u;
	public const uint Lobby_InitProcess_Refresh = 5006u;
	public const uint Lobby_PlayTeamInfo_Change = 5007u;

    /// <summary>
    /// Storage-change identifiers fill 5008 to 5012. The weapon-avatar storage change sits far away
    /// at 5108, and the storage-lock changes are at 5073 and 5074.
    /// </summary>
    public const uint Lobby_Storage_Weapon_Change = 5008u;
    public const uint Lobby_Storage_Lansquenet_Change = 5009u;
    public const uint Lobby_Storage_Fragile_Change = 5010u;
    public const uint Lobby_Storage_Consume_Change = 5011u;
    public const uint Lobby_Storage_Material_Change = 5012u;

    public const uint Lobby_Hire_Friend_Change = 5013u;
    public const uint Lobby_Hire_Friend_Success = 5014u;

    /// <summary>
    /// Success and failure are declared as adjacent pairs, with success first: 5015/5016 here and
    /// 5017/5018 for buying items.
    /// </summary>
    public const uint Lobby_GameStart_Success = 5015u;
    public const uint Lobby_GameStart_Fail = 5016u;

    public const uint Lobby_BuyItem_Success = 5017u;
    public const uint Lobby_BuyItem_Error = 5018u;

    /// <summary>
    /// Challenge-session identifiers run from 5019 to 5023. The last one is separated by a blank
    /// line but not by the numbering.
    /// </summary>
    public const uint Lobby_ChlgSession_Refresh = 5019u;
    public const uint Lobby_ChlgSession_Ranking = 5020u;
    public const uint Lobby_ChlgRecord_Refresh = 5021u;
	public const uint Lobby_ChlgSession_Start = 5022u;
    
	public const uint Lobby_ChlgVSResult_Refresh = 5023u;

    /// <summary>
    /// Lottery identifiers are consecutive at 5024 to 5026. They are followed directly by the
    /// unrelated LansquenetLevelupProp identifier at 5027.
    /// </summary>
    public const uint Lobby_Lottery_Refresh = 5024u;
    public const uint Lobby_Lottery_Award = 5025u;
    public const uint Lobby_Lottery_Free = 5026u;
    public const uint Lobby_LansquenetLevelupProp_Change = 5027u;

    //vip info
    public const uint Lobby_VIPInfo_Refresh = 5028u;
    public const uint Lobby_VIPGift_Refresh = 5029u;
    public const uint Lobby_VIPGift_GetSuc = 5030u;

    public const uint Lobby_Prop_Refresh = 5031u;
    public const uint Lobby_PropBag_Refresh = 5032u;

    public const uint Lobby_Task_Complete = 5033u;

    /// <summary>
    /// Purchase identifiers 5034 to 5038 cover the diamond recharge and the gold and power buys in
    /// a row.
    /// </summary>
    public const uint Lobby_Recharge_Diamond = 5034u;
    public const uint Lobby_Buy_Gold = 5035u;
    public const uint Lobby_BuyGold_Success = 5036u;
    public const uint Lobby_BuyGoldCnt_Refresh = 5037u;
    public const uint Lobby_BuyPower_Success = 5038u;
    
    //vehicle level UI
    public const uint Lobby_VehcileLevelUp_ItemChange = 5039u;

    /// <summary>
    /// Task identifiers appear in several places: 5000, 5033, 5040 to 5042 here, and the newer,
    /// older and random task groups at 5065 to 5067, 5092 and 5093, and 5113 to 5115.
    /// </summary>
    public const uint Lobby_TaskSysData_Refresh = 5040u;
    public const uint Lobby_TaskItem_Update = 5041u;
    public const uint Lobby_TaskItem_GetAward = 5042u;

    //idip
    public const uint Lobby_IDIPActive_Refresh = 5043u;

    //scan
    public const uint Lobby_Get_MopUpResult = 5044u;
    public const uint Lobby_MopUpPanel_Refresh = 5045u;

    //Buy Challenge Cnt
    public const uint Lobby_PVP_Week_BuyObj = 5046u;
    public const uint Lobby_PVP_Day_BuyObj = 5047u;

    //MainPage Btn State
    public const uint Lobby_MainPage_RankExpand = 5048u;

    /// <summary>
    /// Daily buy-count identifiers are not contiguous: PVP at 5047, this one at 5049 after the
    /// main-page identifier at 5048, and guild at 5090.
    /// </summary>
    public const uint Lobby_CLG_Day_BuyObj = 5049u;

    public const uint Lobby_PVP_CLG_Idip_Refresh = 5050u;
    //challenge
    public const uint Lobby_PVP_Daily_Refresh = 5051u;
    public const uint Lobby_CLG_Daily_Refresh = 5052u;

    //level info
    public const uint Lobby_LevelInfo_Refresh = 5053u;
    public const uint Lobby_ChargeCard_Refresh = 5054u;

    public const uint Lobby_RandomBag_Award = 5055u;

    //chat
    public const uint Lobby_SeftNewChat_Show = 5056u;
    /// <summary>
    /// Chat identifiers run without a gap from 5056, just above, through 5062.
    /// </summary>
    public const uint Lobby_New_Private_Msg = 5057u;
    public const uint Lobby_CurChnChat_Refresh = 5058u;
    public const uint Lobby_Restore_ChatInput = 5059u;
    public const uint Lobby_ChatPanel_Reset = 5060u;
    public const uint Lobby_Chat_Send = 5061u;
    public const uint Lobby_Remove_Banned_RoleChats = 5062u;

    public const uint Lobby_IDIPCfg_Refresh = 5063u;
    public const uint Lobby_IDIPTipsCfg_Refresh = 5064u;

    //newer task system
    public const uint Lobby_NewerTask_Refresh = 5065u;
    public const uint Lobby_NewerTaskBtm_Show = 5066u;
	public const uint Lobby_NewerTask_Award = 5067u;

    public const uint Lobby_One_NewFriendDetail = 5068u;

    public const uint Lobby_Avatar_DataChanged = 5069u;

    //Achievement
    public const uint Lobby_AchievementData_Refresh = 5070u;
    /// <summary>
    /// Achievement identifiers are 5070 to 5072 and 5075, with the two storage-lock identifiers
    /// placed between them at 5073 and 5074.
    /// </summary>
    public const uint Lobby_AchieveItem_GetAward = 5071u;
    public const uint Lobby_AchieveItem_GetAward_End = 5072u;
    public const uint Lobby_Weapon_StorageLock_Changed = 5073u;
    public const uint Lobby_Actor_StorageLock_Changed = 5074u;
    public const uint Lobby_Achievement_Share_Changed = 5075u;

    public const uint Lobby_MaterialGuide_Show = 5076u;
    public const uint Lobby_Show_Weapon_Flaunt = 5077u;

    public const uint Lobby_TeamPve_DropsRefresh = 5078u;

    //festival
    public const uint Lobby_Festival_Activity_Refresh = 5079u;
    public const uint Lobby_Festival_Chest_Refresh = 5080u;
    public const uint Lobby_Festival_Chest_Reward = 5081u;

    //plat vip
    public const uint Lobby_Plat_Vip_Changed = 5082u;

    public const uint Lobby_Report_Success = 5083u;

    public const uint Lobby_Guild_Share_Changed = 5084u;

    /// <summary>
    /// Weapon-plan replace and unlock are adjacent, at 5085 and 5086.
    /// </summary>
    public const uint Lobby_Replace_WeaponPlan_Success = 5085u;
    public const uint Lobby_UnLock_WeaponPlan_Success = 5086u;
    public const uint Lobby_Active_Num_Change = 5087u;

	// pull new
	public const uint Lobby_PullNew_Refresh = 5088u;

	//buy Rname for join team
	public const uint Lobby_Rname_Refresh = 5089u;

    //guild
    public const uint Lobby_GUILD_Day_BuyObj = 5090u;
    public const uint Lobby_GUILD_Daily_Refresh = 5091u;
    
    //Older task
    public const uint Lobby_OlderTask_Refresh = 5092u;
    public const uint Lobby_OlderTask_Award = 5093u;

    // 更新小兵装备数据
    public const uint Lobby_RefreshArmorData = 5094u;

    // 清空小兵装备数据
    public const uint Lobby_ClearArmorData = 5095u;

    // 显示购买装备是否成功的对话框
    public const uint Lobby_ShowBuyArmorDialog = 5096u;

    /// <summary>
    /// Armor and equipment identifiers occupy 5094 to 5098 as a single run, with this scheme
    /// refresh at 5097 inside it.
    /// </summary>
    public const uint Lobby_RefreshEquipScheme = 5097u;

    // 购买装备成功
    public const uint Lobby_BuyArmorSuccess = 5098u;

    // NEW标签刷新
    public const uint Lobby_NewTag_Refresh = 5099u;

    //List Match
    public const uint Lobby_LM_Config_Refresh = 5100u;
    /// <summary>
    /// LM identifiers are 5100 to 5105. They resume at 5109 and 5110, after the address and
    /// weapon-avatar identifiers at 5106 to 5108.
    /// </summary>
    public const uint Lobby_LM_Detail_Refresh = 5101u;
    public const uint Lobby_LM_My_Rank_Refresh = 5102u;
    public const uint Lobby_LM_Area_Rank_Refresh = 5103u;
    public const uint Lobby_LM_Result_Refresh = 5104u;
    public const uint Lobby_LM_Award_Refresh = 5105u;

    public const uint Lobby_User_Address_Update = 5106u;
    public const uint Lobby_User_Address_Save_Success = 5107u;
    public const uint Lobby_Storage_WeaponAvatar_Change = 5108u;
    public const uint Lobby_LM_Test_Info_Refresh = 5109u;
    public const uint Lobby_LM_Broadcast_Info_Refresh = 5110u;
    //HaulBack
    public const uint Lobby_HaulBack_Summon_Event = 5111u;
    public const uint Lobby_HaulBack_OlderWelfare = 5112u;

    public const uint Lobby_RandTask_RefreshList = 5113u;
    public const uint Lobby_RandTask_Update = 5114u;
    public const uint Lobby_RandTask_Award = 5115u;

    public const uint Lobby_Title_RefreshList = 5116u;
    public const uint Lobby_Title_Share_Changed = 5117u;

    public const uint Lobby_Year_Festival_Desc_Update = 5118u;
    public const uint Lobby_Year_Festival_Process_Update = 5119u;
    public const uint Lobby_Year_Festival_Wish_Return = 5120u;
    public const uint Lobby_FlauntView_OKClick = 5121u;

	//campaign
	public const uint Lobby_Expedition_State_Refresh = 5122u;

    //spring festival
    public const uint Lobby_Spring_Festival_Detail_Update = 5123u;

    // 单排
    public const uint Lobby_Championship_Detail_Refresh = 5124u;
    /// <summary>
    /// Championship identifiers span 5124 to 5129. The spring-festival content identifier at 5130
    /// follows directly, while its detail counterpart sits just before this group at 5123.
    /// </summary>
    public const uint Lobby_Championship_Match_List_Refresh = 5125u;
    public const uint Lobby_Championship_Cancel_Match_Success = 5126u;
    public const uint Lobby_Championship_Team_Refresh = 5127u;
    public const uint Lobby_Championship_Lottery_Notify = 5128u;
    public const uint Lobby_Quit_Championship_Success = 5129u;

    public const uint Lobby_Spring_Festival_Content_Nfy = 5130u;

    // Bounty PVP
    public const uint Lobby_Bounty_PVP_Cfg_Refresh = 5131u;
    public const uint Lobby_Bounty_PVP_Detail_Refresh = 5132u;
    public const uint Lobby_Bounty_PVP_Result_Refresh = 5133u;
    /// <summary>
    /// 5134 is the highest lobby value. Appending continues at 5135, and fifteen values, 5135 to
    /// 5149, remain before DownloadEventDefs starts.
    /// </summary>
    public const uint Lobby_Bounty_Test_Info_Refresh = 5134u;
}
