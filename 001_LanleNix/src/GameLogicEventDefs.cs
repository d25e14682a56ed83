/// <summary>
/// Declares 198 uint event identifiers covering game flow, player and weapon state, cutscenes,
/// buffs, social features, voice chat and bosses. The values run from 2600 to 2797 with no gaps or
/// repeats, each one the previous plus one, so an entry's position in the list is its offset from
/// 2600. The range lies below OptionSettingEventDefs at 3700 and GameInfoDataEventDefs at 3800,
/// which keeps these numbers distinct from every other EventDefs class. As consts, the numbers are
/// inlined wherever they are used and can serve as switch case labels.
/// </summary>
public class GameLogicEventDefs {
    /// <summary>
    /// 2600 is the base of the block. GAME_END is the fourth entry and so has the value 2600 + 3.
    /// </summary>
    public const uint GAME_LOAD_FINISHED = 2600u;
    public const uint GAME_RESET = 2601u;
    public const uint GAME_START = 2602u;
    public const uint GAME_END = 2603u;

    //define blockdoor event
    public const uint HERO_ENTER_BLOCK_DOOR = 2604u;
    /// <summary>
    /// The boss-QTE identifiers fill 2605 to 2608 with nothing between them, so the check 2605
    /// &lt;= id &lt;= 2608 matches exactly this group.
    /// </summary>
    public const uint HERO_ENTER_BOSS_QTE = 2605u;
    public const uint HERO_BOSS_QTEING = 2606u;
    public const uint HERO_LEAVE_BOSS_QTE = 2607u;
    public const uint HERO_OVER_BOSS_QTE = 2608u;
    public const uint EAT_GOODS = 2609u;

    //player move state
    public const uint PLAYER_STATE_MOVE_START = 2610u;
    /// <summary>
    /// Start and stop values sit side by side here and in the aiming and firing pairs below:
    /// 2610/2611, 2612/2613 and 2614/2615. In each pair the start is one less than its stop.
    /// </summary>
    public const uint PLAYER_STATE_MOVE_End = 2611u;
    public const uint WEAPON_STATE_IS_AIMING = 2612u;
    public const uint WEAPON_STATE_STOP_AIMING = 2613u;
    public const uint WEAPON_STATE_IS_FAIRING = 2614u;
    public const uint WEAPON_STATE_STOP_FAIRING = 2615u;

    //camera move event
    public const uint CAMERA_MOVE_EVENT = 2616u;

    /// <summary>
    /// Numbering follows declaration order, not topic. Touch and key input at 2617 to 2619 run
    /// straight into MSDK_LOGIN_EVENT and WEAPON_CROUCH_EVENT at 2620 and 2621.
    /// </summary>
    public const uint TOUCH_END_EVENT = 2617u;
    public const uint TOUCH_LEFTMOST_POS_EVENT = 2618u;
    public const uint KEY_CODE_EVENT = 2619u;
    public const uint MSDK_LOGIN_EVENT = 2620u;
    public const uint WEAPON_CROUCH_EVENT = 2621u;

    //AI path
    public const uint AI_ATTACK_POSITION_ENTER_EVENT = 2622u;
    public const uint AI_ATTACK_POSITION_LEAVE_EVENT = 2623u;

    public const uint PLAYER_CHANGE_STATE_EVENT = 2624u;
    public const uint PLAYER_AIMING_EVENT = 2625u;

    //relate to wenpon
    public const uint PLAYER_WENPON_SWITCHED_START = 2626u;
    /// <summary>
    /// The switch sequence uses three consecutive values: 2626 for start, 2627 here and 2628 for
    /// finished. The cooldown identifier follows at 2629.
    /// </summary>
    public const uint PLAYER_WENPON_SWITCHED = 2627u;
    public const uint PLAYER_WENPON_SWITCHED_FINISHED = 2628u;

    public const uint PLAYER_WENPON_CD_FINISHED = 2629u;

    //pawn standed up
    public const uint PLAYER_STAND_START = 2630u;

    /// <summary>
    /// Cutscene identifiers are scattered: 2631 and 2633 here, 2634 to 2638 below, then 2644 and
    /// 2645, 2704 to 2707 and the camera pair at 2733 and 2734. No single numeric range selects
    /// them all.
    /// </summary>
    public const uint PLAYER_CUTSCENES_GAME_START_EVENT = 2631u;
    public const uint PLAYER_GAME_END_EVENT = 2632u;
    public const uint PLAYER_CUTSCENES_GAME_END_EVENT = 2633u;

    public const uint PLAYER_CUTSCENES_NORMAL_EVENT = 2634u;
    public const uint PLAYER_CUTSCENES_AVATAR_EVENT = 2635u;
    public const uint PLAYER_CUTSCENES_LANSQUENET_EVENT = 2636u;
    public const uint PLAYER_CUTSCENES_HOSTAGE_EVENT = 2637u;
    public const uint PLAYER_CUTSCENES_NPC_EVENT = 2638u;

    public const uint PLAYER_ENTERSCENE_EVENT = 2639u;
    public const uint PLAYER_LEAVESCENE_EVENT = 2640u;
    public const uint PLAYER_START_FINDPATH_EVENT = 2641u;
    public const uint PLAYER_STOP_FINDPATH_EVENT = 2642u;
    public const uint PLAYER_SHOW_UI = 2643u;
    public const uint PLAYER_CUTSCENES_EVENT_START = 2644u;
    public const uint PLAYER_CUTSCENES_EVENT_END = 2645u;

    //player pos
    public const uint LAST_TARGET_POSITION = 2646u;
    /// <summary>
    /// This lies fifteen values after PLAYER_GAME_END_EVENT at 2632, with unrelated identifiers in
    /// between, so numeric closeness says nothing about relatedness here.
    /// </summary>
    public const uint PLAYER_INSTANT_GAME_END_EVENT = 2647u;

    //vehicle
    public const uint VEHICLE_ENTERSCENE_START = 2648u;
    public const uint VEHICLE_RETREAT_START = 2649u;

    //UI
    public const uint UI_COUNTDOWNMENU_FINISHED = 2650u;

    //pawn
    public const uint PAWN_HP_LOW = 2651u;

    //task
    public const uint TASK_CUSTOM_ID_EVENT = 2652u;

    //Skill
    public const uint START_SKILL = 2653u;

    //point
    public const uint ATTR_POINT_COUNT_CHANGE = 2654u;

    //Item
    public const uint CarriedItem_Change = 2655u;

    public const uint Enery_Change = 2656u;

    //Projectile
    public const uint PROJECTILE_EXPLODE = 2657u;

    //TaskLevel
    public const uint TASKLEVEL_INITCOMPLETED = 2658u;

    public const uint TaskLevel_InLevelEvent = 2659u;

    // WayPoint & SplineSection
    public const uint PATH_MOVE_EVENT = 2660u;

    // Buff
    public const uint BUFF_ADD_EVENT = 2661u;
    /// <summary>
    /// Together with BUFF_ADD_EVENT above, the buff identifiers occupy 2661 to 2665 with no other
    /// identifier inside that span.
    /// </summary>
    public const uint BUFF_REMOVE_EVENT = 2662u;
    public const uint BUFF_DISABLE_EVENT = 2663u;
    public const uint BUFF_ENABLE_EVENT = 2664u;
    public const uint BUFF_CLEAN_EVENT = 2665u;

    //parallel event
    public const uint TRIGGER_WEAPON_PARALLELEVENT = 2666u;
    public const uint TRIGGER_PAWN_PARALLELEVENT = 2667u;

    //punchshow
    public const uint UNITTEXT_SHOW_EVENT = 2668u;

    /// <summary>
    /// The died and spawn identifiers have adjacent values, 2669 and 2670, even though blank lines
    /// separate them.
    /// </summary>
    public const uint EVENT_UINT_DIED = 2669u;

    public const uint EVENT_UNIT_SPAWN = 2670u;

    /// <summary>
    /// From here to the end of the class, every line adds one and there are no more section
    /// comments: 127 constants from 2671 to 2797.
    /// </summary>
    public const uint WARBLESS_CHANGE = 2671u;
    public const uint FRIENDLIST_INFO_CHANGE = 2672u;
    public const uint RANKLIST_INFO_CHANGE = 2673u;
    public const uint MAIL_UPDATE = 2674u;
    public const uint EVENT_UNIT_ARRIVE_WAYPOINT = 2675u;
    /// <summary>
    /// This value is separate from WEAPON_STATE_STOP_FAIRING at 2615; the two stop identifiers are
    /// different numbers.
    /// </summary>
    public const uint EVENT_STOP_FIRING = 2676u;
    public const uint EVENT_ATTACK_START = 2677u;
    public const uint EVENT_ATTACK_STOP = 2678u;
    public const uint EVENT_UI_COUNTDOWN = 2679u;
    public const uint EVENT_TIME_LIMIT_WARNNING = 2680u;
    public const uint EVENT_UI_PLAY_COINMOVE = 2681u;
    public const uint EVENT_UI_PLAY_COINGET = 2682u;
    public const uint PLAYER_CONTROLLER_READY = 2683u;
    public const uint EVENT_UI_CHLG_REVIVE = 2684u;
    public const uint EVENT_TRANSLATE_TO_SUBLEVEL_START = 2685u;
    public const uint EVENT_TRANSLATE_TO_SUBLEVEL_END = 2686u;
    public const uint EVENT_PICKUP_ITEM = 2687u;
    /// <summary>
    /// Friend identifiers take 2688 to 2692 here. FRIENDLIST_INFO_CHANGE is at 2672, and the near-
    /// and shake-friend identifiers are at 2714 and 2715.
    /// </summary>
    public const uint EVENT_ADD_FRIEND_APPLY_UPGRADE = 2688u;
    public const uint EVENT_FRIEND_UPGRADE = 2689u;
    public const uint EVENT_FRIEND_STATE_UPGRADE = 2690u;
    public const uint EVENT_FRIEND_DELETE = 2691u;
    public const uint EVENT_FRIEND_RANK_UPGRADE = 2692u;
    public const uint EVENT_AREA_RANK_UPGRADE = 2693u;
    public const uint EVENT_CHLGTOPRANK_AWARD = 2694u;
    public const uint EVENT_BROADCAST_RESET = 2695u;
    public const uint EVENT_BROADCAST_UPDATE = 2696u;
    public const uint EVENT_SHEILDVALUE_UPDATE = 2697u;
    public const uint EVENT_PARALLELATTR_STATECHANGE = 2698u;
    public const uint EVENT_JUNPLEVEL_CHANGE = 2699u;
    public const uint EVENT_MULTPVETOPRANK_AWARD = 2700u;
    public const uint EVENT_SHARED_SUCCESS = 2701u;
    public const uint EVENT_TRIGGER_LEVEL_TIPS = 2702u;
    public const uint EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS = 2703u;
    public const uint EVENT_CUT_SCENE_STOP = 2704u;
    public const uint EVENT_CUT_SCENE_FORCE_STOP = 2705u;
    public const uint EVENT_BOSS_BIRTH_CUTSCENE_TIMER = 2706u;
    public const uint EVENT_BOSS_END_CUTSCENE = 2707u;
    public const uint PLAYER_SHOW_TEAMINFO_UI = 2708u;
    public const uint FESTIVAL_LEVEL_BULEET_TIME_START = 2709u;
    public const uint FESTIVAL_LEVEL_BULEET_TIME_MOVE_END = 2710u;
    public const uint FESTIVAL_LEVEL_BULEET_TIME_BULLET_INIT = 2711u;
    public const uint EVENT_UI_FESTIVAL_REVIVE = 2712u;
    public const uint EVENT_FESTIVAL_CHEST_KEY_CHANGED = 2713u;
    public const uint EVENT_NEARFRIEND_MEMBER_CHANGED = 2714u;
    public const uint EVENT_SHAKEFRIEND_MEMBER_CHANGED = 2715u;
    /// <summary>
    /// The location, LBS and shake identifiers run from 2716 to 2726, except for 2718, which holds
    /// EVENT_COMPETITION_INFO_CHANGED. A range check over this group would also catch that value.
    /// </summary>
    public const uint EVENT_REPORT_LOCATION_SUCCEED = 2716u;
    public const uint EVENT_LBSPOSISWITCH_SUCCEED = 2717u;
    public const uint EVENT_COMPETITION_INFO_CHANGED = 2718u;
    public const uint EVENT_LBS_GETLOCATION_OUTTIME = 2719u;
    public const uint EVENT_LBS_GETLOCATION_FAILED = 2720u;
    public const uint EVENT_LBS_GETLOCATION_SUCCEED = 2721u;
    public const uint EVENT_LBS_ShAKE_TIMES = 2722u;
    public const uint EVENT_LBSCHATSWITCH_SUCCEED = 2723u;
    public const uint EVENT_LBS_SHAKE_COUNTDOWN_END = 2724u;
    public const uint EVENT_OPEN_SHAKE_PANEL = 2725u;
    public const uint EVENT_USE_SHAKE_CHANGE = 2726u;
    public const uint EVENT_SELECT_WEAPON_PLAN_CHANGE = 2727u;
    public const uint EVENT_MAINPLAYER_THROWGRENADE_START = 2728u;
    public const uint EVENT_MAINPLAYER_THROWGRENADE_END = 2729u;
    public const uint Event_Player_State_Supend = 2730u;
    public const uint EVENT_GET_GLOBAL_SWITCH_SUCCESS = 2731u;
    public const uint EVENT_USE_NEARPERSON_CHANGE = 2732u;
    public const uint EVENT_CUTSCENE_CAMERA_START = 2733u;
    public const uint EVENT_CUTSCENE_CAMERA_END = 2734u;
    /// <summary>
    /// VOIP and multi-talk identifiers occupy 2735 to 2740 here. Three more follow later, at 2751
    /// to 2753, after unrelated values.
    /// </summary>
    public const uint EVENT_CHANGE_VOIP_STATE_NOTIFY = 2735u;
    public const uint EVENT_CHANGE_VOIP_STATE_RSP_SUCCESS = 2736u;
    public const uint EVENT_CHANGE_VOIP_STATE_RSP_FAILED = 2737u;
    public const uint EVENT_ON_MULTI_TALK_READY = 2738u;
    public const uint EVENT_ON_MULTI_ERROR = 2739u;
    public const uint EVENT_UNINIT_MULTI_TALK_END = 2740u;
    public const uint EVENT_PLAYERPAWN_HP_CHANGE = 2741u;
    public const uint EVENT_PLAYER_ENTERBATTLE = 2742u;
    public const uint EVENT_PLAYER_LEAVEBATTLE = 2743u;
    public const uint EVENT_PAWN_SKILL_END = 2744u;
    public const uint PLAYER_CONTROLLER_SWITCH_PAWN = 2745u;
    public const uint POP_UP_SELECT_LANSQUENT_UI = 2746u;
    public const uint HIDE_SELECT_LANSQUENT_UI = 2747u;
    public const uint PAWN_CREATED_IN_PVP = 2748u;
    public const uint Event_UI_Special_Tip = 2749u;
    public const uint Event_Skill_Effect_Show_UI = 2750u;
    public const uint Event_Voip_Mask = 2751u;
    public const uint Event_Voip_Switch_State = 2752u;
    public const uint EVENT_MULTI_TALK_ACTIVE = 2753u;
    public const uint EVENT_Batch_DeleteItem = 2754u;
    /// <summary>
    /// The four boss crazy-time identifiers are consecutive, 2755 to 2758, in start, end, hide,
    /// show order.
    /// </summary>
    public const uint Event_Boss_Crazy_Start_Time = 2755u;
    public const uint Event_Boss_Crazy_End_Time = 2756u;
    public const uint Event_Boss_Crazy_Time_Hide = 2757u;
    public const uint Event_Boss_Crazy_Time_Show = 2758u;
    public const uint Allow_Look_Switch_Change = 2759u;
    public const uint Event_GetTaskAward_Error = 2760u;
    public const uint Event_Player_Geton_Vehicle = 2761u;
    public const uint Event_Level_Spawn_Waves = 2762u;
    /// <summary>
    /// The single and batch role-image variants take adjacent values, 2763 and 2764.
    /// </summary>
    public const uint Event_Get_RoleImgUrl_One = 2763u;
    public const uint Event_Get_RoleImgUrl_Batch = 2764u;
    /// <summary>
    /// Unlike most start/end pairs in this class, the matching EVENT_PAWN_SKILL_END has the lower
    /// value: 2744, twenty-one below this start identifier.
    /// </summary>
    public const uint EVENT_PAWN_SKILL_START = 2765u;
    public const uint Event_Player_And_Lans_Enter_Level = 2766u;
    public const uint Event_DropBox_Effect = 2767u;
    public const uint Event_Game_Restart = 2768u;
    public const uint Event_Goblin_Drop_Items_Info = 2769u;
    public const uint Event_TaskLevel_Wave_Start = 2770u;
    public const uint Event_New_ChlgLevel_Start = 2771u;
    /// <summary>
    /// Game-end identifiers are spread across the class as separate values: 2603, 2632, 2633, 2647,
    /// this one at 2772, and 2788. A comparison against one of them matches none of the others.
    /// </summary>
    public const uint Event_Level_Game_End = 2772u;
    public const uint PLAYER_STATE_CHANGE_SUCCESE = 2773u;
    public const uint Event_Stage_Transition_FadeIn = 2774u;
    public const uint Event_Stage_Transition_FadeOut = 2775u;
    public const uint Event_Stage_Result_UI_Show_Finish = 2776u;
    public const uint Event_Challenge_Lans_State_UI_Init_Finish = 2777u;
    public const uint Event_TaskSysRSP_Refresh = 2778u;
    public const uint Event_Lansquenet_Substitution = 2779u;
    public const uint Event_Get_LMHistoyCfg_Done = 2780u;
    public const uint Event_GameTitle_ShowChange = 2781u;
    public const uint Event_Chlg_DisabledItemsFlag = 2782u;
    public const uint Event_Chlg_Server_Error = 2783u;
    /// <summary>
    /// The four SeCode identifiers are consecutive, 2784 to 2787, covering set, change, cancel and
    /// stop-cancel completion.
    /// </summary>
    public const uint Event_Set_SeCode_Done = 2784u;
    public const uint Event_Change_SeCode_Done = 2785u;
    public const uint Event_Cancel_SeCode_Done = 2786u;
    public const uint Event_StopCancel_seCode_done = 2787u;
    public const uint Event_Trigger_Game_End = 2788u;
    public const uint Event_FreeMove_OpreationChange = 2789u;
    public const uint Event_KOF_Cfg_Update = 2790u;
    /// <summary>
    /// Alarm identifiers run from 2791 to 2793, then resume at 2796 after two unrelated values.
    /// </summary>
    public const uint Event_Alarm_Get_Info = 2791u;
    public const uint Event_Alarm_Accept = 2792u;
    public const uint Event_Alarm_AreaRank_get = 2793u;
    public const uint Event_Is_Show_Level_Loading_Background = 2794u;
    public const uint Event_Team_Pve_Role_Data_Update = 2795u;
    public const uint Event_Alarn_Result_Notify = 2796u;
    /// <summary>
    /// This is the highest value in the class. A new identifier appended here would take 2798, and
    /// values up to 3699 stay clear of OptionSettingEventDefs.
    /// </summary>
    public const uint Event_Global_Cfg_Success = 2797u;
}
