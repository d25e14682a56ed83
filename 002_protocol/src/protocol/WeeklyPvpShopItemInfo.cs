/*
 * Encodes and decodes one weekly shop entry in this order: a 32-bit id, an optional one-byte shop
 * type, two length-prefixed zero-terminated byte strings, a one-byte price type, then eight 32-bit
 * numbers. For each string, pack first reserves a 4-byte length slot. After writing the string, it
 * fills that slot with the count of content bytes plus the terminator. The shop type exists only
 * from version 26, which is also CURRVERSION, so it appears only when cutVer is 0 or at least 26.
 * Before accepting a string, decoding checks its declared length against the remaining input, the
 * 128-byte limit and where the terminator actually falls.
 */
namespace protocol
{
public class WeeklyPvpShopItemInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable

{
    public int iID;
    public sbyte chShopType;
    public byte[] szName;
    public byte[] szDesc;
    public sbyte chPriceType;
    public int iPrice;
    public int iResID1;
    public int iNum1;
    public int iWeeks;
    public int iBuyCount;
    public int iTotalBuyCount;
    public int iDailyBuyCountLimit;
    public int iTotalBuyCountLimit;
    /// <summary>
    /// Both string buffers start at the full 128 bytes, so decoding normally reuses them instead of
    /// allocating.
    /// </summary>
    public WeeklyPvpShopItemInfo()
    {
        szName = new byte[128];
        szDesc = new byte[128];
        
    }

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 26;

	/// <summary>
	/// Decoding with a cutVer from 1 to 25 skips the shop-type byte entirely and sets chShopType to
	/// 0.
	/// </summary>
	public static readonly uint VERSION_chShopType = 26;
	/// <summary>
	/// Each string's capacity including its terminator, so pack allows at most 127 content bytes.
	/// </summary>
	public static readonly uint LENGTH_szName = 128;
	public static readonly uint LENGTH_szDesc = 128;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Validates the buffer arguments first; buffer and usedSize are updated only if the whole
    /// entry packs successfully.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) <= 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = destBuf.writeInt32(iID);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (VERSION_chShopType <= cutVer)
        {
            iRet = destBuf.writeInt8(chShopType);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        // Records where the length belongs and reserves its 4 bytes. It then marks where the
        // string data starts, so the length can be computed afterwards.
        int szNameuiRefTagPos = destBuf.getUsedSize();
        iRet = destBuf.reserve(4);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        int szNameMarkPos = destBuf.getUsedSize();

        // This is the content length that cstrlen reports. A value of 128 or more leaves no room
        // for the terminator within the 128-byte limit, so it is rejected.
        uint szNameByteCount = (uint)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
        if (128 <= szNameByteCount)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        // Only the content bytes are written; the terminator is added next, so nothing after it in
        // szName is sent.
        iRet = destBuf.writeCString(szName, (int) szNameByteCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8((byte)0);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // Counts the bytes written since the mark, which is content plus terminator. For "abc"
        // this is 4, or 8 bytes including the prefix.
        int szNameGen = destBuf.getUsedSize() - szNameMarkPos;

        // Fills the reserved slot at its remembered position, while the write position stays after
        // the string.
        iRet = destBuf.writeUInt32((uint)szNameGen, szNameuiRefTagPos);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // szDesc goes through the same reserve, write and fill-in sequence as szName.
        int szDescuiRefTagPos = destBuf.getUsedSize();
        iRet = destBuf.reserve(4);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        int szDescMarkPos = destBuf.getUsedSize();

        uint szDescByteCount = (uint)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDesc);
        if (128 <= szDescByteCount)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(szDesc, (int) szDescByteCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8((byte)0);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        int szDescGen = destBuf.getUsedSize() - szDescMarkPos;

        iRet = destBuf.writeUInt32((uint)szDescGen, szDescuiRefTagPos);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        // The remaining fields are fixed-size and always present, in the same order unpack reads
        // them.
        iRet = destBuf.writeInt8(chPriceType);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iPrice);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iResID1);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iNum1);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iWeeks);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iBuyCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iTotalBuyCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iDailyBuyCountLimit);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iTotalBuyCountLimit);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }

    public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) <= 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        // usedSize is set even on failure, showing how many bytes were consumed before the error.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readInt32(ref iID);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (VERSION_chShopType <= cutVer)
        {
            iRet = srcBuf.readInt8(ref chShopType);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else
        {
            chShopType = 0;
        }

        // Reads the declared length, which counts content plus terminator, before szName is
        // touched.
        uint szNameGen = 0;
        iRet = srcBuf.readUInt32(ref szNameGen);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // A length larger than the unread input fails here, before szName is replaced or read
        // into.
        if (szNameGen > srcBuf.getLeftSize())
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }

        // The array only ever grows, never shrinks. A declared length above 128 is rejected even
        // when the input has that many bytes.
        if (szNameGen > szName.GetLength(0))
        {
            if (szNameGen <= LENGTH_szName)
            {
                szName = new byte[szNameGen];
            }
            else
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }

        // Zero is refused because even an empty string carries its terminator, so the smallest
        // valid length is 1.
        if (1 > szNameGen)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }

        iRet = srcBuf.readCString(ref szName, (int) szNameGen);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // The last declared byte must be the terminator.
        if (szName[szNameGen - 1] != 0)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        // cstrlen plus one must equal the declared length, which rejects a zero earlier in the
        // string. For example, a length of 4 holding 'a','b',0,0 gives 3 and fails.
        int szNameLengthSize = (int)(tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1);
        if (szNameGen != szNameLengthSize)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        // szDesc is checked with the same sequence as szName: bounds, growth, minimum length,
        // terminator and matching length.
        uint szDescGen = 0;
        iRet = srcBuf.readUInt32(ref szDescGen);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (szDescGen > srcBuf.getLeftSize())
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }

        if (szDescGen > szDesc.GetLength(0))
        {
            if (szDescGen <= LENGTH_szDesc)
            {
                szDesc = new byte[szDescGen];
            }
            else
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }

        if (1 > szDescGen)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }

        iRet = srcBuf.readCString(ref szDesc, (int) szDescGen);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (szDesc[szDescGen - 1] != 0)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        int szDescLengthSize = (int)(tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDesc) + 1);
        if (szDescGen != szDescLengthSize)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // The fixed fields follow in the order pack wrote them. A failed read here returns its
        // error with the earlier fields already overwritten.
        iRet = srcBuf.readInt8(ref chPriceType);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iPrice);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iResID1);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iNum1);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iWeeks);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iBuyCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iTotalBuyCount);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iDailyBuyCountLimit);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iTotalBuyCountLimit);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }
}
}
