using System;
using UnityEngine;

/// <summary>
/// Base for the level event arguments; sender is the object that raised the event.
/// </summary>
public abstract class EventArgs
{
    public GameObject sender;
}


/// <summary>
/// Carries the ID of a custom level event.
/// </summary>
public class LevelCustomEventArgs : EventArgs
{
    public int customEventID;
}

//创建事件, 创建敌人事件参数
public class UnitSpawnEventArgs : EventArgs
{
    public GameObject spawnUnit;	//创建出来的Unit
}

//死亡事件, 死亡事件参数
public class UnitDeadEventArgs : EventArgs
{
    public GameObject deadUnit;	//死亡的Unit
}

//开始创建新的一波 结构体
public class StartSpawnWaveEventArgs : EventArgs
{
    public int unitCount;       //敌人数量
}

//结束创建一波 结构体
public class EndSpawnWaveEventArgs : EventArgs
{
    public int waveIndex;       //当前波次
    public int unitCount;       //单批次敌人数量
}

//一波敌人结束
public class WaveAllDeadEventArgs : EventArgs
{
    public int waveIndex;       //当前波次
    public int unitCount;       //单批次敌人数量
}
