/*
 * Serializes a response made of chOp, iEno, an optional dwEParam and a stDataRes body that is
 * packed or unpacked with chOp as its selector. Whether dwEParam is on the wire depends on the
 * effective cut version: it is written and read only when that version is at least
 * VERSION_dwEParam. Both sides must therefore use the same cutVer for the later fields to line up.
 * The byte-array overloads check and wrap the array, then delegate to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSChlgRes : tsf4g_csharp_interface , IPackable , IUnpackable 
{
    public CSChlgRes ()
    {
       // Allocated in the constructor so the nested body is never null when pack or unpack reaches
       // it.
       stDataRes = new CSChlgResData();
        }
    public sbyte chOp;
    public Int32 iEno;
    public UInt32 dwEParam;
        public CSChlgResData stDataRes;
        public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 686;
        /// <summary>
        /// Earliest cut version that carries dwEParam; below it the field is left out of the
        /// encoding entirely.
        /// </summary>
        public static readonly UInt32 VERSION_dwEParam = 67;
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
           // On success the caller gets back the writer's buffer and the number of bytes used; an
           // error leaves both unchanged.
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // cutVer 0 becomes 686, so a call with the default version includes dwEParam, since 67 <=
        // 686.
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


        iRet = destBuf.writeInt32( (iEno));
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }




        // Example: with cutVer 50, which is below 67, dwEParam is skipped and stDataRes follows
        // iEno directly; with cutVer 67 or more, it is written between them.
        if (VERSION_dwEParam <= cutVer)
        {
            iRet = destBuf.writeUInt32( (dwEParam));
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }



        // The selector comes from chOp, which was written first, matching the order unpack reads
        // in.
        Int64 selector = chOp;
        iRet = stDataRes.pack(selector, ref destBuf, cutVer);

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
        // usedSize is filled from the reader even when decoding returned an error.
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


        iRet = srcBuf.readInt32( ref iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }




        // Mirrors the pack check, so with the same cutVer the reader consumes exactly the fields
        // the writer produced.
        if (VERSION_dwEParam <= cutVer)
        {
            iRet = srcBuf.readUInt32( ref dwEParam);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            // An older encoding has no dwEParam, so the field is reset to 0 rather than keeping a
            // value from an earlier decode into this object.
            dwEParam= 0;
        }



        // chOp was read above, so stDataRes is decoded with the selector carried by this message.
        Int64 selector = chOp;
        iRet = stDataRes.unpack(selector, ref srcBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }

}
}
