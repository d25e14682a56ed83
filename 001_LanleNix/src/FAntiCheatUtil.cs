/*
 * Masks a battle ID by XORing it with a key derived from the player's GID, so applying the same
 * key again restores it. With GID 1 the key is 5231 + 15648372 = 15653603.
 */
using UnityEngine;

/// <summary>
/// 反外挂工具类，目前是用来生成沙鹰星级校验ID
/// </summary>
public class FAntiCheatUtil
{
    /// <summary>
    /// 任务星星校验ID生成规则	战报ID=战报ID异或((玩家原始GID*5231) + 15648372)，让battleId每次的变化不一样
    /// 异或的好处是不需要保存秘钥		
    /// </summary>
    public static ulong GenerateDesertStarID(ulong battleId)
    {
        ulong gid = FGlobalPlayerData.Instance.PlayerGid;
        ulong gold = (ulong)FGlobalPlayerData.Instance.Gold;
        ulong keyValue = battleId;

        ulong key = FGlobalPlayerData.Instance.PlayerGid * 5231 + 15648372;
        battleId = battleId ^ key;

        return battleId; 
    }
}
