/*
 * Encodes and decodes one signed byte, chReserved, through TDR buffers. The byte-array overloads
 * validate and wrap the caller's array before calling the buffer overloads, which clamp the cut
 * version and then move the single field.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSRoleSigingReq : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSRoleSigingReq ()
    {
        }
    public sbyte chReserved;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
     TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // Rejects a null or empty array, or a size larger than the array, without touching buffer
        // or usedSize.
        if (((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = (pack(ref destBuf, cutVer));
        if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
           // On success the caller receives the writer's begin pointer and the byte count; on
           // error both keep their old values.
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Both limits are 1, so cutVer 0, 1 or 5 all leave this block as 1 and pass the check
        // below.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The reserved byte is the message's only field and is written whatever its value.
        iRet = destBuf.writeInt8( (chReserved));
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
        // usedSize comes from the reader after the attempt, whether or not it succeeded.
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

        // A read error is returned directly; there is no later field to skip.
        iRet = srcBuf.readInt8( ref chReserved);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }



        return iRet;
    }

}
}
