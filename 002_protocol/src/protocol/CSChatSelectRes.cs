/*
 * Serializes and parses a response holding iEno and iSwitchFlg as two consecutive 32-bit integers
 * via the TDR buffers. Byte-array overloads validate and wrap the caller's array. The buffer
 * overloads then normalize cutVer and process iEno before iSwitchFlg. The unpack order mirrors the
 * pack order, so a packed object reads back field for field.
 */
using System.Security;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSChatSelectRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// BASEVERSION and CURRVERSION are both 1, so cutVer values 0, 1 or 50 all normalize to 1
	/// before the BASEVERSION check.
	/// </summary>
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}

	public CSChatSelectRes()
	{
	}


	public int iEno;		/* 错误码: TipsID 聊天提示 */
	public int iSwitchFlg;		/* 聊天频道选择 */

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
	{		
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;	
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
	
			// The ref variables buffer and usedSize are reassigned only after a successful pack.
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

		iRet = destBuf.writeInt32(iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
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

		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Reading iSwitchFlg is skipped when reading iEno fails, and that first error is returned
		// as is.
		iRet = srcBuf.readInt32(ref this.iSwitchFlg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
}
}
