/*
 * Keeps the registry of allied pawns that tactical orders draw from. Pawns are keyed by GameObject
 * instance ID, and a list in registration order sits alongside the dictionary. The manager feeds
 * it through OnUnitSpawn and OnUnitDie, and order checks query it by flag. Queries can mark pawns
 * isUsed so that one order does not assign the same pawn twice. OnEnterOrder and OnLeaveOrder
 * bracket one running order, and leaving releases every claim.
 */
using UnityEngine;
using System.Collections.Generic;

public class FStrategicInfo
{
    /// <summary>
    /// Per-pawn record. isUsed marks a pawn already claimed during selection, and isGesture marks
    /// the single unit chosen to signal the order.
    /// </summary>
    public class PawnInfo
    {
        public GameObject unitObj;
        public FPawn unitPawn;
        public bool isUsed;
        public bool isGesture;

        public void ClearFlag()
        {
            isUsed = false;
            isGesture = false;
        }
    }

    /// <summary>
    /// Tracks which order is active. A mismatch is only logged and does not block the call.
    /// </summary>
    private bool isEnter = false;
    private int orderId = -1;

    /// <summary>
    /// Both collections hold the same PawnInfo objects. The dictionary gives lookup by instance ID,
    /// and the list's order decides which pawns are picked first.
    /// </summary>
    private Dictionary<int, PawnInfo> dictBotIndex = new Dictionary<int, PawnInfo>();
    private List<PawnInfo> botList = new List<PawnInfo>();

    public void ClearUseFlag()
    {
        int i = 0;
        for (int count = botList.Count; i < count; i++)
        {
            botList[i].ClearFlag();
        }
    }

    /// <summary>
    /// Mismatched calls log an error but still proceed, so a second enter simply overwrites
    /// orderId.
    /// </summary>
    public void OnEnterOrder(int orderId)
    {
        if (isEnter)
        {
            FDebug.LogError("FStrategicInfo.OnEnter() isEnter != false");
        }

        if (orderId == -1)
        {
            FDebug.LogError("FStrategicInfo.OnEnter() orderId == -1");
        }

        isEnter = true;
        this.orderId = orderId;
    }

    public void OnLeaveOrder(int orderId)
    {
        if (!isEnter)
        {
            FDebug.LogError("FStrategicInfo.OnLeave() isEnter != true");
        }

        if (this.orderId != orderId)
        {
            FDebug.LogError("FStrategicInfo.OnLeave() this.orderId != orderId");
        }

        isEnter = false;
        this.orderId = -1;
        // Releasing every pawn's flags here lets the next order claim them again.
        ClearUseFlag();
    }

    # region 处理伙伴死亡
    /// <summary>
    /// Removes the pawn from both collections so that counts and queries stop seeing it. Null or
    /// unregistered objects are ignored.
    /// </summary>
    public void OnUnitDie(GameObject unitObj)
    {
        if (unitObj != null)
        {
            if (dictBotIndex.ContainsKey(unitObj.GetInstanceID()))
            {
                PawnInfo info = dictBotIndex[unitObj.GetInstanceID()];
                dictBotIndex.Remove(unitObj.GetInstanceID());
                botList.Remove(info);
            }
        }
    }
    # endregion

    # region 处理新的伙伴出现
    /// <summary>
    /// Objects with no FPawn on themselves or their children are not registered. Spawning again
    /// with an existing instance ID replaces the old record and moves it to the end of botList.
    /// </summary>
    public void OnUnitSpawn(GameObject unitObj)
    {
        if (unitObj != null)
        {
            FPawn pawn = unitObj.GetComponentInChildren<FPawn>();
            if (pawn != null)
            {
                PawnInfo info = new PawnInfo();
                info.unitObj = unitObj;
                info.unitPawn = pawn;
                info.isUsed = false;
                if (dictBotIndex.ContainsKey(unitObj.GetInstanceID()))
                {
                    PawnInfo unitInfo = dictBotIndex[unitObj.GetInstanceID()];
                    botList.Remove(unitInfo);
                    dictBotIndex[unitObj.GetInstanceID()] = info;
                    botList.Add(info);
                }
                else
                {
                    dictBotIndex.Add(unitObj.GetInstanceID(), info);
                    botList.Add(info);
                }
            }
        }
    }
    # endregion

    /// <summary>
    /// Counts living pawns that share at least one bit with flagValue, ignoring claim flags. A zero
    /// flag always yields 0, because x &amp; 0 is 0.
    /// </summary>
    public int GetPawnNumByFlag(int flagValue)
    {
        int pawnNum = 0;
        int i = 0;
        int count = botList.Count;
        PawnInfo info = null;
        for (; i < count; i++)
        {
            info = botList[i];
            if (info != null && !info.unitPawn.isDead && (info.unitPawn.pawnFlag & flagValue) > 0)
            {
                pawnNum++;
            }
        }

        return pawnNum;
    }

    /// <summary>
    /// Appends to pawnInfoList without clearing it. It adds living pawns that match the flag, and
    /// zero matches all of them. When includeUsed is false, already claimed pawns are skipped. When
    /// ignoreUse is false, each added pawn is claimed, so successive calls for different entities
    /// never return the same pawn.
    /// </summary>
    public void GetPawnListByFlag(List<PawnInfo> pawnInfoList, int flagValue, bool ignoreUse, bool includeUsed = false)
    {
        int i = 0;
        int count = botList.Count;
        PawnInfo info = null;
        for (; i < count; i++)
        {
            info = botList[i];
            if (info != null)
            {
                if (includeUsed || (!includeUsed && !info.isUsed))
                {
                    if (!info.unitPawn.isDead)
                    {
                        if (flagValue == 0 || (info.unitPawn.pawnFlag & flagValue) > 0)
                        {
                            pawnInfoList.Add(info);
                            if (!ignoreUse)
                            {
                                info.isUsed = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
