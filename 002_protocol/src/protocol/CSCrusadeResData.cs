/*
 * Holds one response payload per operation code and picks which one to serialize from a selector
 * supplied by the caller. The selector itself is never written or read here. select maps selectors
 * 1 through 8 to a member, creating it on first use, and returns null for any other value.
 * construct, pack and unpack all go through select. An unknown selector is not an error: each of
 * them then returns TDR_NO_ERROR with nothing constructed, written or read.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSCrusadeResData
{
	public CrusadeState stCrusadeGetStateRes;
	public CSCrusadeStartRes stCrusadeStartRes;
	public CSCrusadeRebornRes stCrusadeRebornRes;
	public CSCrusadeReportRes stCrusadeReportRes;
	public CSCrusadeEndRes stCrusadeEndRes;
	public CSCrusadeResetRes stCrusadeResetRes;
	public CSCrusadeGetAwardRes stCrusadeGetAwardRes;
	public CSCrusadeFriendPlayRes stCrusadeFriendPlayRes;

	public static readonly uint BASEVERSION = 257;
	public static readonly uint CURRVERSION = 673;
	public static readonly uint VERSION_stCrusadeGetAwardRes = 645; /*VERSION_stCrusadeGetAwardRes*/
	public static readonly uint VERSION_stCrusadeFriendPlayRes = 652; /*VERSION_stCrusadeFriendPlayRes*/
	/// <summary>
	/// Creation is lazy and the instance is kept, so select(7) called twice returns the same
	/// CSCrusadeGetAwardRes object, still holding whatever a previous unpack put in it.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		long _unique_selector = selector;
		switch (_unique_selector)
		{
			// Selector 1 yields a CrusadeState. Callers see every variant only through
			// tsf4g_csharp_interface.
			case 1:
				if (stCrusadeGetStateRes == null)
				{
					stCrusadeGetStateRes = new CrusadeState();
				}
				return stCrusadeGetStateRes;
			case 2:
				if (stCrusadeStartRes == null)
				{
					stCrusadeStartRes = new CSCrusadeStartRes();
				}
				return stCrusadeStartRes;
			case 3:
				if (stCrusadeRebornRes == null)
				{
					stCrusadeRebornRes = new CSCrusadeRebornRes();
				}
				return stCrusadeRebornRes;
			case 4:
				if (stCrusadeReportRes == null)
				{
					stCrusadeReportRes = new CSCrusadeReportRes();
				}
				return stCrusadeReportRes;
			case 5:
				if (stCrusadeEndRes == null)
				{
					stCrusadeEndRes = new CSCrusadeEndRes();
				}
				return stCrusadeEndRes;
			case 6:
				if (stCrusadeResetRes == null)
				{
					stCrusadeResetRes = new CSCrusadeResetRes();
				}
				return stCrusadeResetRes;
			case 7:
				if (stCrusadeGetAwardRes == null)
				{
					stCrusadeGetAwardRes = new CSCrusadeGetAwardRes();
				}
				return stCrusadeGetAwardRes;
			case 8:
				if (stCrusadeFriendPlayRes == null)
				{
					stCrusadeFriendPlayRes = new CSCrusadeFriendPlayRes();
				}
				return stCrusadeFriendPlayRes;
		}
		return null;
	}

	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		// The do/while(false) runs exactly once; a null from select falls through to the default
		// TDR_NO_ERROR.
		do
		{
			tsf4g_csharp_interface selectValue = select(selector);
			if (null != selectValue)
			{
				return selectValue.construct();
			}
		} while(false);
		return _error;
	}
	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		// The version window here is 257 to 673. The selected member receives the clamped cutVer,
		// not the caller's original value.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		do
		{
			tsf4g_csharp_interface selectValue = select(selector);
			if (null != selectValue)
			{
				return selectValue.pack(ref destBuf, cutVer);
			}
		} while(false);

		return _error;
	}


	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}


	/// <summary>
	/// The payload carries no tag of its own, so the caller must pass the same selector that was
	/// used when packing; otherwise the following bytes are read as the wrong type.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		do
		{
			tsf4g_csharp_interface selectValue = select(selector);
			if (null != selectValue)
			{
				return selectValue.unpack(ref srcBuf, cutVer);
			}
		} while(false);
		return _error;
	}

}
} // end of namespace protocol
