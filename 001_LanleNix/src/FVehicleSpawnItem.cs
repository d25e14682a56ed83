/*
 * Describes one vehicle of a wave: resource ID, route object, delay, counting flags and the
 * passengers to spawn with it. vehicleStarted and vehicleObject are runtime state that
 * FTLSpawnWaveItem writes while spawning, and its FinishSpawn resets vehicleStarted so the wave
 * can repeat.
 */
using System;
using UnityEngine;


[Serializable]
public class FVehicleSpawnItem
{
    /// <summary>
    /// 本次生成距离上一次延迟的时间
    /// </summary>
    public float delaySpawnInterval;

    /// <summary>
    /// 载具资源ID
    /// </summary>
    [Tooltip("载具资源ID")]
    public int vehicleResID;

    /// <summary>
    /// 载具路径
    /// </summary>
    [Tooltip("载具路径")]
    public GameObject vehicleRoutePath;

    /// <summary>
    /// 载具是否计算在本波小兵数量
    /// </summary>
    [Tooltip("载具是否计算在本波小兵数量内")]
    public bool calculateInWaveBotNumber = false;

    /// <summary>
    /// 是否必须杀死此载具才能胜利
    /// </summary>
    [Tooltip("是否必须杀死此载具才能胜利")]
    public bool mustKillThisVehicle = false;

    /// <summary>
    /// 载具是否已启动
    /// </summary>
    [Tooltip("载具是否已启动")]
    [HideInInspector]
    public bool vehicleStarted = false;

    /// <summary>
    /// 载具对象
    /// </summary>
    [Tooltip("载具对象")]
    [HideInInspector]
    public GameObject vehicleObject;

    /// <summary>
    /// 载具上的小兵刷新配置
    /// </summary>
    public FTLSpawnItem[] vehicleSpawnItems = null;

    /// <summary>
    /// 检测这一波能不能出发
    /// </summary>
    /// <param name="lastSpawnTime"></param>
    /// <returns></returns>
    public bool CheckCanSpawn(float lastSpawnTime)
    {
        // Same timing rule as FTLSpawnItem.CheckCanSpawn, measured from the wave's last vehicle
        // spawn.
        if (Time.time - lastSpawnTime < delaySpawnInterval)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gives the target its own passenger array of new items copied one by one, so editing the
    /// copy's passengers leaves these intact; vehicleStarted and vehicleObject are not copied, and
    /// vehicleSpawnItems must be non-null.
    /// </summary>
    public void CopyToOther(FVehicleSpawnItem other)
    {
        other.delaySpawnInterval = this.delaySpawnInterval;
        other.vehicleResID = this.vehicleResID;
        other.vehicleRoutePath = this.vehicleRoutePath;
        other.calculateInWaveBotNumber = this.calculateInWaveBotNumber;
        other.mustKillThisVehicle = this.mustKillThisVehicle;
        other.vehicleSpawnItems = new FTLSpawnItem[vehicleSpawnItems.Length];
        for (int i = 0; i < vehicleSpawnItems.Length; ++i)
        {
            other.vehicleSpawnItems[i] = new FTLSpawnItem();
            vehicleSpawnItems[i].CopyToOther(other.vehicleSpawnItems[i]);
        }
    }
}
