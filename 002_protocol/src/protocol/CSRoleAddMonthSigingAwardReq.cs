/*
 * Encodes and decodes a single signed byte, chID, through TDR buffers. The byte-array overloads
 * check the array and wrap it, then defer to the buffer overloads, which clamp the cut version and
 * move the one field.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSRoleAddMonthSigingAwardReq : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSRoleAddMonthSigingAwardReq ()
    {
        }
    public sbyte chID;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
     TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // A null or empty array, or a size beyond its length, returns
        // TDR_ERR_INVALID_BUFFER_PARAMETER with buffer and usedSize untouched.
        if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = (pack(ref destBuf, cutVer));
        if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
           // buffer is replaced by the writer's begin pointer and usedSize is set only after a
           // successful pack.
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // With CURRVERSION and BASEVERSION both 1, any cutVer ends up as 1 here: 0 is raised to
        // it, and anything above 1 is lowered to it.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // chID is the whole payload; a writer error is passed straight back to the caller.
        iRet = destBuf.writeInt8( (chID));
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
        // usedSize reflects the reader's position whether or not unpack succeeded.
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

        // A failed read returns its error as is; chID then holds whatever the reader left in it.
        iRet = srcBuf.readInt8( ref chID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }



        return iRet;
    }

}
}
