/*
 * Serializes a match response in fixed order: the 32-bit iEno, the operation byte chOperation,
 * stMatchCommon, then stMatchDataRes packed with chOperation as its selector. The unpack path
 * reads in the same order, so any change to field order must be made in both methods. The
 * constructor creates both nested objects, which pack and unpack use without null checks.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSMatchRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Written and read as a signed 32-bit value before anything else, so it sits at the start of
	/// the encoded message.
	/// </summary>
	public int iEno;
	public sbyte chOperation;
	public CSMatchCommon stMatchCommon;
	public CSMatchDataRes stMatchDataRes;

	public static readonly uint BASEVERSION = 1U;
	public static readonly uint CURRVERSION = 621U;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref srcBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer	 = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer 0 or above 621 becomes 621; any cutVer from 1 through 621 is kept and passed to
		// the nested types.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt8(chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMatchCommon.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The selector comes from the byte just written, so stMatchDataRes encodes the arm that
		// matches chOperation; for example, chOperation 5 packs the arm for selector 5.
		long pack_selector = chOperation;
		iRet = stMatchDataRes.pack( pack_selector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpack fails.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt8(ref chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMatchCommon.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// chOperation has just been read from the stream, so the union arm is chosen by the
		// sender's value, not by whatever this object held before.
		long unpack_selector = chOperation;
		iRet = stMatchDataRes.unpack( unpack_selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
	public CSMatchRes(){
		stMatchCommon = new CSMatchCommon();
		stMatchDataRes = new CSMatchDataRes();
	}
}

}
