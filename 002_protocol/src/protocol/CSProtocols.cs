/*
 * Defines message records that write themselves field by field into a byte buffer and read
 * themselves back in the same order, returning a TDR error code instead of throwing. Every type
 * follows one path. The byte-array pack or unpack wraps the caller's array in a write or read
 * buffer and calls the buffer overload. That overload clamps the requested cut version, then
 * transfers each field in declaration order and stops at the first non-success code. Fields tied
 * to a VERSION_ constant are only transferred when the cut version reaches that constant, so an
 * older cut version yields a shorter layout. Nested records and array elements are handled by
 * calling their own buffer overloads with the same cut version, and variable-length arrays are
 * preceded by a signed count that bounds how many elements follow.
 */
namespace protocol
{
    /// <summary>
    /// Holds a count-prefixed list of up to 12 MonthSignSingleCfg records. Only the first
    /// iMonthCount entries of astMonthSignInfo appear on the wire; any slots beyond that count are
    /// ignored by pack.
    /// </summary>
    public class GlobalMonthSignCfg : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Fills all 12 slots with fresh elements, so pack can index any entry up to the maximum
        /// count without hitting a null. iMonthCount keeps its default of 0, so a freshly built
        /// object packs as just the count prefix.
        /// </summary>
        public GlobalMonthSignCfg()
        {
            astMonthSignInfo = new MonthSignSingleCfg[12];
            for (int i = 0; i < 12; i++)
            {
                astMonthSignInfo[i] = new MonthSignSingleCfg();
            }
        }

        /// <summary>
        /// Reports success without touching any field. It does not reset iMonthCount or the array,
        /// so calling it does not clear a reused instance.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before anything is
        /// written. On success the caller's buffer and usedSize are replaced from destBuf. On
        /// failure both keep the values that were passed in, so usedSize says nothing about a
        /// failed pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        /// <summary>
        /// Writes the count prefix, then exactly that many elements. It returns at the first failed
        /// write, and destBuf keeps whatever was written before that point.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cut version of 0 selects the newest layout, and any request above CURRVERSION is
            // lowered to it. For example, cutVer 0 and cutVer 1000 both become 630 here, while 300
            // is kept as is.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // With BASEVERSION at 1 this branch cannot be taken, because cutVer is at least 1
            // after the clamp above. It only starts rejecting requests if BASEVERSION is raised
            // above 1.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before it is validated. When one of the three checks below
            // fails, the count has already been appended to destBuf by the time the error is
            // returned.
            _error_ = destBuf.writeInt32(iMonthCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Valid counts run from 0 to 12 and must also fit the current array. For example,
            // after an unpack of 3 months the array has only 3 slots, so a later pack with
            // iMonthCount 5 returns TDR_ERR_VAR_ARRAY_CONFLICT even though 5 is within 12.
            if (0 > iMonthCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (12 < iMonthCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (astMonthSignInfo.Length < iMonthCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < iMonthCount; i++)
            {
                // Each element receives the same clamped cutVer, so any version gates inside the
                // nested records follow the outer request.
                _error_ = astMonthSignInfo[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }

            return _error_;
        }

        /// <summary>
        /// Same input checks as pack. Unlike pack, usedSize is assigned whether or not unpacking
        /// succeeded, so after a failure it reflects srcBuf at the point where reading stopped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        /// <summary>
        /// Reads the count, checks its range, rebuilds the element array to that size and then
        /// reads each element in order.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iMonthCount is overwritten before the range checks run. A rejected count, such as -1
            // or 13, therefore stays in the object after the error is returned.
            _error_ = srcBuf.readInt32(ref iMonthCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Applies the same 0 to 12 range as pack. There is no array-length check here because
            // the array is rebuilt to exactly the count just below.
            if (0 > iMonthCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (12 < iMonthCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the 12 preallocated slots with exactly iMonthCount new ones, and a count of
            // 0 leaves an empty array. Any later pack of this object must keep iMonthCount within
            // this new length or it fails with TDR_ERR_VAR_ARRAY_CONFLICT.
            astMonthSignInfo = new MonthSignSingleCfg[iMonthCount];
            for (int i = 0; i < iMonthCount; i++)
            {
                astMonthSignInfo[i] = new MonthSignSingleCfg();
            }
            // Elements are read in order. If one fails, the ones after it stay freshly constructed
            // and unread.
            for (int i = 0; i < iMonthCount; i++)
            {
                _error_ = astMonthSignInfo[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// No field of this type has its own VERSION_ gate, so the cut version only affects what
        /// the nested elements do with it.
        /// </summary>
        public static readonly uint CURRVERSION = 630;
        /// <summary>
        /// Number of valid leading entries in astMonthSignInfo, and also the count prefix on the
        /// wire.
        /// </summary>
        public int iMonthCount;
        public MonthSignSingleCfg[] astMonthSignInfo;
    }

    /// <summary>
    /// Fixed record of three fields with no arrays and no version gates: two signed 32-bit values
    /// followed by one unsigned 8-bit value.
    /// </summary>
    public class SkipChlgData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public SkipChlgData()
        {
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        /// <summary>
        /// Same wrapper contract as the other records: the array is validated first, and buffer and
        /// usedSize are updated only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        /// <summary>
        /// Writes iSkipChlgResId, then iExpireDate, then bSkipChlgIsChoose. Unpack reads them in
        /// this same order, so the two methods must be changed together.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = destBuf.writeInt32(iSkipChlgResId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeInt32(iExpireDate);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Written as an unsigned 8-bit value, so every byte value from 0 to 255 round-trips
            // unchanged.
            _error_ = destBuf.writeUInt8(bSkipChlgIsChoose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        /// <summary>
        /// As in every unpack wrapper here, usedSize is assigned even when the inner unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // A failure partway through leaves the fields read before it updated and the remaining
            // fields at their previous values.
            _error_ = srcBuf.readInt32(ref iSkipChlgResId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readInt32(ref iExpireDate);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readUInt8(ref bSkipChlgIsChoose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// BASEVERSION and CURRVERSION are both 1, so every request clamps to cut version 1 and the
        /// layout never varies.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        public int iSkipChlgResId;
        public int iExpireDate;
        public byte bSkipChlgIsChoose;
    }

    /// <summary>
    /// Record with three signed 32-bit totals, a nested ChlgDropList, and two fixed-size arrays
    /// that exist on the wire only from version 200.
    /// </summary>
    public class SkipChlgInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Creates every nested object up front because pack and unpack index all 5 item slots and
        /// all 4 score slots without null checks.
        /// </summary>
        public SkipChlgInfo()
        {
            stChlgDropList = new ChlgDropList();
            astItemsDropUnit = new CSItemEntry[5];
            for (int i = 0; i < 5; i++)
            {
                astItemsDropUnit[i] = new CSItemEntry();
            }
            Scores = new int[4];
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        /// <summary>
        /// Writes the three integers, then the drop list, then the version-gated item entries and
        /// scores. It stops at the first failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = destBuf.writeInt32(iProgress);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeInt32(iGoldNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeInt32(iChlgMoney);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // The drop list is always written, whatever the cut version, and it receives the same
            // cutVer as this record.
            _error_ = stChlgDropList.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Gate at 200. With cutVer 150 this loop is skipped and the record ends after the drop
            // list. With cutVer 0, which clamps to 200, or with 200 itself, all five entries are
            // written. These arrays have no count prefix, so reader and writer must use the same
            // cut version to agree on whether the entries are present.
            if (VERSION_astItemsDropUnit <= cutVer)
            {
                // All five slots are written whether or not they carry meaningful data.
                for (int i = 0; i < 5; i++)
                {
                    _error_ = astItemsDropUnit[i].pack(ref destBuf, cutVer);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                    {
                        return _error_;
                    }
                }
            }
            // Scores use the same gate value as the item entries, so both blocks are present or
            // both are absent. Changing only one of the two constants would make them appear
            // independently.
            if (VERSION_Scores <= cutVer)
            {
                for (int i = 0; i < 4; i++)
                {
                    _error_ = destBuf.writeInt32(Scores[i]);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                    {
                        return _error_;
                    }
                }
            }

            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        /// <summary>
        /// Mirrors pack: three integers, the drop list, then the two gated arrays, each read only
        /// when cutVer allows it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = srcBuf.readInt32(ref iProgress);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readInt32(ref iGoldNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readInt32(ref iChlgMoney);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = stChlgDropList.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Must use the same gate as pack so the read position lines up with what a writer at
            // that cut version produced.
            if (VERSION_astItemsDropUnit <= cutVer)
            {
                for (int i = 0; i < 5; i++)
                {
                    _error_ = astItemsDropUnit[i].unpack(ref srcBuf, cutVer);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                    {
                        return _error_;
                    }
                }
            }
            else
            {
                // When the cut version predates the item entries, each entry's construct() is
                // called instead of reading it, and any failure from it is returned.
                for (int i = 0; i < 5; i++)
                {
                    _error_ = astItemsDropUnit[i].construct();
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                    {
                        return _error_;
                    }
                }
            }
            // There is no else branch here, so for cut versions below 200 Scores keeps whatever
            // values it already held.
            if (VERSION_Scores <= cutVer)
            {
                for (int i = 0; i < 4; i++)
                {
                    _error_ = srcBuf.readInt32(ref Scores[i]);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                    {
                        return _error_;
                    }
                }
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// The newest layout and both field gates share the value 200, so the only two layouts are
        /// the one before 200 and the full one.
        /// </summary>
        public static readonly uint CURRVERSION = 200;
        public static readonly uint VERSION_astItemsDropUnit = 200;
        public static readonly uint VERSION_Scores = 200;
        public int iProgress;
        public int iGoldNum;
        public int iChlgMoney;
        public ChlgDropList stChlgDropList;
        public CSItemEntry[] astItemsDropUnit;
        public int[] Scores;
    }

    /// <summary>
    /// Count-prefixed list of up to 3 signed 32-bit item IDs.
    /// </summary>
    public class CarryItem : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public CarryItem()
        {
            // Three slots are preallocated so pack can write up to the maximum count. iCount
            // starts at 0, so a new object packs as just the count.
            ItemIDList = new int[3];
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // As in GlobalMonthSignCfg, the count is written before it is validated, so a rejected
            // count is already in destBuf when the error returns.
            _error_ = destBuf.writeInt32(iCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Accepts counts from 0 to 3. For example, iCount 2 writes the count and then
            // ItemIDList[0] and ItemIDList[1], while iCount 4 returns TDR_ERR_REFER_SURPASS_COUNT
            // after the count has been written.
            if (0 > iCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (3 < iCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (ItemIDList.Length < iCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < iCount; i++)
            {
                _error_ = destBuf.writeInt32(ItemIDList[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }

            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iCount is stored before validation, so a rejected value remains in the object after
            // the error.
            _error_ = srcBuf.readInt32(ref iCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            if (0 > iCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (3 < iCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Resizes ItemIDList to exactly iCount. After unpacking a count of 1, the list has one
            // element, so a later pack with iCount 2 fails with TDR_ERR_VAR_ARRAY_CONFLICT.
            ItemIDList = new int[iCount];

            for (int i = 0; i < iCount; i++)
            {
                // Reading through a ref to the array element stores each value directly into
                // ItemIDList.
                _error_ = srcBuf.readInt32(ref ItemIDList[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iCount;
        public int[] ItemIDList;
    }

    /// <summary>
    /// Pair of signed 32-bit values, iLongitudeE6 then iLatitudeE6, with no version gates.
    /// </summary>
    public class LbsLocation : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public LbsLocation()
        {
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Order matters: iLongitudeE6 is first on the wire. Swapping the two writes without
            // also swapping the reads in unpack would exchange the values.
            _error_ = destBuf.writeInt32(iLongitudeE6);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeInt32(iLatitudeE6);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = srcBuf.readInt32(ref iLongitudeE6);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // A failure here leaves iLongitudeE6 already updated from the buffer while iLatitudeE6
            // keeps its old value.
            _error_ = srcBuf.readInt32(ref iLatitudeE6);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Both versions are 1, so every request clamps to cut version 1 and the two-field layout
        /// is fixed.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        public int iLongitudeE6;
        public int iLatitudeE6;
    }

    /// <summary>
    /// Two always-present signed 32-bit fields, plus iUnlocked, which is on the wire only from
    /// version 447.
    /// </summary>
    public class EquipScheme : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public EquipScheme()
        {
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = destBuf.writeInt32(iMainHand);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeInt32(iOffHand);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // With cutVer 446, only iMainHand and iOffHand are written. cutVer 0 clamps to 447, so
            // iUnlocked is included.
            if (VERSION_iUnlocked <= cutVer)
            {
                _error_ = destBuf.writeInt32(iUnlocked);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }

            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error_ = srcBuf.readInt32(ref iMainHand);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readInt32(ref iOffHand);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // Uses the same 447 gate as pack, so a reader at an older cut version does not try to
            // read a field that the matching writer never wrote.
            if (VERSION_iUnlocked <= cutVer)
            {
                _error_ = srcBuf.readInt32(ref iUnlocked);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
                {
                    return _error_;
                }
            }
            else
            {
                // Older layouts carry no iUnlocked, so it is set to 0 explicitly instead of
                // keeping a value from an earlier use of the object.
                iUnlocked = 0;
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION equals the gate for iUnlocked, so the newest layout always includes that
        /// field.
        /// </summary>
        public static readonly uint CURRVERSION = 447;
        public static readonly uint VERSION_iUnlocked = 447;
        public int iMainHand;
        public int iOffHand;
        public int iUnlocked;
    }

    /// <summary>
    /// Fixed record of three fields with mixed widths: an unsigned 64-bit ullRoleId, a signed
    /// 32-bit iCount and an unsigned 32-bit dwLastInviteTime.
    /// </summary>
    public class OffInviteFriInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public OffInviteFriInfo()
        {
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _pack_ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _pack_ret_)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return _pack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The 64-bit value goes first. Every later field's position depends on this width
            // matching in pack and unpack.
            _error_ = destBuf.writeUInt64(ullRoleId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            // iCount here is a plain value, not an array length, so unlike the count fields
            // elsewhere in this file no range check is applied to it.
            _error_ = destBuf.writeInt32(iCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = destBuf.writeUInt32(dwLastInviteTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _unpack_ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return _unpack_ret_;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType _error_ = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Read widths must match the write widths above exactly, or each later field would be
            // read from the wrong position in srcBuf.
            _error_ = srcBuf.readUInt64(ref ullRoleId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readInt32(ref iCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            _error_ = srcBuf.readUInt32(ref dwLastInviteTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error_)
            {
                return _error_;
            }

            return _error_;
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Both versions are 1, so this three-field layout is the same for every requested cut
        /// version.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        public ulong ullRoleId;
        public int iCount;
        public uint dwLastInviteTime;
    }
}
