/*
 * Listens for PVP mode response and notify packets and turns them into client-side effects.
 * Responses with an error code show a popup. Notifications branch on an operation type to handle
 * bomb laying, clearing, stopping and exploding, switching which pawn a player controls, and
 * hiding disabled pawns. Pawn and controller lookups go through the game manager's match
 * dispatcher, which also owns the pawn mapping and the cached player data. A coroutine builds a
 * simulate controller and its pawn from match player data, registers them and leaves the
 * controller inactive. The bomb handlers share state through flags on the PVP manager.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;

using UnityObject = UnityEngine.Object;
using PathologicalGames;

/// <summary>
/// 用于处理PVP模式下的消息包
/// </summary>
public class FPVPModeMsgDispatcher : MonoBehaviour
{
    /// <summary>
    /// Registration here is paired with removal in OnDestroy, so packets reach this component only
    /// while it exists. Both IDs go to one method, which switches on the ID.
    /// </summary>
    void Awake()
    {
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    private void AttachEvent()
    {
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.CS_MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.CS_MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    /// <summary>
    /// The same method must be removed for both IDs, matching AttachEvent. OnDestroy calls it, and
    /// it is virtual, so a subclass override runs there.
    /// </summary>
    public virtual void DetachEvent()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.CS_MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.CS_MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    /// <summary>
    /// Returns null instead of throwing when the match dispatcher is absent, so callers must
    /// null-check the result.
    /// </summary>
    public FController FindController(ushort charactorId)
    {
        if (FGameManager.Instance.MatchMsgDispatcher != null)
        {
            return FGameManager.Instance.MatchMsgDispatcher.FindController(charactorId);
        }
        return null;
    }



    /// <summary>
    /// 处理自由对战模式特有的消息包
    /// </summary>
    public bool DispatchPVPModeMsg(ushort msgID, ref CSMsgBody pkg)
    {
        // Every path returns false, including after a packet is handled, so the return value does
        // not report success. IDs other than the two registered ones fall to default.
        MsgID msg = (MsgID)msgID;
        switch (msg)
        {
            case MsgID.CS_MSG_PVPMODE_RSP:
                {
					CSPVPModeRsp rspdata = pkg.stPVPModeRsp;
                    if (rspdata == null)
                    {
                        FDebug.LogError("rspdata is null");
                        return false;
                    }
                    // A nonzero iEno is passed directly to the popup manager as the message to
                    // show. A zero code shows nothing.
                    if (rspdata.iEno != 0)
                    {
                        FPopMsgMgr.Instance.Show(rspdata.iEno);
                    }
                }
                break;
            case MsgID.CS_MSG_PVPMODE_NTF:
                {
					CSPVPModeNtf notifyData = pkg.stPVPModeNtf;
                    if (notifyData == null)
                    {
                        FDebug.LogError("notifydata is null");
                        return false;
                    }
                    // nOperation decides which member of stPVPModeDataNotify carries the payload.
                    // Each case reads only its own member, and unknown operations are ignored. The
                    // return codes of the pawn handlers are not read here.
                    switch ((CSPVPModeOpType)notifyData.nOperation)
                    {
						case CSPVPModeOpType.CS_PVPMODE_BLAST_OP_BMB_START_NTF:
                            BlastOpStart(notifyData.stPVPModeDataNotify.stBlastOBmbStartRtf);
                            break;
						case CSPVPModeOpType.CS_PVPMODE_BLAST_OP_BMB_END_NTF:
                            BlastOpEnd(notifyData.stPVPModeDataNotify.stBlastOpBmbEndRtf);
                            break;
						case CSPVPModeOpType.CS_PVPMODE_BLAST_STOP_OP_BMB_NTF:
                            StopBlastOp(notifyData.stPVPModeDataNotify.stBlastStopOpBmbNtf);
                            break;
						case CSPVPModeOpType.CS_PVPMODE_BLAST_BMB_NTF:
                            BlastExplode(notifyData.stPVPModeDataNotify.stBlastBmbNtf);
                            break;
						case CSPVPModeOpType.CS_PVPMODE_CONTROL_PAWN_NTF:
                            //切换佣兵事件通知
							ControlPawnNotify(notifyData.stMatchCommon, notifyData.stPVPModeDataNotify.stControlPawnNty);
                            break;
						case CSPVPModeOpType.CS_PVPMODE_DISABLE_PAWN_NTF:
                            //禁用佣兵事件通知
							DisablePawnNotify(notifyData.stMatchCommon, notifyData.stPVPModeDataNotify.stDisablePawnNty);
                            break;
                        default:
                            break;
                    }
                }

                break;
            default:
                break;
        }

        return false;
    }

    public static tdrStruct.AvatarResDeail GetLansAvatarResDetail(int resID, bool isFriend, bool bFreeMode)
    {
        // Non-positive IDs return null without a table lookup, and a missing row is logged and
        // also returns null. isFriend picks the friendly or enemy variant of the row's quality
        // avatar config. When the result is null, the build coroutine falls back to the default
        // prefab.
        if (resID <= 0)
        {
            return null;
        }
        var record = FTableMgr.Instance.lansquenetAvatarTable.FindRecord(resID);
        if (record == null)
        {
            FFileLogger.LogError("find ResLansquenetAvatar failed, lansquenetId=" + resID);
            return null;
        }

        if (isFriend)
        {
            return record.stQualityAvatarCfg.stTPFAvataraDetail;
        }
        else
        {
            return record.stQualityAvatarCfg.stTPEAvataraDetail;
        }
    }

    private FPawn FindPawn(ushort charactorId)
    {
        // Same lookup pattern as FindController, but it resolves the pawn rather than its
        // controller.
        if (FGameManager.Instance.MatchMsgDispatcher != null)
        {
            return FGameManager.Instance.MatchMsgDispatcher.FindPawn(charactorId);
        }
        return null;
    }

    /// <summary>
    /// Moves control from the pawn of matchCommon.wCharacterId to the pawn of wTargetCharId. It
    /// returns CODE_OK on success, -3 if the target cannot be found or built, -4 if the target has
    /// no controller, -2 if the source pawn is missing, or the switcher's own code if SwitchPawn
    /// fails.
    /// </summary>
    private int ControlPawnNotify(protocol.CSMatchCommon matchCommon, CSPVPModeControlPawnNtf notifyData)
    {
        //这里逻辑比较复杂，SimController并不对应真正的一个玩家,所以无法从战场上找到对应pawnBaseInfo.TargetCharId;
        var targetPawn = FindPawn(notifyData.wTargetCharId);
        // If the target is not in the pawn mapping, a simulate controller is built at once from
        // cached player data so the switch can go ahead. In select-lansquenet PK the cached entry
        // is then removed, which the build coroutine also does after it succeeds.
        if (targetPawn == null)
        {
            //加入延迟创建的思路。Mapping表中没有，就进行创建 否则会出现世界地图中的数据没有的情况。
            var simController = FGameManager.Instance.MatchMsgDispatcher.CreateSimControllerFromCacheData(notifyData.wTargetCharId);
            if (simController!=null)
            {
             targetPawn = simController.MyPawn;
            }

            if (FPVPManger.Instance.IsSelectLansPK())
            {
                FGameManager.Instance.MatchMsgDispatcher.RemoveFromDelayCreateMatchPlayerData(notifyData.wTargetCharId);
            }
            FDebug.LogForDebug("[KOF] ControlPawnNotify,  CreateSimController, charId=" + notifyData.wTargetCharId);
        }
        if (null == targetPawn)
        {
            FDebug.LogForDebug("ControlPawnNotify faild, find controller failed, TargetCharId=" + notifyData.wTargetCharId);
            return -3;
        }
        if (null == targetPawn.controller)
        {
            FDebug.LogForDebug("ControlPawnNotify faild, targetPawn.controller is null!, targetPawn=" + targetPawn);
            return -4;
        }
        // The build coroutine leaves simulate controllers inactive, so the target's controller
        // object is activated here before it takes over.
        if (!targetPawn.controller.gameObject.activeSelf)  //对方也是一个controller，确保其是激活程序
        {
            targetPawn.controller.gameObject.SetActive(true);
        }

        var baseData = FindPawn(matchCommon.wCharacterId);
        // If the source pawn is gone, no switch happens, but the target is still activated before
        // -2 is returned.
        if (baseData == null)
        {
            //可能因为是SimController的Pawn佣兵死亡了
            if (targetPawn.controller != null)
            {
                targetPawn.controller.gameObject.SetActive(true);
            }
            else
            {
                targetPawn.gameObject.SetActive(true);
            }

            return -2;
        }

        //清除猎枪等
        if (FPVPManger.Instance.IsPKWithLans() && notifyData.chIsNeedReborn == 0)
        {
            if (baseData.controller != null)
            {
                baseData.controller.Crouch();
            }
            if (targetPawn.controller != null)
            {
                targetPawn.controller.Crouch();
            }
        }

        // The bunkers are read before SwitchPawn, and the transport step afterwards uses these
        // saved values.
        FBunker srcBunker = null;
        FBunker targetBunker = null;
        if (baseData.controller != null)
        {
            srcBunker = baseData.controller.GetCurBunker();
        }

        if (targetPawn.controller != null)
        {
            targetBunker = targetPawn.controller.GetCurBunker();
        }

        // A non-OK result stops before any transport, reborn or cleanup, and the code is returned
        // as it is.
        int result = FControllerPawnSwitcher.SwitchPawn(baseData, targetPawn);
        if (result != (int)ECmdRetCode.CODE_OK)
        {
            FFileLogger.LogError("ControlPawnNotify failed! srcPawn=" + baseData + ",targetPawn=" + targetPawn);
            return result;
        }

        // Transport uses a zero delay and the saved bunkers. A controller that was null before the
        // switch has a null saved bunker.
        if (FPVPManger.Instance.IsPKWithLans() && notifyData.chIsNeedReborn == 0)
        {
            if (baseData.controller != null)
            {
                baseData.controller.TransportToBunker(srcBunker, 0.0f, false);
            }

            if (targetPawn.controller != null)
            {
                targetPawn.controller.TransportToBunker(targetBunker, 0.0f, false);
            }
        }

        // chIsNeedReborn > 0 respawns the target at the cover iSpawnCoverId. The invincible time
        // is divided by 1000, so a dwInvincibleTime of 2500 gives 2.5f. A missing bunker is only
        // logged, and PlayerReborn is still called with null.
        if (notifyData.chIsNeedReborn > 0)
        {
            var rebornBunker = FMatchMapMgr.Instance.GetBunker(notifyData.iSpawnCoverId);
            if (rebornBunker == null)
            {
                FFileLogger.LogError("ControlPawnNotify failed, rebornBunker is null! mapId=" + FPVPManger.Instance.PVPMapId + ", coverId=" + notifyData.iSpawnCoverId);
            }

            FFileLogger.Log("ControlPawnNotify, Reborn, srcPawn=" + matchCommon.wCharacterId + ",targetPawn="
                + notifyData.wTargetCharId + ",bunkerId=" + notifyData.iSpawnCoverId);
            // PlayerReborn is called on the concrete type, so the three controller types are
            // tested in turn. A controller of any other type is not reborn.
            if (targetPawn.controller is FPlayerController)
            {
                var controller = targetPawn.controller as FPlayerController;
                controller.PlayerReborn(rebornBunker, notifyData.dwInvincibleTime / 1000.0f);
            }
            else if (targetPawn.controller is FOfflinePlayerAIController)
            {
                var controller = targetPawn.controller as FOfflinePlayerAIController;
                controller.PlayerReborn(rebornBunker, notifyData.dwInvincibleTime / 1000.0f);
            }
            else if (targetPawn.controller is FSimulateController)
            {
                var simController = targetPawn.controller as FSimulateController;
                simController.PlayerReborn(rebornBunker, notifyData.dwInvincibleTime / 1000.0f);
            }
        }

        // In lansquenet KOF or select-lansquenet PK, the old source pawn is retired after the
        // switch. It is removed from the pawn mapping (only while in PVP mode), along with any
        // partner pawn, then destroyed or returned to the pool according to the pool-disable
        // flags.
        if (FPVPManger.Instance.IsLansquenetKOF() || FPVPManger.Instance.IsSelectLansPK())
        {
            FLansquenetPawn oldLanPawn = baseData as FLansquenetPawn;
            if (oldLanPawn != null && oldLanPawn.controller != null)
            {
				if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsPVPMode() &&
					null != FGameManager.Instance && null != FGameManager.Instance.MatchMsgDispatcher)
				{
					FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(baseData.GetID(), false);
				}

                // The partner is unmapped and released before the lansquenet itself. Its reference
                // is then cleared.
                if (oldLanPawn.partnerPawn != null && oldLanPawn.partnerPawn.controller != null)
                {
					if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsPVPMode() &&
						null != FGameManager.Instance && null != FGameManager.Instance.MatchMsgDispatcher)
					{
						FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(oldLanPawn.partnerPawn.GetID(), false);
					}

                    //回收新榴炮神族Controller和Pawn
                    if (FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL)
                    {
                        // With summon-unit pooling disabled, the partner's controller object is
                        // destroyed after 0.1 seconds.
                        GameObject.Destroy(oldLanPawn.partnerPawn.controller.gameObject, 0.1f);
                    }
                    else
                    {
                        // The object is reparented under the unit pool before the limited despawn.
                        // If no pool is found, it keeps its current parent and is still despawned.
                        var pool = FPoolUtils.GetPool(EPoolType.Unit);
                        if (pool != null)
                            oldLanPawn.partnerPawn.controller.transform.parent = pool.transform;
                        FPoolUtils.LimitMaxInactiveDespawn(oldLanPawn.partnerPawn.controller.gameObject, EPoolType.Unit, UnitPoolType.kForPVPSummonUnit);
                    }
                    oldLanPawn.partnerPawn = null; //对应的pool中会进行重置
                }

                // With lansquenet pooling disabled, the whole controller object is destroyed after
                // 0.5 seconds. Otherwise the controller is first read into a local, then the pawn
                // and controller are despawned separately.
                if (FPVPManger.DISABLE_PVP_LANSQUENET_POOL)
                {
                    GameObject.Destroy(oldLanPawn.controller.gameObject, 0.5f);
                }
                else
                {
                    var lanController = oldLanPawn.controller;
                    FPVPUtil.DespawnPawn(oldLanPawn);
                    FPVPUtil.DespawnSingleController(lanController);
                }
            }
            else
            {
                // A source that is a player pawn rather than a lansquenet is destroyed after 0.5
                // seconds. The controller's object is used if there is one, else the pawn's own
                // object.
                var oldPlayerPawn = baseData as FPlayerPawn;
                if (oldPlayerPawn != null)
                {
                    // 榴炮神族节点禁用了模型，不Destroy，我们此处需要手动回收
                                if (FPVPManger.Instance.IsLansquenetKOF() || FPVPManger.Instance.IsSelectLansPK())
                                {
                                    if (oldPlayerPawn.controller != null)
                                    {
                                        GameObject.Destroy(oldPlayerPawn.controller.gameObject, 0.5f);
                                    }
                                    else
                                    {
                                        GameObject.Destroy(oldPlayerPawn.gameObject, 0.5f);
                                    }    
                                }
                }
            }
        }
        return (int)ECmdRetCode.CODE_OK;
    }


    private int DisablePawnNotify(protocol.CSMatchCommon matchCommon, CSPVPModeDisablePawnNtf notifyData)
    {
        // A null payload returns CODE_ERROR. Otherwise the result is always CODE_OK, even if no
        // listed pawn was found.
        if (notifyData == null)
        {
            FDebug.LogError("DisablePawnNotify failed, ntfdata is null");
            return (int)ECmdRetCode.CODE_ERROR;
        }

        // The loop bound comes from iDisableCount, not from the list length. Each entry is cast to
        // ushort for the lookup, and IDs with no pawn are skipped.
        for (int i = 0; i < notifyData.iDisableCount; i++)
        {
            var targetPawn = FindPawn((ushort)notifyData.CharIdList[i]);

            if (null != targetPawn)
            {
                // 佣兵复活不show出来了.
                if (targetPawn.controller is FPlayerController)
                    continue;

                // 暂时特殊处理，将对方的敌军血条隐藏
                if (null != targetPawn.HealthBar)
                    targetPawn.HealthBar.SetEnemyBloodVisible(false);

                // Pawns driven by FPlayerController were skipped above. Every other found pawn has
                // its controller object deactivated, which hides the pawn under it.
                targetPawn.controller.gameObject.SetActive(false);
            }
        }
        return (int)ECmdRetCode.CODE_OK;
    }

    public void AsynCreateSimController(protocol.CSMatchPlayerData playerData)
    {
        // Returns at once; the controller exists only after several frames of loading. Unity stops
        // the coroutine if this component's object is destroyed or disabled.
        StartCoroutine(AsyncCreateSimulateControllerInternal(playerData));
    }

    /// <summary>
    /// Builds the remote player's controller and pawn. It loads and spawns the controller prefab,
    /// then loads the avatar prefab and places it under the controller. It then fills in identity,
    /// team and armor data, registers the pawn, fires events and deactivates the controller. A pawn
    /// already mapped for the character ID ends the build, both before loading and after it.
    /// </summary>
    IEnumerator AsyncCreateSimulateControllerInternal(protocol.CSMatchPlayerData matchPlayerData)
    {
        FFileLogger.Log("Start AsyncCreateSimulateController, time=" + Time.time);
        FSimulateController simController = null;
        FMatchMsgDispatcher msgDispatcher = FGameManager.Instance.MatchMsgDispatcher;
        if (msgDispatcher == null)
        {
            yield break;
        }

        //特殊情况，此时controller已经退出了
        FPawn exitedPawn = msgDispatcher.FindPawn(matchPlayerData.wCharacterId);
        // This first check runs before any asset is loaded, so nothing needs releasing.
        if (exitedPawn != null)
        {
            FDebug.LogForDebug("#1 AsyncCreateSimulateController failed, charId=" + matchPlayerData.wCharacterId + ",has exited!");
            yield break;
        }
        //对于skin的处理先都取得:

        tdrStruct.AvatarResDeail loacalAvatarDetail = null;

        // In festival mode, a player with a lansquenet uses the lansquenet avatar table. Every
        // other case uses the role avatar for iAvatarResId. isFriend selects the friendly or enemy
        // variant by team.
        var isFriend = FHUD.IsLocalPlayerFriend(matchPlayerData.iTeamNum);
        if (FGameManager.Instance.PvpFestivalMgr.IsFestivalMode())
        {
            if (matchPlayerData.chIsLansquenet > 0)
            {
                loacalAvatarDetail = GetLansAvatarResDetail(matchPlayerData.stCarriedLansquenets.iResId, isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
            }
            else
            {
                loacalAvatarDetail =
                FRoleManager.Instance.GetAvatarResDetail(matchPlayerData.stRoleInfo.iAvatarResId, isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
            }

        }
        else
        {
            loacalAvatarDetail =
            FRoleManager.Instance.GetAvatarResDetail(matchPlayerData.stRoleInfo.iAvatarResId, isFriend, FPlayerPrefabLoader.Instance.isFreeMoveMode);
        }

        // Free-move PVP uses a separate controller prefab. Otherwise the default path is kept.
        string controllerPath = "$(Resources)prefabs/Avatar/SimController";
        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            controllerPath = "$(Resources)prefabs/Avatar/SimController_FreeMove";
        }
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(controllerPath);
        // Waiting on the nested LoadAsync coroutine means loadReq.asset is ready on the next line.
        // A 0.05 second pause follows each load.
        yield return StartCoroutine(FResourceMgr.Instance.LoadAsync(loadReq));
        yield return new WaitForSeconds(0.05f);

        GameObject controllerObj = null;
        GameObject controllerPrefab = loadReq.asset as GameObject;
        // The pool-disable flag decides between plain instantiation and a pool spawn. A null
        // result from either ends the build.
        if (FPVPManger.DISABLE_PVP_LANSQUENET_POOL)
        {
            controllerObj = GameObject.Instantiate(controllerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            controllerObj = FPoolUtils.Spawn(controllerPrefab, EPoolType.Unit);
        }

        if (controllerObj == null)
        {
            FDebug.LogError("Prefab is not find controllerPath = " + controllerPath);
            yield break;
        }

        // Detaching puts the controller at the scene root, whether it came from Instantiate or
        // from the pool.
        controllerObj.transform.parent = null;

        yield return new WaitForSeconds(0.05f);
        // The avatar detail's byte field gives the prefab path. Without a detail, the configured
        // default player prefab is used.
        string prefabPath = string.Empty;
        if (null != loacalAvatarDetail)
        {
            prefabPath = FTableMgr.BytesToString(ref loacalAvatarDetail.szPrefabPath);
        }
        else
        {
            prefabPath = FDefaultValues.Instance.GetString("DefaultPlayer3PPrefab");
        }

        loadReq = FResourceMgr.CreateLoadReq(prefabPath);
        yield return StartCoroutine(FResourceMgr.Instance.LoadAsync(loadReq));
        yield return new WaitForSeconds(0.05f);

        GameObject pawnObj = null;
        GameObject pawnPrefab = loadReq.asset as GameObject;

        if (FPVPManger.DISABLE_PVP_LANSQUENET_POOL)
        {
            pawnObj = GameObject.Instantiate(pawnPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            pawnObj = FPoolUtils.Spawn(pawnPrefab, EPoolType.Unit);
        }

        if (pawnObj != null)
        {
            // The pawn is placed at the controller's origin with zero local rotation, so it moves
            // with the controller.
            pawnObj.transform.parent = controllerObj.transform;
            pawnObj.transform.localPosition = Vector3.zero;
            pawnObj.transform.localEulerAngles = Vector3.zero;
            // A second mapping check runs after both loads, because a pawn for this ID may have
            // been created meanwhile. The new objects are then released and the build ends. They
            // are destroyed outright if pooling is off, otherwise despawned back, falling back to
            // destroy when no controller component is present.
            FPawn tempPawn = msgDispatcher.FindPawn(matchPlayerData.wCharacterId);
            //加载的过程中，玩家退出游戏导致的问题。
            if (tempPawn != null)
            {
                FDebug.LogForDebug("#2 AsyncCreateSimulateController failed, Destroy controllerObj, charId="
                                   + matchPlayerData.wCharacterId + ",has exited!pawnObj=" + pawnObj);

                //正常情况放在pool中
                if (FPVPManger.DISABLE_PVP_LANSQUENET_POOL)
                {
                    UnityObject.DestroyImmediate(controllerObj.gameObject);
                }
                else
                {
                    var newPawn = pawnObj.GetComponent<FPawn>();
                    if (newPawn != null)
                    {
                        FPVPUtil.DespawnPawn(newPawn);
                    }
                    var controller = controllerObj.GetComponent<FController>();
                    if (controller != null)
                    {
                        FPVPUtil.DespawnSingleController(controller);
                    }
                    else
                    {
                        UnityObject.DestroyImmediate(controllerObj.gameObject);
                    }
                }
                yield break;
            }

            // Every FController component on the object is initialised with false.
            FController[] controllers = controllerObj.GetComponents<FController>();
            if (controllers != null)
            {
                //注意，由于是SimController(作为一个数据缓存中心），这里InitPawnAnimator认为不必要
                for (int i = 0; i < controllers.Length; i++)
                {
                    controllers[i].InitPawnAndAnimator(false);
                }
            }

            if (null != loacalAvatarDetail)
            {
                // The material is loaded synchronously and applied to the first
                // SkinnedMeshRenderer found under the controller. A failed load leaves the
                // prefab's own material.
                var matpath = FTableMgr.BytesToString(ref loacalAvatarDetail.szMatPath);
                var loadRequest = FResourceMgr.CreateLoadReq(matpath);
                FResourceMgr.Instance.Load(loadRequest, true);
                if (loadRequest != null && loadRequest.asset != null)
                {
                    var meshRenderer = controllerObj.GetComponentInChildren<SkinnedMeshRenderer>();
                    if (null != meshRenderer)
                    {
                        meshRenderer.material = loadRequest.asset as Material;
                    }
                }
            }

            // Character ID, title, team and name are copied from the packet onto both the
            // controller and its pawn.
            simController = controllerObj.GetComponent<FSimulateController>();
            if (simController != null)
            {
                simController.CharactorId = matchPlayerData.wCharacterId;
                if (simController.MyPawn != null)
                {
                    simController.MyPawn.PawnID = matchPlayerData.wCharacterId;
                    simController.MyPawn.pawnTitleID = matchPlayerData.iTitleId;
                }
                simController.teamNum = matchPlayerData.iTeamNum;
                if (simController.MyPawn != null)
                {
                    simController.MyPawn.teamNum = matchPlayerData.iTeamNum;
                    simController.MyPawn.pawnName = FTableMgr.BytesToString(ref matchPlayerData.szPlayerName);
                }
                FPawn pawn = simController.MyPawn;
                // A missing pawn ends the build here. The events and the final deactivation below
                // are skipped, so the controller object stays active.
                if (pawn == null)
                {
                    FFileLogger.LogError("Create SimController Failed, myPawn is null! pawnId=" + matchPlayerData.wCharacterId);
                    yield break;
                }
                // Server data, scores and the notify center are set up before AddToPawnMapping.
                // Once the pawn is mapped, FindPawn finds it, which ControlPawnNotify relies on.
                msgDispatcher.SaveServerNotifyData(pawn, matchPlayerData);

                FPVPManger.Instance.AddPlayerScoreData(simController.CharactorId, FTableMgr.BytesToString(ref matchPlayerData.szPlayerName),
                    matchPlayerData.iTeamNum, matchPlayerData.ullRoleID);
                FGameManager.Instance.PVPNotifyCenter.AttachSimulateController(simController);

                var refinablePawn = simController.MyPawn as FRefinablePawn;
                // Only refinable pawns take avatar, ladder level, level and armor data.
                if (refinablePawn != null)
                {
                    refinablePawn.avaterId = matchPlayerData.stRoleInfo.iAvatarResId;
                    // 记录玩家真实的天梯等级
                    refinablePawn.PVPLadderLevel = matchPlayerData.chLadderLevel;
                    refinablePawn.level = matchPlayerData.stRoleInfo.iLevel;
                    refinablePawn.SetArmorSysInfo(matchPlayerData.stArmerEquipDetail);
                }

                // bIsAI == 1 marks the mapping entry as AI.
                msgDispatcher.AddToPawnMapping(matchPlayerData.wCharacterId, simController.MyPawn, matchPlayerData.bIsAI == 1);

                // Links the pawn back to its controller, which ControlPawnNotify reads through
                // targetPawn.controller.
                simController.MyPawn.controller = simController;

                if (FPVPManger.Instance.IsSelectLansPK())
                {
                    msgDispatcher.RemoveFromDelayCreateMatchPlayerData(matchPlayerData.wCharacterId);
                }
            }
            else
            {
                FPVPFileLogger.LogError("controllerObj = " + controllerObj + " don't contain simController!");
            }
        }
        else
        {
            FPVPFileLogger.LogError("Instinate simController failed,prefab=" + loadReq.asset);
        }

        // In free-move mode the join event fires even when the build failed, passing null as the
        // pawn.
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVENT_FREEMOVE_PLAYER_JOIN_GAME,
                (simController == null ? null : simController.MyPawn));
        }

        // The creation event needs both the packet's approval and a built pawn.
        if (FMatchMsgDispatcher.IsShouldFirePVPPawnCreateEvent(matchPlayerData))
        {
            if (simController != null && simController.MyPawn != null)
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVENT_PVP_PAWN_CREATED, simController.MyPawn, matchPlayerData);
        }
        // The new controller ends inactive. ControlPawnNotify activates a target's controller
        // object when it takes control.
        if (simController != null)
        {
            simController.gameObject.SetActive(false);
        }
        FFileLogger.Log("End AsyncCreateSimulateController, time=" + Time.time + ",simController=" + simController);
    }

    /// <summary>
    /// 自由对战中的炸弹开始操作
    /// </summary>
    public void BlastOpStart(protocol.CSBlastOpBmbStartNtf ntfdata)
    {
        // The acting pawn is taken from the mapped controllers first, then from the local player
        // controller by ID. The local player acts only while IsInBombArea. CS_BOMB_OP_FREE_MOVE
        // plays the bury skill; any other operation plays the clear skill and records the pawn in
        // nowClearBombPawn, which BlastExplode later stops.
        if (ntfdata == null)
        {
            FDebug.LogError("ntfdata is null");
            return;
        }
        FPlayerPawn tempPlayerPawn = null;
        FController tempController = FindController(ntfdata.wCharacterId);
        if (tempController != null)
        {
            tempPlayerPawn = tempController.MyPawn as FPlayerPawn;
        }
        else if (FPlayerController.Instance.CharactorId == ntfdata.wCharacterId)
        {
            tempPlayerPawn = FPlayerController.Instance.MyPawn as FPlayerPawn;
            if (!FPlayerController.Instance.IsInBombArea)
            {
                return;
            }
        }

        // Covers both an unmapped ID that is not the local player and a controller whose pawn is
        // not an FPlayerPawn.
        if (tempPlayerPawn == null)
        {
            FDebug.LogError("Fplayrcontroller is null");
            return;
        }
        //根据操作类型做出表现：
        if (ntfdata.iOperation == (int)CSPVPModeBombOpType.CS_BOMB_OP_FREE_MOVE)//布雷
        {
            tempPlayerPawn.UseSkillById((int)SkillItemId.SKILL_FREE_MOVE_BURIE_BOMB);
            FPVPManger.Instance.IsHasFreeMoveburieBomb = true;
        }
        else//清除炸弹
        {
            tempPlayerPawn.UseSkillById((int)SkillItemId.SKILL_FREE_MOVE_CLEAR_BOMB);
            FPVPManger.Instance.IsHasClearburieBomb = true;
            FPVPManger.Instance.nowClearBombPawn = tempPlayerPawn;
        }
    }

    /// <summary>
    /// 自由对战中的炸弹结束操作
    /// </summary>
    public void BlastOpEnd(CSBlastOpBmbEndNtf ntfdata)
    {
        // The local player is matched by ID first. Anyone else must be a mapped
        // FSimulateController, or the notice is dropped. The resulting team number later chooses
        // between the own-team and enemy prompts.
        if (ntfdata == null)
        {
            FDebug.LogError("ntfdata is null");
            return;
        }

        int teamNum = 0;
        FController contrller = null;
        if (ntfdata.wCharacterId == FPlayerController.Instance.CharactorId)
        {
            teamNum = FPlayerController.Instance.teamNum;
            contrller = FPlayerController.Instance;
        }
        else
        {
            contrller = FindController(ntfdata.wCharacterId);
            if (contrller == null || !(contrller is FSimulateController))
            {
                FDebug.LogError("Don't find controller controllerId is" + ntfdata.wCharacterId);
                return;
            }
            teamNum = contrller.GetTeamNum();
        }

        //根据操作类型做出表现：
        if (ntfdata.iOperation == (int)CSPVPModeBombOpType.CS_BOMB_OP_FREE_MOVE)
        {
            // No bomb is spawned while IsHasFreeMoveBomb is already set. The bury flag is cleared
            // and the burying pawn recorded only when a bomb will be created.
            if (FPVPManger.Instance.IsHasFreeMoveBomb)
            {
                return;
            }
            FPVPManger.Instance.buriedBombPawn = contrller.MyPawn as FPlayerPawn;
            //布下地雷后，取消清除炸弹操作
            FPVPManger.Instance.IsHasFreeMoveburieBomb = false;
            string path = FDefaultValues.Instance.GetString("FreeMoveBombPath");
            FLoadReq loadReq = FResourceMgr.CreateLoadReq(path);
            if (loadReq == null)
            {
                FDebug.LogError("loadreq is null");
                return;
            }

            // The bomb prefab is loaded synchronously. If the asset is null, nothing is spawned
            // and no prompt is shown.
            FResourceMgr.Instance.Load(loadReq);
            if (loadReq.asset != null)
            {
                GameObject bomb = GameObject.Instantiate(loadReq.asset) as GameObject;
                if (bomb == null)
                {
                    FDebug.LogError("bomb is null");
                    return;
                }
                int widgetId = ntfdata.iWidgetID;
                FMatchWidget widget = FMatchMapMgr.Instance.GetWidget(widgetId);
                // The bomb is placed at the widget named by iWidgetID. If that widget is missing,
                // the new bomb is destroyed so no unplaced object remains.
                if (widget == null)
                {
                    FDebug.LogError("widget is null");
                    GameObject.Destroy(bomb);
                    return;
                }
                bomb.transform.position = widget.transform.position;
                // The team is stamped on both the bomb component and the clear-area component,
                // whichever are present.
                FWeaponFreeMoveBuriedBomb tempBomb = bomb.GetComponent<FWeaponFreeMoveBuriedBomb>();
                if (tempBomb != null)
                {
                    tempBomb.widgetId = widgetId;
                    tempBomb.teamNum = teamNum;
                }
                FPVPClearBombArea tempClearBomb = bomb.GetComponent<FPVPClearBombArea>();
                if (tempClearBomb != null)
                {
                    tempClearBomb.teamNum = teamNum;
                }
                if (teamNum == FPlayerController.Instance.teamNum)
                {
                    FPopMsgMgr.Instance.Show(700481);//布雷成功的提示语
                }
                else
                {
                    FPopMsgMgr.Instance.Show(700480);//检测到对方布下地雷的提示语
                }
            }
        }
        else
        {
            // Any operation other than burying is handled as a clear. Both bomb flags are reset,
            // and the widget ID is sent synchronously so listeners can update the prompt at once.
            FPopMsgMgr.Instance.Show(700482);//检测到对方使用清除装置的提示语
            FPVPManger.Instance.IsHasFreeMoveBomb = false;
            //拆除炸弹后，取消清除炸弹操作
            FPVPManger.Instance.IsHasClearburieBomb = false;

            //清除炸弹提示也应该瞬间至可见---
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PVP_FREEMODE_TIMP_SETVISIABLE, ntfdata.iWidgetID);
        }
    }

    /// <summary>
    /// 自由对战中的炸弹停止操作
    /// </summary>
    public void StopBlastOp(protocol.CSBlastStopOpBmbNtf ntfdata)
    {
        // Only mapped simulate controllers are handled, so a stop for the local player is not
        // processed here. The skill is stopped, and only the flag for the matching operation is
        // reset.
        if (ntfdata == null)
        {
            FDebug.LogError("ntfdata is null");
            return;
        }

        //找到controller
        FController tempController = FindController(ntfdata.wCharacterId);
        if (tempController == null || !(tempController is FSimulateController))
        {
            FDebug.LogError("Don't find controller controllerId is" + ntfdata.wCharacterId);
            return;
        }
        FSimulateController tempSimController = tempController as FSimulateController;
        tempSimController.StopPlayerSkill();
        if (ntfdata.iOperation == (int)CSPVPModeBombOpType.CS_BOMB_OP_FREE_MOVE)//布雷
        {
            FPVPManger.Instance.IsHasFreeMoveburieBomb = false;
        }
        else//清除炸弹
        {
            FPVPManger.Instance.IsHasClearburieBomb = false;
        }
    }

    /// <summary>
    /// 自由对战中的炸弹爆炸
    /// </summary>
    public void BlastExplode(CSBlastBmbNtf ntfdata)
    {
        // On explosion the bomb flag is cleared, and the bomb is made visible through a
        // synchronous event with the widget ID. Any ongoing clear is stopped through
        // nowClearBombPawn. BombTeamNum compared with the local team picks which prompt is shown.
        if (ntfdata == null)
        {
            FDebug.LogError("ntfdata is null");
            return;
        }
        //无论排拆成没成功，都架构拆除客户端炸弹

        FPVPManger.Instance.IsHasFreeMoveBomb = false;

        //直接设置炸弹可见，因为已经失去了清除炸弹的机会
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PVP_FREEMODE_BOMB_SETVISIABLE, ntfdata.iWidgetID);

        //炸弹爆炸，取消清除炸弹的操作;
        if (FPVPManger.Instance.nowClearBombPawn != null)
        {
            FPVPManger.Instance.nowClearBombPawn.StopSkill();
        }

        if (FPVPManger.Instance.BombTeamNum == FPlayerController.Instance.teamNum)
        {
            FPopMsgMgr.Instance.Show(700479);//炸弹被对方拆除的提示语
        }
        else
        {
            FPopMsgMgr.Instance.Show(700478);//炸弹在布雷方拆除的提示语
        }
    }
}
