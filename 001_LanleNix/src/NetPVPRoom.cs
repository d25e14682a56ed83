/*
 * Enums for PVP network mode, room category and running state; OfflinePVP aliases PVP_MODE_OFFLINE
 * at 0.
 */
using UnityEngine;

public enum EPVPNetMode
{
    PVP_MODE_OFFLINE = 0,
    PVP_MODE_ONLINE,
    PVP_MODE_LOCAL,
    OfflinePVP = PVP_MODE_OFFLINE,
}

public enum EPVPRoomFirstRoomType
{
    EPVPRoomFirstRoomType_Standing = 0, // 竞技场
    EPVPRoomFirstRoomType_FreeMove,     // 纯享
}

public enum EPVPRoomSecondRoomType
{
    EPVPRoomSecondRoomType_Matching = 0,    // 比赛匹配
    EPVPRoomSecondRoomType_Friend,
    EPVPRoomSecondRoomType_JoinRoom,
}

public enum EPVPRoomRuningState
{
    /// <summary>
    /// Values start at 1, so the default value 0 is neither InReady nor InGaming.
    /// </summary>
    EPVPRoomRuningState_InReady = 1,
    EPVPRoomRuningState_InGaming,
}
