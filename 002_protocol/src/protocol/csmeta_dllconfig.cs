/*
 * Converts a set of nested record classes to and from a binary byte stream through the TdrWriteBuf
 * and TdrReadBuf helpers. Each class has two entry styles: a byte-array overload that checks the
 * array, wraps it in a buffer and delegates, and a buffer overload that writes or reads the fields
 * in one fixed order. Pack and unpack must keep the same field order, because nothing on the wire
 * names the fields. Containers call their children's pack and unpack with their own normalized
 * cutVer: CSLmSelfRankResData holds one CSLmRankData, which holds up to 200 CSLMRankTopItem
 * records, and CSLmSettlResData holds one CSTeamSettlData. A failing step returns its error code
 * at once and stops the walk, leaving the buffer partly written or the object partly filled.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
/// <summary>
/// Wire layout: an 8-byte id, four Int32 values, a 4-byte length prefix, the NUL-terminated szName
/// bytes, two single bytes, and a final Int32.
/// </summary>
public class CSLMRankTopItem : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Array capacity for szName including its terminator, so pack accepts at most 31 text bytes
    /// and unpack accepts a length prefix of at most 32.
    /// </summary>
    public static readonly uint LENGTH_szName = 32;
    public UInt64 ullRoleId;
    public Int32 iPlace;
    public Int32 iWinScore;
    public Int32 iWinTimes;
    public Int32 iLoseTimes;
    /// <summary>
    /// Treated as a C string: only the bytes before the first zero count as the name.
    /// </summary>
    public byte[] szName;
    public byte bPlatVip;
    public byte bGameVip;
    public Int32 iLevel;
    public CSLMRankTopItem()
    {
    // A fresh array is all zeros, so cstrlen gives 0 and an untouched name packs as a prefix of 1
    // followed by a single zero byte.
    szName = new byte[32];
    }

    /// <summary>
    /// Sets no fields and always reports success.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
    /// assigned only when packing succeeds, so on any error the caller's values stay as they were.
    /// </summary>
    public TdrError.ErrorType pack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            // usedSize is the number of bytes the writer advanced from its start, which is the
            // full encoded length of this record.
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(
        ref TdrWriteBuf destBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // With BASEVERSION and CURRVERSION both 1, every incoming cutVer ends up as 1. For
        // example, 0 becomes 1 and 7 becomes 1, so the too-small branch cannot be reached for an
        // unsigned value here.
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeUInt64( ullRoleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iWinTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iLoseTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // The string's length prefix is not known until the string is written, so its offset is
        // saved and 4 bytes are reserved to be filled in afterwards.
        int iRefTagSzieBegin, iRefTagSzieUsed;
        iRefTagSzieBegin = destBuf.getUsedSize();
        iRet = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Offset where the string bytes begin; it is used later to measure how many bytes the
        // string took.
        int ittszName = destBuf.getUsedSize();
        Int32 iStrLen = TdrTypeUtil.cstrlen(szName);
        // A 32-byte name with no zero inside gives a length of at least 32 and is rejected, so a
        // terminator always fits within LENGTH_szName.
        if(iStrLen >= LENGTH_szName)
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        // Only the iStrLen text bytes are written here. The terminating zero is written separately
        // just below, so the encoded string is always text plus one zero byte.
        iRet = destBuf.writeCString(szName, iStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
        return iRet;
        }
        iRet = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
        return iRet;
        }
        // Prefix value is the text length plus the terminator. For "abc" it is 3 + 1 = 4, and that
        // value is written into the slot reserved at the offset saved before reserve.
        int iUsedSubStr = destBuf.getUsedSize() - ittszName;
        iRet = destBuf.writeUInt32((uint)iUsedSubStr, iRefTagSzieBegin);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
          return iRet;
        }
        // These fields follow the variable-length name, so their position depends on the prefix
        // value.
        iRet = destBuf.writeUInt8( bPlatVip);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8( bGameVip);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }

    /// <summary>
    /// Unlike pack, usedSize is assigned whether or not unpacking succeeds, so after an error it
    /// reports how many bytes were consumed before the failure.
    /// </summary>
    public TdrError.ErrorType unpack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref TdrReadBuf srcBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // Reads occur in exactly the order pack writes them. Each field is overwritten in place,
        // so fields after a failing read keep their earlier values.
        iRet = srcBuf.readUInt64( ref ullRoleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iWinTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iLoseTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // The prefix gives the encoded string size including its terminator, as pack computed it.
        uint tagSizeszName = 0 ;
        iRet = srcBuf.readUInt32(ref tagSizeszName);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Checks that the stated size actually remains in the buffer before any allocation or copy
        // is done.
        if((int)tagSizeszName > srcBuf.getLeftSize())
        {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // szName is only replaced when the prefix exceeds the current array. A larger array, such
        // as the default 32 bytes with a prefix of 4, is reused as is. A prefix above 32 is
        // refused.
        if ((int)tagSizeszName > szName.GetLength(0))
        {
            if ((int)tagSizeszName <= LENGTH_szName)
            {
              szName = new byte[tagSizeszName];
            }
            else
            {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A prefix of 0 is refused, because at least the terminator must be present and the check
        // below indexes tagSizeszName - 1.
        if( 1 > tagSizeszName)
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        iRet = srcBuf.readCString(ref szName, (int)tagSizeszName);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // The last byte covered by the prefix must be the terminator.
        if( 0 != szName[(int)tagSizeszName - 1])
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // Rules out a zero before the end. For example, a prefix of 4 with bytes "ab\0\0" gives
        // cstrlen 2, so 2 + 1 = 3 differs from 4 and the read is refused.
        int iLenSzName = TdrTypeUtil.cstrlen(szName) + 1;
        if(tagSizeszName != (uint)iLenSzName)
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iRet = srcBuf.readUInt8( ref bPlatVip);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readUInt8( ref bGameVip);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }
}

/// <summary>
/// Wire layout: an Int32 count followed by that many CSLMRankTopItem records back to back, with at
/// most 200 records.
/// </summary>
public class CSLmRankData : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iNum;
    public CSLMRankTopItem[] astRoleList;
    public CSLmRankData()
    {
    // Preallocating all 200 entries lets callers fill astRoleList[0..iNum) and pack without
    // creating items themselves.
    astRoleList = new CSLMRankTopItem[200];
    for(int i = 0;i < 200; ++i)
      astRoleList[i] = new CSLMRankTopItem();
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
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

    public TdrError.ErrorType pack(
        ref TdrWriteBuf destBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeInt32( iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Count must lie in 0..200. The array must also hold at least iNum entries, since unpack
        // may have replaced it with a shorter one.
        if(0 > iNum)
        {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(200 < iNum)
        {
          return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // For example, after unpacking a count of 3 the array has 3 entries; setting iNum to 5 and
        // packing then returns TDR_ERR_VAR_ARRAY_CONFLICT.
        if(astRoleList.Length < iNum)
        {
          return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Each item is packed with the cutVer already normalized here and passed on to the child.
        for (int i = 0; i < iNum; ++i)
        {
            iRet = astRoleList[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            }

        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref TdrReadBuf srcBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readInt32( ref iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Same 0..200 range that pack enforces. It is checked before the count is used as an
        // allocation size.
        if(0 > iNum)
        {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(200 < iNum)
        {
          return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
		// The array is resized to exactly iNum fresh items, so a count of 0 leaves an empty array.
		// If an item fails, items after it stay at their default values.
		astRoleList = new CSLMRankTopItem[iNum];
		for(int i = 0;i <  iNum; ++i)
			astRoleList[i] = new CSLMRankTopItem();
        for (int i = 0; i < iNum; ++i)
        {
            iRet = astRoleList[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        return iRet;
    }
}

/// <summary>
/// Wire layout: four Int32 values followed by the encoded CSLmRankData.
/// </summary>
public class CSLmSelfRankResData : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iSelfPlace;
    public Int32 iSelfGrade;
    public Int32 iSelfBattleZone;
    public Int32 iSelfWinScore;
    public CSLmRankData stLmRankData;
    public CSLmSelfRankResData()
    {
    // The nested rank data is created here, so pack and unpack can call it directly.
    stLmRankData = new CSLmRankData();
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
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

    public TdrError.ErrorType pack(
        ref TdrWriteBuf destBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeInt32( iSelfPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iSelfGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iSelfBattleZone);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iSelfWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
            // The nested record receives this class's normalized cutVer. Any error it returns ends
            // this pack.
            iRet = stLmRankData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref TdrReadBuf srcBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readInt32( ref iSelfPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iSelfGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iSelfBattleZone);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iSelfWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
            // The nested unpack fills the existing stLmRankData object, which replaces its own
            // list array with one sized to the decoded count.
            iRet = stLmRankData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        return iRet;
    }
}

/// <summary>
/// Versioned record: the first eight fields are always present. Later fields are included only when
/// cutVer is at least the VERSION_ constant for that field.
/// </summary>
public class CSTeamSettlData : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Any cutVer of 0 or above 531 is clamped to 531, which includes every field.
    /// </summary>
    public static readonly uint CURRVERSION = 531;
    public UInt64 ullID;
    public Int32 iPlaceInc;
    public Int32 iCurPlace;
    public Int32 iWinScoreInc;
    public Int32 iCurWinScore;
    public Int32 iMatchTimes;
    public Int32 iCurGrade;
    public Int32 iPreGrade;
    public Int32 iWinMatchCount;
    public Int32 iTotalMatchCount;
    public byte bIsPromoting;
    public byte bPromotReult;
    public Int32 iPromoMatchResultNum;
    /// <summary>
    /// Holds up to 10 signed bytes. iPromoMatchResultNum gives how many of them are on the wire;
    /// the list has no length prefix of its own.
    /// </summary>
    public sbyte[] szPromoMatchResultList;
    /// <summary>
    /// Each VERSION_ constant is the lowest cutVer at which that field is written and read.
    /// </summary>
    public static readonly uint VERSION_iWinMatchCount = 525;
    public static readonly uint VERSION_iTotalMatchCount = 525;
    public static readonly uint VERSION_bIsPromoting = 525;
    public static readonly uint VERSION_bPromotReult = 525;
    public static readonly uint VERSION_iPromoMatchResultNum = 525;
    public static readonly uint VERSION_szPromoMatchResultList = 525;
    public Int32 iPlaceCount;
    public static readonly uint VERSION_iPlaceCount = 531;
    public CSTeamSettlData()
    {
    // Default capacity of 10 matches the upper bound that pack and unpack enforce on
    // iPromoMatchResultNum.
    szPromoMatchResultList = new sbyte[10];
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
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

    public TdrError.ErrorType pack(
        ref TdrWriteBuf destBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // For example, a cutVer of 524 stops after iPreGrade, 525 through 530 add the six fields
        // from win counts through the result list, and 531 adds iPlaceCount as well.
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeUInt64( ullID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iPlaceInc);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iCurPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iWinScoreInc);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iCurWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iMatchTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iCurGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeInt32( iPreGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Every versioned field is guarded on its own, but the guards rise with field order, so a
        // given cutVer always keeps a contiguous leading run of fields.
        if (cutVer >= VERSION_iWinMatchCount)
        {
        iRet = destBuf.writeInt32( iWinMatchCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        if (cutVer >= VERSION_iTotalMatchCount)
        {
        iRet = destBuf.writeInt32( iTotalMatchCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        if (cutVer >= VERSION_bIsPromoting)
        {
        iRet = destBuf.writeUInt8( bIsPromoting);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        if (cutVer >= VERSION_bPromotReult)
        {
        iRet = destBuf.writeUInt8( bPromotReult);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        if (cutVer >= VERSION_iPromoMatchResultNum)
        {
        iRet = destBuf.writeInt32( iPromoMatchResultNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        // The list shares version 525 with its count, so the count is always on the wire just
        // before the bytes it describes.
        if (cutVer >= VERSION_szPromoMatchResultList)
        {
        // Count must lie in 0..10 and fit the array, which unpack may have shrunk to the last
        // decoded count.
        if(0 > iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(10 < iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if( szPromoMatchResultList.Length < iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Only the first iPromoMatchResultNum entries are written, one signed byte each, with no
        // padding up to 10.
        for (int i = 0; i < iPromoMatchResultNum; ++i)
        {
            iRet = destBuf.writeInt8( szPromoMatchResultList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            }
        }
        // Added at version 531, so it is the last field and is omitted for any cutVer from 1 to
        // 530.
        if (cutVer >= VERSION_iPlaceCount)
        {
        iRet = destBuf.writeInt32( iPlaceCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }

        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref TdrReadBuf srcBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readUInt64( ref ullID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iPlaceInc);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iCurPlace);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iWinScoreInc);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iCurWinScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iMatchTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iCurGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = srcBuf.readInt32( ref iPreGrade);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Each else branch zeroes a field absent at this cutVer, so an older encoding never leaves
        // values from an earlier unpack in place.
        if (cutVer >= VERSION_iWinMatchCount)
        {
        iRet = srcBuf.readInt32( ref iWinMatchCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            iWinMatchCount = 0;
        }
        if (cutVer >= VERSION_iTotalMatchCount)
        {
        iRet = srcBuf.readInt32( ref iTotalMatchCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            iTotalMatchCount = 0;
        }
        if (cutVer >= VERSION_bIsPromoting)
        {
        iRet = srcBuf.readUInt8( ref bIsPromoting);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            bIsPromoting = 0;
        }
        if (cutVer >= VERSION_bPromotReult)
        {
        iRet = srcBuf.readUInt8( ref bPromotReult);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            bPromotReult = 0;
        }
        if (cutVer >= VERSION_iPromoMatchResultNum)
        {
        iRet = srcBuf.readInt32( ref iPromoMatchResultNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            iPromoMatchResultNum = 0;
        }
        // Same 0..10 range as pack. The array is then replaced with one of exactly the decoded
        // count before the bytes are read.
        if (cutVer >= VERSION_szPromoMatchResultList)
        {
        if(0 > iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(10 < iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
		szPromoMatchResultList = new sbyte[iPromoMatchResultNum];
        for (int i = 0; i < iPromoMatchResultNum; ++i)
        {
            iRet = srcBuf.readInt8( ref szPromoMatchResultList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        }
        else
        {
        // Below version 525 the count was just set to 0, so these checks pass and
        // szPromoMatchResultList keeps whatever array it held before.
        if(0 > iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if(10 < iPromoMatchResultNum)
        {
          return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        }
        // Read only for cutVer 531; any older encoding yields an iPlaceCount of 0.
        if (cutVer >= VERSION_iPlaceCount)
        {
        iRet = srcBuf.readInt32( ref iPlaceCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        }
        else
        {
            iPlaceCount = 0;
        }

        return iRet;
    }
}

/// <summary>
/// Wire layout is just the encoded CSTeamSettlData with nothing before or after it.
/// </summary>
public class CSLmSettlResData : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Matches the nested record's CURRVERSION, so a cutVer of 0 becomes 531 here and passes
    /// through unchanged to stTeamA.
    /// </summary>
    public static readonly uint CURRVERSION = 531;
    public CSTeamSettlData stTeamA;
    public CSLmSettlResData()
    {
    stTeamA = new CSTeamSettlData();
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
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

    public TdrError.ErrorType pack(
        ref TdrWriteBuf destBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
            // All the version gating for stTeamA's fields happens inside its own pack.
            iRet = stTeamA.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref byte[] buffer,
        int size,
        ref int usedSize,
        uint cutVer)
    {
        if (buffer == null
            || buffer.GetLength(0) == 0
            || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(
        ref TdrReadBuf srcBuf,
        uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }
        else if (cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
            // The existing stTeamA object is filled in place; on failure it holds the fields read
            // before the error.
            iRet = stTeamA.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        return iRet;
    }
}
}
