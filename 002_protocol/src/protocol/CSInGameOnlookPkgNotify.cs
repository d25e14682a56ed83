/*
 * Holds one instance of every onlook match-event notification and dispatches on a MatchOpType
 * selector supplied by the enclosing message. select maps the selector to its member and allocates
 * that member on first use. construct, pack and unpack all go through select, so only the member
 * matching the selector is touched. Members are never cleared, so objects created for earlier
 * selectors stay on the instance after the selector changes. The body records nothing about which
 * member was written, so unpack must be given the same selector that was used to pack.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSInGameOnlookPkgNotify
	{
		/// <summary>
		/// Each field stays null until select reaches its case; the class has no constructor that
		/// fills them.
		/// </summary>
		public CSMatchBatchFaceDirectionNotify stBatchFaceDirectionNotify;
		public CSBatchFreeMoveNotify stBatchFreeMoveNotify;
		public CSMatchChangeHealthNotify stChangeHealthNotify;
		public CSMatchChangeHpNotify stChangeHpNotify;
		public CSMatchChangeNameNotify stChangeNameNotify;
		public CSMatchConfirmSkillNotify stConfirmSkillNotify;
		public CSMatchCrouchNotify stCrouchNotify;
		public CSMatchDestroyPickupNotify stDestoryPickupNotify;
		public CSMatchDestroyWidgetNotify stDestroyWidgetNotify;
		public CSMatchDynamicColliderNotify stDynamicColliderNotify;
		public CSMatchEndMatchNotify stEndMatchNotify;
		public CSMatchFaceDirectionNotify stFaceDirectionNotify;
		public CSFreeMoveNotify stFreeMoveNotify;
		public CSJumpNotify stFreeMovejumpNotify;
		public CSMatchGainPickupNotify stGainPickupNotify;
		public CSMatchKillRoleNotify stKillRoleNotify;
		public CSMatchLeaveMatchNotify stLeaveMatchNotify;
		public CSMatchOneShootDataNotify stOneShootDataNotify;
		public CSPVPParamNotify stPVPParamNotify;
		public CSMatchRebornNotify stRebornNotify;
		public CSMatchReloadWeaponNotify stReloadWeaponNotify;
		public CSMatchShotDataNotify stShotDataNotify;
		public CSSimpleFreeMoveNotify stSimpleFreeMoveNotify;
		public CSMatchSpawnPickupNotify stSpawnPickupNotify;
		public CSMatchStandUpNotify stStandUpNotify;
		public CSMatchStartFireNotify stStartFireNotify;
		public CSMatchStartMatchNotify stStartMatchNotify;
		public CSMatchStopFireNotify stStopFireNotify;
		public CSMatchSwitchCoverStartNotify stSwitchCoverStartNotify;
		public CSMatchSwitchCoverWithPosStartNotify stSwitchCoverWithPosStartNotify;
		public CSMatchSwitchWeaponNotify stSwitchWeaponNotify;
		public CSMatchSyncPositionNotify stSyncPositionNotify;
		public CSMatchSyncScoreNotify stSyncScoreNotify;
		public CSMatchTransportNotify stTransportNotify;
		public CSMatchUseSkillEndNotify stUseSkillEndNotify;
		public CSMatchUseSkillStartNotify stUseSkillStartNotify;
		public CSMatchWeaponSuperModeNotify stWeaponSuperModeNotify;
		public CSMatchAddBuffNotify stAddBuffNotify;
		public CSMatchRemoveBuffNotify stRemoveBuffNotify;

		/// <summary>
		/// Both versions are 1, so the cutVer clamp below turns 0 or any value above 1 into 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Case labels are MatchOpType values cast to long, so the selector must equal the enum's
		/// numeric value, and anything else falls through to null. Example: a selector matching
		/// OP_CROUCH returns stCrouchNotify, creating it if it was null, and a second call returns
		/// the same object.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)MatchOpType.OP_FACE_DIR_BATCHING:
					if (null == this.stBatchFaceDirectionNotify)
					{
						this.stBatchFaceDirectionNotify = new CSMatchBatchFaceDirectionNotify();
					}
					return this.stBatchFaceDirectionNotify;
				case (long)MatchOpType.OP_BATCH_FREE_MOVE:
					if (null == this.stBatchFreeMoveNotify)
					{
						this.stBatchFreeMoveNotify = new CSBatchFreeMoveNotify();
					}
					return this.stBatchFreeMoveNotify;
				case (long)MatchOpType.OP_CHANGE_HEALTH:
					if (null == this.stChangeHealthNotify)
					{
						this.stChangeHealthNotify = new CSMatchChangeHealthNotify();
					}
					return this.stChangeHealthNotify;
				case (long)MatchOpType.OP_CHANGE_HP_NOTIFY:
					if (null == this.stChangeHpNotify)
					{
						this.stChangeHpNotify = new CSMatchChangeHpNotify();
					}
					return this.stChangeHpNotify;
				case (long)MatchOpType.OP_CHANGE_NAME:
					if (null == this.stChangeNameNotify)
					{
						this.stChangeNameNotify = new CSMatchChangeNameNotify();
					}
					return this.stChangeNameNotify;
				case (long)MatchOpType.OP_CONFIRM_SKILL:
					if (null == this.stConfirmSkillNotify)
					{
						this.stConfirmSkillNotify = new CSMatchConfirmSkillNotify();
					}
					return this.stConfirmSkillNotify;
				case (long)MatchOpType.OP_CROUCH:
					if (null == this.stCrouchNotify)
					{
						this.stCrouchNotify = new CSMatchCrouchNotify();
					}
					return this.stCrouchNotify;
				case (long)MatchOpType.OP_DESTROY_PICKUP:
					if (null == this.stDestoryPickupNotify)
					{
						this.stDestoryPickupNotify = new CSMatchDestroyPickupNotify();
					}
					return this.stDestoryPickupNotify;
				case (long)MatchOpType.OP_DESTROY_WIDGET:
					if (null == this.stDestroyWidgetNotify)
					{
						this.stDestroyWidgetNotify = new CSMatchDestroyWidgetNotify();
					}
					return this.stDestroyWidgetNotify;
				// Operation and field names differ here: OP_ADD_DYNAMIC_COLLIDER maps to
				// stDynamicColliderNotify.
				case (long)MatchOpType.OP_ADD_DYNAMIC_COLLIDER:
					if (null == this.stDynamicColliderNotify)
					{
						this.stDynamicColliderNotify = new CSMatchDynamicColliderNotify();
					}
					return this.stDynamicColliderNotify;
				case (long)MatchOpType.OP_END_MATCH:
					if (null == this.stEndMatchNotify)
					{
						this.stEndMatchNotify = new CSMatchEndMatchNotify();
					}
					return this.stEndMatchNotify;
				case (long)MatchOpType.OP_FACE_DIR:
					if (null == this.stFaceDirectionNotify)
					{
						this.stFaceDirectionNotify = new CSMatchFaceDirectionNotify();
					}
					return this.stFaceDirectionNotify;
				case (long)MatchOpType.OP_FREE_MOVE:
					if (null == this.stFreeMoveNotify)
					{
						this.stFreeMoveNotify = new CSFreeMoveNotify();
					}
					return this.stFreeMoveNotify;
				// OP_JUMP maps to stFreeMovejumpNotify, which holds a CSJumpNotify rather than a
				// free-move type.
				case (long)MatchOpType.OP_JUMP:
					if (null == this.stFreeMovejumpNotify)
					{
						this.stFreeMovejumpNotify = new CSJumpNotify();
					}
					return this.stFreeMovejumpNotify;
				case (long)MatchOpType.OP_GAIN_PICKUP:
					if (null == this.stGainPickupNotify)
					{
						this.stGainPickupNotify = new CSMatchGainPickupNotify();
					}
					return this.stGainPickupNotify;
				case (long)MatchOpType.OP_KILL_ROLE:
					if (null == this.stKillRoleNotify)
					{
						this.stKillRoleNotify = new CSMatchKillRoleNotify();
					}
					return this.stKillRoleNotify;
				case (long)MatchOpType.OP_LEAVE_MATCH:
					if (null == this.stLeaveMatchNotify)
					{
						this.stLeaveMatchNotify = new CSMatchLeaveMatchNotify();
					}
					return this.stLeaveMatchNotify;
				// OP_ONE_SIMPLE_SHOOT maps to stOneShootDataNotify.
				case (long)MatchOpType.OP_ONE_SIMPLE_SHOOT:
					if (null == this.stOneShootDataNotify)
					{
						this.stOneShootDataNotify = new CSMatchOneShootDataNotify();
					}
					return this.stOneShootDataNotify;
				case (long)MatchOpType.OP_PVP_PARAM_NOTIFY:
					if (null == this.stPVPParamNotify)
					{
						this.stPVPParamNotify = new CSPVPParamNotify();
					}
					return this.stPVPParamNotify;
				case (long)MatchOpType.OP_REBORN:
					if (null == this.stRebornNotify)
					{
						this.stRebornNotify = new CSMatchRebornNotify();
					}
					return this.stRebornNotify;
				case (long)MatchOpType.OP_RELOAD_WEAPON:
					if (null == this.stReloadWeaponNotify)
					{
						this.stReloadWeaponNotify = new CSMatchReloadWeaponNotify();
					}
					return this.stReloadWeaponNotify;
				// OP_SHOT_ANGLE maps to stShotDataNotify, a CSMatchShotDataNotify.
				case (long)MatchOpType.OP_SHOT_ANGLE:
					if (null == this.stShotDataNotify)
					{
						this.stShotDataNotify = new CSMatchShotDataNotify();
					}
					return this.stShotDataNotify;
				case (long)MatchOpType.OP_FREE_MOVE_SIMPLE:
					if (null == this.stSimpleFreeMoveNotify)
					{
						this.stSimpleFreeMoveNotify = new CSSimpleFreeMoveNotify();
					}
					return this.stSimpleFreeMoveNotify;
				case (long)MatchOpType.OP_SPAWN_PICKUP:
					if (null == this.stSpawnPickupNotify)
					{
						this.stSpawnPickupNotify = new CSMatchSpawnPickupNotify();
					}
					return this.stSpawnPickupNotify;
				case (long)MatchOpType.OP_STAND_UP:
					if (null == this.stStandUpNotify)
					{
						this.stStandUpNotify = new CSMatchStandUpNotify();
					}
					return this.stStandUpNotify;
				case (long)MatchOpType.OP_START_FIRE:
					if (null == this.stStartFireNotify)
					{
						this.stStartFireNotify = new CSMatchStartFireNotify();
					}
					return this.stStartFireNotify;
				case (long)MatchOpType.OP_START_MATCH:
					if (null == this.stStartMatchNotify)
					{
						this.stStartMatchNotify = new CSMatchStartMatchNotify();
					}
					return this.stStartMatchNotify;
				case (long)MatchOpType.OP_STOP_FIRE:
					if (null == this.stStopFireNotify)
					{
						this.stStopFireNotify = new CSMatchStopFireNotify();
					}
					return this.stStopFireNotify;
				case (long)MatchOpType.OP_SWITCH_COVER_STARTNOTIFY:
					if (null == this.stSwitchCoverStartNotify)
					{
						this.stSwitchCoverStartNotify = new CSMatchSwitchCoverStartNotify();
					}
					return this.stSwitchCoverStartNotify;
				case (long)MatchOpType.OP_SWITCH_COVER_WITH_POS_START:
					if (null == this.stSwitchCoverWithPosStartNotify)
					{
						this.stSwitchCoverWithPosStartNotify = new CSMatchSwitchCoverWithPosStartNotify();
					}
					return this.stSwitchCoverWithPosStartNotify;
				case (long)MatchOpType.OP_SWITCH_WEAPON:
					if (null == this.stSwitchWeaponNotify)
					{
						this.stSwitchWeaponNotify = new CSMatchSwitchWeaponNotify();
					}
					return this.stSwitchWeaponNotify;
				case (long)MatchOpType.OP_SYNC_POSITION:
					if (null == this.stSyncPositionNotify)
					{
						this.stSyncPositionNotify = new CSMatchSyncPositionNotify();
					}
					return this.stSyncPositionNotify;
				case (long)MatchOpType.OP_SYNC_SCORE:
					if (null == this.stSyncScoreNotify)
					{
						this.stSyncScoreNotify = new CSMatchSyncScoreNotify();
					}
					return this.stSyncScoreNotify;
				case (long)MatchOpType.OP_TRANSPORT:
					if (null == this.stTransportNotify)
					{
						this.stTransportNotify = new CSMatchTransportNotify();
					}
					return this.stTransportNotify;
				case (long)MatchOpType.OP_USE_SKILL_END:
					if (null == this.stUseSkillEndNotify)
					{
						this.stUseSkillEndNotify = new CSMatchUseSkillEndNotify();
					}
					return this.stUseSkillEndNotify;
				// OP_USE_SKILL, which has no separate start label, maps to stUseSkillStartNotify.
				case (long)MatchOpType.OP_USE_SKILL:
					if (null == this.stUseSkillStartNotify)
					{
						this.stUseSkillStartNotify = new CSMatchUseSkillStartNotify();
					}
					return this.stUseSkillStartNotify;
				// OP_WEAPON_STATE_CHANGE maps to stWeaponSuperModeNotify.
				case (long)MatchOpType.OP_WEAPON_STATE_CHANGE:
					if (null == this.stWeaponSuperModeNotify)
					{
						this.stWeaponSuperModeNotify = new CSMatchWeaponSuperModeNotify();
					}
					return this.stWeaponSuperModeNotify;
				// The two buff cases use the MATCH_OP_ prefix instead of OP_, but both are still
				// MatchOpType values.
				case (long)MatchOpType.MATCH_OP_ADD_BUFF:
					if (null == this.stAddBuffNotify)
					{
						this.stAddBuffNotify = new CSMatchAddBuffNotify();
					}
					return this.stAddBuffNotify;
				case (long)MatchOpType.MATCH_OP_REMOVE_BUFF:
					if (null == this.stRemoveBuffNotify)
					{
						this.stRemoveBuffNotify = new CSMatchRemoveBuffNotify();
					}
					return this.stRemoveBuffNotify;
			}
			// An unknown selector returns null, which construct, pack and unpack treat as an empty
			// body rather than an error.
			return null;
		}

		/// <summary>
		/// Runs construct only on the member for selector, creating that member first if needed. An
		/// unknown selector returns TDR_NO_ERROR and does nothing.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Writes only the selected member's bytes. The selector itself is not written here,
		/// because the enclosing message writes it before calling.
		/// </summary>
		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer is clamped to CURRVERSION when it is 0 or too large, before it is forwarded
			// to the member.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// select allocates on demand, so packing with a selector whose member was never filled
			// writes a freshly constructed member.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.pack(ref destBuf, cutVer);
			}
			// No bytes are written for an unknown selector, so CSInGameOnlookNotify's output is
			// then just its operation byte.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Mirror of pack: the selector decides which member's bytes are read next from srcBuf.
		/// </summary>
		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// An existing member is reused as the unpack target; a missing one is created first.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			// An unknown selector consumes no bytes and reports success, leaving srcBuf's position
			// unchanged.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}
