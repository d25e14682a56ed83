/*
 * Passes player-side combat events to offline AI controllers and, where the teams differ, to the
 * local player. An AI controller joins the broadcast list only when a simulated controller is
 * detached with it. Aim, missile and grenade notices skip AIs on the source team. Missiles test a
 * cone angle and grenades test a radius. The class also arbitrates pickups: the first AI to claim
 * one holds it until PickupRemoved is called for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FPVPNotifyCenter
{
    /// <summary>
    /// Filled by AttachSimulateController; Detach removes entries, and nothing else here reads the
    /// list.
    /// </summary>
    List<FSimulateController> _simulateControllers = new List<FSimulateController>();
    /// <summary>
    /// Receives every broadcast. No method in this class removes entries from it.
    /// </summary>
    List<FOfflinePlayerAIController> _offlinePlayerAiControllers = new List<FOfflinePlayerAIController>();
    /// <summary>
    /// Maps each claimed pickup to the AI controller that claimed it first.
    /// </summary>
    Dictionary<FPickup, FOfflinePlayerAIController> _findPickupDict = new Dictionary<FPickup, FOfflinePlayerAIController>();

    public void AttachSimulateController(FSimulateController simulateController)
    {
        if (!_simulateControllers.Contains(simulateController))
        {
            _simulateControllers.Add(simulateController);
        }
    }

    /// <summary>
    /// Swaps a simulated controller out and registers the AI controller that takes over; neither
    /// collection gets a duplicate.
    /// </summary>
    public void DetachSimulateController(FSimulateController simulateController, FOfflinePlayerAIController aiController)
    {
        if (_simulateControllers.Contains(simulateController))
        {
            _simulateControllers.Remove(simulateController);
        }

        if (!_offlinePlayerAiControllers.Contains(aiController))
        {
            _offlinePlayerAiControllers.Add(aiController);
        }
    }

    /// <summary>
    /// direction is passed by ref to each opposing AI in turn, so a change made by one AI is seen
    /// by the next.
    /// </summary>
    public void NotifyAimAI(FController controller, ref Vector3 direction)
    {
        IEnumerable<FOfflinePlayerAIController> enumerable = _offlinePlayerAiControllers.Where(ctrler => controller.MyPawn.teamNum != ctrler.MyPawn.teamNum);
        foreach (FOfflinePlayerAIController aiController in enumerable)
        {
            aiController.NotifyPlayerAim(controller.gameObject, ref direction);
        }
    }

    /// <summary>
    /// 当玩家发射导弹时， 通知被锁定的对象
    /// </summary>
    public void NotifILockedByMissile(int teamNum, Vector3 pawnPosition, Vector3 pawnForward, float angel)
    {
        IEnumerable<FOfflinePlayerAIController> enumerable = _offlinePlayerAiControllers.Where(ctrler => teamNum != ctrler.MyPawn.teamNum);
        foreach (FOfflinePlayerAIController aiController in enumerable)
        {
            Vector3 aiControllerPosition = aiController.transform.position;
            if (IsLocked(ref aiControllerPosition, ref pawnPosition, ref pawnForward, angel))
            {
                aiController.SetIsLockedByMissile();
            }
        }

        if (null != FPlayerController.Instance && FPlayerController.Instance.GetTeamNum() != teamNum)
        {
            Vector3 playerControllerPosition = FPlayerController.Instance.transform.position;
            if (IsLocked(ref playerControllerPosition, ref pawnPosition, ref pawnForward, angel)
                && null != FPlayerController.Instance)
            {
                FPlayerController.Instance.SetIsLockedByMissile(null);
            }
        }
    }

    /// <summary>
    /// The local player is also checked and is passed the grenade itself; AIs get only a flag.
    /// </summary>
    public void NotifyLockedByGrenade(int teamNum, ref Vector3 skillPosition, float exploseRadius, FProjectile grenade)
    {
        IEnumerable<FOfflinePlayerAIController> enumerable = _offlinePlayerAiControllers.Where(ctrler => teamNum != ctrler.MyPawn.teamNum);
        foreach (FOfflinePlayerAIController aiController in enumerable)
        {
            Vector3 aiControllerPosition = aiController.transform.position;
            if (IsLocked(ref aiControllerPosition, ref skillPosition, exploseRadius))
            {
                aiController.SetIsLockedByGrenade();
            }
        }

        if (null != FPlayerController.Instance && FPlayerController.Instance.GetTeamNum() != teamNum)
        {
            Vector3 playerControllerPosition = FPlayerController.Instance.transform.position;
            if (IsLocked(ref playerControllerPosition, ref skillPosition, exploseRadius)
                && null != FPlayerController.Instance)
            {
                FPlayerController.Instance.SetIsLockedByGrenade(grenade);
            }
        }
    }

    /// <summary>
    /// Every registered AI is notified, whatever its team or distance, and each gets the centre and
    /// radius.
    /// </summary>
    public void NotifyPosionBarrelExploded(ref Vector3 transPos, float radius)
    {
        foreach (FOfflinePlayerAIController aiController in _offlinePlayerAiControllers)
        {
            aiController.SetPosionBarrelExploded(ref transPos,radius);
        }
    }

    /// <summary>
    /// The comparison is strict: with a radius of 5, a distance of 4.9 counts as inside and exactly
    /// 5 does not.
    /// </summary>
    private bool IsLocked(ref Vector3 position, ref Vector3 skillPosition, float exploseRadius)
    {
        float distance = Vector3.Distance(position, skillPosition);
        return distance < exploseRadius;
    }

    /// <summary>
    /// ai是否被锁定
    /// </summary>
    /// <returns></returns>
    private bool IsLocked(ref Vector3 targetPos, ref Vector3 srcPos, ref Vector3 forward, float angel)
    {
        Vector3 dir = targetPos - srcPos;
        float deltaAngel = Vector3.Angle(dir, forward);
        return deltaAngel < angel;
    }

    /// <summary>
    /// Returns true only for the first claim on a pickup. Any later claim, even by the same
    /// controller, returns false until PickupRemoved clears it.
    /// </summary>
    public bool AITryGetPickup(FOfflinePlayerAIController controller, FPickup pickup)
    {
        if (_findPickupDict.ContainsKey(pickup))
        {
            return false;
        }
        _findPickupDict.Add(pickup, controller);
        return true;
    }

    public void PickupRemoved(FPickup pickup)
    {
        if (_findPickupDict.ContainsKey(pickup))
        {
            _findPickupDict.Remove(pickup);
        }
    }
}
