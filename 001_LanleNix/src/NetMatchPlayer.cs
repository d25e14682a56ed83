/*
 * Enums for a match player's team side, ready flag and state.
 */
using UnityEngine;

public enum EPVPTeamType
{
    PVP_MYSELF_TYPE = 0,
    PVP_ENEMY_TYPE,
}

public enum EMatchReadyState
{
    EMatchReadyState_UnReady = 0,
    EMatchReadyState_HasReady,
}

public enum EMatchPlayerState
{
    MATCH_PLAYER_STATE_NONE = 0,
    MATCH_PLAYER_STATE_MATCHING,	        //服务器已经开始匹配了
    MATCH_PLAYER_STATE_JOINGAME,	        //匹配成功，已进入游戏服务器
    MATCH_PLAYER_STATE_LOADINGMAP,	        //正在地图加载中
    MATCH_PLAYER_STATE_INGAME,              //已加载地图，开始游戏
    /// <summary>
    /// NA aliases NONE at 0, and the STATE_ values resume explicitly at 5, right after INGAME 4, so
    /// both groups share one numbering.
    /// </summary>
    MATCH_PLAYER_STATE_NA = MATCH_PLAYER_STATE_NONE,
    STATE_STANDUP = 5,
    STATE_CROUCHDOWN = 6,
    STATE_MOVING = 7,
    STATE_DEAD = 8,

}
