/*
 * Reads one ClientSecRoundEnd message from a TDR read buffer into this object's fields, in a fixed
 * order that must match the order the pack side writes. The caller's cutVer is first clamped to
 * the range the class supports. Next comes a fixed block of one UInt64 and 94 Int32 values, read
 * for every version. After that, each field is read only when its own VERSION_ constant is at or
 * below cutVer; otherwise it is set to zero or reset. Counts read earlier size the arrays that
 * follow them and are range-checked first, and the byte-array overload wraps a raw buffer,
 * delegates here and reports the bytes consumed.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public partial class ClientSecRoundEnd : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Reads every field in place from srcBuf's current position. The stream carries no per-field
    /// tags or lengths, so where each value sits is fixed only by the order of the reads below and
    /// by which version gates pass. The first read that returns anything other than TDR_NO_ERROR
    /// ends the method with that status. After such a failure, the fields read before it hold new
    /// values, while every later field still holds what it held before the call.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Starts as success and is overwritten by every read, so at any point it carries the
        // status of the latest read; a gated-out field does not touch it.
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Normalises the caller's version: 0 is replaced by CURRVERSION, and so is any value above
        // it. Passing CURRVERSION + 5 therefore reads exactly the same fields as passing
        // CURRVERSION. A value already inside the supported range is used unchanged by every gate
        // below.
        if(cutVer == 0 || CURRVERSION<cutVer)
        {
            // cutVer is a by-value parameter, so the clamp changes only this call's copy, and the
            // nested unpack calls below receive the clamped value.
            cutVer = CURRVERSION;
        }
        // Checked after the clamp, so a cutVer of 0 can fail here only if BASEVERSION is above
        // CURRVERSION. A nonzero value below BASEVERSION is refused before any byte is read,
        // leaving srcBuf's position and every field as they were.
        if( BASEVERSION > cutVer)
        {
           return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

       // tClientEndTime is the only 64-bit value in the message. It and the 94 Int32 reads that
       // follow, through iHitRangeDifference, happen for every accepted cutVer. Together they form
       // a fixed prefix of 8 + 94 × 4 = 384 bytes when each Int32 occupies four bytes in the
       // stream.
       ret = srcBuf.readUInt64(ref tClientEndTime);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // Each read writes its value straight into the field through ref and hands back a status.
       // The check after it is what stops the method at the first failure instead of attempting
       // later reads after a failed one.
       ret = srcBuf.readInt32(ref iRoundEndType);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundTimeUse);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundRate);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundExp);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundGold);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundMoney);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundPVPScore);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundCostVit);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoundCostMoney1);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGameType);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserATKComboMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoleDeathCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRoleReviveCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserHP);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserInitHP);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iHPAddCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iHPAddRateMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iHPAddRateMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iHPReduceCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iHPEndCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // Neighbouring fields here all share the Int32 type, so swapping two of these reads would
       // still succeed at run time; each value would just land in the other field. Keeping this
       // order identical to the pack method is the only thing that ties a value to its field.
       ret = srcBuf.readInt32(ref iMedikitCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMedikitAddHPMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMedikitAddHPMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMedikitAddHPTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iSkillAddHPCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iSkillAddHPMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iSkillAddHPMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iSkillAddHPTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAttackUserMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAttackUserMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAttackUserCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAttackUserTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGodTimeTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGodTimeCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGodTimeMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGodTimeMix);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // The Max, Min and Total fields are stored exactly as read. This method does no arithmetic
       // on them and does not check that a Max is at least its Min, so such relations are left to
       // whatever consumes the object.
       ret = srcBuf.readInt32(ref iMonsterHPMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterHPMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterHPTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterNumTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterDeathTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterATKCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iMonsterDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossHPMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossHPMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossHPTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossNumTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossDeathTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossDeathTotal2);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossATKCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBossDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // Offsets in the fixed prefix can be worked out by counting reads. iUserGunAttackMax is the
       // 52nd Int32 after tClientEndTime, so with four-byte integers it starts at byte 8 + 51 × 4
       // = 212 of the message.
       ret = srcBuf.readInt32(ref iUserGunAttackMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserNoAWPAttackMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserNoAWPAttackMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackCritMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackCritMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackCDMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackCDMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackHitCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackHitHeadCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserGunAttackHitCritCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserReloadCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserReloadTimeMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserRecoilMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iUserRecoilMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // Nothing checks up front that the buffer holds the whole fixed prefix; each read reports
       // its own status. A failure at this read leaves the UInt64 and the 68 Int32 values before
       // it already stored in their fields.
       ret = srcBuf.readInt32(ref iGrenadesCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGrenadesCDMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGrenadesCDMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGrenadesDamageMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGrenadesDamageMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGrenadesDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaCDMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaCDMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaDamageMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaDamageMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iBazookaDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAllFireCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAllFireCDMax);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iAllFireCDMin);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iFirendsHelpInfo);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iFirendsHelpLevel);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iFirendsHelpPower);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iFirendsHelpSkillDamageTotal);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iLeftMoveCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iRightMoveCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iSquatCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iFireCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGunsightMoveDIST);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       ret = srcBuf.readInt32(ref iGunsightRedCount);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // iHitRangeDifference is the 94th and last unconditional Int32, ending at byte 384 with
       // four-byte integers. Every value after it depends on cutVer, so the message length from
       // here on varies with the version being read.
       ret = srcBuf.readInt32(ref iHitRangeDifference);
       if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
       {
       	    return ret;
       }
       // Each field from here sits behind its own VERSION_ constant. When that constant is at or
       // below the clamped cutVer, the value is in the stream and is read; otherwise no bytes are
       // consumed, and the next present field starts where this one would have been. The
       // comparison is inclusive, so a field whose constant equals cutVer is read.
       if (VERSION_iAllFireCountDamage <= cutVer)
       {
		   // The read happens only in this branch, so the buffer position moves forward by one
		   // Int32 only when the field is present.
		   ret = srcBuf.readInt32(ref iAllFireCountDamage);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        // Setting 0 here, instead of skipping the assignment, stops a value left by an earlier
	        // unpack of a newer message into the same object from surviving a later, older one.
	        iAllFireCountDamage = 0;       	
		}

       // Each gate is tested independently of the others. Nothing in this method requires the
       // VERSION_ constants to rise in field order; it reads, in the order written, whichever
       // fields pass.
       if (VERSION_iLanDeadCnt <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLanDeadCnt);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLanDeadCnt = 0;       	
		}

       if (VERSION_iLanDamage <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLanDamage);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLanDamage = 0;       	
		}

       // The three iOilCan fields each have their own gate, so a cutVer that passes only some of
       // them reads just those and leaves the rest at 0.
       if (VERSION_iOilCanCnt <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iOilCanCnt);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iOilCanCnt = 0;       	
		}

       if (VERSION_iOilCanDamage <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iOilCanDamage);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iOilCanDamage = 0;       	
		}

       if (VERSION_iOilCanKill <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iOilCanKill);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iOilCanKill = 0;       	
		}

       // The speed Max and Min values are taken as plain Int32 like all the others. No scaling,
       // unit change or clamping is applied here, so they reach the fields exactly as packed.
       if (VERSION_iNormalMoveSpeedMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iNormalMoveSpeedMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iNormalMoveSpeedMax = 0;       	
		}

       if (VERSION_iNormalMoveSpeedMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iNormalMoveSpeedMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iNormalMoveSpeedMin = 0;       	
		}

       if (VERSION_iSquatMoveSpeedMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iSquatMoveSpeedMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iSquatMoveSpeedMax = 0;       	
		}

       if (VERSION_iSquatMoveSpeedMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iSquatMoveSpeedMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iSquatMoveSpeedMin = 0;       	
		}

       if (VERSION_iFireMoveSpeedMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iFireMoveSpeedMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iFireMoveSpeedMax = 0;       	
		}

       if (VERSION_iFireMoveSpeedMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iFireMoveSpeedMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iFireMoveSpeedMin = 0;       	
		}

       // Because the stream has no field markers, the byte offset of this and every later field
       // depends on how many gates above it passed. The same field can start at different offsets
       // for two different cutVer values.
       if (VERSION_iForwardsMoveTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iForwardsMoveTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iForwardsMoveTotal = 0;       	
		}

       if (VERSION_iBackwardsMoveTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iBackwardsMoveTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iBackwardsMoveTotal = 0;       	
		}

       if (VERSION_iLeftwardsMoveTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLeftwardsMoveTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLeftwardsMoveTotal = 0;       	
		}

       if (VERSION_iRightwardsMoveTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRightwardsMoveTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRightwardsMoveTotal = 0;       	
		}

       // With every gate passing, each gated Int32 such as this one adds four bytes after the
       // 384-byte prefix; each one that is gated out adds nothing and becomes 0.
       if (VERSION_iRoleCircleTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoleCircleTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoleCircleTotal = 0;       	
		}

       if (VERSION_iRoleViewCoverEnemyTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoleViewCoverEnemyTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoleViewCoverEnemyTotal = 0;       	
		}

       if (VERSION_iRoleMarkEnemyTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoleMarkEnemyTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoleMarkEnemyTotal = 0;       	
		}

       if (VERSION_iChangeGunTimes <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iChangeGunTimes);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iChangeGunTimes = 0;       	
		}

       // Main and sub weapon statistics come as two parallel runs of five fields each, main first.
       // Their relative order matters because both runs hold the same kinds of value, so a swap
       // would go unnoticed at run time.
       if (VERSION_iUserMainWeaponReloadCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserMainWeaponReloadCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserMainWeaponReloadCount = 0;       	
		}

       if (VERSION_iUserMainGunAttackCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserMainGunAttackCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserMainGunAttackCount = 0;       	
		}

       if (VERSION_iUserMainGunAttackMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserMainGunAttackMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserMainGunAttackMax = 0;       	
		}

       if (VERSION_iUserMainGunAttackMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserMainGunAttackMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserMainGunAttackMin = 0;       	
		}

       if (VERSION_iUserMainGunAttackDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserMainGunAttackDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserMainGunAttackDamageTotal = 0;       	
		}

       if (VERSION_iUserSubWeaponReloadCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserSubWeaponReloadCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserSubWeaponReloadCount = 0;       	
		}

       if (VERSION_iUserSubGunAttackCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserSubGunAttackCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserSubGunAttackCount = 0;       	
		}

       if (VERSION_iUserSubGunAttackMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserSubGunAttackMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserSubGunAttackMax = 0;       	
		}

       if (VERSION_iUserSubGunAttackMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserSubGunAttackMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserSubGunAttackMin = 0;       	
		}

       if (VERSION_iUserSubGunAttackDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserSubGunAttackDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserSubGunAttackDamageTotal = 0;       	
		}

       // iPauseCount must be read before astPauseDetail because it sizes that array. When its own
       // gate fails it becomes 0, and a passing array gate then produces an empty array with
       // nothing read.
       if (VERSION_iPauseCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iPauseCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iPauseCount = 0;       	
		}

       // The count is a signed Int32 taken from the stream, so it is range-checked before use.
       // Below 0 gives TDR_ERR_MINUS_REFER_VALUE, and above 12 gives TDR_ERR_REFER_SURPASS_COUNT.
       if (VERSION_astPauseDetail <= cutVer)
       {
           if(0 > iPauseCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           // A count of 13 fails here before any allocation or further read, so a large count from
           // the stream cannot cause a large array to be created.
           if(12 < iPauseCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           // A new array replaces the previous one on every call, so its length always matches the
           // count just read; a count of 3 yields three fresh CSPauseDetail objects.
           astPauseDetail = new CSPauseDetail[iPauseCount];
           // Elements are all created first and filled in a second loop. If filling one fails, the
           // method returns with the array already assigned, the earlier elements filled and the
           // later ones still new and unfilled.
           for (int i0 = 0; i0 < iPauseCount; ++ i0)
           {
               astPauseDetail[i0] = new CSPauseDetail();
           }
           for (int i0 = 0; i0 < iPauseCount; ++ i0)
           {
              // Each element reads its own bytes from the same srcBuf, starting straight after the
              // previous element's bytes. It is passed the clamped cutVer, so any versioning
              // inside CSPauseDetail follows the same version as this method.
              ret = astPauseDetail[i0].unpack(ref srcBuf, cutVer);
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
	    }else{
           // The same bounds apply when the array itself is not in the stream, so an out-of-range
           // iPauseCount read earlier is still rejected with the same two errors.
           if(0 > iPauseCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           if(12 < iPauseCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           for (int i0 = 0; i0 < iPauseCount; ++ i0)
           {
              ret = astPauseDetail[i0].construct();
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
		}

       // iUserKillCount follows the pause detail array, so its position depends on iPauseCount and
       // on how many bytes each CSPauseDetail consumed.
       if (VERSION_iUserKillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iUserKillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iUserKillCount = 0;       	
		}

       // The light bullet values are four separately gated fields: a use count, then Max, Min and
       // Total cast times. None of them is derived from the others here.
       if (VERSION_iLightBulletUseCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLightBulletUseCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLightBulletUseCount = 0;       	
		}

       if (VERSION_iLightBulletCastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLightBulletCastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLightBulletCastTimeMax = 0;       	
		}

       if (VERSION_iLightBulletCastTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLightBulletCastTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLightBulletCastTimeMin = 0;       	
		}

       if (VERSION_iLightBulletCastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLightBulletCastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLightBulletCastTimeTotal = 0;       	
		}

       // iLevelDropItemCount sizes astLevelDropItemDetail and must stay directly ahead of it. If
       // its gate fails it is 0, so a passing array gate gives an empty PropItem array.
       if (VERSION_iLevelDropItemCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iLevelDropItemCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iLevelDropItemCount = 0;       	
		}

       if (VERSION_astLevelDropItemDetail <= cutVer)
       {
           if(0 > iLevelDropItemCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           // The drop item array allows at most 6 elements. A count of 7 returns
           // TDR_ERR_REFER_SURPASS_COUNT and a negative count returns TDR_ERR_MINUS_REFER_VALUE,
           // each before allocation.
           if(6 < iLevelDropItemCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           // Replaced on each call with exactly iLevelDropItemCount new PropItem objects; a count
           // of 2 gives a two-element array, and a count of 0 gives an empty array, not null.
           astLevelDropItemDetail = new PropItem[iLevelDropItemCount];
           for (int i0 = 0; i0 < iLevelDropItemCount; ++ i0)
           {
               astLevelDropItemDetail[i0] = new PropItem();
           }
           for (int i0 = 0; i0 < iLevelDropItemCount; ++ i0)
           {
              // PropItem elements unpack themselves in index order with the clamped cutVer, so
              // element 1's bytes start right after element 0's. The first failure returns and
              // leaves the later elements unfilled.
              ret = astLevelDropItemDetail[i0].unpack(ref srcBuf, cutVer);
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
	    }else{
           // When the array is gated out, the count is still held to the range 0 through 6.
           if(0 > iLevelDropItemCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           if(6 < iLevelDropItemCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           for (int i0 = 0; i0 < iLevelDropItemCount; ++ i0)
           {
              ret = astLevelDropItemDetail[i0].construct();
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
		}

       if (VERSION_iRoundRoleReloadBulletMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRoleReloadBulletMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRoleReloadBulletMax = 0;       	
		}

       // The car gun and car rocket values alternate in pairs, gun before rocket, for reload
       // bullet max, reload count, reload time min, attack count and attack CD min. After that the
       // run switches to three gun damage values followed by three rocket damage values.
       if (VERSION_iRoundCarGunReloadBulletMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunReloadBulletMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunReloadBulletMax = 0;       	
		}

       if (VERSION_iRoundCarRocketReloadBulletMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketReloadBulletMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketReloadBulletMax = 0;       	
		}

       if (VERSION_iRoundCarGunReloadCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunReloadCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunReloadCount = 0;       	
		}

       if (VERSION_iRoundCarRocketReloadCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketReloadCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketReloadCount = 0;       	
		}

       if (VERSION_iRoundCarGunReloadTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunReloadTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunReloadTimeMin = 0;       	
		}

       if (VERSION_iRoundCarRocketReloadTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketReloadTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketReloadTimeMin = 0;       	
		}

       if (VERSION_iRoundCarGunAttackCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunAttackCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunAttackCount = 0;       	
		}

       if (VERSION_iRoundCarRocketAttackCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketAttackCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketAttackCount = 0;       	
		}

       if (VERSION_iRoundCarGunAttackCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunAttackCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunAttackCDMin = 0;       	
		}

       if (VERSION_iRoundCarRocketAttackCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketAttackCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketAttackCDMin = 0;       	
		}

       if (VERSION_iRoundCarGunDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunDamageMax = 0;       	
		}

       if (VERSION_iRoundCarGunDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunDamageMin = 0;       	
		}

       if (VERSION_iRoundCarGunDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarGunDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarGunDamageTotal = 0;       	
		}

       if (VERSION_iRoundCarRocketDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketDamageMax = 0;       	
		}

       if (VERSION_iRoundCarRocketDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketDamageMin = 0;       	
		}

       if (VERSION_iRoundCarRocketDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarRocketDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarRocketDamageTotal = 0;       	
		}

       // iRoundInvincibleCount is the size of astRoundInvincibleDetail, which is read just after
       // it; when gated out, it is 0.
       if (VERSION_iRoundInvincibleCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundInvincibleCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundInvincibleCount = 0;       	
		}

       if (VERSION_astRoundInvincibleDetail <= cutVer)
       {
           if(0 > iRoundInvincibleCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           // At most 10 CSInvincibleData entries are accepted; a count of 11 returns
           // TDR_ERR_REFER_SURPASS_COUNT before anything is allocated.
           if(10 < iRoundInvincibleCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           // Each call builds a new array of exactly iRoundInvincibleCount elements before any of
           // them is read, so the length is settled even if a later element fails.
           astRoundInvincibleDetail = new CSInvincibleData[iRoundInvincibleCount];
           for (int i0 = 0; i0 < iRoundInvincibleCount; ++ i0)
           {
               astRoundInvincibleDetail[i0] = new CSInvincibleData();
           }
           for (int i0 = 0; i0 < iRoundInvincibleCount; ++ i0)
           {
              // Element reads go through CSInvincibleData's own unpack with the clamped cutVer;
              // the bytes they consume decide where iRoundMapID starts.
              ret = astRoundInvincibleDetail[i0].unpack(ref srcBuf, cutVer);
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
	    }else{
           // The bounds 0 to 10 are enforced here too, matching the branch above.
           if(0 > iRoundInvincibleCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           if(10 < iRoundInvincibleCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           for (int i0 = 0; i0 < iRoundInvincibleCount; ++ i0)
           {
              ret = astRoundInvincibleDetail[i0].construct();
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
		}

       if (VERSION_iRoundMapID <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMapID);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMapID = 0;       	
		}

       // iRoundMonsterTypeCount sizes astRoundMonsterDetail. It is read first, so the array branch
       // below sees either the value from this stream or 0.
       if (VERSION_iRoundMonsterTypeCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMonsterTypeCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMonsterTypeCount = 0;       	
		}

       if (VERSION_astRoundMonsterDetail <= cutVer)
       {
           if(0 > iRoundMonsterTypeCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           // The monster detail array has the largest limit of the structure arrays, 16; a count
           // of 17 returns TDR_ERR_REFER_SURPASS_COUNT.
           if(16 < iRoundMonsterTypeCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           // A count of 0 here yields a zero-length CSSpawnBotData array and no element reads, so
           // iRoundMercenary1AtkCount starts immediately after the count.
           astRoundMonsterDetail = new CSSpawnBotData[iRoundMonsterTypeCount];
           for (int i0 = 0; i0 < iRoundMonsterTypeCount; ++ i0)
           {
               astRoundMonsterDetail[i0] = new CSSpawnBotData();
           }
           for (int i0 = 0; i0 < iRoundMonsterTypeCount; ++ i0)
           {
              // Each CSSpawnBotData reads from the shared buffer in turn. A failure in element i
              // returns at once, leaving the elements after i new but unread.
              ret = astRoundMonsterDetail[i0].unpack(ref srcBuf, cutVer);
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
	    }else{
           // The count is also bound-checked at 0 to 16 when the array is not in the stream.
           if(0 > iRoundMonsterTypeCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           if(16 < iRoundMonsterTypeCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           for (int i0 = 0; i0 < iRoundMonsterTypeCount; ++ i0)
           {
              ret = astRoundMonsterDetail[i0].construct();
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
		}

       // The three numbered mercenary groups each have Count, Max and Total fields, read in that
       // order, with group 1 first and group 3 last.
       if (VERSION_iRoundMercenary1AtkCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary1AtkCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary1AtkCount = 0;       	
		}

       if (VERSION_iRoundMercenary1AtkMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary1AtkMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary1AtkMax = 0;       	
		}

       if (VERSION_iRoundMercenary1AtkTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary1AtkTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary1AtkTotal = 0;       	
		}

       if (VERSION_iRoundMercenary2AtkCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary2AtkCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary2AtkCount = 0;       	
		}

       if (VERSION_iRoundMercenary2AtkMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary2AtkMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary2AtkMax = 0;       	
		}

       if (VERSION_iRoundMercenary2AtkTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary2AtkTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary2AtkTotal = 0;       	
		}

       if (VERSION_iRoundMercenary3AtkCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary3AtkCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary3AtkCount = 0;       	
		}

       if (VERSION_iRoundMercenary3AtkMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary3AtkMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary3AtkMax = 0;       	
		}

       if (VERSION_iRoundMercenary3AtkTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenary3AtkTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenary3AtkTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryBladeSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryBladeSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryBladeSkillCount = 0;       	
		}

       if (VERSION_iRoundMercenaryBladeSkillDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryBladeSkillDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryBladeSkillDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryBladeSkillDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryBladeSkillDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryBladeSkillDamageMin = 0;       	
		}

       if (VERSION_iRoundMercenaryBladeSkillDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryBladeSkillDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryBladeSkillDamageTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryBladeSkillCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryBladeSkillCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryBladeSkillCDMin = 0;       	
		}

       // The star values for main and sub weapon are two independent gates; if only one passes,
       // the other becomes 0.
       if (VERSION_iRoundMainWeaponStar <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMainWeaponStar);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMainWeaponStar = 0;       	
		}

       if (VERSION_iRoundSubWeaponStar <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundSubWeaponStar);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundSubWeaponStar = 0;       	
		}

       if (VERSION_iPVPHitRangeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iPVPHitRangeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iPVPHitRangeMax = 0;       	
		}

       if (VERSION_iPVPHitRangeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iPVPHitRangeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iPVPHitRangeMin = 0;       	
		}

       if (VERSION_iRoundCarHP <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCarHP);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCarHP = 0;       	
		}

       // The robot skill run is ten gated fields in a row; a cutVer that passes all of them adds
       // 40 bytes here with four-byte integers.
       if (VERSION_iRoundMercenaryRobotSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCount = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotSkillCountMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCountMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCountMax = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotSkillCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCDMin = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotSkillCastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCastTimeMax = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotSkillCastTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCastTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCastTimeMin = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotSkillCastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotSkillCastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotSkillCastTimeTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotAtkDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotAtkDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotAtkDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotAtkDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotAtkDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotAtkDamageTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotAbsorbDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotAbsorbDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotAbsorbDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryRobotAbsorbDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryRobotAbsorbDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryRobotAbsorbDamageTotal = 0;       	
		}

       if (VERSION_iRoundGunBarrettFireCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunBarrettFireCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunBarrettFireCount = 0;       	
		}

       if (VERSION_iRoundGunBarrettCritCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunBarrettCritCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunBarrettCritCount = 0;       	
		}

       if (VERSION_iRoundGunBarrettCritPercentMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunBarrettCritPercentMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunBarrettCritPercentMax = 0;       	
		}

       if (VERSION_iRoundGunSCARHSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunSCARHSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunSCARHSkillCount = 0;       	
		}

       if (VERSION_iRoundGunSCARHSkillCastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunSCARHSkillCastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunSCARHSkillCastTimeMax = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillCount = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillDamageMax = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillDamageMin = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillDamageTotal = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillAddHPMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillAddHPMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillAddHPMax = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillAddHPMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillAddHPMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillAddHPMin = 0;       	
		}

       if (VERSION_iRoundGunDragonSkillAddHPTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunDragonSkillAddHPTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunDragonSkillAddHPTotal = 0;       	
		}

       if (VERSION_iRoundMainGunType <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMainGunType);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMainGunType = 0;       	
		}

       if (VERSION_iRoundSubGunType <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundSubGunType);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundSubGunType = 0;       	
		}

       if (VERSION_iRoundGunPillMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGunPillMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGunPillMax = 0;       	
		}

       if (VERSION_iRoundJumpCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundJumpCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundJumpCount = 0;       	
		}

       if (VERSION_iRoundJumpXDistanceMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundJumpXDistanceMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundJumpXDistanceMax = 0;       	
		}

       if (VERSION_iRoundJumpYDistanceMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundJumpYDistanceMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundJumpYDistanceMax = 0;       	
		}

       if (VERSION_iRoundJumpZDistanceMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundJumpZDistanceMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundJumpZDistanceMax = 0;       	
		}

       if (VERSION_iRoundAllFireTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAllFireTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAllFireTimeMax = 0;       	
		}

       // The per-second values for main and sub weapon come as a shot pair and then a damage pair.
       // Each is read as an Int32 and stored as is, with no division by time done here.
       if (VERSION_iRoundMainWeaponShotSecond <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMainWeaponShotSecond);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMainWeaponShotSecond = 0;       	
		}

       if (VERSION_iRoundSubWeaponShotSecond <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundSubWeaponShotSecond);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundSubWeaponShotSecond = 0;       	
		}

       if (VERSION_iRoundMainWeaponDamageSecond <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMainWeaponDamageSecond);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMainWeaponDamageSecond = 0;       	
		}

       if (VERSION_iRoundSubWeaponDamageSecond <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundSubWeaponDamageSecond);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundSubWeaponDamageSecond = 0;       	
		}

       // stRoundMercenaryAttr1 is a nested structure, not an Int32. When present, it unpacks
       // itself in place from the current position with the clamped cutVer. When absent,
       // construct() resets it, the structure counterpart of the zero assignment used for plain
       // fields.
       if (VERSION_stRoundMercenaryAttr1 <= cutVer)
       {
           // The nested unpack consumes however many bytes its own version gates call for, so the
           // start of stRoundMercenaryAttr2 depends on it.
           ret = stRoundMercenaryAttr1.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           // construct() returns a status just as a read does, and a failure there also ends this
           // method.
           ret = stRoundMercenaryAttr1.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       if (VERSION_stRoundMercenaryAttr2 <= cutVer)
       {
           ret = stRoundMercenaryAttr2.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenaryAttr2.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       if (VERSION_stRoundMercenaryAttr3 <= cutVer)
       {
           ret = stRoundMercenaryAttr3.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenaryAttr3.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       // stRoundMercenaryAttr4 is the last of four identical present-or-reset blocks. Each has its
       // own gate, so a cutVer can include some of the four and not others.
       if (VERSION_stRoundMercenaryAttr4 <= cutVer)
       {
           ret = stRoundMercenaryAttr4.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenaryAttr4.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       // The challenge mode score Max and Min values, first for the round and then for the boss,
       // are four separate gates.
       if (VERSION_iRoundChallengeModeScoreMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeScoreMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeScoreMax = 0;       	
		}

       if (VERSION_iRoundChallengeModeScoreMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeScoreMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeScoreMin = 0;       	
		}

       if (VERSION_iRoundChallengeModeBossScoreMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeBossScoreMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeBossScoreMax = 0;       	
		}

       if (VERSION_iRoundChallengeModeBossScoreMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeBossScoreMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeBossScoreMin = 0;       	
		}

       if (VERSION_iRoundHammerDamagePercentMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerDamagePercentMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerDamagePercentMax = 0;       	
		}

       if (VERSION_iRoundHammerDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerDamageMax = 0;       	
		}

       if (VERSION_iRoundHammerDamageSkillMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerDamageSkillMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerDamageSkillMax = 0;       	
		}

       if (VERSION_iRoundHammerDamageTargetMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerDamageTargetMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerDamageTargetMax = 0;       	
		}

       if (VERSION_iRoundHammerExplosionRangeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerExplosionRangeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerExplosionRangeMax = 0;       	
		}

       if (VERSION_iRoundHammerExplosionDamageCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerExplosionDamageCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerExplosionDamageCount = 0;       	
		}

       if (VERSION_iRoundHammerCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerCDMin = 0;       	
		}

       if (VERSION_iRoundHammerCastMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHammerCastMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHammerCastMax = 0;       	
		}

       if (VERSION_iRoundGoldenAKAddAtr <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGoldenAKAddAtr);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGoldenAKAddAtr = 0;       	
		}

       // Helmet and cuirass each come as an ID followed by an attribute value, helmet first.
       if (VERSION_iRoundHelmetID <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHelmetID);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHelmetID = 0;       	
		}

       if (VERSION_iRoundHelmetAttr <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundHelmetAttr);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundHelmetAttr = 0;       	
		}

       if (VERSION_iRoundCuirassID <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCuirassID);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCuirassID = 0;       	
		}

       if (VERSION_iRoundCuirassAttr <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundCuirassAttr);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundCuirassAttr = 0;       	
		}

       if (VERSION_iRoundModeRoleReviveTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundModeRoleReviveTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundModeRoleReviveTotal = 0;       	
		}

       // Actual level Max and Min come for monsters first, then for bosses, followed by the move
       // distance totals in the same monster-then-boss order.
       if (VERSION_iRoundMonsterActualLevelMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMonsterActualLevelMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMonsterActualLevelMax = 0;       	
		}

       if (VERSION_iRoundMonsterActualLevelMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMonsterActualLevelMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMonsterActualLevelMin = 0;       	
		}

       if (VERSION_iRoundBossActualLevelMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBossActualLevelMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBossActualLevelMax = 0;       	
		}

       if (VERSION_iRoundBossActualLevelMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBossActualLevelMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBossActualLevelMin = 0;       	
		}

       if (VERSION_iRoundMonsterMoveDistanceTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMonsterMoveDistanceTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMonsterMoveDistanceTotal = 0;       	
		}

       if (VERSION_iRoundBossMoveDistanceTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBossMoveDistanceTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBossMoveDistanceTotal = 0;       	
		}

       if (VERSION_iRoundChallengeModeActualJumpLevelMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeActualJumpLevelMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeActualJumpLevelMax = 0;       	
		}

       if (VERSION_iRoundChallengeModeJumpItem <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeJumpItem);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeJumpItem = 0;       	
		}

       if (VERSION_iRoundChallengeModeJumpScore <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeJumpScore);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeJumpScore = 0;       	
		}

       if (VERSION_iRoundChallengeModeJumpScoreMultiple <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeJumpScoreMultiple);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeJumpScoreMultiple = 0;       	
		}

       // The add-clip buff run has seven gated fields: a count, then Max, Min and Total for time,
       // then Max, Min and Total for shots, in that order.
       if (VERSION_iRoundAddClipBuffCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffCount = 0;       	
		}

       if (VERSION_iRoundAddClipBuffTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffTimeMax = 0;       	
		}

       if (VERSION_iRoundAddClipBuffTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffTimeMin = 0;       	
		}

       if (VERSION_iRoundAddClipBuffTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffTimeTotal = 0;       	
		}

       if (VERSION_iRoundAddClipBuffShotMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffShotMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffShotMax = 0;       	
		}

       if (VERSION_iRoundAddClipBuffShotMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffShotMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffShotMin = 0;       	
		}

       if (VERSION_iRoundAddClipBuffShotTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddClipBuffShotTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddClipBuffShotTotal = 0;       	
		}

       if (VERSION_iRoundInvincibleBuffGethitMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundInvincibleBuffGethitMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundInvincibleBuffGethitMax = 0;       	
		}

       if (VERSION_iRoundInvincibleBuffGethitMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundInvincibleBuffGethitMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundInvincibleBuffGethitMin = 0;       	
		}

       if (VERSION_iRoundInvincibleBuffGethitTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundInvincibleBuffGethitTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundInvincibleBuffGethitTotal = 0;       	
		}

       // The add-ATK buff run has five gated fields: a count, then time Max, Min and Total, then
       // iRoundAddAtkBuffMax.
       if (VERSION_iRoundAddAtkBuffCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddAtkBuffCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddAtkBuffCount = 0;       	
		}

       if (VERSION_iRoundAddAtkBuffTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddAtkBuffTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddAtkBuffTimeMax = 0;       	
		}

       if (VERSION_iRoundAddAtkBuffTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddAtkBuffTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddAtkBuffTimeMin = 0;       	
		}

       if (VERSION_iRoundAddAtkBuffTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddAtkBuffTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddAtkBuffTimeTotal = 0;       	
		}

       if (VERSION_iRoundAddAtkBuffMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddAtkBuffMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddAtkBuffMax = 0;       	
		}

       if (VERSION_iRoundMonsterShotBunkerCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMonsterShotBunkerCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMonsterShotBunkerCount = 0;       	
		}

       // The UAV fields are split. The count, time, attack count and CD values come now, while the
       // three UAV damage values are read later, after iRoundChallengeModeLevelID.
       if (VERSION_iRoundUAVCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVCount = 0;       	
		}

       if (VERSION_iRoundUAVTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVTimeMax = 0;       	
		}

       if (VERSION_iRoundUAVTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVTimeMin = 0;       	
		}

       if (VERSION_iRoundUAVTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVTimeTotal = 0;       	
		}

       if (VERSION_iRoundUAVAtkCountMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtkCountMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtkCountMax = 0;       	
		}

       if (VERSION_iRoundUAVAtkCountMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtkCountMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtkCountMin = 0;       	
		}

       if (VERSION_iRoundUAVAtkCountTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtkCountTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtkCountTotal = 0;       	
		}

       if (VERSION_iRoundUAVCDMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVCDMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVCDMax = 0;       	
		}

       if (VERSION_iRoundUAVCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVCDMin = 0;       	
		}

       // The FireMan skill run holds eight gated fields in a row, ending with
       // iRoundMercenaryFireManSkillRadiusMax.
       if (VERSION_iRoundMercenaryFireManSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillCount = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManSkillCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillCDMin = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManSkillCastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillCastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillCastTimeMax = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManSkillCastTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillCastTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillCastTimeMin = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManSkillCastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillCastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillCastTimeTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManAtkDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManAtkDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManAtkDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManAtkDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManAtkDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManAtkDamageTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryFireManSkillRadiusMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFireManSkillRadiusMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFireManSkillRadiusMax = 0;       	
		}

       if (VERSION_iRoundChallengeModeLevelID <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundChallengeModeLevelID);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundChallengeModeLevelID = 0;       	
		}

       // These three UAV damage values sit at this position in the stream, apart from the earlier
       // UAV run; moving them to join it would change where they are read.
       if (VERSION_iRoundUAVAtkDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtkDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtkDamageMax = 0;       	
		}

       if (VERSION_iRoundUAVAtDamagekMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtDamagekMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtDamagekMin = 0;       	
		}

       if (VERSION_iRoundUAVAtkDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundUAVAtkDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundUAVAtkDamageTotal = 0;       	
		}

       // A second set of nested structures, stRoundMercenary1Attr to stRoundMercenary3Attr, uses
       // the same present-or-construct pattern as stRoundMercenaryAttr1 to stRoundMercenaryAttr4.
       // They are separate fields, read at this later position.
       if (VERSION_stRoundMercenary1Attr <= cutVer)
       {
           ret = stRoundMercenary1Attr.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenary1Attr.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       if (VERSION_stRoundMercenary2Attr <= cutVer)
       {
           ret = stRoundMercenary2Attr.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenary2Attr.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       if (VERSION_stRoundMercenary3Attr <= cutVer)
       {
           ret = stRoundMercenary3Attr.unpack(ref srcBuf, cutVer);
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
	    }else{
           ret = stRoundMercenary3Attr.construct();
           if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
           {
              	    return ret;
           }
		}

       // iRoundPlaySpeedCount is the length of the byte array szRoundPlaySpeeds read right after
       // it; when gated out it becomes 0.
       if (VERSION_iRoundPlaySpeedCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundPlaySpeedCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundPlaySpeedCount = 0;       	
		}

       if (VERSION_szRoundPlaySpeeds <= cutVer)
       {
           if(0 > iRoundPlaySpeedCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           // Up to 20 bytes are accepted. A count of 21 returns TDR_ERR_REFER_SURPASS_COUNT and a
           // negative one returns TDR_ERR_MINUS_REFER_VALUE, both before the array is replaced.
           if(20 < iRoundPlaySpeedCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
           // Unlike the structure arrays, this one holds raw bytes, one readUInt8 per element. A
           // count of 20 consumes exactly 20 bytes, and a count of 0 gives an empty array.
           szRoundPlaySpeeds = new byte[iRoundPlaySpeedCount];
           for (int i0 = 0; i0 < iRoundPlaySpeedCount; ++ i0)
           {
              // Each byte is written in place into its array slot through ref. A failure part-way
              // leaves the remaining slots at 0, the value a new byte array starts with.
              ret = srcBuf.readUInt8(ref szRoundPlaySpeeds[i0]);
              if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
              {
              	    return ret;
              }
           }
	    }else{
           // With the array gated out, the count is still checked against the range 0 to 20.
           if(0 > iRoundPlaySpeedCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }
           if(20 < iRoundPlaySpeedCount)
           {
              return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }
		}
       // From here the treasure box, add-HP buff and add-Def buff fields are plain gated Int32
       // values again, read in the order written.
       if (VERSION_iRoundTreasureBoxCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundTreasureBoxCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundTreasureBoxCount = 0;       	
		}

       if (VERSION_iRoundTreasureBoxGetCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundTreasureBoxGetCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundTreasureBoxGetCount = 0;       	
		}

       if (VERSION_iRoundTreasureBoxHPMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundTreasureBoxHPMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundTreasureBoxHPMax = 0;       	
		}

       if (VERSION_iRoundTreasureBoxHPMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundTreasureBoxHPMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundTreasureBoxHPMin = 0;       	
		}

       if (VERSION_iRoundAddHpBuffGetCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddHpBuffGetCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddHpBuffGetCount = 0;       	
		}

       if (VERSION_iRoundAddHpBuffMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddHpBuffMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddHpBuffMax = 0;       	
		}

       if (VERSION_iRoundAddHpBuffMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddHpBuffMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddHpBuffMin = 0;       	
		}

       if (VERSION_iRoundAddHpBuffTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddHpBuffTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddHpBuffTotal = 0;       	
		}

       if (VERSION_iRoundAddDefBuffGetCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffGetCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffGetCount = 0;       	
		}

       if (VERSION_iRoundAddDefBuffMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffMax = 0;       	
		}

       if (VERSION_iRoundAddDefBuffMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffMin = 0;       	
		}

       if (VERSION_iRoundAddDefBuffTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffTimeMax = 0;       	
		}

       if (VERSION_iRoundAddDefBuffTimeMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffTimeMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffTimeMin = 0;       	
		}

       if (VERSION_iRoundAddDefBuffTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundAddDefBuffTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundAddDefBuffTimeTotal = 0;       	
		}

       // Grenade and bazooka each get a Per value followed by a damage value here. These are
       // separate from the iGrenades and iBazooka fields of the unconditional prefix.
       if (VERSION_iRoundGrenadesDamagePer <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadesDamagePer);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadesDamagePer = 0;       	
		}

       if (VERSION_iRoundGrenadesDamage <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadesDamage);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadesDamage = 0;       	
		}

       if (VERSION_iRoundBazookaDamagePer <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBazookaDamagePer);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBazookaDamagePer = 0;       	
		}

       if (VERSION_iRoundBazookaDamage <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBazookaDamage);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBazookaDamage = 0;       	
		}

       // The Fox skill run is eight gated fields: count, CD min, damage Max, Min and Total, then
       // HP Max, Min and Total.
       if (VERSION_iRoundMercenaryFoxSkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillCount = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillCDMin = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillDamageMin = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillDamageTotal = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillHPMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillHPMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillHPMax = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillHPMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillHPMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillHPMin = 0;       	
		}

       if (VERSION_iRoundMercenaryFoxSkillHPTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryFoxSkillHPTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryFoxSkillHPTotal = 0;       	
		}

       if (VERSION_iRoundMfourGrenadeCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMfourGrenadeCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMfourGrenadeCount = 0;       	
		}

       if (VERSION_iRoundMfourGrenadeCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMfourGrenadeCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMfourGrenadeCDMin = 0;       	
		}

       if (VERSION_iRoundMfourGrenadeDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMfourGrenadeDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMfourGrenadeDamageMax = 0;       	
		}

       if (VERSION_iRoundMfourGrenadeDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMfourGrenadeDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMfourGrenadeDamageTotal = 0;       	
		}

       if (VERSION_iRoundRosefinchCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRosefinchCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRosefinchCount = 0;       	
		}

       if (VERSION_iRoundRosefinchDamagePerMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRosefinchDamagePerMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRosefinchDamagePerMax = 0;       	
		}

       if (VERSION_iRoundSpecialGameType <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundSpecialGameType);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundSpecialGameType = 0;       	
		}

       // The inaccuracy Max values for main and sub weapon are separate gates; a cutVer that
       // passes one and not the other reads only that one.
       if (VERSION_iMainWeaponInaccuracyMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iMainWeaponInaccuracyMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iMainWeaponInaccuracyMax = 0;       	
		}

       if (VERSION_iSubWeaponInaccuracyMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iSubWeaponInaccuracyMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iSubWeaponInaccuracyMax = 0;       	
		}

       if (VERSION_iRoundExpeditionModeEnterCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundExpeditionModeEnterCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundExpeditionModeEnterCount = 0;       	
		}

       if (VERSION_iRoundExpeditionModeLevelID <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundExpeditionModeLevelID);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundExpeditionModeLevelID = 0;       	
		}

       if (VERSION_iRoundExpeditionModeHostageDieCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundExpeditionModeHostageDieCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundExpeditionModeHostageDieCount = 0;       	
		}

       if (VERSION_iRoundMercenaryMonkeySkillCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryMonkeySkillCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryMonkeySkillCount = 0;       	
		}

       if (VERSION_iRoundMercenaryMonkeySkillCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryMonkeySkillCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryMonkeySkillCDMin = 0;       	
		}

       if (VERSION_iRoundMercenaryMonkeySkillDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryMonkeySkillDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryMonkeySkillDamageMax = 0;       	
		}

       if (VERSION_iRoundMercenaryMonkeySkillDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryMonkeySkillDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryMonkeySkillDamageMin = 0;       	
		}

       if (VERSION_iRoundMercenaryMonkeySkillDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundMercenaryMonkeySkillDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundMercenaryMonkeySkillDamageTotal = 0;       	
		}

       // iRoundGrenadeCount and the three values after it are distinct from
       // iRoundGrenadesDamagePer and from the prefix's iGrenades fields. They differ only in name,
       // and each is located only by its position in the stream.
       if (VERSION_iRoundGrenadeCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadeCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadeCount = 0;       	
		}

       if (VERSION_iRoundGrenadeCDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadeCDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadeCDMin = 0;       	
		}

       if (VERSION_iRoundGrenadeDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadeDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadeDamageMax = 0;       	
		}

       if (VERSION_iRoundGrenadeDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundGrenadeDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundGrenadeDamageTotal = 0;       	
		}

       // QBZ97, Barret95 and RPK27 each form a run of gated fields. The first two have five values
       // each, and RPK27 has four, with no CD value.
       if (VERSION_iRoundQBZ97AddDamCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundQBZ97AddDamCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundQBZ97AddDamCount = 0;       	
		}

       if (VERSION_iRoundQBZ97AddDamPerMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundQBZ97AddDamPerMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundQBZ97AddDamPerMax = 0;       	
		}

       if (VERSION_iRoundQBZ97CastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundQBZ97CastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundQBZ97CastTimeMax = 0;       	
		}

       if (VERSION_iRoundQBZ97CastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundQBZ97CastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundQBZ97CastTimeTotal = 0;       	
		}

       if (VERSION_iRoundQBZ97CDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundQBZ97CDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundQBZ97CDMin = 0;       	
		}

       if (VERSION_iRoundBarret95AddATKCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBarret95AddATKCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBarret95AddATKCount = 0;       	
		}

       if (VERSION_iRoundBarret95AddDamPerMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBarret95AddDamPerMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBarret95AddDamPerMax = 0;       	
		}

       if (VERSION_iRoundBarret95CastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBarret95CastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBarret95CastTimeMax = 0;       	
		}

       if (VERSION_iRoundBarret95CastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBarret95CastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBarret95CastTimeTotal = 0;       	
		}

       if (VERSION_iRoundBarret95CDMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundBarret95CDMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundBarret95CDMin = 0;       	
		}

       if (VERSION_iRoundRPK27AddATKCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRPK27AddATKCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRPK27AddATKCount = 0;       	
		}

       if (VERSION_iRoundRPK27AddDamPerMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRPK27AddDamPerMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRPK27AddDamPerMax = 0;       	
		}

       if (VERSION_iRoundRPK27CastTimeMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRPK27CastTimeMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRPK27CastTimeMax = 0;       	
		}

       if (VERSION_iRoundRPK27CastTimeTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundRPK27CastTimeTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundRPK27CastTimeTotal = 0;       	
		}

       // iRoundFalconBurstArrowCount is a separate field from the numbered
       // iRoundFalconBurstArrowCount1 to 4 that follow. All five are read in turn when their gates
       // pass, followed by the four numbered TimeMin fields.
       if (VERSION_iRoundFalconBurstArrowCount <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowCount);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowCount = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowCount1 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowCount1);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowCount1 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowCount2 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowCount2);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowCount2 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowCount3 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowCount3);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowCount3 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowCount4 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowCount4);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowCount4 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowTimeMin1 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowTimeMin1);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowTimeMin1 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowTimeMin2 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowTimeMin2);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowTimeMin2 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowTimeMin3 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowTimeMin3);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowTimeMin3 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowTimeMin4 <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowTimeMin4);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowTimeMin4 = 0;       	
		}

       if (VERSION_iRoundFalconBurstArrowRadiusMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconBurstArrowRadiusMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconBurstArrowRadiusMax = 0;       	
		}

       if (VERSION_iRoundFalconDamageMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconDamageMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconDamageMax = 0;       	
		}

       if (VERSION_iRoundFalconDamageMin <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconDamageMin);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconDamageMin = 0;       	
		}

       if (VERSION_iRoundFalconDamageTotal <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconDamageTotal);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconDamageTotal = 0;       	
		}

       // iRoundFalconDamageTargetMax is the last field, and this method reads no bytes left in
       // srcBuf after it.
       if (VERSION_iRoundFalconDamageTargetMax <= cutVer)
       {
		   ret = srcBuf.readInt32(ref iRoundFalconDamageTargetMax);
		   if( ret !=  TdrError.ErrorType.TDR_NO_ERROR )
		   {
				return ret;
		   }
       }else{
	        iRoundFalconDamageTargetMax = 0;       	
		}

        // Reached only when every executed read, construct() call and bounds check succeeded,
        // since each failure returned earlier, so this returns TDR_NO_ERROR. A message whose gates
        // all fail after the prefix still gets here with only the 384-byte prefix read.
        return ret;
    }

    /// <summary>
    /// Entry point for a raw byte array: only the first size bytes of buffer count as message data,
    /// and usedSize reports how many of them were consumed.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty array, or a size larger than the array, is rejected before a read buffer
        // is made, and usedSize is then left as the caller passed it.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        // A new read buffer is made on every call, so reading always begins at the first byte of
        // buffer, whatever earlier calls did.
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        // Everything else, including clamping cutVer and the BASEVERSION check, is delegated to
        // the buffer overload above.
        TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
        // usedSize is set whatever ret is. After success it is the length of this message: 384
        // bytes, plus four for each gated Int32 that was present, plus the bytes of any arrays and
        // nested structures read. After a failure it shows how far reading got, and after the
        // BASEVERSION rejection it is 0.
        usedSize = srcBuf.getUsedSize();
        // The status is returned unchanged, so a caller must check it before treating usedSize as
        // a complete message length.
        return ret;
    }
}
}
