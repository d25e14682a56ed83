/*
 * Builds the onlook requests that mirror one player's match actions: shots, facing, cover moves,
 * skills, buffs, weapon changes, network delay and camera turns. Every sender gets a fresh request
 * from GetCSInGameOnlookReq tagged with a MatchOpType. It fills the sub-request for that operation
 * and passes it to HandleMessage, which queues it with the game's GameLookUpLoadMgr under the
 * controller's character id. Some senders drop events first: zero-damage extra rays, face turns
 * that are too soon or too small, net delays that barely changed, and buff changes outside team
 * PVE mode. Camera turns are buffered and flushed as one request by count or by age.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FInGameOnLookReqSender
{
    /// <summary>
    /// Batch cap for camera samples; UpdateCameraChangeData flushes once this many are queued.
    /// </summary>
    private const int MaxCameraDataNum = 30;

    /// <summary>
    /// Source of facing, aim position, transform position and CharactorId for the requests. It is
    /// taken from the match sender at construction. Only AddShotData checks it for null; every
    /// other sender, including HandleMessage, reads it directly, so it must be set before they run.
    /// </summary>
    public FController controller;

    /// <summary>
    /// Camera samples waiting to be sent; AddCameraChangeData fills it and each flush in
    /// UpdateCameraChangeData empties it.
    /// </summary>
    private List<CameraChangeData> cameraChangeDataList = new List<CameraChangeData>();

    /// <summary>
    /// Facing of the last face-direction request that actually went out; SendFaceDirection measures
    /// new turns against it.
    /// </summary>
    private Quaternion lastSendRotation;

    /// <summary>
    /// Time.time of the last face-direction request that went out, used for the 0.1 s throttle.
    /// </summary>
    private float lastSendRotationTime;

    /// <summary>
    /// Last net delay sent; starting at 10000 makes the first ordinary reading differ by far more
    /// than 20, so it is sent.
    /// </summary>
    private int lastNetDelay = 10000;

    /// <summary>
    /// Only the controller is taken from the match sender; the camera buffer starts empty.
    /// </summary>
    public FInGameOnLookReqSender(FMatchMsgSender matchMsgSener)
    {
        controller = matchMsgSener.controller;
        cameraChangeDataList = new List<CameraChangeData>();
        cameraChangeDataList.Clear();
    }

    /// <summary>
    /// Packs one ray's hit result, plus the shooter's current facing, aim point, weapon and ammo,
    /// into a shoot request. Non-first rays of a multi-ray shot (index above 0 and not 255) that
    /// deal no damage are dropped. A zero-damage penetration with no target is also dropped.
    /// </summary>
    public void AddShotData(Vector3 cameraPos, Vector3 cameraDir, Vector3 hitPos, Vector3 unitPos, Vector3 pawnHeadPos, ushort targetId, int finalDamage, PawnBodyType hitPart, bool isCritical, bool isDead, bool isPentrate, int mutiRaycastIndex, FWeapon weapon, bool isPawnDiedBeforeDmg, int curAmmoInCharge)
    {
        if (IsShotGunNonFirstCast(mutiRaycastIndex) && finalDamage == 0)
        {
            return;
        }
        if (isPentrate && finalDamage == 0 && targetId == 0)
        {
            return;
        }
        if (controller == null)
        {
            return;
        }
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SHOOT);
        CSMatchOneSimpleShotDataReq stOneShootDataReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stOneShootDataReq;
        stOneShootDataReq.iCurAmmoInCharge = curAmmoInCharge;
        stOneShootDataReq.iWeaponResId = weapon.weaponResId;
        // Facing and aim come from the controller at send time, not from the camera arguments.
        stOneShootDataReq.stFaceDirection = Utility.ToProtoDir(controller.GetFaceRotation() * Vector3.forward);
        stOneShootDataReq.stAimPosition = Utility.ToProtoPos(controller.GetAimPositon());
        CSMatchSimpleShootData stSimpleShootData = stOneShootDataReq.stSimpleShootData;
        // Shot time is the tick-count millisecond stamp from GetCurTime.
        stSimpleShootData.dwShotTime = GetCurTime();
        stSimpleShootData.stSourcePos = Utility.ToProtoPos(cameraPos);
        // Direction is normalized before conversion, so cameraDir need not be unit length.
        stSimpleShootData.stSourceDir = Utility.ToProtoDir(cameraDir.normalized);
        stSimpleShootData.stHitPos = Utility.ToProtoPos(hitPos);
        // The target position field takes the pawn head position.
        stSimpleShootData.stTargetPos = Utility.ToProtoPos(pawnHeadPos);
        stSimpleShootData.wCharacterId = targetId;
        stSimpleShootData.iFinalDamage = finalDamage;
        stSimpleShootData.chHitBodyType = (sbyte)hitPart;
        // The ray index is narrowed to a byte, so 255 survives the cast unchanged.
        stSimpleShootData.bMutiRaycastIndex = (byte)mutiRaycastIndex;
        // Only ray index 0 sets the first-raycast bit. For example, a critical, non-lethal hit on
        // ray 0 gives 1 | 8 = 9.
        stSimpleShootData.bMask = MakeMask(isCritical, isDead, isPentrate, mutiRaycastIndex == 0, isPawnDiedBeforeDmg);
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Milliseconds from Environment.TickCount reinterpreted as unsigned, so a negative tick count
    /// becomes a large value. Differences between two readings stay correct across wraparound under
    /// unsigned subtraction.
    /// </summary>
    protected uint GetCurTime()
    {
        return (uint)Environment.TickCount;
    }

    /// <summary>
    /// Throttled: a turn goes out only if at least 0.1 s has passed since the last sent one and it
    /// differs from that one by 1.5 degrees or more. Rejected turns leave the saved state alone, so
    /// small turns add up until they pass the angle test. Example: last sent at t=2.00; a 3 degree
    /// turn at 2.05 is skipped, at 2.12 it is sent.
    /// </summary>
    public virtual void SendFaceDirection(Quaternion rotation)
    {
        if (Time.time < lastSendRotationTime + 0.1f)
        {
            return;
        }
        float minTurnAngle = 1.5f;
        if (Quaternion.Angle(lastSendRotation, rotation) < minTurnAngle)
        {
            return;
        }
        // State is saved before sending so the next call measures against this turn.
        lastSendRotationTime = Time.time;
        lastSendRotation = rotation;
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_CHANGEFACEDIR);
        CSMatchFaceDirectionReq stFaceDirectionReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stFaceDirectionReq;
        Vector3 faceDir = rotation * Vector3.forward;
        stFaceDirectionReq.stFaceDirection = Utility.ToProtoDir(faceDir);
        stFaceDirectionReq.stAimPosition = Utility.ToProtoPos(controller.GetAimPositon());
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendLeaveMatch()
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_LEAVEMATCH);
        CSMatchLeaveMatchReq stLeaveMatchReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stLeaveMatchReq;
        stLeaveMatchReq.chReserve = 0;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// True for any ray after the first of a multi-ray shot. Index 255 is treated the same as 0
    /// here. Examples: 0 gives false, 2 gives true, 255 gives false.
    /// </summary>
    protected bool IsShotGunNonFirstCast(int mutiRayCastIndex)
    {
        if (mutiRayCastIndex > 0 && mutiRayCastIndex != 255)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends the controller's current facing, not a caller-supplied direction.
    /// </summary>
    public virtual void SendStopFire()
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_STOP_FIRE);
        CSMatchStopFireReq stStopFireReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stStopFireReq;
        Vector3 faceDir = controller.GetFaceRotation() * Vector3.forward;
        stStopFireReq.stFaceDirection = Utility.ToProtoDir(faceDir);
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendReloadWeapon(int weaponResId)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_RELOAD_WEAPON);
        CSMatchReloadWeaponReq stReloadWeaponReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stReloadWeaponReq;
        stReloadWeaponReq.chReserve = 0;
        stReloadWeaponReq.iWeaponResId = weaponResId;
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendSwitchWeapon(int weaponResId, int weaponAvatarResId)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SWITCH_WEAPON);
        CSMatchSwitchWeaponReq stSwitchWeaponReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stSwitchWeaponReq;
        stSwitchWeaponReq.iDestWeaponResId = weaponResId;
        stSwitchWeaponReq.iDestWeaponSkinAvatarId = weaponAvatarResId;
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendStandUp(Vector3 faceDir)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_STANDUP);
        CSMatchStandUpReq stStandUpReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stStandUpReq;
        stStandUpReq.stFaceDirection = Utility.ToProtoDir(faceDir);
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendCrouch()
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_CROUCH);
        CSMatchCrouchReq stCrouchReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stCrouchReq;
        stCrouchReq.chReserve = 0;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Rotation times arrive in seconds and are sent as whole milliseconds, truncated, so 0.25 s
    /// becomes 250. DisPercent is cast to a byte and should stay within 0-255. The player's current
    /// transform position is sent as well.
    /// </summary>
    public virtual void SendSwitchCoverStartStart(int targetcoverId, float preMoveRotateTime, float postMoveRotateTime, int srcoverId = 0, int DisPercent = 0)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SWITCH_COVERPOS_START);
        CSMatchSwitchCoverWithPosStartReq stSwitchCoverWithPosStartReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stSwitchCoverWithPosStartReq;
        stSwitchCoverWithPosStartReq.iSrcCoverID = srcoverId;
        stSwitchCoverWithPosStartReq.iTargetCoverID = targetcoverId;
        stSwitchCoverWithPosStartReq.bDisPercent = (byte)DisPercent;
        stSwitchCoverWithPosStartReq.dwPreMoveRotationTime = (uint)(preMoveRotateTime * 1000f);
        stSwitchCoverWithPosStartReq.dwPostMoveRotationTime = (uint)(postMoveRotateTime * 1000f);
        stSwitchCoverWithPosStartReq.stPlayerPos = Utility.ToProtoPos(controller.transform.position);
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendSwitchCoverEnd(int coverId)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SWITCH_COVER_END);
        CSMatchSwitchCoverEndReq stSwitchCoverEndReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stSwitchCoverEndReq;
        stSwitchCoverEndReq.iTargetCoverID = coverId;
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendTransport(int fromCoverId, int targetCoverId)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_TRANSPORT);
        CSMatchTransportReq stTransportReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stTransportReq;
        stTransportReq.iFromCoverID = fromCoverId;
        stTransportReq.iTargetCoverID = targetCoverId;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Bunkers are sent as their map widget ids from FMatchMapMgr.GetWidgetID, together with the
    /// current and next route indices.
    /// </summary>
    public virtual void SendSyncPosition(Vector3 toPosition, FBunker SrcBunker, FBunker DstBunker, int nowRouteIndex, int nextRoutIndex)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_TRANSPORT_SYNC_POS);
        CSMatchSyncPositionReq stSyncPositionReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stSyncPositionReq;
        stSyncPositionReq.stPosition = Utility.ToProtoPos(toPosition);
        stSyncPositionReq.iDestCoverId = FMatchMapMgr.GetWidgetID(DstBunker);
        stSyncPositionReq.iSrcCoverId = FMatchMapMgr.GetWidgetID(SrcBunker);
        stSyncPositionReq.iNowRouteIndex = nowRouteIndex;
        stSyncPositionReq.iNextRouteIndex = nextRoutIndex;
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendUseSkillStart(int skillId, Vector3 destPoint)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_USE_SKILL_START);
        CSMatchUseSkillStartReq stUseSkillStartReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stUseSkillStartReq;
        stUseSkillStartReq.iSkillID = skillId;
        stUseSkillStartReq.stTargetPosition = Utility.ToProtoPos(destPoint);
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendUseSkillEnd(int skillId)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_USE_SKILL_END);
        CSMatchUseSkillEndReq stUseSkillEndReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stUseSkillEndReq;
        stUseSkillEndReq.iSkillID = skillId;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// skillParse fills the nSkillPhase field and defaults to 0.
    /// </summary>
    public virtual void SendConfirmSkill(int skillId, Vector3 destPoint, short skillParse = 0)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_CONFIRM_SKILL);
        CSMatchConfirmSkillReq stConfirmSkillReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stConfirmSkillReq;
        stConfirmSkillReq.iSkillID = skillId;
        stConfirmSkillReq.nSkillPhase = skillParse;
        stConfirmSkillReq.stTargetPosition = Utility.ToProtoPos(destPoint);
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Sends nothing in this class.
    /// </summary>
    public virtual void SendPawnBorn(FPawn pawn)
    {
    }

    /// <summary>
    /// Does nothing for an empty target list. All targets are copied into the array, but the count
    /// field is capped at 10, so a request with 12 targets reports 10.
    /// </summary>
    public virtual void SendSkillResult(int skillId, CSDamageType type, List<CSMatchSkillResultData> targets, Vector3 explorePosition)
    {
        if (targets.Count <= 0)
        {
            return;
        }
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SKILL_RESULT);
        CSMatchSkillResultReq stSkillResultReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stSkillResultReq;
        stSkillResultReq.iSkillId = skillId;
        stSkillResultReq.iType = (int)type;
        // This ToProtoPos overload writes into the existing stExplorePosition field.
        Utility.ToProtoPos(stSkillResultReq.stExplorePosition, explorePosition);
        if (targets != null)
        {
            stSkillResultReq.iTargetCount = targets.Count;
            stSkillResultReq.astTargetList = targets.ToArray();
            if (stSkillResultReq.iTargetCount > 10)
            {
                stSkillResultReq.iTargetCount = 10;
            }
        }
        else
        {
            stSkillResultReq.iTargetCount = 0;
        }
        HandleMessage(cSInGameOnlookReq);
    }

    public virtual void SendGainPickup(int pickID)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_GAIN_PICKUP);
        CSMatchGainPickupReq stGainPickupReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stGainPickupReq;
        stGainPickupReq.iPickupId = pickID;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Sent only in team PVE mode and for a positive buff resource id; any other call is silently
    /// dropped. The source type is narrowed to sbyte.
    /// </summary>
    public virtual void SendAddBuffReq(ushort targetId, int buffResId, int value, BuffSrcType buffSrcType, int buffSrcId)
    {
        FGlobalMiscData instance = FGlobalMiscData.Instance;
        if (!instance.IsTeamPVEMode())
        {
            return;
        }
        if (buffResId <= 0)
        {
            return;
        }
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_ADD_BUFF);
        CSMatchAddBuffReq stAddBuffReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stAddBuffReq;
        stAddBuffReq.iBuffResId = buffResId;
        stAddBuffReq.wTargetId = targetId;
        stAddBuffReq.iDeltaValue = value;
        stAddBuffReq.chSrcType = (sbyte)buffSrcType;
        stAddBuffReq.iSrcId = buffSrcId;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Same gate as adding a buff: team PVE mode and a positive buff resource id.
    /// </summary>
    public virtual void SendRemoveBuffReq(ushort targetId, int buffResId)
    {
        FGlobalMiscData instance = FGlobalMiscData.Instance;
        if (!instance.IsTeamPVEMode())
        {
            return;
        }
        if (buffResId <= 0)
        {
            return;
        }
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_REMOVE_BUFF);
        CSMatchRemoveBuffReq stRemoveBuffReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stRemoveBuffReq;
        stRemoveBuffReq.iBuffResId = buffResId;
        stRemoveBuffReq.wTargetId = targetId;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Packs the flags into bits: critical 1, dead 2, penetrate 4, first raycast 8, pawn died
    /// before damage 16. Bits 5-7 stay clear.
    /// </summary>
    protected byte MakeMask(bool isCritical, bool isDead, bool isPentrate, bool isFirstRaycast, bool isPawnDiedBeforeDmg)
    {
        byte mask = 0;
        if (isCritical)
        {
            mask |= 1;
        }
        if (isDead)
        {
            mask = (byte)(mask | 2u);
        }
        if (isPentrate)
        {
            mask = (byte)(mask | 4u);
        }
        if (isFirstRaycast)
        {
            mask = (byte)(mask | 8u);
        }
        if (isPawnDiedBeforeDmg)
        {
            mask = (byte)(mask | 0x10u);
        }
        return mask;
    }

    public virtual void SendWeaponStateChange(int weaponResID, int weaponState, Vector3 targetPos)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_WEAPON_SUPERMODE_REQ);
        CSMatchWeaponSuperModeReq stWeaponSuperModeReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stWeaponSuperModeReq;
        stWeaponSuperModeReq.iWeaponResId = weaponResID;
        stWeaponSuperModeReq.chIsEnterSuperMode = 0;
        // ORing into a zeroed field leaves it equal to weaponState narrowed to sbyte.
        stWeaponSuperModeReq.chIsEnterSuperMode |= (sbyte)weaponState;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Sent only when FGameManager.IsOptimizeShoot() returns true.
    /// </summary>
    public virtual void SendStartFire(Vector3 faceDirection, Vector3 aimPosition)
    {
        if (!FGameManager.IsOptimizeShoot())
        {
            return;
        }
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_START_FIRE);
        CSMatchStartFireReq stStartFireReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stStartFireReq;
        stStartFireReq.stFaceDirection = Utility.ToProtoDir(faceDirection);
        stStartFireReq.stAimPosition = Utility.ToProtoPos(aimPosition);
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Sends only when the delay moved by 20 or more from the last sent value. Skipped readings do
    /// not move the baseline. Example: last sent 80; 95 is skipped, while 100 is sent and becomes
    /// the new baseline.
    /// </summary>
    public void SendOnLookNetDelay(int netDelay)
    {
        if (Mathf.Abs(netDelay - lastNetDelay) < 20)
        {
            return;
        }
        lastNetDelay = netDelay;
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_SYNC_NET_DELAY);
        CSMatchOnLookSyncNetDelayReq stOnLookSyncNetDelayReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stOnLookSyncNetDelayReq;
        stOnLookSyncNetDelayReq.iCurNetDelay = netDelay;
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Not throttled; carries the delay and the current tick count cast back to int.
    /// </summary>
    public void SendOnLookHeartBeat(int netDelay)
    {
        CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_HEART_BEAT);
        CSMatchOnLookHeartBeatReq stOnLookHeartBeat = cSInGameOnlookReq.stInGameOnlookPkgReq.stOnLookHeartBeat;
        stOnLookHeartBeat.iCurNetDelay = netDelay;
        stOnLookHeartBeat.iCurTickCount = (int)GetCurTime();
        HandleMessage(cSInGameOnlookReq);
    }

    /// <summary>
    /// Builds a new request on each call and stores the operation code in chOperation. It passes
    /// that same code to construct on the package before callers fill the sub-request for that
    /// operation.
    /// </summary>
    public static CSInGameOnlookReq GetCSInGameOnlookReq(MatchOpType oprType)
    {
        CSInGameOnlookReq cSInGameOnlookReq = null;
        if (cSInGameOnlookReq == null)
        {
            cSInGameOnlookReq = new CSInGameOnlookReq();
            cSInGameOnlookReq.chOperation = (sbyte)oprType;
            cSInGameOnlookReq.stInGameOnlookPkgReq.construct(cSInGameOnlookReq.chOperation);
        }
        return cSInGameOnlookReq;
    }

    /// <summary>
    /// Each sender funnels through here. The request is queued with GameLookUpLoadMgr under the
    /// controller's character id; when the game manager or that manager is missing, the request is
    /// dropped.
    /// </summary>
    protected virtual void HandleMessage(CSInGameOnlookReq reqData)
    {
        if (FGameManager.Instance != null && FGameManager.Instance.GameLookUpLoadMgr != null)
        {
            FGameManager.Instance.GameLookUpLoadMgr.AddCSInGameOnlookReq(controller.CharactorId, reqData);
        }
    }

    /// <summary>
    /// Records the rotation's forward direction with a tick timestamp, then lets
    /// UpdateCameraChangeData decide whether to flush.
    /// </summary>
    public virtual void AddCameraChangeData(Quaternion rotion)
    {
        CameraChangeData cameraChangeData = new CameraChangeData();
        cameraChangeData.stLookface = Utility.ToProtoDir(rotion * Vector3.forward);
        cameraChangeData.dwChangeTime = GetCurTime();
        cameraChangeDataList.Add(cameraChangeData);
        UpdateCameraChangeData();
    }

    /// <summary>
    /// Flushes when the buffer holds 30 samples or its oldest sample is at least 1000 ms old. Age
    /// is checked only when this runs, so callers can also call it on its own to push out a stale
    /// batch. Example: oldest stamped 5000, now 6000, so every queued sample goes out.
    /// </summary>
    public void UpdateCameraChangeData()
    {
        if (cameraChangeDataList.Count >= MaxCameraDataNum || (cameraChangeDataList.Count > 0 && GetCurTime() - cameraChangeDataList[0].dwChangeTime >= 1000))
        {
            CSInGameOnlookReq cSInGameOnlookReq = GetCSInGameOnlookReq(MatchOpType.MO_ON_LOOKER_CHANGE_CAMERA);
            CSMatchCameraChangeReq stCameraChangeReq = cSInGameOnlookReq.stInGameOnlookPkgReq.stCameraChangeReq;
            for (int i = 0; i < cameraChangeDataList.Count; i++)
            {
                // Samples are written in order into the request's astDataList. When only
                // AddCameraChangeData adds samples, at most 30 reach this point, because the flush
                // fires at that count.
                stCameraChangeReq.astDataList[i] = cameraChangeDataList[i];
            }
            stCameraChangeReq.iDataCount = cameraChangeDataList.Count;
            // Cleared before HandleMessage so the next sample starts a new batch.
            cameraChangeDataList.Clear();
            HandleMessage(cSInGameOnlookReq);
        }
    }
}
