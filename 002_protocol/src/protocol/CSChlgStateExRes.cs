/*
 * Encodes and decodes six 32-bit signed integers in a fixed order, with no version-gated fields.
 * BASEVERSION and CURRVERSION are both 1, so the buffer overloads turn any cutVer into 1 and the
 * layout never changes. The byte-array overloads check the caller's array, wrap it in a TDR buffer
 * and forward. Pack copies the buffer reference and used size back only on success, while unpack
 * reports the used size either way.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChlgStateExRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// The wire order is the order of the writes and reads below, which follows this declaration
	/// order. Reordering only one of the two methods breaks compatibility.
	/// </summary>
	public int iChlgCurWkScore;
	public int iMaxScore;
	public int iMaxScoreNo;
	public int iMaxNo;
	public int iTodayGold;
	public int iTodayChlgMoney;
public CSChlgStateExRes()
{
}
	public TdrError.ErrorType construct() 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		return tdr_error; 
	}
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
        
        // Example: cutVer 0 and 681 both become 1, and the check below then passes because 1 is
        // not below BASEVERSION.
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

		// Each write ends the method at the first failure. Earlier values then stay in the buffer,
		// but the byte-array overload reports no usedSize.
		tdr_error=destBuf.writeInt32(iChlgCurWkScore);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iMaxScore);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iMaxScoreNo);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iMaxNo);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iTodayGold);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=destBuf.writeInt32(iTodayChlgMoney);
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

		// Reads must follow the write sequence in pack exactly, since the six values carry no
		// names or tags in the stream.
		tdr_error=srcBuf.readInt32(ref iChlgCurWkScore);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=srcBuf.readInt32(ref iMaxScore);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=srcBuf.readInt32(ref iMaxScoreNo);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=srcBuf.readInt32(ref iMaxNo);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		tdr_error=srcBuf.readInt32(ref iTodayGold);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }

		// A failed read returns at once, so fields after the failing one keep their prior values.
		tdr_error=srcBuf.readInt32(ref iTodayChlgMoney);
		if (tdr_error!=TdrError.ErrorType.TDR_NO_ERROR) {
          	return tdr_error;
        }
        return tdr_error;
   }
};

}
