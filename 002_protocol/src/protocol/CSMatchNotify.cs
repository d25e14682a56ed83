/*
 * Serializes a notification as a fixed sequence: the operation byte chOperation, then
 * stMatchCommon, then stMatchDataNotify packed with chOperation as its selector. Unpack reads the
 * same fields in the same order, so chOperation is known before the union body is read. The
 * constructor allocates both nested objects, and pack and unpack use them directly.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSMatchNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public sbyte chOperation;
	public CSMatchCommon stMatchCommon;
	public CSMatchDataNotify stMatchDataNotify;

	public static readonly uint BASEVERSION = 1U;
	public static readonly uint CURRVERSION = 683U;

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
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// chOperation goes first because the reader needs it later to choose the union arm.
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

		// The sbyte widens to long with its sign, so a chOperation of -1 gives selector -1 and an
		// operation of 8 gives selector 8.
		long pack_selector = chOperation;
		// The union body carries no tag of its own. cutVer, already clamped to at most 683, is
		// passed down unchanged.
		iRet = stMatchDataNotify.pack( pack_selector, ref destBuf, cutVer);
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

		// The selector comes from the byte just read, so the sender's operation value, not the one
		// this object held before, decides which arm is filled.
		long unpack_selector = chOperation;
		iRet = stMatchDataNotify.unpack( unpack_selector, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
	/// <summary>
	/// Creating the nested objects here keeps pack and unpack from dereferencing null on a new
	/// message; setting either field to null would break both methods.
	/// </summary>
	public CSMatchNotify(){
		stMatchCommon = new CSMatchCommon();
		stMatchDataNotify = new CSMatchDataNotify();
	}
}

}
