/*
 * Holds a bounded zero-terminated file name and three 32-bit integer settings, and serialises them
 * through the TDR buffers. construct gives defaults to the integers only. pack writes the name
 * behind a 4-byte length slot that it reserves first and fills in after the name and its
 * terminator are written, then writes the integers in field order. unpack reads them back in the
 * same order and checks the name's length and terminator before reading the integers.
 */
using System;

namespace protocol {
public class OperatingStatisticCfg: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
    /// <summary>
    /// szFileName starts at its full 64-byte limit. unpack replaces it only when a longer one is
    /// needed, and the 64-byte cap rules that out for this default array.
    /// </summary>
    public OperatingStatisticCfg () {
        szFileName = new byte[(int)LENGTH_szFileName];
    }

    public static readonly uint BASEVERSION = (1);
    public static readonly uint CURRVERSION = (1);
    /// <summary>
    /// The limit includes the terminating zero, so at most 63 name bytes are allowed.
    /// </summary>
    public static readonly uint LENGTH_szFileName = (64);
    public byte[] szFileName;
    public Int32 iIsLog;
    public Int32 iInterval;
    public Int32 iIsRecordMsgTime;
    /// <summary>
    /// Leaves szFileName as it is; only the three integers get defaults, and the call always
    /// reports no error.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct () {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        iIsLog = (System.Int32)((System.Int32)1);
        iInterval = (System.Int32)((System.Int32)((System.Int32)300));
        iIsRecordMsgTime = (System.Int32)((System.Int32)1);
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
          
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = pack(ref srcBuf, cutVer);
        // The caller's array and usedSize are updated only on success; a failed pack leaves both
        // as they were.
        if (error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
            buffer = srcBuf.getBeginPtr();
            usedSize = srcBuf.getUsedSize();  
        }
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        if ((0 == cutVer) || (CURRVERSION < cutVer)) {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        int iCurPos, iLenPos;
        int iLenValue;
        // Records the position of the 4-byte length slot, reserves it, and records where the name
        // data starts. The byte distance from there after writing becomes the prefix.
        iLenPos = destBuf.getUsedSize();
        error = destBuf.reserve(4);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return error;
        }
        iCurPos = destBuf.getUsedSize();
        
        {
            int iLen_szFileName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szFileName);
            // A measured length of 64 or more is refused, so name plus terminator fits
            // LENGTH_szFileName.
            if (iLen_szFileName >= LENGTH_szFileName) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            error = destBuf.writeCString(szFileName,(int)iLen_szFileName );
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
                return error;
            }
            // The terminator is written on its own and counted in the prefix: "stats.log" (9
            // bytes) gives a prefix of 10.
            error = destBuf.writeUInt8(0);
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
        }
        
        iLenValue = destBuf.getUsedSize() - iCurPos;
        // Fills the slot reserved at iLenPos with the length just computed.
        error = destBuf.writeUInt32((uint)iLenValue, iLenPos);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = destBuf.writeInt32(iIsLog);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iInterval);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iIsRecordMsgTime);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = unpack(ref srcBuf, cutVer);
        // Set even when unpacking fails, so it reports how far reading got.
        usedSize = srcBuf.getUsedSize();  
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        if ((0 == cutVer) || (CURRVERSION < cutVer)) {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
 
        uint iLen;

        uint iLenSzFileName = 0;
        error = srcBuf.readUInt32(ref iLenSzFileName);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        // Refuses a prefix longer than the data still unread, before any bytes are copied.
        if ((int)iLenSzFileName > srcBuf.getLeftSize()) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // Grows the array only if it is too short and the prefix is within 64. A longer existing
        // array is reused, so old bytes after the terminator can remain.
        if (szFileName.GetLength(0) < (int)iLenSzFileName) {
            if ((int)iLenSzFileName <= LENGTH_szFileName) {
                szFileName = new byte[iLenSzFileName];
            } else {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A zero prefix is refused, because even an empty name carries its terminator.
        if (1 > iLenSzFileName) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
         
        error = srcBuf.readCString(ref szFileName, (int)iLenSzFileName); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        // The final byte must be zero, and the measured length plus one must equal the prefix, so
        // a zero inside the name also fails with TDR_ERR_STR_LEN_CONFLICT.
        if (szFileName[iLenSzFileName - 1] != 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iLen = (uint)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szFileName) + 1;
        if (iLenSzFileName != iLen) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // The integers follow the name in the same order pack wrote them.
        error = srcBuf.readInt32(ref iIsLog);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iInterval);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iIsRecordMsgTime);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        return error;
    }
}

} // namespace protocol 
