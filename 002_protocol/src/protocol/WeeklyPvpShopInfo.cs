/*
 * Encodes and decodes a weekly shop list: a 16-bit item count, up to 16 WeeklyPvpShopItemInfo
 * entries packed with the same cutVer, and a trailing 32-bit tick value. This type has no
 * version-gated fields of its own. Its items, however, change layout at version 26, so the cutVer
 * passed here decides how each item is encoded. The constructor supplies 16 blank items for
 * packing, and unpack replaces the array with one of exactly the decoded length.
 */
using System;


namespace protocol
{
public class WeeklyPvpShopInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable

{
    public ushort wCnt;
    public WeeklyPvpShopItemInfo[] astWeeklyPvpShopItemList;
    public UInt32 dwLastTickTime;
    public WeeklyPvpShopInfo()
    {
        astWeeklyPvpShopItemList = new WeeklyPvpShopItemInfo[16];
        for (int i = 0; i < 16; ++i)
        {
            astWeeklyPvpShopItemList[i] = new WeeklyPvpShopItemInfo();
        }
        
    }

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// A cutVer of 0 or above 26 is clamped to 26 and then forwarded to every item.
	/// </summary>
	public static readonly uint CURRVERSION = 26;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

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

        // The count is written, then checked against 16 and against the array's length. Failing
        // either check stops before any item is encoded.
        iRet = destBuf.writeUInt16(wCnt);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        if (16 < wCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        if (astWeeklyPvpShopItemList.Length < wCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Items are written in index order with no separators; each item's encoding carries its
        // own string lengths.
        for (int i0 = 0; i0 < wCnt; ++i0)
        {
            iRet = astWeeklyPvpShopItemList[i0].pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        // dwLastTickTime always follows the last item, so its byte offset depends on the count and
        // on each item's string sizes.
        iRet = destBuf.writeUInt32(dwLastTickTime);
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

        // Allocates exactly wCnt fresh items; a count of 0 gives an empty array, and decoding goes
        // straight to the tick value.
        astWeeklyPvpShopItemList = new WeeklyPvpShopItemInfo[wCnt];
        for (int i0_ = 0; i0_ < wCnt; ++i0_)
        {
            astWeeklyPvpShopItemList[i0_] = new WeeklyPvpShopItemInfo();
        }
        for (int i0 = 0; i0 < wCnt; ++i0)
        {
            // The first item that fails to decode ends the call with its error, and dwLastTickTime
            // is then not read.
            iRet = astWeeklyPvpShopItemList[i0].unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        iRet = srcBuf.readUInt32(ref dwLastTickTime);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }
}
}
