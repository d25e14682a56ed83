/*
 * Wraps each kind of match event in an in-game onlook notify and hands it on for queuing. Each
 * public notify method follows the same path. GetCSInGameOnlookNotify builds a fresh
 * CSInGameOnlookNotify tagged with an operation code. CopyTdrMsg then copies the caller's payload
 * into the matching sub-message by packing it into a per-instance byte buffer and unpacking it
 * into the destination. Finally HandleMessage passes the result, keyed by a character id, to
 * GameLookUpLoadMgr on FGameManager.Instance. The buffer and writer are reused by every copy on an
 * instance, so copies on one instance should not overlap, while the static totalLenth is shared by
 * all instances.
 */
using System;
using protocol;
using tsf4g_tdr_csharp;

public class FInGameOnLookNotifySender
{
    /// <summary>
    /// Capacity handed to the write buffer in CopyTdrMsg, so it bounds how many bytes one packed
    /// message can occupy in m_BeginPtr.
    /// </summary>
    private const int COPY_TDR_BUFF_LEN = 4096;
    /// <summary>
    /// Backing storage for the packed bytes; it is allocated once per instance and overwritten by
    /// every CopyTdrMsg call.
    /// </summary>
    private byte[] m_BeginPtr;
    /// <summary>
    /// Writer that is rebound to m_BeginPtr at the start of each copy instead of being created per
    /// call.
    /// </summary>
    private TdrWriteBuf m_WriteBuffForCopyTdrMsg;

    public FInGameOnLookNotifySender()
    {
        m_BeginPtr = new byte[COPY_TDR_BUFF_LEN];
        m_WriteBuffForCopyTdrMsg = new TdrWriteBuf();

        // totalLenth is static, so constructing any sender resets the running total that all
        // instances add to.
        totalLenth = 0;
    }

    /// <summary>
    /// Running sum of bytes consumed by successful unpacks in CopyTdrMsg across every instance; it
    /// changes only there and in the constructor.
    /// </summary>
    public static int totalLenth;

    /// <summary>
    /// Copies src into dest by a serialization round trip: pack src into the shared buffer, then
    /// unpack those bytes into dest. It returns false and logs on a null argument, a pack failure
    /// or an unpack failure, and true otherwise. dest keeps its own object identity, which matters
    /// because callers pass a sub-object that already sits inside the notify they are about to
    /// send.
    /// </summary>
    public bool CopyTdrMsg<T>(T dest, T src)
        where T : tsf4g_csharp_interface
    {
        // Both objects are used for pack and unpack below, so either being null stops the copy
        // before the buffer is touched.
        if (dest == null || src == null)
        {
            FFileLogger.LogError("CopyTdrMsg failed, dest=" + dest + ", src=" + src);
            return false;
        }

        // Resetting and then rebinding to the start of m_BeginPtr with the full 4096-byte capacity
        // makes each copy pack from offset zero, independent of what the previous copy wrote.
        m_WriteBuffForCopyTdrMsg.reset();
        m_WriteBuffForCopyTdrMsg.set(ref m_BeginPtr, COPY_TDR_BUFF_LEN);

        // The packed form of src lands in m_BeginPtr; a failure here returns before any read
        // buffer is built, so dest is not touched.
        TdrError.ErrorType iRet = src.pack(ref m_WriteBuffForCopyTdrMsg, 0);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            FFileLogger.LogError("CopyTdrMsg failed, src.pack failed, ret=" + iRet);
            return false;
        }

        // The reader is built from the writer, so it reads the bytes just packed; it is local, so
        // only the writer and array are shared between calls.
        TdrReadBuf readBuff = new TdrReadBuf(ref m_WriteBuffForCopyTdrMsg);
        iRet = dest.unpack(ref readBuff, 0);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            // Logging both used sizes lets the written length be compared with how far the unpack
            // got before it failed.
            FFileLogger.LogError("CopyTdrMsg failed, dest.unpack failed, ret=" + iRet + ", src=" + src + ",WriteBuff.Len=" + m_WriteBuffForCopyTdrMsg.getUsedSize() + ",readBuff.len" + readBuff.getUsedSize());
            return false;
        }
        // Adds the bytes the reader consumed, not the capacity; for example, a payload that packs
        // to 120 bytes and unpacks fully raises totalLenth by 120.
        totalLenth += readBuff.getUsedSize();
        return true;
    }

    #region AI

    /// <summary>
    /// Ignores every argument and returns true without building or sending any notify.
    /// </summary>
    public bool ManageAI(CSMatchCommon matchCommon, ushort characterId,
          int elo, int pvpLadderLevel)
    {
        return true;
    }

    #endregion

    #region match community

    /// <summary>
    /// Like every notify method below, this builds a notify tagged with one operation code, copies
    /// notifyData into the sub-message for that code and hands it to HandleMessage. HandleMessage
    /// runs whatever CopyTdrMsg returns, and this method returns true in every case.
    /// </summary>
    public bool SyncMatchScore(CSMatchCommon matchCommon,
       CSMatchSyncScoreNotify notifyData)
    {
        // The operation code decides which sub-message construct prepares, so the field read on
        // the next line must be the one that belongs to OP_SYNC_SCORE.
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SYNC_SCORE);
        // This is the nested object owned by notifyDataServer, so copying into it fills the notify
        // that is about to be sent.
        CSMatchSyncScoreNotify scoreNotify = notifyDataServer.stInGameOnlookPkgNotify.stSyncScoreNotify;
        CopyTdrMsg<CSMatchSyncScoreNotify>(scoreNotify, notifyData);

        // The queued notify is keyed by the character id carried in matchCommon, not by any id
        // inside the payload.
        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }
    /// <summary>
    /// Tagged OP_LEAVE_MATCH and filled through stLeaveMatchNotify.
    /// </summary>
    public bool LeaveMatchNotify(CSMatchCommon matchCommon, CSMatchLeaveMatchNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_LEAVE_MATCH);
        CSMatchLeaveMatchNotify leaveNotify = notifyDataServer.stInGameOnlookPkgNotify.stLeaveMatchNotify;
        CopyTdrMsg<CSMatchLeaveMatchNotify>(leaveNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_START_MATCH; the local named signupNotify is the stStartMatchNotify sub-message.
    /// </summary>
    public bool StartMatchNotify(CSMatchCommon matchCommon,
        CSMatchStartMatchNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_START_MATCH);
        CSMatchStartMatchNotify signupNotify = notifyDataServer.stInGameOnlookPkgNotify.stStartMatchNotify;
        CopyTdrMsg<CSMatchStartMatchNotify>(signupNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_END_MATCH and filled through stEndMatchNotify.
    /// </summary>
    public bool EndMatchNotify(CSMatchCommon matchCommon,
          CSMatchEndMatchNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_END_MATCH);
        CSMatchEndMatchNotify endMatchNotify = notifyDataServer.stInGameOnlookPkgNotify.stEndMatchNotify;
        CopyTdrMsg<CSMatchEndMatchNotify>(endMatchNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    #endregion

    #region basic operation

    //单发开火
    public bool OneSimpleShootDataNotify(CSMatchCommon matchCommon, CSMatchOneShootDataNotify notifyData)
    {
        // A single shot uses OP_ONE_SIMPLE_SHOOT and its own sub-message, separate from the shot
        // data sent by ShootDataNotify.
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_ONE_SIMPLE_SHOOT);
        CSMatchOneShootDataNotify shootDataserver = notifyDataServer.stInGameOnlookPkgNotify.stOneShootDataNotify;
        CopyTdrMsg<CSMatchOneShootDataNotify>(shootDataserver, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }
    /// <summary>
    /// Shot data is tagged OP_SHOT_ANGLE, and the payload goes into stShotDataNotify.
    /// </summary>
    public bool ShootDataNotify(CSMatchCommon matchCommon,
           CSMatchShotDataNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SHOT_ANGLE);
        CSMatchShotDataNotify shootDataserver = notifyDataServer.stInGameOnlookPkgNotify.stShotDataNotify;
        CopyTdrMsg<CSMatchShotDataNotify>(shootDataserver, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }
    //武器超枪技设置
    public bool WeaponStateChangeNotify(CSMatchCommon matchCommon, CSMatchWeaponSuperModeNotify notifyData)
    {
        // Tagged OP_WEAPON_STATE_CHANGE while the payload type is the super-mode notify; code and
        // field must stay paired this way.
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_WEAPON_STATE_CHANGE);
        CSMatchWeaponSuperModeNotify shootDataserver = notifyDataServer.stInGameOnlookPkgNotify.stWeaponSuperModeNotify;
        CopyTdrMsg<CSMatchWeaponSuperModeNotify>(shootDataserver, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }
    /// <summary>
    /// Tagged OP_STOP_FIRE; StartFireNotify further down is its counterpart under OP_START_FIRE.
    /// </summary>
    public bool StopFireNotify(CSMatchCommon matchCommon,
       CSMatchStopFireNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_STOP_FIRE);
        CSMatchStopFireNotify stopFireNotify = notifyDataServer.stInGameOnlookPkgNotify.stStopFireNotify;
        CopyTdrMsg<CSMatchStopFireNotify>(stopFireNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_RELOAD_WEAPON and filled through stReloadWeaponNotify.
    /// </summary>
    public bool ReloadWeaponNotify(CSMatchCommon matchCommon,
        CSMatchReloadWeaponNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_RELOAD_WEAPON);
        CSMatchReloadWeaponNotify reloadNotify = notifyDataServer.stInGameOnlookPkgNotify.stReloadWeaponNotify;
        CopyTdrMsg<CSMatchReloadWeaponNotify>(reloadNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_SWITCH_WEAPON and filled through stSwitchWeaponNotify.
    /// </summary>
    public bool SwitchWeaponNotify(CSMatchCommon matchCommon,
        CSMatchSwitchWeaponNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SWITCH_WEAPON);
        CSMatchSwitchWeaponNotify switchWeaponNotify = notifyDataServer.stInGameOnlookPkgNotify.stSwitchWeaponNotify;
        CopyTdrMsg<CSMatchSwitchWeaponNotify>(switchWeaponNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Stand-up and crouch use separate codes and sub-messages (OP_STAND_UP here, OP_CROUCH below).
    /// </summary>
    public bool StandUpNotify(CSMatchCommon matchCommon, CSMatchStandUpNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_STAND_UP);
        CSMatchStandUpNotify standUpNotify = notifyDataServer.stInGameOnlookPkgNotify.stStandUpNotify;
        CopyTdrMsg<CSMatchStandUpNotify>(standUpNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    public bool CrouchNotify(CSMatchCommon matchCommon, CSMatchCrouchNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_CROUCH);
        CSMatchCrouchNotify crouchNotify = notifyDataServer.stInGameOnlookPkgNotify.stCrouchNotify;
        CopyTdrMsg<CSMatchCrouchNotify>(crouchNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Variant with a position, tagged OP_SWITCH_COVER_WITH_POS_START; SwitchCoverStartNotify below
    /// sends the variant without one under OP_SWITCH_COVER_STARTNOTIFY.
    /// </summary>
    public bool SwitchCoverStartWithPosNotify(CSMatchCommon matchCommon, CSMatchSwitchCoverWithPosStartNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SWITCH_COVER_WITH_POS_START);
        CSMatchSwitchCoverWithPosStartNotify switchCoverPosstartNotify = notifyDataServer.stInGameOnlookPkgNotify.stSwitchCoverWithPosStartNotify;
        CopyTdrMsg<CSMatchSwitchCoverWithPosStartNotify>(switchCoverPosstartNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    public bool SwitchCoverStartNotify(CSMatchCommon matchCommon, CSMatchSwitchCoverStartNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SWITCH_COVER_STARTNOTIFY);
        CSMatchSwitchCoverStartNotify switchCoverstartNotify = notifyDataServer.stInGameOnlookPkgNotify.stSwitchCoverStartNotify;
        CopyTdrMsg<CSMatchSwitchCoverStartNotify>(switchCoverstartNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_TRANSPORT; the local variable shares the method's name but is only the
    /// sub-message.
    /// </summary>
    public bool TransportNotify(CSMatchCommon matchCommon, CSMatchTransportNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_TRANSPORT);
        CSMatchTransportNotify TransportNotify = notifyDataServer.stInGameOnlookPkgNotify.stTransportNotify;
        CopyTdrMsg<CSMatchTransportNotify>(TransportNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_SYNC_POSITION and filled through stSyncPositionNotify.
    /// </summary>
    public bool SyncPositionNotify(CSMatchCommon matchCommon, CSMatchSyncPositionNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SYNC_POSITION);
        CSMatchSyncPositionNotify SyncPositionNotify = notifyDataServer.stInGameOnlookPkgNotify.stSyncPositionNotify;
        CopyTdrMsg<CSMatchSyncPositionNotify>(SyncPositionNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_DESTROY_WIDGET and filled through stDestroyWidgetNotify.
    /// </summary>
    public bool DestroyWidgetNotify(CSMatchCommon matchCommon, CSMatchDestroyWidgetNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_DESTROY_WIDGET);
        CSMatchDestroyWidgetNotify destoryWidgetNotify = notifyDataServer.stInGameOnlookPkgNotify.stDestroyWidgetNotify;
        CopyTdrMsg<CSMatchDestroyWidgetNotify>(destoryWidgetNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// The notify is queued as usual, but this method returns false, as do ConfirmSkillNotify and
    /// UseSkillEndNotify, while most other notify methods return true.
    /// </summary>
    public bool UseSkillNotify(CSMatchCommon matchCommon,
        CSMatchUseSkillStartNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_USE_SKILL);
        CSMatchUseSkillStartNotify useSkillStartNotify = notifyDataServer.stInGameOnlookPkgNotify.stUseSkillStartNotify;
        CopyTdrMsg<CSMatchUseSkillStartNotify>(useSkillStartNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return false;
    }

    /// <summary>
    /// Tagged OP_CONFIRM_SKILL; like UseSkillNotify it returns false after queuing.
    /// </summary>
    public bool ConfirmSkillNotify(CSMatchCommon matchCommon,
        CSMatchConfirmSkillNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_CONFIRM_SKILL);
        CSMatchConfirmSkillNotify confirmSkillNotify = notifyDataServer.stInGameOnlookPkgNotify.stConfirmSkillNotify;
        CopyTdrMsg<CSMatchConfirmSkillNotify>(confirmSkillNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return false;
    }

    /// <summary>
    /// Closes the skill sequence under OP_USE_SKILL_END and also returns false after queuing.
    /// </summary>
    public bool UseSkillEndNotify(CSMatchCommon matchCommon,
        CSMatchUseSkillEndNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_USE_SKILL_END);
        CSMatchUseSkillEndNotify useSkillEndNotify = notifyDataServer.stInGameOnlookPkgNotify.stUseSkillEndNotify;
        CopyTdrMsg<CSMatchUseSkillEndNotify>(useSkillEndNotify, notifyData);
        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return false;
    }

    /// <summary>
    /// Tagged OP_CHANGE_HEALTH; ChangeHpNotify further down uses a different code and payload type.
    /// </summary>
    public bool ChangeHealthNotify(CSMatchCommon matchCommon,
      CSMatchChangeHealthNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_CHANGE_HEALTH);
        CSMatchChangeHealthNotify healthChangeNotify = notifyDataServer.stInGameOnlookPkgNotify.stChangeHealthNotify;
        CopyTdrMsg<CSMatchChangeHealthNotify>(healthChangeNotify, notifyData);
        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_KILL_ROLE and filled through stKillRoleNotify.
    /// </summary>
    public bool KillRoleNotify(CSMatchCommon matchCommon,
        CSMatchKillRoleNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_KILL_ROLE);
        CSMatchKillRoleNotify killRoleNotify = notifyDataServer.stInGameOnlookPkgNotify.stKillRoleNotify;
        CopyTdrMsg<CSMatchKillRoleNotify>(killRoleNotify, notifyData);
        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_REBORN and filled through stRebornNotify.
    /// </summary>
    public bool RebornNotify(CSMatchCommon matchCommon, CSMatchRebornNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_REBORN);
        CSMatchRebornNotify rebornNotify = notifyDataServer.stInGameOnlookPkgNotify.stRebornNotify;
        CopyTdrMsg<CSMatchRebornNotify>(rebornNotify, notifyData);
        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Batched face directions use OP_FACE_DIR_BATCHING and their own payload type, distinct from
    /// the single update in FaceDirectionNotify under OP_FACE_DIR.
    /// </summary>
    public bool FaceDirBatchingNotify(CSMatchCommon matchCommon, CSMatchBatchFaceDirectionNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_FACE_DIR_BATCHING);
        CSMatchBatchFaceDirectionNotify faceDirectionNotify = notifyDataServer.stInGameOnlookPkgNotify.stBatchFaceDirectionNotify;
        CopyTdrMsg<CSMatchBatchFaceDirectionNotify>(faceDirectionNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    public bool FaceDirectionNotify(CSMatchCommon matchCommon, CSMatchFaceDirectionNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_FACE_DIR);
        CSMatchFaceDirectionNotify faceDirectionNotify = notifyDataServer.stInGameOnlookPkgNotify.stFaceDirectionNotify;
        CopyTdrMsg<CSMatchFaceDirectionNotify>(faceDirectionNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    #endregion

    #region features

    /// <summary>
    /// Tagged OP_SPAWN_PICKUP and filled through stSpawnPickupNotify.
    /// </summary>
    public bool SpawnPickupNotify(CSMatchCommon matchCommon,
        CSMatchSpawnPickupNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_SPAWN_PICKUP);
        CSMatchSpawnPickupNotify spawnPickupNotify = notifyDataServer.stInGameOnlookPkgNotify.stSpawnPickupNotify;
        CopyTdrMsg<CSMatchSpawnPickupNotify>(spawnPickupNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_GAIN_PICKUP and filled through stGainPickupNotify.
    /// </summary>
    public bool GainPickupNotify(CSMatchCommon matchCommon, CSMatchGainPickupNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_GAIN_PICKUP);
        CSMatchGainPickupNotify gainPickupNotify = notifyDataServer.stInGameOnlookPkgNotify.stGainPickupNotify;
        CopyTdrMsg<CSMatchGainPickupNotify>(gainPickupNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_DESTROY_PICKUP; the sub-message field is spelled stDestoryPickupNotify and must be
    /// used as written.
    /// </summary>
    public bool DestroyPickupNotify(CSMatchCommon matchCommon,
           CSMatchDestroyPickupNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_DESTROY_PICKUP);
        CSMatchDestroyPickupNotify destoryPickupNotify = notifyDataServer.stInGameOnlookPkgNotify.stDestoryPickupNotify;
        CopyTdrMsg<CSMatchDestroyPickupNotify>(destoryPickupNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// The method name and the code OP_ADD_DYNAMIC_COLLIDER differ in wording, but they are the
    /// pair used here.
    /// </summary>
    public bool DynamicColliderNotify(CSMatchCommon matchCommon,
        CSMatchDynamicColliderNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_ADD_DYNAMIC_COLLIDER);
        CSMatchDynamicColliderNotify dynamicColliderNotify = notifyDataServer.stInGameOnlookPkgNotify.stDynamicColliderNotify;
        CopyTdrMsg<CSMatchDynamicColliderNotify>(dynamicColliderNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_CHANGE_NAME and filled through stChangeNameNotify.
    /// </summary>
    public bool ChangeNameNotify(CSMatchCommon matchCommon,
         CSMatchChangeNameNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_CHANGE_NAME);
        CSMatchChangeNameNotify nameNotify = notifyDataServer.stInGameOnlookPkgNotify.stChangeNameNotify;
        CopyTdrMsg<CSMatchChangeNameNotify>(nameNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Takes no CSMatchCommon, and the notify is passed to HandleMessage with character id 0.
    /// </summary>
    public bool BatchFreeMoveNotify(CSBatchFreeMoveNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_BATCH_FREE_MOVE);
        CSBatchFreeMoveNotify batchFreeMoveNotify = notifyDataServer.stInGameOnlookPkgNotify.stBatchFreeMoveNotify;
        CopyTdrMsg<CSBatchFreeMoveNotify>(batchFreeMoveNotify, notifyData);

        HandleMessage(0, notifyDataServer);
        return true;
    }

    /// <summary>
    /// With no CSMatchCommon, the character id for HandleMessage comes from the payload's own
    /// wCharacterId.
    /// </summary>
    public bool FreeMoveNotify(CSFreeMoveNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_FREE_MOVE);
        CSFreeMoveNotify freeMoveNotify = notifyDataServer.stInGameOnlookPkgNotify.stFreeMoveNotify;
        CopyTdrMsg<CSFreeMoveNotify>(freeMoveNotify, notifyData);

        HandleMessage(notifyData.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// The simple free-move form uses OP_FREE_MOVE_SIMPLE and is keyed by the payload's
    /// wCharacterId, as FreeMoveNotify is.
    /// </summary>
    public bool FreeMoveSimpleNotify(CSSimpleFreeMoveNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_FREE_MOVE_SIMPLE);
        CSSimpleFreeMoveNotify freeMoveNotify = notifyDataServer.stInGameOnlookPkgNotify.stSimpleFreeMoveNotify;
        CopyTdrMsg<CSSimpleFreeMoveNotify>(freeMoveNotify, notifyData);

        HandleMessage(notifyData.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// The jump payload goes into the field named stFreeMovejumpNotify under OP_JUMP, keyed by its
    /// own wCharacterId.
    /// </summary>
    public bool JumpNotify(CSJumpNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_JUMP);
        CSJumpNotify jumpNotify = notifyDataServer.stInGameOnlookPkgNotify.stFreeMovejumpNotify;
        CopyTdrMsg<CSJumpNotify>(jumpNotify, notifyData);

        HandleMessage(notifyData.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Returns nothing, unlike the other notify methods; it is otherwise the same build, copy and
    /// hand-off.
    /// </summary>
    public void PVPParamNotify(CSMatchCommon matchCommon, CSPVPParamNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_PVP_PARAM_NOTIFY);
        CSPVPParamNotify PVPNotify = notifyDataServer.stInGameOnlookPkgNotify.stPVPParamNotify;
        CopyTdrMsg<CSPVPParamNotify>(PVPNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
    }

    /// <summary>
    /// Tagged OP_CHANGE_HP_NOTIFY with the CSMatchChangeHpNotify payload, kept separate from
    /// ChangeHealthNotify.
    /// </summary>
    public bool ChangeHpNotify(CSMatchCommon matchCommon, CSMatchChangeHpNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_CHANGE_HP_NOTIFY);
        CSMatchChangeHpNotify healthChangeNotify = notifyDataServer.stInGameOnlookPkgNotify.stChangeHpNotify;
        CopyTdrMsg<CSMatchChangeHpNotify>(healthChangeNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }

    /// <summary>
    /// Tagged OP_START_FIRE and filled through stStartFireNotify.
    /// </summary>
    public bool StartFireNotify(CSMatchCommon matchCommon,
       CSMatchStartFireNotify notifyData)
    {
        CSInGameOnlookNotify notifyDataServer = GetCSInGameOnlookNotify(MatchOpType.OP_START_FIRE);
        CSMatchStartFireNotify StartFireNotify = notifyDataServer.stInGameOnlookPkgNotify.stStartFireNotify;
        CopyTdrMsg<CSMatchStartFireNotify>(StartFireNotify, notifyData);

        HandleMessage(matchCommon.wCharacterId, notifyDataServer);
        return true;
    }
    #endregion

    /// <summary>
    /// Environment.TickCount counts milliseconds as an int that goes negative after about 24.9
    /// days. The uint cast reinterprets the bits, so -1 becomes 4294967295 and the value keeps
    /// rising until it wraps to 0 after about 49.7 days.
    /// </summary>
    protected uint GetCurTime()
    {
        return (uint)System.Environment.TickCount;
    }

    /// <summary>
    /// Static, and it builds a new notify on every call, so no notify object is shared between
    /// calls or between senders.
    /// </summary>
    public static CSInGameOnlookNotify GetCSInGameOnlookNotify(protocol.MatchOpType oprType)
    {
        CSInGameOnlookNotify notifyDataToServer = null;

        if (notifyDataToServer == null)
        {
            notifyDataToServer = new CSInGameOnlookNotify();
            // The enum is stored as an sbyte, so only its low 8 bits survive and values above 127
            // read back as negative numbers.
            notifyDataToServer.chOperation = (sbyte)oprType;
            // construct is given the stored sbyte rather than the enum, so the sub-message
            // prepared matches the code a receiver will read from chOperation.
            notifyDataToServer.stInGameOnlookPkgNotify.construct(notifyDataToServer.chOperation);
        }

        return notifyDataToServer;
    }

    /// <summary>
    /// Virtual, so a subclass can send notifies elsewhere. Here the notify is dropped without
    /// logging when FGameManager.Instance or its GameLookUpLoadMgr is null.
    /// </summary>
    public virtual void HandleMessage(ushort charactorId, CSInGameOnlookNotify notifyData)
    {
        if (FGameManager.Instance != null && FGameManager.Instance.GameLookUpLoadMgr != null)
        {
            // The notify object is handed over as is, and the sender keeps no reference to it
            // afterwards.
            FGameManager.Instance.GameLookUpLoadMgr.AddCSInGameOnlookNotify(charactorId, notifyData);
        }
    }
}
