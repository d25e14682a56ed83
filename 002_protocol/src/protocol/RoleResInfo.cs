/*
 * Serializes a role's resource record: a 32-bit value, then a signed count with up to seven 32-bit
 * entries, then four trailing values whose presence depends on cutVer. pack writes only the first
 * iResNum entries of ResList, plus each trailing field whose version constant is at or below the
 * clamped cutVer. unpack reads the same layout back, reallocates ResList to the count it read, and
 * zeroes any trailing field the version excludes. Writer and reader must use the same cutVer, or
 * the trailing bytes will be misaligned.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class RoleResInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Each VERSION_ constant is the lowest cutVer that carries its field. Version 47 adds the
    /// present-gem pair, and 73 adds the AQ pair.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 73;
    public static readonly uint VERSION_iUnconfirmedPresentGem = 47;
    public static readonly uint VERSION_dwUnconfirmedPresentGemTimeout = 47;
    public static readonly uint VERSION_iUnconfirmedAQGem = 73;
    public static readonly uint VERSION_dwUnconfirmedAQGemTimeout = 73;
    

    public uint dwGiftGemUpdateTime = 0;
    public int iResNum = 0;
    /// <summary>
    /// The constructor sizes it to 7. Only the first iResNum elements go on the wire.
    /// </summary>
    public int[] ResList;
    public int iUnconfirmedPresentGem = 0;
    public uint dwUnconfirmedPresentGemTimeout = 0;
    public int iUnconfirmedAQGem = 0;
    public uint dwUnconfirmedAQGemTimeout = 0;

    public RoleResInfo()
    {
        this.ResList = new int[7];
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

        // cutVer 0 or anything above 73 becomes 73, which writes all four trailing fields. For
        // example, cutVer 50 writes the present-gem pair (47 ≤ 50) and omits the AQ pair (73 >
        // 50).
        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = destBuf.writeUInt32(this.dwGiftGemUpdateTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = destBuf.writeInt32(this.iResNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // Three checks run before any entry is written, each with its own code: a negative count,
        // a count above 7, and a count larger than ResList.Length. The last case occurs when an
        // earlier unpack shortened ResList and iResNum was later raised.
        if (0 > this.iResNum)
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

        if (7 < this.iResNum)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        if (this.ResList.Length < iResNum)
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

        for (int i = 0; i < this.iResNum; i++)
        {
            iRet = destBuf.writeInt32(this.ResList[i]);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }


        // Trailing fields are appended only when cutVer reaches their version. A lower-version
        // layout therefore ends right after the list.
        if (VERSION_iUnconfirmedPresentGem <= cutVer)
        {

            iRet = destBuf.writeInt32(this.iUnconfirmedPresentGem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

        if (VERSION_dwUnconfirmedPresentGemTimeout <= cutVer)
        {

            iRet = destBuf.writeUInt32(this.dwUnconfirmedPresentGemTimeout);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

        if (VERSION_iUnconfirmedAQGem <= cutVer)
        {

            iRet = destBuf.writeInt32(this.iUnconfirmedAQGem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

        if (VERSION_dwUnconfirmedAQGemTimeout <= cutVer)
        {

            iRet = destBuf.writeUInt32(this.dwUnconfirmedAQGemTimeout);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

    	return iRet;
    }

    /// <summary>
    /// Uses the same argument checks as pack. usedSize is set even when the inner read fails.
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

        iRet = srcBuf.readUInt32(ref this.dwGiftGemUpdateTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = srcBuf.readInt32(ref this.iResNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // A bad count aborts before ResList is reallocated. The old array stays in place, but
        // iResNum already holds the rejected value.
        if (0 > this.iResNum)
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

        if (7 < this.iResNum)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        // Sizes the array exactly to the count, so iResNum 0 gives an empty array and the loop is
        // skipped.
        this.ResList = new int[this.iResNum];

        for (int i = 0; i < this.iResNum; i++)
        {
            iRet = srcBuf.readInt32(ref this.ResList[i]);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }


        // When cutVer is below a field's version, the field is zeroed rather than left with an
        // earlier value. For example, cutVer 47 reads both present-gem fields and zeroes both AQ
        // fields.
        if (VERSION_iUnconfirmedPresentGem <= cutVer)
        {

            iRet = srcBuf.readInt32(ref this.iUnconfirmedPresentGem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }
        else
        {

            this.iUnconfirmedPresentGem = 0;
        }

        if (VERSION_dwUnconfirmedPresentGemTimeout <= cutVer)
        {

            iRet = srcBuf.readUInt32(ref this.dwUnconfirmedPresentGemTimeout);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }
        else
        {

            this.dwUnconfirmedPresentGemTimeout = 0;
        }

        if (VERSION_iUnconfirmedAQGem <= cutVer)
        {

            iRet = srcBuf.readInt32(ref this.iUnconfirmedAQGem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }
        else
        {

            this.iUnconfirmedAQGem = 0;
        }

        if (VERSION_dwUnconfirmedAQGemTimeout <= cutVer)
        {

            iRet = srcBuf.readUInt32(ref this.dwUnconfirmedAQGemTimeout);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }
        else
        {

            this.dwUnconfirmedAQGemTimeout = 0;
        }

    	return iRet;
    }
}


}
