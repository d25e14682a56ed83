/*
 * Holds one team PVE player's match data: identity, score, damage, revives, network figures and
 * voice state. SetVoipState keeps the previous state and fires Event_Voip_Switch_State
 * asynchronously with charId and the new state.
 */
using UnityEngine;
using System;
using protocol;


public class FTeamPVEGameRoleInfo
{
    public FTeamPVEGameRoleState state;
    EVoipState lastVoipState;
    EVoipState voipState;

    public UInt16 charId;//作为id
    public UInt64 ullRole;
    public string playerName;
    public int totalScore = 0;
    public int totalDamage = 0;
    public int percentDamage = 0;
    public int reviveCount;
    public float reviveTime;

    public int netType = 0;
    public int netDelay = 0;

    //最后一次分数
    public int lastShowScore = 0;
    public FTeamPVEGameRoleInfo() 
    {
        state = FTeamPVEGameRoleState.None;
        lastVoipState = EVoipState.None;
        voipState = EVoipState.None;
        charId = 0;
        ullRole = 0;
        playerName = string.Empty;
        totalScore = 0;
        totalDamage = 0;
        percentDamage = 0;
        // Starts at 1, unlike the other counters.
        reviveCount = 1;
        reviveTime = 0;
        netType = 0;
        netDelay = 0;

        lastShowScore = 0;
    }

    public void SetVoipState(EVoipState state)
    {
        //解决不说话按键松开收不到抬手消息bug
        if (voipState == EVoipState.Forbid_Speak && state == EVoipState.Speaking)
            return;

        lastVoipState = voipState;
        voipState = state;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_Voip_Switch_State, this.charId, voipState);
    }

    public EVoipState GetVoipState()
    {
        return voipState;
    }

    public EVoipState GetLastVoipState()
    {
        return lastVoipState;
    }
}
