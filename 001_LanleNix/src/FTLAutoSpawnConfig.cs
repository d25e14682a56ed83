/*
 * Plain data read by the random spawn generation in FTLSpawnWaveItem: weighted group picks,
 * per-unit-type soldier and vehicle counts, and passenger slots for generated vehicles.
 */
using UnityEngine;

/// <summary>
/// 随机波次物件
/// </summary>
[System.Serializable]
public class FTLRandomGroupItem
{
    public int key;         // 引用的组表键值
    public int weight; // 相对权值
}

/// <summary>
/// Arrays of this are indexed by unit type number, and the random soldier pick reads entries 1 to
/// 10.
/// </summary>
[System.Serializable]
public class FTLAutoSpawnConfig
{
    public EUnitType unitType;
    public string unitTypeName = string.Empty;
    public int spawnNum;
    public bool isJoinRandom = true;
    public GameObject spawnPointGroup;
}

[System.Serializable]
public class FTLPassengerInfo
{
    public EUnitType passengerType;
    public GameObject passengerSP;
}

/// <summary>
/// Arrays of this are indexed by unit type number, and the random vehicle pick reads entries 11 to
/// 14.
/// </summary>
[System.Serializable]
public class FTLAutoSpawnVehicleConfig
{
    public EUnitType unitType;
    public string unitTypeName = string.Empty;
    public int spawnNum;

    public bool isJoinRandom = true;
    public bool calculateInWaveBotNumber;
    public bool mustKillThisVehicle;
    public FTLPassengerInfo[] passengerInfos=null;
    
    public GameObject routeGroup;
}
