/*
 * Describes one unit to spawn in a wave: delay, position, pawn and NPC resource, respawn and drop
 * settings. The owning FTLSpawnWaveItem checks CheckCanSpawn against its last spawn time, sets
 * incLevel and calls Spawn, which creates the unit through FTaskLevel and registers it for
 * replenishment.
 */
using UnityEngine;
using System;
using protocol;

[Serializable]
public class FTLSpawnItem
{
    /// <summary>
    /// 本次生成距离上一次延迟的时间
    /// </summary>
	public float delaySpawnInterval;
	public GameObject spawnPos;
    [NonSerialized]
    public FTLSpawnWaveItem myWave;

    public FSpawnPointGroup spawnPointGroup;

    /// <summary>
    /// The generators move an item up a tier by adding to npcResId: 10000 from Normal to Elite or
    /// from Elite to Super, and 20000 from Normal to Super.
    /// </summary>
    public enum eUnitType
    {
        Normal,
        Elite,
        Super,
        Goblin,
    };

	public EPawnType pawnType;
    public int npcResId;
    /// <summary>
    /// 刷怪点的静态池ID
    /// </summary>
    public int npcPoolId;
    public bool autoRespawn;
    public int maxRespawnCount;

    [HideInInspector]
    public int incLevel;
    
    public int deadTriggerEvent;

    /// <summary>
    /// 是否可以掉落道具
    /// </summary>
    public bool IsDropProps { get; set; }

    public int userTag;

    //是否为跟车小兵
    public bool stayInVechicle;

    public eSpecialAttackPoint mountAPType;

    [HideInInspector] //如果为随机出来的就不用刷新了
    public bool isRandomSpawn;
    [HideInInspector]
    public eUnitType type;

    [HideInInspector] //关卡里的道具掉落
    public PropItem levelDropItem;
    [HideInInspector] //关卡里的道具掉落品质
    public byte levelDropQuality;
    
    int respawnCount;
    public int RespawnCount { get { return respawnCount; } set { respawnCount = value; } }

    public void Init(FTLSpawnWaveItem wave)
    {
        myWave = wave;
    }

    /// <summary>
    /// 检测这一波能不能出发
    /// </summary>
    /// <param name="lastSpawnTime"></param>
    /// <returns></returns>
    public bool CheckCanSpawn(float lastSpawnTime)
    {
        // The delay counts from the previous spawn: with delaySpawnInterval 1.0 and the last spawn
        // at 10.0, the check fails at 10.5 and passes at 11.0.
        if (Time.time - lastSpawnTime < delaySpawnInterval)
        {
            return false;
        }
        return true;
    }

    public GameObject Spawn(FTaskLevel level)
    {
        // With no level nothing spawns and null is returned.
        if (level != null)
        {
            GameObject pawn = FTaskLevel.Spawn(this);
            if (pawn != null)
            {
                level.CheckAddReplenish(this, pawn);
            }

            return pawn;
        }
        return null;
    }

    /// <summary>
    /// Copies the spawn configuration only; myWave, type, incLevel, respawn count, spawnPointGroup
    /// and the drop fields keep the target's values.
    /// </summary>
    public void CopyToOther(FTLSpawnItem other)
    {
        other.delaySpawnInterval = this.delaySpawnInterval;
        other.spawnPos = this.spawnPos;
        other.pawnType = this.pawnType;
        other.npcResId = this.npcResId;
        other.autoRespawn = this.autoRespawn;
        other.maxRespawnCount = this.maxRespawnCount;
        other.npcPoolId = this.npcPoolId;
        other.userTag = this.userTag;
        other.deadTriggerEvent = this.deadTriggerEvent;
        other.stayInVechicle = this.stayInVechicle;
        other.mountAPType = this.mountAPType;
    }
}
