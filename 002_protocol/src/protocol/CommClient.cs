/*
 * Defines fixed-layout records that turn themselves into bytes and back through the
 * tsf4g_tdr_csharp write and read buffers. Each record has a byte[] overload of pack and unpack
 * that checks the array and size, wraps the array in a TdrWriteBuf or TdrReadBuf, and hands off to
 * the buffer-taking overload. That overload clamps the caller's cut version, then writes or reads
 * the fields in declaration order and stops at the first error code that is not TDR_NO_ERROR.
 * Fields tagged with a later version travel only when the clamped cut version reaches them. The
 * pack methods add no tags or lengths, so unpack must use the cut version the packer used.
 */
using System;

namespace protocol
{
    // Summary:
    //     跨天PVE关卡组队掉落展示通知(服务器通知CS,只要trunkID，subId都不为空始终要回应)
    public class CSMultiPveSubDropShowRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Starts with a ten-slot list, matching the upper bound of 10 that pack and unpack put on
        /// iSubDropCnt. A successful unpack replaces this array with one sized to the received
        /// count.
        /// </summary>
        public CSMultiPveSubDropShowRsp()
        {
            SubDropIdList = new int[10];
        }

        /// <summary>
        /// Both versions are 1, so any cut version clamps to 1 and no field in this record is
        /// version-gated.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iSubLvlId;	// 副本内子关卡ID
        /// <summary>
        /// Also acts as the element count for SubDropIdList on the wire. It must lie in 0..10, and
        /// when packing it must not exceed the array's current length.
        /// </summary>
        public int iSubDropCnt;	// 本次子关卡掉落参考数量
        /// <summary>
        /// Only the first iSubDropCnt entries are serialised. Slots past that are ignored by pack
        /// and do not exist after unpack.
        /// </summary>
        public int[] SubDropIdList;// 掉落Id列表

        /// <summary>
        /// Changes no field and always returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
             tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Serialises into the first size bytes of buffer. size may be smaller than the array but
        /// not larger. buffer and usedSize are written back only when packing succeeds, so on any
        /// error usedSize keeps the caller's value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size that claims more bytes than the array
            // holds. This happens before any write buffer is created.
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer is reassigned from the write buffer's start, so the caller's variable
                // refers to the array the bytes went into.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes iSubLvlId, iSubDropCnt and then the first iSubDropCnt ids, each as a 32-bit
        /// integer. Example: iSubDropCnt = 3 with a ten-slot list writes 2 + 3 = 5 integers, 20
        /// bytes, and slots 3..9 are skipped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cut version of 0, or one above CURRVERSION, is replaced by CURRVERSION. Lower
            // non-zero values are kept as given.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // A cut version below BASEVERSION is refused before anything is written.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32((Int32)iSubLvlId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count is written before it is checked. If one of the checks below fails, the two
            // integers are already in destBuf, while the byte[] overload still reports failure.
            iRet = destBuf.writeInt32((Int32)iSubDropCnt);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Three checks run in order. A negative count fails, a count above the fixed capacity
            // of 10 fails, and a count above the array's length fails. The third can happen after
            // unpack has shrunk the array to a smaller count.
            if (0 > iSubDropCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < iSubDropCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (SubDropIdList.Length < iSubDropCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Any failing write returns at once, leaving the ids written so far in destBuf.
            for (int i = 0; i < iSubDropCnt; ++i)
            {
                iRet = destBuf.writeInt32((Int32)SubDropIdList[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Parses from the first size bytes of buffer. Unlike pack, usedSize is updated whether or
        /// not unpack succeeds, so after an error it holds the read buffer's used size at the point
        /// of failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the fields in the order pack writes them. It applies the same 0..10 bound to the
        /// count before it allocates anything.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            // The value is read into a temporary seeded from the current field and copied back
            // before the error check. On a failed read the field takes whatever the temporary
            // holds after the call.
            Int32 temp_iSubLvlId = iSubLvlId;
                iRet = srcBuf.readInt32(ref temp_iSubLvlId);
                iSubLvlId = (Int32)temp_iSubLvlId;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iSubDropCnt = iSubDropCnt;
                iRet = srcBuf.readInt32(ref temp_iSubDropCnt);
                iSubDropCnt = (Int32)temp_iSubDropCnt;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // These bounds guard the allocation below. A corrupt count such as -1 or 1000 fails
            // here instead of creating an invalid or very large array.
            if (0 > iSubDropCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < iSubDropCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
           // The list becomes an array exactly iSubDropCnt long, so a count of 0 gives an empty
           // array and the ten-slot array from the constructor is dropped. To pack this object
           // again with a larger count, assign a large enough array first.
           SubDropIdList = new int[iSubDropCnt];
                       // Each id is read into a fresh zero-filled slot. If a read fails partway,
                       // the earlier slots keep their ids and the later slots stay zero.
                       for (int i = 0; i < iSubDropCnt; ++i)
            {
            Int32 temp_Ref_SubDropIdList = SubDropIdList[i];
                iRet = srcBuf.readInt32(ref temp_Ref_SubDropIdList);
                SubDropIdList[i] = (Int32)temp_Ref_SubDropIdList;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     匹配武器必杀模式请求
    public class CSMatchWeaponSuperModeReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Allocates the target position up front, so pack and unpack can call into it without a
        /// null check.
        /// </summary>
        public CSMatchWeaponSuperModeReq()
        {
            stTargetPosition = new CSVector3s();
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION equals VERSION_stTargetPosition, so the default cut version of 0 clamps to
        /// 632 and carries the position. Only an explicit cut version from 1 to 631 leaves it out.
        /// </summary>
        public static readonly uint CURRVERSION = 632;
        public int iWeaponResId;	// 道具Id
        /// <summary>
        /// Sent as a single signed byte. Neither pack nor unpack checks its range.
        /// </summary>
        public sbyte chIsEnterSuperMode;	// 匹配是进入必杀模式还是退出匹配模式
        /// <summary>
        /// Always serialised as a 32-bit integer between the flag and the position. It must keep
        /// its place for later fields to line up.
        /// </summary>
        public int iReserve1;	// 备用
        /// <summary>
        /// A cut version below this value leaves stTargetPosition off the wire.
        /// </summary>
        public static readonly UInt32 VERSION_stTargetPosition = 632;
        public CSVector3s stTargetPosition;	// 目标位置

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Same wrapper contract as the other records: size must not exceed the array's length, and
        /// buffer and usedSize are written back only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the weapon id (4 bytes), the enter flag (1 byte) and the reserve (4 bytes), then
        /// the position when the cut version allows it. Example: cutVer 600 stays 600 and gives a
        /// 9-byte record without the position; cutVer 0 becomes 632 and appends the position.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32((Int32)iWeaponResId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8((SByte)chIsEnterSuperMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iReserve1);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The clamped cutVer is passed to the nested record, so it applies its own versioning
            // against the same number.
            if (VERSION_stTargetPosition <= cutVer)
            {
                iRet = stTargetPosition.pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Wraps the array in a TdrReadBuf and refreshes usedSize from it even when the versioned
        /// unpack returns an error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Must be called with the cut version the sender used. Reading a 9-byte record with cutVer
        /// 0 tries to read a position that is not there, and reading a full record with cutVer 600
        /// leaves the position bytes unread.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            Int32 temp_iWeaponResId = iWeaponResId;
                iRet = srcBuf.readInt32(ref temp_iWeaponResId);
                iWeaponResId = (Int32)temp_iWeaponResId;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            // Read as one signed byte, mirroring writeInt8 in pack.
            SByte temp_chIsEnterSuperMode = chIsEnterSuperMode;
                iRet = srcBuf.readInt8(ref temp_chIsEnterSuperMode);
                chIsEnterSuperMode = (SByte)temp_chIsEnterSuperMode;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iReserve1 = iReserve1;
                iRet = srcBuf.readInt32(ref temp_iReserve1);
                iReserve1 = (Int32)temp_iReserve1;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The same clamped cut version decides whether the position is read, so this test
            // matches the one in pack for equal inputs.
            if (VERSION_stTargetPosition <= cutVer)
            {
                iRet = stTargetPosition.unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // When the cut version predates the position, nothing is read for it and its
                // construct method is called instead. Its error code is passed back like a read
                // failure.
                iRet = stTargetPosition.construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     施放必杀武器时，SM下发给场景，场景通知给自己
    public class CSMatchWeaponSuperModeNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Allocates the position, so the version-gated branches in pack and unpack always have an
        /// object to work on. The wire layout matches CSMatchWeaponSuperModeReq field for field, so
        /// bytes packed by one unpack into the other.
        /// </summary>
        public CSMatchWeaponSuperModeNotify()
        {
            stTargetPosition = new CSVector3s();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 632;
        /// <summary>
        /// The position is carried only when the clamped cut version is at least 632, which
        /// includes the default cut version of 0.
        /// </summary>
        public static readonly uint VERSION_stTargetPosition = 632;
        public int iWeaponResId;	// 道具Id
        /// <summary>
        /// Limited by its sbyte type to -128..127 and written as a single signed byte.
        /// </summary>
        public sbyte chIsEnterSuperMode;	// 匹配是进入必杀模式还是退出必杀模式
        public int iReserve1;	// 备用
        public CSVector3s stTargetPosition;	// 给自身发送匹配武器必杀施放时的目标位置

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Checks the array and size, packs through a TdrWriteBuf, and writes back buffer and
        /// usedSize only when every field was written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes 9 bytes of scalars and then, when the clamped cut version is 632, the nested
        /// position. The first failing write stops the method with its error code.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32((Int32)iWeaponResId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8((SByte)chIsEnterSuperMode);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iReserve1);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Passes the clamped cut version down so the position's own fields are versioned
            // against the same number.
            if (VERSION_stTargetPosition <= cutVer)
            {
                iRet = stTargetPosition.pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Same wrapper as pack, except that usedSize is refreshed even when the inner unpack
        /// fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads back exactly what pack wrote for the same cut version. A mismatched cut version
        /// shifts or drops the position bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            // The temporary-and-copy-back pattern means a failed read can still overwrite the
            // field before the error returns. Later fields keep their earlier values.
            Int32 temp_iWeaponResId = iWeaponResId;
                iRet = srcBuf.readInt32(ref temp_iWeaponResId);
                iWeaponResId = (Int32)temp_iWeaponResId;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            SByte temp_chIsEnterSuperMode = chIsEnterSuperMode;
                iRet = srcBuf.readInt8(ref temp_chIsEnterSuperMode);
                chIsEnterSuperMode = (SByte)temp_chIsEnterSuperMode;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iReserve1 = iReserve1;
                iRet = srcBuf.readInt32(ref temp_iReserve1);
                iReserve1 = (Int32)temp_iReserve1;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Mirrors the version test in pack, so both sides agree on whether the position bytes
            // are present.
            if (VERSION_stTargetPosition <= cutVer)
            {
                iRet = stTargetPosition.unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // With an older cut version no bytes are consumed for the position; construct is
                // called on the existing object instead.
                iRet = stTargetPosition.construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     操作优化1767
    //     新地图编辑相关的脚本参数结构体
    public class SkillAttackAddEventParam : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Has no reference-type members, so the constructor leaves all three fields at zero.
        /// </summary>
        public SkillAttackAddEventParam()
        {
        }

        /// <summary>
        /// With both versions at 1, every cut version clamps to 1 and the layout never varies.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Its ushort type limits it to 0..65535, and it is written as an unsigned 16-bit value.
        /// </summary>
        public ushort wTiggerNpcID;	// 触发NPC的ID
        public ushort wTargertNpcID;	// 目标NPC
        public int iEventID;	// 触发的事件ID

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Checks the array and size, then packs through a TdrWriteBuf. buffer and usedSize are
        /// updated only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes 2 + 2 + 4 = 8 bytes in field order: trigger NPC id, target NPC id, event id.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt16((UInt16)wTiggerNpcID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16((UInt16)wTargertNpcID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Signed 32-bit, so negative event ids pass through unchanged.
            iRet = destBuf.writeInt32((Int32)iEventID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is taken from the read buffer after the inner unpack, whatever its result.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the same 8 bytes in the same order. The first failing read is returned, and the
        /// fields after it keep their previous values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            UInt16 temp_wTiggerNpcID = wTiggerNpcID;
                iRet = srcBuf.readUInt16(ref temp_wTiggerNpcID);
                wTiggerNpcID = (UInt16)temp_wTiggerNpcID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            UInt16 temp_wTargertNpcID = wTargertNpcID;
                iRet = srcBuf.readUInt16(ref temp_wTargertNpcID);
                wTargertNpcID = (UInt16)temp_wTargertNpcID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iEventID = iEventID;
                iRet = srcBuf.readInt32(ref temp_iEventID);
                iEventID = (Int32)temp_iEventID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     补充血量参数
    public class AddHPPercentEventParam : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// All fields are value types, so they start at zero and nothing needs allocating.
        /// </summary>
        public AddHPPercentEventParam()
        {
        }

        /// <summary>
        /// Both versions are 1, so every cut version clamps to 1 and the five-byte layout is fixed.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ushort wTiggerNpcID;	// 触发NPC的ID
        /// <summary>
        /// Serialised as an unsigned 16-bit value directly after wTiggerNpcID.
        /// </summary>
        public ushort wTargertObjectID;
        /// <summary>
        /// An unsigned byte, so the stored value is 0..255. Neither pack nor unpack caps it at 100.
        /// </summary>
        public byte bAddHPPercent;	// 加血的比例

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Same byte[] wrapper as the other records. A size larger than the array is refused, and
        /// outputs change only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes 2 + 2 + 1 = 5 bytes: trigger id, target object id, then the percentage.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt16((UInt16)wTiggerNpcID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16((UInt16)wTargertObjectID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8((Byte)bAddHPPercent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Refreshes usedSize from the read buffer even when the inner unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads two unsigned 16-bit values and one unsigned byte in the order pack writes them,
        /// returning at the first failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            UInt16 temp_wTiggerNpcID = wTiggerNpcID;
                iRet = srcBuf.readUInt16(ref temp_wTiggerNpcID);
                wTiggerNpcID = (UInt16)temp_wTiggerNpcID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            UInt16 temp_wTargertObjectID = wTargertObjectID;
                iRet = srcBuf.readUInt16(ref temp_wTargertObjectID);
                wTargertObjectID = (UInt16)temp_wTargertObjectID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            // Read as one unsigned byte to match writeUInt8 in pack.
            Byte temp_bAddHPPercent = bAddHPPercent;
                iRet = srcBuf.readUInt8(ref temp_bAddHPPercent);
                bAddHPPercent = (Byte)temp_bAddHPPercent;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     操作优化1767
    //     新地图编辑相关的脚本参数结构体
    public class DiedTiggerBossAEventParam : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// All fields are value types and start at zero.
        /// </summary>
        public DiedTiggerBossAEventParam()
        {
        }

        /// <summary>
        /// Both versions are 1, so the layout never depends on the cut version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ushort wTiggerNpcID;	// 触发NPC的ID
        /// <summary>
        /// Signed 32-bit and written right after the 16-bit trigger id; pack writes nothing between
        /// them.
        /// </summary>
        public int iTiggerNpcTag;
        public int iObjectNpcTag;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Same wrapper as the other records: the array and size are checked first, and buffer and
        /// usedSize are written back only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes 2 + 4 + 4 = 10 bytes: the 16-bit trigger id, then the two 32-bit tags.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt16((UInt16)wTiggerNpcID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iTiggerNpcTag);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iObjectNpcTag);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set from the read buffer after the inner unpack, whether or not it
        /// succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the 10 bytes in the order pack wrote them. A failed read returns at once, and
        /// later fields keep their previous values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            UInt16 temp_wTiggerNpcID = wTiggerNpcID;
                iRet = srcBuf.readUInt16(ref temp_wTiggerNpcID);
                wTiggerNpcID = (UInt16)temp_wTiggerNpcID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iTiggerNpcTag = iTiggerNpcTag;
                iRet = srcBuf.readInt32(ref temp_iTiggerNpcTag);
                iTiggerNpcTag = (Int32)temp_iTiggerNpcTag;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iObjectNpcTag = iObjectNpcTag;
                iRet = srcBuf.readInt32(ref temp_iObjectNpcTag);
                iObjectNpcTag = (Int32)temp_iObjectNpcTag;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }


    // Summary:
    //     操作优化1767
    //     新地图编辑相关的脚本参数结构体
    public class BossBReliveBossAEventParam : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Same 10-byte layout as DiedTiggerBossAEventParam, so bytes packed by one unpack into the
        /// other without error. Only the context the record is used in tells them apart.
        /// </summary>
        public BossBReliveBossAEventParam()
        {
        }

        /// <summary>
        /// Both versions are 1, so every cut version clamps to 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public ushort wTiggerNpcID;	// 触发NPC的ID
        /// <summary>
        /// Signed 32-bit tag written after the 16-bit trigger id.
        /// </summary>
        public int iTiggerNpcTag;
        public int iObjectNpcTag;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
 
            return iRet;
        }

        /// <summary>
        /// Checks the array and size, packs through a TdrWriteBuf, and writes back buffer and
        /// usedSize only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0))|| (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the trigger id as 16 bits and both tags as 32 bits, 10 bytes in all, stopping at
        /// the first failed write.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt16((UInt16)wTiggerNpcID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iTiggerNpcTag);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iObjectNpcTag);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize reflects the read buffer after the inner unpack, on success or failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the same three fields in the same order. Any failed read ends the method with that
        /// error, and the fields not yet read keep their values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            {
            UInt16 temp_wTiggerNpcID = wTiggerNpcID;
                iRet = srcBuf.readUInt16(ref temp_wTiggerNpcID);
                wTiggerNpcID = (UInt16)temp_wTiggerNpcID;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            Int32 temp_iTiggerNpcTag = iTiggerNpcTag;
                iRet = srcBuf.readInt32(ref temp_iTiggerNpcTag);
                iTiggerNpcTag = (Int32)temp_iTiggerNpcTag;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            {
            // Last field of the record. After it succeeds, the read buffer has taken exactly 10
            // bytes.
            Int32 temp_iObjectNpcTag = iObjectNpcTag;
                iRet = srcBuf.readInt32(ref temp_iObjectNpcTag);
                iObjectNpcTag = (Int32)temp_iObjectNpcTag;
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
     }

}
