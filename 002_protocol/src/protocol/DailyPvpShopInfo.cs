/*
 * Encodes and decodes a daily shop list in this order: a 16-bit item count, that many
 * DailyPvpShopItemInfo entries, a 32-bit last-update value, two 32-bit cost fields, then up to
 * three more 32-bit fields. Those last three fields belong to later versions. They are written or
 * read only when the effective cutVer reaches their VERSION_ constant, so the byte layout depends
 * on cutVer and both ends must use the same value. On decode, fields below their version are reset
 * to 0, and the item array is rebuilt at exactly the decoded count. Any error from a nested item
 * stops the operation and is returned as is.
 */
using System;


namespace protocol
{
public class DailyPvpShopInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable

{
    /// <summary>
    /// wCnt is unsigned, so it needs no negative check; only the upper bound of 16 is enforced.
    /// </summary>
    public ushort wCnt;
    public DailyPvpShopItemInfo[] astDailyPvpShopItemList;
    public UInt32 dwLastUpdateTime;
    public int iUpdateCostGem;
    public int iUpdateCostPvpMoney;
    public int iDailyUpdateCount;
    public int iUpdateCostMoneyType;
    public int iUpdateCostMoneyValue;
    /// <summary>
    /// Creates 16 empty items up front so pack can run with any wCnt up to 16 without preparing the
    /// array.
    /// </summary>
    public DailyPvpShopInfo()
    {
        astDailyPvpShopItemList = new DailyPvpShopItemInfo[16];
        for (int i = 0; i < 16; ++i)
        {
            astDailyPvpShopItemList[i] = new DailyPvpShopItemInfo();
        }
        
    }

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 443;

	/// <summary>
	/// These constants gate the optional tail fields. With cutVer 300, iDailyUpdateCount (246) is
	/// included, but iUpdateCostMoneyType and iUpdateCostMoneyValue (443) are not.
	/// </summary>
	public static readonly uint VERSION_iDailyUpdateCount = 246;
	public static readonly uint VERSION_iUpdateCostMoneyType = 443;
	public static readonly uint VERSION_iUpdateCostMoneyValue = 443;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Rejects bad buffer arguments up front. buffer and usedSize change only when packing
    /// succeeds.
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

        // A cutVer of 0 or above 443 becomes 443, which includes every optional field.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The count is written first. A count above 16, or above the array's current length, then
        // fails before any item is encoded.
        iRet = destBuf.writeUInt16(wCnt);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        if (16 < wCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        if (astDailyPvpShopItemList.Length < wCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i0 = 0; i0 < wCnt; ++i0)
        {
            iRet = astDailyPvpShopItemList[i0].pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        // These three fields exist at every version and always directly follow the item list.
        iRet = destBuf.writeUInt32(dwLastUpdateTime);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iUpdateCostGem);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(iUpdateCostPvpMoney);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // Written only at cutVer 246 or later; with an older cutVer the encoding is four bytes
        // shorter.
        if (VERSION_iDailyUpdateCount <= cutVer)
        {
            iRet = destBuf.writeInt32(iDailyUpdateCount);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        // The type and value fields share version 443, so they are either both present or both
        // absent.
        if (VERSION_iUpdateCostMoneyType <= cutVer)
        {
            iRet = destBuf.writeInt32(iUpdateCostMoneyType);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        if (VERSION_iUpdateCostMoneyValue <= cutVer)
        {
            iRet = destBuf.writeInt32(iUpdateCostMoneyValue);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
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

        iRet = srcBuf.readUInt16(ref wCnt);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        if (16 < wCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Rebuilds the list with exactly wCnt new items, so a longer list from an earlier decode
        // does not survive.
        astDailyPvpShopItemList = new DailyPvpShopItemInfo[wCnt];
        for (int i0_ = 0; i0_ < wCnt; ++i0_)
        {
            astDailyPvpShopItemList[i0_] = new DailyPvpShopItemInfo();
        }
        for (int i0 = 0; i0 < wCnt; ++i0)
        {
            iRet = astDailyPvpShopItemList[i0].unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        iRet = srcBuf.readUInt32(ref dwLastUpdateTime);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iUpdateCostGem);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref iUpdateCostPvpMoney);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (VERSION_iDailyUpdateCount <= cutVer)
        {
            iRet = srcBuf.readInt32(ref iDailyUpdateCount);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else
        {
            // Older encodings lack this field, so it is zeroed rather than keeping a value from a
            // previous decode of this object.
            iDailyUpdateCount = 0;
        }

        if (VERSION_iUpdateCostMoneyType <= cutVer)
        {
            iRet = srcBuf.readInt32(ref iUpdateCostMoneyType);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else
        {
            // Zeroed for the same reason as iDailyUpdateCount; below 443 the stream ends after the
            // optional fields that are present.
            iUpdateCostMoneyType = 0;
        }

        if (VERSION_iUpdateCostMoneyValue <= cutVer)
        {
            iRet = srcBuf.readInt32(ref iUpdateCostMoneyValue);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else
        {
            iUpdateCostMoneyValue = 0;
        }

        return iRet;
    }
}
}
