/*
 * Serializes iEno, an optional chTodaySiginged byte and a nested stRoleSigingInfo, in that order.
 * chTodaySiginged is present only when the effective cut version is at least
 * VERSION_chTodaySiginged. The same clamped cutVer is passed on to stRoleSigingInfo's pack and
 * unpack. Pack and unpack must use the same cutVer for the reader to find the nested data at the
 * right position.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSRoleSigingRes : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSRoleSigingRes ()
    {
       // Allocated in the constructor so pack and unpack can call the nested structure directly.
       stRoleSigingInfo = new RoleSigingInfo();
        }
    public Int32 iEno;
        public sbyte chTodaySiginged;
        public RoleSigingInfo stRoleSigingInfo;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 68;
        /// <summary>
        /// Cut version from which chTodaySiginged is part of the encoding.
        /// </summary>
        public static readonly UInt32 VERSION_chTodaySiginged = 25;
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
           // buffer and usedSize are written back only when the whole message, nested part
           // included, was packed.
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // cutVer 0 or anything above 68 becomes 68, which includes chTodaySiginged, since 25 <=
        // 68.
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




        // Example: cutVer 20 omits chTodaySiginged, so stRoleSigingInfo follows iEno; cutVer 25 or
        // more writes the byte between them.
        if (VERSION_chTodaySiginged <= cutVer)
        {
            iRet = destBuf.writeInt8( (chTodaySiginged));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }



        // The clamped cutVer, not the caller's original value, is forwarded to the nested
        // structure.
        iRet = stRoleSigingInfo.pack(ref destBuf, cutVer);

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
        // usedSize is set from the reader even if decoding stopped on an error.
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




        // Mirrors the pack check so the reader skips the byte exactly when the writer did.
        if (VERSION_chTodaySiginged <= cutVer)
        {
            iRet = srcBuf.readInt8( ref chTodaySiginged);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            // Reset to 0 when the encoding predates the field, so no value from a previous decode
            // survives.
            chTodaySiginged= 0;
        }



        // Decoded last, with the same clamped cutVer that pack forwarded.
        iRet = stRoleSigingInfo.unpack(ref srcBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }

}
}
