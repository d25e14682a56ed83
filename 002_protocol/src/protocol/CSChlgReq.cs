/*
 * Serializes a two-part message to and from TDR buffers: a one-byte chOp followed by the stDataReq
 * body, which is packed or unpacked with chOp passed in as its selector. The byte-array overloads
 * validate the array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer
 * overloads. Those overloads clamp the cut version and then move fields in a fixed order. The body
 * call needs chOp, so pack must write chOp first and unpack must read it first.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSChlgReq : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSChlgReq ()
    {
       // Allocated up front so pack and unpack can call into stDataReq directly.
       stDataReq = new CSChlgReqData();
        }
    public sbyte chOp;
        public CSChlgReqData stDataReq;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 681;
    public TdrError.ErrorType construct()
    {
     TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // A null or empty array, or a size greater than the array length, is rejected before any
        // byte is written.
        if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = (pack(ref destBuf, cutVer));
        if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
           // The buffer reference and usedSize are updated only on success; on failure the
           // caller's values stay as passed in.
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // A cut version of 0, or one newer than CURRVERSION, is treated as CURRVERSION; for
        // example, cutVer 0 and cutVer 900 both become 681.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = destBuf.writeInt8( (chOp));
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // chOp is widened to Int64 and handed to the body as its selector, so the byte just
        // written and the body that follows come from the same value.
        Int64 selector = chOp;
        iRet = stDataReq.pack(selector, ref destBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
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
        // usedSize is set from the reader whether or not unpack succeeded.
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

        iRet = srcBuf.readInt8( ref chOp);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // chOp has just been read from the buffer, so the body is decoded with this message's
        // selector, not a stale one.
        Int64 selector = chOp;
        iRet = stDataReq.unpack(selector, ref srcBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }

}
}
