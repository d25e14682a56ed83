/*
 * Serializes a battle's brief and record as one unit by handing each nested structure the same
 * buffer in turn, brief first and record second, with no bytes of its own. The byte-array
 * overloads wrap the caller's array in a TDR buffer and forward to the buffer overloads, which
 * clamp the version and then stop at the first nested error. The record's bytes start where the
 * brief's end, so pack and unpack must walk the two members in the same order.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChlgBattlInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 681;
	public BattleBrief stBattleBrief;
	public BattleRecord stBattleRecord;
public CSChlgBattlInfo()
{
	stBattleBrief = new BattleBrief();
	stBattleRecord = new BattleRecord();
}
	public TdrError.ErrorType construct() 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		return tdr_error; 
	}
	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before wrapping it. On
	/// success the buffer reference and usedSize are refreshed from the write buffer; on failure
	/// both are left as passed.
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
        
        // A cutVer of 0 or above 681 is treated as 681, so callers can pass 0 for the newest
        // layout; the clamped value is then handed down to both nested structures.
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
		tdr_error=stBattleBrief.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stBattleRecord.pack(ref destBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
        return tdr_error;
    }
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {   
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType ret=unpack(ref srcBuf, cutVer);
        // usedSize is set even when unpack fails, so it then tells how far reading got before the
        // error.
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
		tdr_error=stBattleBrief.unpack(ref srcBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
		tdr_error=stBattleRecord.unpack(ref srcBuf, cutVer);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
			return tdr_error;
		}
        return tdr_error;
   }
};

}
