/*
 * Serializes three small records to and from a byte stream through the tdr read and write buffers.
 * The first holds two 16-bit values, the statistic holds a 32-bit total, an 8-bit count and that
 * many units, and the status holds a 32-bit and a 16-bit value. Each class has a byte-array
 * pack/unpack that wraps the array in a buffer and hands off to the buffer overload. That overload
 * clamps cutVer, then writes or reads the fields in declaration order and stops at the first
 * non-success code. The statistic packs its units into the same buffer, so the unit's field order
 * fixes part of the statistic's layout.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// A fixed record of two ushort fields written back to back. It has no count and no version-gated
/// field, so every pack of it writes the same two values in the same order.
/// </summary>
public class MultiPvePunishUnit : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Both version bounds are 1. Every cutVer therefore resolves to 1, and no field in this class
    /// depends on the version.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    

    public ushort wPunishHour = 0;
    public ushort wPunishTimes = 0;

    public MultiPvePunishUnit()
    {
    }

    /// <summary>
    /// Returns success and changes nothing. Defaults come from the field initializers.
    /// </summary>
    public TdrError.ErrorType construct()
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        return iRet;
    }
    /// <summary>
    /// Rejects a null or empty array, or a size larger than the array, before wrapping it. Only on
    /// success are buffer and usedSize written back; on any error both ref arguments keep the
    /// values the caller passed.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    /// <summary>
    /// cutVer 0, or anything above CURRVERSION, becomes CURRVERSION. For example 0 → 1 and 5 → 1.
    /// With BASEVERSION also 1, the TOO_SMALL branch below cannot be reached with these constants.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        // The write order must match the read order in unpack. A failing write returns its code at
        // once, and later fields are not written.
        iRet = destBuf.writeUInt16(this.wPunishHour);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = destBuf.writeUInt16(this.wPunishTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }

    /// <summary>
    /// Takes the same argument checks as pack. Unlike pack, it sets usedSize even when the inner
    /// unpack fails, so the caller sees how far reading got.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    /// <summary>
    /// Reads straight into the fields. If the second read fails, wPunishHour already holds the new
    /// value while wPunishTimes keeps its old one.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = srcBuf.readUInt16(ref this.wPunishHour);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = srcBuf.readUInt16(ref this.wPunishTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }
}

/// <summary>
/// A variable-length record: a 32-bit total, an 8-bit count, then exactly that many units. With a
/// count of 3, three units follow the count byte and nothing is written for unused slots.
/// </summary>
public class NegativeBattleStatistic : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    

    public uint dwTotalNegBattleTimes = 0;
    public byte bPunishTypeCnt = 0;
    /// <summary>
    /// Only the first bPunishTypeCnt entries are serialized. After unpack, the array holds exactly
    /// that many entries.
    /// </summary>
    public MultiPvePunishUnit[] astMultiPvePunishDetail;

    public NegativeBattleStatistic()
    {
        // Allocates all ten slots up front, so callers can fill entries by index before packing.
        this.astMultiPvePunishDetail = new MultiPvePunishUnit[10];
        for (int i = 0; i < 10; ++i )
        {
            this.astMultiPvePunishDetail[i] = new MultiPvePunishUnit();
        }
    }

    public TdrError.ErrorType construct()
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = destBuf.writeUInt32(this.dwTotalNegBattleTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = destBuf.writeUInt8(this.bPunishTypeCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // Rejects counts above 10, and counts larger than the current array. The second case
        // arises after an unpack has shrunk the array: unpacking a count of 2 and then setting
        // bPunishTypeCnt to 5 fails here with VAR_ARRAY_CONFLICT.
        if (10 < this.bPunishTypeCnt)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        if (this.astMultiPvePunishDetail.Length < bPunishTypeCnt)
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

        // Each unit is packed with the same clamped cutVer. The first failing unit ends the loop,
        // and its code is returned.
        for (int i = 0; i < this.bPunishTypeCnt; i++)
        {
            iRet = this.astMultiPvePunishDetail[i].pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

    	return iRet;
    }

    /// <summary>
    /// On success, usedSize reports the bytes consumed: the header plus the units.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = srcBuf.readUInt32(ref this.dwTotalNegBattleTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = srcBuf.readUInt8(ref this.bPunishTypeCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // A count above 10 is refused before any allocation, so the array never holds more than
        // ten entries.
        if (10 < this.bPunishTypeCnt)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        // Replaces the array with one sized exactly to the count, which drops any previously held
        // units. A count of 0 yields an empty array, and both loops are skipped.
        this.astMultiPvePunishDetail = new MultiPvePunishUnit[this.bPunishTypeCnt];
        for (int i = 0; i < this.bPunishTypeCnt; i++)
        {
            this.astMultiPvePunishDetail[i] = new MultiPvePunishUnit();
        }

        // Units are read in order from the same buffer. If one fails, the entries after it stay
        // default-constructed with zero fields.
        for (int i = 0; i < this.bPunishTypeCnt; i++)
        {
            iRet = this.astMultiPvePunishDetail[i].unpack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

    	return iRet;
    }
}

/// <summary>
/// A fixed record of a 32-bit value followed by a 16-bit value. It has no count and no
/// version-gated field.
/// </summary>
public class PunishStatus : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    

    public uint dwCurrPunishUnixTime = 0;
    public ushort wCurrPunishHour = 0;

    public PunishStatus()
    {
    }

    public TdrError.ErrorType construct()
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        // The uint goes first and the ushort second; unpack reads them in the same order.
        iRet = destBuf.writeUInt32(this.dwCurrPunishUnixTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = destBuf.writeUInt16(this.wCurrPunishHour);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    /// <summary>
    /// Like the other unpacks, a failure on the second read leaves dwCurrPunishUnixTime already
    /// overwritten.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = srcBuf.readUInt32(ref this.dwCurrPunishUnixTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = srcBuf.readUInt16(ref this.wCurrPunishHour);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }
}


}
