using tsf4g_tdr_csharp;


namespace protocol
{
public class CommPVPModeDataNtf 
{
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 618;
	/// <summary>
	/// Only the field matching the current selector takes part in pack and unpack. The others may
	/// be null, or may keep contents from earlier calls with other selectors.
	/// </summary>
	public CSBlastOpBmbStartNtf stBlastOBmbStartRtf;
	public CSBlastOpBmbEndNtf stBlastOpBmbEndRtf;
	public CSBlastStopOpBmbNtf stBlastStopOpBmbNtf;
	public CSBlastBmbNtf stBlastBmbNtf;
	public CSPVPModeControlPawnNtf stControlPawnNty;
	public CSPVPModeDisablePawnNtf stDisablePawnNty;
	public CSPVPResPointRefreshNtf stResPointRefreshNtf;
	public CSPVPResPointScoreNtf stResPointScoreNtf;
	public CSPVPModeSelectLansquenetNtf stSelectLansquenetNtf;
	public CSPVPResPointSubWinNtf stResPointSubWinNtf;
	public CSPVPResPointShowingNtf stResPointShowingNtf;
	/// <summary>
	/// Valid selectors are 1 to 4 and 11 to 17; gaps such as 5 to 10, and anything above 17, fall
	/// to default and return null. A member created here stays in its field, so calling twice with
	/// selector 13 returns the same object both times.
	/// </summary>
	public tsf4g_csharp_interface select(long selector )
	{
		switch(selector)
		{
			case 1:
			{
				if (null == stBlastOBmbStartRtf)
				{
					stBlastOBmbStartRtf = new CSBlastOpBmbStartNtf();
				}
				return this.stBlastOBmbStartRtf;
			}
			case 2:
			{
				if (null == stBlastOpBmbEndRtf)
				{
					stBlastOpBmbEndRtf = new CSBlastOpBmbEndNtf();
				}
				return this.stBlastOpBmbEndRtf;
			}
			case 3:
			{
				if (null == stBlastStopOpBmbNtf)
				{
					stBlastStopOpBmbNtf = new CSBlastStopOpBmbNtf();
				}
				return this.stBlastStopOpBmbNtf;
			}
			case 4:
			{
				if (null == stBlastBmbNtf)
				{
					stBlastBmbNtf = new CSBlastBmbNtf();
				}
				return this.stBlastBmbNtf;
			}
			case 11:
			{
				if (null == stControlPawnNty)
				{
					stControlPawnNty = new CSPVPModeControlPawnNtf();
				}
				return this.stControlPawnNty;
			}
			case 12:
			{
				if (null == stDisablePawnNty)
				{
					stDisablePawnNty = new CSPVPModeDisablePawnNtf();
				}
				return this.stDisablePawnNty;
			}
			case 13:
			{
				if (null == stResPointRefreshNtf)
				{
					stResPointRefreshNtf = new CSPVPResPointRefreshNtf();
				}
				return this.stResPointRefreshNtf;
			}
			case 14:
			{
				if (null == stResPointScoreNtf)
				{
					stResPointScoreNtf = new CSPVPResPointScoreNtf();
				}
				return this.stResPointScoreNtf;
			}
			case 15:
			{
				if (null == stSelectLansquenetNtf)
				{
					stSelectLansquenetNtf = new CSPVPModeSelectLansquenetNtf();
				}
				return this.stSelectLansquenetNtf;
			}
			case 16:
			{
				if (null == stResPointSubWinNtf)
				{
					stResPointSubWinNtf = new CSPVPResPointSubWinNtf();
				}
				return this.stResPointSubWinNtf;
			}
			case 17:
			{
				if (null == stResPointShowingNtf)
				{
					stResPointShowingNtf = new CSPVPResPointShowingNtf();
				}
				return this.stResPointShowingNtf;
			}
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Returns the chosen member's own construct result, or TDR_NO_ERROR when the selector matches
	/// nothing.
	/// </summary>
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface gen_result = this.select(selector);
		if (null != gen_result)
		{
			return ((tsf4g_csharp_interface)gen_result).construct();
		}
		return iRet;
	}
		
	/// <summary>
	/// This wrapper checks only for an empty array or a size past its end. buffer and usedSize are
	/// replaced only when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (0 == buffer.GetLength(0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.pack(selector, ref hostBuf, cutVer);
		
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = hostBuf.getBeginPtr();
			usedSize = hostBuf.getUsedSize();
		}
		
		return iRet;
	}
		
	public TdrError.ErrorType pack(long selector,ref TdrWriteBuf destBuf,uint cutVer)
	{
		
		// A cutVer of 0, or one above 618, becomes 618; a value such as 100 is kept. The result is
		// passed on to the selected member.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// An unmatched selector adds zero bytes to destBuf and returns TDR_NO_ERROR. The result is
		// a valid-looking message with no payload.
		tsf4g_csharp_interface gen_var = this.select(selector);
		if (null != gen_var)
		{
			return ((tsf4g_csharp_interface)gen_var).pack(ref destBuf,cutVer);
		}
		
		return iRet;
	}
	
	
	/// <summary>
	/// Same checks as the pack wrapper; the selector must be the value that was used when packing.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (0 == buffer.GetLength(0) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
		
		// Updated whether or not decoding succeeded, reporting what srcBuf consumed.
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}
		
	public TdrError.ErrorType unpack(long selector,ref TdrReadBuf srcBuf,uint cutVer)
	{
		
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		// Decoding overwrites the selected member in place. With an unknown selector nothing is
		// read, and any following bytes are left for the caller.
		tsf4g_csharp_interface gen_var = this.select(selector);
		if (null != gen_var)
		{
			return ((tsf4g_csharp_interface)gen_var).unpack(ref srcBuf,cutVer);
		}
		
		return iRet;
	}

}
}
