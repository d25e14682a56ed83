/*
 * Holds four Int32 level ids, of which at most one is encoded, picked by a caller-supplied
 * selector: 1 for iOnceLevelId, 2 for iQuickLevelId, 4 for iMultOnceLevelId and 5 for
 * iMultQuickLevelId. construct, pack and unpack first ask select for a nested object to delegate
 * to. Since select returns null here, they fall through to the selector checks. The selector
 * itself is never written, so the enclosing message must supply the same value on both sides. The
 * byte-array overloads check and wrap the array, then call the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSRaidsReqData
{
    public CSRaidsReqData ()
    {
        }
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
        public Int32 iOnceLevelId;
        public Int32 iQuickLevelId;
        public Int32 iMultOnceLevelId;
        public Int32 iMultQuickLevelId;
    public tsf4g_csharp_interface select(Int64 selector)
    {
            return null;
    }
    /// <summary>
    /// Zeroes only the field the selector names; the other three keep their values. A selector
    /// outside 1, 2, 4 and 5 changes nothing and still returns no error.
    /// </summary>
    public TdrError.ErrorType construct(Int64 selector)
    {
     TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface select = this.select(selector);
        if (select != null)
        {
            return select.construct();
        }
        if (selector == 1)
        {
            iOnceLevelId = 0;

        }
        if (selector == 2)
        {
            iQuickLevelId = 0;

        }
        if (selector == 4)
        {
            iMultOnceLevelId = 0;

        }
        if (selector == 5)
        {
            iMultQuickLevelId = 0;

        }
        return iRet;
    }
   
    public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The writer is bounded by size, not by the full array length.
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = (pack(selector, ref destBuf, cutVer));
        if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
           buffer = destBuf.getBeginPtr();
           // buffer and usedSize are written back only when pack succeeded.
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    /// <summary>
    /// Nothing here records which field was chosen, so the reader must be given the same selector
    /// for the bytes to be read as the right field.
    /// </summary>
    public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, UInt32 cutVer)
    {


        // Clamping works as in the message classes: with CURRVERSION 1, both cutVer 0 and cutVer 7
        // become 1.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface select = this.select(selector);
        if (select != null)
        {
            return select.pack(ref destBuf, cutVer);
        }

        // Example: selector 2 writes iQuickLevelId alone, while selector 3 matches no branch, so
        // nothing is written and TDR_NO_ERROR is returned.
        if (selector == 1)
        {
            iRet = destBuf.writeInt32( (iOnceLevelId));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 2)
        {
            iRet = destBuf.writeInt32( (iQuickLevelId));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 4)
        {
            iRet = destBuf.writeInt32( (iMultOnceLevelId));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 5)
        {
            iRet = destBuf.writeInt32( (iMultQuickLevelId));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }
        return iRet;
    }

    public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
        // usedSize is set from the reader whether or not decoding succeeded.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    /// <summary>
    /// Reads back only the field chosen by the selector. Fields for other selectors keep whatever
    /// this object held before, so a reused instance can carry old values there.
    /// </summary>
    public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
    {

        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface select = this.select(selector);
        if (select != null)
        {
            return select.unpack(ref srcBuf, cutVer);
        }
        // The branches are independent ifs, but each tests a distinct value, so at most one read
        // happens per call.
        if (selector == 1)
        {
            iRet = srcBuf.readInt32( ref iOnceLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 2)
        {
            iRet = srcBuf.readInt32( ref iQuickLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 4)
        {
            iRet = srcBuf.readInt32( ref iMultOnceLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }

        if (selector == 5)
        {
            iRet = srcBuf.readInt32( ref iMultQuickLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }
        return iRet;
    }

}
}
