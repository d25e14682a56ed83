/*
 * Reads and writes match messages with the tsf4g TDR read and write buffers. CSMatchDataNotify
 * works as a tagged union: select maps a numeric selector to one member field, creating that
 * member on first use, and construct, pack and unpack all go through select to the member's own
 * methods. CSMatchReq is a request record that writes four things in a fixed order: an operation
 * byte, a sequence number, a common block and a union body. It reads them back in the same order,
 * and the operation byte it has already read becomes the selector for the body. Each pack and
 * unpack entry point clamps the caller's cutVer to its class's CURRVERSION before passing it down.
 * The byte-array overloads wrap the array in a TdrWriteBuf or TdrReadBuf and report the number of
 * bytes used.
 */
using System;
using tsf4g_tdr_csharp;



namespace protocol
{
// Struct begin
public class CSMatchDataNotify
{
    /// <summary>
    /// Each field holds one message variant of the union. All start null and only select assigns
    /// them. After a run, only the variants whose selectors were requested are allocated; the rest
    /// stay null.
    /// </summary>
    public CSMatchJoinMatchNotify stJoinMatchNotify;
    public CSMatchLeaveMatchNotify stLeaveMatchNotify;
    public CSMatchMapInfoNotify stMapInfoNotify;
    public CSMatchStartMatchNotify stStartMatchNotify;
    public CSMatchEndMatchNotify stEndMatchNotify;
    public CSMatchShotDataNotify stShotDataNotify;
    public CSMatchStopFireNotify stStopFireNotify;
    public CSMatchReloadWeaponNotify stReloadWeaponNotify;
    public CSMatchSwitchWeaponNotify stSwitchWeaponNotify;
    public CSMatchCrouchNotify stCrouchNotify;
    public CSMatchStandUpNotify stStandUpNotify;
    public CSMatchSwitchCoverStartNotify stSwitchCoverStartNotify;
    public CSMatchSwitchCoverEndNotify stSwitchCoverEndNotify;
    public CSMatchDestroyWidgetNotify stDestroyWidgetNotify;
    public CSMatchUseSkillStartNotify stUseSkillStartNotify;
    public CSMatchConfirmSkillNotify stConfirmSkillNotify;
    public CSMatchUseSkillEndNotify stUseSkillEndNotify;
    public CSMatchChangeHealthNotify stChangeHealthNotify;
    public CSMatchSwitchCoverWithPosStartNotify stSwitchCoverWithPosStartNotify;
    public CSMultiPveCanCostReliveNty stMultiPveCanCostReliveNty;
    public CSMatchUseSkillStartRspNotifly stUseSkillStartRspNotify;
    public CSMatchSyncNewSkillNotify stSyncNewSkillNotify;
    public CSMatchSyncNewSkillEffectSetNotify stSyncNewSkillEffectSetNotify;
    public CSMatchUseMultiTargetSkillStartNotify stUseMultiTargetSkillStartNotify;
    public CSMatchKillRoleNotify stKillRoleNotify;
    public CSMatchRebornNotify stRebornNotify;
    public CSMatchFaceDirectionNotify stFaceDirectionNotify;
    public CSMatchSpawnPickupNotify stSpawnPickupNotify;
    public CSMatchGainPickupNotify stGainPickupNotify;
    public CSMatchDestroyPickupNotify stDestoryPickupNotify;
    public CSMatchSyncScoreNotify stSyncScoreNotify;
    public CSMatchDynamicColliderNotify stDynamicColliderNotify;
    public CSMatchStartFireNotify stStartFireNotify;
    public CSMatchAddBuffNotify stAddBuffNotify;
    public CSMatchRemoveBuffNotify stRemoveBuffNotify;
    public CSMatchChangeHpNotify stChangeHpNotify;
    public CSMatchChangeTargetNotify stChangeTargetNotify;
    public CSMatchTriggerParallelNotify stTriggerParallelNotify;
    public CSMatchPawnBornNotify stPawnBornNotify;
    public CSMatchCancelNotify stPvpCancelNotify;
    public CSMatchResultNotify stPvpResultNotify;
    public CSMatchInviteNotify stInviteNotify;
    public CSMatchBeInviteNotify stBeInvitedNotify;
    public CSMatchStartNotify stMatchStartNotify;
    public CSMatchPvpValueNotify stMatchPvpValueNotify;
    public CSMatchManageAINotify stManageAINotify;
    public CSMatchCancelTeamMatchNotify stCancelTeamMatchNotify;
    public CSMatchLeaveTeamNotify stLeaveTeamNotify;
    public CSMatchPVPTipsNotify stPVPTipsNotify;
    public CSMatchChangeNameNotify stChangeNameNotify;
    public CSCancelPvpInviteNotify stCancelPvpInviteNotify;
    public CSMatchTransportNotify stTransportNotify;
    public CSMatchSyncPositionNotify stSyncPositionNotify;
    public CSMatchWeaponSuperModeNotify stWeaponSuperModeNotify;
    public CSPVPParamNotify stPVPParamNotify;
    public CSMatchBatchFaceDirectionNotify stBatchFaceDirectionNotify;
    public CSMatchOneShootDataNotify stOneShotDataNotify;
    public CSSyncNewUnitSpawnRsp stSyncNewUnitSpawnRsp;
    public CSUnitSpawnDiedRsp stUnitSpawnDiedRsp;
    public CSSwitchNextLevelNotify stSwitchNextLevelNotify;
    public CSKillAllUnitSpawnRsp stKillAllUnitSpawnRsp;
    public CSMultiPveReliveNotify stMultiPveReliveNotify;
    public CSSyncSkillCasetNotify stSyncSkillCasetNotify;
    public CSSyncMoveNotify stSyncMoveNotify;
    public CSSyncStateNotify stSyncStateNotify;
    public CSMovePathNotify stMovePathNotify;
    public CSMoveToPosNotify stMoveToPosNotify;
    public CSMultiPveAllDeadNotify stMultiPveAllDeadNotify;
    public CSMultiPveAllDeadEndNotify stMultiPveAllDeadEndNotify;
    public CSSyncRandSpawnInfoNotify stSyncRandSpawnInfoNotify;
    public CSSyncIrritableCountDownNotify stSyncIrritableCountDownNotify;
    public CSMultiPveScoreNotify stMultiPveScoreNotify;
    public CSMultiPveNetworkNotify stMultiPveNetworkNotify;
    public CSSyncSkillEffectNotify stSyncSkillEffectNotify;
    public CSSpawnWaveBeginNotify stSpawnWaveBeginNotify;
    public CSNpcReliveNotify stNpcReliveNotify;
    public CSInGameNpcDropNotify stInGameNpcDropNotify;
    public CSMatchHalfWayJoinFinishLoadNotify stHalfWayJoinFinishLoadNotify;
    public CSMatchSyncAllWidgetInfoNotify stSyncAllWidgetInfoNotify;
    public CSMatchSyncCurFramePlayerStatusNotify stSyncCurFramePlayerStatusNotify;
    public CSMatchOnlookJoinNotify stOnlookJoinNotify;
    public CSMatchOnlookQuitNotify stOnlookQuitNotify;
    public CSMatchChangeVoipStateNotify stChangeVoipStateNotify;
    public CSMatchSyncAdditionBuffNotify stMatchSyncAdditionBuffNotify;
    public CSMatchVoipSwitchNotify stVoipSwitchNotify;
    public CSMatchVoipInGameActiveNotify stVoipInGameActiveNotify;
    public CSMatchVoipOneGameActiveNotify stVoipOneGameActiveNotify;

    /// <summary>
    /// cutVer is clamped against CURRVERSION: a value of 0, or one above 683, becomes 683. A value
    /// below BASEVERSION is rejected with TDR_ERR_CUTVER_TOO_SMALL. The clamping happens in both
    /// pack(selector, ref TdrWriteBuf, ...) and unpack(selector, ref TdrReadBuf, ...).
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 683;
    public static readonly uint VERSION_stSyncNewSkillNotify = 586;
    public static readonly uint VERSION_stSyncNewSkillEffectSetNotify = 586;
    public static readonly uint VERSION_stTriggerParallelNotify = 614;
    public static readonly uint VERSION_stWeaponSuperModeNotify = 187;
    public static readonly uint VERSION_stPVPParamNotify = 282;
    public static readonly uint VERSION_stOnlookJoinNotify = 461;
    public static readonly uint VERSION_stOnlookQuitNotify = 461;
    public static readonly uint VERSION_stVoipSwitchNotify = 467;
    public static readonly uint VERSION_stVoipInGameActiveNotify = 475;
    public static readonly uint VERSION_stVoipOneGameActiveNotify = 493;

    /// <summary>
    /// Maps a selector to its member and returns that member as the shared tsf4g_csharp_interface.
    /// If the field is null it is allocated first, so repeated calls with the same selector return
    /// the same object. A later unpack therefore writes into an instance that may still hold values
    /// from an earlier message. Returns null for any selector outside 1..125 and for selectors
    /// inside the range that have no case.
    /// </summary>
    public tsf4g_csharp_interface select( Int64 selector )
    {
        Int64 selected = selector;
        // The range check comes before the narrowing cast. Subtracting 1 maps 1..125 onto 0..124,
        // which fits in an SByte (-128..127). Without the check, a large Int64 such as 257 would
        // wrap to a small case label when cast.
        if( 1 <= selected && 125 >= selected ){
            // Case labels are selector minus one. For example, selector 26 gives case 25, which
            // picks stSyncNewSkillNotify, and selector 1 gives case 0, which picks
            // stJoinMatchNotify.
            switch( (SByte)(selected - 1) )
            {
            // Every case follows the same pattern: create the member if null, then return it. The
            // union keeps at most one instance per variant, and this method creates it.
            case 0:
                if( null == stJoinMatchNotify )
                {
                    stJoinMatchNotify = new CSMatchJoinMatchNotify();
                }
                return stJoinMatchNotify;
            case 1:
                if( null == stLeaveMatchNotify )
                {
                    stLeaveMatchNotify = new CSMatchLeaveMatchNotify();
                }
                return stLeaveMatchNotify;
            // Selector 4 lands here. Selector 3 would give case 2, which has no label, so the
            // switch falls through and select returns null for it.
            case 3:
                if( null == stMapInfoNotify )
                {
                    stMapInfoNotify = new CSMatchMapInfoNotify();
                }
                return stMapInfoNotify;
            case 4:
                if( null == stStartMatchNotify )
                {
                    stStartMatchNotify = new CSMatchStartMatchNotify();
                }
                return stStartMatchNotify;
            case 5:
                if( null == stEndMatchNotify )
                {
                    stEndMatchNotify = new CSMatchEndMatchNotify();
                }
                return stEndMatchNotify;
            case 7:
                if( null == stShotDataNotify )
                {
                    stShotDataNotify = new CSMatchShotDataNotify();
                }
                return stShotDataNotify;
            case 8:
                if( null == stStopFireNotify )
                {
                    stStopFireNotify = new CSMatchStopFireNotify();
                }
                return stStopFireNotify;
            case 9:
                if( null == stReloadWeaponNotify )
                {
                    stReloadWeaponNotify = new CSMatchReloadWeaponNotify();
                }
                return stReloadWeaponNotify;
            case 10:
                if( null == stSwitchWeaponNotify )
                {
                    stSwitchWeaponNotify = new CSMatchSwitchWeaponNotify();
                }
                return stSwitchWeaponNotify;
            case 11:
                if( null == stCrouchNotify )
                {
                    stCrouchNotify = new CSMatchCrouchNotify();
                }
                return stCrouchNotify;
            case 12:
                if( null == stStandUpNotify )
                {
                    stStandUpNotify = new CSMatchStandUpNotify();
                }
                return stStandUpNotify;
            case 13:
                if( null == stSwitchCoverStartNotify )
                {
                    stSwitchCoverStartNotify = new CSMatchSwitchCoverStartNotify();
                }
                return stSwitchCoverStartNotify;
            case 14:
                if( null == stSwitchCoverEndNotify )
                {
                    stSwitchCoverEndNotify = new CSMatchSwitchCoverEndNotify();
                }
                return stSwitchCoverEndNotify;
            case 15:
                if( null == stDestroyWidgetNotify )
                {
                    stDestroyWidgetNotify = new CSMatchDestroyWidgetNotify();
                }
                return stDestroyWidgetNotify;
            case 16:
                if( null == stUseSkillStartNotify )
                {
                    stUseSkillStartNotify = new CSMatchUseSkillStartNotify();
                }
                return stUseSkillStartNotify;
            case 17:
                if( null == stConfirmSkillNotify )
                {
                    stConfirmSkillNotify = new CSMatchConfirmSkillNotify();
                }
                return stConfirmSkillNotify;
            case 18:
                if( null == stUseSkillEndNotify )
                {
                    stUseSkillEndNotify = new CSMatchUseSkillEndNotify();
                }
                return stUseSkillEndNotify;
            case 19:
                if( null == stChangeHealthNotify )
                {
                    stChangeHealthNotify = new CSMatchChangeHealthNotify();
                }
                return stChangeHealthNotify;
            case 20:
                if( null == stSwitchCoverWithPosStartNotify )
                {
                    stSwitchCoverWithPosStartNotify = new CSMatchSwitchCoverWithPosStartNotify();
                }
                return stSwitchCoverWithPosStartNotify;
            // Selector 23 lands here. Selector 22 gives case 21, which has no label and returns
            // null. The case labels are not contiguous, so the field declaration order is no guide
            // to the selector.
            case 22:
                if( null == stMultiPveCanCostReliveNty )
                {
                    stMultiPveCanCostReliveNty = new CSMultiPveCanCostReliveNty();
                }
                return stMultiPveCanCostReliveNty;
            case 23:
                if( null == stUseSkillStartRspNotify )
                {
                    stUseSkillStartRspNotify = new CSMatchUseSkillStartRspNotifly();
                }
                return stUseSkillStartRspNotify;
            case 25:
                if( null == stSyncNewSkillNotify )
                {
                    stSyncNewSkillNotify = new CSMatchSyncNewSkillNotify();
                }
                return stSyncNewSkillNotify;
            case 26:
                if( null == stSyncNewSkillEffectSetNotify )
                {
                    stSyncNewSkillEffectSetNotify = new CSMatchSyncNewSkillEffectSetNotify();
                }
                return stSyncNewSkillEffectSetNotify;
            case 27:
                if( null == stUseMultiTargetSkillStartNotify )
                {
                    stUseMultiTargetSkillStartNotify = new CSMatchUseMultiTargetSkillStartNotify();
                }
                return stUseMultiTargetSkillStartNotify;
            // Selector 30 reaches this case. Selector 29 gives case 28, which has no label and
            // yields null.
            case 29:
                if( null == stKillRoleNotify )
                {
                    stKillRoleNotify = new CSMatchKillRoleNotify();
                }
                return stKillRoleNotify;
            case 30:
                if( null == stRebornNotify )
                {
                    stRebornNotify = new CSMatchRebornNotify();
                }
                return stRebornNotify;
            case 31:
                if( null == stFaceDirectionNotify )
                {
                    stFaceDirectionNotify = new CSMatchFaceDirectionNotify();
                }
                return stFaceDirectionNotify;
            case 34:
                if( null == stSpawnPickupNotify )
                {
                    stSpawnPickupNotify = new CSMatchSpawnPickupNotify();
                }
                return stSpawnPickupNotify;
            case 35:
                if( null == stGainPickupNotify )
                {
                    stGainPickupNotify = new CSMatchGainPickupNotify();
                }
                return stGainPickupNotify;
            case 36:
                if( null == stDestoryPickupNotify )
                {
                    stDestoryPickupNotify = new CSMatchDestroyPickupNotify();
                }
                return stDestoryPickupNotify;
            case 37:
                if( null == stSyncScoreNotify )
                {
                    stSyncScoreNotify = new CSMatchSyncScoreNotify();
                }
                return stSyncScoreNotify;
            case 38:
                if( null == stDynamicColliderNotify )
                {
                    stDynamicColliderNotify = new CSMatchDynamicColliderNotify();
                }
                return stDynamicColliderNotify;
            case 39:
                if( null == stStartFireNotify )
                {
                    stStartFireNotify = new CSMatchStartFireNotify();
                }
                return stStartFireNotify;
            case 40:
                if( null == stAddBuffNotify )
                {
                    stAddBuffNotify = new CSMatchAddBuffNotify();
                }
                return stAddBuffNotify;
            case 41:
                if( null == stRemoveBuffNotify )
                {
                    stRemoveBuffNotify = new CSMatchRemoveBuffNotify();
                }
                return stRemoveBuffNotify;
            case 42:
                if( null == stChangeHpNotify )
                {
                    stChangeHpNotify = new CSMatchChangeHpNotify();
                }
                return stChangeHpNotify;
            case 43:
                if( null == stChangeTargetNotify )
                {
                    stChangeTargetNotify = new CSMatchChangeTargetNotify();
                }
                return stChangeTargetNotify;
            case 44:
                if( null == stTriggerParallelNotify )
                {
                    stTriggerParallelNotify = new CSMatchTriggerParallelNotify();
                }
                return stTriggerParallelNotify;
            // Selector 51 reaches this case. Selectors 46 through 50 (cases 45 to 49) have no
            // labels, so each of them makes select return null.
            case 50:
                if( null == stPawnBornNotify )
                {
                    stPawnBornNotify = new CSMatchPawnBornNotify();
                }
                return stPawnBornNotify;
            case 53:
                if( null == stPvpCancelNotify )
                {
                    stPvpCancelNotify = new CSMatchCancelNotify();
                }
                return stPvpCancelNotify;
            case 54:
                if( null == stPvpResultNotify )
                {
                    stPvpResultNotify = new CSMatchResultNotify();
                }
                return stPvpResultNotify;
            case 59:
                if( null == stInviteNotify )
                {
                    stInviteNotify = new CSMatchInviteNotify();
                }
                return stInviteNotify;
            case 60:
                if( null == stBeInvitedNotify )
                {
                    stBeInvitedNotify = new CSMatchBeInviteNotify();
                }
                return stBeInvitedNotify;
            case 61:
                if( null == stMatchStartNotify )
                {
                    stMatchStartNotify = new CSMatchStartNotify();
                }
                return stMatchStartNotify;
            case 62:
                if( null == stMatchPvpValueNotify )
                {
                    stMatchPvpValueNotify = new CSMatchPvpValueNotify();
                }
                return stMatchPvpValueNotify;
            case 63:
                if( null == stManageAINotify )
                {
                    stManageAINotify = new CSMatchManageAINotify();
                }
                return stManageAINotify;
            case 65:
                if( null == stCancelTeamMatchNotify )
                {
                    stCancelTeamMatchNotify = new CSMatchCancelTeamMatchNotify();
                }
                return stCancelTeamMatchNotify;
            case 66:
                if( null == stLeaveTeamNotify )
                {
                    stLeaveTeamNotify = new CSMatchLeaveTeamNotify();
                }
                return stLeaveTeamNotify;
            case 68:
                if( null == stPVPTipsNotify )
                {
                    stPVPTipsNotify = new CSMatchPVPTipsNotify();
                }
                return stPVPTipsNotify;
            case 69:
                if( null == stChangeNameNotify )
                {
                    stChangeNameNotify = new CSMatchChangeNameNotify();
                }
                return stChangeNameNotify;
            case 70:
                if( null == stCancelPvpInviteNotify )
                {
                    stCancelPvpInviteNotify = new CSCancelPvpInviteNotify();
                }
                return stCancelPvpInviteNotify;
            case 71:
                if( null == stTransportNotify )
                {
                    stTransportNotify = new CSMatchTransportNotify();
                }
                return stTransportNotify;
            case 72:
                if( null == stSyncPositionNotify )
                {
                    stSyncPositionNotify = new CSMatchSyncPositionNotify();
                }
                return stSyncPositionNotify;
            // Selector 77 reaches this case. Selectors 74 and 75 (cases 73 and 74) have no labels.
            case 76:
                if( null == stWeaponSuperModeNotify )
                {
                    stWeaponSuperModeNotify = new CSMatchWeaponSuperModeNotify();
                }
                return stWeaponSuperModeNotify;
            case 78:
                if( null == stPVPParamNotify )
                {
                    stPVPParamNotify = new CSPVPParamNotify();
                }
                return stPVPParamNotify;
            case 79:
                if( null == stBatchFaceDirectionNotify )
                {
                    stBatchFaceDirectionNotify = new CSMatchBatchFaceDirectionNotify();
                }
                return stBatchFaceDirectionNotify;
            case 80:
                if( null == stOneShotDataNotify )
                {
                    stOneShotDataNotify = new CSMatchOneShootDataNotify();
                }
                return stOneShotDataNotify;
            // Selector 90 reaches this case. Selectors 82 through 89 (cases 81 to 88) all have no
            // labels.
            case 89:
                if( null == stSyncNewUnitSpawnRsp )
                {
                    stSyncNewUnitSpawnRsp = new CSSyncNewUnitSpawnRsp();
                }
                return stSyncNewUnitSpawnRsp;
            case 90:
                if( null == stUnitSpawnDiedRsp )
                {
                    stUnitSpawnDiedRsp = new CSUnitSpawnDiedRsp();
                }
                return stUnitSpawnDiedRsp;
            case 91:
                if( null == stSwitchNextLevelNotify )
                {
                    stSwitchNextLevelNotify = new CSSwitchNextLevelNotify();
                }
                return stSwitchNextLevelNotify;
            case 92:
                if( null == stKillAllUnitSpawnRsp )
                {
                    stKillAllUnitSpawnRsp = new CSKillAllUnitSpawnRsp();
                }
                return stKillAllUnitSpawnRsp;
            case 93:
                if( null == stMultiPveReliveNotify )
                {
                    stMultiPveReliveNotify = new CSMultiPveReliveNotify();
                }
                return stMultiPveReliveNotify;
            case 94:
                if( null == stSyncSkillCasetNotify )
                {
                    stSyncSkillCasetNotify = new CSSyncSkillCasetNotify();
                }
                return stSyncSkillCasetNotify;
            case 95:
                if( null == stSyncMoveNotify )
                {
                    stSyncMoveNotify = new CSSyncMoveNotify();
                }
                return stSyncMoveNotify;
            case 96:
                if( null == stSyncStateNotify )
                {
                    stSyncStateNotify = new CSSyncStateNotify();
                }
                return stSyncStateNotify;
            case 97:
                if( null == stMovePathNotify )
                {
                    stMovePathNotify = new CSMovePathNotify();
                }
                return stMovePathNotify;
            case 98:
                if( null == stMoveToPosNotify )
                {
                    stMoveToPosNotify = new CSMoveToPosNotify();
                }
                return stMoveToPosNotify;
            case 99:
                if( null == stMultiPveAllDeadNotify )
                {
                    stMultiPveAllDeadNotify = new CSMultiPveAllDeadNotify();
                }
                return stMultiPveAllDeadNotify;
            case 100:
                if( null == stMultiPveAllDeadEndNotify )
                {
                    stMultiPveAllDeadEndNotify = new CSMultiPveAllDeadEndNotify();
                }
                return stMultiPveAllDeadEndNotify;
            case 101:
                if( null == stSyncRandSpawnInfoNotify )
                {
                    stSyncRandSpawnInfoNotify = new CSSyncRandSpawnInfoNotify();
                }
                return stSyncRandSpawnInfoNotify;
            case 102:
                if( null == stSyncIrritableCountDownNotify )
                {
                    stSyncIrritableCountDownNotify = new CSSyncIrritableCountDownNotify();
                }
                return stSyncIrritableCountDownNotify;
            case 103:
                if( null == stMultiPveScoreNotify )
                {
                    stMultiPveScoreNotify = new CSMultiPveScoreNotify();
                }
                return stMultiPveScoreNotify;
            case 104:
                if( null == stMultiPveNetworkNotify )
                {
                    stMultiPveNetworkNotify = new CSMultiPveNetworkNotify();
                }
                return stMultiPveNetworkNotify;
            // Selector 108 reaches this case. Selectors 106 and 107 (cases 105 and 106) have no
            // labels and return null.
            case 107:
                if( null == stSyncSkillEffectNotify )
                {
                    stSyncSkillEffectNotify = new CSSyncSkillEffectNotify();
                }
                return stSyncSkillEffectNotify;
            case 108:
                if( null == stSpawnWaveBeginNotify )
                {
                    stSpawnWaveBeginNotify = new CSSpawnWaveBeginNotify();
                }
                return stSpawnWaveBeginNotify;
            case 109:
                if( null == stNpcReliveNotify )
                {
                    stNpcReliveNotify = new CSNpcReliveNotify();
                }
                return stNpcReliveNotify;
            case 110:
                if( null == stInGameNpcDropNotify )
                {
                    stInGameNpcDropNotify = new CSInGameNpcDropNotify();
                }
                return stInGameNpcDropNotify;
            case 111:
                if( null == stHalfWayJoinFinishLoadNotify )
                {
                    stHalfWayJoinFinishLoadNotify = new CSMatchHalfWayJoinFinishLoadNotify();
                }
                return stHalfWayJoinFinishLoadNotify;
            case 112:
                if( null == stSyncAllWidgetInfoNotify )
                {
                    stSyncAllWidgetInfoNotify = new CSMatchSyncAllWidgetInfoNotify();
                }
                return stSyncAllWidgetInfoNotify;
            case 113:
                if( null == stSyncCurFramePlayerStatusNotify )
                {
                    stSyncCurFramePlayerStatusNotify = new CSMatchSyncCurFramePlayerStatusNotify();
                }
                return stSyncCurFramePlayerStatusNotify;
            case 114:
                if( null == stOnlookJoinNotify )
                {
                    stOnlookJoinNotify = new CSMatchOnlookJoinNotify();
                }
                return stOnlookJoinNotify;
            case 115:
                if( null == stOnlookQuitNotify )
                {
                    stOnlookQuitNotify = new CSMatchOnlookQuitNotify();
                }
                return stOnlookQuitNotify;
            // Selector 120 reaches this case. Selectors 117 through 119 (cases 116 to 118) have no
            // labels.
            case 119:
                if( null == stChangeVoipStateNotify )
                {
                    stChangeVoipStateNotify = new CSMatchChangeVoipStateNotify();
                }
                return stChangeVoipStateNotify;
            case 120:
                if( null == stMatchSyncAdditionBuffNotify )
                {
                    stMatchSyncAdditionBuffNotify = new CSMatchSyncAdditionBuffNotify();
                }
                return stMatchSyncAdditionBuffNotify;
            case 121:
                if( null == stVoipSwitchNotify )
                {
                    stVoipSwitchNotify = new CSMatchVoipSwitchNotify();
                }
                return stVoipSwitchNotify;
            case 123:
                if( null == stVoipInGameActiveNotify )
                {
                    stVoipInGameActiveNotify = new CSMatchVoipInGameActiveNotify();
                }
                return stVoipInGameActiveNotify;
            // Case 124 is the highest label and is reached by selector 125, the top of the
            // accepted range. Selector 126 is stopped by the range check before the switch.
            case 124:
                if( null == stVoipOneGameActiveNotify )
                {
                    stVoipOneGameActiveNotify = new CSMatchVoipOneGameActiveNotify();
                }
                return stVoipOneGameActiveNotify;
            }
        }
        // Reached for out-of-range selectors and for in-range selectors without a case. Each
        // caller below treats null as a no-op that reports TDR_NO_ERROR.
        return null;
    }

    /// <summary>
    /// Runs the selected member's construct and returns its result. Calling select here allocates
    /// the member if it was null, so construct also leaves that variant's field populated.
    /// </summary>
    public TdrError.ErrorType construct( Int64 selector )
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface selected = select(selector);
        if( selected != null )
        {
            return selected.construct();
        }
        // When the selector maps to no member, nothing is constructed and the method still reports
        // success.
        return ret;
    }   
    // Construct function end

    // Pack function begin
    public TdrError.ErrorType pack( Int64 selector, 
            ref Byte[] buffer, 
            Int32 size,
            ref Int32 usedSize,
            UInt32 cutVer )
    {
        // Rejects an empty array and a size larger than the array. The size argument then limits
        // how far the TdrWriteBuf may write. For example, size 64 on a 32-byte array fails here
        // before any write.
        if( buffer.GetLength(0)  == 0 || size > buffer.GetLength(0) )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // Wraps the caller's array together with the size limit, so the member's pack writes into
        // it through the buffer.
        TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );

        // Delegates to the TdrWriteBuf overload, which clamps cutVer and dispatches through
        // select.
        TdrError.ErrorType ret = pack( selector, ref destBuf, cutVer );

        if( TdrError.ErrorType.TDR_NO_ERROR == ret )
        {
            // buffer and usedSize are updated only on success. On any error the caller's usedSize
            // keeps its previous value.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return ret;
    }



    /// <summary>
    /// The core pack path. It normalizes cutVer, then lets the selected member write itself into
    /// destBuf.
    /// </summary>
    public TdrError.ErrorType pack( Int64 selector, 
            ref TdrWriteBuf destBuf,
            UInt32 cutVer )
    {
        // For example, cutVer 0 becomes 683 and cutVer 900 becomes 683, while cutVer 500 is passed
        // on unchanged.
        if( 0 == cutVer || CURRVERSION < cutVer )
        {
            cutVer = CURRVERSION;
        }
        // This check follows the clamp, so it sees the normalized value.
        if( BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selected = select(selector);
        // If select returns null (for example, selector 3), nothing is written and TDR_NO_ERROR is
        // returned. The union then adds zero bytes to the stream.
        if( selected != null )
        {
            // The member's own pack decides the bytes written and receives the clamped cutVer.
            return selected.pack( ref destBuf, cutVer );
        }
        return ret;
    }

    // Pack union function end

    // Unpack function begin
    public TdrError.ErrorType unpack( Int64 selector, 
            ref Byte[] buffer, 
            Int32 size,
            ref Int32 usedSize,
            UInt32 cutVer )
    {
        // Applies the same checks as the pack overload: an empty array, or a size beyond the array
        // length, is rejected before a TdrReadBuf is built.
        if( buffer.GetLength(0)  == 0 || size > buffer.GetLength(0) )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The read buffer is limited to size bytes of the caller's array. The member's unpack
        // reads from it.
        TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );

        TdrError.ErrorType ret = unpack( selector, ref srcBuf, cutVer );
        // usedSize is set from the read buffer even when ret is an error. After a failure it shows
        // how far reading got.
        usedSize = srcBuf.getUsedSize();
        return ret;
    }



    /// <summary>
    /// The core unpack path. The selector must come from data already read (CSMatchReq passes its
    /// operation byte), because the union body itself carries no tag.
    /// </summary>
    public TdrError.ErrorType unpack( Int64 selector, 
            ref TdrReadBuf srcBuf, 
            UInt32 cutVer)
    {
        // Applies the same clamp as pack: cutVer 0 or above 683 becomes 683. Pack and unpack
        // therefore agree on the version when both sides pass the same cutVer.
        if( 0 == cutVer || CURRVERSION < cutVer )
        {
            cutVer = CURRVERSION;
        }
        if( BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // select allocates the member if needed, so unpack fills an existing instance in place. It
        // does not return a new object to the caller.
        tsf4g_csharp_interface selected = select(selector);
        if( selected != null )
        {
            // For a selector with no member this branch is skipped and zero bytes are consumed.
            // That leaves the read position at the start of whatever follows.
            return selected.unpack( ref srcBuf, cutVer );
        }
        return ret;
    }
    // Unpack union function end


}

/// <summary>
/// A request message laid out as operation byte, sequence number, common block, then a union body
/// chosen by the operation byte. pack and unpack must keep these four steps in the same order, or
/// the receiver would read a field at the wrong offset and pick the wrong union member.
/// </summary>
public class CSMatchReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    /// <summary>
    /// Written and read as a single signed byte. It is also the selector passed to stMatchDataReq,
    /// so changing it changes which body variant is packed.
    /// </summary>
    public SByte chOperation;
    /// <summary>
    /// Written and read as a 32-bit unsigned value immediately after the operation byte.
    /// </summary>
    public UInt32 dwSequence;
    public CSMatchCommon stMatchCommon;
    public CSMatchDataReq stMatchDataReq;

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 685;

    /// <summary>
    /// Both nested parts are created up front, so pack and unpack can call into them directly
    /// without null checks on these two fields.
    /// </summary>
    public CSMatchReq()
    {
        stMatchCommon = new CSMatchCommon();
        stMatchDataReq = new CSMatchDataReq();
    }

    /// <summary>
    /// Resets nothing and always reports TDR_NO_ERROR. Fields keep whatever values they already
    /// hold.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }   
    // Construct function end

    // Pack function begin
    public TdrError.ErrorType pack( ref Byte[] buffer, 
            Int32 size,
            ref Int32 usedSize,
            UInt32 cutVer )
    {
        // Unlike the union's byte-array overloads, this one also rejects a null array before
        // reading its length. A size larger than the array is refused before any byte is written.
        if( null == buffer 
                || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The write buffer limits output to size bytes of the caller's array.
        TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );

        TdrError.ErrorType ret = pack( ref destBuf, cutVer );

        if( TdrError.ErrorType.TDR_NO_ERROR == ret )
        {
            // buffer and usedSize change only when every field packed successfully. A failure
            // partway through leaves usedSize unchanged.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return ret;
    }




    /// <summary>
    /// Writes the record field by field and stops at the first error. Bytes already written stay in
    /// the buffer, but the byte-array overload does not report them through usedSize.
    /// </summary>
    public TdrError.ErrorType pack( ref TdrWriteBuf destBuf,
            UInt32 cutVer )
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


        // This class clamps to its own CURRVERSION of 685, so cutVer 0 or 1000 becomes 685 before
        // it is passed to the nested parts.
        if( 0 == cutVer || CURRVERSION < cutVer )
        {
            cutVer = CURRVERSION;
        }
        if( BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The operation byte goes first so the reader knows the selector before it reaches the
        // union body. The 32-bit sequence follows immediately.
        ret = destBuf.writeInt8(chOperation);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        ret = destBuf.writeUInt32(dwSequence);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        // The common block receives the clamped cutVer and is packed before the body, which is the
        // order unpack expects.
        ret = stMatchCommon.pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        // Widening the signed byte to Int64 keeps its sign, so an operation of -1 becomes selector
        // -1 rather than 255.
        Int64 stMatchDataReq_select = chOperation;
        // The same operation value decides which body variant is written. A pack with one
        // chOperation and an unpack that reads a different one would decode the body as the wrong
        // variant.
        ret = stMatchDataReq.pack(stMatchDataReq_select, ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret ) 
        {
            return ret;
        }

        return ret;
    }

    // Pack function end


    // Unpack function begin
    public TdrError.ErrorType unpack( ref Byte[] buffer, 
            Int32 size,
            ref Int32 usedSize,
            UInt32 cutVer = 0 )
    {
        // Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size beyond
        // its length. cutVer defaults to 0, which the unpack path turns into CURRVERSION.
        if( null == buffer || 
                buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // Reading is limited to size bytes of the caller's array.
        TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );

        TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
        // usedSize is set whether or not unpack succeeded. After an error it reports how many
        // bytes were consumed before the failure.
        usedSize = srcBuf.getUsedSize();

        return ret;
    }




    /// <summary>
    /// Reads fields in exactly the order pack writes them and stops at the first error. Fields read
    /// before the failure keep their new values; later ones keep their old ones.
    /// </summary>
    public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, 
            UInt32 cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        // For example, a default cutVer of 0 becomes 685 here, matching what pack uses for the
        // same input.
        if( 0 == cutVer || CURRVERSION < cutVer )
        {
            cutVer = CURRVERSION;
        }
        if( BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The operation byte must be read first, because it selects the union body read at the
        // end.
        ret = srcBuf.readInt8(ref chOperation);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        ret = srcBuf.readUInt32(ref dwSequence);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        // The common block is decoded in place into the instance created by the constructor.
        ret = stMatchCommon.unpack(ref srcBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        // The operation byte just read becomes the selector, widened with its sign. This mirrors
        // the pack side, so both sides pick the same body variant for the same byte.
        Int64 stMatchDataReq_select = chOperation;
        ret = stMatchDataReq.unpack(stMatchDataReq_select, ref srcBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret ) 
        {
            return ret;
        }

        // Reached only when every step succeeded, so ret here is TDR_NO_ERROR.
        return ret;
    }
    // Unpack function end


}
// Struct end
}
