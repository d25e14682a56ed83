/*
 * Keeps a registry of offline AI controllers keyed by character id, plus a public list of those
 * ids in the order they were added. Add and Remove update the dictionary and the list together, so
 * each registered id appears once in both. Find and FindPawn look a controller or its pawn up by
 * id and return null for unknown ids. GameEnd, HideAll and CollectAiControllerState walk every
 * registered controller to notify it, deactivate its GameObject, or copy its state into an
 * outgoing protocol report.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FPVPAIManager
{
    /// <summary>
    /// 添加移除和清单 可以公用
    /// </summary>
    private Dictionary<ushort, FOfflinePlayerAIController> aiMapping = new Dictionary<ushort, FOfflinePlayerAIController>();
    /// <summary>
    /// Holds the same ids as aiMapping's keys, in the order they were added, because Add and Remove
    /// change both collections together.
    /// </summary>
    public List<ushort> AIIDList = new List<ushort>();

    public void ClearAll()
    {
        AIIDList.Clear();
        aiMapping.Clear();
    }

    /// <summary>
    /// A null controller or an id that is already registered is logged and ignored, so the first
    /// registration for an id wins and AIIDList never gets a duplicate.
    /// </summary>
    public void Add(ushort charactorId, FOfflinePlayerAIController aiController)
    {
        if (aiController == null)
        {
            FDebug.Log("aiController is null, charactorId=" + charactorId);
            return;
        }
        if (aiMapping.ContainsKey(charactorId))
        {
            FDebug.LogError("aiMapping has Exits same charactor=" + charactorId);
            return;
        }
        aiMapping.Add(charactorId, aiController);
        AIIDList.Add(charactorId);
    }

    public FOfflinePlayerAIController Find(ushort charactorId)
    {
        if (aiMapping.ContainsKey(charactorId))
        {
            return aiMapping[charactorId];
        }
        return null;
    }

    public FPawn FindPawn(ushort charactorId)
    {
        FOfflinePlayerAIController aicontroller = Find(charactorId);
        if (null == aicontroller)
        {
            return null;
        }
        return aicontroller.MyPawn;
    }

    /// <summary>
    /// Returns true only when the id was registered; unknown ids leave both collections untouched
    /// and return false.
    /// </summary>
    public bool Remove(ushort charactorId)
    {
        if (aiMapping.ContainsKey(charactorId))
        {
            AIIDList.Remove(charactorId);
            return aiMapping.Remove(charactorId);
        }
        return false;
    }

    /// <summary>
    /// Calls OnGameEnd on each registered controller, in dictionary enumeration order.
    /// </summary>
    public void GameEnd()
    {
        foreach (KeyValuePair<ushort, FOfflinePlayerAIController> pair in aiMapping)
        {
            pair.Value.OnGameEnd();
        }
    }

    public void HideAll()
    {
        // Iterates over a copied list rather than the dictionary itself, so the loop does not
        // enumerate aiMapping while GameObjects are being deactivated.
        List<FOfflinePlayerAIController> tmpValues = new List<FOfflinePlayerAIController>(aiMapping.Values);
        for (int i = 0; i < tmpValues.Count; ++i)
        {
            tmpValues[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills one status record from a controller. Player state is chosen by priority: dead, then
    /// moving, then standing, then crouching. If none of these matches, chPlayerState keeps
    /// whatever value the record already had. Cover ids and weapon fields are likewise written only
    /// when their source objects exist.
    /// </summary>
    private void CollectAiController(FOfflinePlayerAIController controller, protocol.CSMatchPlayerStatusData playerStatusData)
    {
        playerStatusData.iCurHP = controller.MyPawn.Health;
        playerStatusData.iMaxHp = controller.MyPawn.maxHealth;
        playerStatusData.wCharactorId = controller.CharactorId;
        playerStatusData.stCurPosition = Utility.ToProtoPos(controller.transform.position);
        playerStatusData.stFaceDirection = Utility.ToProtoDir(controller.GetFaceRotation() * Vector3.forward);

        if (controller.MyPawn != null && controller.MyPawn.isDead)
        {
            // The enum value is clamped to 0..255 before the cast to sbyte.
            playerStatusData.chPlayerState = (sbyte)Mathf.Clamp((int)protocol.PVPPlayerState.PLAYER_STATE_DEAD, 0, byte.MaxValue);
        }
        else if (controller.IsMoveState())
        {
            playerStatusData.chPlayerState = (sbyte)Mathf.Clamp((int)protocol.PVPPlayerState.PLAYER_STATE_MOVING, 0, byte.MaxValue);
        }
        else if (controller.IsStandState())
        {
            playerStatusData.chPlayerState = (sbyte)Mathf.Clamp((int)protocol.PVPPlayerState.PLAYER_STATE_STAND, 0, byte.MaxValue);
        }
        else if (controller.IsCrouchState())
        {
            playerStatusData.chPlayerState = (sbyte)Mathf.Clamp((int)protocol.PVPPlayerState.PLAYER_STATE_CROUCH, 0, byte.MaxValue);
        }

        ///暂时只发送掩体的Id
        if (controller.SrcBunker != null)
        {
            playerStatusData.iSrcCoverId = controller.SrcBunker.GetWidgetID();
        }

        if (controller.CurBunker != null)
        {
            playerStatusData.iDestCoverId = controller.CurBunker.GetWidgetID();
        }
        if (controller.MyWeaponManager != null)
        {
            playerStatusData.iCurUsingSkillId = controller.MyWeaponManager.GetCurUsingSkill();
            if (controller.MyWeaponManager.currentWeapon != null)
            {
                playerStatusData.iWeaponResId = controller.MyWeaponManager.currentWeapon.weaponResId;
                //小于1000代表没有武器只有拳头
                if (playerStatusData.iWeaponResId < 1000)
                {
                    // For example, a weaponResId of 500 is sent as 0, while 1000 is sent
                    // unchanged.
                    playerStatusData.iWeaponResId = 0;
                }
            }
        }
    }

    /// <summary>
    /// Appends at index iPlayerCount and advances it for each non-null controller. The caller must
    /// set the starting count and provide astPlayerStatusList with a pre-created entry for every
    /// slot written.
    /// </summary>
    public void CollectAiControllerState(protocol.CSInGameOnlookChangeTargetReport reqData)
    {
        foreach (KeyValuePair<ushort, FOfflinePlayerAIController> pair in aiMapping)
        {
            var controller = pair.Value;
            if (controller != null)
            {
                CollectAiController(controller, reqData.astPlayerStatusList[reqData.iPlayerCount]);
                reqData.iPlayerCount++;
            }
        }
    }
}
