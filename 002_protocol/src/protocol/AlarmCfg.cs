/*
 * Holds three 32-bit integer settings and converts them to and from a byte buffer through the TDR
 * read and write buffers. Each byte-array pack or unpack wraps the array in a TdrWriteBuf or
 * TdrReadBuf and passes it to the buffer-based overload. That overload clamps the cut version,
 * then moves iIsAlarm, iAlarmID and iAlarmInterval in that fixed order and stops at the first
 * error. Nothing in the data names the fields, so the unpack order must match the pack order
 * exactly.
 */
using System;

namespace protocol {
public class AlarmCfg: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
    public AlarmCfg () {
    }

    public static readonly uint BASEVERSION = (1);
    public static readonly uint CURRVERSION = (1);
    public Int32 iIsAlarm;
    public Int32 iAlarmID;
    public Int32 iAlarmInterval;
    /// <summary>
    /// Only resets the three integers to their defaults and always reports no error. Neither pack
    /// nor unpack calls it, so a new instance holds zeros until it runs.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct () {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        iIsAlarm = (System.Int32)((System.Int32)0);
        iAlarmID = (System.Int32)((System.Int32)875284);
        iAlarmInterval = (System.Int32)((System.Int32)((System.Int32)60));
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
          
        // Rejects a null or empty array, or a size claiming more bytes than the array holds,
        // before any buffer object is built.
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType error = pack(ref srcBuf, cutVer);
        if (error == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
            // On success the caller's array reference is replaced with the write buffer's start
            // and usedSize gets the byte count written. On failure neither is touched.
            buffer = srcBuf.getBeginPtr();
            usedSize = srcBuf.getUsedSize();  
        }
        return error;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
        tsf4g_tdr_csharp.TdrError.ErrorType error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        // A cut version of 0, or one above CURRVERSION, is treated as current. With both versions
        // at 1, any input ends as 1: 0 becomes 1 and 7 becomes 1.
        if ((0 == cutVer) || (CURRVERSION < cutVer)) {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer) {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = destBuf.writeInt32(iIsAlarm);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iAlarmID);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) { 
            return error; 
        }
        
        error = destBuf.writeInt32(iAlarmInterval);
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
        // Unlike pack, usedSize is set even when unpacking fails, so it then shows how far reading
        // got before the error.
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
        
        // Fields are overwritten in place as they are read, so an error part way leaves earlier
        // fields replaced and later ones unchanged.
        error = srcBuf.readInt32(ref iIsAlarm);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iAlarmID);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        error = srcBuf.readInt32(ref iAlarmInterval);
        if (error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
            return error;
        }

        return error;
    }
}

} // namespace protocol 
