/*
 * Holds logging settings and serialises them through the TDR buffers. The settings are two bounded
 * zero-terminated byte strings, several integers, a flag byte and a counted list of up to 1024
 * unsigned 64-bit values. construct sets defaults, including copying "ERROR" into szLogLevel. pack
 * writes each string behind a 4-byte length slot that it reserves first and fills in after the
 * string and its terminator are written. unpack reads that length, checks it against the remaining
 * data and the field limit, and verifies the terminator sits exactly at the end. TracePlayer
 * travels as a count followed by that many entries.
 */
using System;

namespace protocol {
public class LogCfg: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
    /// <summary>
    /// The string arrays start at their full 64-byte limits and TracePlayer at 1024 slots. unpack
    /// only grows the strings, but it replaces TracePlayer with an array sized to the received
    /// count.
    /// </summary>
    public LogCfg () {
        szFileName = new byte[(int)LENGTH_szFileName];
        szLogLevel = new byte[(int)LENGTH_szLogLevel];
        TracePlayer = new UInt64[(int)1024];
    }

    public static readonly uint BASEVERSION = (1);
    public static readonly uint CURRVERSION = (1);
    /// <summary>
    /// Both limits include the terminating zero byte, so each string carries at most 63 content
    /// bytes.
    /// </summary>
    public static readonly uint LENGTH_szFileName = (64);
    public static readonly uint LENGTH_szLogLevel = (64);
    public byte[] szFileName;
    public Int32 iLogFlush;
    public byte[] szLogLevel;
    public Int32 iSize;
    public Int32 iFileNum;
    public byte bUseNetLog;
    public Int32 iTracePlayerNum;
    public UInt64[] TracePlayer;
    /// <summary>
    /// Leaves szFileName and TracePlayer untouched; they keep whatever the constructor or an
    /// earlier unpack left.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct () {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        iLogFlush = (System.Int32)((System.Int32)1);
        {            
            string stringTmp_szLogLevel = "ERROR";
            byte[] arrayTemp_szLogLevel = System.Text.Encoding.ASCII.GetBytes(stringTmp_szLogLevel);
            // A new array is made only if "ERROR" plus its terminator (6 bytes) does not fit the
            // current one. With the default 64-byte array no reallocation happens, and bytes after
            // the terminator keep their old values.
            if ((arrayTemp_szLogLevel.GetLength(0) + 1) > szLogLevel.GetLength(0)) {
                if (arrayTemp_szLogLevel.GetLength(0) < LENGTH_szLogLevel) {
                    szLogLevel = new byte[arrayTemp_szLogLevel.GetLength(0) + 1];
                } else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            for(int i = 0; i < arrayTemp_szLogLevel.GetLength(0); ++i) {
                szLogLevel[i] = arrayTemp_szLogLevel[i];
            }
            // The zero byte at index 5 ends the string, so pack measures its length as 5 rather
            // than the whole array.
            szLogLevel[arrayTemp_szLogLevel.GetLength(0)] = 0;
        }
        
        iSize = (System.Int32)((System.Int32)((System.Int32)16000000));
        iFileNum = (System.Int32)((System.Int32)((System.Int32)5));
        bUseNetLog = (System.Byte)((System.Byte)((System.Byte)0));
        iTracePlayerNum = (System.Int32)((System.Int32)0);
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
          
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = pack(ref srcBuf, cutVer);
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
        // Records where the 4-byte length goes, reserves it, then records where the string data
        // begins. The distance from that point after writing becomes the prefix value.
        iLenPos = destBuf.getUsedSize();
        error = destBuf.reserve(4);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return error;
        }
        iCurPos = destBuf.getUsedSize();
        
        {
            int iLen_szFileName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szFileName);
            // A measured length of 64 or more is refused, so the string plus its terminator never
            // exceeds LENGTH_szFileName.
            if (iLen_szFileName >= LENGTH_szFileName) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            error = destBuf.writeCString(szFileName,(int)iLen_szFileName );
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
                return error;
            }
            // The terminator is written separately and counted in the prefix: a 10-byte name gives
            // iLenValue 11.
            error = destBuf.writeUInt8(0);
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
        }
        
        iLenValue = destBuf.getUsedSize() - iCurPos;
        // Writes the computed length into the slot reserved at iLenPos, after the string bytes
        // already follow it.
        error = destBuf.writeUInt32((uint)iLenValue, iLenPos);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = destBuf.writeInt32(iLogFlush);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        // Uses the same reserve-then-fill scheme as szFileName; for the default "ERROR" the prefix
        // becomes 6.
        iLenPos = destBuf.getUsedSize();
        error = destBuf.reserve(4);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return error;
        }
        iCurPos = destBuf.getUsedSize();
        
        {
            int iLen_szLogLevel = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogLevel);
            if (iLen_szLogLevel >= LENGTH_szLogLevel) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            error = destBuf.writeCString(szLogLevel,(int)iLen_szLogLevel );
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
                return error;
            }
            error = destBuf.writeUInt8(0);
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
        }
        
        iLenValue = destBuf.getUsedSize() - iCurPos;
        error = destBuf.writeUInt32((uint)iLenValue, iLenPos);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = destBuf.writeInt32(iSize);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iFileNum);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeUInt8(bUseNetLog);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iTracePlayerNum);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return error;
        }
        
        // A negative count or one above 1024 is refused, and the array must hold at least that
        // many entries. Only the first iTracePlayerNum entries are written.
        if (0 > iTracePlayerNum) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (1024 < iTracePlayerNum) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if (TracePlayer.Length < iTracePlayerNum) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for(int i = 0; i < iTracePlayerNum; ++i) {
            error = destBuf.writeUInt64(TracePlayer[i]);
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
        }
    
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = unpack(ref srcBuf, cutVer);
        // Set whether or not unpacking succeeded, so after a failure it shows how many bytes were
        // consumed.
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
        // The prefix is read and checked against the bytes left before anything is copied. A
        // prefix longer than the remaining data gives TDR_ERR_SHORT_BUF_FOR_READ.
        error = srcBuf.readUInt32(ref iLenSzFileName);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        if ((int)iLenSzFileName > srcBuf.getLeftSize()) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The array grows only when it is shorter than the prefix and the prefix is within 64. A
        // longer existing array is reused, so bytes past the new terminator can remain from
        // earlier contents.
        if (szFileName.GetLength(0) < (int)iLenSzFileName) {
            if ((int)iLenSzFileName <= LENGTH_szFileName) {
                szFileName = new byte[iLenSzFileName];
            } else {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A prefix of zero is refused, since even an empty string needs its terminator byte.
        if (1 > iLenSzFileName) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
         
        error = srcBuf.readCString(ref szFileName, (int)iLenSzFileName); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        // The last byte read must be zero, and the measured length plus one must equal the prefix,
        // so the only zero is at the end. For example, prefix 6 with bytes "AB", 0, "CD", 0 fails
        // because the measured length gives 3.
        if (szFileName[iLenSzFileName - 1] != 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iLen = (uint)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szFileName) + 1;
        if (iLenSzFileName != iLen) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        error = srcBuf.readInt32(ref iLogFlush);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        uint iLenSzLogLevel = 0;
        error = srcBuf.readUInt32(ref iLenSzLogLevel);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        // szLogLevel goes through the same checks as szFileName: bytes remaining, the 64-byte
        // limit, a minimum of 1, and a single terminator at the end.
        if ((int)iLenSzLogLevel > srcBuf.getLeftSize()) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if (szLogLevel.GetLength(0) < (int)iLenSzLogLevel) {
            if ((int)iLenSzLogLevel <= LENGTH_szLogLevel) {
                szLogLevel = new byte[iLenSzLogLevel];
            } else {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        if (1 > iLenSzLogLevel) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
         
        error = srcBuf.readCString(ref szLogLevel, (int)iLenSzLogLevel); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        if (szLogLevel[iLenSzLogLevel - 1] != 0) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iLen = (uint)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szLogLevel) + 1;
        if (iLenSzLogLevel != iLen) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        error = srcBuf.readInt32(ref iSize);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iFileNum);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readUInt8(ref bUseNetLog);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iTracePlayerNum);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }
        // The count is range-checked as in pack before allocation, so the new array has between 0
        // and 1024 entries.
        if (0 > iTracePlayerNum) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (1024 < iTracePlayerNum) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Replaces TracePlayer with exactly iTracePlayerNum slots. Packing this object later with
        // a higher count needs a larger array assigned first, or pack returns
        // TDR_ERR_VAR_ARRAY_CONFLICT.
        TracePlayer = new UInt64[iTracePlayerNum];
        for(int i = 0; i < iTracePlayerNum; ++i) {
            error = srcBuf.readUInt64(ref TracePlayer[i]);
            if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return error;
            }
        }
    
        return error;
    }
}

} // namespace protocol 
