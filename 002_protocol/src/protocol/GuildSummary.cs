/*
 * Converts a guild summary record to and from a flat byte buffer using the TDR write and read
 * buffers. Both directions handle the fields in one fixed order, so pack and unpack must stay in
 * step. Each of the three strings is stored as a 4-byte length, then its characters, then a zero
 * byte. dwRank is included only when the cut version reaches 271. The byte-array overloads check
 * the array, wrap it in a TdrWriteBuf or TdrReadBuf, call the buffer overloads, and report how
 * many bytes were used. Any failed step returns its error at once, so on an unpack failure the
 * fields read so far keep their new values.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class GuildSummary : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// The string arrays start at their full maximum size, so unpack can read into them without
    /// allocating for any valid length.
    /// </summary>
    public GuildSummary ()
    {
        szName = new byte[LENGTH_szName];
        szSlogon = new byte[LENGTH_szSlogon];
        szCaptainName = new byte[LENGTH_szCaptainName];
    }
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// A cut version of 0, or one above this value, is treated as this value by both pack and
    /// unpack.
    /// </summary>
    public static readonly uint CURRVERSION = 271;
    /// <summary>
    /// dwRank is written and read only when the effective cut version is at least this value.
    /// </summary>
    public static readonly uint VERSION_dwRank = 271;
    public ulong ullID;
    public byte[] szName;
    /// <summary>
    /// The limit includes the terminating zero, so pack accepts at most 31 characters.
    /// </summary>
    public static readonly uint LENGTH_szName = 32;
    public ushort wLevel;
    public uint dwLiveness;
    public byte bBadge;
    public uint dwMaxMemberNum;
    public ushort wMemberCount;
    public byte bJoinState;
    public ushort wLevelLimit;
    public byte[] szSlogon;
    /// <summary>
    /// The slogan can hold up to 254 characters plus its terminating zero.
    /// </summary>
    public static readonly uint LENGTH_szSlogon = 255;
    public ulong ullCaptainRoleID;
    public byte[] szCaptainName;
    public static readonly uint LENGTH_szCaptainName = 32;
    public uint dwRank;

    /// <summary>
    /// Sets nothing and always reports success; the fields keep their constructor defaults.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // size caps how much of the array the writer may use, so a size larger than the array is
        // rejected.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            // The caller's array and usedSize are updated only on success; after a failure both
            // are left as they were.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // For example, a cutVer of 0 or 500 becomes 271, so dwRank is written.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = destBuf.writeUInt64(ullID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // Remembers where the 4-byte length slot begins and reserves it; the length is filled in
        // only after the string has been written.
        int iSizeTmp_szName = destBuf.getUsedSize();
        ret = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        int iUsedSize_szName = destBuf.getUsedSize();
        // The string length is taken up to the first zero byte, and a name that fills the whole
        // array is rejected.
        int lenTmp_szName = TdrTypeUtil.cstrlen(szName);
        if (lenTmp_szName >= LENGTH_szName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        ret = destBuf.writeCString(szName, lenTmp_szName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The terminating zero is written explicitly, so the stored size includes it.
        ret = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // For example, "Dragon" writes 6 characters plus the zero, so 7 is stored in the reserved
        // slot at iSizeTmp_szName.
        int iTmpSize_szName = destBuf.getUsedSize() - iUsedSize_szName;
        ret = destBuf.writeUInt32((uint)iTmpSize_szName, iSizeTmp_szName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt16(wLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt32(dwLiveness);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt8(bBadge);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt32(dwMaxMemberNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt16(wMemberCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt8(bJoinState);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt16(wLevelLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The slogan uses the same reserve-then-backfill length layout as the name.
        int iSizeTmp_szSlogon = destBuf.getUsedSize();
        ret = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        int iUsedSize_szSlogon = destBuf.getUsedSize();
        int lenTmp_szSlogon = TdrTypeUtil.cstrlen(szSlogon);
        if (lenTmp_szSlogon >= LENGTH_szSlogon)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        ret = destBuf.writeCString(szSlogon, lenTmp_szSlogon);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        int iTmpSize_szSlogon = destBuf.getUsedSize() - iUsedSize_szSlogon;
        ret = destBuf.writeUInt32((uint)iTmpSize_szSlogon, iSizeTmp_szSlogon);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt64(ullCaptainRoleID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The captain name uses the same reserve-then-backfill length layout, with the same
        // 32-byte limit as szName.
        int iSizeTmp_szCaptainName = destBuf.getUsedSize();
        ret = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        int iUsedSize_szCaptainName = destBuf.getUsedSize();
        int lenTmp_szCaptainName = TdrTypeUtil.cstrlen(szCaptainName);
        if (lenTmp_szCaptainName >= LENGTH_szCaptainName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        ret = destBuf.writeCString(szCaptainName, lenTmp_szCaptainName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        int iTmpSize_szCaptainName = destBuf.getUsedSize() - iUsedSize_szCaptainName;
        ret = destBuf.writeUInt32((uint)iTmpSize_szCaptainName, iSizeTmp_szCaptainName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // With a cut version below 271, the record ends after the captain name and dwRank is left
        // out.
        if (VERSION_dwRank <= cutVer)
        {
            ret = destBuf.writeUInt32(dwRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

        }

        return ret;
    }


    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        // usedSize is set even when unpacking fails, so it shows how far reading got.
        usedSize = srcBuf.getUsedSize();
        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = srcBuf.readUInt64(ref ullID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The length prefix counts the characters plus the terminating zero, as written by pack.
        uint iHostSize_szName = 0;
        ret = srcBuf.readUInt32(ref iHostSize_szName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // A length larger than the bytes left is rejected before any allocation or copy.
        if (iHostSize_szName > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The array only grows, up to LENGTH_szName; a larger existing array is kept, and its
        // bytes after the copied string are left as they were.
        if (iHostSize_szName > szName.GetLength(0))
        {
            if (iHostSize_szName <= LENGTH_szName)
            {
                szName = new byte[iHostSize_szName];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // Every packed string carries at least its zero byte, so a length of 0 is invalid.
        if (1 > iHostSize_szName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        ret = srcBuf.readCString(ref szName, (int)iHostSize_szName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The last copied byte must be the terminator.
        if (szName[iHostSize_szName - 1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // The first zero must also be at the end: "Dragon\0" with size 7 gives 6+1 = 7 and passes,
        // while an 8-byte "Dra\0gon\0" gives 3+1 = 4 and fails.
        int rstrlen_szName = TdrTypeUtil.cstrlen(szName) + 1;
        if (iHostSize_szName != rstrlen_szName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        ret = srcBuf.readUInt16(ref wLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt32(ref dwLiveness);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt8(ref bBadge);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt32(ref dwMaxMemberNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt16(ref wMemberCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt8(ref bJoinState);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readUInt16(ref wLevelLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The slogan is checked the same way as the name, with a limit of 255 bytes including the
        // zero.
        uint iHostSize_szSlogon = 0;
        ret = srcBuf.readUInt32(ref iHostSize_szSlogon);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        if (iHostSize_szSlogon > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if (iHostSize_szSlogon > szSlogon.GetLength(0))
        {
            if (iHostSize_szSlogon <= LENGTH_szSlogon)
            {
                szSlogon = new byte[iHostSize_szSlogon];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        if (1 > iHostSize_szSlogon)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        ret = srcBuf.readCString(ref szSlogon, (int)iHostSize_szSlogon);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (szSlogon[iHostSize_szSlogon - 1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        int rstrlen_szSlogon = TdrTypeUtil.cstrlen(szSlogon) + 1;
        if (iHostSize_szSlogon != rstrlen_szSlogon)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        ret = srcBuf.readUInt64(ref ullCaptainRoleID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The captain name is checked the same way, with a limit of 32 bytes including the zero.
        uint iHostSize_szCaptainName = 0;
        ret = srcBuf.readUInt32(ref iHostSize_szCaptainName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        if (iHostSize_szCaptainName > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if (iHostSize_szCaptainName > szCaptainName.GetLength(0))
        {
            if (iHostSize_szCaptainName <= LENGTH_szCaptainName)
            {
                szCaptainName = new byte[iHostSize_szCaptainName];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        if (1 > iHostSize_szCaptainName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        ret = srcBuf.readCString(ref szCaptainName, (int)iHostSize_szCaptainName);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (szCaptainName[iHostSize_szCaptainName - 1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        int rstrlen_szCaptainName = TdrTypeUtil.cstrlen(szCaptainName) + 1;
        if (iHostSize_szCaptainName != rstrlen_szCaptainName)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // The cut version here must match the one used when packing; otherwise the reader expects
        // four bytes that are not there, or it leaves four bytes unread.
        if (VERSION_dwRank <= cutVer)
        {
            ret = srcBuf.readUInt32(ref dwRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        else
        {
            // Older layouts have no rank, so dwRank is reset to 0 and does not keep a value from
            // an earlier unpack.
            dwRank = 0;
        }
        return ret;
    }

}

}
