/*
 * Message classes that turn a few 32-bit integer fields, and in two cases a nested record, into
 * bytes and back through the tsf4g_tdr_csharp buffer types. Each class works the same way: a
 * byte-array pack or unpack entry point checks the array, wraps it in a TdrWriteBuf or TdrReadBuf
 * and calls the buffer overload. That overload first settles the version to cut at, then writes or
 * reads each field in declaration order, stopping at the first error. Nested records get the same
 * buffer and the settled version, so one call lays out a whole message contiguously, and reading
 * must mirror writing exactly because no tags or lengths go into the stream.
 */
namespace protocol
{

/// <summary>
/// Two-field message laid out as iReserve then iStoreType; no field is gated by version and
/// CURRVERSION equals BASEVERSION, so every accepted cutVer gives the same 8-byte layout.
/// </summary>
public class CSPvpDailyShopCfgReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iReserve;
    public int iStoreType;
    /// <summary>
    /// BASEVERSION and CURRVERSION bound the cutVer that pack and unpack act on; with both at 1 the
    /// only version this class ever uses is 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public CSPvpDailyShopCfgReq ()
    {
    }

    /// <summary>
    /// Touches no field and returns TDR_NO_ERROR in every case, so a fresh instance keeps the C#
    /// defaults of zero for both integers.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Byte-array entry point: a null array, an empty array or a size larger than the array is
    /// refused with TDR_ERR_INVALID_BUFFER_PARAMETER before any byte is written; size may be
    /// smaller than the array's length but never larger.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The writer is bounded by size, not by the array's full length, so fields that do not fit
        // in size bytes make the buffer overload return its error.
        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        // buffer and usedSize are updated only when the whole message packed; after a failure both
        // keep the caller's values, so usedSize is meaningful only on TDR_NO_ERROR.
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// Buffer overload, also used when this message sits inside another; it appends to destBuf at
    /// the writer's current position rather than at offset zero.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 means the current version, and one above CURRVERSION is capped to it; for
        // example 0 and 7 both become 1 here.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Write order fixes the wire layout: iReserve takes the first four bytes and iStoreType
        // the next four.
        ret = destBuf.writeInt32(iReserve );
        // Each write returns on its first error, so later fields are skipped while earlier ones
        // may already sit in the writer.
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Same buffer checks as pack; unlike pack, usedSize is taken from the reader whatever the
    /// result, so after a failure it still reports how far reading got.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// Reads straight into this instance's fields; when a read fails, fields read before it already
    /// hold new values and the rest keep their old ones.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Fields must be read in the order pack wrote them; swapping these two reads would put
        // iStoreType's bytes into iReserve.
        ret = srcBuf.readInt32(ref iReserve );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Response carrying iEno and iStoreType followed by a nested DailyPvpShopInfo; CURRVERSION is 443,
/// so this message accepts a much wider cutVer range than the requests, and the nested record
/// decides its own layout within it.
/// </summary>
public class CSPvpDailyShopCfgRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iEno;
    public int iStoreType;
    /// <summary>
    /// Created at declaration so pack and unpack can call into it without a null check; if it is
    /// set to null both would throw NullReferenceException.
    /// </summary>
    public DailyPvpShopInfo stDailyPvpShop = new DailyPvpShopInfo();
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 443;
    public CSPvpDailyShopCfgRsp ()
    {
    }

    /// <summary>
    /// Leaves every field, including the nested record, as it is and reports success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Only a fully successful pack replaces buffer and usedSize, so a caller checking the result
    /// never sees a half-written length.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// The version is settled once here and the settled value travels into the nested record, so
    /// the whole message is cut at a single version.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        // Worked values: cutVer 0 becomes 443, 500 becomes 443, and 300 stays 300 and reaches the
        // nested pack as 300.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // iEno and iStoreType occupy the first eight bytes whatever the version; everything after
        // them belongs to the nested record.
        ret = destBuf.writeInt32(iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // The nested pack writes into the same destBuf after iStoreType, and the number of bytes
        // it adds depends on the cutVer passed here.
        ret = stDailyPvpShop.pack(ref destBuf,cutVer);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// usedSize is set even when unpack fails, which includes any bytes the nested record consumed
    /// before its error.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// A reader has to pass the same cutVer the writer used, because the nested record's byte count
    /// varies with it and nothing in the stream records it.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Reads iEno and iStoreType before the nested record, mirroring pack, so the reader is
        // positioned at the nested bytes when it reaches them.
        ret = srcBuf.readInt32(ref iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // Fills the existing nested instance in place; on an error the two integers above are
        // already overwritten.
        ret = stDailyPvpShop.unpack(ref srcBuf,cutVer);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Single-field request: one 32-bit iReserve, four bytes at every accepted version.
/// </summary>
public class CSPvpWeeklyShopCfgReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iReserve;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public CSPvpWeeklyShopCfgReq ()
    {
    }

    /// <summary>
    /// Does nothing but report success; iReserve stays zero until set or unpacked.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Byte-array pack with the shared checks; on success usedSize ends up as the four bytes of
    /// iReserve.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// With CURRVERSION at 1, any cutVer, including 0, is settled to 1 before writing.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The only field, so the first failing write is also the method's result.
        ret = destBuf.writeInt32(iReserve );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Wraps the array in a reader limited to size bytes; usedSize comes back from the reader even
    /// if the read fails.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// Settles cutVer like pack and then reads the single integer; a failed read leaves iReserve
    /// with whatever the reader's readInt32 left in it.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = srcBuf.readInt32(ref iReserve );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Response with iEno followed by a nested WeeklyPvpShopInfo; CURRVERSION is 26, so cutVer is
/// capped lower here than in the daily response.
/// </summary>
public class CSPvpWeeklyShopCfgRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iEno;
    /// <summary>
    /// Initialized at declaration so the nested pack and unpack calls below always have an instance
    /// to work on.
    /// </summary>
    public WeeklyPvpShopInfo stWeeklyPvpShopInfo = new WeeklyPvpShopInfo();
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 26;
    public CSPvpWeeklyShopCfgRsp ()
    {
    }

    /// <summary>
    /// Reports success without touching iEno or the nested record.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Same contract as the other byte-array packs: buffer and usedSize change only on success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// Writes iEno and then hands the rest of the buffer to the nested record.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        // Worked values: cutVer 0 and 40 both become 26, while 10 stays 10 and is what the nested
        // record sees.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = destBuf.writeInt32(iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // The nested record is packed at the settled cutVer, so its size after the four iEno bytes
        // depends on that version.
        ret = stWeeklyPvpShopInfo.pack(ref destBuf,cutVer);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Array checks match pack; usedSize is reported whatever unpack returns.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// The cutVer given here must equal the one used to pack, or the nested record may expect a
    /// different number of bytes than were written.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // iEno is always the first four bytes, read before the nested record as pack wrote it.
        ret = srcBuf.readInt32(ref iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // Unpacks into the existing nested instance, continuing right after iEno.
        ret = stWeeklyPvpShopInfo.unpack(ref srcBuf,cutVer);
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Two-field request laid out as iStoreType then iType, eight bytes at every version; note that
/// iStoreType comes first here, unlike in CSPvpDailyShopCfgReq.
/// </summary>
public class CSPvpDailyShopCfgUpdateReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iStoreType;
    public int iType;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public CSPvpDailyShopCfgUpdateReq ()
    {
    }

    /// <summary>
    /// Reports success and leaves both fields at their current values.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Refuses a bad array before writing; buffer and usedSize change only when both fields were
    /// written.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// Any cutVer is settled to 1, so the layout never varies.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // iStoreType takes bytes zero to three and iType bytes four to seven; unpack reads them in
        // the same order.
        ret = destBuf.writeInt32(iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// usedSize is filled from the reader even when a read fails part way.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// A failure on the second read leaves iStoreType already updated and iType unchanged.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = srcBuf.readInt32(ref iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Response with four integers, the only class here with a version-gated field: iDailyUpdateCount
/// is written and read only when the settled cutVer reaches VERSION_iDailyUpdateCount.
/// </summary>
public class CSPvpDailyShopCfgUpdateRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iEno;
    public int iStoreType;
    /// <summary>
    /// iNowPvpSorce is the third integer on the wire, after iEno and iStoreType.
    /// </summary>
    public int iNowPvpSorce;
    public int iDailyUpdateCount;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 246;
    /// <summary>
    /// Version at which iDailyUpdateCount joins the layout; it equals CURRVERSION, so the field
    /// appears only when cutVer is 0 or at least 246 after settling.
    /// </summary>
    public static readonly uint VERSION_iDailyUpdateCount = 246;
    public CSPvpDailyShopCfgUpdateRsp ()
    {
    }

    /// <summary>
    /// Leaves all four fields untouched and reports success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// On success usedSize is 12 or 16 depending on whether the settled version includes
    /// iDailyUpdateCount.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// The version check decides the message length, so the settled cutVer has to be known to
    /// whoever reads these bytes.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        // Worked values: cutVer 0 becomes 246 and 300 becomes 246, both giving 16 bytes; cutVer
        // 200 stays 200 and gives 12 bytes.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The first three fields are written at every accepted version and keep offsets 0, 4 and
        // 8.
        ret = destBuf.writeInt32(iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iNowPvpSorce );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // Only from version 246 on does the fourth integer go out; below it the message ends after
        // iNowPvpSorce.
        if(VERSION_iDailyUpdateCount <= cutVer)
        {
            ret = destBuf.writeInt32(iDailyUpdateCount );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        return ret;
    }

    /// <summary>
    /// Byte-array unpack with the shared checks; usedSize shows whether three or four integers were
    /// consumed.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// Must run with the writer's cutVer: if the writer used 200 and the reader passes 0, the
    /// reader settles to 246 and tries to read four bytes the writer never wrote.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Reads the three always-present integers in the order pack wrote them.
        ret = srcBuf.readInt32(ref iEno );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iStoreType );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iNowPvpSorce );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        // Mirrors the gate in pack, so reader and writer agree on the length when given the same
        // cutVer.
        if(VERSION_iDailyUpdateCount <= cutVer)
        {
            ret = srcBuf.readInt32(ref iDailyUpdateCount );
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            // Reset so that an instance reused for an older, shorter message does not keep a count
            // left over from an earlier unpack.
            iDailyUpdateCount = 0;
        }
        return ret;
    }

}

/// <summary>
/// Record of two integers, iID then iNum, eight bytes at every version, with no nested members.
/// </summary>
public class ShopCountLimit : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iID;
    public int iNum;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public ShopCountLimit ()
    {
    }

    /// <summary>
    /// Reports success; both integers keep their current values.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Standard byte-array pack; on success usedSize is 8.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// Usable as a nested element because it appends at the writer's current position and settles
    /// any cutVer to 1.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // iID is written before iNum, and unpack reads them in that order.
        ret = destBuf.writeInt32(iID );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = destBuf.writeInt32(iNum );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// usedSize is taken from the reader whether or not both integers were read.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// A failed second read leaves iID updated and iNum at its old value.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = srcBuf.readInt32(ref iID );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref iNum );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}

/// <summary>
/// Single-field request with one 32-bit iReserve, four bytes at every version, the same layout as
/// CSPvpWeeklyShopCfgReq.
/// </summary>
public class CSIDIPShopCountLimitCfgReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public int iReserve;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public CSIDIPShopCountLimitCfgReq ()
    {
    }

    /// <summary>
    /// Does nothing but report success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Refuses a null, empty or undersized array; on success usedSize is 4.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = pack(ref destBuf, cutVer);
        if (nRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return nRet;
    }

    /// <summary>
    /// Any cutVer is settled to 1 before iReserve is written.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = destBuf.writeInt32(iReserve );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Shares the array checks with pack and reports usedSize even on failure.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType nRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return nRet;
    }

    /// <summary>
    /// Settles cutVer and reads the single integer; the read's result is returned as is.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        ret = srcBuf.readInt32(ref iReserve );
        if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

}
};
