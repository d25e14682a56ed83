/*
 * Defines five message types that turn their public fields into a byte stream and back through the
 * TdrWriteBuf and TdrReadBuf buffers. Each type has the same shape: construct() sets starting
 * values, a byte-array pack/unpack pair wraps the caller's buffer and calls the stream overload,
 * and the stream overload writes or reads the fields in declaration order. Before any field is
 * touched, each stream overload clamps the requested cut version to its own CURRVERSION and
 * rejects one below BASEVERSION. Nested types take the same stream buffer and the already clamped
 * cut version, so an outer message and its members share one cursor. Pack and unpack must list
 * fields in exactly the same order, or a round trip shifts every later value.
 */
namespace protocol
{
    /// <summary>
    /// One entry of PvpBattleInfo: two signed one-byte index fields followed by a nested
    /// PvpOneBattleData, serialized in that order. For the two index bytes the wire form is 2
    /// bytes, plus whatever the nested type writes.
    /// </summary>
    public class PvpSingleBattleUnit : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public sbyte chPreIdx;
        public sbyte chNextIdx;
        /// <summary>
        /// Allocated by the constructor, so pack and unpack can call into it without a null check;
        /// replacing it with null before either call would throw.
        /// </summary>
        public PvpOneBattleData stPvpSingleBattleEntry;

        public PvpSingleBattleUnit()
        {
            stPvpSingleBattleEntry = new PvpOneBattleData();
        }
        /// <summary>
        /// Pack and unpack accept any cut version from BASEVERSION to CURRVERSION. Zero or any
        /// larger value is treated as CURRVERSION.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 505;
        /// <summary>
        /// Resets both index bytes to -1 and then resets the nested entry, passing on any error it
        /// reports. The constructor does not call this, so a new instance holds 0 in both index
        /// fields until construct() runs.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            chPreIdx = (sbyte)(-1);
            chNextIdx = (sbyte)(-1);
            _error = stPvpSingleBattleEntry.construct();
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }

        /// <summary>
        /// Byte-array entry point. It wraps the first size bytes of buffer in a TdrWriteBuf, runs
        /// the stream overload, and copies back the buffer and the byte count only when packing
        /// succeeds. On any error, buffer and usedSize are left as the caller passed them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, and any size larger than the array. A size of 0 on a
            // non-empty array passes this check, and the write buffer then has no room.
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = pack(ref destBuf, cutVer);
        
            if (_error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
        }        

        /// <summary>
        /// Stream overload, usable on its own when several messages share one TdrWriteBuf. Each
        /// write advances the shared cursor, and the first failing write ends the call with that
        /// error, so a partial message may stay in the buffer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Normalises the cut version. For example, 0 becomes 505 and 900 becomes 505, while
            // 300 is kept as it is.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            // Reached only when cutVer is between 1 and BASEVERSION - 1. Because BASEVERSION is 1
            // here, this branch cannot be taken for this type.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = destBuf.writeInt8(chPreIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt8(chNextIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            // The nested entry gets the clamped cutVer, so it never sees a version above 505 from
            // this caller. It then applies its own version limits to that value.
            _error = stPvpSingleBattleEntry.pack(ref destBuf, cutVer);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }

        /// <summary>
        /// Byte-array read entry point. usedSize is set from the read buffer even when unpacking
        /// fails, so the caller can see how many bytes were read before the error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _error;
        }        

        /// <summary>
        /// Reads the fields back in the same order pack writes them: previous index, next index,
        /// then the nested entry. Fields read before an error keep their new values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = srcBuf.readInt8(ref chPreIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt8(ref chNextIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = stPvpSingleBattleEntry.unpack(ref srcBuf, cutVer);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }
    };
    /// <summary>
    /// A header of four signed bytes followed by up to ten PvpSingleBattleUnit entries. Only the
    /// first chBattleCnt entries are serialized, so the wire size changes with the count: 4 header
    /// bytes plus chBattleCnt unit encodings.
    /// </summary>
    public class PvpBattleInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public sbyte chHeadIdx;
        public sbyte chLastIdx;
        public sbyte chFreeIdx;
        public sbyte chBattleCnt;
        /// <summary>
        /// Holds ten pre-built units after construction. After unpack it holds exactly chBattleCnt
        /// units, because unpack replaces the array.
        /// </summary>
        public PvpSingleBattleUnit[] astPvpBattleUnitList;

        /// <summary>
        /// Fills every slot so construct() and pack can call into the entries without a null check.
        /// </summary>
        public PvpBattleInfo()
        {
            astPvpBattleUnitList = new PvpSingleBattleUnit[10];
            for (int i=0; i < 10; ++i)
            {
                astPvpBattleUnitList[i] = new PvpSingleBattleUnit();
            }
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 505;
        /// <summary>
        /// Sets head and last to -1 and free and count to 0, then resets all ten units, stopping at
        /// the first unit that reports an error. It indexes slots 0 to 9, so the array must still
        /// hold at least ten entries when this runs.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            chHeadIdx = (sbyte)(-1);
            chLastIdx = (sbyte)(-1);
            // The free index starts at 0 and the count at 0, so a freshly constructed message
            // packs to only the 4 header bytes.
            chFreeIdx = (sbyte)(0);
            chBattleCnt = (sbyte)(0);
            for (int i = 0; i < 10; ++i)
            {
                _error = astPvpBattleUnitList[i].construct();
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            return _error;
        }

        /// <summary>
        /// Same wrapper as in the other types: it validates the buffer, packs through the stream
        /// overload, and reports the buffer and the used size only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = pack(ref destBuf, cutVer);
        
            if (_error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
        }        

        /// <summary>
        /// Writes the four header bytes first, then checks the count, and only then writes the
        /// entries. A bad count therefore returns an error after the header is already in the
        /// buffer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // The order head, last, free, count is the wire layout that unpack mirrors byte for
            // byte.
            _error = destBuf.writeInt8(chHeadIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt8(chLastIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt8(chFreeIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt8(chBattleCnt);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            // chBattleCnt is an sbyte, so values from -128 to -1 are possible and are rejected
            // here. Values from 11 to 127 are caught by the next check.
            if (0 > chBattleCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < chBattleCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Covers an array that has been replaced by a shorter one. For example, after
            // unpacking a message with a count of 3, the array has length 3, and setting
            // chBattleCnt to 5 then gives TDR_ERR_VAR_ARRAY_CONFLICT instead of an index
            // exception.
            if (astPvpBattleUnitList.Length < chBattleCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Example: with chBattleCnt = 3, units 0, 1 and 2 are written after the header and
            // units 3 to 9 are skipped, whatever they contain.
            for (int i=0; i < chBattleCnt; ++i)
            {
                _error = astPvpBattleUnitList[i].pack(ref destBuf, cutVer);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }

            return _error;
        }

        /// <summary>
        /// Byte-array read wrapper. usedSize reflects the bytes read so far even when an error is
        /// returned.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _error;
        }        

        /// <summary>
        /// Reads the header, validates the count with the same range as pack, then rebuilds the
        /// unit array at exactly that length and fills it from the stream.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = srcBuf.readInt8(ref chHeadIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt8(ref chLastIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt8(ref chFreeIdx);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt8(ref chBattleCnt);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            // These checks run on the count just read. A count outside 0..10 stops the read before
            // any unit is parsed, and the existing array is left untouched.
            if (0 > chBattleCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < chBattleCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The old array is dropped here. Units already held by the caller are not reused, and
            // a count of 0 leaves an empty array.
            astPvpBattleUnitList = new PvpSingleBattleUnit[chBattleCnt];
            for (int i = 0; i < chBattleCnt; ++i)
            {
                astPvpBattleUnitList[i] = new PvpSingleBattleUnit();
            }
            // Allocation and reading are two separate loops. The array is therefore fully
            // populated before any read runs, so on an error the remaining slots still hold
            // default-constructed units rather than null.
            for (int i=0; i < chBattleCnt; ++i)
            {
                _error = astPvpBattleUnitList[i].unpack(ref srcBuf, cutVer);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }

            return _error;
        }
    };
    /// <summary>
    /// A fixed block of twenty 32-bit integers followed by one more 32-bit integer. Only version 1
    /// exists, so every encoding is 21 values, which is 84 bytes.
    /// </summary>
    public class MultiPveDropInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Sized to 20 by the constructor. Pack and unpack always index 0 to 19 and never check
        /// Length, so a replacement array must keep at least 20 entries.
        /// </summary>
        public int[] QualityList;
        public int iLastUpdateTime;

        public MultiPveDropInfo()
        {
            QualityList = new int[20];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Changes no field. Values left from a previous use stay in place until the next unpack
        /// overwrites them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return _error;
        }

        /// <summary>
        /// Same wrapper as the other types: the buffer and the byte count are returned only when
        /// the stream pack succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = pack(ref destBuf, cutVer);
        
            if (_error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
        }        

        /// <summary>
        /// The clamp and base checks always resolve to version 1 here. Every call therefore writes
        /// the full 84-byte layout with no optional fields.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // Writes all twenty slots in index order, including zeros, because the layout has no
            // count prefix.
            for (int i=0; i < 20; ++i)
            {
                _error = destBuf.writeInt32(QualityList[i]);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }

            _error = destBuf.writeInt32(iLastUpdateTime);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }

        /// <summary>
        /// usedSize is filled from the read buffer whether or not unpack succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _error;
        }        

        /// <summary>
        /// Reads the twenty slots straight into the existing array, then the last 32-bit value. If
        /// a read fails partway, earlier slots hold new data and later slots keep their old values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            for (int i=0; i < 20; ++i)
            {
                _error = srcBuf.readInt32(ref QualityList[i]);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }

            _error = srcBuf.readInt32(ref iLastUpdateTime);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }
    };
    /// <summary>
    /// Fifteen 32-bit fields, of which the first eight are always present and the last seven appear
    /// only at or above their own VERSION_ constant. The cut version therefore sets the encoded
    /// length.
    /// </summary>
    public class PvpBaseData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iPVPLadderLevel;
        public int iPVPLadderExp;
        public int iMilitaryRankLevel;
        public int iMilitaryRankExp;
        public int iEloValue;
        public int iPVPMoney;
        public int iPVPTotalWin;
        public int iPVPTotalFight;
        public int iTotalKillCount;
        public int iFreeModeEloValue;
        public int iPVPFreeMoveTotalWin;
        public int iPVPFreeMoveTotalFight;
        public int iFreeMoveLadderLevel;
        public int iFreeMoveLadderExp;
        public int iPVPLansEloValue;

        public PvpBaseData()
        {
        }
        /// <summary>
        /// BASEVERSION is 5, so a cut version from 1 to 4 is refused with TDR_ERR_CUTVER_TOO_SMALL.
        /// Zero still maps to CURRVERSION, which is 606.
        /// </summary>
        public static readonly uint BASEVERSION = 5;
        public static readonly uint CURRVERSION = 606;
        /// <summary>
        /// Each VERSION_ constant is the lowest cut version that carries that field. Fields that
        /// share a value, such as the two at 249 or the two at 482, come and go together.
        /// </summary>
        public static readonly uint VERSION_iTotalKillCount = 66;
        public static readonly uint VERSION_iFreeModeEloValue = 244;
        public static readonly uint VERSION_iPVPFreeMoveTotalWin = 249;
        public static readonly uint VERSION_iPVPFreeMoveTotalFight = 249;
        public static readonly uint VERSION_iFreeMoveLadderLevel = 482;
        public static readonly uint VERSION_iFreeMoveLadderExp = 482;
        public static readonly uint VERSION_iPVPLansEloValue = 606;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return _error;
        }

        /// <summary>
        /// Same byte-array wrapper as the other types: the buffer and usedSize change only on
        /// success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = pack(ref destBuf, cutVer);
        
            if (_error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
        }        

        /// <summary>
        /// Worked example: with cutVer 300, the eight base fields, iTotalKillCount (66),
        /// iFreeModeEloValue (244) and the two 249 fields are written, which is twelve values or 48
        /// bytes. The 482 and 606 fields are left out. With cutVer 0 or 606, all fifteen values are
        /// written, which is 60 bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // The first eight writes have no version guard because BASEVERSION already guarantees
            // they exist.
            _error = destBuf.writeInt32(iPVPLadderLevel);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iPVPLadderExp);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iMilitaryRankLevel);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iMilitaryRankExp);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iEloValue);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iPVPMoney);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iPVPTotalWin);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iPVPTotalFight);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;
            // The guards are checked in ascending version order, so the fields present at any cut
            // version always form an unbroken prefix of the field list.
            if (VERSION_iTotalKillCount <= cutVer)
            {
                _error = destBuf.writeInt32(iTotalKillCount);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            if (VERSION_iFreeModeEloValue <= cutVer)
            {
                _error = destBuf.writeInt32(iFreeModeEloValue);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            if (VERSION_iPVPFreeMoveTotalWin <= cutVer)
            {
                _error = destBuf.writeInt32(iPVPFreeMoveTotalWin);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            if (VERSION_iPVPFreeMoveTotalFight <= cutVer)
            {
                _error = destBuf.writeInt32(iPVPFreeMoveTotalFight);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            if (VERSION_iFreeMoveLadderLevel <= cutVer)
            {
                _error = destBuf.writeInt32(iFreeMoveLadderLevel);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            if (VERSION_iFreeMoveLadderExp <= cutVer)
            {
                _error = destBuf.writeInt32(iFreeMoveLadderExp);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            // Present only at the current version, 606. Any cut version from 5 to 605 stops the
            // layout just before this field.
            if (VERSION_iPVPLansEloValue <= cutVer)
            {
                _error = destBuf.writeInt32(iPVPLansEloValue);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            return _error;
        }

        /// <summary>
        /// usedSize is set from the read buffer even on failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _error;
        }        

        /// <summary>
        /// Must be called with the same cut version the sender packed with. A mismatch makes it
        /// read a different number of values than were written, and every field after the first
        /// difference is misread.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = srcBuf.readInt32(ref iPVPLadderLevel);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iPVPLadderExp);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iMilitaryRankLevel);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iMilitaryRankExp);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iEloValue);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iPVPMoney);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iPVPTotalWin);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iPVPTotalFight);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;
            // For a field that is absent at this cut version, the else branch sets it to 0, so no
            // value from an earlier unpack survives in that field.
            if (VERSION_iTotalKillCount <= cutVer)
            {
                _error = srcBuf.readInt32(ref iTotalKillCount);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                // Example: with cutVer 50, the kill count is not in the stream and is set to 0
                // here, along with the six later optional fields.
                iTotalKillCount = 0;
            }
            if (VERSION_iFreeModeEloValue <= cutVer)
            {
                _error = srcBuf.readInt32(ref iFreeModeEloValue);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iFreeModeEloValue = 0;
            }
            if (VERSION_iPVPFreeMoveTotalWin <= cutVer)
            {
                _error = srcBuf.readInt32(ref iPVPFreeMoveTotalWin);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iPVPFreeMoveTotalWin = 0;
            }
            if (VERSION_iPVPFreeMoveTotalFight <= cutVer)
            {
                _error = srcBuf.readInt32(ref iPVPFreeMoveTotalFight);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iPVPFreeMoveTotalFight = 0;
            }
            if (VERSION_iFreeMoveLadderLevel <= cutVer)
            {
                _error = srcBuf.readInt32(ref iFreeMoveLadderLevel);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iFreeMoveLadderLevel = 0;
            }
            if (VERSION_iFreeMoveLadderExp <= cutVer)
            {
                _error = srcBuf.readInt32(ref iFreeMoveLadderExp);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iFreeMoveLadderExp = 0;
            }
            // The last optional field. Whichever branch runs, every field of the object holds
            // either a value from the stream or 0 when this method returns without error.
            if (VERSION_iPVPLansEloValue <= cutVer)
            {
                _error = srcBuf.readInt32(ref iPVPLansEloValue);
                if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                    return _error;
            }
            else
            {
                iPVPLansEloValue = 0;
            }
            return _error;
        }
    };
    /// <summary>
    /// Two 32-bit integers, iMapID then iPassTime, in a single version, so every encoding is 8
    /// bytes.
    /// </summary>
    public class MultiPvePassData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iMapID;
        public int iPassTime;

        public MultiPvePassData()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Changes nothing. Both fields keep whatever values they had, which is 0 on a new
        /// instance.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return _error;
        }

        /// <summary>
        /// Same byte-array wrapper: buffer and usedSize are updated only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = pack(ref destBuf, cutVer);
        
            if (_error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _error;
        }        

        /// <summary>
        /// Writes iMapID then iPassTime. unpack reads them in this order, so swapping the two
        /// writes would swap the values on the receiving side.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = destBuf.writeInt32(iMapID);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = destBuf.writeInt32(iPassTime);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }

        /// <summary>
        /// usedSize reports the bytes read before any error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _error;
        }        

        /// <summary>
        /// Reads the two fields in pack order. If the second read fails, iMapID already holds the
        /// new value while iPassTime keeps its old one.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            _error = srcBuf.readInt32(ref iMapID);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            _error = srcBuf.readInt32(ref iPassTime);
            if (_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                return _error;

            return _error;
        }
    };
}
