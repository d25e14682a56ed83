/*
 * Decodes a record of two integers, a loot id and a quality value, from a TDR read buffer. The
 * byte-array load checks the buffer and wraps it in a TdrReadBuf. It then hands off to the reader
 * load, which clamps the cut version and reads both fields in declared order.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct{
public class ResChlgDropQuality : tsf4g_csharp_interface
{
	public int  iLootId;
	public int  iQuality;

	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer ||  0 == buffer.GetLength( 0) || size > buffer.GetLength( 0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// 0, or anything above CURRVERSION, becomes CURRVERSION. With both versions at 1, inputs
		// 0, 1 and 9 all end up as 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref iLootId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iQuality);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

};
}
