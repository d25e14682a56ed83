/*
 * Response counterpart whose select never returns a nested object, so construct, pack and unpack
 * each fall through to their own code. For selector 1 they reset, write or read the single signed
 * byte chReserve; for any other selector they do nothing and return TDR_NO_ERROR. Because
 * CURRVERSION equals BASEVERSION, every cutVer becomes 1 after clamping, for example 0 becomes 1
 * and 5 becomes 1.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
public class CSInGameOnlookPkgRsp
{
	public sbyte chReserve;

	public static readonly uint BASEVERSION = 1U;
	public static readonly uint CURRVERSION = 1U;

	/// <summary>
	/// No selector maps to a nested type here, so every stInterface check in this class sees null.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		return null;
	}

	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.construct();
		}
		if (selector == 1)
		{ 
			chReserve = 0;
		}
		return ret;
	}

	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(selector, ref srcBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer	 = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.pack(ref destBuf, cutVer);
		}
		// Selector 1 writes exactly one byte. The selector is not written, so the reader must pass
		// 1 again to read it back.
		if (selector == 1)
		{ 
			iRet = destBuf.writeInt8(chReserve);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}

	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		var srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
		// usedSize is set even when the read fails; after a successful read for selector 1 it
		// covers the one byte of chReserve.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer	= CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface stInterface = select(selector);

		if (stInterface != null)
		{
			return stInterface.unpack(ref srcBuf, cutVer);
		}
		if (selector == 1)
		{ 
			iRet = srcBuf.readInt8(ref chReserve);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}

}
