/*
 * Enums picking a rank scope and measure, plus a struct pairing ullGID with current and history
 * values.
 */
using System;
using UnityEngine;


public enum AlarmRankRoleType
{
    friend = 0,
    Area,
}

public enum AlarmRankSelfType
{
    Times = 0,
    Speed,
    Total,
}

public struct ClientRankData
{
    public UInt64 ullGID;
    public int iValue;
    public int iHistoryValue;
}
