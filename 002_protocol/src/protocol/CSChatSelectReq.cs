/*
 * Carries a single 32-bit int, iSwitchFlg, and converts it to and from TDR buffers. Callers with a
 * raw byte array use the first pack or unpack, which guard the array and delegate to the
 * buffer-based versions. Code that already holds a TdrWriteBuf or TdrReadBuf can call those buffer
 * overloads directly.
 */
using System.Security;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChatSelectReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Performs no setup and always reports TDR_NO_ERROR. Fields keep their C# defaults, so a new
	/// request packs iSwitchFlg as 0.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}

	public CSChatSelectReq()
	{
	}


	public int iSwitchFlg;		/* 聊天频道选择 */

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{		
		// size is the number of usable bytes and may be smaller than the array but not larger. For
		// a 10-byte array, size 12 is refused with TDR_ERR_INVALID_BUFFER_PARAMETER.
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
	
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}
	
	    return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

    	if (cutVer==0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
    
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iSwitchFlg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

	    return iRet;
	}

	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

    	if (cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
    
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The value is read by reference into this object, so unpacking overwrites whatever value
		// iSwitchFlg held.
		iRet = srcBuf.readInt32(ref this.iSwitchFlg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
}
}
