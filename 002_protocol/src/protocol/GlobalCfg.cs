/*
 * Serializes two message types to and from TDR binary buffers. The first is a request carrying a
 * counted list of up to 10 Int32 IDs; the second is a record of two Int32 values plus a
 * zero-terminated byte string of at most 256 bytes on the wire. Each type has a byte-array
 * pack/unpack pair that checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and calls the
 * stream overload. That overload clamps the cut version, then writes or reads fields in
 * declaration order and returns the first non-success TdrError code it meets. Pack and unpack must
 * visit fields in the same order, so a field added to one side must appear at the same position in
 * the other.
 */
using System;
using protocol;
using tsf4g_tdr_csharp;

namespace protocol
{
    //rpc接口中的接收类
    //接收数据类
    public class CSGlobalCfgReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Preallocates ID at the maximum count of 10 so a caller can fill entries and set iNum
        /// before packing without allocating.
        /// </summary>
        public CSGlobalCfgReq()
        {
            ID = new Int32[10];
        }

        /// <summary>
        /// Both version constants are 1, so the cutVer clamping in pack and unpack turns an input
        /// of 0, 1 or 5 into 1.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Written before ID; it tells how many leading ID entries go on the wire and must lie in
        /// 0..10.
        /// </summary>
        public Int32 iNum;
        public Int32[] ID;

        /// <summary>
        /// Leaves every field as it is and reports success; it performs no reset.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Fails with an invalid-parameter code for a null or empty array, or when size exceeds the
        /// array length. buffer and usedSize are updated only on success, so after a failure the
        /// caller's usedSize keeps its old value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means the current version, and a value above CURRVERSION is lowered to
            // it; for example, 0 or 7 becomes 1.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before its range checks, so an out-of-range count is already in
            // destBuf when the error returns. In that case the byte-array overload does not report
            // usedSize.
            iRet = destBuf.writeInt32(iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > iNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < iNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Needed because unpack replaces ID with an array of exactly iNum elements. If a
            // caller raises iNum after that, this returns a conflict code instead of indexing past
            // the array's end.
            if (ID.Length < iNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iNum entries are sent; with iNum 3 the message is 4 + 3 × 4 = 16
            // bytes.
            for (int i1 = 0; i1 < iNum; i1++)
            {
                iRet = destBuf.writeInt32(ID[i1]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize even when unpacking fails, so it shows how far reading
        /// got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads straight into iNum, so on a later error the object can be left partly
            // overwritten.
            iRet = srcBuf.readInt32(ref iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > iNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < iNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Resizes ID to exactly iNum, discarding the 10-slot array from the constructor;
            // afterward ID.Length equals iNum.
            ID = new Int32[iNum];

            for (int i1 = 0; i1 < iNum; i1++)
            {
                iRet = srcBuf.readInt32(ref ID[i1]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
    }

    /// <summary>
    /// Holds one entry made of an integer ID, an integer value and a C-style string in a byte
    /// array. The string is packed behind a 4-byte length prefix that counts the characters plus
    /// the terminating zero.
    /// </summary>
    public class GlobalCfg : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public GlobalCfg()
        {
            // Starts the string buffer at full capacity; pack ignores bytes after the first zero.
            szStrValue = new byte[256];
        }

        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Upper bound on the string's on-wire length including its trailing zero, checked when
        /// unpacking.
        /// </summary>
        public static readonly UInt32 LENGTH_szStrValue = 256;

        public Int32 iID;
        public Int32 iValue;
        public byte[] szStrValue;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            //保留变长区的长度位置，并预占空间
            Int32 iTemp1 = destBuf.getUsedSize();
            // iTemp1 records where the 4-byte length slot starts, and iTemp2 below marks where the
            // string bytes begin. Both are needed to back-patch the length once the string has
            // been written.
            iRet = destBuf.reserve(sizeof(UInt32));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            Int32 iTemp2 = destBuf.getUsedSize();

            Int32 var_szStrValue = 0;
            // Only bytes before the first zero count. A length of 256 or more is rejected, so at
            // most 255 characters plus the terminator are sent, which matches LENGTH_szStrValue.
            var_szStrValue = TdrTypeUtil.cstrlen(szStrValue);
            if (var_szStrValue >= 256)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szStrValue, var_szStrValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            //字符串结尾符'\0'
            iRet = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            //变长区长度计算和写入
            Int32 iLen = destBuf.getUsedSize() - iTemp2;
            // The length is every byte written after the slot, that is, the characters plus the
            // terminator. It is written at offset iTemp1 rather than the current position. For
            // "abc", iLen is 4 and the whole record is 4 + 4 + 4 + 4 = 16 bytes.
            iRet = destBuf.writeUInt32((UInt32)iLen, iTemp1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            UInt32 var_szStrValue = 0;
            // Reads the length prefix that pack placed ahead of the string bytes.
            iRet = srcBuf.readUInt32(ref var_szStrValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Rejects a prefix that claims more bytes than remain, before anything is allocated.
            if (var_szStrValue > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // The array grows only when it is too small, and never beyond 256. A larger existing
            // array is kept, so after unpack szStrValue may be longer than the string that was
            // read.
            if (var_szStrValue > szStrValue.GetLength(0))
            {
                if (var_szStrValue <= LENGTH_szStrValue)
                {
                    szStrValue = new byte[var_szStrValue];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

            }

            // A zero prefix cannot hold even the terminator. This check comes after the resize
            // step, which leaves the array untouched for 0.
            if (1 > var_szStrValue)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            iRet = srcBuf.readCString(ref szStrValue, (Int32)var_szStrValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            //最后字节必须是\0
            if (0 != szStrValue[var_szStrValue - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            //字符串实际长度检查

            Int32 iTemp4 = TdrTypeUtil.cstrlen(szStrValue) + 1;
            // cstrlen stops at the first zero, and the last byte is already known to be zero, so
            // equality holds only when no earlier byte is zero. For a prefix of 4 with bytes 'a',
            // 'b', 0, 0, cstrlen gives 2, iTemp4 is 3, and the conflict code is returned.
            if (var_szStrValue != iTemp4)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return iRet;
        }
    }

}
