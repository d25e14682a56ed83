/*
 * Holds spawn entries set in the inspector, each a resource id, pawn type and attack position and
 * serialisable so Unity can edit the array, plus a private list of AI controllers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 地面车辆召唤系统,用于空中单位
/// </summary>

public class FVehicleSpawnManager : MonoBehaviour
{
    /// <summary>
    /// 召唤出队员，但未表演
    /// </summary>
    List<FAIController> spawnSoldiers = new List<FAIController>();
    public FSpawnItemInfo[] spawnItems;
}


[System.Serializable]
public class FSpawnItemInfo
{
    public int resId;
    public EPawnType pawnType;
    public FAIAttackPosition attackPoint;
}
