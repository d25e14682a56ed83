/*
 * Holds a player's statistics counters and nested battle records, and converts them to and from a
 * versioned binary layout through the TDR buffer types. The byte-array overloads of pack and
 * unpack check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer
 * overloads, which do the field work. Both buffer overloads first settle a cut version and then
 * visit the fields in declaration order. Each field is included only when its VERSION_ constant is
 * at or below that cut version. Because fields are handled by position, the order in pack and
 * unpack must stay identical, and a new field must go at the end with a version constant no lower
 * than the existing ones.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Serializable record that implements the TDR interfaces. Every field is public and is written
    /// and read positionally, in the same order as it is declared here.
    /// </summary>
    public class PlayerStatisticData : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Has no VERSION_ constant, so it is written and read for every accepted cut version. It
        /// is always the first value in the layout.
        /// </summary>
        public int iLoginDays;
        /// <summary>
        /// dwLastResetTime through dwTodayPvpCount are gated at version 95. A cut version below 95
        /// leaves all seven out of the layout.
        /// </summary>
        public uint dwLastResetTime;
        public uint dwTotalPveCount;
        public uint dwTodayPveCount;
        public uint dwTotalChlgCount;
        public uint dwTodayChlgCount;
        public uint dwTotalPvpCount;
        public uint dwTodayPvpCount;
        /// <summary>
        /// dwTotalStandPvpCount through dwLastOnlineTime are gated at version 121.
        /// dwTotalOnlineTime, dwTodayOnlineTime and dwLastOnlineTime belong to the same group.
        /// </summary>
        public uint dwTotalStandPvpCount;
        public uint dwTodayStandPvpCount;
        public uint dwTotalMovePvpCount;
        public uint dwTodayMovePvpCount;
        public uint dwTotalOnlineTime;
        public uint dwTodayOnlineTime;
        public uint dwLastOnlineTime;
        /// <summary>
        /// iPveTotalKillCount through iMultiPveTotalKillCount are thirteen signed counters, all
        /// gated at version 221.
        /// </summary>
        public int iPveTotalKillCount;
        public int iGhlgTotalJoin;
        public int iGhlgMaxScore;
        public int iGhlgTotalKillCount;
        public int iPvpTotalWin;
        public int iPvpTotalFight;
        public int iPvpTotalKillCount;
        public int iFreemovePvpTotalWin;
        public int iFreemovePvpTotalFight;
        public int iFreemovePvpTotalKillCount;
        public int iMultiPveTotalWin;
        public int iMultiPveTotalFight;
        public int iMultiPveTotalKillCount;
        /// <summary>
        /// Nested records that serialize themselves. The first is gated at 451 and the four flee
        /// records at 499, so they are the last data in the layout.
        /// </summary>
        public MultiPveNegativeBattleRecord stMultiPveNegativeBattleDetail;
        public PVPFleeFromBattleRecord stMauanlNormalFleeDetail;
        public PVPFleeFromBattleRecord stMauanlFreemoveFleeDetail;
        public PVPFleeFromBattleRecord stMatchNormalFleeDetail;
        public PVPFleeFromBattleRecord stMatchFreemoveFleeDetail;

        /// <summary>
        /// Allocates all five nested records up front, because pack and unpack call into them with
        /// no null check. Scalar counters keep their default of zero.
        /// </summary>
        public PlayerStatisticData ( )
        {
            stMultiPveNegativeBattleDetail = new MultiPveNegativeBattleRecord();
            stMauanlNormalFleeDetail = new PVPFleeFromBattleRecord();
            stMauanlFreemoveFleeDetail = new PVPFleeFromBattleRecord();
            stMatchNormalFleeDetail = new PVPFleeFromBattleRecord();
            stMatchFreemoveFleeDetail = new PVPFleeFromBattleRecord();
        }

        /// <summary>
        /// Bounds on the cut version. Both pack and unpack turn a requested 0, or any value above
        /// 514, into 514. A value below 1 after that step is rejected with
        /// TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 514;
        /// <summary>
        /// Each VERSION_ constant is the lowest cut version whose layout includes that field. For
        /// example, cut version 200 gives iLoginDays plus the seven fields at 95 and the seven at
        /// 121, which is 15 scalars. Cut version 300 adds the thirteen at 221, for 28 scalars and
        /// no nested records. Cut version 514 also includes all five nested records.
        /// </summary>
        public static readonly uint VERSION_dwLastResetTime = 95;
        public static readonly uint VERSION_dwTotalPveCount = 95;
        public static readonly uint VERSION_dwTodayPveCount = 95;
        public static readonly uint VERSION_dwTotalChlgCount = 95;
        public static readonly uint VERSION_dwTodayChlgCount = 95;
        public static readonly uint VERSION_dwTotalPvpCount = 95;
        public static readonly uint VERSION_dwTodayPvpCount = 95;
        public static readonly uint VERSION_dwTotalStandPvpCount = 121;
        public static readonly uint VERSION_dwTodayStandPvpCount = 121;
        public static readonly uint VERSION_dwTotalMovePvpCount = 121;
        public static readonly uint VERSION_dwTodayMovePvpCount = 121;
        public static readonly uint VERSION_dwTotalOnlineTime = 121;
        public static readonly uint VERSION_dwTodayOnlineTime = 121;
        public static readonly uint VERSION_dwLastOnlineTime = 121;
        public static readonly uint VERSION_iPveTotalKillCount = 221;
        public static readonly uint VERSION_iGhlgTotalJoin = 221;
        public static readonly uint VERSION_iGhlgMaxScore = 221;
        public static readonly uint VERSION_iGhlgTotalKillCount = 221;
        public static readonly uint VERSION_iPvpTotalWin = 221;
        public static readonly uint VERSION_iPvpTotalFight = 221;
        public static readonly uint VERSION_iPvpTotalKillCount = 221;
        public static readonly uint VERSION_iFreemovePvpTotalWin = 221;
        public static readonly uint VERSION_iFreemovePvpTotalFight = 221;
        public static readonly uint VERSION_iFreemovePvpTotalKillCount = 221;
        public static readonly uint VERSION_iMultiPveTotalWin = 221;
        public static readonly uint VERSION_iMultiPveTotalFight = 221;
        public static readonly uint VERSION_iMultiPveTotalKillCount = 221;
        public static readonly uint VERSION_stMultiPveNegativeBattleDetail = 451;
        public static readonly uint VERSION_stMauanlNormalFleeDetail = 499;
        public static readonly uint VERSION_stMauanlFreemoveFleeDetail = 499;
        public static readonly uint VERSION_stMatchNormalFleeDetail = 499;
        public static readonly uint VERSION_stMatchFreemoveFleeDetail = 499;
        /// <summary>
        /// Reports success without touching any field. unpack calls the nested records' construct
        /// when their version gate excludes them, and stops on any error it returns.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Packs into a caller-supplied array. A null array, an empty array, or a size larger than
        /// the array's length gives TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written. A
        /// size smaller than the array is accepted and passed to TdrWriteBuf as the size to work
        /// within.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( ( null == buffer ) || ( 0 == buffer.GetLength(0) ) || ( size > buffer.GetLength(0) ) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The write buffer is built over the caller's array by reference. The buffer overload
            // of pack then does all field writing through it.
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            // cutVer is passed through unchanged. Clamping and the base-version check happen
            // inside the buffer overload.
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);

            // The caller's buffer and usedSize are updated only on success. On failure usedSize
            // keeps whatever value the caller passed in, even though some fields may already have
            // been written.
            if(TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                // Because buffer is a ref parameter, the caller's variable is reassigned to
                // whatever array getBeginPtr returns. usedSize then reports how many bytes the
                // write buffer consumed.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Core serializer. It writes iLoginDays and then every field whose version gate passes, in
        /// declaration order, and stops at the first write that reports an error.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // A zero cut version means "use the current layout". A cut version newer than this
            // class knows about is lowered to the current one, so asking for 600 produces the 514
            // layout.
            if(0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Rejects cut versions below the base version once clamping is done.
            if ( BASEVERSION > cutVer )
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Unconditional first field, written before any version gate is checked.
            ret = destBuf.writeInt32(this.iLoginDays);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Each gated block is skipped when the field is newer than cutVer. When the write
            // fails, the method returns at once, so the buffer holds every field written before
            // the failure.
            if ( VERSION_dwLastResetTime <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwLastResetTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTotalPveCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalPveCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayPveCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayPveCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTotalChlgCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalChlgCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayChlgCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayChlgCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTotalPvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayPvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // From here to dwLastOnlineTime the gates are at 121. With cutVer 100 these seven
            // writes are all skipped and the 221 fields that follow are skipped too.
            if ( VERSION_dwTotalStandPvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalStandPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayStandPvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayStandPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTotalMovePvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalMovePvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayMovePvpCount <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayMovePvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTotalOnlineTime <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTotalOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwTodayOnlineTime <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwTodayOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_dwLastOnlineTime <= cutVer )
            {
                ret = destBuf.writeUInt32(this.dwLastOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // The thirteen signed counters gated at 221 start here. They use writeInt32 rather
            // than writeUInt32, matching their int declarations.
            if ( VERSION_iPveTotalKillCount <= cutVer )
            {
                ret = destBuf.writeInt32(this.iPveTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iGhlgTotalJoin <= cutVer )
            {
                ret = destBuf.writeInt32(this.iGhlgTotalJoin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iGhlgMaxScore <= cutVer )
            {
                ret = destBuf.writeInt32(this.iGhlgMaxScore);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iGhlgTotalKillCount <= cutVer )
            {
                ret = destBuf.writeInt32(this.iGhlgTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iPvpTotalWin <= cutVer )
            {
                ret = destBuf.writeInt32(this.iPvpTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iPvpTotalFight <= cutVer )
            {
                ret = destBuf.writeInt32(this.iPvpTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iPvpTotalKillCount <= cutVer )
            {
                ret = destBuf.writeInt32(this.iPvpTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iFreemovePvpTotalWin <= cutVer )
            {
                ret = destBuf.writeInt32(this.iFreemovePvpTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iFreemovePvpTotalFight <= cutVer )
            {
                ret = destBuf.writeInt32(this.iFreemovePvpTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iFreemovePvpTotalKillCount <= cutVer )
            {
                ret = destBuf.writeInt32(this.iFreemovePvpTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iMultiPveTotalWin <= cutVer )
            {
                ret = destBuf.writeInt32(this.iMultiPveTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iMultiPveTotalFight <= cutVer )
            {
                ret = destBuf.writeInt32(this.iMultiPveTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_iMultiPveTotalKillCount <= cutVer )
            {
                ret = destBuf.writeInt32(this.iMultiPveTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // Nested records get the same clamped cutVer, so their own pack can apply its own
            // version gates. They write into the same destBuf, right after the preceding scalars.
            if ( VERSION_stMultiPveNegativeBattleDetail <= cutVer )
            {
                ret = stMultiPveNegativeBattleDetail.pack(ref destBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // The four flee records share gate 499 and the type PVPFleeFromBattleRecord. Their
            // order here fixes their positions in the layout.
            if ( VERSION_stMauanlNormalFleeDetail <= cutVer )
            {
                ret = stMauanlNormalFleeDetail.pack(ref destBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMauanlFreemoveFleeDetail <= cutVer )
            {
                ret = stMauanlFreemoveFleeDetail.pack(ref destBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMatchNormalFleeDetail <= cutVer )
            {
                ret = stMatchNormalFleeDetail.pack(ref destBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMatchFreemoveFleeDetail <= cutVer )
            {
                ret = stMatchFreemoveFleeDetail.pack(ref destBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // Any failure has already returned, so the value returned here is the result of the
            // last call made, or TDR_NO_ERROR when cutVer excluded every gated field.
            return ret;
        }

        /// <summary>
        /// Unpacks from a caller-supplied array. The array checks are the same as in pack, and the
        /// read buffer covers the first size bytes as given to TdrReadBuf.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( ( null == buffer ) || ( 0 == buffer.GetLength(0) ) || ( size > buffer.GetLength(0) ) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            // The buffer overload does the clamping, the gating and all field reads.
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

            // Unlike pack, usedSize is set whether or not unpacking succeeded. After a failure it
            // reports what the read buffer had consumed up to the error.
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        /// <summary>
        /// Core deserializer. It reads fields in exactly the order pack writes them for the same
        /// cut version. Fields outside the cut version are reset instead of read, so an instance
        /// reused across calls carries no stale values for them.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // The same clamping as pack. Reader and writer must agree on cutVer, because a
            // mismatch shifts every following field: for example, data packed at 100 but read at
            // 200 has 121-gated fields read from bytes that are not there.
            if(0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // The base-version check runs before any field is touched, so a rejected call leaves
            // the object unchanged.
            if ( BASEVERSION > cutVer )
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Read first and unconditionally, mirroring pack.
            ret = srcBuf.readInt32(ref this.iLoginDays);
            if(ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Each gated field is either read or, when it is newer than cutVer, set to zero. On an
            // error the method returns at once, so fields already read keep their new values and
            // all later fields keep their previous ones.
            if ( VERSION_dwLastResetTime <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwLastResetTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwLastResetTime = 0;
            }
            if ( VERSION_dwTotalPveCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalPveCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalPveCount = 0;
            }
            if ( VERSION_dwTodayPveCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayPveCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayPveCount = 0;
            }
            if ( VERSION_dwTotalChlgCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalChlgCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalChlgCount = 0;
            }
            if ( VERSION_dwTodayChlgCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayChlgCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayChlgCount = 0;
            }
            if ( VERSION_dwTotalPvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalPvpCount = 0;
            }
            if ( VERSION_dwTodayPvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayPvpCount = 0;
            }
            // The version-121 group. With cutVer 100 these seven fields and every later scalar are
            // zeroed instead of read.
            if ( VERSION_dwTotalStandPvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalStandPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalStandPvpCount = 0;
            }
            if ( VERSION_dwTodayStandPvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayStandPvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayStandPvpCount = 0;
            }
            if ( VERSION_dwTotalMovePvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalMovePvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalMovePvpCount = 0;
            }
            if ( VERSION_dwTodayMovePvpCount <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayMovePvpCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayMovePvpCount = 0;
            }
            if ( VERSION_dwTotalOnlineTime <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTotalOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTotalOnlineTime = 0;
            }
            if ( VERSION_dwTodayOnlineTime <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwTodayOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwTodayOnlineTime = 0;
            }
            if ( VERSION_dwLastOnlineTime <= cutVer )
            {
                ret = srcBuf.readUInt32(ref this.dwLastOnlineTime);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.dwLastOnlineTime = 0;
            }
            // The thirteen version-221 signed counters are read with readInt32 into their int
            // fields, in the same order pack writes them.
            if ( VERSION_iPveTotalKillCount <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iPveTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iPveTotalKillCount = 0;
            }
            if ( VERSION_iGhlgTotalJoin <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iGhlgTotalJoin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iGhlgTotalJoin = 0;
            }
            if ( VERSION_iGhlgMaxScore <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iGhlgMaxScore);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iGhlgMaxScore = 0;
            }
            if ( VERSION_iGhlgTotalKillCount <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iGhlgTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iGhlgTotalKillCount = 0;
            }
            if ( VERSION_iPvpTotalWin <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iPvpTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iPvpTotalWin = 0;
            }
            if ( VERSION_iPvpTotalFight <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iPvpTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iPvpTotalFight = 0;
            }
            if ( VERSION_iPvpTotalKillCount <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iPvpTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iPvpTotalKillCount = 0;
            }
            if ( VERSION_iFreemovePvpTotalWin <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iFreemovePvpTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iFreemovePvpTotalWin = 0;
            }
            if ( VERSION_iFreemovePvpTotalFight <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iFreemovePvpTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iFreemovePvpTotalFight = 0;
            }
            if ( VERSION_iFreemovePvpTotalKillCount <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iFreemovePvpTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iFreemovePvpTotalKillCount = 0;
            }
            if ( VERSION_iMultiPveTotalWin <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iMultiPveTotalWin);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iMultiPveTotalWin = 0;
            }
            if ( VERSION_iMultiPveTotalFight <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iMultiPveTotalFight);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iMultiPveTotalFight = 0;
            }
            if ( VERSION_iMultiPveTotalKillCount <= cutVer )
            {
                ret = srcBuf.readInt32(ref this.iMultiPveTotalKillCount);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                this.iMultiPveTotalKillCount = 0;
            }
            // A nested record that is in the layout unpacks itself from the same srcBuf with the
            // same cutVer. One outside the layout gets construct() instead of zeroing, and any
            // error from either path ends the unpack.
            if ( VERSION_stMultiPveNegativeBattleDetail <= cutVer )
            {
                ret = stMultiPveNegativeBattleDetail.unpack(ref srcBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                ret = stMultiPveNegativeBattleDetail.construct();
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // The four flee records follow, gated at 499. Each one either unpacks or calls
            // construct, in the same order as in pack.
            if ( VERSION_stMauanlNormalFleeDetail <= cutVer )
            {
                ret = stMauanlNormalFleeDetail.unpack(ref srcBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                ret = stMauanlNormalFleeDetail.construct();
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMauanlFreemoveFleeDetail <= cutVer )
            {
                ret = stMauanlFreemoveFleeDetail.unpack(ref srcBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                ret = stMauanlFreemoveFleeDetail.construct();
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMatchNormalFleeDetail <= cutVer )
            {
                ret = stMatchNormalFleeDetail.unpack(ref srcBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                ret = stMatchNormalFleeDetail.construct();
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            if ( VERSION_stMatchFreemoveFleeDetail <= cutVer )
            {
                ret = stMatchFreemoveFleeDetail.unpack(ref srcBuf, cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            else 
            {
                ret = stMatchFreemoveFleeDetail.construct();
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }

            // Reached only when every step succeeded. The value is the result of the last nested
            // unpack or construct call, which is TDR_NO_ERROR on this path.
            return ret;
        }
   }
}
