/*
 * Encodes and decodes two 32-bit counters followed by a third 32-bit value that exists only from
 * version 71 on. Its CURRVERSION is 71, lower than that of the request types, so a cutVer of 681
 * handed down is clamped to 71 and the gated field is included. The byte-array overloads wrap the
 * caller's array and delegate to the buffer overloads, which stop at the first failed read or
 * write.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChlgReBornRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 71;
	public int iRebornTimes;
	public int iDeathTimes;
	public static readonly uint VERSION_iInvincibleTime = 71;
	public int iInvincibleTime;
public CSChlgReBornRes()
{
}
	public TdrError.ErrorType construct() 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		return tdr_error; 
	}
	/// <summary>
	/// The size may not exceed the array length; a null or zero-length array is refused with
	/// TDR_ERR_INVALID_BUFFER_PARAMETER before any buffer object is created.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)	{ 
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
		TdrWriteBuf destBuf=new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret) {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return ret;
	}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
        // Example: cutVer 0 or 681 becomes 71 and all three values are written; cutVer 70 stays 70
        // and only iRebornTimes and iDeathTimes are written.
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

		tdr_error=destBuf.writeInt32(iRebornTimes);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iDeathTimes);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

        if (cutVer < VERSION_iInvincibleTime) {
            
        } else {
			tdr_error=destBuf.writeInt32(iInvincibleTime);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }

        return tdr_error;
    }
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {   
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType ret=unpack(ref srcBuf, cutVer);
        // usedSize is copied even on error, showing how far reading got.
        usedSize = srcBuf.getUsedSize();
        return ret;
	}
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)	{
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

		tdr_error=srcBuf.readInt32(ref iRebornTimes);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=srcBuf.readInt32(ref iDeathTimes);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

        // A sender on version 70 or lower wrote no third value, so the field is set to 0 rather
        // than read, which keeps the reader aligned with the writer.
        if (cutVer < VERSION_iInvincibleTime) {
            iInvincibleTime=0;
        } else {
			tdr_error=srcBuf.readInt32(ref iInvincibleTime);
			if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
	          	return tdr_error;
	        }
        }
        return tdr_error;
   }
};

}
