/*
 * Holds a 16-bit value and four signed bytes (nYear, chMonth, chDay, chHour, chMin) and serialises
 * them in that order through the TDR buffers. The byte-array overloads wrap a buffer for
 * standalone use. The buffer overloads read or write at the current position of a buffer shared
 * with an owning record, as TimeActTimeSeg does. No field value is range-checked in either
 * direction.
 */
using System;

namespace protocol {
public class TimeDetail: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
    public TimeDetail () {
    }

    public static readonly uint BASEVERSION = (1);
    public static readonly uint CURRVERSION = (1);
    public Int16 nYear;
    /// <summary>
    /// The four SByte fields each hold -128 to 127 and are written and read as single signed bytes.
    /// </summary>
    public SByte chMonth;
    public SByte chDay;
    public SByte chHour;
    public SByte chMin;
    /// <summary>
    /// Sets nothing and always succeeds; fields keep their default zeros unless assigned.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct () {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
          
        // Rejects a null or empty array, or a size larger than the array, before building the
        // write buffer.
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = pack(ref srcBuf, cutVer);
        if (error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
            buffer = srcBuf.getBeginPtr();
            // Only on success are the caller's array reference and usedSize updated.
            usedSize = srcBuf.getUsedSize();  
        }
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        // Any cut version of 0 or above CURRVERSION becomes 1, so the too-small check below is not
        // reached while both versions are 1.
        if ((0 == cutVer) || (CURRVERSION < cutVer)) {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        // Year goes first as a 16-bit value, followed by the four single-byte fields.
        error = destBuf.writeInt16(nYear);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt8(chMonth);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt8(chDay);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt8(chHour);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt8(chMin);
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
        // usedSize is set even on failure, unlike in pack.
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
        
        // Reads the fields back in the order pack wrote them. An error part way leaves the earlier
        // fields overwritten and the later ones unchanged.
        error = srcBuf.readInt16(ref nYear);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt8(ref chMonth);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt8(ref chDay);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt8(ref chHour);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt8(ref chMin);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        return error;
    }
}

} // namespace protocol 
