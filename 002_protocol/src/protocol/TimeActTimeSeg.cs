/*
 * Describes a segment as two integers plus start and end TimeDetail records. It serialises by
 * handling its own integers and then delegating to each nested record's pack or unpack on the same
 * buffer. Because the nested records continue straight after the integers, the layout is
 * iPeriodType, iTimes, stStart, stEnd. unpack must follow that same order.
 */
using System;

namespace protocol {
public class TimeActTimeSeg: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
    /// <summary>
    /// The nested records are created here and never replaced. pack and unpack use these instances
    /// directly, so they must not be null when either runs.
    /// </summary>
    public TimeActTimeSeg () {
        stStart = new protocol.TimeDetail();
        stEnd = new protocol.TimeDetail();
    }

    public static readonly uint BASEVERSION = (1);
    public static readonly uint CURRVERSION = (1);
    public Int32 iPeriodType;
    public Int32 iTimes;
    public protocol.TimeDetail stStart;
    public protocol.TimeDetail stEnd;
    /// <summary>
    /// Sets nothing and always reports no error; it does not call construct on stStart or stEnd.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct () {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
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
        
        // The clamped cut version is passed on to the nested records, which clamp it again by
        // their own versions.
        if ((0 == cutVer) || (CURRVERSION < cutVer)) {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = destBuf.writeInt32(iPeriodType);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iTimes);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        // stStart writes into the same destBuf, so its bytes follow iTimes directly. An error
        // there stops before stEnd is written.
        error = stStart.pack(ref destBuf, cutVer); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = stEnd.pack(ref destBuf, cutVer); 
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
        // Set regardless of the result, so a failure still reports the bytes consumed up to that
        // point.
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
        
        error = srcBuf.readInt32(ref iPeriodType);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iTimes);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        // stStart reads from where iTimes ended. If it fails, stEnd keeps its previous values.
        error = stStart.unpack(ref srcBuf, cutVer); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        // stEnd reads the bytes immediately after stStart's, so both records must match the
        // writer's layout.
        error = stEnd.unpack(ref srcBuf, cutVer); 
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        return error;
    }
}

} // namespace protocol 
