/*
 * Each class here decodes one fixed-layout record from a binary buffer with the tsf4g_tdr_csharp
 * reader. Every class works the same way. The byte-array load checks its arguments, wraps the
 * bytes in a TdrReadBuf, calls the TdrReadBuf load and reports how far the reader got. The
 * TdrReadBuf load normalises the requested version and then reads each field in a fixed order,
 * returning the first error code it meets. The order of the read calls is the byte layout, so
 * moving, adding or retyping a read changes what every later field receives. construct does no
 * work, and the fields stay at their C# defaults until load runs.
 */
namespace tdrStruct
{
    /// <summary>
    /// Decodes nine Int32 values followed by one string field read with a 200 length; the read
    /// calls in load follow the same order as the field declarations.
    /// </summary>
    public class ResPvpRankCfg : tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the versions load accepts; both are 1, so every
        /// accepted cutVer ends up as 1 after clamping.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// First value read from the buffer, at byte offset 0 of the record; the eight Int32 fields
        /// after it follow at 4-byte steps.
        /// </summary>
        public int iRank;

        public int iScore;

        public int iWin;

        public int iFail;

        public int iValue;

        public int iLadderRankExpDailyLimit;

        public int iMilitaryRankExpDailyLimit;

        public int iPvpMoneyMatchCountDailyLimit;

        public int iFullRewardMatchCountDailyLimit;

        /// <summary>
        /// Length handed to readFKString for szName; it must match the data being read, because
        /// nothing after the string can be placed correctly if the string read consumes a different
        /// amount.
        /// </summary>
        public static readonly uint LENGTH_szName = 200;
        /// <summary>
        /// Null after construction; load sets it only when the string read is reached and succeeds.
        /// </summary>
        public string szName;


        /// <summary>
        /// Performs no initialisation: it always returns TDR_NO_ERROR and leaves ints at 0 and
        /// szName at null.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Entry point for a raw byte array: validates the arguments, wraps the first size bytes in
        /// a TdrReadBuf, delegates to the TdrReadBuf overload and writes the reader's used size to
        /// usedSize.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null array, an empty array, or a size larger than the array; on this path
            // no reader is created and usedSize is not assigned.
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            // Assigned whether or not the inner load succeeded, so after an error it shows where
            // reading stopped; callers must check the return code before trusting either usedSize
            // or the fields.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads the fields in fixed order from the reader's current position and stops at the
        /// first non-success code; fields read before a failure keep their new values, and later
        /// ones keep whatever they held before.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            // Runs on every call, before the version check and before any field is read.
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Normalises the requested version: 0 is replaced with CURRVERSION and anything newer
            // is clamped down to it. Example: cutVer 0 becomes 1, cutVer 3 becomes 1, and cutVer 1
            // stays 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Only a clamped version below BASEVERSION is rejected; this return happens before any
            // byte is consumed, so the fields are left untouched.
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Every field is read whatever cutVer is; each read is followed by an early return, so
            // a buffer that ends too soon stops decoding at the first value it cannot supply.
            iRet = srcBuf.readInt32(ref	iRank);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iWin);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iFail);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iValue);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Sixth read, at offset 20; a failure here leaves the first five fields already
            // overwritten.
            iRet = srcBuf.readInt32(ref	iLadderRankExpDailyLimit);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iMilitaryRankExpDailyLimit);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iPvpMoneyMatchCountDailyLimit);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iFullRewardMatchCountDailyLimit);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // The uint length constant is cast to int because that is the type passed to
            // readFKString as the count.
            int szName_b_num = (int)LENGTH_szName;
            // Nine Int32 values (36 bytes) come before this read, so the string starts at offset
            // 36; if the read takes its full 200 bytes, the record ends at byte 236.
            iRet = srcBuf.readFKString(ref	szName, szName_b_num);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // Reached only when every read returned TDR_NO_ERROR, so the value returned here is
            // the success code.
            return iRet;
        }
    }
}

namespace tdrStruct
{
    /// <summary>
    /// Uses the same load steps as ResPvpRankCfg with a shorter layout: two Int32 values, then a
    /// string field read with a 200 length.
    /// </summary>
    public class ResPvpRankLevelCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Offset 0; iExpValue follows at offset 4.
        /// </summary>
        public int iLevel;

        public int iExpValue;

        /// <summary>
        /// Holds the same 200 as ResPvpRankCfg.LENGTH_szName but is a separate constant, so
        /// changing one does not change the other type's layout.
        /// </summary>
        public static readonly uint LENGTH_szName = 200;
        public string szName;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same argument checks and usedSize reporting as the other byte-array loads; size limits
        /// what the reader may see, even when the array is longer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamping as the other types: 0 and anything above CURRVERSION become 1 here.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // First of two Int32 reads; if it fails, neither number nor szName is changed.
            iRet = srcBuf.readInt32(ref	iLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iExpValue);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // The string starts at offset 8, after iLevel and iExpValue; a full 200-byte read
            // would end the record at byte 208.
            int szName_b_num = (int)LENGTH_szName;
            iRet = srcBuf.readFKString(ref	szName, szName_b_num);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }
    }
}

namespace tdrStruct
{
    /// <summary>
    /// Fixed layout of two Int32 values with no string, so a complete record occupies 8 bytes.
    /// </summary>
    public class ResPvpRankExpBaseCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iType;

        public int iBaseValue;


        /// <summary>
        /// There is no string or array field, so there is nothing to set up before load.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // An array shorter than 8 bytes passes this check as long as size fits the array; the
            // short read is reported later by readInt32.
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Example: a caller asking for version 2 is clamped to 1 and decodes the same layout
            // as version 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref	iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // With only 4 bytes available, this read fails after iType has already been
            // overwritten, and that error code is what load returns.
            iRet = srcBuf.readInt32(ref	iBaseValue);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }
    }
}

namespace tdrStruct
{
    /// <summary>
    /// Pairs an Int32 with a float; the second value is read with readFloat, so changing either
    /// read method changes how those bytes are interpreted.
    /// </summary>
    public class ResRankToExpCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iRank;

        /// <summary>
        /// Read by readFloat directly after iRank, at offset 4.
        /// </summary>
        public float fFactor;


        /// <summary>
        /// Returns success without setting fFactor, which stays at 0f until load runs.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            // The reader covers only the first size bytes, so a record that lies past size fails
            // inside load even if the array holds it.
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Read first; a failure returns before readFloat is called, so fFactor keeps its prior
            // value.
            iRet = srcBuf.readInt32(ref	iRank);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Second and last read; its error code is passed on to the caller unchanged.
            iRet = srcBuf.readFloat(ref	fFactor);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Layout of Int32, float, Int32; the middle value uses readFloat and the outer two use
    /// readInt32.
    /// </summary>
    public class ResVipToRankExpCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iVip;

        public float fFactor;

        /// <summary>
        /// Stored as an Int32 even though fFactor is a float; the two are read with different
        /// reader methods and must stay in that order.
        /// </summary>
        public int iDailyLimitBonusFactor;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            // A fresh reader is built for each call, so this overload always starts decoding at
            // the beginning of the array.
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same version clamping as every other type in this file.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Offset 0 of the record; fFactor follows at offset 4.
            iRet = srcBuf.readInt32(ref	iVip);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readFloat(ref	fFactor);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Third read; a failure here leaves iVip and fFactor already updated from the buffer.
            iRet = srcBuf.readInt32(ref	iDailyLimitBonusFactor);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values, the same layout as ResPvpRankExpBaseCfg but a separate type with its own
    /// version constants.
    /// </summary>
    public class ResPvpBaseValueCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iRank;

        /// <summary>
        /// Second Int32, at offset 4, read right after iRank.
        /// </summary>
        public int iBaseScore;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Thin wrapper: all decoding happens in the TdrReadBuf overload, and this method adds only
        /// argument checks and the usedSize report.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // If this read fails, iBaseScore is not read and keeps its previous value.
            iRet = srcBuf.readInt32(ref	iRank);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iBaseScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Int32 then float, the same layout as ResRankToExpCfg but keyed by iLevel instead of iRank.
    /// </summary>
    public class ResRankToPvpValueCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iLevel;

        /// <summary>
        /// Read with readFloat at offset 4.
        /// </summary>
        public float fFactor;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads exactly two values; nothing in this method consumes bytes after fFactor.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // First read; its failure ends load before readFloat runs.
            iRet = srcBuf.readInt32(ref	iLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readFloat(ref	fFactor);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Int32 then float; unlike ResVipToRankExpCfg it has no third field, so the two layouts cannot
    /// be read with each other's load.
    /// </summary>
    public class ResVipToPvpValueCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iVip;

        /// <summary>
        /// Read with readFloat directly after iVip.
        /// </summary>
        public float fFactor;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Offset 0 of the record; a reader that has no bytes left fails here with fFactor
            // untouched.
            iRet = srcBuf.readInt32(ref	iVip);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Last read of this layout; its result becomes the return value.
            iRet = srcBuf.readFloat(ref	fFactor);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values read in the order iType, then iRankExp.
    /// </summary>
    public class ResPvpBonus : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iType;

        /// <summary>
        /// At offset 4; read only when iType decoded successfully.
        /// </summary>
        public int iRankExp;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// The TdrReadBuf overload does not create its own reader, so it reads from wherever the
        /// caller's reader currently stands.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref	iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Final read; a record needs 8 bytes in all for this to succeed.
            iRet = srcBuf.readInt32(ref	iRankExp);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }
    }
}

namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values, the same layout as ResPvpBonus, with iScore in the second position.
    /// </summary>
    public class ResPvpMvp : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iType;

        public int iScore;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// On a rejected argument it returns before load runs, so the fields keep their previous
        /// values.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref	iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Second read at offset 4; its code is returned as is.
            iRet = srcBuf.readInt32(ref	iScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values followed by two string fields read back to back, each read with its own
    /// length constant.
    /// </summary>
    public class ResMopUpVoiceCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        public int iType;

        /// <summary>
        /// Length for the first string; szDesc is read only after this read has consumed its bytes.
        /// </summary>
        public static readonly uint LENGTH_szFileName = 200;
        public string szFileName;


        /// <summary>
        /// Separate constant from LENGTH_szFileName even though both are 200, so either can change
        /// on its own.
        /// </summary>
        public static readonly uint LENGTH_szDesc = 200;
        public string szDesc;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iID at offset 0 and iType at offset 4 come before both strings.
            iRet = srcBuf.readInt32(ref	iID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // szFileName starts at offset 8; if it consumes its full 200 bytes, szDesc starts at
            // offset 208.
            int szFileName_b_num = (int)LENGTH_szFileName;
            iRet = srcBuf.readFKString(ref	szFileName, szFileName_b_num);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // If the szFileName read fails, this read never runs and szDesc keeps its previous
            // value.
            int szDesc_b_num = (int)LENGTH_szDesc;
            iRet = srcBuf.readFKString(ref	szDesc, szDesc_b_num);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Six Int32 values and no string, so a complete record occupies 24 bytes.
    /// </summary>
    public class ResLansquenetLatticeUnlock : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        /// <summary>
        /// Second Int32, at offset 4.
        /// </summary>
        public int iDiamondConsum;

        public int iUnlockLevel;

        public int iUnlockVipLevel;

        public int iUnlockItemId;

        /// <summary>
        /// Last field, at offset 20; it is read only when the five before it succeeded.
        /// </summary>
        public int iUnlockItemNum;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads run in declaration order; a failure at any step leaves the fields before it
            // updated and the fields after it unchanged.
            iRet = srcBuf.readInt32(ref	iID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iDiamondConsum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iUnlockLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iUnlockVipLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iUnlockItemId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            // Sixth and final read; with a 20-byte buffer it fails here after the other five
            // fields are set.
            iRet = srcBuf.readInt32(ref	iUnlockItemNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            return iRet;
        }

    }
}

namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values followed by a string field whose length constant is 256, larger than the
    /// 200 used by the other types.
    /// </summary>
    public class ResGlobalCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iId;

        public int iValue;

        /// <summary>
        /// 256 rather than 200; it is passed to readFKString as the count for szStrValue.
        /// </summary>
        public static readonly uint LENGTH_szStrValue = 256;
        public string szStrValue;


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same validation as the other byte-array loads; the overview's argument rules apply here
        /// unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            tsf4g_tdr_csharp.TdrError.ErrorType	iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iId at offset 0 and iValue at offset 4 are read before the string.
            iRet = srcBuf.readInt32(ref	iId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }
            iRet = srcBuf.readInt32(ref	iValue);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // The string starts at offset 8; a full 256-byte read would end the record at byte
            // 264.
            int szStrValue_b_num = (int)LENGTH_szStrValue;
            iRet = srcBuf.readFKString(ref	szStrValue, szStrValue_b_num);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return	iRet;
            }

            // Success is returned only after the string read has also succeeded.
            return iRet;
        }

    }
}
