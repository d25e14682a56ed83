/*
 * Converts a message with an error code iEno, a grade iGrade and up to three AwardNode entries to
 * and from TDR wire data: three 32-bit integers, then iAwardCount AwardNode records. The
 * byte-array pack and unpack overloads check the array, wrap it in a TdrWriteBuf or TdrReadBuf and
 * call the buffer overloads. Those write or read the fields in a fixed order and stop at the first
 * error. The count is held to 0..3 on both paths, and unpack resizes astAwards to exactly the
 * count it read.
 */
namespace protocol
{
/*
struct CSGuildGetLivenessGiftRsp
{
	int iEno;
	int iGrade;
	int iAwardCount;
	AwardNode astAwards[iAwardCount];
};
*/
public class CSGuildGetLivenessGiftRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int iEno;
	public int iGrade;
	public int iAwardCount;
	/// <summary>
	/// Only the first iAwardCount entries are packed; the constructor fills three, so any count up
	/// to the cap of 3 can be packed without resizing.
	/// </summary>
	public AwardNode[] astAwards;

	public CSGuildGetLivenessGiftRsp ()
	{
		astAwards = new AwardNode[3];
		for (int i = 0; i < 3; ++i) {
			astAwards[i] = new AwardNode();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Leaves buffer and usedSize untouched when packing fails, so usedSize means something only on
	/// TDR_NO_ERROR.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;

	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above CURRVERSION becomes CURRVERSION; with CURRVERSION 1 every call
		// ends with cutVer 1, so the BASEVERSION check below always passes.
		if (cutVer == 0 || CURRVERSION < cutVer)  {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iEno);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}

		ret = destBuf.writeInt32(iGrade);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}

		ret = destBuf.writeInt32(iAwardCount);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}

		// The count is written before these checks, so a count of -1 or 4 returns an error after
		// the three header integers are already in destBuf.
		if (0 > iAwardCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (3 < iAwardCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Covers an array shrunk by an earlier unpack: after reading a count of 2, astAwards has
		// length 2, so raising iAwardCount to 3 without regrowing the array fails here.
		if (astAwards.Length < iAwardCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < iAwardCount; ++i) {
			ret = astAwards[i].pack(ref destBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		
		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
		if (cutVer == 0 || CURRVERSION < cutVer)  {
			cutVer = CURRVERSION;
		}
			
		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
		ret = srcBuf.readInt32(ref iEno);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iGrade);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		
		ret = srcBuf.readInt32(ref iAwardCount);
		if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}

		if (0 > iAwardCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (3 < iAwardCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// The old array is replaced by exactly iAwardCount fresh nodes before any node is read, so
		// a failure in the loop below leaves later nodes default-constructed and the header fields
		// already overwritten.
		astAwards = new AwardNode[iAwardCount];
		for (int i = 0; i < iAwardCount; ++i) {
			astAwards[i] = new AwardNode();
		}

		for (int i = 0; i < iAwardCount; ++i) {
			ret = astAwards[i].unpack(ref srcBuf, cutVer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}

		return ret;
	}
}

}
