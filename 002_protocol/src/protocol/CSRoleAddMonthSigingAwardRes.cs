/*
 * Encodes a response of iEno and chID, then a counted list: iCount followed by that many UInt32
 * entries from IDList, capped at five. pack writes iCount, then checks it against 0, 5 and
 * IDList.Length before emitting the entries. unpack reads iCount, checks the same 0 to 5 range and
 * replaces IDList with an array of exactly iCount elements. The byte-array overloads check and
 * wrap the caller's array, then delegate to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSRoleAddMonthSigingAwardRes : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSRoleAddMonthSigingAwardRes ()
    {
        // Starts with room for the maximum of five ids; unpack later replaces it with an array
        // sized to the decoded count.
        IDList = new UInt32[5];
               }
    public Int32 iEno;
    public sbyte chID;
    /// <summary>
    /// Number of valid entries in IDList; it must be between 0 and 5 and, when packing, no more
    /// than IDList.Length.
    /// </summary>
    public Int32 iCount;
    public UInt32[] IDList;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
     TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = (pack(ref destBuf, cutVer));
        if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
           buffer = destBuf.getBeginPtr();
           // The caller's buffer and usedSize change only when every field, including the list,
           // was written.
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // cutVer 0 or anything above 1 becomes 1, the only version this message has.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = destBuf.writeInt32( (iEno));
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        iRet = destBuf.writeInt8( (chID));
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        iRet = destBuf.writeInt32( (iCount));
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // iCount has already been written when these checks run; a failed check returns before any
        // IDList entry is written.
        if (iCount < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        // Example: iCount 6 returns TDR_ERR_REFER_SURPASS_COUNT, while iCount 3 with a
        // five-element IDList passes and writes entries 0 to 2.
        if (5 < iCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Catches a caller-assigned IDList shorter than iCount, for example an array of 2 with
        // iCount 3.
        if (IDList.Length < iCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

        Int32 IDList_i;

        // Only the first iCount entries are sent; any extra elements in IDList are ignored.
        for (IDList_i = 0; IDList_i < iCount; ++IDList_i)
        {
            iRet = destBuf.writeUInt32(IDList[IDList_i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }



        return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        // usedSize is set from the reader even when decoding failed partway.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readInt32( ref iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        iRet = srcBuf.readInt8( ref chID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        iRet = srcBuf.readInt32( ref iCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // A negative or over-five count is rejected before allocation, so IDList is never sized
        // from an out-of-range value.
        if (iCount < 0)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (5 < iCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // The previous IDList is discarded; with iCount 0 it becomes an empty array.
        IDList = new UInt32[(int)(iCount)];

        Int32 IDList_i;

        // If a read fails partway through the list, the entries not yet read stay 0 in the new
        // array.
        for (IDList_i = 0; IDList_i < iCount; ++IDList_i)
        {
            iRet = srcBuf.readUInt32(ref IDList[IDList_i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }



        return iRet;
    }

}
}
