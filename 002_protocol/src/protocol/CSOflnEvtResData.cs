/*
 * Holds one slot for each known offline-event response payload and routes construct, pack and
 * unpack to the slot a selector names. select maps selectors 1, 2 and 5 to their fields, creating
 * each one on first use, and returns null for any other value. The other methods then either
 * delegate to that object or do nothing and report success. The selector is supplied by the
 * enclosing message rather than stored here, so callers must pass the same selector to pack and to
 * unpack.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSOflnEvtResData
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 653;

	/// <summary>
	/// These slots stay null until select creates them. Once created, the same object is reused by
	/// later calls, so values from an earlier unpack remain in a slot.
	/// </summary>
	public CSOflnEvtGetRes stOflnEvtGetRes;
	public CSOfflineEvent stEventNotify;
	public CSOflnEvtDelTypeRes stOflnEvtDelTypeRes;

	
	#region Construction and Destruction
    
    public CSOflnEvtResData()
    {
    }

	#endregion
	
	public tsf4g_csharp_interface select(long selector)
	{
		switch(selector)
		{
			case 1:
				if (stOflnEvtGetRes == null)
				{
					stOflnEvtGetRes = new CSOflnEvtGetRes();
				}
				return stOflnEvtGetRes;
			case 2:
				if (stEventNotify == null)
				{
					stEventNotify = new CSOfflineEvent();
				}
				return stEventNotify;
			case 5:
				if (stOflnEvtDelTypeRes == null)
				{
					stOflnEvtDelTypeRes = new CSOflnEvtDelTypeRes();
				}
				return stOflnEvtDelTypeRes;
			// Any selector other than 1, 2 or 5, for example 3, yields null, so nothing is
			// constructed, written or read for it.
			default:
				return null;
		}
	}
	
	// ---Construct
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.construct();
		}

		return iRet;
		
	}
	// ---Pack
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
		// cutVer is clamped (0 or anything above 653 becomes 653), and the clamped value is what
		// the selected object receives.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.pack(ref destBuf, cutVer);
		}

		// This is reached only for an unknown selector, which gives zero payload bytes and
		// TDR_NO_ERROR.
		return iRet;
	}
	
	// ---Unpack
	public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
		// usedSize is set from the read buffer whether or not the selected payload unpacked
		// successfully.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.unpack(ref srcBuf, cutVer);
		}

		return iRet;
	}
}

}
