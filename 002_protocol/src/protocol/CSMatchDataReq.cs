/*
 * Holds a selector-keyed union of match request messages and routes construction, packing and
 * unpacking to whichever member a numeric selector names. Every operation goes through select,
 * which maps the selector to one field, creates that field's object on first use and returns it
 * through the tsf4g_csharp_interface the members share. construct, pack and unpack then call the
 * method of the same name on that object. The byte-array pack and unpack overloads check the
 * array, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the buffer overloads, which first
 * clamp cutVer between BASEVERSION and CURRVERSION. No code here writes or reads the selector, so
 * callers must pass the same selector to pack and to unpack.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Each call acts on the one member its selector names, but no method here clears a field.
    /// After calls with several different selectors, more than one field can be non-null at once,
    /// so code reading an instance must rely on the selector it was given, not on which fields
    /// happen to be set.
    /// </summary>
    public class CSMatchDataReq
    {
        /// <summary>
        /// Each member starts null and is assigned by select the first time its selector is
        /// requested. Later calls with that selector return the same object, so a second construct
        /// or unpack with that selector acts on the object left from the first call instead of a
        /// new one.
        /// </summary>
        public CSMatchJoinMatchReq stJoinMatchReq ;
        public CSMatchLeaveMatchReq stLeaveMatchReq ;
        public CSMatchFinishLoadMap stFinishLoadMap ;
        public CSMatchCookieData stCookieData ;
        public CSMatchShotDataReq stShotDataReq ;
        public CSMatchStopFireReq stStopFireReq ;
        public CSMatchReloadWeaponReq stReloadWeaponReq ;
        public CSMatchSwitchWeaponReq stSwitchWeaponReq ;
        public CSMatchCrouchReq stCrouchReq ;
        public CSMatchStandUpReq stStandUpReq ;
        public CSMatchSwitchCoverStartReq stSwitchCoverStartReq ;
        public CSMatchSwitchCoverEndReq stSwitchCoverEndReq ;
        public CSMatchDestroyWidgetReq stDestroyWidgetReq ;
        public CSMatchUseSkillStartReq stUseSkillStartReq ;
        public CSMatchConfirmSkillReq stConfirmSkillReq ;
        public CSMatchUseSkillEndReq stUseSkillEndReq ;
        public CSMatchChangeHealthReq stChangeHealthReq ;
        public CSMatchSwitchCoverWithPosStartReq stSwitchCoverWithPosStartReq ;
        public CSMatchSimpleShotDataReq stSimpleShotDataReq ;
        public CSMatchStartLoadingMap stStartLoadingMap ;
        public CSMatchSyncNewSkillReq stSyncNewSkillReq ;
        public CSMatchSyncNewSkillEffectSetReq stSyncNewSkillEffectSetReq ;
        public CSMatchRebornReq stRebornReq ;
        public CSMatchFaceDirectionReq stFaceDirectionReq ;
        public CSMatchShotDataCountReq stMatchShotDataCountReq ;
        public CSMatchSyncServerTimeReq stSyncServerTimeReq ;
        public CSMatchGainPickupReq stGainPickupReq ;
        public CSMatchStartFireReq stStartFireReq ;
        public CSMatchAddBuffReq stAddBuffReq ;
        public CSMatchRemoveBuffReq stRemoveBuffReq ;
        public CSMatchChangeTargetReq stChangeTargetReq ;
        public CSMatchTriggerParallelReq stTriggerParallelReq ;
        public CSMatchPvpReq stPvpReq ;
        public CSMatchPawnBornReq stPawnBornReq ;
        public CSMatchShotDataReq_Anti stShotDataReq_Anti ;
        public CSMatchSkillResultReq stSkillResultReq ;
        public CSMatchCancelReq stPvpCancelReq ;
        public CSMatchHeadShootReq stHeadShoot ;
        public CSMatchPawnDiedReq stPawnDiedReq ;
        public CSMatchInviteReq stInviteReq ;
        public CSMatchBeInviteReq stBeInvitedReq ;
        public CSMatchManageAIReplyReq stManageAIReplyReq ;
        public CSMatchCancelTeamMatchReq stCancelTeamMatchReq ;
        public CSMatchLeaveTeamReq stLeaveTeamReq ;
        public CSMatchForbitInviteReq stForbitInviteReq ;
        public CSCancelPvpInviteReq stCancelPvpInviteReq ;
        public CSMatchTransportReq stTransportReq ;
        public CSMatchSyncPositionReq stSyncPositionReq ;
        public CSMatchSufferDamageReq stSufferDamageReq ;
        public CSMatchSuicideReq stSuicideReq ;
        public CSMatchClientSecRoundEndReq stClientSecRoundEnd ;
        public CSMatchWeaponSuperModeReq stWeaponSuperModeReq ;
        public CSMultiPveSubDropShowReq stMultiPveSubDropShowReq ;
        public CSMatchOneSimpleShotDataReq stOneShotDataReq ;
        public CSSwitchNextLevelReq stSwitchNextLevelReq ;
        public CSMultiPveReliveReq stMultiPveReliveReq ;
        public CSMultiPveNetworkReq stMultiPveNetworkReq ;
        public CSMatchHalfWayJoinFinishLoadReq stHalfWayJoinFinishLoadReq ;
        public CSMatchOnlookJoinReq stOnlookJoinReq ;
        public CSMatchOnlookQuitReq stOnlookQuitReq ;
        public CSMatchOnlookFriOpReq stOnlookFriOpReq ;
        public CSMatchChangeVoipStateReq stChangeVoipStateReq ;
        public CSMatchVoipMaskReq stVoipMaskReq ;
        public CSMatchVoipInGameActiveReq stVoipInGameActiveReq ;
        public CSMatchVoipOneGameActiveReq stVoipOneGameActiveReq ;
        public CSMatchWaveBotsInfoReq stWaveBotsInfoReq ;
        public CSMatchTransformReq stTransformReq ;

        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cutVer accepted by the buffer overloads of pack
        /// and unpack. A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION. A
        /// cutVer below BASEVERSION is refused with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 685;
        /// <summary>
        /// Each VERSION_ value pairs by suffix with the member field of the same name. select does
        /// not consult these values, so a member's selector resolves to its object whatever cutVer
        /// the caller passes.
        /// </summary>
        public static readonly UInt32 VERSION_stSimpleShotDataReq = 218;
        public static readonly UInt32 VERSION_stStartLoadingMap = 533;
        public static readonly UInt32 VERSION_stSyncNewSkillReq = 586;
        public static readonly UInt32 VERSION_stSyncNewSkillEffectSetReq = 586;
        public static readonly UInt32 VERSION_stClientSecRoundEnd = 76;
        public static readonly UInt32 VERSION_stWeaponSuperModeReq = 187;
        public static readonly UInt32 VERSION_stMultiPveSubDropShowReq = 218;
        public static readonly UInt32 VERSION_stHalfWayJoinFinishLoadReq = 218;
        public static readonly UInt32 VERSION_stOnlookJoinReq = 461;
        public static readonly UInt32 VERSION_stOnlookQuitReq = 461;
        public static readonly UInt32 VERSION_stOnlookFriOpReq = 461;
        public static readonly UInt32 VERSION_stChangeVoipStateReq = 434;
        public static readonly UInt32 VERSION_stVoipMaskReq = 467;
        public static readonly UInt32 VERSION_stVoipInGameActiveReq = 475;
        public static readonly UInt32 VERSION_stVoipOneGameActiveReq = 493;

        /// <summary>
        /// Returns the member for a selector, creating it with its parameterless constructor if the
        /// field is still null. The switch has no default branch, so any selector without a case
        /// returns null. That includes the gaps such as 4 to 6 or 23 to 24, any negative value and
        /// anything above 127. Because select allocates as a side effect, calling it only to test a
        /// selector leaves that member non-null.
        /// </summary>
        public tsf4g_csharp_interface select(Int64 selector)
        {
            switch (selector)
            {
            // Every case has the same shape: check the field for null, create it once, return it.
            // construct, pack and unpack reach members only through select. Adding a message
            // therefore needs only a new field and a new case here.
            case 1: 
                if (stJoinMatchReq == null)
                {
                    stJoinMatchReq = new CSMatchJoinMatchReq();
                }
                return stJoinMatchReq;
            case 2: 
                if (stLeaveMatchReq == null)
                {
                    stLeaveMatchReq = new CSMatchLeaveMatchReq();
                }
                return stLeaveMatchReq;
            case 3: 
                if (stFinishLoadMap == null)
                {
                    stFinishLoadMap = new CSMatchFinishLoadMap();
                }
                return stFinishLoadMap;
            case 7: 
                if (stCookieData == null)
                {
                    stCookieData = new CSMatchCookieData();
                }
                return stCookieData;
            case 8: 
                if (stShotDataReq == null)
                {
                    stShotDataReq = new CSMatchShotDataReq();
                }
                return stShotDataReq;
            case 9: 
                if (stStopFireReq == null)
                {
                    stStopFireReq = new CSMatchStopFireReq();
                }
                return stStopFireReq;
            case 10: 
                if (stReloadWeaponReq == null)
                {
                    stReloadWeaponReq = new CSMatchReloadWeaponReq();
                }
                return stReloadWeaponReq;
            case 11: 
                if (stSwitchWeaponReq == null)
                {
                    stSwitchWeaponReq = new CSMatchSwitchWeaponReq();
                }
                return stSwitchWeaponReq;
            case 12: 
                if (stCrouchReq == null)
                {
                    stCrouchReq = new CSMatchCrouchReq();
                }
                return stCrouchReq;
            case 13: 
                if (stStandUpReq == null)
                {
                    stStandUpReq = new CSMatchStandUpReq();
                }
                return stStandUpReq;
            case 14: 
                if (stSwitchCoverStartReq == null)
                {
                    stSwitchCoverStartReq = new CSMatchSwitchCoverStartReq();
                }
                return stSwitchCoverStartReq;
            case 15: 
                if (stSwitchCoverEndReq == null)
                {
                    stSwitchCoverEndReq = new CSMatchSwitchCoverEndReq();
                }
                return stSwitchCoverEndReq;
            case 16: 
                if (stDestroyWidgetReq == null)
                {
                    stDestroyWidgetReq = new CSMatchDestroyWidgetReq();
                }
                return stDestroyWidgetReq;
            case 17: 
                if (stUseSkillStartReq == null)
                {
                    stUseSkillStartReq = new CSMatchUseSkillStartReq();
                }
                return stUseSkillStartReq;
            case 18: 
                if (stConfirmSkillReq == null)
                {
                    stConfirmSkillReq = new CSMatchConfirmSkillReq();
                }
                return stConfirmSkillReq;
            case 19: 
                if (stUseSkillEndReq == null)
                {
                    stUseSkillEndReq = new CSMatchUseSkillEndReq();
                }
                return stUseSkillEndReq;
            case 20: 
                if (stChangeHealthReq == null)
                {
                    stChangeHealthReq = new CSMatchChangeHealthReq();
                }
                return stChangeHealthReq;
            case 21: 
                if (stSwitchCoverWithPosStartReq == null)
                {
                    stSwitchCoverWithPosStartReq = new CSMatchSwitchCoverWithPosStartReq();
                }
                return stSwitchCoverWithPosStartReq;
            case 22: 
                if (stSimpleShotDataReq == null)
                {
                    stSimpleShotDataReq = new CSMatchSimpleShotDataReq();
                }
                return stSimpleShotDataReq;
            // Selector values skip numbers, here 23 and 24, so a selector is a fixed label per
            // member, not a position in the field list. Renumbering a case changes which member an
            // existing selector value reaches.
            case 25: 
                if (stStartLoadingMap == null)
                {
                    stStartLoadingMap = new CSMatchStartLoadingMap();
                }
                return stStartLoadingMap;
            case 26: 
                if (stSyncNewSkillReq == null)
                {
                    stSyncNewSkillReq = new CSMatchSyncNewSkillReq();
                }
                return stSyncNewSkillReq;
            case 27: 
                if (stSyncNewSkillEffectSetReq == null)
                {
                    stSyncNewSkillEffectSetReq = new CSMatchSyncNewSkillEffectSetReq();
                }
                return stSyncNewSkillEffectSetReq;
            case 31: 
                if (stRebornReq == null)
                {
                    stRebornReq = new CSMatchRebornReq();
                }
                return stRebornReq;
            case 32: 
                if (stFaceDirectionReq == null)
                {
                    stFaceDirectionReq = new CSMatchFaceDirectionReq();
                }
                return stFaceDirectionReq;
            case 33: 
                if (stMatchShotDataCountReq == null)
                {
                    stMatchShotDataCountReq = new CSMatchShotDataCountReq();
                }
                return stMatchShotDataCountReq;
            case 34: 
                if (stSyncServerTimeReq == null)
                {
                    stSyncServerTimeReq = new CSMatchSyncServerTimeReq();
                }
                return stSyncServerTimeReq;
            case 36: 
                if (stGainPickupReq == null)
                {
                    stGainPickupReq = new CSMatchGainPickupReq();
                }
                return stGainPickupReq;
            case 40: 
                if (stStartFireReq == null)
                {
                    stStartFireReq = new CSMatchStartFireReq();
                }
                return stStartFireReq;
            case 41: 
                if (stAddBuffReq == null)
                {
                    stAddBuffReq = new CSMatchAddBuffReq();
                }
                return stAddBuffReq;
            case 42: 
                if (stRemoveBuffReq == null)
                {
                    stRemoveBuffReq = new CSMatchRemoveBuffReq();
                }
                return stRemoveBuffReq;
            case 44: 
                if (stChangeTargetReq == null)
                {
                    stChangeTargetReq = new CSMatchChangeTargetReq();
                }
                return stChangeTargetReq;
            case 45: 
                if (stTriggerParallelReq == null)
                {
                    stTriggerParallelReq = new CSMatchTriggerParallelReq();
                }
                return stTriggerParallelReq;
            case 50: 
                if (stPvpReq == null)
                {
                    stPvpReq = new CSMatchPvpReq();
                }
                return stPvpReq;
            case 51: 
                if (stPawnBornReq == null)
                {
                    stPawnBornReq = new CSMatchPawnBornReq();
                }
                return stPawnBornReq;
            // Selector 52 creates a CSMatchShotDataReq_Anti, a different type from the
            // CSMatchShotDataReq used for selector 8. The two fields are separate objects and are
            // filled independently.
            case 52: 
                if (stShotDataReq_Anti == null)
                {
                    stShotDataReq_Anti = new CSMatchShotDataReq_Anti();
                }
                return stShotDataReq_Anti;
            case 53: 
                if (stSkillResultReq == null)
                {
                    stSkillResultReq = new CSMatchSkillResultReq();
                }
                return stSkillResultReq;
            case 54: 
                if (stPvpCancelReq == null)
                {
                    stPvpCancelReq = new CSMatchCancelReq();
                }
                return stPvpCancelReq;
            case 56: 
                if (stHeadShoot == null)
                {
                    stHeadShoot = new CSMatchHeadShootReq();
                }
                return stHeadShoot;
            case 57: 
                if (stPawnDiedReq == null)
                {
                    stPawnDiedReq = new CSMatchPawnDiedReq();
                }
                return stPawnDiedReq;
            case 60: 
                if (stInviteReq == null)
                {
                    stInviteReq = new CSMatchInviteReq();
                }
                return stInviteReq;
            case 61: 
                if (stBeInvitedReq == null)
                {
                    stBeInvitedReq = new CSMatchBeInviteReq();
                }
                return stBeInvitedReq;
            case 65: 
                if (stManageAIReplyReq == null)
                {
                    stManageAIReplyReq = new CSMatchManageAIReplyReq();
                }
                return stManageAIReplyReq;
            case 66: 
                if (stCancelTeamMatchReq == null)
                {
                    stCancelTeamMatchReq = new CSMatchCancelTeamMatchReq();
                }
                return stCancelTeamMatchReq;
            case 67: 
                if (stLeaveTeamReq == null)
                {
                    stLeaveTeamReq = new CSMatchLeaveTeamReq();
                }
                return stLeaveTeamReq;
            case 68: 
                if (stForbitInviteReq == null)
                {
                    stForbitInviteReq = new CSMatchForbitInviteReq();
                }
                return stForbitInviteReq;
            case 71: 
                if (stCancelPvpInviteReq == null)
                {
                    stCancelPvpInviteReq = new CSCancelPvpInviteReq();
                }
                return stCancelPvpInviteReq;
            case 72: 
                if (stTransportReq == null)
                {
                    stTransportReq = new CSMatchTransportReq();
                }
                return stTransportReq;
            case 73: 
                if (stSyncPositionReq == null)
                {
                    stSyncPositionReq = new CSMatchSyncPositionReq();
                }
                return stSyncPositionReq;
            case 74: 
                if (stSufferDamageReq == null)
                {
                    stSufferDamageReq = new CSMatchSufferDamageReq();
                }
                return stSufferDamageReq;
            case 75: 
                if (stSuicideReq == null)
                {
                    stSuicideReq = new CSMatchSuicideReq();
                }
                return stSuicideReq;
            case 76: 
                if (stClientSecRoundEnd == null)
                {
                    stClientSecRoundEnd = new CSMatchClientSecRoundEndReq();
                }
                return stClientSecRoundEnd;
            case 77: 
                if (stWeaponSuperModeReq == null)
                {
                    stWeaponSuperModeReq = new CSMatchWeaponSuperModeReq();
                }
                return stWeaponSuperModeReq;
            case 78: 
                if (stMultiPveSubDropShowReq == null)
                {
                    stMultiPveSubDropShowReq = new CSMultiPveSubDropShowReq();
                }
                return stMultiPveSubDropShowReq;
            case 81: 
                if (stOneShotDataReq == null)
                {
                    stOneShotDataReq = new CSMatchOneSimpleShotDataReq();
                }
                return stOneShotDataReq;
            case 92: 
                if (stSwitchNextLevelReq == null)
                {
                    stSwitchNextLevelReq = new CSSwitchNextLevelReq();
                }
                return stSwitchNextLevelReq;
            case 94: 
                if (stMultiPveReliveReq == null)
                {
                    stMultiPveReliveReq = new CSMultiPveReliveReq();
                }
                return stMultiPveReliveReq;
            case 106: 
                if (stMultiPveNetworkReq == null)
                {
                    stMultiPveNetworkReq = new CSMultiPveNetworkReq();
                }
                return stMultiPveNetworkReq;
            case 112: 
                if (stHalfWayJoinFinishLoadReq == null)
                {
                    stHalfWayJoinFinishLoadReq = new CSMatchHalfWayJoinFinishLoadReq();
                }
                return stHalfWayJoinFinishLoadReq;
            case 115: 
                if (stOnlookJoinReq == null)
                {
                    stOnlookJoinReq = new CSMatchOnlookJoinReq();
                }
                return stOnlookJoinReq;
            case 116: 
                if (stOnlookQuitReq == null)
                {
                    stOnlookQuitReq = new CSMatchOnlookQuitReq();
                }
                return stOnlookQuitReq;
            case 117: 
                if (stOnlookFriOpReq == null)
                {
                    stOnlookFriOpReq = new CSMatchOnlookFriOpReq();
                }
                return stOnlookFriOpReq;
            case 120: 
                if (stChangeVoipStateReq == null)
                {
                    stChangeVoipStateReq = new CSMatchChangeVoipStateReq();
                }
                return stChangeVoipStateReq;
            case 123: 
                if (stVoipMaskReq == null)
                {
                    stVoipMaskReq = new CSMatchVoipMaskReq();
                }
                return stVoipMaskReq;
            case 124: 
                if (stVoipInGameActiveReq == null)
                {
                    stVoipInGameActiveReq = new CSMatchVoipInGameActiveReq();
                }
                return stVoipInGameActiveReq;
            case 125: 
                if (stVoipOneGameActiveReq == null)
                {
                    stVoipOneGameActiveReq = new CSMatchVoipOneGameActiveReq();
                }
                return stVoipOneGameActiveReq;
            case 126: 
                if (stWaveBotsInfoReq == null)
                {
                    stWaveBotsInfoReq = new CSMatchWaveBotsInfoReq();
                }
                return stWaveBotsInfoReq;
            // 127 is the highest selector with a case; any larger value falls through to the null
            // return below.
            case 127: 
                if (stTransformReq == null)
                {
                    stTransformReq = new CSMatchTransformReq();
                }
                return stTransformReq;
            }
            // Reached only for selectors without a case. Every caller in this class treats null as
            // nothing to do and returns TDR_NO_ERROR instead of an error code.
            return null;
        }

        /// <summary>
        /// Calls construct on the selected member only, creating the member first if needed; all
        /// other members are left untouched. For an unknown selector it returns TDR_NO_ERROR
        /// without doing anything, so a success result here does not show that the selector was
        /// valid.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType errno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface selfClass = select(selector);
            if (selfClass != null )
            {
                return selfClass.construct();
            }
            return errno;
        }



        /// <summary>
        /// Byte-array front end to the TdrWriteBuf overload below. size is how many bytes the write
        /// buffer may use and must not exceed buffer's length. For example, a 256-byte array with
        /// size 300 is refused with TDR_ERR_INVALID_BUFFER_PARAMETER, while size 200 is accepted.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {

            // An empty array is refused the same way. A null buffer is not caught: GetLength on
            // null throws NullReferenceException before any error code can be returned.
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( selector, ref destBuf, cutVer);
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer and usedSize are written back only on success. After a failure, usedSize
                // keeps whatever value the caller passed in, so it must not be read as a byte
                // count. buffer is reassigned from getBeginPtr, so the caller's variable
                // afterwards holds whatever array the write buffer reports as its start.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Packs the selected member into destBuf at a clamped cutVer. With an unknown selector,
        /// nothing is written to destBuf and the result is still TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {


            // A cutVer of 0 means the newest version. For example, 0 becomes 685, and so does any
            // value above CURRVERSION such as 1000, while 300 is kept unchanged.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            // This check runs before select, so a refused cutVer returns without allocating any
            // member.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tsf4g_tdr_csharp.TdrError.ErrorType errno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
              
             // The member's own pack receives the clamped cutVer, not the value the caller
             // originally passed.
             tsf4g_csharp_interface selfClass = select( selector);
             if (selfClass != null )
             {
                return selfClass.pack( ref destBuf, cutVer);
             }
             return errno;
        }

        /// <summary>
        /// Byte-array front end to the TdrReadBuf overload below. It applies the same checks as
        /// pack: an empty array, or a size larger than the array, gives
        /// TDR_ERR_INVALID_BUFFER_PARAMETER and leaves usedSize unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {

            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( selector, ref srcBuf, cutVer);
            // Unlike pack, this sets usedSize whether or not the unpack succeeded. After an error
            // it holds the read buffer's used size at the moment the call returned, not the length
            // of a complete message.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads into the selected member from srcBuf, after the same cutVer clamp as pack,
        /// creating the member first if it is null. The selector must match the one used when
        /// packing, since nothing read here identifies which member the bytes belong to.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {

            // The same clamp as in pack: for example, 0 or 1000 becomes 685, while 300 is kept.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tsf4g_tdr_csharp.TdrError.ErrorType errno = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
              
             tsf4g_csharp_interface selfClass = select( selector);
             if (selfClass != null )
             {
                // The member reads from srcBuf at the clamped cutVer, into the object that select
                // created or reused. For an unknown selector nothing is read, srcBuf is left
                // untouched and TDR_NO_ERROR is returned.
                return selfClass.unpack( ref srcBuf, cutVer);
             }
             return errno;
        }

    }
}
