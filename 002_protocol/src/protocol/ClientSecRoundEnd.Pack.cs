/*
 * Serializes one ClientSecRoundEnd record into a TdrWriteBuf as a flat run of values whose meaning
 * on the wire comes only from their order. The requested cutVer is first clamped to CURRVERSION
 * and checked against BASEVERSION. Then 95 values are always written, one 64-bit followed by 94
 * signed 32-bit, and after them each field is written only if its own VERSION_ constant is at most
 * cutVer. Five guarded blocks write counted arrays, each count bounds-checked first, and seven
 * nested records pack themselves with the same cutVer. The buffer is passed by reference, and the
 * first failure ends the call.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public partial class ClientSecRoundEnd:tsf4g_csharp_interface
			, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Returns TDR_NO_ERROR once every field selected by cutVer is written, otherwise the first
		/// error met. Nothing written before a failure is undone here, so after an error destBuf
		/// can hold a partial record whose contents cannot be read as a complete message. Because
		/// destBuf is a ref parameter, the caller's variable reflects every write made, including
		/// those that happened before a failure.
		/// </summary>
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
		{
			// ret holds the status of the most recent write or nested pack. The first
			// unconditional write below overwrites this initial value, so it is never the value
			// the method returns.
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Zero is treated as "use the newest layout", and any value above CURRVERSION is
			// pulled down to it, so a caller cannot ask for fields newer than this class knows.
			// With CURRVERSION at, say, 40: cutVer 0 becomes 40, cutVer 55 becomes 40, and cutVer
			// 30 stays 30.
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			// This check runs after clamping, so it only rejects an explicit non-zero version
			// below BASEVERSION. It returns before any write, leaving destBuf untouched. With
			// BASEVERSION at, say, 10, cutVer 9 fails here. cutVer 10 writes the unconditional
			// fields plus any guarded field whose version is 10 or lower.
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// This is the only 64-bit value in the record, and it is the record's first field.
			// Every later position depends on it being written first, so moving it or changing its
			// width shifts the whole layout a reader expects.
			ret = destBuf.writeUInt64(tClientEndTime);
			// The same check-and-return follows every write and nested pack in the method. The
			// first status other than TDR_NO_ERROR is handed back unchanged, so no later field is
			// attempted and the caller sees exactly which error the buffer reported.
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// From here through iHitRangeDifference, 94 signed 32-bit fields are written with no
			// version guard. They form the base layout that every accepted cutVer includes, so
			// removing or reordering any of them breaks the positions of all the fields that
			// follow.
			ret = destBuf.writeInt32(iRoundEndType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// Fields are identified only by the order of these calls, not by name or tag, so a
			// reader must consume exactly the same sequence. For example, swapping the writes of
			// iRoundTimeUse and iRoundRate would exchange their values on the reading side without
			// any error.
			ret = destBuf.writeInt32(iRoundTimeUse);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundRate);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundExp);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundGold);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundMoney);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundPVPScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundCostVit);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoundCostMoney1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// iGameType is written as an ordinary value. The method never branches on it or on any
			// other stat; it branches only on cutVer and on the array counts. So every record of a
			// given cutVer has the same field set, apart from how many array entries follow each
			// count.
			ret = destBuf.writeInt32(iGameType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserATKComboMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoleDeathCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRoleReviveCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserHP);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// No relation between fields is checked before writing. iUserHP may exceed
			// iUserInitHP, and any Min may exceed its Max, without this method reporting an error.
			ret = destBuf.writeInt32(iUserInitHP);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iHPAddCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// iHPAddRateMax precedes iHPAddRateMin. The medikit and skill heal groups below follow
			// the same order, writing Count, then Max, then Min, then Total.
			ret = destBuf.writeInt32(iHPAddRateMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iHPAddRateMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iHPReduceCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iHPEndCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMedikitCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMedikitAddHPMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMedikitAddHPMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMedikitAddHPTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iSkillAddHPCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iSkillAddHPMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iSkillAddHPMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iSkillAddHPTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// The iAttackUser group writes Max, Min, Count, Total. The Count sits after the
			// extremes here, unlike the heal groups just above, where it comes first.
			ret = destBuf.writeInt32(iAttackUserMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iAttackUserMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iAttackUserCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iAttackUserTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// This group does not follow the orders used above: it writes Total, Count, Max, and
			// then iUserGodTimeMix. A reader has to mirror this exact sequence rather than assume
			// a common pattern.
			ret = destBuf.writeInt32(iUserGodTimeTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGodTimeCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGodTimeMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGodTimeMix);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// The monster values run Max, Min, Total, then three more totals and counts. The boss
			// block after it repeats that shape with one extra slot, iBossDeathTotal2.
			ret = destBuf.writeInt32(iMonsterHPMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterHPMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterHPTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterNumTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterDeathTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterATKCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iMonsterDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossHPMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossHPMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossHPTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossNumTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossDeathTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// iBossDeathTotal2 gets its own slot right after iBossDeathTotal. Both are written for
			// every accepted cutVer, even when they hold the same number.
			ret = destBuf.writeInt32(iBossDeathTotal2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossATKCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBossDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// Values go out with their sign, so a negative count or damage figure passes through
			// unchanged. In this method, only the five array counts further down are
			// range-checked.
			ret = destBuf.writeInt32(iUserGunAttackMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserNoAWPAttackMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserNoAWPAttackMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackCritMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackCritMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackCDMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackCDMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackHitCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackHitHeadCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserGunAttackHitCritCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// iUserReloadCount is followed only by iUserReloadTimeMin, with no maximum slot. The
			// values in each group are whatever this sequence writes, not a fixed
			// Count/Max/Min/Total template.
			ret = destBuf.writeInt32(iUserReloadCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserReloadTimeMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserRecoilMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iUserRecoilMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// The Grenades and Bazooka groups each write six values in the same order: Count,
			// CDMax, CDMin, DamageMax, DamageMin, DamageTotal. These base-layout slots are
			// separate from the guarded iRoundGrenade and iRoundBazooka fields written much later.
			ret = destBuf.writeInt32(iGrenadesCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGrenadesCDMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGrenadesCDMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGrenadesDamageMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGrenadesDamageMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGrenadesDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaCDMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaCDMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaDamageMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaDamageMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iBazookaDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// The three iAllFire values here are base-layout fields. The guarded
			// iAllFireCountDamage and iRoundAllFireTimeMax sit far later in the record, so related
			// values are not adjacent on the wire.
			ret = destBuf.writeInt32(iAllFireCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iAllFireCDMax);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iAllFireCDMin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// Field names never reach the wire, only positions. The spelling of the iFirendsHelp
			// fields therefore has no effect on the encoded bytes.
			ret = destBuf.writeInt32(iFirendsHelpInfo);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iFirendsHelpLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iFirendsHelpPower);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iFirendsHelpSkillDamageTotal);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// These per-direction counts are distinct slots from the guarded iLeftwardsMoveTotal
			// and iRightwardsMoveTotal later on. When cutVer admits those later fields, both sets
			// are written.
			ret = destBuf.writeInt32(iLeftMoveCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iRightMoveCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iSquatCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iFireCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGunsightMoveDIST);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			ret = destBuf.writeInt32(iGunsightRedCount);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// This is the last unconditional field. If every guarded field below is skipped, the
			// record ends here, and the method returns the success status from this write.
			ret = destBuf.writeInt32(iHitRangeDifference);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			// From here on, each field has its own VERSION_ guard and is written only when that
			// version is at most cutVer. Take VERSION_iAllFireCountDamage at, say, 12. With cutVer
			// 11 this write is skipped and the next admitted field takes its position; with cutVer
			// 12 or higher it is included. The reader must apply the same comparisons with the
			// same cutVer to stay aligned.
			if (VERSION_iAllFireCountDamage <= cutVer)
			{
				ret = destBuf.writeInt32(iAllFireCountDamage);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The guards are independent if-statements with no else. A cutVer that admits a later
			// field but not an earlier one writes only the later one, and nothing in the method
			// requires the VERSION_ constants to rise in field order.
			if (VERSION_iLanDeadCnt <= cutVer)
			{
				ret = destBuf.writeInt32(iLanDeadCnt);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iLanDamage <= cutVer)
			{
				ret = destBuf.writeInt32(iLanDamage);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iOilCanCnt <= cutVer)
			{
				ret = destBuf.writeInt32(iOilCanCnt);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iOilCanDamage <= cutVer)
			{
				ret = destBuf.writeInt32(iOilCanDamage);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iOilCanKill <= cutVer)
			{
				ret = destBuf.writeInt32(iOilCanKill);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Move speed values come in Max/Min pairs for normal, squat and fire movement, making
			// six separately guarded slots.
			if (VERSION_iNormalMoveSpeedMax <= cutVer)
			{
				ret = destBuf.writeInt32(iNormalMoveSpeedMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iNormalMoveSpeedMin <= cutVer)
			{
				ret = destBuf.writeInt32(iNormalMoveSpeedMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iSquatMoveSpeedMax <= cutVer)
			{
				ret = destBuf.writeInt32(iSquatMoveSpeedMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iSquatMoveSpeedMin <= cutVer)
			{
				ret = destBuf.writeInt32(iSquatMoveSpeedMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iFireMoveSpeedMax <= cutVer)
			{
				ret = destBuf.writeInt32(iFireMoveSpeedMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iFireMoveSpeedMin <= cutVer)
			{
				ret = destBuf.writeInt32(iFireMoveSpeedMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Four direction totals follow: forwards, backwards, leftwards, rightwards. Each has
			// its own guard and takes one 32-bit slot.
			if (VERSION_iForwardsMoveTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iForwardsMoveTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iBackwardsMoveTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iBackwardsMoveTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iLeftwardsMoveTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iLeftwardsMoveTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRightwardsMoveTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRightwardsMoveTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoleCircleTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoleCircleTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoleViewCoverEnemyTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoleViewCoverEnemyTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoleMarkEnemyTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoleMarkEnemyTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iChangeGunTimes <= cutVer)
			{
				ret = destBuf.writeInt32(iChangeGunTimes);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The main weapon and the sub weapon each get five slots in the same order: reload
			// count, attack count, attack Max, attack Min, damage total. All main-weapon slots
			// come before the sub-weapon ones.
			if (VERSION_iUserMainWeaponReloadCount <= cutVer)
			{
				ret = destBuf.writeInt32(iUserMainWeaponReloadCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserMainGunAttackCount <= cutVer)
			{
				ret = destBuf.writeInt32(iUserMainGunAttackCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserMainGunAttackMax <= cutVer)
			{
				ret = destBuf.writeInt32(iUserMainGunAttackMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserMainGunAttackMin <= cutVer)
			{
				ret = destBuf.writeInt32(iUserMainGunAttackMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserMainGunAttackDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iUserMainGunAttackDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserSubWeaponReloadCount <= cutVer)
			{
				ret = destBuf.writeInt32(iUserSubWeaponReloadCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserSubGunAttackCount <= cutVer)
			{
				ret = destBuf.writeInt32(iUserSubGunAttackCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserSubGunAttackMax <= cutVer)
			{
				ret = destBuf.writeInt32(iUserSubGunAttackMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserSubGunAttackMin <= cutVer)
			{
				ret = destBuf.writeInt32(iUserSubGunAttackMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iUserSubGunAttackDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iUserSubGunAttackDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iPauseCount is written as a plain value before the entries it counts, so a reader
			// learns how many pause entries follow before reading them. It is written even when
			// out of range, because the range checks happen only in the array guard below.
			if (VERSION_iPauseCount <= cutVer)
			{
				ret = destBuf.writeInt32(iPauseCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The pause array is variable-length on the wire. Only the first iPauseCount entries
			// are packed, with no length prefix beyond the count above and no padding for unused
			// slots.
			if (VERSION_astPauseDetail <= cutVer)
			{
				// A negative count is rejected with TDR_ERR_MINUS_REFER_VALUE. Without this check,
				// the loop would run zero times and the record would carry a count that matches no
				// entries.
				if (0 > iPauseCount)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				// 12 is the largest count accepted. iPauseCount 12 packs twelve entries. 13
				// returns TDR_ERR_REFER_SURPASS_COUNT after the count itself is already on the
				// buffer.
				if (12 < iPauseCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// The array may be longer than the count but not shorter. A 12-slot array with
				// count 4 passes; a 3-slot array with count 4 fails here instead of indexing past
				// the end in the loop. Reading Length requires astPauseDetail to be non-null.
				if (astPauseDetail.Length < iPauseCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// A count of 0 is valid and writes nothing for this array. The next field then
				// follows iPauseCount directly.
				for (int i26 = 0; i26 < iPauseCount; i26++)
				{
					// Each entry packs itself with the same cutVer, so its own guarded fields
					// follow the same cut as this record. Every element below the count must be a
					// non-null object for the call to succeed.
					ret = astPauseDetail[i26].pack(ref destBuf, cutVer);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}

				}
			}

			// iUserKillCount comes right after the pause array. When the pause count is nonzero,
			// its position depends on how much each packed entry wrote, so fields after an array
			// cannot be found at a fixed offset.
			if (VERSION_iUserKillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iUserKillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The light bullet group writes a use count, then cast time Max, Min and Total, each
			// with its own guard.
			if (VERSION_iLightBulletUseCount <= cutVer)
			{
				ret = destBuf.writeInt32(iLightBulletUseCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iLightBulletCastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iLightBulletCastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iLightBulletCastTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iLightBulletCastTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iLightBulletCastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iLightBulletCastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Like iPauseCount, this count is written before any of its checks run. A bad value
			// can therefore already be on the buffer when the array guard returns an error.
			if (VERSION_iLevelDropItemCount <= cutVer)
			{
				ret = destBuf.writeInt32(iLevelDropItemCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_astLevelDropItemDetail <= cutVer)
			{
				if (0 > iLevelDropItemCount)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				// The drop item array accepts at most 6 entries. Count 6 writes six nested
				// records; count 7 returns TDR_ERR_REFER_SURPASS_COUNT.
				if (6 < iLevelDropItemCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// A backing array shorter than iLevelDropItemCount returns
				// TDR_ERR_VAR_ARRAY_CONFLICT. This check also requires astLevelDropItemDetail to
				// be non-null.
				if (astLevelDropItemDetail.Length < iLevelDropItemCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// The loop bound is the count, not the array length. Slots at or beyond the count
				// are never serialized, whatever they hold.
				for (int j27 = 0; j27 < iLevelDropItemCount; j27++)
				{
					ret = astLevelDropItemDetail[j27].pack(ref destBuf, cutVer);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}

				}
			}

			// Three reload bullet maximums follow, for the role, the car gun and the car rocket.
			// Each is a separate guarded slot.
			if (VERSION_iRoundRoleReloadBulletMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRoleReloadBulletMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunReloadBulletMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunReloadBulletMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketReloadBulletMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketReloadBulletMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The car gun and car rocket values alternate pairwise: gun then rocket for reload
			// count, reload time minimum, attack count and attack CD minimum. After that comes a
			// whole gun block and then a whole rocket block for damage Max, Min, Total.
			if (VERSION_iRoundCarGunReloadCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunReloadCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketReloadCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketReloadCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunReloadTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunReloadTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketReloadTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketReloadTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunAttackCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunAttackCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketAttackCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketAttackCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunAttackCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunAttackCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketAttackCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketAttackCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarGunDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarGunDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarRocketDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarRocketDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// This count leads the invincible detail array below and is written before that
			// array's checks.
			if (VERSION_iRoundInvincibleCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundInvincibleCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_astRoundInvincibleDetail <= cutVer)
			{
				if (0 > iRoundInvincibleCount)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				// The invincible detail array accepts at most 10 entries. Count 10 packs ten
				// records; 11 returns TDR_ERR_REFER_SURPASS_COUNT with the count already written.
				if (10 < iRoundInvincibleCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astRoundInvincibleDetail.Length < iRoundInvincibleCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Entries 0 up to iRoundInvincibleCount minus one are packed in index order. The
				// reader receives them in that same order.
				for (int k28 = 0; k28 < iRoundInvincibleCount; k28++)
				{
					ret = astRoundInvincibleDetail[k28].pack(ref destBuf, cutVer);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}

				}
			}

			// iRoundMapID sits between two counted arrays. Its byte position varies from record to
			// record with the invincible entry count, so a reader must parse those entries first.
			if (VERSION_iRoundMapID <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMapID);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMonsterTypeCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMonsterTypeCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_astRoundMonsterDetail <= cutVer)
			{
				if (0 > iRoundMonsterTypeCount)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				// The monster detail array has the largest cap of the nested arrays, 16 entries.
				// Count 16 passes; 17 returns TDR_ERR_REFER_SURPASS_COUNT.
				if (16 < iRoundMonsterTypeCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astRoundMonsterDetail.Length < iRoundMonsterTypeCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				for (int l29 = 0; l29 < iRoundMonsterTypeCount; l29++)
				{
					// A failure inside a nested monster entry is returned as-is. Entries already
					// packed, and any partial bytes of the failing one, stay on the buffer.
					ret = astRoundMonsterDetail[l29].pack(ref destBuf, cutVer);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}

				}
			}

			// Mercenaries 1, 2 and 3 each write Count, Max, Total in that order, nine slots in
			// all. None of them has a Min slot.
			if (VERSION_iRoundMercenary1AtkCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary1AtkCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary1AtkMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary1AtkMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary1AtkTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary1AtkTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary2AtkCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary2AtkCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary2AtkMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary2AtkMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary2AtkTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary2AtkTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary3AtkCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary3AtkCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary3AtkMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary3AtkMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenary3AtkTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenary3AtkTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The blade skill group writes Count, DamageMax, DamageMin, DamageTotal and then
			// CDMin, five guarded slots.
			if (VERSION_iRoundMercenaryBladeSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryBladeSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryBladeSkillDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryBladeSkillDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryBladeSkillDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryBladeSkillDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryBladeSkillDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryBladeSkillDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryBladeSkillCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryBladeSkillCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Main and sub weapon stars are two independent slots. The method does not check them
			// against the weapon type fields written later.
			if (VERSION_iRoundMainWeaponStar <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMainWeaponStar);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundSubWeaponStar <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundSubWeaponStar);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The PVP hit range Max and Min are written as given, with no check that Max is at
			// least Min.
			if (VERSION_iPVPHitRangeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iPVPHitRangeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iPVPHitRangeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iPVPHitRangeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCarHP <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCarHP);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The robot skill group spans ten slots: Count, CountMax, CDMin, cast time
			// Max/Min/Total, attack damage Max/Total, and absorb damage Max/Total.
			if (VERSION_iRoundMercenaryRobotSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotSkillCountMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCountMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotSkillCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotSkillCastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotSkillCastTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCastTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotSkillCastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotSkillCastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotAtkDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotAtkDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotAtkDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotAtkDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotAbsorbDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotAbsorbDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryRobotAbsorbDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryRobotAbsorbDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Barrett group writes fire count, crit count and crit percent maximum. A percent
			// is carried as a plain 32-bit integer like every other stat.
			if (VERSION_iRoundGunBarrettFireCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunBarrettFireCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunBarrettCritCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunBarrettCritCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunBarrettCritPercentMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunBarrettCritPercentMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunSCARHSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunSCARHSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunSCARHSkillCastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunSCARHSkillCastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Dragon skill group writes Count, then damage Max/Min/Total, then added HP
			// Max/Min/Total, seven slots in all.
			if (VERSION_iRoundGunDragonSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillAddHPMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillAddHPMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillAddHPMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillAddHPMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunDragonSkillAddHPTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunDragonSkillAddHPTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The main and sub gun type values are written as raw integers. The method does not
			// validate them against any list of types.
			if (VERSION_iRoundMainGunType <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMainGunType);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundSubGunType <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundSubGunType);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGunPillMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGunPillMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// A jump count is followed by the per-axis distance maximums for X, Y and Z, in that
			// order.
			if (VERSION_iRoundJumpCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundJumpCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundJumpXDistanceMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundJumpXDistanceMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundJumpYDistanceMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundJumpYDistanceMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundJumpZDistanceMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundJumpZDistanceMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAllFireTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAllFireTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Shots per second are written for the main and then the sub weapon, then damage per
			// second in the same main-then-sub order.
			if (VERSION_iRoundMainWeaponShotSecond <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMainWeaponShotSecond);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundSubWeaponShotSecond <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundSubWeaponShotSecond);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMainWeaponDamageSecond <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMainWeaponDamageSecond);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundSubWeaponDamageSecond <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundSubWeaponDamageSecond);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// A guarded nested record is written whole or not at all. It has no count, packs
			// itself with the same cutVer, and must be non-null when its guard passes.
			if (VERSION_stRoundMercenaryAttr1 <= cutVer)
			{
				ret = stRoundMercenaryAttr1.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			// An error from a nested pack is passed back unchanged. Whatever part of that nested
			// record was already written stays on the buffer.
			if (VERSION_stRoundMercenaryAttr2 <= cutVer)
			{
				ret = stRoundMercenaryAttr2.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			if (VERSION_stRoundMercenaryAttr3 <= cutVer)
			{
				ret = stRoundMercenaryAttr3.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			// This is the fourth of four consecutive nested records. They take positions in order
			// 1 to 4 when their guards admit them.
			if (VERSION_stRoundMercenaryAttr4 <= cutVer)
			{
				ret = stRoundMercenaryAttr4.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			// Challenge mode scores come as Max/Min for normal score, then Max/Min for boss score.
			if (VERSION_iRoundChallengeModeScoreMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeScoreMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeScoreMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeScoreMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeBossScoreMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeBossScoreMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeBossScoreMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeBossScoreMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The hammer group has eight slots, from the damage percent maximum through the cast
			// maximum. Each slot is separately guarded.
			if (VERSION_iRoundHammerDamagePercentMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerDamagePercentMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerDamageSkillMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerDamageSkillMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerDamageTargetMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerDamageTargetMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerExplosionRangeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerExplosionRangeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerExplosionDamageCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerExplosionDamageCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHammerCastMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHammerCastMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGoldenAKAddAtr <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGoldenAKAddAtr);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Helmet and cuirass each write an ID followed by an attribute value. Each ID precedes
			// the value it pairs with.
			if (VERSION_iRoundHelmetID <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHelmetID);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundHelmetAttr <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundHelmetAttr);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCuirassID <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCuirassID);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundCuirassAttr <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundCuirassAttr);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundModeRoleReviveTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundModeRoleReviveTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Actual level Max/Min are written first for monsters and then for bosses. After them
			// come the monster and boss move distance totals at 2019.
			if (VERSION_iRoundMonsterActualLevelMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMonsterActualLevelMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMonsterActualLevelMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMonsterActualLevelMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBossActualLevelMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBossActualLevelMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBossActualLevelMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBossActualLevelMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMonsterMoveDistanceTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMonsterMoveDistanceTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBossMoveDistanceTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBossMoveDistanceTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The challenge mode jump group writes four values: the actual jump level maximum,
			// item, score and score multiple.
			if (VERSION_iRoundChallengeModeActualJumpLevelMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeActualJumpLevelMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeJumpItem <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeJumpItem);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeJumpScore <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeJumpScore);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeJumpScoreMultiple <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeJumpScoreMultiple);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The add-clip buff group has seven slots: a count, time Max/Min/Total, and shot
			// Max/Min/Total.
			if (VERSION_iRoundAddClipBuffCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffShotMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffShotMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffShotMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffShotMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddClipBuffShotTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddClipBuffShotTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// These three get-hit values stand apart from iRoundInvincibleCount and its array
			// earlier. They are plain 32-bit slots, not counts of anything that follows.
			if (VERSION_iRoundInvincibleBuffGethitMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundInvincibleBuffGethitMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundInvincibleBuffGethitMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundInvincibleBuffGethitMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundInvincibleBuffGethitTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundInvincibleBuffGethitTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The add-attack buff group writes Count, time Max/Min/Total and then a plain Max,
			// five slots.
			if (VERSION_iRoundAddAtkBuffCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddAtkBuffCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddAtkBuffTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddAtkBuffTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddAtkBuffTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddAtkBuffTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddAtkBuffTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddAtkBuffTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddAtkBuffMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddAtkBuffMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMonsterShotBunkerCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMonsterShotBunkerCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The UAV group writes nine slots here: count, time Max/Min/Total, attack count
			// Max/Min/Total, and CD Max/Min. The UAV damage values come later, after the FireMan
			// group and the challenge level ID.
			if (VERSION_iRoundUAVCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVAtkCountMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtkCountMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVAtkCountMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtkCountMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVAtkCountTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtkCountTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVCDMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVCDMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The FireMan group has eight slots, ending with the skill radius maximum.
			if (VERSION_iRoundMercenaryFireManSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManSkillCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManSkillCastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillCastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManSkillCastTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillCastTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManSkillCastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillCastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManAtkDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManAtkDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManAtkDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManAtkDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFireManSkillRadiusMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFireManSkillRadiusMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundChallengeModeLevelID <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundChallengeModeLevelID);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVAtkDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtkDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iRoundUAVAtDamagekMin fills the slot between the UAV damage Max and Total, whatever
			// its name.
			if (VERSION_iRoundUAVAtDamagekMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtDamagekMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundUAVAtkDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundUAVAtkDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// These three nested records are separate fields from stRoundMercenaryAttr1 to 4
			// above. When both sets' guards pass, all seven are written, at their own positions.
			if (VERSION_stRoundMercenary1Attr <= cutVer)
			{
				ret = stRoundMercenary1Attr.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			if (VERSION_stRoundMercenary2Attr <= cutVer)
			{
				ret = stRoundMercenary2Attr.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			if (VERSION_stRoundMercenary3Attr <= cutVer)
			{
				ret = stRoundMercenary3Attr.pack( ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

			}

			// This count leads the play speed byte array and, like the other counts, is written
			// before its own range checks.
			if (VERSION_iRoundPlaySpeedCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundPlaySpeedCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_szRoundPlaySpeeds <= cutVer)
			{
				if (0 > iRoundPlaySpeedCount)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				// At most 20 play speed values are accepted. Count 5 writes five single-byte
				// values after the 32-bit count; count 21 returns TDR_ERR_REFER_SURPASS_COUNT.
				if (20 < iRoundPlaySpeedCount)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// szRoundPlaySpeeds must be non-null and at least as long as the count. A longer
				// array is fine, because the bytes beyond the count are not sent.
				if (szRoundPlaySpeeds.Length < iRoundPlaySpeedCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				for (int m30 = 0; m30 < iRoundPlaySpeedCount; m30++)
				{
					// Unlike the other arrays, these elements are written directly as unsigned
					// 8-bit values rather than through a nested pack. Each entry is therefore one
					// byte-sized write.
					ret = destBuf.writeUInt8(szRoundPlaySpeeds[m30]);
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}

				}
			}

			// The treasure box group writes two counts followed by HP Max and Min.
			if (VERSION_iRoundTreasureBoxCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundTreasureBoxCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundTreasureBoxGetCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundTreasureBoxGetCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundTreasureBoxHPMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundTreasureBoxHPMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundTreasureBoxHPMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundTreasureBoxHPMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The add-HP buff group writes a get count and then Max, Min and Total.
			if (VERSION_iRoundAddHpBuffGetCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddHpBuffGetCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddHpBuffMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddHpBuffMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddHpBuffMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddHpBuffMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddHpBuffTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddHpBuffTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The add-defence buff group has six slots: get count, value Max/Min, and time
			// Max/Min/Total.
			if (VERSION_iRoundAddDefBuffGetCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffGetCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddDefBuffMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddDefBuffMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddDefBuffTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddDefBuffTimeMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffTimeMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundAddDefBuffTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundAddDefBuffTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Grenade and bazooka each get a percent slot followed by a damage slot. These are
			// guarded fields separate from the base-layout Grenades and Bazooka groups.
			if (VERSION_iRoundGrenadesDamagePer <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadesDamagePer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGrenadesDamage <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadesDamage);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBazookaDamagePer <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBazookaDamagePer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBazookaDamage <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBazookaDamage);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Fox skill group writes eight slots: Count, CDMin, damage Max/Min/Total and HP
			// Max/Min/Total.
			if (VERSION_iRoundMercenaryFoxSkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillHPMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillHPMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillHPMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillHPMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryFoxSkillHPTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryFoxSkillHPTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Mfour grenade group writes Count, CDMin, DamageMax and DamageTotal, with no Min
			// slot.
			if (VERSION_iRoundMfourGrenadeCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMfourGrenadeCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMfourGrenadeCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMfourGrenadeCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMfourGrenadeDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMfourGrenadeDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMfourGrenadeDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMfourGrenadeDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRosefinchCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRosefinchCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRosefinchDamagePerMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRosefinchDamagePerMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iRoundSpecialGameType is a guarded slot distinct from the base-layout iGameType.
			// Both are written when cutVer admits this one.
			if (VERSION_iRoundSpecialGameType <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundSpecialGameType);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The inaccuracy maximums are written for the main weapon and then the sub weapon.
			if (VERSION_iMainWeaponInaccuracyMax <= cutVer)
			{
				ret = destBuf.writeInt32(iMainWeaponInaccuracyMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iSubWeaponInaccuracyMax <= cutVer)
			{
				ret = destBuf.writeInt32(iSubWeaponInaccuracyMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The expedition mode values are an entry count, a level ID and a hostage death count,
			// in that order.
			if (VERSION_iRoundExpeditionModeEnterCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundExpeditionModeEnterCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundExpeditionModeLevelID <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundExpeditionModeLevelID);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundExpeditionModeHostageDieCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundExpeditionModeHostageDieCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Monkey skill group writes Count, CDMin and damage Max/Min/Total.
			if (VERSION_iRoundMercenaryMonkeySkillCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryMonkeySkillCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryMonkeySkillCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryMonkeySkillCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryMonkeySkillDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryMonkeySkillDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryMonkeySkillDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryMonkeySkillDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundMercenaryMonkeySkillDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundMercenaryMonkeySkillDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The iRoundGrenade fields here occupy different positions from iGrenades in the base
			// block and from iRoundGrenadesDamage above. Each is its own slot.
			if (VERSION_iRoundGrenadeCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadeCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGrenadeCDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadeCDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGrenadeDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadeDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundGrenadeDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundGrenadeDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// QBZ97 and Barret95 each write five slots ending with CDMin. The RPK27 group that
			// follows writes only four and has no CD slot.
			if (VERSION_iRoundQBZ97AddDamCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundQBZ97AddDamCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundQBZ97AddDamPerMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundQBZ97AddDamPerMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundQBZ97CastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundQBZ97CastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundQBZ97CastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundQBZ97CastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundQBZ97CDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundQBZ97CDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBarret95AddATKCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBarret95AddATKCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBarret95AddDamPerMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBarret95AddDamPerMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBarret95CastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBarret95CastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBarret95CastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBarret95CastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundBarret95CDMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundBarret95CDMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRPK27AddATKCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRPK27AddATKCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRPK27AddDamPerMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRPK27AddDamPerMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRPK27CastTimeMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRPK27CastTimeMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundRPK27CastTimeTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundRPK27CastTimeTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The Falcon burst arrow values run: a total count, four numbered counts, four
			// numbered time minimums, then a radius maximum. Each numbered field is its own
			// guarded slot.
			if (VERSION_iRoundFalconBurstArrowCount <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowCount);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowCount1 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowCount1);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowCount2 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowCount2);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowCount3 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowCount3);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowCount4 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowCount4);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowTimeMin1 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowTimeMin1);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowTimeMin2 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowTimeMin2);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowTimeMin3 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowTimeMin3);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowTimeMin4 <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowTimeMin4);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconBurstArrowRadiusMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconBurstArrowRadiusMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Falcon damage Max, Min and Total precede the target maximum, which closes the
			// record.
			if (VERSION_iRoundFalconDamageMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconDamageMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconDamageMin <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconDamageMin);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			if (VERSION_iRoundFalconDamageTotal <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconDamageTotal);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iRoundFalconDamageTargetMax is the last field the method can write. For the newest
			// layout, the record ends after it.
			if (VERSION_iRoundFalconDamageTargetMax <= cutVer)
			{
				ret = destBuf.writeInt32(iRoundFalconDamageTargetMax);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Every failure has already returned, so this is TDR_NO_ERROR: the status of whichever
			// write or nested pack ran last.
			return ret;
		}

	}
}
